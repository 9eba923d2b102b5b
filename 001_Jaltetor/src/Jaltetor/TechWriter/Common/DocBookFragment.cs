using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Element that serializes a DocBook section, or a list of DocBook elements
	/// wrapped in a section, with an optional key identifying the fragment.
	/// </summary>
	[Serializable]
	public class DocBookFragment
	{
		/// <summary>
		/// Shared empty list returned by Nodes when the fragment holds nothing, so callers can
		/// enumerate without a null check.
		/// </summary>
		private static XmlNodeList mEmptyNodeList = new XmlDocument().ChildNodes;
		/// <summary>
		/// One instance shared by every caller of Empty; setting Section or Key on it changes it
		/// everywhere.
		/// </summary>
		private static DocBookFragment mEmpty = new DocBookFragment();

		/// <summary>
		/// An empty instance
		/// </summary>
		public static DocBookFragment Empty
		{
			get { return mEmpty; }
		}

		private XmlNode[] mSection;
		private string mKey;

		/// <summary>
		/// Optional key that is used to uniquely identify a section that should only
		/// be injected once into a master document, even if the same fragment is
		/// used more than once.
		/// </summary>
		public string Key
		{
			get { return mKey; }
			set { mKey = value; }
		}

		/// <summary>
		/// The nodes contained within this fragment.  Nodes that are not already
		/// wrapped in a DocBook section are first moved into a new section node.
		/// </summary>
		[XmlIgnore]
		public XmlNodeList Nodes
		{
			get
			{
				// Reading Nodes changes the fragment: loose nodes are moved, not copied, under one
				// new section, so after the first read Section holds a single section element.
				if (mSection != null && mSection.Length > 0 && mSection[0].LocalName != "section")
				{
					XmlNode node = mSection[0].OwnerDocument.CreateElement("d", "section", "http://docbook.org/ns/docbook");
					for (int i = 0; i < mSection.Length; i++)
					{
						node.AppendChild(mSection[i]);
					}
					mSection = new XmlNode[] { node };
				}

				if (null != mSection && mSection.Length > 0)
				{
					// Returns the children of the section, not the section itself, so the wrapper
					// never reaches the output.
					return mSection[0].ChildNodes;
				}
				else
				{
					return mEmptyNodeList;
				}
			}
		}

		/// <summary>
		/// The DocBook section to be injected by this fragment
		/// </summary>
		[XmlAnyElement]
		public XmlNode[] Section
		{
			get { return mSection; }
			set { mSection = value; }
		}

		/// <summary>
		/// Create an empty instance
		/// </summary>
		private DocBookFragment()
		{
		}

		/// <summary>
		/// Create an instance holding the given plain text in a section
		/// </summary>
		/// <param name="text">The text of the section</param>
		public DocBookFragment(string text)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode node = doc.CreateElement("d", "section", "http://docbook.org/ns/docbook");
			// InnerText escapes markup, so text such as "a<b" stays literal text.
			node.InnerText = text;
			mSection = new XmlNode[] { node };
		}

		/// <summary>
		/// Create an instance from a list of nodes
		/// </summary>
		/// <param name="nodes">The full section, not the inner xml of a parent
		/// section</param>
		public DocBookFragment(XmlNodeList nodes)
		{
			InitializeNodes(nodes);
		}

		/// <summary>
		/// Create an instance from a list of nodes
		/// </summary>
		/// <param name="nodes">The full section, not the inner xml of a parent
		/// section</param>
		public DocBookFragment(Collection<XmlNode> nodes)
		{
			InitializeNodes(nodes);
		}

		/// <summary>
		/// Helper to create a new fragment holding a paragraph whose inner xml is
		/// the formatted string
		/// </summary>
		/// <param name="format"></param>
		/// <returns></returns>
		public static DocBookFragment Format(string format, string arg0, string arg1 = null, string arg2 = null, string arg3 = null)
		{
			// Uses the private constructor, so Section is set only by the assignment below.
			DocBookFragment fragment = new DocBookFragment();

			XmlDocument doc = new XmlDocument();
			XmlNode node = doc.CreateElement("section", "http://docbook.org/ns/docbook");
			// The formatted string is parsed as XML, so arguments holding "<" or "&" must already
			// be escaped or LoadXml fails; null arguments format as empty.
			node.InnerXml = "<para xmlns=\"http://docbook.org/ns/docbook\">" + string.Format(format, arg0, arg1, arg2, arg3) + "</para>";
			fragment.mSection = new XmlNode[] { node };
			return fragment;
		}

		/// <summary>
		/// Helper that copies a list of nodes into a new section
		/// </summary>
		/// <param name="nodes"></param>
		private void InitializeNodes(System.Collections.IEnumerable nodes)
		{
			mSection = null;
			XmlNode node;
			// Nodes are deep-cloned into the section, so later edits to the source nodes do not
			// reach the fragment; an empty list leaves Section null and Nodes returns the empty
			// list.
			foreach (XmlNode n in nodes)
			{
				if (mSection == null)
				{
					// The new section belongs to the first node's document, so every node must
					// come from one document or AppendChild throws.
					node = n.OwnerDocument.CreateElement("d", "section", "http://docbook.org/ns/docbook");
					mSection = new XmlNode[] { node };
				}

				XmlNode copiedNode = n.CloneNode(true);
				mSection[0].AppendChild(copiedNode);
			}
		}

		/// <summary>
		/// Recursively write all of the nodes in the fragment
		/// </summary>
		/// <param name="writer"></param>
		public void WriteContentTo(XmlWriter writer)
		{
			foreach (XmlNode node in Nodes)
			{
				node.WriteTo(writer);
			}
		}

		/// <summary>
		/// Convert this instance to an [-inner-xml-] representation
		/// </summary>
		public string InnerXml
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (XmlNode node in Nodes)
				{
					sb.Append(node.OuterXml);
				}
				return sb.ToString();
			}
		}

		public override string ToString()
		{
			return InnerXml;
		}

		/// <summary>
		/// Convert this instance to a plain text representation
		/// </summary>
		public string InnerText
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (XmlNode node in Nodes)
				{
					sb.Append(node.InnerText);
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Create an instance from an arbitrary list of XML nodes
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static DocBookFragment ParseXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// Wrapping in a root element lets the input hold several top-level elements, for
			// example "<para/><para/>"; only elements are kept, so text between them is dropped.
			doc.LoadXml("<xml>" + xml + "</xml>");
			return new DocBookFragment(doc.SelectNodes("/xml/*"));
		}
	}
}
