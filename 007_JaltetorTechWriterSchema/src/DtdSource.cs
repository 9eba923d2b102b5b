/*
 * Reads a DTD into the program's schema model of elements, attributes, simple types and complex
 * types. Load parses the DTD with DtdParserImpl, writes it as an XML description through
 * SchemaWriter, loads that into an XmlDocument and then walks it with XPath in the Load* methods.
 * LoadDtdTexts must run before those methods, because FindDefinition cuts each item's raw
 * declaration out of the DTD texts it stores. The name lookups only remove duplicates during one
 * load and are cleared at its end. LoadCompositor also reports a content model's type name through
 * the shared field mCompositorTypeName, which the caller reads right after each call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using Jaltetor.TechWriter.Common;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using DevComponents.DotNetBar;
using Jaltetor.TechWriter.Dtd.Parser;
using Jaltetor.TechWriter.Dtd.Entities;
using Jaltetor.TechWriter.Dtd.Application;
using Jaltetor.TechWriter.Dtd.ObjectModel;
using Jaltetor.TechWriter.Dtd.Utility;
namespace Jaltetor.TechWriter.Schema
{
    public class DtdSource : SchemaSource
    {
        #region Private Members

        /// <summary>
        /// Each pattern takes the name at {0}; the lookahead (?=[\s&gt;]) stops "para" from
        /// matching "&lt;!ELEMENT paragraph", and [^&gt;]*&gt; takes the text up to the first
        /// '&gt;'. The entity pattern matches only parameter entities, the ones declared with '%'.
        /// </summary>
        const string mAttributesPattern = @"(<!ATTLIST[\s]*{0}(?=[\s>])[^>]*>)";
        const string mElementPattern = @"(<!ELEMENT[\s]*{0}(?=[\s>])[^>]*>)";
        const string mEntityPattern = @"(<!ENTITY[\s]*%[\s]*{0}(?=[\s>])[^>]*>)";

        /// <summary>
        /// Holds the generated XML document, keyed by SchemaPath; it is filled only once a load has
        /// succeeded.
        /// </summary>
        Dictionary<string, XmlDocument> mSchemaDocs;
        /// <summary>
        /// Created at the start of each Load; GetDependencies treats a null value as Load never
        /// having run.
        /// </summary>
        Dictionary<string, string> mVisitedSchema;
        /// <summary>
        /// The four lookups map Name to the first item loaded with that name, so later duplicates
        /// are dropped; Load sets them to null when it finishes.
        /// </summary>
        Dictionary<string, SchemaElement> mElementLookup;
        Dictionary<string, SchemaAttribute> mAttributeLookup;
        Dictionary<string, SchemaComplexType> mComplexLookup;
        Dictionary<string, SchemaSimpleType> mSimpleLookup;
        Dictionary<string, XmlSchemaAttributeGroup> mAttributeGroups;
        /// <summary>
        /// Raw DTD text: key "%" holds the main file, and each external entity's text is stored
        /// under the entity's name.
        /// </summary>
        Dictionary<string, string> mDtdTexts;
        /// <summary>
        /// Set as a side effect of LoadCompositor: "#PCDATA" for text-only content, the group name
        /// for a model group reference, and null otherwise.
        /// </summary>
        string mCompositorTypeName;

        #endregion


        #region Constructor

        public DtdSource()
        {
        }

        #endregion


        #region Properties

        /// <summary>
        /// Fixed label for this kind of schema source.
        /// </summary>
        public override string SourceType
        {
            get { return "DTD Schema"; }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Two property pages, each given this instance so they can read and change it.
        /// </summary>
        public override Control[] GetPropertyControls()
        {
            return new Control[] { new DtdSourcePage(this), new VerifySchemaPage(this) };
        }

        /// <summary>
        /// Verification is a full reload; the result is a new list holding the loaded elements, so
        /// changing it leaves Elements unchanged.
        /// </summary>
        public override List<IDescribable> Verify(Project project)
        {
            Load(project);
            return new List<IDescribable>(Elements.ToArray());
        }

        public override void Load(Project project)
        {
            // Nothing can be loaded without a path, so this is checked before the status changes.
            if (SchemaPath == null)
            {
                throw new InvalidOperationException("SchemaPath property not set.");
            }

            // Status remains "Offline" if any step below throws, because "Connected" is set only
            // at the end of the try block.
            Status = "Offline";

            try
            {
                // Fresh dictionaries on every call, so a reload never sees names from an earlier
                // load; each Load* method also clears its own public list.
                mAttributeGroups = new Dictionary<string, XmlSchemaAttributeGroup>();
                mElementLookup = new Dictionary<string, SchemaElement>();
                mAttributeLookup = new Dictionary<string, SchemaAttribute>();
                mSimpleLookup = new Dictionary<string, SchemaSimpleType>();
                mComplexLookup = new Dictionary<string, SchemaComplexType>();
                mVisitedSchema = new Dictionary<string, string>();
                mSchemaDocs = new Dictionary<string, XmlDocument>();
                mDtdTexts = new Dictionary<string, string>();

                // The same base URI is passed to the parser and to LoadDtdTexts, so external
                // entities resolve against the same location.
                String baseUri = UriOrFile.toUri(SchemaPath);
                Jaltetor.TechWriter.Dtd.ObjectModel.Dtd dtd = new DtdParserImpl().parse(baseUri, new UriEntityManager());
                // The DTD model is written as XML in memory; closing the XmlTextWriter flushes it
                // before writer.ToString() is read.
                StringWriter writer = new StringWriter();
                XmlTextWriter tw = new XmlTextWriter(writer);
                new SchemaWriter(tw).writeDtd(dtd);
                tw.Close();

                XmlDocument d = new XmlDocument();
                d.LoadXml(writer.ToString());
                // Must come before the Load* calls, since each of them calls FindDefinition, which
                // reads mDtdTexts.
                LoadDtdTexts(baseUri, d);

                LoadAttributes(d);
                LoadElements(d);
                LoadSimpleTypes(d);
                LoadComplexTypes(d);

                // Sorting happens only once every list is complete, so the order depends on the
                // items' own comparison and not on declaration order.
                Elements.Sort();
                Attributes.Sort();
                ComplexTypes.Sort();
                SimpleTypes.Sort();

                mSchemaDocs.Add(SchemaPath, d);

                // The lookups serve only to remove duplicates while loading and are released once
                // the lists are built.
                mElementLookup.Clear();
                mElementLookup = null;
                mAttributeLookup.Clear();
                mAttributeLookup = null;
                mSimpleLookup.Clear();
                mSimpleLookup = null;
                mComplexLookup.Clear();
                mComplexLookup = null;
                Title = null;

                // Any exception in the steps above is rethrown as a DataException that carries
                // only the original message.
                Status = "Connected";
            }
            catch (Exception e) { throw new System.Data.DataException(e.Message); }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Stores the main DTD text under "%" and then, for each externalId node in the generated
        /// XML, downloads the referenced file and stores it under the entity's name. A file that
        /// cannot be fetched is skipped, and FindDefinition then returns null for items inside that
        /// entity.
        /// </summary>
        private void LoadDtdTexts(string baseUri, XmlDocument doc)
        {
            string text = System.IO.File.ReadAllText(SchemaPath);
            mDtdTexts.Add("%", text);
            foreach (XmlNode xml in doc.SelectNodes("//externalId"))
            {
                // The baseUri parameter is overwritten with each entity's own xml:base, so nested
                // entities resolve against the file that declared them.
                baseUri = xml.Attributes["xml:base"].Value;
                string name = xml.Attributes["name"].Value;
                string system = xml.Attributes["system"].Value;
                Uri uri;
                if (baseUri != null && !system.StartsWith("http://"))
                {
                    uri = new Uri(new Uri(baseUri), system);
                }
                else
                {
                    uri = new Uri(system);
                }

                Stream stream = null;
                StreamReader reader = null;
                try
                {
                    // WebRequest chooses the handler from the URI scheme, so local file URIs are
                    // read the same way as web ones.
                    stream = System.Net.WebRequest.Create(uri).GetResponse().GetResponseStream();
                    reader = new StreamReader(stream);
                    text = reader.ReadToEnd();
                    // Add throws if the same entity name appears twice; the empty catch swallows
                    // this, so the first text stored is kept.
                    mDtdTexts.Add(name, text);
                }
                catch (Exception) { }
                finally
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Walks up from the node to the nearest externalIdRef ancestor, whose name picks the DTD
        /// text to search, and falls back to "%", the main file. It returns the trimmed first
        /// match, an empty string when the pattern does not match (Match.Value is empty on
        /// failure), or null when no text was stored for that key.
        /// </summary>
        private string FindDefinition(XmlNode context, Regex pattern)
        {
            string key = "%";
            while (context.ParentNode != null)
            {
                context = context.ParentNode;
                if (context.LocalName == "externalIdRef")
                {
                    key = context.Attributes["name"].Value;
                    break;
                }
            }

            if (mDtdTexts.ContainsKey(key))
            {
                return pattern.Match(mDtdTexts[key]).Value.Trim();
            }

            return null;
        }

        /// <summary>
        /// Builds one SchemaElement per element node: its name, raw declarations, content model,
        /// comment text and attributes. It then keeps only the first element with each Name.
        /// </summary>
        private void LoadElements(XmlNode doc)
        {
            Elements.Clear();
            XmlNodeList elements = doc.SelectNodes("//element");

            foreach (XmlNode element in elements)
            {
                SchemaElement e = new SchemaElement();
                e.LocalName = ResolveNameSpec(element, doc);
                // Both patterns use the element's name as written, which may be a parameter-entity
                // reference such as "%n;", so the raw declaration is found as it appears in the
                // DTD.
                Regex pattern = new Regex(ExpandNamePattern(mElementPattern, element));
                Regex attlistPattern = new Regex(ExpandNamePattern(mAttributesPattern, element));
                e.Definition = FindDefinition(element, pattern);
                string attlistDefinition = FindDefinition(element, attlistPattern);
                // The ATTLIST declaration, if there is one, is appended after the ELEMENT
                // declaration on its own line.
                if (!string.IsNullOrEmpty(attlistDefinition))
                {
                    e.Definition = e.Definition + "\n" + attlistDefinition;
                }

                // Takes the node's second child element as the content model and passes it to
                // LoadCompositor; if there is none, LoadCompositor returns null.
                XmlNode model = element.SelectSingleNode("*[2]");
                e.ContentModel = LoadCompositor(model, doc);
                // Read straight after LoadCompositor, because the next call to LoadCompositor
                // overwrites the field.
                e.TypeName = mCompositorTypeName;

                // A null model comes from #PCDATA-only content, from a reference to a group that
                // holds only #PCDATA, or from a missing model node; all of these give a text-only
                // element.
                if (e.ContentModel == null)
                {
                    e.IsComplexType = false;
                    e.ContentType = SchemaContentType.TextOnly;
                }
                else
                {
                    e.IsComplexType = true;
                    e.ContentType = e.ContentModel.ContentType;

                    // For mixed content built as a choice, the text particles are removed because
                    // ContentType already records that text is allowed; for example particles
                    // [text, b, i] become [b, i]. The loop runs backwards so RemoveAt never shifts
                    // an index that is still to be visited.
                    if (e.ContentType == SchemaContentType.Mixed && e.ContentModel.CompositorType == SchemaCompositorType.Choice)
                    {
                        for (int k = e.ContentModel.Particles.Count - 1; k >= 0; k--)
                        {
                            SchemaText t = e.ContentModel.Particles[k] as SchemaText;
                            if (t != null)
                            {
                                e.ContentModel.Particles.RemoveAt(k);
                            }
                        }
                    }
                }

                // Only a comment node directly before the element node is used as its
                // documentation.
                if (element.PreviousSibling != null && element.PreviousSibling.Name == "comment")
                {
                    ParseComments(element.PreviousSibling.InnerText.Trim(), e);
                }

                // Finds the attributes and attribute-group references of every ATTLIST declared
                // with the element's literal name.
                XmlNodeList attributes = doc.SelectNodes("//attlist[name = '" + e.LocalName + "']/*[local-name() = 'attribute' or local-name() = 'attributeGroupRef']");
                LoadAttributesByElement(attributes, e, doc);

                // Also picks up ATTLISTs whose name is a parameter entity that resolves to this
                // element; for example <!ENTITY % n "item"> with <!ATTLIST %n; ...> adds
                // attributes to item.
                XmlNodeList nameSpecs = doc.SelectNodes("//nameSpec[name = '" + e.LocalName + "']");
                foreach (XmlNode nameSpec in nameSpecs)
                {
                    string name = nameSpec.Attributes["name"].Value;
                    attributes = doc.SelectNodes("//attlist[nameSpecRef/@name = '" + name + "']/*[local-name() = 'attribute' or local-name() = 'attributeGroupRef']");
                    LoadAttributesByElement(attributes, e, doc);
                }

                e.Attributes.Sort();

                // A later element with the same Name is built but discarded, so the first
                // declaration wins.
                if (!mElementLookup.ContainsKey(e.Name))
                {
                    Elements.Add(e);
                    mElementLookup.Add(e.Name, e);
                }
            }
        }

        /// <summary>
        /// Collects every attribute in the document into one global list. Only the first attribute
        /// with a given Name is kept, even when the same name is declared on several elements.
        /// </summary>
        private void LoadAttributes(XmlNode doc)
        {
            Attributes.Clear();
            XmlNodeList xmlAttrs = doc.SelectNodes("//attribute");

            foreach (XmlNode attr in xmlAttrs)
            {
                SchemaAttribute a = LoadAttribute(attr, doc);
                if (!mAttributeLookup.ContainsKey(a.Name))
                {
                    Attributes.Add(a);
                    mAttributeLookup.Add(a.Name, a);
                }
            }
        }

        /// <summary>
        /// Simple types come from datatype nodes and from model groups that contain #PCDATA;
        /// LoadComplexTypes skips the groups whose first child is #PCDATA.
        /// </summary>
        private void LoadSimpleTypes(XmlNode doc)
        {
            SimpleTypes.Clear();
            XmlNodeList xmlST = doc.SelectNodes("//datatype|//modelGroup[pcdata]");

            foreach (XmlNode xmlS in xmlST)
            {
                SchemaSimpleType s = new SchemaSimpleType();
                // ResolveDataType returns the base type name and fills the type's enumeration list
                // with any values it finds.
                s.BaseType = ResolveDataType(xmlS, s.Enumerations, doc);
                s.DerivedBy = SchemaDerivationType.Extension;

                s.LocalName = xmlS.Attributes["name"].InnerText;

                // Read any XML comments inside the DTD describing this element
                if (xmlS.PreviousSibling != null && xmlS.PreviousSibling.Name == "comment")
                {
                    ParseComments(xmlS.PreviousSibling.InnerText.Trim(), s);
                }

                // The raw definition is the <!ENTITY % name ...> declaration of the same name.
                Regex p = new Regex(string.Format(mEntityPattern, s.LocalName));
                s.Definition = FindDefinition(xmlS, p);

                if (!mSimpleLookup.ContainsKey(s.Name))
                {
                    SimpleTypes.Add(s);
                    mSimpleLookup.Add(s.Name, s);
                }
            }
        }

        /// <summary>
        /// Turns each model group into a complex type, unless it is empty or begins with #PCDATA.
        /// </summary>
        private void LoadComplexTypes(XmlNode doc)
        {
            ComplexTypes.Clear();
            XmlNodeList xmlC = doc.SelectNodes("//modelGroup");

            foreach (XmlNode x in xmlC)
            {
                // Only the group's first child element is used as its content model.
                XmlNode xml = x.SelectSingleNode("*");

                if (xml == null || xml.LocalName == "pcdata")
                {
                    continue;
                }

                SchemaComplexType c = new SchemaComplexType();
                c.LocalName = x.Attributes["name"].Value;

                c.ContentModel = LoadCompositor(xml, doc);
                // A null compositor means text only; otherwise the compositor's own content type
                // is used.
                c.ContentType = c.ContentModel == null ? SchemaContentType.TextOnly : c.ContentModel.ContentType;

                // Same text-particle removal as for elements: mixed choice content keeps only its
                // element particles.
                if (c.ContentModel != null && c.ContentType == SchemaContentType.Mixed && c.ContentModel.CompositorType == SchemaCompositorType.Choice)
                {
                    for (int k = c.ContentModel.Particles.Count - 1; k >= 0; k--)
                    {
                        SchemaText t = c.ContentModel.Particles[k] as SchemaText;
                        if (t != null)
                        {
                            c.ContentModel.Particles.RemoveAt(k);
                        }
                    }
                }

                // Read any XML comments inside the DTD describing this element
                if (x.PreviousSibling != null && x.PreviousSibling.Name == "comment")
                {
                    ParseComments(x.PreviousSibling.InnerText.Trim(), c);
                }

                Regex p = new Regex(string.Format(mEntityPattern, c.LocalName));
                c.Definition = FindDefinition(x, p);
                if (!mComplexLookup.ContainsKey(c.Name))
                {
                    ComplexTypes.Add(c);
                    mComplexLookup.Add(c.Name, c);
                }
            }
        }

        /// <summary>
        /// Adds the listed attributes to an element as references, expanding attribute-group
        /// references recursively. An attribute whose Name is already on the element is skipped, so
        /// the first declaration wins across several ATTLISTs and groups.
        /// </summary>
        private void LoadAttributesByElement(XmlNodeList attributes, SchemaElement element, XmlNode doc)
        {
            foreach (XmlNode attr in attributes)
            {
                if (attr.LocalName == "attribute")
                {
                    SchemaAttribute a = LoadAttribute(attr, doc);
                    bool found = false;
                    foreach (SchemaAttribute p in element.Attributes)
                    {
                        if (p.Name == a.Name)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        element.Attributes.Add(a.ToReference());
                    }
                }
                else
                {
                    string name = attr.Attributes["name"].Value;
                    // Reassigning the parameter does not disturb the running foreach, which
                    // already holds its enumerator; the group's children are handled in a
                    // recursive call, so nested groups are flattened into the element.
                    attributes = doc.SelectNodes(string.Format("//attributeGroup[@name = '{0}']/*", name));
                    LoadAttributesByElement(attributes, element, doc);
                }
            }
        }

        /// <summary>
        /// Fills the element or attlist name into a declaration pattern. For a parameter-entity
        /// name the entity reference itself is inserted. For example, nameSpecRef name="x" gives
        /// "(&lt;!ELEMENT[\s]*%x;(?=[\s&gt;])[^&gt;]*&gt;)". The name is inserted into the regex as it stands.
        /// </summary>
        private string ExpandNamePattern(string pattern, XmlNode nameSpec)
        {
            XmlNode node = nameSpec.SelectSingleNode("name");
            if (node != null)
            {
                return string.Format(pattern, node.InnerText);
            }
            else
            {
                node = nameSpec.SelectSingleNode("nameSpecRef");
                if (node != null)
                {
                    string attr = node.Attributes["name"].Value;
                    return string.Format(pattern, "%" + attr + ";");
                }
            }

            // Reached when the node has neither a name nor a nameSpecRef child; building a Regex
            // from null then throws ArgumentNullException, which Load turns into a DataException.
            return null;
        }

        /// <summary>
        /// Returns the literal name, or follows a nameSpecRef to the named nameSpec and resolves
        /// that in turn, so a chain of parameter entities ends at its literal name. It returns null
        /// if neither child exists.
        /// </summary>
        private string ResolveNameSpec(XmlNode nameSpec, XmlNode doc)
        {
            XmlNode node = nameSpec.SelectSingleNode("name");
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                node = nameSpec.SelectSingleNode("nameSpecRef");
                if (node != null)
                {
                    string attr = node.Attributes["name"].Value;
                    nameSpec = doc.SelectSingleNode(string.Format("//nameSpec[@name = '{0}']", attr));
                    return ResolveNameSpec(nameSpec, doc);
                }
            }

            return null;
        }

        private SchemaAttribute LoadAttribute(XmlNode attr, XmlNode doc)
        {
            SchemaAttribute a = new SchemaAttribute();
            a.LocalName = ResolveNameSpec(attr, doc);

            // An attribute defined in a group records the group's name as its parent; any other
            // attribute records the resolved name of its ATTLIST.
            if (attr.ParentNode.LocalName == "attributeGroup")
            {
                a.ParentType = AttributeGroupItems;
                a.ParentName = attr.ParentNode.Attributes["name"].Value;
            }
            else
            {
                a.ParentType = ElementItems;
                a.ParentName = ResolveNameSpec(attr.ParentNode, doc);
            }

            // For a reference to a named datatype, TypeName is the datatype's name and only the
            // enumerations are taken from its definition; the resolved base type is discarded.
            XmlNode node = attr.SelectSingleNode("datatypeRef");
            if (node != null)
            {
                string type = node.Attributes["name"].Value;
                node = doc.SelectSingleNode(string.Format("//datatype[@name = '{0}']", type));
                a.TypeName = type;
                ResolveDataType(node, a.Enumerations, doc);
            }
            else
            {
                a.TypeName = ResolveDataType(attr, a.Enumerations, doc);
            }

            if (attr.SelectSingleNode("required") != null)
            {
                a.Required = true;
            }
            else
            {
                a.Required = false;
            }

            // Default and fixed values both end up in DefaultValue, so the two cannot be told
            // apart afterwards.
            XmlNode valueNode = attr.SelectSingleNode("default|fixed");
            if (valueNode != null)
            {
                a.DefaultValue = valueNode.InnerText;
            }

            return a;
        }

        /// <summary>
        /// Checks for pcdata, then cdata, then tokenized, and returns at the first one found. For
        /// tokenized it gathers the enumeration values and returns the node's name attribute, or
        /// "TOKEN" when that attribute is missing. Anything else gives null.
        /// </summary>
        private string ResolveDataType(XmlNode dataType, List<SchemaEnumeration> enumerations, XmlNode doc)
        {
            if (dataType.SelectSingleNode("pcdata") != null)
            {
                return "#PCDATA";
            }

            if (dataType.SelectSingleNode("cdata") != null)
            {
                return "CDATA";
            }

            XmlNode node = dataType.SelectSingleNode("tokenized");
            if (node != null)
            {
                XmlNodeList enumGroup = node.SelectNodes("enum|enumGroupRef");
                LoadEnumeration(enumGroup, enumerations, doc);

                return node.Attributes["name"] == null ? "TOKEN" : node.Attributes["name"].Value;
            }

            return null;
        }

        /// <summary>
        /// Adds enum values in document order and expands enumGroupRef nodes into the named group's
        /// children recursively; duplicate values are not removed.
        /// </summary>
        private void LoadEnumeration(XmlNodeList enumGroup, List<SchemaEnumeration> enumerations, XmlNode doc)
        {
            foreach (XmlNode e in enumGroup)
            {
                if (e.LocalName == "enum")
                {
                    SchemaEnumeration enumeration = new SchemaEnumeration();
                    enumeration.Name = e.InnerText;
                    enumerations.Add(enumeration);
                }
                else
                {
                    string name = e.Attributes["name"].Value;
                    enumGroup = doc.SelectNodes(string.Format("//enumGroup[@name = '{0}']/*", name));
                    LoadEnumeration(enumGroup, enumerations, doc);
                }
            }
        }

        /// <summary>
        /// Turns a content-model node into a SchemaCompositor tree and returns null for #PCDATA and
        /// for a null node. The first switch sets the compositor kind and its occurrence range; the
        /// loop then adds one particle per child and splices in groups that occur exactly once. A
        /// wrapper left with a single nested compositor is replaced by that compositor. Unbounded
        /// counts use int.MaxValue.
        /// </summary>
        private SchemaCompositor LoadCompositor(XmlNode compositor, XmlNode doc)
        {
            if (compositor == null)
            {
                return null;
            }

            SchemaCompositor c = new SchemaCompositor();
            // Element-only is the starting assumption; any text or mixed child below switches it
            // to Mixed.
            c.ContentType = SchemaContentType.ElementOnly;

            switch (compositor.LocalName)
            {
                case "pcdata":
                    // The caller sees "#PCDATA" as the type name and a null model.
                    mCompositorTypeName = "#PCDATA";
                    return null;
                case "optional":
                    // The three repeat operators all become Choice compositors, and only their
                    // occurrence ranges differ: 0..1, 0..n and 1..n.
                    c.CompositorType = SchemaCompositorType.Choice;
                    c.MinOccurs = 0;
                    c.MaxOccurs = 1;
                    break;
                case "zeroOrMore":
                    c.CompositorType = SchemaCompositorType.Choice;
                    c.MinOccurs = 0;
                    c.MaxOccurs = int.MaxValue;
                    break;
                case "oneOrMore":
                    c.CompositorType = SchemaCompositorType.Choice;
                    c.MinOccurs = 1;
                    c.MaxOccurs = int.MaxValue;
                    break;
                case "sequence":
                    c.CompositorType = SchemaCompositorType.Sequence;
                    c.MinOccurs = 1;
                    c.MaxOccurs = 1;
                    break;
                case "choice":
                    c.CompositorType = SchemaCompositorType.Choice;
                    c.MinOccurs = 1;
                    c.MaxOccurs = 1;
                    break;
                // ANY content becomes a 1..1 sequence holding one wildcard particle that may occur
                // 0..n times, and it is marked Mixed.
                case "any":
                    c.CompositorType = SchemaCompositorType.Sequence;
                    c.MinOccurs = 1;
                    c.MaxOccurs = 1;
                    SchemaAny a = new SchemaAny();
                    a.MinOccurs = 0;
                    a.MaxOccurs = int.MaxValue;
                    c.Particles.Add(a);
                    c.ContentType = SchemaContentType.Mixed;
                    mCompositorTypeName = null;
                    return c;
                case "modelGroupRef":
                    string id = compositor.Attributes["name"].Value;
                    XmlNode group = doc.SelectSingleNode(string.Format("//modelGroup[@name = '{0}']/*", id));
                    SchemaCompositor c2 = LoadCompositor(group, doc);
                    // Set after the recursive call, because that call clears the field, so the
                    // caller receives the group's name.
                    mCompositorTypeName = id;
                    return c2;
                // A lone element reference becomes a 1..1 sequence holding that one required
                // element.
                case "elementRef":
                    c.CompositorType = SchemaCompositorType.Sequence;
                    c.MinOccurs = 1;
                    c.MaxOccurs = 1;
                    SchemaElement el = new SchemaElement();
                    el.LocalName = ResolveNameSpec(compositor, doc);
                    el.MinOccurs = 1;
                    el.MaxOccurs = 1;
                    c.Particles.Add(el);
                    mCompositorTypeName = null;
                    return c;
                default:
                    // Any other node name is not part of the content-model vocabulary handled here
                    // and stops the load.
                    throw new InvalidOperationException("Unrecognized compositor: " + compositor.LocalName);
            }

            XmlNodeList cNodes = compositor.ChildNodes;
            foreach (XmlNode cNode in cNodes)
            {
                switch (cNode.LocalName)
                {
                    case "elementRef":
                        SchemaElement e3 = new SchemaElement();
                        e3.LocalName = ResolveNameSpec(cNode, doc);
                        e3.MinOccurs = 1;
                        e3.MaxOccurs = 1;
                        c.Particles.Add(e3);
                        break;
                    // A group reference inside a model is resolved to the group's first child and
                    // loaded recursively.
                    case "modelGroupRef":
                        string modelGroup = cNode.Attributes["name"].Value;
                        XmlNode xmlGroup = doc.SelectSingleNode(string.Format("//modelGroup[@name = '{0}']/*", modelGroup));
                        SchemaCompositor c3 = LoadCompositor(xmlGroup, doc);
                        // A null result with an existing group means the group is #PCDATA, so a
                        // text particle is added and the model becomes Mixed; a group that cannot
                        // be found adds nothing.
                        if (c3 == null)
                        {
                            if (xmlGroup != null)
                            {
                                SchemaText t3 = new SchemaText();
                                t3.MinOccurs = 1;
                                t3.MaxOccurs = 1;
                                c.Particles.Add(t3);
                                c.ContentType = SchemaContentType.Mixed;
                            }
                            break;
                        }
                        // A group that occurs exactly once is spliced in particle by particle
                        // whatever its compositor type, because every compositor built here is a
                        // Choice or a Sequence; a group with any other range is nested whole.
                        if (c3.CompositorType == c.CompositorType && c3.MinOccurs == 1 && c3.MaxOccurs == 1)
                        {
                            c.Particles.AddRange(c3.Particles);
                        }
                        else if ((c3.CompositorType == SchemaCompositorType.Choice || c3.CompositorType == SchemaCompositorType.Sequence) && c3.MinOccurs == 1 && c3.MaxOccurs == 1)
                        {
                            c.Particles.AddRange(c3.Particles);
                        }
                        else
                        {
                            c.Particles.Add(c3);
                        }
                        if (c3.ContentType == SchemaContentType.Mixed)
                        {
                            c.ContentType = SchemaContentType.Mixed;
                        }
                        break;
                    case "pcdata":
                        SchemaText t = new SchemaText();
                        t.MinOccurs = 1;
                        t.MaxOccurs = 1;
                        c.Particles.Add(t);
                        c.ContentType = SchemaContentType.Mixed;
                        break;
                    case "optional":
                        // A modifier around a single element reference becomes that element with
                        // the modifier's range, for example (a)* gives element a 0..n, with no
                        // wrapper compositor.
                        if (cNode.ChildNodes.Count == 1 && cNode.ChildNodes[0].LocalName == "elementRef")
                        {
                            SchemaElement e2 = new SchemaElement();
                            e2.LocalName = ResolveNameSpec(cNode.ChildNodes[0], doc);
                            e2.MinOccurs = 0;
                            e2.MaxOccurs = 1;
                            c.Particles.Add(e2);
                        }
                        else
                        {
                            SchemaCompositor c4 = LoadCompositor(cNode, doc);
                            c.Particles.Add(c4);
                            if (c4.ContentType == SchemaContentType.Mixed)
                            {
                                c.ContentType = SchemaContentType.Mixed;
                            }
                        }
                        break;
                    case "zeroOrMore":
                        if (cNode.ChildNodes.Count == 1 && cNode.ChildNodes[0].LocalName == "elementRef")
                        {
                            SchemaElement e2 = new SchemaElement();
                            e2.LocalName = ResolveNameSpec(cNode.ChildNodes[0], doc);
                            e2.MinOccurs = 0;
                            e2.MaxOccurs = int.MaxValue;
                            c.Particles.Add(e2);
                        }
                        else
                        {
                            SchemaCompositor c4 = LoadCompositor(cNode, doc);
                            c.Particles.Add(c4);
                            if (c4.ContentType == SchemaContentType.Mixed)
                            {
                                c.ContentType = SchemaContentType.Mixed;
                            }
                        }
                        break;
                    case "oneOrMore":
                        if (cNode.ChildNodes.Count == 1 && cNode.ChildNodes[0].LocalName == "elementRef")
                        {
                            SchemaElement e2 = new SchemaElement();
                            e2.LocalName = ResolveNameSpec(cNode.ChildNodes[0], doc);
                            e2.MinOccurs = 1;
                            e2.MaxOccurs = int.MaxValue;
                            c.Particles.Add(e2);
                        }
                        else
                        {
                            SchemaCompositor c4 = LoadCompositor(cNode, doc);
                            c.Particles.Add(c4);
                        }
                        break;
                    default:
                        // The remaining child kinds, sequence, choice and any, are loaded
                        // recursively. A result that occurs exactly once is spliced in, and any
                        // other result is nested.
                        SchemaCompositor c5 = LoadCompositor(cNode, doc);
                        if (c5.CompositorType == c.CompositorType && c5.MinOccurs == 1 && c5.MaxOccurs == 1)
                        {
                            c.Particles.AddRange(c5.Particles);
                        }
                        else
                        {
                            if (c5.CompositorType == SchemaCompositorType.Choice || c5.CompositorType == SchemaCompositorType.Sequence)
                            {
                                if (c5.MinOccurs == 1 && c5.MaxOccurs == 1)
                                {
                                    c.Particles.AddRange(c5.Particles);
                                }
                                else
                                {
                                    c.Particles.Add(c5);
                                }
                            }
                            else
                            {
                                c.Particles.Add(c5);
                            }
                        }
                        if (c5.ContentType == SchemaContentType.Mixed)
                        {
                            c.ContentType = SchemaContentType.Mixed;
                        }
                        break;
                }
            }

            // Cleared so that an element with an inline model gets no TypeName; the modelGroupRef
            // case sets the field again after this returns.
            mCompositorTypeName = null;

            // When a wrapper ends with one particle and that particle is a compositor, the child
            // takes the wrapper's MinOccurs and MaxOccurs and is returned instead, removing a
            // needless level.
            if (compositor.LocalName == "zeroOrMore" || compositor.LocalName == "oneOrMore" || compositor.LocalName == "choice" || compositor.LocalName == "sequence" || compositor.LocalName == "optional")
            {
                if (c.Particles.Count == 1)
                {
                    SchemaCompositor p = c.Particles[0] as SchemaCompositor;
                    if (p != null)
                    {
                        p.MinOccurs = c.MinOccurs;
                        p.MaxOccurs = c.MaxOccurs;
                        return p;
                    }
                }
            }

            // No particles means the element may have no content.
            if (c.Particles.Count == 0)
            {
                c.ContentType = SchemaContentType.Empty;
            }

            // Only choices are sorted, since a sequence's particle order is part of its meaning.
            if (c.CompositorType == SchemaCompositorType.Choice)
            {
                c.Particles.Sort();
            }

            return c;
        }

        #endregion


        #region IFormatSource Members

        /// <summary>
        /// Requires a prior Load, even a failed one, since mVisitedSchema is set at the start of
        /// Load's try block. It returns a new empty list, so a DTD source reports no dependencies.
        /// </summary>
        public override List<Source> GetDependencies()
        {
            if (mVisitedSchema == null)
            {
                throw new InvalidOperationException("Load not yet called.");
            }

            List<Source> dependencies = new List<Source>();

            return dependencies;
        }

        #endregion
    }
}
