namespace Jaltetor.TechWriter.Website
{
    using System.IO;
    using System.Xml;

    public partial class GenericSource
    {
        /// <summary>
        /// The page the browser shows, as XML: HtmlAgilityPack parses the HTML and writes it as
        /// well-formed XML with lower-case element and attribute names. Returns null when the
        /// browser holds no page or the page cannot be turned into XML.
        /// </summary>
        private XmlDocument LoadHtml()
        {
            string text = this.mBrowser.DocumentText;

            if (text == null || text.Trim().Length == 0)
                return null;

            HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
            html.OptionOutputAsXml = true;
            html.LoadHtml(text);
            StringWriter writer = new StringWriter();
            html.Save(writer);

            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(writer.ToString());
                return document;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
