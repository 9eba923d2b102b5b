using System;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// The DocBook style (such as "para") of the text at the new selection.
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
		private string mElementName;

		public string ElementName
		{
			get { return mElementName; }
			set { mElementName = value; }
		}
	}
}
