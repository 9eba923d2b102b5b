using System;
using System.Collections.Generic;
using System.Xml;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.XmlEditor;
using Xunit;

namespace TechWriter.Tests
{
    public class XmlEditorTests
    {
        const string D = "xmlns=\"http://docbook.org/ns/docbook\"";

        // The shape LayoutGenerator writes for editing: the title and the description are bound to annotations 0 and 1.
        static string Topic(string description)
        {
            return "<section " + D + " xmlns:a='http://www.w3.org/1999/xlink' role='topic' xml:id='Overview'>"
                + "<title a:role='http://jaltetor.com/bind/edit' a:type='annotated' xml:id='0'>Shop</title>"
                + "<section role='edit' a:role='http://jaltetor.com/bind/edit' a:type='default' xml:id='1'>" + description + "</section></section>";
        }

        static Annotation Description(string xml)
        {
            return new Annotation("Source", "Shop", "Description") { Xml = DocBookFragment.ParseXml(xml) };
        }

        [Fact]
        public void EditsInTheEditorAreSavedToTheAnnotationAsDocBook()
        {
            Annotation title = new Annotation("Source", "Shop", "Title") { Text = "Shop" };
            Annotation description = Description("<para " + D + ">Lists the orders of a customer.</para>");
            Dictionary<int, Annotation> bound = new Dictionary<int, Annotation> { { 0, title }, { 1, description } };
            ImageCache cache = new ImageCache();
            XmlEditorControl editor = new XmlEditorControl();
            editor.AnnotationChanged += (s, e) => bound[Convert.ToInt32(e.Id)].QueueChange(e.EditorChange);

            editor.ImportXml(Topic(description.Xml.InnerXml), cache, null, "Guide", "Overview");
            Assert.True(editor.InsertTable(2, 3, true));
            editor.StartFind(false);
            Assert.True(editor.FindNext(false, false, false, "orders"));
            Assert.True(editor.SetSelectionBold());
            editor.SetBullets(true);

            Assert.Null(title.PendingChange);
            description.PendingChange.Apply(description, cache);
            string xml = description.Xml.InnerXml;
            Assert.StartsWith("<itemizedlist " + D + "><listitem><para>Lists the <emphasis role=\"strong\">orders</emphasis> of a customer.</para></listitem></itemizedlist>", xml);
            Assert.Contains("<colgroup><col width=\"33%\" /><col width=\"33%\" /><col width=\"33%\" /></colgroup><thead><tr><th />", xml);
            Assert.Equal(2, description.Xml.Section[0].SelectNodes("//*[local-name()='tbody']/*").Count);
            Assert.True(description.HasUserEdits);
        }

        [Fact]
        public void DocBookSurvivesTheEditorUnchanged()
        {
            string docbook = "<para " + D + ">See <link linkend=\"orders\">orders</link> and <emphasis>this</emphasis>:<?lb ?>Page <?twfield name=\"page-number\" description=\"Current Page Number\"?></para>"
                + "<orderedlist numeration=\"upperroman\" " + D + "><listitem><para>One</para></listitem></orderedlist>"
                + "<bridgehead renderas=\"sect2\" " + D + ">Keys</bridgehead><mediaobject " + D + "><imageobject><imagedata fileref=\"a1.png\" /></imageobject></mediaobject>";
            ImageCache cache = new ImageCache();
            string baseUri = new Uri(cache.CacheFolder).AbsoluteUri;
            XmlDocument html = new XmlDocument();
            html.LoadXml(DocBookConvert.DocBookToHtml(Topic(docbook), baseUri, "Guide"));
            XmlNamespaceManager ns = new XmlNamespaceManager(html.NameTable);
            ns.AddNamespace("h", "http://www.w3.org/1999/xhtml");

            XmlElement editable = (XmlElement)html.SelectSingleNode("//h:div[@class='topicsection']/h:div[@contenteditable='true']", ns);
            Assert.Equal("1", editable.GetAttribute("id"));
            Assert.Equal("bind-editable-default", editable.GetAttribute("class"));
            Assert.Equal("bind-editable-annotated", ((XmlElement)html.SelectSingleNode("//h:h1[@id='0']", ns)).GetAttribute("class"));
            Assert.Equal(baseUri + "/a1.png", html.SelectSingleNode("//h:img/@src", ns).Value);
            Assert.Equal("I", html.SelectSingleNode("//h:ol/@type", ns).Value);
            Assert.Equal("#", html.SelectSingleNode("//h:span[@class='field'][@fieldtype='page-number']", ns).InnerText);

            Annotation description = Description("<para " + D + "/>");
            new XmlEditorChange(editable).Apply(description, cache);
            Assert.Equal(docbook, description.Xml.InnerXml);

            Annotation title = new Annotation("Source", "Shop", "Title") { Text = "Shop" };
            new XmlEditorChange((XmlElement)html.SelectSingleNode("//h:h1", ns)).Apply(title, cache);
            Assert.Equal("Shop", title.Text);
        }
    }
}
