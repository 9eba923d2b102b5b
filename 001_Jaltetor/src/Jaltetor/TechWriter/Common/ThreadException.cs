using System;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Represents an exception that was thrown in a separate thread.
	/// </summary>
	public class ThreadException : System.Exception
	{
		/// <summary>
		/// Constructs the exception.
		/// </summary>
		/// <param name="innerException">The original exception.</param>
		public ThreadException(System.Exception innerException) 
			: base(innerException.Message, innerException)
		{
		}

	}
}
