/*
 * Infers an XML Schema from a sample XML instance document and exposes it through the XsdSource
 * model. Load(project) checks its inputs, maps the project's namespaces and defaults the comment
 * model. Load(path) then opens the file, and Load(reader) parses it, runs XmlSchemaInference,
 * records the prefixes declared in the instance and loads the schema for the target namespace into
 * this object. Every other inferred namespace becomes a separate XmlSource kept in mDependencies,
 * which GetDependencies returns only after a load. Parsing and IO failures are rethrown as
 * DataException carrying the original message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jaltetor.TechWriter.Common;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Windows.Forms;
using System.Data;
namespace Jaltetor.TechWriter.Schema
{
    public class XmlSource : XsdSource 
    {
        public XmlSource()
        {
        }

        /// <summary>
        /// Null until Load(reader) runs; GetDependencies relies on this to detect a source that has
        /// not been loaded.
        /// </summary>
        private List<Source> mDependencies;

        #region Source Members

        public override Control[] GetPropertyControls()
        {

            // Returns a new pair of pages on each call, each given this source.
            return new Control[]{
                new XmlSourcePage(this), 
                new VerifySchemaPage(this)};
        }

        public override string SourceType
        {
            get { return "XML-derived Schema";  }
        }

        public override string Location
        {
            get {
                // With SchemaPath "orders.xml" and namespace "urn:orders" this yields "orders.xml
                // (urn:orders)". With no namespace, or an empty one, it yields just the path.
                if (this.TargetNamespace != null &&
                    !String.IsNullOrEmpty(this.TargetNamespace.Namespace))
                {
                    return  this.SchemaPath + " (" + this.TargetNamespace.Namespace + ")";
                }
                else
                {
                    return this.SchemaPath;
                }
            }
        }

        public override List<IDescribable> Verify(Project project)
        {
            // Verification reloads the instance from disk and copies the loaded elements into a
            // new list, so callers can change the list without touching Elements.
            this.Load(project);

            List<IDescribable> result = new List<IDescribable>(this.Elements.ToArray());

            return result;
        }

        public override void Load(Project project)
        {
            if (project == null) throw new ArgumentNullException("project");

            // SchemaPath must be set before loading.
            if (this.SchemaPath == null)
            {
                throw new InvalidOperationException("SchemaPath property not set.");
            }

            if (project is ISchemaProject)
            {
                // Only projects implementing ISchemaProject supply namespace mappings.
                this.MapNamespaces((project as ISchemaProject).Namespaces);
            }

            if (this.CommentModel == CommentModel.Undefined)
            {
                // An unset comment model defaults to VC; an explicit choice is kept.
                this.CommentModel = CommentModel.VC;
            }

            this.Load(this.SchemaPath);
        }

        public virtual void Load(string path)
        {
            // Status stays "Offline" if anything below throws, and becomes "Connected" only after
            // a complete load.
            this.Status = "Offline";
            XmlReader reader = null;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs in the instance are accepted, but with no XmlResolver, external DTDs and
                // entities are not fetched.
                settings.ProhibitDtd = false;
                settings.XmlResolver = null;
                reader = XmlReader.Create(path, settings);
                this.Load(reader);
                reader.Close();
                this.Status = "Connected";

            }
            catch (IOException e)
            {
                // Only IOException is translated here. Load(reader) already wraps its own parsing
                // errors, and other exception types pass through unchanged.
                throw new DataException(e.Message);
            }
            finally
            {
                if (reader != null) reader.Close();
            }

        }

        public void Load(XmlReader reader)
        {
            try
            {
                System.Xml.XmlDocument inferenceTarget = new System.Xml.XmlDocument();
                inferenceTarget.Load(reader);
                // The document element's namespace is the default target; an explicitly set
                // TargetNamespace overrides it.
                String schemaTargetNamespace = inferenceTarget.DocumentElement.NamespaceURI;

                if (this.TargetNamespace != null)
                {
                    schemaTargetNamespace = this.TargetNamespace.Namespace;
                }

                if (String.IsNullOrEmpty(schemaTargetNamespace))
                {
                    // XmlSchema.TargetNamespace is null for schemas with no namespace, so an empty
                    // string is turned into null to let the comparison below match them.
                    schemaTargetNamespace = null;
                }

                // The parsed document is serialized and read again from a string, because
                // XmlDocument.Load has already consumed the original reader.
                StringReader sr = new StringReader(inferenceTarget.OuterXml);
                reader = XmlReader.Create(sr);
		        NameTable  nameTable = new NameTable();        
                XmlSchemaInference schemaInference = new XmlSchemaInference();
                System.Xml.Schema.XmlSchemaSet schemaSet = schemaInference.InferSchema(reader);

                // A second, separate reader walks the same text to record every prefix declared in
                // the instance.
                using (System.IO.StringReader namespaceReader = new System.IO.StringReader(inferenceTarget.OuterXml))
                using (XmlTextReader namespaceInfo = new XmlTextReader(namespaceReader))
                {
                    namespaceInfo.XmlResolver = null;
                    this.LoadNamespaces(namespaceInfo);
                }

                this.mDependencies = new List<Source>();
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    // Only the schema whose namespace equals the target is loaded into this
                    // object. For example, an instance rooted in "urn:a" with children in "urn:b"
                    // yields this source for "urn:a" and one dependency for "urn:b".
                    if (schema.TargetNamespace == schemaTargetNamespace)
                    {
                        this.Load(schema, false);
                    }
                    else
                    {
                        XmlSource source = new XmlSource();
                        // A dependency takes the namespace entry found by FindNamespace, and its
                        // Name becomes that entry's Prefix. Without such an entry it gets a new
                        // namespace with an empty URI.
                        source.TargetNamespace = this.FindNamespace(schema.TargetNamespace);
                        if (source.TargetNamespace == null)
                        {
                            //no namespace node...                         
                            source.TargetNamespace = new SchemaNamespace();
                            source.TargetNamespace.Namespace = string.Empty;
                        }
                        // Dependencies point at the same instance file as this source.
                        source.SchemaPath = this.SchemaPath;
                        source.Name = source.TargetNamespace.Prefix;
                        this.mDependencies.Add(source);
                    }
                }

            }
            catch (XmlSchemaInferenceException e)
            {
                throw new DataException(e.Message);
            }
            catch (XmlException e)
            {
                throw new DataException(e.Message);
            }
            catch (IOException e)
            {
                throw new DataException(e.Message);
            }

        }

        private void LoadNamespaces(XmlTextReader reader)
        {
            try
            {
                // Visits every node; for each element, only namespaces declared on that element
                // itself are added, and a default namespace appears under an empty prefix.
                while (!reader.EOF)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        IDictionary<string, string> namespaces = reader.GetNamespacesInScope(XmlNamespaceScope.Local);
                        foreach (string prefix in namespaces.Keys)
                        {
                            this.AddPrefix(namespaces[prefix], prefix);
                        }
                    }

                    reader.Read();
                }
            }
            finally
            {
                // Closes the reader it was given, so the caller cannot read further from it.
                if (reader != null) reader.Close();
            }
        }

        public override List<Source> GetDependencies()
        {
            // Throws until Load(reader) has run at least once.
            if (this.mDependencies == null)
            {
                throw new InvalidOperationException("Load not yet called.");
            }

            return this.mDependencies;
        }

        #endregion

        /// <summary>
        /// Sets the Example of each element from the
        /// matching node in the instance document.
        /// </summary>
        private void LoadExamples(string path)
        {
            XmlDocument instData = new XmlDocument();
            instData.XmlResolver = null;
            instData.Load(path);

            string dataPrefix = null;
            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
            // A prefix is looked up only when a target namespace is set, using the binding visible
            // at the document element.
            if (this.TargetNamespace != null && this.TargetNamespace.Namespace != null)
            {
                //locate pattern in data..
                dataPrefix = instData.DocumentElement.GetPrefixOfNamespace(this.TargetNamespace.Namespace);
                manager.AddNamespace(dataPrefix, this.TargetNamespace.Namespace);
            }

            foreach (SchemaElement element in this.Elements)
            {
                // With Path "", LocalName "item" and ParentName "order", the XPath becomes
                // "/order/item". A data prefix "o" then turns it into "/o:order/o:item".
                string xpath = element.Path + "/" + element.LocalName;
                if (element.Parent != null)
                {
                    xpath = "/" + element.ParentName + xpath;
                }

                if (dataPrefix != null && dataPrefix.Length > 0)
                {
                    // Every step is qualified with the prefix, which the namespace manager maps to
                    // the target namespace.
                    xpath = xpath.Replace("/", "/" + dataPrefix + ":");
                }
                // Only the first matching node supplies the example, and elements with no match
                // keep their current Example.
                XmlNode node = instData.SelectSingleNode(xpath, manager);
                if (node != null)
                {
                    StringWriter sw = new StringWriter();
                    System.Xml.XmlTextWriter w = new XmlTextWriter(sw);

                    try
                    {
                        // The example text uses two-space indentation.
                        w.Formatting = Formatting.Indented;
                        w.Indentation = 2;
                        w.IndentChar = ' ';
                        node.WriteTo(w);
                        w.Flush();
                        w.Close();
                        sw.Close();
                        // The xsd and xs declarations of the XML Schema namespace are stripped
                        // from the text before it is stored.
                        element.Example = new DocBookFragment(sw.ToString()
                            .Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "")
                            .Replace(" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"", ""));

                    }
                    finally
                    {
                        sw.Close();
                        w.Close();
                    }
                }
            }
        }
    }
}
