using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Xml;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Infers an XML Schema from a sample JSON instance: the JSON is read as XML (objects and
    /// arrays become elements under a "root" element, array members "item") and the schema is
    /// then inferred as for an XML sample.
    /// </summary>
    public class JsonSource : XmlSource
    {
        public JsonSource()
        {
        }

        public override Control[] GetPropertyControls()
        {
            return new Control[]{
                new JsonSourcePage(this),
                new VerifySchemaPage(this)};
        }

        public override string SourceType
        {
            get { return "JSON-derived Schema"; }
        }

        public override void Load(string path)
        {
            this.Status = "Offline";
            try
            {
                XmlDocument document = new XmlDocument();
                using (XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(File.ReadAllBytes(path), XmlDictionaryReaderQuotas.Max))
                {
                    document.Load(reader);
                }
                // The reader marks each element with the JSON type it came from; JSON has no
                // attributes, so these are not part of the inferred schema.
                foreach (XmlElement element in document.SelectNodes("//*[@type]"))
                {
                    element.RemoveAttribute("type");
                }
                this.Load(new XmlNodeReader(document));
                this.Status = "Connected";
            }
            catch (IOException e)
            {
                throw new DataException(e.Message);
            }
            catch (XmlException e)
            {
                throw new DataException(e.Message);
            }
        }
    }
}
