using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Abstract schema source base class.
    /// </summary>
    public abstract class SchemaSource : Source, ISchemaSource
    {
        public const string ElementItems = "Elements";
        public const string ComplexTypeItems = "Complex Types";
        public const string SimpleTypeItems = "Simple Types";
        public const string AttributeItems = "Attributes";
        public const string EnumerationItems = "Enumeration Values"; // Pseudo-item, not cached. Used for annotations and filters.
        public const string ElementGroupItems = "Element Groups";
        public const string AttributeGroupItems = "Attribute Groups";
        public const string NamespaceItems = "Namespaces";

        private string mSchemaPath;

        private SchemaNamespace mTargetNamespace;

        private List<SchemaElement> mElements;
        private List<SchemaAttribute> mAttributes;
        private List<SchemaComplexType> mComplexTypes;
        private List<SchemaSimpleType> mSimpleTypes;
        private List<SchemaNamespace> mNamespaces;
        private Dictionary<string, SchemaNamespace> mNamespaceMap;
        private Dictionary<string, SchemaNamespace> mPrefixMap;

        private bool mExcludeAllElements;
        private bool mExcludeAllAttributes;
        private bool mExcludeAllComplexTypes;
        private bool mExcludeAllSimpleTypes;
        private bool mExcludeAllNamespaces;

        private DocBookFragment mDescription;
        private string mTitle;

        private bool mAllowNamespaceReferences;

        /// <summary>
        /// Indicates whether a source model is considered global. A global source can be referenced by content that is not local to the source.
        /// </summary>
        public override bool IsGlobal
        {
            // A source is global exactly when namespace references are allowed. This setting also
            // selects between qualified and "SourceName-" reference keys.
            get { return AllowNamespaceReferences; }
        }

        /// <summary>
        /// Namespaces for this source.
        /// </summary>
        public List<SchemaNamespace> Namespaces
        {
            get { return mNamespaces; }
            set { mNamespaces = value; }
        }

        /// <summary>
        /// The target namespace of this source if there is one.
        /// </summary>
        public SchemaNamespace TargetNamespace
        {
            get { return mTargetNamespace; }
            set { mTargetNamespace = value; }
        }

        /// <summary>
        /// Provides the effective default namespace when resolving references between sources. If the source does not have a target namespace then this is null.
        /// </summary>
        public override string GlobalNamespace
        {
            get { return mTargetNamespace == null ? null : mTargetNamespace.Namespace; }
        }

        /// <summary>
        /// The type of source or source family: Assembly, Dtd, Schema, etc.
        /// </summary>
        public override string SourceFamily
        {
            get { return "Schema"; }
        }

        // Non-serialized value indicating that all elements should be excluded (used for filtering).

        [XmlIgnore()]
        public bool ExcludeAllElements
        {
            get { return mExcludeAllElements; }
            set { mExcludeAllElements = value; }
        }

        // Non-serialized value indicating that all attributes should be excluded (used for filtering).

        [XmlIgnore()]
        public bool ExcludeAllAttributes
        {
            get { return mExcludeAllAttributes; }
            set { mExcludeAllAttributes = value; }
        }

        // Non-serialized value indicating that all complex types should be excluded (used for filtering).

        [XmlIgnore()]
        public bool ExcludeAllComplexTypes
        {
            get { return mExcludeAllComplexTypes; }
            set { mExcludeAllComplexTypes = value; }
        }

        // Non-serialized value indicating that all simple types should be excluded (used for filtering).

        [XmlIgnore()]
        public bool ExcludeAllSimpleTypes
        {
            get { return mExcludeAllSimpleTypes; }
            set { mExcludeAllSimpleTypes = value; }
        }

        // Non-serialized value indicating that all namespaces should be excluded (used for filtering).

        [XmlIgnore()]
        public bool ExcludeAllNamespaces
        {
            get { return mExcludeAllNamespaces; }
            set { mExcludeAllNamespaces = value; }
        }

        public bool AllowNamespaceReferences
        {
            get { return mAllowNamespaceReferences; }
            set { mAllowNamespaceReferences = value; }
        }

        [XmlElement(typeof(SchemaElement), ElementName = "Element")]
        public List<SchemaElement> Elements
        {
            get { return mElements; }
            set { mElements = value; }
        }

        [XmlElement(typeof(SchemaAttribute), ElementName = "Attribute")]
        public List<SchemaAttribute> Attributes
        {
            get { return mAttributes; }
            set { mAttributes = value; }
        }

        [XmlElement(typeof(SchemaComplexType), ElementName = "ComplexType")]
        public List<SchemaComplexType> ComplexTypes
        {
            get { return mComplexTypes; }
            set { mComplexTypes = value; }
        }

        [XmlElement(typeof(SchemaSimpleType), ElementName = "SimpleType")]
        public List<SchemaSimpleType> SimpleTypes
        {
            get { return mSimpleTypes; }
            set { mSimpleTypes = value; }
        }

        public string SchemaPath
        {
            get { return mSchemaPath; }
            set { mSchemaPath = value; }
        }

        public override string Title
        {
            // When no title is set, the title is derived from Name. Assigning null returns to this
            // derived title.
            get { return mTitle == null ? Name + " XML Schema" : mTitle; }
            set { mTitle = value; }
        }

        public override DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// The location of the source.
        /// </summary>
        public override string Location
        {
            get { return mSchemaPath; }
        }

        /// <summary>
        /// Initializes a new instance of the SchemaSource class.
        /// </summary>
        public SchemaSource()
        {
            mElements = new List<SchemaElement>();
            mAttributes = new List<SchemaAttribute>();
            mComplexTypes = new List<SchemaComplexType>();
            mSimpleTypes = new List<SchemaSimpleType>();
            mDescription = DocBookFragment.Empty;
            mNamespaceMap = new Dictionary<string, SchemaNamespace>();
            mNamespaces = new List<SchemaNamespace>();
            mPrefixMap = new Dictionary<string, SchemaNamespace>();
            mAllowNamespaceReferences = true;
        }

        public override void CacheItemReferences(ItemCache cache)
        {
            // Filters must run before references are cached, because the reference pass skips
            // items whose Exclude flag is set.
            ApplyFilters();
            CacheSchemaItemReferences(cache, this);
        }

        public override void CacheItems(ItemCache cache)
        {
            CacheSchemaItems(cache, this);
            // The key for this source is its target namespace. The empty string stands for "no
            // target namespace", matching the merged-source entries.
            if (TargetNamespace != null && TargetNamespace.Namespace != null)
            {
                cache.AddItem("Sources", TargetNamespace.Namespace, this, this);
            }
            else
            {
                cache.AddItem("Sources", string.Empty, this, this);
            }
        }

        // This method must be static because it will be called during the project's source merging operation in which context does not support inheritance or polymorphism.
        public static void CacheSchemaItems(ItemCache cache, Source source)
        {
            ISchemaSource schemaSource = source as ISchemaSource;
            if (schemaSource != null)
            {
                // Add to cache.

                foreach (SchemaElement element in schemaSource.Elements)
                {
                    cache.AddItem(ElementItems, element.QualifiedName, element, source); 
                }

                foreach (SchemaAttribute attr in schemaSource.Attributes)
                {
                    cache.AddItem(AttributeItems, attr.QualifiedName, attr, source);
                }

                foreach (SchemaSimpleType simpleType in schemaSource.SimpleTypes)
                {
                    cache.AddItem(SimpleTypeItems, simpleType.QualifiedName, simpleType, source);
                }

                foreach (SchemaComplexType complexType in schemaSource.ComplexTypes)
                {
                    cache.AddItem(ComplexTypeItems, complexType.QualifiedName, complexType, source);
                }

                // A fresh prefix map is used for each call, so prefixes are resolved again for
                // every source being cached.
                Dictionary<string, SchemaNamespace> prefixMap = new Dictionary<string, SchemaNamespace>();

                // The XML Schema namespace is registered first so that it claims the "xs" prefix
                // before any namespace declared by the source can take it.
                SchemaNamespace schemaNS = new SchemaNamespace();
                schemaNS.Namespace = "http://www.w3.org/2001/XMLSchema";
                schemaNS.Prefix = "xs";
                // Namespaces already cached for this source keep their existing entry. This avoids
                // duplicate adds when merged sources share namespaces.
                if (!cache.GetItemMap(NamespaceItems, source).ContainsKey(schemaNS.Namespace))
                {
                    ValidatePrefix(prefixMap, schemaNS);
                    cache.AddItem(NamespaceItems, schemaNS.Namespace, schemaNS, source);
                }

                foreach (SchemaNamespace ns in schemaSource.Namespaces)
                {
                    if (!cache.GetItemMap(NamespaceItems, source).ContainsKey(ns.Namespace))
                    {
                        ValidatePrefix(prefixMap, ns);
                        cache.AddItem(NamespaceItems, ns.Namespace, ns, source);
                    }
                }

                // Every merged source is cast to SchemaSource by the foreach loop, so a merged
                // source of any other kind throws InvalidCastException.
                foreach (SchemaSource schemaSourceM in source.MergedSources)
                {
                    // A source without a target namespace is cached under the empty-string key,
                    // the same key CacheItems uses.
                    string name = schemaSourceM.TargetNamespace != null && schemaSourceM.TargetNamespace.Namespace != null ? schemaSourceM.TargetNamespace.Namespace : string.Empty;

                    cache.AddItem("Sources", name, schemaSourceM, source);
                }
            }
        }

        // This method must be static because it will be called during the project's source merging operation in which context does not support inheritance or polymorphism.
        public static void CacheSchemaItemReferences(ItemCache cache, Source source)
        {
            ISchemaSource schemaSource = source as ISchemaSource;

            // Add every child element to the cache as a reference that original came from an element item type.
            string parentName;
            foreach (SchemaElement element in schemaSource.Elements)
            {
                if (!element.Exclude && !element.IsAbstract)
                {
                    // The reference key is the qualified name for a global source, and
                    // "SourceName-LocalName" otherwise. This is the same form that
                    // ValidQualifiedItem and Requalify produce.
                    parentName = source.IsGlobal ? element.QualifiedName : source.Name + '-' + element.Name;

                    if (element.TypeName != null)
                    {
                        // A type name can refer to either a complex or a simple type, so the
                        // reference is recorded under both. Only the one that exists in the cache
                        // will resolve.
                        cache.AddReference(ComplexTypeItems, element.TypeName, ElementItems, parentName, element, source);
                        cache.AddReference(SimpleTypeItems, element.TypeName, ElementItems, parentName, element, source);
                    }

                    // Child elements and attributes are walked only for anonymous types. A named
                    // type's content is referenced through that type itself.
                    if (element.TypeName == null && element.ContentModel != null)
                    {
                        FindElementsReferencedByElements(cache, source, parentName, element, element.ContentModel);
                    }

                    if (element.TypeName == null && element.Attributes != null)
                    {
                        foreach (SchemaAttribute attr in element.Attributes)
                        {
                            cache.AddReference(AttributeItems, attr.QualifiedName, ElementItems, parentName, element, source);
                        }
                    }
                }
            }

            // Add every child attribute to the cache as a reference that original came from an attribute item type.
            string name;
            foreach (SchemaAttribute attr in schemaSource.Attributes)
            {
                if (!attr.Exclude)
                {
                    // Attributes whose type name is blank are skipped, so no empty-key reference
                    // is created.
                    if (attr.TypeName != null && attr.TypeName.Trim().Length > 0)
                    {
                        name = source.IsGlobal ? attr.QualifiedName : source.Name + '-' + attr.Name;
                        // It's possible to have both Simple & Complex types with the same name so the use of annotations is ambiguous for anything other than 'Sources'

                        cache.AddReference(SimpleTypeItems, attr.TypeName, AttributeItems, name, attr, source);
                    }
                }
            }

            // Add every simple type to the cache as a reference to original item.
            string typeName;
            foreach (SchemaSimpleType simpleType in schemaSource.SimpleTypes)
            {
                if (!simpleType.Exclude)
                {
                    if (simpleType.BaseType != null)
                    {
                        typeName = source.IsGlobal ? simpleType.QualifiedName : source.Name + '-' + simpleType.Name;
                        cache.AddReference(SimpleTypeItems, simpleType.BaseType, SimpleTypeItems, typeName, simpleType, source);
                    }
                }
            }

            // Add every complex type to the cache as a reference to original item.
            foreach (SchemaComplexType complexType in schemaSource.ComplexTypes)
            {
                if (!complexType.Exclude)
                {
                    typeName = source.IsGlobal ? complexType.QualifiedName : source.Name + '-' + complexType.Name;

                    if (complexType.BaseType != null)
                    {
                        cache.AddReference(ComplexTypeItems, complexType.BaseType, ComplexTypeItems, typeName, complexType, source);
                        cache.AddReference(SimpleTypeItems, complexType.BaseType, ComplexTypeItems, typeName, complexType, source);
                    }

                    if (complexType.ContentModel != null)
                    {
                        FindElementsReferencedByComplexTypes(cache, source, typeName, complexType, complexType.ContentModel);
                    }

                    if (complexType.Attributes != null)
                    {
                        foreach (SchemaAttribute attr in complexType.Attributes)
                        {
                            cache.AddReference(AttributeItems, attr.QualifiedName, ComplexTypeItems, typeName, complexType, source);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively adds items to reference cache.
        /// </summary>
        private static void FindElementsReferencedByComplexTypes(ItemCache cache, Source source, string name, SchemaComplexType complexType, SchemaCompositor compositor)
        {
            SchemaElement element;
            SchemaCompositor comp;

            // Recurses through nested compositors. Every element found at any depth is attributed
            // to the same outer complex type.
            foreach (SchemaParticle particle in compositor.Particles)
            {
                element = particle as SchemaElement;
                
                if (element != null)
                {
                    cache.AddReference(ElementItems, element.QualifiedName, ComplexTypeItems, name, complexType, source);
                }
                else
                {
                    comp = particle as SchemaCompositor;

                    if (comp != null)
                    {
                        FindElementsReferencedByComplexTypes(cache, source, name, complexType, comp);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively adds items to reference cache.
        /// </summary>
        private static void FindElementsReferencedByElements(ItemCache cache, Source source, string name, SchemaElement element, SchemaCompositor compositor)
        {
            SchemaElement childElement;
            SchemaCompositor comp;

            // Recurses through nested compositors. Every element found at any depth is attributed
            // to the same outer element.
            foreach (SchemaParticle particle in compositor.Particles)
            {
                childElement = particle as SchemaElement;

                if (childElement != null)
                {
                    cache.AddReference(ElementItems, childElement.QualifiedName, ElementItems, name, element, source);
                }
                else
                {
                    comp = particle as SchemaCompositor;
                    if (comp != null)
                    {
                        FindElementsReferencedByElements(cache, source, name, element, comp);
                    }
                }
            }
        }

        /// <summary>
        /// Applies an encoding algorithm to produce a unique address (hash value) for an item type.
        /// </summary>
        /// <param name="itemType">A type of item in the current source.</param>
        /// <returns>The encoded value of the item type.</returns>
        public override string EncodeItemType(string itemType)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }

            // These short codes form part of topic addresses. Changing one changes every generated
            // address for that item type.
            switch (itemType)
            {
                case ElementItems:
                    return "EL";

                case AttributeItems:
                    return "AT";

                case ComplexTypeItems:
                    return "CT";

                case SimpleTypeItems:
                    return "ST";

                case "Sources":
                    return "XS";

                case "Methods":
                    return "ME";

                default:
                    throw new InvalidOperationException("Unknown item type: " + itemType);
            }
        }

        /// <summary>
        /// Applies an encoding algorithm to produce a unique address (hash value) for an item.
        /// </summary>
        /// <param name="itemName">The name of a schema component.</param>
        /// <returns>The encoded value of the item name.</returns>
        public override string EncodeItemName(string itemName)
        {
            // Keeps only the text after the second colon, which drops a namespace URI that has its
            // own scheme colon. For example, "p:q:Name" becomes "Name". A name with only one
            // colon, or none, is returned unchanged.
            itemName = base.EncodeItemName(itemName);

            // Schema name is huge with all namespaces. Chop it down to the important parts.

            int start = itemName.IndexOf(':');

            if (start != -1)
            {
                start = itemName.IndexOf(':', start + 1);

                if (start != -1)
                {
                    itemName = itemName.Substring(start + 1);
                }
            }

            return itemName;
        }

        /// <summary>
        /// Indicates wether all of the items of the given type are filtered (e.g. there are no items available for this item type).
        /// </summary>
        public override bool AllItemsFiltered(string itemType)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }

            switch (itemType)
            {
                case ElementItems:
                    return ExcludeAllElements;

                case AttributeItems:
                    return ExcludeAllAttributes;

                case ComplexTypeItems:
                    return ExcludeAllComplexTypes;

                case SimpleTypeItems:
                    return ExcludeAllSimpleTypes;

                // The source itself is never filtered out.
                case "Sources":
                    return false;
            }

            throw new InvalidOperationException("Unknown item type: " + itemType);
        }

        public override Content CreateReferenceContent(Project project)
        {
            Content content = new SchemaReferenceContent(project, this);

            return content;
        }

        #region User Defined Settings

        protected override List<LayoutSetting> MergeUserDefinedFields(Project project, string itemType)
        {
            List<LayoutSetting> mergedSettings = base.MergeUserDefinedFields(project, itemType);

            // Element layouts also take user-defined content-model fields declared in the Complex
            // Type settings, because elements can show the content model of their type.
            if (itemType == ElementItems)
            {
                // Merge in header (property list) content model fields.
                MergeUserDefinedFieldsFromContentModel(mergedSettings, mergedSettings);

                // Find any content model fields defined by Complex Types and merge them into the mix.
                List<LayoutSetting> complexSettings = GetItemSettings(project, ComplexTypeItems);
                MergeUserDefinedFieldsFromContentModel(complexSettings, mergedSettings);
            }

            return mergedSettings;
        }

        private void MergeUserDefinedFieldsFromContentModel(List<LayoutSetting> itemSettings, List<LayoutSetting> mergedSettings)
        {
            // Each setting is cast to SchemaLayoutSetting. A field is added only once for each
            // UserDefined value, so duplicates already in mergedSettings are skipped.
            foreach (SchemaLayoutSetting containerSetting in itemSettings)
            {
                if (containerSetting.SchemaPropertyType == SchemaLayoutPropertyType.ContentModel)
                {
                    foreach (SchemaLayoutSetting setting in containerSetting.Settings)
                    {
                        if (setting.SchemaPropertyType == SchemaLayoutPropertyType.UserDefined)
                        {
                            bool found = false;
                            foreach (SchemaLayoutSetting mergedSetting in mergedSettings)
                            {
                                if (mergedSetting.SchemaPropertyType == setting.SchemaPropertyType && mergedSetting.UserDefined == setting.UserDefined)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                mergedSettings.Add(setting);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Language Text

        public override SortedDictionary<string, string> GetCustomLanguageText(string customFile)
        {
            return GetLanguageText(customFile);
        }

        public static SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            // Store the default language text.

            SortedDictionary<string, string> textMap = null;

            Assembly assembly = Assembly.GetExecutingAssembly();
            System.IO.Stream stream = null;

            try
            {
                // The stream is closed in the finally block even when loading or merging the text
                // map throws.
                stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Schema.DefaultLanguageText.xml");

                textMap = Content.LoadTextMap(stream);

                // Load any custom text from external sub folder and merge with text map.

                return Content.LoadCustomTextMap(textMap, customFile);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        #endregion

        #region Reduce Annotation Count

        public override void MinimizeAnnotations()
        {
            Dictionary<string, SchemaElement> elementMap = SchemaElement.ListToDictionary(this.Elements);
            Dictionary<string, SchemaAttribute> attributeMap = SchemaAttribute.ListToDictionary(this.Attributes);
            Dictionary<string, SchemaComplexType> complexTypeMap = SchemaComplexType.ListToDictionary(this.ComplexTypes);
            Dictionary<string, SchemaSimpleType> simpleTypeMap = SchemaSimpleType.ListToDictionary(this.SimpleTypes);

            // Iterates backwards so that RemoveAt does not shift the indexes of annotations that
            // have not been visited yet.
            for (int i = Annotations.Count - 1; i >= 0; i--)
            {
                Annotation annotation = Annotations[i];

                switch (annotation.ItemType)
                {
                    case "Sources":
                        // Source-level annotations are pruned only when they name this source. An
                        // annotation whose value equals the source's own value is redundant and is
                        // removed.
                        if (annotation.ItemName == Name)
                        {
                            switch (annotation.AnnotationType)
                            {
                                case "Description":

                                    if (IsXmlEqual(annotation.Xml, Description))
                                    {
                                        Annotations.RemoveAt(i);
                                    }

                                    break;

                                case "Remarks":

                                    if (IsXmlEqual(annotation.Xml, Remarks))
                                    {
                                        Annotations.RemoveAt(i);
                                    }

                                    break;

                                case "Title":

                                    if (IsTextEqual(annotation.Text, Title))
                                    {
                                        Annotations.RemoveAt(i);
                                    }

                                    break;
                            }
                        }

                        break;

                    case ElementItems:

                        // An annotation with no item name is removed only when its XML compares
                        // equal to null. An annotation with a name that matches no element is
                        // kept.
                        if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                        {
                            if (elementMap.ContainsKey(annotation.ItemName))
                            {
                                SchemaElement element = elementMap[annotation.ItemName];

                                switch (annotation.AnnotationType)
                                {
                                    case "Description":

                                        if (IsXmlEqual(annotation.Xml, element.Description))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Remarks":

                                        if (IsXmlEqual(annotation.Xml, element.Remarks))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Example":

                                        if (IsXmlEqual(annotation.Xml, element.Example))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Title":

                                        if (IsTextEqual(annotation.Text, element.Title))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (IsXmlEqual(annotation.Xml, null))
                            {
                                Annotations.RemoveAt(i);
                            }
                        }

                        break;

                    case AttributeItems:

                        if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                        {
                            if (attributeMap.ContainsKey(annotation.ItemName))
                            {
                                SchemaAttribute attribute = attributeMap[annotation.ItemName];

                                switch (annotation.AnnotationType)
                                {
                                    case "Description":

                                        if (IsXmlEqual(annotation.Xml, attribute.Description))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Remarks":

                                        if (IsXmlEqual(annotation.Xml, attribute.Remarks))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Title":

                                        if (IsTextEqual(annotation.Text, attribute.Title))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (IsXmlEqual(annotation.Xml, null))
                            {
                                Annotations.RemoveAt(i);
                            }
                        }

                        break;

                    case ComplexTypeItems:

                        if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                        {
                            if (complexTypeMap.ContainsKey(annotation.ItemName))
                            {
                                SchemaComplexType complexType = complexTypeMap[annotation.ItemName];

                                switch (annotation.AnnotationType)
                                {
                                    case "Description":

                                        if (IsXmlEqual(annotation.Xml, complexType.Description))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Remarks":

                                        if (IsXmlEqual(annotation.Xml, complexType.Remarks))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Title":

                                        if (IsTextEqual(annotation.Text, complexType.Title))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (IsXmlEqual(annotation.Xml, null))
                            {
                                Annotations.RemoveAt(i);
                            }
                        }

                        break;

                    case SimpleTypeItems:

                        if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                        {
                            if (simpleTypeMap.ContainsKey(annotation.ItemName))
                            {
                                SchemaSimpleType simpleType = simpleTypeMap[annotation.ItemName];

                                switch (annotation.AnnotationType)
                                {
                                    case "Description":

                                        if (IsXmlEqual(annotation.Xml, simpleType.Description))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Remarks":

                                        if (IsXmlEqual(annotation.Xml, simpleType.Remarks))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;

                                    case "Title":

                                        if (IsTextEqual(annotation.Text, simpleType.Title))
                                        {
                                            Annotations.RemoveAt(i);
                                        }

                                        break;
                                }
                            }
                        }
                        else
                        {
                            if (IsXmlEqual(annotation.Xml, null))
                            {
                                Annotations.RemoveAt(i);
                            }
                        }

                        break;

                    case EnumerationItems:

                        // An enumeration annotation is checked against the enumerations of its
                        // parent item. The parent can be a simple type, an attribute or an
                        // element, and the parent type decides which map is searched.
                        if (annotation.ParentType == SimpleTypeItems)
                        {
                            if (simpleTypeMap.ContainsKey(annotation.ParentName))
                            {
                                Dictionary<string, SchemaEnumeration> enumMap = SchemaEnumeration.ListToDictionary(simpleTypeMap[annotation.ParentName].Enumerations);

                                if (enumMap.ContainsKey(annotation.ItemName))
                                {
                                    SchemaEnumeration enumeration = enumMap[annotation.ItemName];

                                    switch (annotation.AnnotationType)
                                    {
                                        case "Description":

                                            if (IsXmlEqual(annotation.Xml, enumeration.Description))
                                            {
                                                Annotations.RemoveAt(i);
                                            }

                                            break;
                                    }
                                }
                            }
                        }

                        if (annotation.ParentType == AttributeItems)
                        {
                            if (attributeMap.ContainsKey(annotation.ParentName))
                            {
                                Dictionary<string, SchemaEnumeration> enumMap = SchemaEnumeration.ListToDictionary(attributeMap[annotation.ParentName].Enumerations);

                                if (enumMap.ContainsKey(annotation.ItemName))
                                {
                                    SchemaEnumeration enumeration = enumMap[annotation.ItemName];

                                    switch (annotation.AnnotationType)
                                    {
                                        case "Description":

                                            if (IsXmlEqual(annotation.Xml, enumeration.Description))
                                            {
                                                Annotations.RemoveAt(i);
                                            }

                                            break;
                                    }
                                }
                            }
                        }

                        if (annotation.ParentType == ElementItems)
                        {
                            if (elementMap.ContainsKey(annotation.ParentName))
                            {
                                Dictionary<string, SchemaEnumeration> enumMap = SchemaEnumeration.ListToDictionary(elementMap[annotation.ParentName].Enumerations);

                                if (enumMap.ContainsKey(annotation.ItemName))
                                {
                                    SchemaEnumeration enumeration = enumMap[annotation.ItemName];

                                    switch (annotation.AnnotationType)
                                    {
                                        case "Description":

                                            if (IsXmlEqual(annotation.Xml, enumeration.Description))
                                            {
                                                Annotations.RemoveAt(i);
                                            }

                                            break;
                                    }
                                }
                            }
                        }

                        break;
                }
            }
        }

        #endregion

        #region Mismatched Annotations

        public override List<Annotation> GetMismatchedAnnotations()
        {
            List<Annotation> mismatchedAnnotations = new List<Annotation>();

            Dictionary<string, SchemaElement> elementMap = SchemaElement.ListToDictionary(this.Elements);
            Dictionary<string, SchemaAttribute> attributeMap = SchemaAttribute.ListToDictionary(this.Attributes);
            Dictionary<string, SchemaComplexType> complexTypeMap = SchemaComplexType.ListToDictionary(this.ComplexTypes);
            Dictionary<string, SchemaSimpleType> simpleTypeMap = SchemaSimpleType.ListToDictionary(this.SimpleTypes);

            foreach (Annotation annotation in Annotations)
            {
                if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                {
                    switch (annotation.ItemType)
                    {                        
                        case ElementItems:

                            // For each item type, an annotation counts as mismatched when its name
                            // no longer matches an item in this source. Annotations with no item
                            // name are never reported.
                            if (!elementMap.ContainsKey(annotation.ItemName))
                            {
                                mismatchedAnnotations.Add(annotation);
                            }

                            break;

                        case AttributeItems:

                            if (!attributeMap.ContainsKey(annotation.ItemName))
                            {
                                mismatchedAnnotations.Add(annotation);
                            }

                            break;

                        case ComplexTypeItems:

                            if (!complexTypeMap.ContainsKey(annotation.ItemName))
                            {
                                mismatchedAnnotations.Add(annotation);
                            }

                            break;

                        case SimpleTypeItems:

                            if (!simpleTypeMap.ContainsKey(annotation.ItemName))
                            {
                                mismatchedAnnotations.Add(annotation);
                            }

                            break;

                        case EnumerationItems:

                            List<SchemaEnumeration> list = null;

                            switch (annotation.ParentType)
                            {
                                case ElementItems:

                                    if (!elementMap.ContainsKey(annotation.ParentName))
                                    {
                                        mismatchedAnnotations.Add(annotation);
                                    }
                                    else
                                    {
                                        list = elementMap[annotation.ParentName].Enumerations;
                                    }

                                    break;

                                case AttributeItems:

                                    if (!attributeMap.ContainsKey(annotation.ParentName))
                                    {
                                        mismatchedAnnotations.Add(annotation);
                                    }
                                    else
                                    {
                                        list = attributeMap[annotation.ParentName].Enumerations;
                                    }

                                    break;

                                case SimpleTypeItems:

                                    if (!simpleTypeMap.ContainsKey(annotation.ParentName))
                                    {
                                        mismatchedAnnotations.Add(annotation);
                                    }
                                    else
                                    {
                                        list = simpleTypeMap[annotation.ParentName].Enumerations;
                                    }

                                    break;
                            }

                            // The list is null when the parent was missing, which has already been
                            // reported, or when the parent type is not one of the three handled.
                            // In both cases the enumeration name is not checked.
                            if (list != null)
                            {
                                bool found = false;

                                foreach (SchemaEnumeration enumm in list)
                                {
                                    if (enumm.Name == annotation.ItemName)
                                    {
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found)
                                {
                                    mismatchedAnnotations.Add(annotation);
                                }
                            }
                            
                            break;
                    }
                }
            }

            return mismatchedAnnotations;
        }

        #endregion

        /// <summary>
        /// Provides a function for determining top level item types in this source.
        /// </summary>
        /// <returns>A list of item types that are top level in this source.</returns>
        public override List<string> GetTopLevelItemTypes()
        {
            List<string> itemTypes = new List<string>();

            if (Elements.Count > 0)
            {
                itemTypes.Add(ElementItems);
            }

            if (Attributes.Count > 0)
            {
                itemTypes.Add(AttributeItems);
            }

            if (ComplexTypes.Count > 0)
            {
                itemTypes.Add(ComplexTypeItems);
            }

            if (SimpleTypes.Count > 0)
            {
                itemTypes.Add(SimpleTypeItems);
            }

            return itemTypes;
        }

        // Given the item name of an external source return the validity of the reference as it is relative to the current project structure. Return the actual name in the out param.

        #region ValidQualifiedItem(out string itemName)

        /// <summary>
        /// Indicates whether an item is valid as a qualified name and returns the actual name to be used for the reference.
        /// </summary>
        /// <param name="itemName">The name of the item to be evaluated. The name may be altered to conform to actual item naming constraints.</param>
        /// <returns>True if the given name is valid for content. The itemName param may be changed by reference.</returns>
        public override bool ValidQualifiedItem(ref string itemName, ref string itemType)
        {
            // TargetNamespace must be non-null here. Passing the target namespace itself as the
            // name means "the whole item type", which is then answered by the "exclude all" flag.
            if (itemName == TargetNamespace.Namespace)
            {
                itemName = null;
            }

            switch (itemType)
            {
                case ElementItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllElements;
                    }
                    else
                    {
                        foreach (SchemaElement element in Elements)
                        {
                            if (element.QualifiedName == itemName)
                            {
                                // Rewrites the qualified name into the local reference form
                                // "SourceName-LocalName" used by non-global sources.
                                itemName = Name + '-' + element.Name;
                                return !element.Exclude;
                            }
                        }
                    }
                    break;

                case AttributeItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllAttributes;
                    }
                    else
                    {
                        foreach (SchemaAttribute attribute in Attributes)
                        {
                            if (attribute.QualifiedName == itemName)
                            {
                                itemName = Name + '-' + attribute.Name;
                                return !attribute.Exclude;
                            }
                        }
                    }
                    break;

                case ComplexTypeItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllComplexTypes;
                    }
                    else
                    {
                        foreach (SchemaComplexType complexType in ComplexTypes)
                        {
                            if (complexType.QualifiedName == itemName)
                            {
                                itemName = Name + '-' + complexType.Name;
                                return !complexType.Exclude;
                            }
                        }
                    }
                    break;

                case SimpleTypeItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllSimpleTypes;
                    }
                    else
                    {
                        foreach (SchemaSimpleType simpleType in SimpleTypes)
                        {
                            if (simpleType.QualifiedName == itemName)
                            {
                                itemName = Name + '-' + simpleType.Name;
                                return !simpleType.Exclude;
                            }
                        }
                    }
                    break;
            }

            // Item not found.

            return false;
        }

        #endregion

        /// <summary>
        /// Indicates whether an item is valid as a simple name.
        /// </summary>
        /// <param name="itemName">The name of the item to be evaluated. The name may be altered to conform to actual item naming constraints.</param>
        /// <returns>True if the given name is valid for content.</returns>
        public override bool ValidItem(ref string itemName, ref string itemType)
        {
            if (itemName == TargetNamespace.Namespace)
            {
                itemName = null;
            }

            switch (itemType)
            {
                case ElementItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllElements;
                    }
                    else
                    {
                        foreach (SchemaElement element in Elements)
                        {
                            // Accepts either the local name or the qualified name. Unlike
                            // ValidQualifiedItem, the name passed in is not rewritten.
                            if (element.Name == itemName || element.QualifiedName == itemName)
                            {
                                return !element.Exclude;
                            }
                        }
                    }
                    break;

                case AttributeItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllAttributes;
                    }
                    else
                    {
                        foreach (SchemaAttribute attribute in Attributes)
                        {
                            if (attribute.Name == itemName || attribute.QualifiedName == itemName)
                            {
                                return !attribute.Exclude;
                            }
                        }
                    }
                    break;

                case ComplexTypeItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllComplexTypes;
                    }
                    else
                    {
                        foreach (SchemaComplexType complexType in ComplexTypes)
                        {
                            if (complexType.Name == itemName || complexType.QualifiedName == itemName)
                            {
                                return !complexType.Exclude;
                            }
                        }
                    }
                    break;

                case SimpleTypeItems:
                    if (itemName == null)
                    {
                        return !ExcludeAllSimpleTypes;
                    }
                    else
                    {
                        foreach (SchemaSimpleType simpleType in SimpleTypes)
                        {
                            if (simpleType.Name == itemName || simpleType.QualifiedName == itemName)
                            {
                                return !simpleType.Exclude;
                            }
                        }
                    }
                    break;
            }

            // Item not found.

            return false;
        }

        /// <summary>
        /// Gets the display label for a specific item type.
        /// </summary>
        /// <param name="itemType">The type of item in this source.</param>
        /// <returns>The label for the item type.</returns>
        public override string GetItemTypeLabel(string itemType)
        {
            switch (itemType)
            {
                case ElementItems:

                    return "Element";

                case AttributeItems:

                    return "Attribute";

                case ComplexTypeItems:

                    return "Complex Type";

                case SimpleTypeItems:

                    return "Simple Type";

                case EnumerationItems:

                    return "Enumeration Value";
            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Gets the item type for an item within a source.
        /// </summary>
        /// <param name="item">An item.</param>
        /// <returns>The type of the item.</returns>
        public override string GetTypeOfItem(IDescribable item)
        {
            SchemaElement element = item as SchemaElement;
            if (element != null)
            {
                return ElementItems;
            }

            SchemaAttribute attribute = item as SchemaAttribute;
            if (attribute != null)
            {
                return AttributeItems;
            }

            SchemaComplexType complexType = item as SchemaComplexType;
            if (complexType != null)
            {
                return ComplexTypeItems;
            }

            SchemaSimpleType simpleType = item as SchemaSimpleType;
            if (simpleType != null)
            {
                return SimpleTypeItems;
            }

            SchemaEnumeration enumeration = item as SchemaEnumeration;
            if (enumeration != null)
            {
                return EnumerationItems;
            }

            SchemaSource source = item as SchemaSource;
            if (source != null)
            {
                return "Sources";
            }

            throw new ArgumentException("Invalid item", "item");
        }

        /// <summary>
        /// Gets the layout settings for an item type.
        /// </summary>
        /// <param name="itemType">The type of item in this source.</param>
        /// <returns>The layout settings for the item type.</returns>
        public override List<LayoutSetting> GetItemSettings(Project project, string itemType)
        {
            SchemaReferenceSettings settings = null;

            // The first SchemaReferenceSettings object in the project's output settings is used.
            // If there is none, settings stays null and the property access below throws.
            foreach (object setting in project.GetOutputSettings())
            {
                settings = setting as SchemaReferenceSettings;
                if (settings != null)
                {
                    break;
                }
            }

            switch (itemType)
            {
                case "Sources": 

                    return settings.SchemaLayoutSettings;

                case ElementItems:

                    return settings.ElementLayoutSettings;

                case AttributeItems:

                    return settings.AttributeLayoutSettings;

                case ComplexTypeItems:

                    return settings.ComplexTypeLayoutSettings;

                case SimpleTypeItems:

                    return settings.SimpleTypeLayoutSettings;
            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Gets the layout properties for an item type.
        /// </summary>
        /// <param name="itemType">The type of item in this source.</param>
        /// <returns>The layout properties for the item type.</returns>
        public override OrderedDictionary<string, LayoutProperty> GetItemProperties(string itemType)
        {
            switch (itemType)
            {
                case "Sources":

                    return SchemaLayoutFactory.GetSchemaLayoutProperties();

                case ElementItems:

                    return SchemaLayoutFactory.GetElementLayoutProperties();

                case AttributeItems:

                    return SchemaLayoutFactory.GetAttributeLayoutProperties();

                case ComplexTypeItems:

                    return SchemaLayoutFactory.GetComplexTypeLayoutProperties();

                case SimpleTypeItems:

                    return SchemaLayoutFactory.GetSimpleTypeLayoutProperties();

            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Gets the layout summary settings for an item type.
        /// </summary>
        /// <param name="itemType">The type of item in this source.</param>
        /// <param name="project">The current project.</param>
        /// <returns>The layout summary settings for the item type.</returns>
        public override List<LayoutSetting> GetSummarySettings(Project project, string itemType)
        {
            SchemaReferenceSettings settings = null;

            // Same lookup as GetItemSettings: the first SchemaReferenceSettings wins.
            foreach (object setting in project.GetOutputSettings())
            {
                settings = setting as SchemaReferenceSettings;
                if (settings != null)
                {
                    break;
                }
            }

            switch (itemType)
            {
                case ElementItems:

                    return settings.ElementSummaryLayoutSettings;

                case AttributeItems:

                    return settings.AttributeSummaryLayoutSettings;

                case ComplexTypeItems:

                    return settings.ComplexTypeSummaryLayoutSettings;

                case SimpleTypeItems:

                    return settings.SimpleTypeSummaryLayoutSettings;
            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Gets the layout summary properties for an item type.
        /// </summary>
        /// <param name="itemType">The type of item in this source.</param>
        /// <returns>The layout properties for the item type.</returns>
        public override OrderedDictionary<string, LayoutProperty> GetSummaryProperties(string itemType)
        {
            switch (itemType)
            {
                case ElementItems:

                    return SchemaLayoutFactory.GetElementSummaryLayoutProperties();

                case AttributeItems:

                    return SchemaLayoutFactory.GetAttributeSummaryLayoutProperties();

                case ComplexTypeItems:

                    return SchemaLayoutFactory.GetComplexTypeSummaryLayoutProperties();

                case SimpleTypeItems:

                    return SchemaLayoutFactory.GetSimpleTypeSummaryLayoutProperties();
            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Gets the items belonging to the specified item type.
        /// </summary>
        /// <param name="itemType">The type of item in this source.</param>
        /// <returns>A list of items.</returns>
        public override List<IDescribable> GetTopLevelItems(string itemType)
        {
            switch (itemType)
            {
                case ElementItems:

                    return new List<IDescribable>(Elements.ToArray());

                case AttributeItems:

                    return new List<IDescribable>(Attributes.ToArray());

                case ComplexTypeItems:

                    return new List<IDescribable>(ComplexTypes.ToArray());

                case SimpleTypeItems:

                    return new List<IDescribable>(SimpleTypes.ToArray());
            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Gets the sub items belonging to the specified item type.
        /// </summary>
        /// <param name="item">The item containing the child items.</param>
        /// <param name="itemType">The type of item in this source.</param>
        /// <param name="subItemType">The type of sub item in this source. This param is not currently used but is here for future support of multiple sub items.</param>
        /// <returns>A list of sub items.</returns>
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType, string subItemType)
        {
            switch (itemType)
            {
                case ElementItems:

                    return new List<IDescribable>(((SchemaElement)item).Enumerations.ToArray());

                case AttributeItems:

                    return new List<IDescribable>(((SchemaAttribute)item).Enumerations.ToArray());

                case SimpleTypeItems:

                    return new List<IDescribable>(((SchemaSimpleType)item).Enumerations.ToArray());
            }

            throw new ArgumentException("Invalid item type", "itemType");
        }

        /// <summary>
        /// Applies filters to each item in the source turning it 'on' or 'off'. Logic allows for an 'Include' of a child to trump an 'Exclude' of a parent.
        /// Also tracks whether all items of each type are filtered - basically whether the item type folder structure is unnecessary.
        /// </summary>
        public override void ApplyFilters()
        {
            // Resets every "exclude all" flag so the result depends only on the current Filters,
            // not on an earlier run.
            mExcludeAllElements = false;
            mExcludeAllAttributes = false;
            mExcludeAllComplexTypes = false;
            mExcludeAllSimpleTypes = false;
            mExcludeAllNamespaces = false;
                
            // Exclude all if: a single filter excludes all and it's not followed by an 'Include All'.

            foreach (Filter filter in Filters)
            {
                // Only the literal pattern "*" with an Exclude filter counts as "exclude all".
                // Wildcard patterns that happen to match every item do not set the flag here.
                if (filter.FilterType == FilterType.Exclude && filter.Pattern == "*")
                {
                    switch (filter.ItemType)
                    {
                        case ElementItems:

                            mExcludeAllElements = true;
                            break;

                        case AttributeItems:

                            mExcludeAllAttributes = true;
                            break;

                        case ComplexTypeItems:

                            mExcludeAllComplexTypes = true;
                            break;

                        case SimpleTypeItems:

                            mExcludeAllSimpleTypes = true;
                            break;
                    }
                }
            }

            // Element Filters

            foreach (SchemaElement element in mElements)
            {
                // Every item starts from the type-wide default. The filters below then override it
                // per item.
                element.Exclude = mExcludeAllElements;
            }

            foreach (SchemaElement element in mElements)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == ElementItems)
                    {
                        // Filters are applied in list order and the last matching filter wins for
                        // each item. The name is upper-cased before matching, so
                        // RegularExpressionPattern is expected to be written for upper-case input.
                        if (Regex.IsMatch(element.Name.ToUpper(), filter.RegularExpressionPattern))
                        {
                            element.Exclude = filter.FilterType == FilterType.Exclude;

                            // An Include that matches any single item clears the type-wide flag,
                            // which lets a child Include override an "Exclude *".
                            if (!element.Exclude)
                            {
                                mExcludeAllElements = false;
                            }
                        }
                    }
                }
            }

            if (!mExcludeAllElements)
            {
                // This local is true when at least one element is still included. If none is,
                // including the case of an empty list, the whole item type is marked as excluded.
                bool allExcluded = false;

                foreach (SchemaElement element in mElements)
                {
                    if (!element.Exclude)
                    {
                        allExcluded = true;
                        break;
                    }
                }

                if (!allExcluded)
                {
                    mExcludeAllElements = true;
                }
            }

            // Attribute Filters

            foreach (SchemaAttribute attribute in mAttributes)
            {
                attribute.Exclude = mExcludeAllAttributes;
            }

            foreach (SchemaAttribute attribute in mAttributes)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == AttributeItems)
                    {
                        if (Regex.IsMatch(attribute.Name.ToUpper(), filter.RegularExpressionPattern))
                        {
                            attribute.Exclude = filter.FilterType == FilterType.Exclude;

                            if (!attribute.Exclude)
                            {
                                mExcludeAllAttributes = false;
                            }
                        }
                    }
                }
            }

            if (!mExcludeAllAttributes)
            {
                // Same rule as for elements: when no attribute remains included, or there are
                // none, the whole attribute type is marked as excluded.
                bool allExcluded = false;

                foreach (SchemaAttribute attribute in mAttributes)
                {
                    if (!attribute.Exclude)
                    {
                        allExcluded = true;
                        break;
                    }
                }

                if (!allExcluded)
                {
                    mExcludeAllAttributes = true;
                }
            }

            // ComplexType Filters

            foreach (SchemaComplexType complexType in mComplexTypes)
            {
                complexType.Exclude = mExcludeAllComplexTypes;
            }

            foreach (SchemaComplexType complexType in mComplexTypes)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == ComplexTypeItems)
                    {
                        if (Regex.IsMatch(complexType.Name.ToUpper(), filter.RegularExpressionPattern))
                        {
                            complexType.Exclude = filter.FilterType == FilterType.Exclude;

                            if (!complexType.Exclude)
                            {
                                mExcludeAllComplexTypes = false;
                            }
                        }
                    }
                }
            }

            if (!mExcludeAllComplexTypes)
            {
                // Same rule for complex types: no included item, or an empty list, marks the whole
                // type as excluded.
                bool allExcluded = false;

                foreach (SchemaComplexType complexType in mComplexTypes)
                {
                    if (!complexType.Exclude)
                    {
                        allExcluded = true;
                        break;
                    }
                }

                if (!allExcluded)
                {
                    mExcludeAllComplexTypes = true;
                }
            }

            // SimpleType Filters

            foreach (SchemaSimpleType simpleType in mSimpleTypes)
            {
                simpleType.Exclude = mExcludeAllSimpleTypes;
            }

            foreach (SchemaSimpleType simpleType in mSimpleTypes)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == SimpleTypeItems)
                    {
                        if (Regex.IsMatch(simpleType.Name.ToUpper(), filter.RegularExpressionPattern))
                        {
                            simpleType.Exclude = filter.FilterType == FilterType.Exclude;

                            if (!simpleType.Exclude)
                            {
                                mExcludeAllSimpleTypes = false;
                            }
                        }
                    }
                }
            }

            if (!mExcludeAllSimpleTypes)
            {
                // Same rule for simple types: no included item, or an empty list, marks the whole
                // type as excluded.
                bool allExcluded = false;

                foreach (SchemaSimpleType simpleType in mSimpleTypes)
                {
                    if (!simpleType.Exclude)
                    {
                        allExcluded = true;
                        break;
                    }
                }

                if (!allExcluded)
                {
                    mExcludeAllSimpleTypes = true;
                }
            }
        }

        #region Utilities

        /// <summary>
        /// Performs a shallow copy of this source.
        /// </summary>
        /// <returns></returns>
        public SchemaSource Clone()
        {
            // This is a shallow copy: the item lists, the namespace maps and the description are
            // shared with the original.
            return this.MemberwiseClone() as SchemaSource;
        }

        /// <summary>
        /// Extracts the local name from a qualified name.
        /// </summary>
        /// <param name="qualifiedName">The name of the item.</param>
        /// <returns>The simple name of the item.</returns>
        public static string GetLocalName(string qualifiedName)
        {
            // The last colon counts as the namespace separator only when no '[' follows it. For
            // example, "ns:Item[2]" yields "Item[2]", while "a[x:y]" is returned whole.
            int i = qualifiedName.LastIndexOf(':');
            int j = qualifiedName.LastIndexOf('[');

            if (i != -1)
            {
                if (j == -1 || i < j)
                {
                    return qualifiedName.Substring(i + 1);
                }
            }

            return qualifiedName;
        }

        /// <summary>
        /// Extracts the namespace from a qualified name.
        /// </summary>
        /// <param name="qualifiedName">The name of the item.</param>
        /// <returns>The namespace of the item.</returns>
        public static string GetNamespace(string qualifiedName)
        {
            if (qualifiedName == null)
            {
                return null;
            }

            // Uses the same colon and '[' rule as GetLocalName, so both pieces always split at the
            // same point. A name with no qualifying colon returns null rather than an empty
            // string.
            int i = qualifiedName.LastIndexOf(':');
            int j = qualifiedName.LastIndexOf('[');

            if (i != -1)
            {
                if (j == -1 || i < j)
                {
                    return qualifiedName.Substring(0, i);
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Applies descriptions from the annotations file to the copied item contained in the merged source.
        /// This keeps the source intact without annotation descriptions. This allows annotation descriptions
        /// to be changed while preserving descriptions found in the source.
        /// </summary>
        /// <param name="item">The item to apply annotations to.</param>
        /// <param name="annotationMap">A map containing annoations.</param>
        /// <param name="defaultTitle">A title to use if the annotations don't have one.</param>
        /// <returns>A schema source containing the annotations from the annotation map.</returns>
        public SchemaSource ApplyAnnotations(SchemaSource item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            Annotation annotation = null;

            SchemaSource schemaSource = base.ApplyAnnotations(item, "Sources", annotationMap, defaultTitle) as SchemaSource;

            annotation = new Annotation("Sources", item.Name, "Remarks");
            schemaSource.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);
            
            return schemaSource;
        }

        /// <summary>
        /// Applies descriptions from the annotations file to the copied item contained in the merged source.
        /// This keeps the source intact without annotation descriptions. This allows annotation descriptions
        /// to be changed while preserving descriptions found in the source.
        /// </summary>
        /// <param name="item">The item to apply annotations to.</param>
        /// <param name="annotationMap">A map containing annoations.</param>
        /// <param name="defaultTitle">A title to use if the annotations don't have one.</param>
        /// <returns>A schema element containing the annotations from the annotation map.</returns>
        public SchemaElement ApplyAnnotations(SchemaElement item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            Annotation annotation = null;

            SchemaElement schemaElement = base.ApplyAnnotations(item, ElementItems, annotationMap, defaultTitle) as SchemaElement;

            // Apply remarks from annotations.

            annotation = new Annotation(ElementItems, item.Name, "Remarks");
            schemaElement.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            // Apply enumerations from annotations.

            schemaElement.Enumerations = new List<SchemaEnumeration>();

            // Enumerations are cloned into a new list, so annotated descriptions never change the
            // enumerations of the item that was passed in.
            foreach (SchemaEnumeration enumeration in item.Enumerations)
            {
                SchemaEnumeration enumerationM = enumeration.Clone() as SchemaEnumeration;

                // An enumeration description is looked up on the element first. Only if no
                // annotation exists there, and the element has a named type, is the key for the
                // same value on that simple type used instead.
                annotation = new Annotation(EnumerationItems, enumerationM.Name, ElementItems, schemaElement.Name, "Description");
                if (!annotationMap.ContainsKey(annotation.Key))
                {
                    if (schemaElement.TypeName != null)
                    {
                        annotation = new Annotation(EnumerationItems, enumerationM.Name, SimpleTypeItems, schemaElement.TypeName, "Description");
                    }
                }
                enumerationM.Description = Annotation.GetXml(annotationMap, annotation, enumeration.Description);

                schemaElement.Enumerations.Add(enumerationM);
            }

            // Apply example from annotations.

            annotation = new Annotation(ElementItems, schemaElement.Name, "Example");
            schemaElement.Example = Annotation.GetXml(annotationMap, annotation, item.Example);

            return schemaElement;
        }

        /// <summary>
        /// Applies descriptions from the annotations file to the copied item contained in the merged source.
        /// This keeps the source intact without annotation descriptions. This allows annotation descriptions
        /// to be changed while preserving descriptions found in the source.
        /// </summary>
        /// <param name="item">The item to apply annotations to.</param>
        /// <param name="annotationMap">A map containing annoations.</param>
        /// <param name="defaultTitle">A title to use if the annotations don't have one.</param>
        /// <returns>A schema element containing the annotations from the annotation map.</returns>
        public SchemaAttribute ApplyAnnotations(SchemaAttribute item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            Annotation annotation = null;

            SchemaAttribute schemaAttribute = base.ApplyAnnotations(item, AttributeItems, annotationMap, defaultTitle) as SchemaAttribute;

            // Apply remarks from annotations.

            annotation = new Annotation(AttributeItems, item.Name, "Remarks");
            schemaAttribute.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            // Apply enumerations from annotations.

            schemaAttribute.Enumerations = new List<SchemaEnumeration>();

            foreach (SchemaEnumeration enumeration in item.Enumerations)
            {
                SchemaEnumeration enumerationM = enumeration.Clone() as SchemaEnumeration;

                // Same fallback as for elements: the attribute's own enumeration annotation takes
                // priority over the one on its simple type.
                annotation = new Annotation(EnumerationItems, enumerationM.Name, AttributeItems, schemaAttribute.Name, "Description");
                if (!annotationMap.ContainsKey(annotation.Key))
                {
                    if (schemaAttribute.TypeName != null)
                    {
                        annotation = new Annotation(EnumerationItems, enumerationM.Name, SimpleTypeItems, schemaAttribute.TypeName, "Description");
                    }
                }
                enumerationM.Description = Annotation.GetXml(annotationMap, annotation, enumeration.Description);

                schemaAttribute.Enumerations.Add(enumerationM);
            }

            return schemaAttribute;
        }

        /// <summary>
        /// Applies descriptions from the annotations file to the copied item contained in the merged source.
        /// This keeps the source intact without annotation descriptions. This allows annotation descriptions
        /// to be changed while preserving descriptions found in the source.
        /// </summary>
        /// <param name="item">The item to apply annotations to.</param>
        /// <param name="annotationMap">A map containing annoations.</param>
        /// <param name="defaultTitle">A title to use if the annotations don't have one.</param>
        /// <returns>A schema simple type containing the annotations from the annotation map.</returns>
        public SchemaSimpleType ApplyAnnotations(SchemaSimpleType item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            Annotation annotation = null;

            SchemaSimpleType schemaSimpleType = base.ApplyAnnotations(item, SimpleTypeItems, annotationMap, defaultTitle) as SchemaSimpleType;

            // Apply remarks from annotations.

            annotation = new Annotation(SimpleTypeItems, item.Name, "Remarks");
            schemaSimpleType.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            // Apply enumerations from annotations.

            schemaSimpleType.Enumerations = new List<SchemaEnumeration>();

            foreach (SchemaEnumeration enumeration in item.Enumerations)
            {
                SchemaEnumeration enumerationM = enumeration.Clone() as SchemaEnumeration;
                annotation = new Annotation(EnumerationItems, enumerationM.Name, SimpleTypeItems, schemaSimpleType.Name, "Description");
                enumerationM.Description = Annotation.GetXml(annotationMap, annotation, enumeration.Description);

                schemaSimpleType.Enumerations.Add(enumerationM);
            }

            return schemaSimpleType;
        }

        /// <summary>
        /// Applies descriptions from the annotations file to the copied item contained in the merged source.
        /// This keeps the source intact without annotation descriptions. This allows annotation descriptions
        /// to be changed while preserving descriptions found in the source.
        /// </summary>
        /// <param name="item">The item to apply annotations to.</param>
        /// <param name="annotationMap">A map containing annoations.</param>
        /// <param name="defaultTitle">A title to use if the annotations don't have one.</param>
        /// <returns>A complex type containing the annotations from the annotation map.</returns>
        public SchemaComplexType ApplyAnnotations(SchemaComplexType item, Dictionary<string, Annotation> annotationMap, string defaultTitle)
        {
            Annotation annotation = null;

            SchemaComplexType schemaComplexType = base.ApplyAnnotations(item, ComplexTypeItems, annotationMap, defaultTitle) as SchemaComplexType;

            // Apply remarks from annotations.

            annotation = new Annotation(ComplexTypeItems, item.Name, "Remarks");
            schemaComplexType.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            return schemaComplexType;
        }

        #region Items

        /// <summary>
        /// Initializes the namespace map which is private for lookup performance.
        /// </summary>
        /// <param name="namespaces">The list of namespaces associated with this source to be used for initializing the map.</param>
        public void MapNamespaces(List<SchemaNamespace> namespaces)
        {
            // The namespace list is adopted as given, not copied. A duplicate namespace or a
            // duplicate non-null prefix makes Dictionary.Add throw.
            mNamespaces = namespaces;
            mNamespaceMap = new Dictionary<string, SchemaNamespace>();
            mPrefixMap = new Dictionary<string, SchemaNamespace>();

            foreach (SchemaNamespace ns in mNamespaces)
            {
                mNamespaceMap.Add(ns.Namespace, ns);

                if (ns.Prefix != null)
                {
                    mPrefixMap.Add(ns.Prefix, ns);
                }
            }
        }

        /// <summary>
        /// Adds a new namespace to the current namespace collection.
        /// </summary>
        /// <param name="url">The namespace of the namespace to add.</param>
        /// <returns>The new namespace. This could be null if the namespace mapping still needs to be refreshed.</returns>
        protected SchemaNamespace AddNamespace(string url)
        {
            // Returns null when the namespace already exists. FindNamespace checks the map first,
            // so its call here only happens for new namespaces.
            if (!mNamespaceMap.ContainsKey(url))
            {
                SchemaNamespace ns = new SchemaNamespace();
                ns.Namespace = url;
                mNamespaces.Add(ns);
                mNamespaceMap.Add(url, ns);

                return ns;
            }

            return null;
        }

        /// <summary>
        /// Gets the namespace for the current url in the source.
        /// </summary>
        /// <param name="url"> A schema namespace.</param>
        /// <returns>The schema namespace.</returns>
        protected SchemaNamespace FindNamespace(string url)
        {
            if (url == null)
            {
                return null;
            }

            if (mNamespaceMap.ContainsKey(url))
            {
                return mNamespaceMap[url];
            }

            return AddNamespace(url);
        }


        /// <summary>
        /// Adds a new namespace prefix to the collection from the url and prefix pair provided.
        /// </summary>
        /// <param name="url">The namespace to get the prefix for.</param>
        /// <param name="prefix">The namespace prefix to add.</param>
        protected void AddPrefix(string url, string prefix)
        {
            // An empty or null prefix is ignored. An existing namespace keeps any prefix it
            // already has, and only a prefix-less namespace adopts the new one.
            if (prefix != null && prefix.Length > 0)
            {
                if (!mNamespaceMap.ContainsKey(url))
                {
                    SchemaNamespace ns = new SchemaNamespace();
                    ns.Namespace = url;
                    ns.Prefix = prefix;
                    mNamespaces.Add(ns);
                    mNamespaceMap.Add(url, ns);
                    ValidatePrefix(mPrefixMap, ns);
                }
                else
                {
                    SchemaNamespace ns = mNamespaceMap[url];
                    if (ns.Prefix == null)
                    {
                        ns.Prefix = prefix;
                        ValidatePrefix(mPrefixMap, ns);
                    }
                }
            }
        }

        public void GeneratePrefix(SchemaNamespace ns)
        {
            // Starts from "uns". ValidatePrefix then adds a numeric suffix if "uns" is already
            // used by another namespace.
            ns.Prefix = "uns";
            ValidatePrefix(mPrefixMap, ns);
        }

        /// <summary>
        /// Resolves prefix clashes within one prefix map so that each prefix there names one
        /// namespace. A null prefix is first turned into the empty (default) prefix.
        /// </summary>
        private static void ValidatePrefix(Dictionary<string, SchemaNamespace> prefixMap, SchemaNamespace ns)
        {
            if (ns.Prefix == null)
            {
                ns.Prefix = string.Empty;
            }

            // An empty prefix already held by a different namespace is renamed to "uns" before the
            // numbering step, so the fallback never ends up as a bare number.
            if (ns.Prefix.Length == 0 && prefixMap.ContainsKey(ns.Prefix) && prefixMap[ns.Prefix].Namespace != ns.Namespace)
            {
                ns.Prefix = "uns";
            }

            // A prefix held by another namespace gets the lowest free numeric suffix, starting at
            // 2. For example, if "xs" and "xs2" are both taken, the result is "xs3".
            if (prefixMap.ContainsKey(ns.Prefix) && prefixMap[ns.Prefix].Namespace != ns.Namespace)
            {
                int i = 2;

                while (prefixMap.ContainsKey(ns.Prefix + i.ToString()))
                {
                    i++;
                }

                ns.Prefix = ns.Prefix + i.ToString();
            }

            // Registers the prefix only when it is new. A namespace that already owns its prefix
            // leaves the map unchanged.
            if (!prefixMap.ContainsKey(ns.Prefix))
            {
                prefixMap.Add(ns.Prefix, ns);
            }
        }

        #endregion

        /// <summary>
        /// Parses the comments so they will be available for merging.
        /// </summary>
        /// <param name="comments">The xml source comments.</param>
        /// <param name="source">The merged schema.</param>
        public void ParseComments(string comments, SchemaSource source)
        {
            if (comments != null)
            {
                CommentBlock commentBlock = CommentBlock.Parse(comments, this.CommentModel);
                // Sections missing from the parsed comment become DocBookFragment.Empty rather
                // than null, so consumers can read them without null checks.
                source.Description = commentBlock.Summary == null ? DocBookFragment.Empty : commentBlock.Summary;
                source.Remarks = commentBlock.Remarks == null ? DocBookFragment.Empty : commentBlock.Remarks;
                source.UserDefinedComments = commentBlock.UserDefined;
            }
        }

        /// <summary>
        /// Parses the comments so they will be available for merging.
        /// </summary>
        /// <param name="comments">The xml source comments.</param>
        /// <param name="item">The merged schema element.</param>
        public void ParseComments(string comments, SchemaElement item)
        {
            if (comments != null)
            {
                CommentBlock commentBlock = CommentBlock.Parse(comments, this.CommentModel);
                item.Description = commentBlock.Summary == null ? DocBookFragment.Empty : commentBlock.Summary;
                item.Remarks = commentBlock.Remarks == null ? DocBookFragment.Empty : commentBlock.Remarks;
                item.Example = commentBlock.Example == null ? DocBookFragment.Empty : commentBlock.Example;
                item.UserDefinedComments = commentBlock.UserDefined;
            }
        }

        /// <summary>
        /// Formats the annotations of an item into the assigned comment model and appends them to the xml writer.
        /// </summary>
        /// <param name="item">The merged schema element.</param>
        /// <param name="model">The comment model that will determine the formatting.</param>
        /// <param name="summaryOnly">Indicates if the annotations should include more than the summary.</param>
        /// <param name="writer">The XML writer that the comments will be appended to.</param>
        public void FormatCommentsToXml(SchemaElement item, CommentModel model, bool summaryOnly, XmlWriter writer)
        {
            CommentBlock commentBlock = new CommentBlock();

            commentBlock.Summary = item.Description;

            if (!summaryOnly)
            {
                commentBlock.Remarks = item.Remarks;

                foreach (SchemaEnumeration enumeration in item.Enumerations)
                {
                    commentBlock.Enums.Add(enumeration.Name, enumeration.Description);
                }

                commentBlock.Example = item.Example;
            }

            commentBlock.UserDefined = item.UserDefinedComments;
            commentBlock.FormatToXml(model, summaryOnly, writer);
        }        

        /// <summary>
        /// Parses the comments so they will be available for merging.
        /// </summary>
        /// <param name="comments">The xml source comments.</param>
        /// <param name="item">The merged schema attribute.</param>
        public void ParseComments(string comments, SchemaAttribute item)
        {
            if (comments != null)
            {
                CommentBlock commentBlock = CommentBlock.Parse(comments, this.CommentModel);
                item.Description = commentBlock.Summary == null ? DocBookFragment.Empty : commentBlock.Summary;
                item.Remarks = commentBlock.Remarks == null ? DocBookFragment.Empty : commentBlock.Remarks;
                item.UserDefinedComments = commentBlock.UserDefined;
            }
        }

        /// <summary>
        /// Formats the annotations of an item into the assigned comment model and appends them to the xml writer.
        /// </summary>
        /// <param name="item">The merged schema element.</param>
        /// <param name="model">The comment model that will determine the formatting.</param>
        /// <param name="summaryOnly">Indicates if the annotations should include more than the summary.</param>
        /// <param name="writer">The XML writer that the comments will be appended to.</param>
        public void FormatCommentsToXml(SchemaAttribute item, CommentModel model, bool summaryOnly, XmlWriter writer)
        {
            CommentBlock commentBlock = new CommentBlock();

            commentBlock.Summary = item.Description;
            if (!summaryOnly)
            {
                commentBlock.Remarks = item.Remarks;
                foreach (SchemaEnumeration enumeration in item.Enumerations)
                {
                    commentBlock.Enums.Add(enumeration.Name, enumeration.Description);
                }
            }

            commentBlock.FormatToXml(model, summaryOnly, writer);
        }        

        /// <summary>
        /// Parses the comments so they will be available for merging.
        /// </summary>
        /// <param name="comments">The xml source comments.</param>
        /// <param name="item">The merged schema complext type.</param>
        public void ParseComments(string comments, SchemaComplexType item)
        {
            if (comments != null)
            {
                CommentBlock commentBlock = CommentBlock.Parse(comments, this.CommentModel);
                item.Description = commentBlock.Summary == null ? DocBookFragment.Empty : commentBlock.Summary;
                item.Remarks = commentBlock.Remarks == null ? DocBookFragment.Empty : commentBlock.Remarks;
                item.UserDefinedComments = commentBlock.UserDefined;
            }
        }

        /// <summary>
        /// Formats the annotations of an item into the assigned comment model and appends them to the xml writer.
        /// </summary>
        /// <param name="item">The merged schema complext type.</param>
        /// <param name="model">The comment model that will determine the formatting.</param>
        /// <param name="summaryOnly">Indicates if the annotations should include more than the summary.</param>
        /// <param name="writer">The XML writer that the comments will be appended to.</param>
        public void FormatCommentsToXml(SchemaComplexType item, CommentModel model, bool summaryOnly, XmlWriter writer)
        {
            CommentBlock commentBlock = new CommentBlock();

            commentBlock.Summary = item.Description;
            if (!summaryOnly)
            {
                commentBlock.Remarks = item.Remarks;
            }

            commentBlock.FormatToXml(model, summaryOnly, writer);
        }        

        /// <summary>
        /// Parses the comments so they will be available for merging.
        /// </summary>
        /// <param name="comments">The xml source comments.</param>
        /// <param name="item">The merged schema simple type.</param>
        public void ParseComments(string comments, SchemaSimpleType item)
        {
            if (comments != null)
            {
                CommentBlock commentBlock = CommentBlock.Parse(comments, this.CommentModel);
                item.Description = commentBlock.Summary == null ? DocBookFragment.Empty : commentBlock.Summary;
                item.Remarks = commentBlock.Remarks == null ? DocBookFragment.Empty : commentBlock.Remarks;
                item.UserDefinedComments = commentBlock.UserDefined;
            }
        }

        /// <summary>
        /// Parses the comments so they will be available for merging.
        /// </summary>
        /// <param name="comments">The xml source comments.</param>
        /// <param name="item">The merged enmumeration.</param>
        public void ParseComments(string comments, SchemaEnumeration item)
        {
            if (comments != null)
            {
                CommentBlock commentBlock = CommentBlock.Parse(comments, this.CommentModel);
                item.Description = commentBlock.Summary == null ? DocBookFragment.Empty : commentBlock.Summary;
                item.Remarks = commentBlock.Remarks == null ? DocBookFragment.Empty : commentBlock.Remarks;
            }
        }

        /// <summary>
        /// Formats the annotations of an item into the assigned comment model and appends them to the xml writer.
        /// </summary>
        /// <param name="item">The merged schema simple type.</param>
        /// <param name="model">The comment model that will determine the formatting.</param>
        /// <param name="summaryOnly">Indicates if the annotations should include more than the summary.</param>
        /// <param name="writer">The XML writer that the comments will be appended to.</param>
        public void FormatCommentsToXml(SchemaSimpleType item, CommentModel model, bool summaryOnly, XmlWriter writer)
        {
            CommentBlock commentBlock = new CommentBlock();

            commentBlock.Summary = item.Description;
            if (!summaryOnly)
            {
                commentBlock.Remarks = item.Remarks;
                foreach (SchemaEnumeration enumeration in item.Enumerations)
                {
                    commentBlock.Enums.Add(enumeration.Name, enumeration.Description);
                }
            }

            commentBlock.FormatToXml(model, summaryOnly, writer);
        }        

        public override string GenerateTopicReference(string itemType)
        {
            // The topic reference is keyed by the target namespace when one exists, and by the
            // source name otherwise.
            if (TargetNamespace != null && TargetNamespace.Namespace != null && TargetNamespace.Namespace.Length > 0)
            {
                return itemType + "." + TargetNamespace.Namespace;
            }

            return itemType + "." + Name;
        }

        public override string GenerateTopicReference(IDescribable item)
        {
            string encodedType = EncodeTopic(GetTypeOfItem(item));

            SchemaElement element = item as SchemaElement;
            if (element != null)
            {
                return encodedType + "." + RequalifyReference(element.QualifiedName);
            }

            SchemaAttribute attribute = item as SchemaAttribute;
            if (attribute != null)
            {
                return encodedType + "." + RequalifyReference(attribute.QualifiedName);
            }

            SchemaComplexType complexType = item as SchemaComplexType;
            if (complexType != null)
            {
                return encodedType + "." + RequalifyReference(complexType.QualifiedName);
            }

            SchemaSimpleType simpleType = item as SchemaSimpleType;
            if (simpleType != null)
            {
                return encodedType + "." + RequalifyReference(simpleType.QualifiedName);
            }

            throw new InvalidOperationException("Unknown item type.");
        }

        public string RequalifyReference(string name)
        {
            string nsFound = GetNamespace(name);

            // An unqualified name is anchored to this source as "SourceName#name". A qualified
            // name is globally unique and is encoded as it stands.
            if (nsFound == null)
            {
                return EncodeTopic(Name) + "#" + EncodeTopic(name);
            }
            else
            {
                return EncodeTopic(name);
            }
        }

        public string Requalify(string name)
        {
            string nsFound = GetNamespace(name);

            if (nsFound == null)
            {
                return Name + '-' + name;
            }
            else
            {
                // When namespace references are off, the namespace is replaced by its prefix and
                // the result is scoped to this source. For example, "ns1:Item" with prefix "a" in
                // source "S" becomes "S-a:Item". The namespace must be present in mNamespaceMap,
                // or the lookup throws.
                if (!AllowNamespaceReferences)
                {
                    string prefix = mNamespaceMap[nsFound].Prefix;
                    return Name + '-' + prefix + name.Substring(nsFound.Length);
                }
                else
                {
                    return name;
                }
            }
        }

        public override void Relocate(string oldFolder, string newFolder)
        {
            // Only a leading folder prefix is replaced. The rest of the path is kept after the new
            // folder.
            if (SchemaPath.StartsWith(oldFolder))
            {
                SchemaPath = newFolder + SchemaPath.Substring(oldFolder.Length);
            }
        }

        public override void PrepareForUpgrade(Project project)
        {
            // This upgrade step applies only to projects at version 9.
            if (project.Version == 9)
            {
                // Change 'Element Group' and 'Attribute Group' strings to 'Element Groups' and 'Attribute Groups' in annotations.

                foreach (Annotation annotation in this.Annotations)
                {
                    if (annotation.ParentType == "Element Group")
                    {
                        annotation.ParentType = ElementGroupItems;
                    }
                    else if (annotation.ParentType == "Attribute Group")
                    {
                        annotation.ParentType = AttributeGroupItems;
                    }
                }

                // Turn off namespace references if this source does not have a namespace and another source without a namespace comes first.

                SchemaSource anotherSource = null;

                foreach (Source sourceM in project.Sources)
                {
                    SchemaSource schemaSource = sourceM as SchemaSource;
                    // TargetNamespace is assumed non-null for every schema source. The first
                    // source without a namespace is taken.
                    if (schemaSource != null && schemaSource.TargetNamespace.Namespace == null)
                    {
                        anotherSource = schemaSource;
                        break;
                    }
                }

                // Namespace references are turned off only when this source has no namespace and a
                // different namespace-less source was found first.
                if (anotherSource != null && anotherSource != this && this.TargetNamespace.Namespace == null)
                {
                    this.AllowNamespaceReferences = false;
                }                
            }
        }
    }
}
