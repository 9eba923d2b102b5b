using System;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// The link address the user clicked in the editor.
	/// </summary>
	public class NavigatingEventArgs : EventArgs
	{
		private string mUri;

		public string Uri
		{
			get { return mUri; }
			set { mUri = value; }
		}
	}
}
