using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;

namespace Jaltetor.TechWriter.Dtd.ObjectModel
{
    /// <summary>
    /// One node of a parsed DTD, in the shape SchemaWriter writes it: a tag (element, attlist,
    /// comment, externalId, externalIdRef, or a part of a content model or attribute definition),
    /// optional text, attributes and child items.
    /// </summary>
    public class DtdItem
    {
        public string Tag;
        public string Text;
        public List<KeyValuePair<string, string>> Attributes = new List<KeyValuePair<string, string>>();
        public List<DtdItem> Items = new List<DtdItem>();

        public DtdItem(string tag, string text = null, params DtdItem[] items)
        {
            Tag = tag;
            Text = text;
            Items.AddRange(items);
        }

        public DtdItem Set(string name, string value)
        {
            Attributes.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }
    }

    /// <summary>
    /// A parsed DTD: its declarations and comments in document order, with parameter entities
    /// already expanded.
    /// </summary>
    public class Dtd
    {
        public List<DtdItem> Items = new List<DtdItem>();
    }
}

namespace Jaltetor.TechWriter.Dtd.Entities
{
    /// <summary>
    /// Reads the text of the DTD and of its external parameter entities from file: or http: URIs.
    /// </summary>
    public class UriEntityManager
    {
        public string open(string uri)
        {
            Uri u = new Uri(uri);
            if (u.IsFile) return File.ReadAllText(u.LocalPath);
            using (WebClient client = new WebClient()) return client.DownloadString(u);
        }
    }
}

namespace Jaltetor.TechWriter.Dtd.Utility
{
    public static class UriOrFile
    {
        /// <summary>
        /// Returns an absolute URI: http and other URIs stay as they are, and a file path (or file:
        /// URI) becomes the file: URI of its full path.
        /// </summary>
        public static string toUri(string pathOrUri)
        {
            Uri u;
            if (Uri.TryCreate(pathOrUri, UriKind.Absolute, out u) && !u.IsFile) return u.AbsoluteUri;
            return new Uri(Path.GetFullPath(u != null ? u.LocalPath : pathOrUri)).AbsoluteUri;
        }
    }
}

namespace Jaltetor.TechWriter.Dtd.Application
{
    using Jaltetor.TechWriter.Dtd.ObjectModel;

    /// <summary>
    /// Writes a parsed DTD as XML under one "dtd" root element, one XML element per item.
    /// </summary>
    public class SchemaWriter
    {
        XmlWriter mWriter;

        public SchemaWriter(XmlWriter writer)
        {
            mWriter = writer;
        }

        public void writeDtd(ObjectModel.Dtd dtd)
        {
            mWriter.WriteStartElement("dtd");
            foreach (DtdItem item in dtd.Items) Write(item);
            mWriter.WriteEndElement();
        }

        void Write(DtdItem item)
        {
            mWriter.WriteStartElement(item.Tag);
            foreach (KeyValuePair<string, string> a in item.Attributes)
            {
                if (a.Key == "xml:base") mWriter.WriteAttributeString("xml", "base", null, a.Value);
                else mWriter.WriteAttributeString(a.Key, a.Value);
            }
            if (item.Text != null) mWriter.WriteString(item.Text);
            foreach (DtdItem child in item.Items) Write(child);
            mWriter.WriteEndElement();
        }
    }
}
