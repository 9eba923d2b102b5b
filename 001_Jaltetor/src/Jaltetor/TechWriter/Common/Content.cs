using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;


namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Base for content generators. Each instance tracks the ids it defines and the ids it
	/// references, so VerifyReferences can catch dangling links once mapping is done.
	/// </summary>
	public abstract class Content
	{
		private string mName;
		[NonSerialized()]
		private ISettings mSettings;
		private Dictionary<string, string> mIds;
		private Dictionary<string, string> mIdRefs;
		private string mTitle;
		

		public Content()
		{
			mIds = new Dictionary<string, string>();
			mIdRefs = new Dictionary<string, string>();
		}


		/// <summary>
		/// Implementations write the mapped sources into the given writer; the link and cell
		/// helpers below emit DocBook-style elements for them.
		/// </summary>
		public abstract void Map(List<Source> sources, XmlWriter writer);

		/// <summary>
		/// Must be deterministic: GenerateId and GenerateIdRef only match when the same name and
		/// type give the same string.
		/// </summary>
		public abstract string GenerateItemId(string itemName, string itemType);

	
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public string Title
		{
			get
			{
				return mTitle;
			}
			set
			{
				mTitle = value;
			}
		}


		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Gets or sets the customization settings.
		/// </summary>
		/// <value>The customization settings.</value>
		[XmlIgnore]
		[Browsable(false)]
		public ISettings Settings
		{
			get { return mSettings; }
			set { mSettings = value; }
		}

		/// <summary>
		/// Returns the iterator's position before any MoveNext, so this yields the context node
		/// rather than the first match.
		/// </summary>
		protected static XPathNavigator SelectSingleNode(XPathNavigator node, string xpath)
		{
			XPathNodeIterator iterator = node.Select(xpath);

			return iterator.Current;
		}

		protected static string SelectNodeText(XPathNavigator node, string xpath)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			// Only the first text node is returned, so text after a child element is ignored; no
			// match yields an empty string, never null.
			XPathNodeIterator iterator = node.Select(xpath + "/text()");

			if (iterator.MoveNext())
			{
				return iterator.Current.Value;
			}
			else
			{
				return "";
			}
		}

		public static void WriteLinkElement(XmlWriter writer, string text, string target)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("link");
			writer.WriteAttributeString("linkend", target);
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteLinkMember(XmlWriter writer, string text, string target)
		{
			writer.WriteStartElement("member");
			WriteLinkElement(writer, text, target);
			writer.WriteEndElement();
		}

		public static void WriteLinkCell(XmlWriter writer, string text, string target)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");
			WriteLinkElement(writer, text, target);
			writer.WriteEndElement();
		}

		public static void WriteColumnHeadingElement(XmlWriter writer, string text)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("th");
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteColumnWidthElement(XmlWriter writer, string width)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("col");
			writer.WriteAttributeString("width", width);
			writer.WriteEndElement();
		}

		public static void WritePlainCell(XmlWriter writer, string text)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteDescriptionCell(XmlWriter writer, string text)
		{
			writer.WriteStartElement("td");
			WriteDescription(writer, text);
			writer.WriteEndElement();
		}

		public static void WriteImageCell(XmlWriter writer, string source)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");

			writer.WriteStartElement("mediaobject");
			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("format", "GIF");
			writer.WriteAttributeString("fileref", source + "Help1.gif");
			writer.WriteAttributeString("role", "online");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("format", "GIF");
			writer.WriteAttributeString("fileref", source + "Pdf.gif");
			writer.WriteAttributeString("role", "print");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("imageobject");
			writer.WriteStartElement("imagedata");
			writer.WriteAttributeString("format", "JPEG");
			writer.WriteAttributeString("fileref", source + "Rtf.jpg");
			writer.WriteAttributeString("role", "print");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		public static void WriteErrorCell(XmlWriter writer, string text)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			writer.WriteStartElement("td");
			writer.WriteAttributeString("class", "error");
			writer.WriteString(text);
			writer.WriteEndElement();
		}

		public static void WriteDescription(XmlWriter writer, string description)
		{
			if (description != null)
			{
				// Each line becomes one para; a "\r\n" break leaves a trailing "\r" that Trim
				// removes. Empty lines still produce empty paras. A null description writes
				// nothing.
				string[] paragraphs = description.Split('\n');

				for (int i = 0; i < paragraphs.Length; i++)
				{
					writer.WriteElementString("para", paragraphs[i].Trim());
				}
			}
		}

		public static string FormatReferenceTitle(string type, string name)
		{
			return String.Format("{0}: {1}", type, name);
		}

		public static string FormatItemTitle(string type, string name)
		{
			if (name != null)
			{
				// Drops the last character of type, so "Elements" becomes "Element: name". An
				// empty type throws here.
				return String.Format("{0}: {1}", type.Substring(0, type.Length - 1), name);
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Each id may be defined only once per instance; a second definition throws instead of
		/// producing duplicate anchors.
		/// </summary>
		public string GenerateId(string itemName, string itemType)
		{
			string id = GenerateItemId(itemName, itemType);

			if (mIds.ContainsKey(id))
			{
				throw new InvalidOperationException("Duplicate id defined: " + id);
			}

			mIds.Add(id, null);

			return id;
		}

		/// <summary>
		/// References are recorded as a set, so repeated links to one item are allowed and checked
		/// only once.
		/// </summary>
		public string GenerateIdRef(string itemName, string itemType)
		{
			string key = GenerateItemId(itemName, itemType);

			if (!mIdRefs.ContainsKey(key))
			{
				mIdRefs.Add(key, null);
			}

			return key;
		}

		/// <summary>
		/// Call after all ids are defined; it throws on the first reference with no matching
		/// definition.
		/// </summary>
		public void VerifyReferences()
		{
			foreach (string key in mIdRefs.Keys)
			{
				if (!mIds.ContainsKey(key))
				{
					throw new InvalidOperationException("Reference to undefined id: " + key);
				}
			}
		}
	}
}
