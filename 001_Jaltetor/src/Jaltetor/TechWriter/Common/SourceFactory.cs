using System;
using Jaltetor.TechWriter.Common;
using System.Xml.XPath;
using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Creates project sources for given source types
	/// </summary>
	public class SourceFactory
	{
		/// <summary>
		/// Create the source for the given source type
		/// </summary>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public static Source CreateSourceProvider(SourceType sourceType)
		{
			// Throws NullReferenceException when ProviderType is not set.
			ConstructorInfo ctor = sourceType.ProviderType.GetConstructor(Type.EmptyTypes);

			if (ctor != null)
			{
				Source sourceProvider = ctor.Invoke(null) as Source;
				return sourceProvider;
			}

			return null;
		}
	}
}
