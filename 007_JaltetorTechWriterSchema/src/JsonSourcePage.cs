namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Property page for setting up a JsonSource: the path of its file.
    /// </summary>
    public class JsonSourcePage : XsdSourcePage
    {
        public JsonSourcePage(JsonSource source)
            : base(source, "Setup JSON instance source", "Select the sample JSON file to infer the schema from.",
                   "JSON File Path:", "JSON files (*.json)|*.json|All files (*.*)|*.*", false)
        {
        }
    }
}
