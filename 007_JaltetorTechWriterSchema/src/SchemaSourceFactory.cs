/*
 * Builds, once per application domain, a fixed registry of four schema source kinds: XSD, XML
 * instance, DTD and JSON instance. Each entry has a display name, description, model, provider
 * class, tag and an icon read from embedded resources. Callers list the registry with
 * GetSourceTypes and turn a chosen entry into a provider object with CreateSourceProvider, which
 * creates the entry's ProviderType through reflection.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using System.Reflection;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Schema
{
    public class SchemaSourceFactory
    {
        /// <summary>
        /// Runs InitializeTypes during static initialization. Any failure there, such as an absent
        /// icon resource or two entries with the same Id, surfaces as a TypeInitializationException
        /// on first use of the class.
        /// </summary>
        private static Dictionary<string, SourceType> mSourceTypes =  InitializeTypes();

        private static Dictionary<string, SourceType> InitializeTypes()
        {
            //bind XSD first..
            Dictionary<string, SourceType> result = new Dictionary<string, SourceType>();
            
            SourceType xsd = new SourceType();
            xsd.Name = "XSD";
            xsd.Description = "XML Schema Definition.";
            xsd.Model = "XML Schemas";
            xsd.ProviderType = typeof(XsdSource);
            xsd.Tag = "XsdSource";
            LoadIcon(xsd, "XsdSource.png");
            // Entries are keyed by Id, not by Name, and Dictionary.Add throws if two entries
            // produce the same Id.
            result.Add(xsd.Id, xsd);


            SourceType xml = new SourceType();
            xml.Name = "XML Instance";
            xml.Description = "Infer the XML Schema from an XML Instance.";
            xml.Model = "XML Schemas";
            xml.ProviderType = typeof(XmlSource);
            xml.Tag = "XmlSource";
            LoadIcon(xml, "XmlSource.png");
            result.Add(xml.Id, xml);

            SourceType dtd = new SourceType();
            dtd.Name = "XML DTD";
            dtd.Description = "Document Type Definition.";
            dtd.Model = "XML Schemas";
            dtd.ProviderType = typeof(DtdSource);
            dtd.Tag = "DtdSource";
            LoadIcon(dtd, "DtdSource.png");
            result.Add(dtd.Id, dtd);

            SourceType json = new SourceType();
            json.Name = "JSON Instance";
            json.Description = "Infer the XML Schema from a JSON Instance.";
            json.Model = "XML Schemas";
            json.ProviderType = typeof(JsonSource);
            json.Tag = "JsonSource";
            LoadIcon(json, "JsonSource.png");
            result.Add(json.Id, json);

            return result;

        }
        private static void LoadIcon(SourceType sourceType, string iconFile)
        {
            System.Reflection.Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();

            // The Type overload scopes the resource name by the namespace of SchemaSourceFactory.
            // The icon must therefore be embedded as that namespace plus "Icons." plus the file
            // name.
            System.IO.Stream file = thisExe.GetManifestResourceStream(
            typeof(SchemaSourceFactory), "Icons." + iconFile);

            sourceType.Icon = new System.Drawing.Bitmap(file);
        }

        public static Dictionary<string, SourceType> GetSourceTypes()
        {
            // Returns the shared dictionary itself, so any change a caller makes to it is seen by
            // every later caller.
            return mSourceTypes;
        }

        public static Source CreateSourceProvider(SourceType sourceType)
        {
            // Only a public parameterless constructor is looked up. Without one, or when the
            // created object is not a Source, the result is null.
            ConstructorInfo ctor = sourceType.ProviderType.GetConstructor(new Type[] { });
            if (ctor != null)
            {
                Source newProvider = ctor.Invoke(null) as Source;
                return newProvider;
            }

            return null;
            
        }
    }
}
