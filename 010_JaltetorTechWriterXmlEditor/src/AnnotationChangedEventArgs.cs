using System;
using System.Xml;

namespace Jaltetor.TechWriter.XmlEditor
{
	/// <summary>
	/// An edit inside one editable region: its id (the bound annotation's number) and the change
	/// holding the region's edited XHTML.
	/// </summary>
	public class AnnotationChangedEventArgs : EventArgs
	{
		private string mId;
		private XmlEditorChange mEditorChange;

		public AnnotationChangedEventArgs(XmlElement target, XmlEditorControl editor)
		{
			mId = target.GetAttribute("id");
			mEditorChange = new XmlEditorChange(target);
		}

		public string Id
		{
			get { return mId; }
		}

		public XmlEditorChange EditorChange
		{
			get { return mEditorChange; }
		}
	}
}
