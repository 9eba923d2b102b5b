using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.XmlEditor;
using Xunit;

namespace TechWriter.Tests
{
    public class XmlEditorTests
    {
        const string D = "xmlns=\"http://docbook.org/ns/docbook\"";

        /// <summary>The editor markup the Annotations tab makes of Data/Schema/order.xsd's order element, its description annotated
        /// with docbook; id is the description's editable region.</summary>
        static string Topic(TechWriterProject project, string docbook, out int id)
        {
            XsdSource source = new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") };
            project.Sources.Add(source);
            source.Load(project);
            SchemaElement order = source.Elements.Single(e => e.LocalName == "order");
            source.Annotations.Add(new Annotation("Elements", order.Name, "Description") { Xml = DocBookFragment.ParseXml(docbook) });
            project.BuildAnnotationCache();
            project.BuildItemCache();
            var bound = new Dictionary<int, Annotation>();
            StringWriter text = new StringWriter();
            using (XmlTextWriter writer = new XmlTextWriter(text))
                source.CreateReferenceContent(project).GenerateItemTopic(writer, source, order, true, new Dictionary<string, int>(), bound);
            id = bound.Single(b => b.Value.ItemName == order.Name && b.Value.AnnotationType == "Description").Key;
            return text.ToString();
        }

        static Annotation Description(string xml)
        {
            return new Annotation("Source", "Shop", "Description") { Xml = DocBookFragment.ParseXml(xml) };
        }

        [Fact]
        public void DocBookSurvivesTheEditorUnchanged()
        {
            TechWriterProject project = TechWriterProject.Create();
            ImageCache cache = project.ImageCache;
            string picture = cache.PutImage(new Bitmap(2, 2), "a1.png", "Imported Images"), baseUri = new Uri(cache.CacheFolder).AbsoluteUri;
            string docbook = "<para " + D + ">See <emphasis>this</emphasis>:<?lb ?>Page <?twfield name=\"page-number\" description=\"Current Page Number\"?></para>"
                + "<orderedlist numeration=\"upperroman\" " + D + "><listitem><para>One</para></listitem></orderedlist>"
                + "<bridgehead renderas=\"sect2\" " + D + ">Keys</bridgehead>", image = "<mediaobject " + D + "><imageobject><imagedata fileref=\"" + picture + "\" /></imageobject></mediaobject>";
            XmlDocument html = new XmlDocument();
            html.LoadXml(DocBookConvert.DocBookToHtml(Topic(project, docbook + image, out int id), baseUri, "Guide"));
            XmlNamespaceManager ns = new XmlNamespaceManager(html.NameTable);
            ns.AddNamespace("h", "http://www.w3.org/1999/xhtml");

            XmlElement editable = (XmlElement)html.SelectSingleNode("//h:div[@contenteditable='true'][@id='" + id + "']", ns);
            Assert.Equal("bind-editable-annotated", editable.GetAttribute("class"));
            Assert.Equal(baseUri + "/" + picture, editable.SelectSingleNode(".//h:img/@src", ns).Value);
            Assert.Equal("I", editable.SelectSingleNode(".//h:ol/@type", ns).Value);
            Assert.Equal("#", editable.SelectSingleNode(".//h:span[@class='field'][@fieldtype='page-number']", ns).InnerText);

            Annotation description = Description("<para " + D + "/>");
            new XmlEditorChange(editable).Apply(description, cache);
            Assert.StartsWith(docbook, description.Xml.InnerXml);
            Assert.Contains("<imagedata fileref=\"" + picture + "\" />", description.Xml.InnerXml);
        }
    }
}
