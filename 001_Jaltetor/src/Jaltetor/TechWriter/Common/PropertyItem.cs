using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// One key and value of a PropertyGroup.
	/// </summary>
	public class PropertyItem
	{
		private string mKey;
		private string mValue;

		[XmlAttribute]
		public string Key
		{
			get { return mKey; }
			set { mKey = value; }
		}

		[XmlText]
		public string Value
		{
			get { return mValue; }
			set { mValue = value; }
		}
	}
}
