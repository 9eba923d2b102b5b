namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Property page for setting up a DtdSource: the path of its file.
    /// </summary>
    public class DtdSourcePage : XsdSourcePage
    {
        public DtdSourcePage(DtdSource source)
            : base(source, "Setup DTD source", "Select the Document Type Definition file to document.",
                   "DTD File Path:", "Document Type Definition files (*.dtd)|*.dtd|All files (*.*)|*.*", false)
        {
        }
    }
}
