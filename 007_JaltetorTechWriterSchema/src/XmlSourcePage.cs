namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Property page for setting up a XmlSource: the path of its file.
    /// </summary>
    public class XmlSourcePage : XsdSourcePage
    {
        public XmlSourcePage(XmlSource source)
            : base(source, "Setup XML instance source", "Select the sample XML file to infer the schema from.",
                   "XML File Path:", "XML files (*.xml)|*.xml|All files (*.*)|*.*", false)
        {
        }
    }
}
