namespace Jaltetor.TechWriter.Website
{
    using System.Xml;
    using HtmlAgilityPack;

    public partial class GenericSource
    {
        /// <summary>
        /// The page the browser shows, as XML: HtmlAgilityPack parses the HTML, and its elements,
        /// attributes and text are copied under an html root with lower-case names and decoded
        /// entities. Comments and names that are not valid XML are left out. Returns null when the
        /// browser holds no page.
        /// </summary>
        private XmlDocument LoadHtml()
        {
            string text = this.mBrowser.DocumentText;

            if (text == null || text.Trim().Length == 0)
                return null;

            HtmlDocument html = new HtmlDocument();
            html.LoadHtml(text);
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateElement("html"));
            CopyHtml(html.DocumentNode.SelectSingleNode("/html") ?? html.DocumentNode, document.DocumentElement);
            return document;
        }

        private static void CopyHtml(HtmlNode from, XmlElement to)
        {
            foreach (HtmlNode node in from.ChildNodes)
            {
                if (node.NodeType == HtmlNodeType.Text)
                {
                    to.AppendChild(to.OwnerDocument.CreateTextNode(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text)));
                }
                else if (node.NodeType == HtmlNodeType.Element && IsXmlName(node.Name))
                {
                    XmlElement element = to.OwnerDocument.CreateElement(node.Name.ToLower());

                    foreach (HtmlAttribute attribute in node.Attributes)
                    {
                        if (IsXmlName(attribute.Name))
                            element.SetAttribute(attribute.Name.ToLower(), attribute.DeEntitizeValue);
                    }

                    to.AppendChild(element);
                    CopyHtml(node, element);
                }
            }
        }

        private static bool IsXmlName(string name)
        {
            try
            {
                XmlConvert.VerifyNCName(name);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
