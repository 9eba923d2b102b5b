/*
 * Holds a web service documentation project: an ordered list of WSDL and REST sources, a prefix
 * map, and a large set of on/off switches that decide which parts of services, methods, elements,
 * attributes and types appear in generated topics. Saving and loading use an XmlSerializer built
 * with attribute overrides, which give each registered source type its own element tag. Open marks
 * the loaded project as not yet upgraded. Upgrade then rewrites stored filters and annotations
 * into the newer naming scheme, folds REST sources together when topics are grouped, and ends with
 * a per-source FinishUpgrade step. UpgradeSource loads WSDL sources with their dependencies, and
 * UpgradeSettings and UpgradeSchemaSettings turn the boolean switches into ordered layout settings
 * for web service and schema topics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// The Serializable attribute covers runtime serialization. The XML file layout comes from the
    /// XmlSerializer calls in Serialize and Open, which honour the XmlIgnore and XmlArrayItem
    /// attributes on the public members.
    /// </summary>
    [Serializable]
    public class WebServiceProject : Project, IWebServiceReferenceSettings
    {
        /// <summary>
        /// Sources in project order. Title, the REST merge in Upgrade and the common-type checks
        /// all walk this list, and the Sources setter can replace it wholesale.
        /// </summary>
        private List<Source> mSources;
        /// <summary>
        /// Each Include, Omit and Merge flag below is a plain switch. The constructor turns most
        /// Include flags on, and any flag it does not set starts false. UpgradeSettings and
        /// UpgradeSchemaSettings read many of them to decide which sections and columns exist.
        /// </summary>
        private bool mIncludeServiceType;
        private bool mIncludeServiceStyle;
        private bool mIncludeServiceComments;
        private bool mIncludeMethodComments;
        private bool mIncludeMethodAction;
        private bool mIncludeMethodStyle;
        private bool mIncludeMethodUse;
        private bool mIncludeMethodFaults;
        private bool mIncludeElementType;
        private bool mIncludeElementEnumerations;
        private bool mIncludeElementRestrictions;
        private bool mIncludeElementComments;
        private bool mIncludeAttributeComments;
        private bool mIncludeAttributeType;
        private bool mIncludeAttributeEnumerations;
        private bool mIncludeAttributeRestrictions;
        private bool mIncludeEnumerationComments;
        private bool mIncludeComplexTypeComments;
        private bool mIncludeSimpleTypeComments;
        private bool mIncludeContentModelType;
        private bool mIncludeContentModelOccurs;
        private bool mIncludeContentModelComments;
        private bool mIncludeContentModelCompositor;
        private bool mIncludeComplexTypeBaseType;
        private bool mIncludeSimpleTypeBaseType;
        private bool mIncludeSimpleTypeEnumerations;
        private bool mIncludeAttributeRequired;
        private bool mIncludeAttributeDefault;
        private bool mIncludeSimpleTypeRestrictions;
        private bool mIncludeSimpleTypeReferences;
        private bool mIncludeComplexTypeReferences;
        private bool mIncludeElementReferences;
        private bool mIncludeAttributeReferences;
        private bool mIncludePrefixOnObjects;
        private bool mIncludeServiceRemarks;
        private bool mIncludeMethodRemarks;
        private bool mIncludeMethodExample;
        private bool mIncludeElementRemarks;
        private bool mIncludeAttributeRemarks;
        private bool mIncludeComplexTypeRemarks;
        private bool mIncludeSimpleTypeRemarks;
        private bool mIncludeElementExample;
        private bool mIncludeElementNillable;
        private bool mIncludeNestedElements;
        private bool mOmitAttributeTopics;
        private bool mMergeAttributeTopics;
        private bool mMergeElementTopics;
        private bool mMergeComplexTypeTopics;
        private bool mMergeSimpleTypeTopics;
        private bool mMergeMethodTopics;
        /// <summary>
        /// Kept in memory only: the Prefixes property is XmlIgnore, so Serialize does not write
        /// this map and a deserialized project starts with the empty one made by the constructor.
        /// </summary>
        private Dictionary<string, string> mPrefixes;

        /// <summary>
        /// True for a project made with new, so Upgrade returns at once for it. Open sets it to
        /// false so a loaded file is upgraded at most once per load, and Upgrade sets it back to
        /// true only after all steps finish.
        /// </summary>
        private bool mUpgraded = true;

        /// <summary>
        /// Starts with an empty source list and prefix map and turns on most display switches. The
        /// method and element example, nillable, nested-element, omit and merge switches are not
        /// touched, so they start false. mIncludeElementComments is assigned twice with the same
        /// value, so the order of these assignments has no effect.
        /// </summary>
        public WebServiceProject()
        {
            mSources = new List<Source>();

            mIncludePrefixOnObjects = true;
            mIncludeServiceStyle = true;
            mIncludeServiceType = true;
            mIncludeServiceComments = true;

            mIncludeMethodComments = true;
            mIncludeMethodStyle = true;
            mIncludeMethodUse = true;
            mIncludeMethodAction = true;

            mIncludeElementComments = true;
            mIncludeElementType = true;
            mIncludeAttributeComments = true;
            mIncludeComplexTypeComments = true;
            mIncludeSimpleTypeComments = true;

            mIncludeContentModelType = true;
            mIncludeContentModelOccurs = true;
            mIncludeContentModelComments = true;
            mIncludeAttributeType = true;
            mIncludeComplexTypeBaseType = true;
            mIncludeSimpleTypeBaseType = true;
            mIncludeElementEnumerations = true;
            mIncludeEnumerationComments = true;
            mIncludeSimpleTypeEnumerations = true;
            mIncludeElementComments = true;
            mIncludeAttributeRequired = true;
            mIncludeAttributeDefault = true;
            mIncludeElementRestrictions = true;
            mIncludeSimpleTypeRestrictions = true;
            mIncludeContentModelCompositor = true;
            mIncludeAttributeEnumerations = true;
            mIncludeAttributeRestrictions = true;
            mIncludeComplexTypeReferences = true;
            mIncludeSimpleTypeReferences = true;
            mIncludeAttributeReferences = true;
            mIncludeElementReferences = true;

            mIncludeServiceRemarks = true;
            mIncludeMethodRemarks = true;
            mIncludeElementRemarks = true;
            mIncludeAttributeRemarks = true;
            mIncludeComplexTypeRemarks = true;
            mIncludeSimpleTypeRemarks = true;
            mIncludeMethodFaults = true;

            mPrefixes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Scans the sources and returns true as soon as one WsdlSource is flagged
        /// IncludeCommonTypesOnly. REST or other source kinds never count, and an empty list gives
        /// false. UpgradeSource uses this to decide which WSDL sources to load.
        /// </summary>
        public override bool HasCommonTypeSource
        {
            get
            {
                foreach (Source source in Sources)
                {
                    WsdlSource wsdlSource = source as WsdlSource;
                    if (wsdlSource != null && wsdlSource.IncludeCommonTypesOnly)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Left out of the saved XML by XmlIgnore. The setter swaps the whole dictionary, so a
        /// caller still holding the old instance no longer sees later changes.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> Prefixes
        {
            get { return mPrefixes; }
            set { mPrefixes = value; }
        }

        /// <summary>
        /// Starts false. This switch and the omit and merge switches that follow are not read by
        /// UpgradeSettings or UpgradeSchemaSettings; they only carry their values through the
        /// property.
        /// </summary>
        public bool IncludeNestedElements
        {
            get { return mIncludeNestedElements; }
            set { mIncludeNestedElements = value; }
        }

        public bool OmitAttributeTopics
        {
            get { return mOmitAttributeTopics; }
            set { mOmitAttributeTopics = value; }
        }

        public bool MergeAttributeTopics
        {
            get { return mMergeAttributeTopics; }
            set { mMergeAttributeTopics = value; }
        }

        public bool MergeElementTopics
        {
            get { return mMergeElementTopics; }
            set { mMergeElementTopics = value; }
        }

        public bool MergeComplexTypeTopics
        {
            get { return mMergeComplexTypeTopics; }
            set { mMergeComplexTypeTopics = value; }
        }

        public bool MergeSimpleTypeTopics
        {
            get { return mMergeSimpleTypeTopics; }
            set { mMergeSimpleTypeTopics = value; }
        }

        public bool MergeMethodTopics
        {
            get { return mMergeMethodTopics; }
            set { mMergeMethodTopics = value; }
        }

        public bool IncludeServiceType
        {
            get { return mIncludeServiceType; }
            set { mIncludeServiceType = value; }
        }

        public bool IncludeServiceStyle
        {
            get { return mIncludeServiceStyle; }
            set { mIncludeServiceStyle = value; }
        }

        public bool IncludeMethodAction
        {
            get { return mIncludeMethodAction; }
            set { mIncludeMethodAction = value; }
        }

        public bool IncludeMethodStyle
        {
            get { return mIncludeMethodStyle; }
            set { mIncludeMethodStyle = value; }
        }

        public bool IncludeMethodUse
        {
            get { return mIncludeMethodUse; }
            set { mIncludeMethodUse = value; }
        }

        public bool IncludeMethodFaults
        {
            get { return mIncludeMethodFaults; }
            set { mIncludeMethodFaults = value; }
        }

        public bool IncludeMethodComments
        {
            get { return mIncludeMethodComments; }
            set { mIncludeMethodComments = value; }
        }

        /// <summary>
        /// Starts false. When turned on, UpgradeSettings appends an Example section, omitted when
        /// missing, as the last section of the method layout.
        /// </summary>
        public bool IncludeMethodExample
        {
            get { return mIncludeMethodExample; }
            set { mIncludeMethodExample = value; }
        }

        public bool IncludeAttributeComments
        {
            get { return mIncludeAttributeComments; }
            set { mIncludeAttributeComments = value; }
        }

        public bool IncludeComplexTypeComments
        {
            get { return mIncludeComplexTypeComments; }
            set { mIncludeComplexTypeComments = value; }
        }

        public bool IncludeSimpleTypeComments
        {
            get { return mIncludeSimpleTypeComments; }
            set { mIncludeSimpleTypeComments = value; }
        }

        public bool IncludeEnumerationComments
        {
            get { return mIncludeEnumerationComments; }
            set { mIncludeEnumerationComments = value; }
        }

        public bool IncludeElementComments
        {
            get { return mIncludeElementComments; }
            set { mIncludeElementComments = value; }
        }

        /// <summary>
        /// Adds a Required column of width 20 to each attribute table built by UpgradeSettings and
        /// UpgradeSchemaSettings: method input and output, element and complex type.
        /// </summary>
        public bool IncludeAttributeRequired
        {
            get { return mIncludeAttributeRequired; }
            set { mIncludeAttributeRequired = value; }
        }

        public bool IncludeAttributeDefault
        {
            get { return mIncludeAttributeDefault; }
            set { mIncludeAttributeDefault = value; }
        }

        public bool IncludeElementRestrictions
        {
            get { return mIncludeElementRestrictions; }
            set { mIncludeElementRestrictions = value; }
        }

        public bool IncludeSimpleTypeRestrictions
        {
            get { return mIncludeSimpleTypeRestrictions; }
            set { mIncludeSimpleTypeRestrictions = value; }
        }

        /// <summary>
        /// Read in inverted form three times: as OmitContentModelCompositor in UpgradeSettings, and
        /// as OmitElementCompositors and OmitComplexTypeCompositors in UpgradeSchemaSettings.
        /// Turning it off therefore hides compositors in all three places at once.
        /// </summary>
        public bool IncludeContentModelCompositor
        {
            get { return mIncludeContentModelCompositor; }
            set { mIncludeContentModelCompositor = value; }
        }

        public bool IncludeAttributeEnumerations
        {
            get { return mIncludeAttributeEnumerations; }
            set { mIncludeAttributeEnumerations = value; }
        }

        public bool IncludeAttributeRestrictions
        {
            get { return mIncludeAttributeRestrictions; }
            set { mIncludeAttributeRestrictions = value; }
        }

        public bool IncludeSimpleTypeReferences
        {
            get { return mIncludeSimpleTypeReferences; }
            set { mIncludeSimpleTypeReferences = value; }
        }

        public bool IncludeComplexTypeReferences
        {
            get { return mIncludeComplexTypeReferences; }
            set { mIncludeComplexTypeReferences = value; }
        }

        public bool IncludeElementReferences
        {
            get { return mIncludeElementReferences; }
            set { mIncludeElementReferences = value; }
        }

        public bool IncludeAttributeReferences
        {
            get { return mIncludeAttributeReferences; }
            set { mIncludeAttributeReferences = value; }
        }

        public bool IncludePrefixOnObjects
        {
            get { return mIncludePrefixOnObjects; }
            set { mIncludePrefixOnObjects = value; }
        }

        public bool IncludeServiceRemarks
        {
            get { return mIncludeServiceRemarks; }
            set { mIncludeServiceRemarks = value; }
        }

        public bool IncludeMethodRemarks
        {
            get { return mIncludeMethodRemarks; }
            set { mIncludeMethodRemarks = value; }
        }

        public bool IncludeElementRemarks
        {
            get { return mIncludeElementRemarks; }
            set { mIncludeElementRemarks = value; }
        }

        public bool IncludeAttributeRemarks
        {
            get { return mIncludeAttributeRemarks; }
            set { mIncludeAttributeRemarks = value; }
        }

        public bool IncludeComplexTypeRemarks
        {
            get { return mIncludeComplexTypeRemarks; }
            set { mIncludeComplexTypeRemarks = value; }
        }

        public bool IncludeSimpleTypeRemarks
        {
            get { return mIncludeSimpleTypeRemarks; }
            set { mIncludeSimpleTypeRemarks = value; }
        }

        public bool IncludeServiceComments
        {
            get { return mIncludeServiceComments; }
            set { mIncludeServiceComments = value; }
        }

        /// <summary>
        /// Computed on each read and never stored. With exactly one source, the title uses that
        /// source's name. Otherwise it uses the project Name, so two sources in a project saved as
        /// Orders.wsp give "Orders Web Service Reference". A null Name, as when Path is null, gives
        /// a null title, and the empty setter discards any assigned value.
        /// </summary>
        [XmlIgnore]
        public override string Title
        {
            get
            {
                if (mSources.Count == 1)
                    return mSources[0].Name + " Web Service Reference";
                else if (this.Name != null)
                    return this.Name + " Web Service Reference";
                else return null;
            }
            set { }
        }

        /// <summary>
        /// Each read returns a new fragment holding the same fixed sentence. Assigned values are
        /// dropped by the empty setter, and XmlIgnore keeps the property out of the file.
        /// </summary>
        [XmlIgnore]
        public override DocBookFragment Description
        {
            get
            {
                return new DocBookFragment("This document contains Web Service descriptions for the following services.");
            }
            set { }
        }

        public bool IncludeElementType
        {
            get { return mIncludeElementType; }
            set { mIncludeElementType = value; }
        }

        public bool IncludeContentModelType
        {
            get { return mIncludeContentModelType; }
            set { mIncludeContentModelType = value; }
        }

        public bool IncludeContentModelOccurs
        {
            get { return mIncludeContentModelOccurs; }
            set { mIncludeContentModelOccurs = value; }
        }

        public bool IncludeContentModelComments
        {
            get { return mIncludeContentModelComments; }
            set { mIncludeContentModelComments = value; }
        }

        public bool IncludeComplexTypeBaseType
        {
            get { return mIncludeComplexTypeBaseType; }
            set { mIncludeComplexTypeBaseType = value; }
        }

        public bool IncludeSimpleTypeBaseType
        {
            get { return mIncludeSimpleTypeBaseType; }
            set { mIncludeSimpleTypeBaseType = value; }
        }

        public bool IncludeElementEnumerations
        {
            get { return mIncludeElementEnumerations; }
            set { mIncludeElementEnumerations = value; }
        }

        public bool IncludeSimpleTypeEnumerations
        {
            get { return mIncludeSimpleTypeEnumerations; }
            set { mIncludeSimpleTypeEnumerations = value; }
        }

        public bool IncludeAttributeType
        {
            get { return mIncludeAttributeType; }
            set { mIncludeAttributeType = value; }
        }

        /// <summary>
        /// Starts false. It only controls the Example section in schema element topics; method
        /// examples have their own switch.
        /// </summary>
        public bool IncludeElementExample
        {
            get { return mIncludeElementExample; }
            set { mIncludeElementExample = value; }
        }

        /// <summary>
        /// Starts false. When on, it adds a Nillable column of width 15 to every content-model
        /// table: method input and output in UpgradeSettings, and element and complex type in
        /// UpgradeSchemaSettings.
        /// </summary>
        public bool IncludeElementNillable
        {
            get { return mIncludeElementNillable; }
            set { mIncludeElementNillable = value; }
        }

        /// <summary>
        /// Read-only, hidden from property grids and not saved. It is the file name of Path without
        /// folder or extension, so Orders.wsp gives Orders, and it is null when Path is null. Title
        /// and ToString both depend on it.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public override string Name
        {
            get
            {
                if (this.Path == null)
                    return null;
                return System.IO.Path.GetFileNameWithoutExtension(this.Path);
            }
        }

        /// <summary>
        /// The attributes write WsdlSource entries under the element name WebServiceSource and
        /// allow RestSource items. Serialize and Open also pass overrides for the Sources member
        /// built from the registered source types.
        /// </summary>
        [XmlArrayItem(ElementName = "WebServiceSource", Type = typeof(WsdlSource))]
        [Browsable(false), XmlArrayItem(typeof(RestSource))]
        public override List<Source> Sources
        {
            get { return mSources; }
            set { mSources = value; }
        }

        /// <summary>
        /// Acts only on WsdlSource instances; a REST or other source passes through unchanged.
        /// </summary>
        public override void UpgradeSource(Source source)
        {
            WsdlSource wsdlSource = source as WsdlSource;
            if (wsdlSource != null)
            {
                // If this project doesn't have a common type source of its own, OR
                // this is the common type source, merge its dependencies and load
                // them all up.
                if (!this.HasCommonTypeSource || wsdlSource.IncludeCommonTypesOnly)
                {
                    // MergedSources is filled with the dependency list before Load runs with this
                    // project. When the project has a common type source, every other WSDL source
                    // skips both steps here.
                    source.MergedSources = source.GetDependencies();
                    source.Load(this);
                }
            }
        }

        /// <summary>
        /// A project with Name Orders gives "Project 'Orders'". Without a Path, Name is null and
        /// this returns null rather than a string.
        /// </summary>
        public override string ToString()
        {
            if (this.Name != null)
                return "Project '" + this.Name + "'";
            else return null;
        }

        /// <summary>
        /// Gathers option pages for the current Sources into a fresh list, which the content helper
        /// fills in place; the caller gets an array copy of that list.
        /// </summary>
        public override IOptionsControl[] GetOptionsControls()
        {
            List<IOptionsControl> controls = new List<IOptionsControl>();
            WebServiceReferenceContent.GetOptionsControls(this.Sources, controls);
            return controls.ToArray();
        }

        /// <summary>
        /// A null writer is rejected before any serializer is built. The serializer targets the
        /// runtime type and uses the same override set that Open passes, so source elements are
        /// named the same way on write and on read.
        /// </summary>
        public override void Serialize(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Must use an override so the enhanced WebService.xml deserializer template will work.
            XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(this.GetType(), GetSerializationOverrides());
            xs.Serialize(writer, this);
        }

        /// <summary>
        /// Builds a new override set on each call. The Sources member of Project becomes an XML
        /// array named Sources with one array-item mapping per registered source type, so each
        /// source object is written and read under its type's Tag. A source class that
        /// WebServiceSourceFactory.GetSourceTypes does not return gets no mapping here.
        /// </summary>
        private static XmlAttributeOverrides GetSerializationOverrides()
        {
            Dictionary<string, SourceType> types = WebServiceSourceFactory.GetSourceTypes();
            XmlAttributeOverrides overrides = new System.Xml.Serialization.XmlAttributeOverrides();
            XmlAttributes attributes = new System.Xml.Serialization.XmlAttributes();
            attributes.XmlArray = new System.Xml.Serialization.XmlArrayAttribute("Sources");
            foreach (SourceType type in types.Values)
            {
                XmlArrayItemAttribute arrayItem = new System.Xml.Serialization.XmlArrayItemAttribute(type.Tag, type.ProviderType);
                attributes.XmlArrayItems.Add(arrayItem);
            }
            overrides.Add(typeof(Project), "Sources", attributes);
            return overrides;
        }

        /// <summary>
        /// Hides Project.Open so callers get a typed result. The base loader is asked for a
        /// WebServiceProject with the same overrides Serialize uses, and a null result or one of
        /// another type comes back as null. A loaded project is flagged as not upgraded, so the
        /// next Upgrade call does its work.
        /// </summary>
        public new static WebServiceProject Open(string path)
        {
            // Must use an override so the enhanced WebService.xml deserializer template will work.
            WebServiceProject wsp = Project.Open(path, typeof(WebServiceProject), GetSerializationOverrides()) as WebServiceProject;
            if (wsp != null)
                wsp.mUpgraded = false;
            return wsp;
        }

        /// <summary>
        /// Runs once per load. Version 7.0 files get prefix stripping on filter and annotation
        /// names; any other version gets schema-name binding, a DocBook namespace rewrite, renamed
        /// item types, an optional REST merge and method annotation remapping. Both paths end with
        /// FinishUpgrade on each web service source, and the steps run in the order written.
        /// </summary>
        public override void Upgrade()
        {
            if (mUpgraded)
                return;

            // Exactly 7.0 selects the prefix-stripping branch; every other version value, lower or
            // higher, takes the else branch.
            if (this.Version == 7.0)
            {
                // Old projects don't support <namespace:XXXX> format shortcuts on [type XXXX] titles, or filter
                // or annotation items.  Take them off here. The B9 upgrade binds full title names, which don't support
                // or need them.
                //
                // [type b7:BooksApi] -> [type BooksApi]
                foreach (WebServiceSource wss in this.Sources)
                {
                    foreach (Filter filter in wss.Filters)
                    {
                        // Only the first colon in the pattern is examined, and patterns without a
                        // colon are left as they are.
                        int colon = filter.Pattern.IndexOf(':');
                        if (colon != -1)
                        {
                            // Worked example: in "[type b7:BooksApi]" the colon is at index 8 and
                            // the last space before it is at 5, so the prefix is Substring(6, 3) =
                            // "b7:" and the pattern becomes "[type BooksApi]". With no space
                            // before the colon, LastIndexOf gives -1 and the prefix runs from
                            // index 0 through the colon. The same prefix is removed after [type,
                            // [element and [group.
                            string prefix = filter.Pattern.Substring(filter.Pattern.LastIndexOf(' ', colon) + 1, colon - filter.Pattern.LastIndexOf(' ', colon));
                            filter.Pattern = filter.Pattern.Replace("[type " + prefix, "[type ");
                            filter.Pattern = filter.Pattern.Replace("[element " + prefix, "[element ");
                            filter.Pattern = filter.Pattern.Replace("[group " + prefix, "[group ");
                        }
                    }

                    // Annotation names get the same prefix stripping. ItemName and ParentName are
                    // each checked for their own first colon, so their prefixes can differ.
                    foreach (Annotation annotation in wss.Annotations)
                    {
                        int colon = annotation.ItemName.IndexOf(':');
                        if (colon != -1)
                        {
                            string prefix = annotation.ItemName.Substring(annotation.ItemName.LastIndexOf(' ', colon) + 1, colon - annotation.ItemName.LastIndexOf(' ', colon));
                            annotation.ItemName = annotation.ItemName.Replace("[type " + prefix, "[type ");
                            annotation.ItemName = annotation.ItemName.Replace("[element " + prefix, "[element ");
                            annotation.ItemName = annotation.ItemName.Replace("[group " + prefix, "[group ");
                        }

                        // ParentName can be null, so it is tested before IndexOf is called on it.
                        if (annotation.ParentName != null)
                        {
                            colon = annotation.ParentName.IndexOf(':');
                            if (colon != -1)
                            {
                                string prefix = annotation.ParentName.Substring(annotation.ParentName.LastIndexOf(' ', colon) + 1, colon - annotation.ParentName.LastIndexOf(' ', colon));
                                annotation.ParentName = annotation.ParentName.Replace("[type " + prefix, "[type ");
                                annotation.ParentName = annotation.ParentName.Replace("[element " + prefix, "[element ");
                                annotation.ParentName = annotation.ParentName.Replace("[group " + prefix, "[group ");
                            }
                        }
                    }
                }
            }
            else
            {
                // Sources that are not WebServiceSource instances are skipped by every loop in
                // this branch.
                foreach (Source source in this.Sources)
                {
                    WebServiceSource wss = source as WebServiceSource;
                    if (wss == null)
                        continue;

                    // Singular group labels become plural, so "Element Group" becomes "Element
                    // Groups" and "Attribute Group" becomes "Attribute Groups"; other parent types
                    // keep their text.
                    foreach (SchemaAttribute attribute in wss.Attributes)
                    {
                        switch (attribute.ParentType)
                        {
                            case "Element Group":
                                attribute.ParentType = "Element Groups";
                                break;
                            case "Attribute Group":
                                attribute.ParentType = "Attribute Groups";
                                break;
                        }
                    }

                    // Elements only take the element-group rename; an element with parent type
                    // "Attribute Group" keeps that text.
                    foreach (SchemaElement element in wss.Elements)
                    {
                        switch (element.ParentType)
                        {
                            case "Element Group":
                                element.ParentType = "Element Groups";
                                break;
                        }
                    }

                    // Built once per source and shared by the filter and annotation loops below.
                    // Each map goes from a local-name key to the item whose full Name replaces it.
                    // Keys that occur more than once are left out, so an ambiguous reference keeps
                    // its old text.
                    Dictionary<string, SchemaElement> elementMap = GetElementMap(wss.Elements);
                    Dictionary<string, SchemaAttribute> attributeMap = GetAttributeMap(wss.Attributes);
                    Dictionary<string, SchemaComplexType> complexMap = GetComplexMap(wss.ComplexTypes);
                    Dictionary<string, SchemaSimpleType> simpleMap = GetSimpleMap(wss.SimpleTypes);

                    // A filter is rewritten only when its pattern equals a map key exactly; a
                    // pattern that matches no key keeps its text. Item types other than these four
                    // are not changed.
                    foreach (Filter filter in wss.Filters)
                    {
                        switch (filter.ItemType)
                        {
                            case "Elements":
                                if (elementMap.ContainsKey(filter.Pattern))
                                    filter.Pattern = elementMap[filter.Pattern].Name;
                                break;
                            case "Attributes":
                                if (attributeMap.ContainsKey(filter.Pattern))
                                    filter.Pattern = attributeMap[filter.Pattern].Name;
                                break;
                            case "Complex Types":
                                if (complexMap.ContainsKey(filter.Pattern))
                                    filter.Pattern = complexMap[filter.Pattern].Name;
                                break;
                            case "Simple Types":
                                if (simpleMap.ContainsKey(filter.Pattern))
                                    filter.Pattern = simpleMap[filter.Pattern].Name;
                                break;
                        }
                    }

                    // ItemName is looked up by ItemType, then ParentName by ParentType, so an item
                    // and its parent can be resolved through different maps, such as an attribute
                    // inside a complex type.
                    foreach (Annotation annotation in wss.Annotations)
                    {
                        switch (annotation.ItemType)
                        {
                            case "Elements":
                                if (elementMap.ContainsKey(annotation.ItemName))
                                    annotation.ItemName = elementMap[annotation.ItemName].Name;
                                break;
                            case "Attributes":
                                if (attributeMap.ContainsKey(annotation.ItemName))
                                    annotation.ItemName = attributeMap[annotation.ItemName].Name;
                                break;
                            case "Complex Types":
                                if (complexMap.ContainsKey(annotation.ItemName))
                                    annotation.ItemName = complexMap[annotation.ItemName].Name;
                                break;
                            case "Simple Types":
                                if (simpleMap.ContainsKey(annotation.ItemName))
                                    annotation.ItemName = simpleMap[annotation.ItemName].Name;
                                break;
                        }

                        if (annotation.ParentName != null)
                        {
                            switch (annotation.ParentType)
                            {
                                case "Elements":
                                    if (elementMap.ContainsKey(annotation.ParentName))
                                        annotation.ParentName = elementMap[annotation.ParentName].Name;
                                    break;
                                case "Attributes":
                                    if (attributeMap.ContainsKey(annotation.ParentName))
                                        annotation.ParentName = attributeMap[annotation.ParentName].Name;
                                    break;
                                case "Complex Types":
                                    if (complexMap.ContainsKey(annotation.ParentName))
                                        annotation.ParentName = complexMap[annotation.ParentName].Name;
                                    break;
                                case "Simple Types":
                                    if (simpleMap.ContainsKey(annotation.ParentName))
                                        annotation.ParentName = simpleMap[annotation.ParentName].Name;
                                    break;
                            }
                        }
                    }

                    // A second pass over the same annotations, after names are bound: each
                    // attribute in the DocBook namespace is replaced by one with the same local
                    // name and value but no namespace.
                    foreach (Annotation annotation in wss.Annotations)
                    {
                        if (annotation.Xml != null)
                        {
                            foreach (XmlNode node in annotation.Xml.Nodes)
                            {
                                // Because the query starts with //, it selects attributes across
                                // the whole owning document of node, not only below node.
                                XmlNodeList attrs = node.SelectNodes("//@*");
                                foreach (XmlNode attr in attrs)
                                {
                                    if (attr.NamespaceURI == "http://docbook.org/ns/docbook")
                                    {
                                        // CreateAttribute with only a local name gives an
                                        // attribute with no namespace. For example, a
                                        // DocBook-namespaced attribute xyz becomes a plain xyz
                                        // with the same value. The parent is found with the ..
                                        // step, and the old attribute is removed before the new
                                        // one is appended.
                                        XmlAttribute newAttribute = node.OwnerDocument.CreateAttribute(attr.LocalName);
                                        newAttribute.Value = attr.Value;
                                        XmlNode owner = attr.SelectSingleNode("..");
                                        owner.Attributes.Remove(attr as XmlAttribute);
                                        owner.Attributes.Append(newAttribute);
                                    }
                                }
                            }
                        }
                    }
                }

                // Project-level annotations get the same DocBook namespace rewrite as the source
                // annotations above.
                foreach (Annotation annotation in this.Annotations)
                {
                    if (annotation.Xml != null)
                    {
                        foreach (XmlNode node in annotation.Xml.Nodes)
                        {
                            XmlNodeList attrs = node.SelectNodes("//@*");
                            foreach (XmlNode attr in attrs)
                            {
                                if (attr.NamespaceURI == "http://docbook.org/ns/docbook")
                                {
                                    XmlAttribute newAttribute = node.OwnerDocument.CreateAttribute(attr.LocalName);
                                    newAttribute.Value = attr.Value;
                                    XmlNode owner = attr.SelectSingleNode("..");
                                    owner.Attributes.Remove(attr as XmlAttribute);
                                    owner.Attributes.Append(newAttribute);
                                }
                            }
                        }
                    }
                }

                // Filter item types for method arguments take their newer names: "Method Input
                // Arguments" becomes "Method Parameters" and "Method Output Arguments" becomes
                // "Method Return Values". Other item types are left alone.
                foreach (Source source in this.Sources)
                {
                    WebServiceSource wss = source as WebServiceSource;
                    if (wss != null)
                    {
                        foreach (Filter filter in wss.Filters)
                        {
                            switch (filter.ItemType)
                            {
                                case "Method Input Arguments":
                                    filter.ItemType = "Method Parameters";
                                    break;
                                case "Method Output Arguments":
                                    filter.ItemType = "Method Return Values";
                                    break;
                            }
                        }
                    }
                }

                // Annotation parent types get the same singular-to-plural group rename that was
                // applied earlier to schema attributes and elements.
                foreach (Source source in this.Sources)
                {
                    WebServiceSource wss = source as WebServiceSource;
                    if (wss != null)
                    {
                        foreach (Annotation annotation in wss.Annotations)
                        {
                            switch (annotation.ParentType)
                            {
                                case "Element Group":
                                    annotation.ParentType = "Element Groups";
                                    break;
                                case "Attribute Group":
                                    annotation.ParentType = "Attribute Groups";
                                    break;
                            }
                        }
                    }
                }

                if (this.GroupTopicsAcrossSources)
                {
                    // Find first Rest between the combined methods, and eliminiate the rest.
                    RestSource source = null;
                    // source ends up as the first RestSource in list order; each later RestSource
                    // is folded into it and removed afterwards.
                    foreach (Source item in this.Sources)
                    {
                        RestSource rest = item as RestSource;
                        if (rest != null)
                        {
                            if (source == null)
                                source = rest;
                            else
                            {
                                // Methods of later REST sources are appended in list order, after
                                // the methods the kept source already has. Filters are copied with
                                // the same exclusion of the Sources item type that the annotations
                                // get.
                                foreach (WebServiceMethod method in rest.Methods)
                                    source.Methods.Add(method);
                                foreach (Annotation annotation in rest.Annotations)
                                    // Weed out any service annotations. Since we have merged all the methods from all the sources into a single
                                    // service source, the variants are meaningless and cause the engine to disaply both the merged topic and
                                    // the individual topics.
                                    if (annotation.ItemType != "Sources")
                                        source.Annotations.Add(annotation);
                                foreach (Filter filter in rest.Filters)
                                    if (filter.ItemType != "Sources")
                                        source.Filters.Add(filter);
                            }
                        }
                    }
                    if (source != null)
                    {
                        // Walks backward so RemoveAt does not shift indices that are still to be
                        // visited. The kept source stays at its index, and non-REST sources are
                        // never removed.
                        for (int i = this.Sources.Count - 1; i >= 0; i--)
                        {
                            RestSource rest = this.Sources[i] as RestSource;
                            if (rest != null && rest != source)
                                this.Sources.RemoveAt(i);
                        }
                    }
                }

                // Only web service sources whose Status is "Connected" are remapped; the
                // annotations of other sources keep their current item types.
                foreach (Source source in this.Sources)
                {
                    WebServiceSource wss = source as WebServiceSource;
                    if (wss != null && wss.Status == "Connected")
                    {
                        // Stored annotations are indexed by Key. Each new Annotation below is
                        // built in the older "Method Arguments" or argument shape only to compute
                        // the key to look up; on a match, the stored annotation from the
                        // dictionary gets its new item type and name.
                        Dictionary<string, Annotation> annotations = Annotation.ListToDictionary(wss.Annotations);
                        foreach (WebServiceMethod method in wss.Methods)
                        {
                            // With an input document, an annotation keyed to the document's
                            // element becomes a "Method Input Arguments" item named after the
                            // document. Without one, each parameter is checked on its own.
                            if (method.InputDocument != null)
                            {
                                if (method.InputDocument.Element != null)
                                {
                                    Annotation a = new Annotation("Method Arguments", method.InputDocument.Element, "Methods", method.Name, "Description");
                                    if (annotations.ContainsKey(a.Key))
                                    {
                                        a = annotations[a.Key];
                                        a.ItemType = "Method Input Arguments";
                                        a.ItemName = method.InputDocument.Name;
                                    }
                                }
                            }
                            else
                            {
                                // Each parameter is checked under two older keys: one built from
                                // the parameter's element, renamed to "Method Parameters" under
                                // the parameter name, and one built from "Method Input Arguments"
                                // and the parameter name, where only the item type changes.
                                foreach (WebServiceArgument parameter in method.Parameters)
                                {
                                    if (parameter.Element != null)
                                    {
                                        Annotation a = new Annotation("Method Arguments", parameter.Element, "Methods", method.Name, "Description");
                                        if (annotations.ContainsKey(a.Key))
                                        {
                                            a = annotations[a.Key];
                                            a.ItemType = "Method Parameters";
                                            a.ItemName = parameter.Name;
                                        }
                                    }
                                    Annotation b = new Annotation("Method Input Arguments", parameter.Name, "Methods", method.Name, "Description");
                                    if (annotations.ContainsKey(b.Key))
                                    {
                                        b = annotations[b.Key];
                                        b.ItemType = "Method Parameters";
                                    }
                                }
                            }
                            // Return values follow the same pattern. An output document's element
                            // maps to "Method Output Arguments", named after the return value and
                            // not after the document. Otherwise the return value's element maps to
                            // "Method Return Values".
                            if (method.ReturnValue != null)
                            {
                                if (method.OutputDocument != null)
                                {
                                    if (method.OutputDocument.Element != null)
                                    {
                                        Annotation a = new Annotation("Method Arguments", method.OutputDocument.Element, "Methods", method.Name, "Description");
                                        if (annotations.ContainsKey(a.Key))
                                        {
                                            a = annotations[a.Key];
                                            a.ItemType = "Method Output Arguments";
                                            a.ItemName = method.ReturnValue.Name;
                                        }
                                    }
                                }
                                else
                                {
                                    if (method.ReturnValue.Element != null)
                                    {
                                        Annotation a = new Annotation("Method Arguments", method.ReturnValue.Element, "Methods", method.Name, "Description");
                                        if (annotations.ContainsKey(a.Key))
                                        {
                                            a = annotations[a.Key];
                                            a.ItemType = "Method Return Values";
                                            a.ItemName = method.ReturnValue.Name;
                                        }
                                    }
                                    // An annotation still stored as "Method Output Arguments"
                                    // under the return value's name keeps its name and is retyped
                                    // as "Method Return Values".
                                    Annotation b = new Annotation("Method Output Arguments", method.ReturnValue.Name, "Methods", method.Name, "Description");
                                    if (annotations.ContainsKey(b.Key))
                                    {
                                        b = annotations[b.Key];
                                        b.ItemType = "Method Return Values";
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Common Upgrade
            foreach (Source source in this.Sources)
            {
                // Runs after either branch, so every WebServiceSource gets FinishUpgrade with this
                // project whatever the file version was.
                WebServiceSource wss = source as WebServiceSource;
                if (wss != null)
                    wss.FinishUpgrade(this);
            }

            // Set only after every step has finished, so an exception partway through leaves the
            // flag false and a later call starts the whole upgrade again.
            mUpgraded = true;
        }

        /// <summary>
        /// Index of the first WsdlSource flagged IncludeCommonTypesOnly, using the same test as
        /// HasCommonTypeSource, or -1 when there is none.
        /// </summary>
        private int GetIndexOfCommonTypeSource()
        {
            for (int i = 0; i < this.Sources.Count; i++)
            {
                WsdlSource wsdlSource = Sources[i] as WsdlSource;
                if (wsdlSource != null && wsdlSource.IncludeCommonTypesOnly)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Builds a lookup from element key to element, keeping only keys that occur once in the
        /// list.
        /// </summary>
        private static Dictionary<string, SchemaElement> GetElementMap(List<SchemaElement> items)
        {
            Dictionary<string, string> dupes = new Dictionary<string, string>();
            Dictionary<string, SchemaElement> map = new Dictionary<string, SchemaElement>();
            foreach (SchemaElement item in items)
            {
                string key;
                // Global elements are keyed by LocalName alone. Local ones also carry Parent and
                // Path joined with no separator inside brackets, so LocalName "id", Parent "P" and
                // Path "Q" give "id [PQ]".
                if (item.IsLocal)
                    key = item.LocalName + " [" + item.Parent + item.Path + "]";
                else
                    key = item.LocalName;

                // A key seen twice is removed and recorded in dupes, so a third copy is not added
                // back. For items a, b and c all keyed x, a is added, b removes x and records it,
                // c is skipped, and the map ends with no x.
                if (map.ContainsKey(key))
                {
                    map.Remove(key);
                    dupes.Add(key, null);
                }
                else if (!dupes.ContainsKey(key))
                    map.Add(key, item);
            }

            return map;
        }

        /// <summary>
        /// Uses the same key rule and duplicate handling as GetElementMap, so a local attribute and
        /// a global attribute with the same LocalName get different keys and do not cancel each
        /// other.
        /// </summary>
        private static Dictionary<string, SchemaAttribute> GetAttributeMap(List<SchemaAttribute> items)
        {
            Dictionary<string, string> dupes = new Dictionary<string, string>();
            Dictionary<string, SchemaAttribute> map = new Dictionary<string, SchemaAttribute>();
            foreach (SchemaAttribute item in items)
            {
                string key;
                if (item.IsLocal)
                    key = item.LocalName + " [" + item.Parent + item.Path + "]";
                else
                    key = item.LocalName;

                if (map.ContainsKey(key))
                {
                    map.Remove(key);
                    dupes.Add(key, null);
                }
                else if (!dupes.ContainsKey(key))
                    map.Add(key, item);
            }

            return map;
        }

        /// <summary>
        /// Complex types have no local form here, so the key is LocalName alone, and any two
        /// complex types that share a LocalName both drop out of the map.
        /// </summary>
        private static Dictionary<string, SchemaComplexType> GetComplexMap(List<SchemaComplexType> items)
        {
            Dictionary<string, string> dupes = new Dictionary<string, string>();
            Dictionary<string, SchemaComplexType> map = new Dictionary<string, SchemaComplexType>();
            foreach (SchemaComplexType item in items)
            {
                string key = item.LocalName;
                if (map.ContainsKey(key))
                {
                    map.Remove(key);
                    dupes.Add(key, null);
                }
                else if (!dupes.ContainsKey(key))
                {
                    map.Add(key, item);
                }
            }

            return map;
        }

        /// <summary>
        /// Same rule as GetComplexMap, for simple types: LocalName is the key, and any name that
        /// appears twice is left out, so a filter or annotation naming it is not rewritten.
        /// </summary>
        private static Dictionary<string, SchemaSimpleType> GetSimpleMap(List<SchemaSimpleType> items)
        {
            Dictionary<string, string> dupes = new Dictionary<string, string>();
            Dictionary<string, SchemaSimpleType> map = new Dictionary<string, SchemaSimpleType>();
            foreach (SchemaSimpleType item in items)
            {
                string key = item.LocalName;
                if (map.ContainsKey(key))
                {
                    map.Remove(key);
                    dupes.Add(key, null);
                }
                else if (!dupes.ContainsKey(key))
                {
                    map.Add(key, item);
                }
            }

            return map;
        }

        /// <summary>
        /// This project type does not build output itself; every call throws NotSupportedException
        /// whatever the arguments.
        /// </summary>
        public override bool Build(IProductLicense license, string outputName, bool view)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so the clone shares the Sources list and
        /// Prefixes dictionary with the original; a source added to one appears in both.
        /// </summary>
        public override IDescribable Clone()
        {
            return this.MemberwiseClone() as IDescribable;
        }

        /// <summary>
        /// Delegates to WebServiceSource with the given custom file name; no project state is used.
        /// </summary>
        public override SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            return WebServiceSource.GetLanguageText(customFile);
        }

        /// <summary>
        /// Turns the switches into a WebServiceReferenceSettings made of three ordered lists:
        /// service layout, method summary layout and method layout. The order of the Add calls is
        /// the order in which sections are placed, and the column widths go to AddSetting as given.
        /// </summary>
        public WebServiceReferenceSettings UpgradeSettings()
        {
            WebServiceReferenceSettings settings = new WebServiceReferenceSettings();

            WebServiceLayoutSetting setting;

            if (this.IncludeServiceComments)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Description);
                setting.OmitMissing = true;
                settings.WebServiceLayoutSettings.Add(setting);
            }
            if (this.IncludeServiceRemarks)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Remarks);
                setting.OmitMissing = true;
                settings.WebServiceLayoutSettings.Add(setting);
            }

            // A See Also section is always added to the service layout, after the optional
            // description and remarks.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.SeeAlso);
            settings.WebServiceLayoutSettings.Add(setting);

            // Compositor visibility is stored once for the whole reference as the inverse of the
            // include switch.
            settings.OmitContentModelCompositor = !this.IncludeContentModelCompositor;

            // An OmitMissing setting will cause the topic intro paragraph to get omitted.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Description);
            setting.OmitMissing = true;
            settings.MethodSummaryLayoutSettings.Add(setting);
            // The method list table has a Name column of width 35 and, with method comments on, a
            // Description column of width 65. AdjustColumnWidths receives the column list in both
            // the one-column and the two-column case.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Methods);
            setting.AddSetting(WebServiceLayoutPropertyType.Name, 35);
            if (this.IncludeMethodComments)
                setting.AddSetting(WebServiceLayoutPropertyType.Description, 65);
            LayoutControl.AdjustColumnWidths(setting.Settings);
            settings.MethodSummaryLayoutSettings.Add(setting);

            // OmitMissing is the inverse of MarkMissingDescriptions, so marking missing
            // descriptions keeps the method description section even when it is empty.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Description);
            setting.OmitMissing = !this.MarkMissingDescriptions;
            settings.MethodLayoutSettings.Add(setting);

            if (this.IncludeMethodAction)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Action);
                settings.MethodLayoutSettings.Add(setting);
            }

            if (this.IncludeMethodStyle)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Style);
                settings.MethodLayoutSettings.Add(setting);
            }

            // The input document section is omitted when missing. Inside it come an optional use
            // line, a description, a content model table and an attributes table. With every
            // switch on, the content model widths are 25, 25, 15, 15 and 50, which sum to 130, and
            // AdjustColumnWidths receives that list.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.InputDocument);
            setting.OmitMissing = true;
            if (this.IncludeMethodUse)
                setting.AddSetting(WebServiceLayoutPropertyType.InputUse);
            setting.AddSetting(WebServiceLayoutPropertyType.Description);
            WebServiceLayoutSetting sec = setting.AddSetting(WebServiceLayoutPropertyType.ContentModel);
            sec.AddSetting(WebServiceLayoutPropertyType.Name, 25);
            if (this.IncludeContentModelType)
                sec.AddSetting(WebServiceLayoutPropertyType.Type, 25);
            if (this.IncludeContentModelOccurs)
                sec.AddSetting(WebServiceLayoutPropertyType.Occurrences, 15);
            if (this.IncludeElementNillable)
                sec.AddSetting(WebServiceLayoutPropertyType.Nillable, 15);
            if (this.mIncludeContentModelComments)
                sec.AddSetting(WebServiceLayoutPropertyType.Description, 50);
            LayoutControl.AdjustColumnWidths(sec.Settings);
            setting.AddSetting(WebServiceLayoutPropertyType.AttributesDescription);
            // The attributes table starts with Name 25, then adds Type 25, Required 20, Default 25
            // and Description 50 as their switches allow; the widths are adjusted before the
            // section is added.
            sec = setting.AddSetting(WebServiceLayoutPropertyType.Attributes);
            sec.AddSetting(WebServiceLayoutPropertyType.Name, 25);
            if (this.IncludeAttributeType)
                sec.AddSetting(WebServiceLayoutPropertyType.Type, 25);
            if (this.IncludeAttributeRequired)
                sec.AddSetting(WebServiceLayoutPropertyType.Required, 20);
            if (this.IncludeAttributeDefault)
                sec.AddSetting(WebServiceLayoutPropertyType.DefaultValue, 25);
            if (this.IncludeAttributeComments)
                sec.AddSetting(WebServiceLayoutPropertyType.Description, 50);
            LayoutControl.AdjustColumnWidths(sec.Settings);
            settings.MethodLayoutSettings.Add(setting);

            // The output document section mirrors the input one column for column, with OutputUse
            // in place of InputUse, and is likewise omitted when missing.
            setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.OutputDocument);
            setting.OmitMissing = true;
            if (this.IncludeMethodUse)
                setting.AddSetting(WebServiceLayoutPropertyType.OutputUse);
            setting.AddSetting(WebServiceLayoutPropertyType.Description);
            sec = setting.AddSetting(WebServiceLayoutPropertyType.ContentModel);
            sec.AddSetting(WebServiceLayoutPropertyType.Name, 25);
            if (this.IncludeContentModelType)
                sec.AddSetting(WebServiceLayoutPropertyType.Type, 25);
            if (this.IncludeContentModelOccurs)
                sec.AddSetting(WebServiceLayoutPropertyType.Occurrences, 15);
            if (this.IncludeElementNillable)
                sec.AddSetting(WebServiceLayoutPropertyType.Nillable, 15);
            if (this.mIncludeContentModelComments)
                sec.AddSetting(WebServiceLayoutPropertyType.Description, 50);
            LayoutControl.AdjustColumnWidths(sec.Settings);
            setting.AddSetting(WebServiceLayoutPropertyType.AttributesDescription);
            sec = setting.AddSetting(WebServiceLayoutPropertyType.Attributes);
            sec.AddSetting(WebServiceLayoutPropertyType.Name, 25);
            if (this.IncludeAttributeType)
                sec.AddSetting(WebServiceLayoutPropertyType.Type, 25);
            if (this.IncludeAttributeRequired)
                sec.AddSetting(WebServiceLayoutPropertyType.Required, 20);
            if (this.IncludeAttributeDefault)
                sec.AddSetting(WebServiceLayoutPropertyType.DefaultValue, 25);
            if (this.IncludeAttributeComments)
                sec.AddSetting(WebServiceLayoutPropertyType.Description, 50);
            LayoutControl.AdjustColumnWidths(sec.Settings);
            settings.MethodLayoutSettings.Add(setting);

            // Fault, remark and example sections come last, only when their switches are on, and
            // each is omitted when missing. The fault table has fixed Name, Content and
            // Description columns of widths 30, 30 and 40.
            if (this.IncludeMethodFaults)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Faults);
                setting.OmitMissing = true;
                setting.AddSetting(WebServiceLayoutPropertyType.Name, 30);
                setting.AddSetting(WebServiceLayoutPropertyType.Content, 30);
                setting.AddSetting(WebServiceLayoutPropertyType.Description, 40);
                settings.MethodLayoutSettings.Add(setting);
            }
            if (this.IncludeMethodRemarks)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Remarks);
                setting.OmitMissing = true;
                settings.MethodLayoutSettings.Add(setting);
            }
            if (this.IncludeMethodExample)
            {
                setting = new WebServiceLayoutSetting(WebServiceLayoutPropertyType.Example);
                setting.OmitMissing = true;
                settings.MethodLayoutSettings.Add(setting);
            }

            return settings;
        }

        /// <summary>
        /// Builds schema layout lists for four topic kinds in turn: elements, attributes, complex
        /// types and simple types. Each kind gets a summary list, which is a description omitted
        /// when missing plus a name table, and a topic list whose sections follow the Include
        /// switches.
        /// </summary>
        public SchemaReferenceSettings UpgradeSchemaSettings()
        {
            SchemaReferenceSettings settings = new SchemaReferenceSettings();

            // Element summary: the description section first, then a table with Name 35 and, with
            // element comments on, Description 65.
            SchemaLayoutSetting set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            set.OmitMissing = true;
            settings.ElementSummaryLayoutSettings.Add(set);
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Elements);
            set.AddSetting(SchemaLayoutPropertyType.Name, 35);
            if (this.IncludeElementComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 65);
            LayoutControl.AdjustColumnWidths(set.Settings);
            settings.ElementSummaryLayoutSettings.Add(set);

            // Element compositors are hidden whenever content model compositors are switched off,
            // the same switch used for method layouts.
            settings.OmitElementCompositors = !this.IncludeContentModelCompositor;

            // Omit Missing can get set to false by scripting to mark missing descriptions. This will cause the
            // missing topics to show up in the traversal save.
            if (this.IncludeElementComments)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
                set.OmitMissing = !this.MarkMissingDescriptions;
                settings.ElementLayoutSettings.Add(set);
            }

            // The element type section is added only with its switch on and is omitted for
            // elements that have no type to show.
            if (this.IncludeElementType)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
                set.OmitMissing = true;
                settings.ElementLayoutSettings.Add(set);
            }
            // The attribute table is always part of element topics, omitted only when an element
            // has no attributes. It starts with AttributeName 25, and its other columns depend on
            // the same switches as the method attribute tables.
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
            set.OmitMissing = true;
            set.AddSetting(SchemaLayoutPropertyType.AttributeName, 25);
            if (this.IncludeAttributeType)
                set.AddSetting(SchemaLayoutPropertyType.Type, 25);
            if (this.IncludeAttributeRequired)
                set.AddSetting(SchemaLayoutPropertyType.Required, 20);
            if (this.IncludeAttributeDefault)
                set.AddSetting(SchemaLayoutPropertyType.DefaultValue, 25);
            if (this.IncludeAttributeComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 50);
            LayoutControl.AdjustColumnWidths(set.Settings);
            settings.ElementLayoutSettings.Add(set);

            // The content model table starts with ParticleName rather than Name. Its widths of 25,
            // 25, 15, 15 and 50 mirror the method layout, and the table is added without a call to
            // AdjustColumnWidths.
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.ContentModel);
            set.OmitMissing = true;
            set.AddSetting(SchemaLayoutPropertyType.ParticleName, 25);
            if (this.IncludeContentModelType)
                set.AddSetting(SchemaLayoutPropertyType.Type, 25);
            if (this.IncludeContentModelOccurs)
                set.AddSetting(SchemaLayoutPropertyType.Occurrences, 15);
            if (this.IncludeElementNillable)
                set.AddSetting(SchemaLayoutPropertyType.Nillable, 15);
            if (this.IncludeContentModelComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 50);
            settings.ElementLayoutSettings.Add(set);

            if (this.IncludeElementRestrictions)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
                set.OmitMissing = true;
                settings.ElementLayoutSettings.Add(set);
            }

            if (this.IncludeElementEnumerations)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 35);
                if (this.IncludeEnumerationComments)
                    set.AddSetting(SchemaLayoutPropertyType.Description, 65);
                LayoutControl.AdjustColumnWidths(set.Settings);
                settings.ElementLayoutSettings.Add(set);
            }

            // A references table has a single Name column at width 100 and is omitted when there
            // is nothing to list.
            if (this.IncludeElementReferences)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.References);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 100);
                settings.ElementLayoutSettings.Add(set);
            }

            if (this.IncludeElementRemarks)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
                set.OmitMissing = true;
                settings.ElementLayoutSettings.Add(set);
            }

            if (this.IncludeElementExample)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Example);
                set.OmitMissing = true;
                settings.ElementLayoutSettings.Add(set);
            }


            // Attribute summary: a description omitted when missing, then Name 35 and, with
            // attribute comments on, Description 65.
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            set.OmitMissing = true;
            settings.AttributeSummaryLayoutSettings.Add(set);
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
            set.AddSetting(SchemaLayoutPropertyType.Name, 35);
            if (this.IncludeAttributeComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 65);
            LayoutControl.AdjustColumnWidths(set.Settings);
            settings.AttributeSummaryLayoutSettings.Add(set);

            // IncludeAttributeComments controls both the summary Description column and the topic
            // description, so turning it off removes both. When the section exists,
            // MarkMissingDescriptions decides whether an empty description is kept.
            if (this.IncludeAttributeComments)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
                set.OmitMissing = !this.MarkMissingDescriptions;
                settings.AttributeLayoutSettings.Add(set);
            }

            if (this.IncludeAttributeType)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
                set.OmitMissing = true;
                settings.AttributeLayoutSettings.Add(set);
            }

            if (this.IncludeAttributeRestrictions)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
                set.OmitMissing = true;
                settings.AttributeLayoutSettings.Add(set);
            }

            if (this.IncludeAttributeEnumerations)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 35);
                if (this.IncludeEnumerationComments)
                    set.AddSetting(SchemaLayoutPropertyType.Description, 65);
                LayoutControl.AdjustColumnWidths(set.Settings);
                settings.AttributeLayoutSettings.Add(set);
            }

            if (this.IncludeAttributeReferences)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.References);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 100);
                settings.AttributeLayoutSettings.Add(set);
            }

            if (this.IncludeAttributeRemarks)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
                set.OmitMissing = true;
                settings.AttributeLayoutSettings.Add(set);
            }

            // Complex type summary uses the same two-part shape, with the ComplexTypes table and
            // the complex type comment switch.
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            set.OmitMissing = true;
            settings.ComplexTypeSummaryLayoutSettings.Add(set);
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.ComplexTypes);
            set.AddSetting(SchemaLayoutPropertyType.Name, 35);
            if (this.IncludeComplexTypeComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 65);
            LayoutControl.AdjustColumnWidths(set.Settings);
            settings.ComplexTypeSummaryLayoutSettings.Add(set);

            settings.OmitComplexTypeCompositors = !this.IncludeContentModelCompositor;

            // Omit Missing can get set to false by scripting to mark missing descriptions. This will cause the
            // missing topics to show up in the traversal save.
            if (this.IncludeComplexTypeComments)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
                set.OmitMissing = !this.MarkMissingDescriptions;
                settings.ComplexTypeLayoutSettings.Add(set);
            }

            // The base type of a complex type is shown through the Type section, controlled by the
            // complex-type base-type switch.
            if (this.IncludeComplexTypeBaseType)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
                set.OmitMissing = true;
                settings.ComplexTypeLayoutSettings.Add(set);
            }

            // Complex types get the same attribute table and content model table as elements,
            // built from the same switches and widths.
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
            set.OmitMissing = true;
            set.AddSetting(SchemaLayoutPropertyType.AttributeName, 25);
            if (this.IncludeAttributeType)
                set.AddSetting(SchemaLayoutPropertyType.Type, 25);
            if (this.IncludeAttributeRequired)
                set.AddSetting(SchemaLayoutPropertyType.Required, 20);
            if (this.IncludeAttributeDefault)
                set.AddSetting(SchemaLayoutPropertyType.DefaultValue, 25);
            if (this.IncludeAttributeComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 50);
            LayoutControl.AdjustColumnWidths(set.Settings);
            settings.ComplexTypeLayoutSettings.Add(set);

            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.ContentModel);
            set.OmitMissing = true;
            set.AddSetting(SchemaLayoutPropertyType.ParticleName, 25);
            if (this.IncludeContentModelType)
                set.AddSetting(SchemaLayoutPropertyType.Type, 25);
            if (this.IncludeContentModelOccurs)
                set.AddSetting(SchemaLayoutPropertyType.Occurrences, 15);
            if (this.IncludeElementNillable)
                set.AddSetting(SchemaLayoutPropertyType.Nillable, 15);
            if (this.IncludeContentModelComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 50);
            settings.ComplexTypeLayoutSettings.Add(set);

            if (this.IncludeComplexTypeReferences)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.References);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 100);
                settings.ComplexTypeLayoutSettings.Add(set);
            }

            if (this.IncludeComplexTypeRemarks)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
                set.OmitMissing = true;
                settings.ComplexTypeLayoutSettings.Add(set);
            }


            // The simple type summary and topics follow the pattern used for elements, with no
            // attribute or content model tables.
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
            set.OmitMissing = true;
            settings.SimpleTypeSummaryLayoutSettings.Add(set);
            set = new SchemaLayoutSetting(SchemaLayoutPropertyType.SimpleTypes);
            set.AddSetting(SchemaLayoutPropertyType.Name, 35);
            if (this.IncludeSimpleTypeComments)
                set.AddSetting(SchemaLayoutPropertyType.Description, 65);
            LayoutControl.AdjustColumnWidths(set.Settings);
            settings.SimpleTypeSummaryLayoutSettings.Add(set);

            if (this.IncludeSimpleTypeComments)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
                set.OmitMissing = !this.MarkMissingDescriptions;
                settings.SimpleTypeLayoutSettings.Add(set);
            }

            if (this.IncludeSimpleTypeBaseType)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
                set.OmitMissing = true;
                settings.SimpleTypeLayoutSettings.Add(set);
            }

            if (this.IncludeSimpleTypeRestrictions)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
                set.OmitMissing = true;
                settings.SimpleTypeLayoutSettings.Add(set);
            }

            // Simple, element and attribute enumeration tables all read IncludeEnumerationComments
            // for their Description column of width 65.
            if (this.IncludeSimpleTypeEnumerations)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 35);
                if (this.IncludeEnumerationComments)
                    set.AddSetting(SchemaLayoutPropertyType.Description, 65);
                LayoutControl.AdjustColumnWidths(set.Settings);
                settings.SimpleTypeLayoutSettings.Add(set);
            }

            if (this.IncludeSimpleTypeReferences)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.References);
                set.OmitMissing = true;
                set.AddSetting(SchemaLayoutPropertyType.Name, 100);
                settings.SimpleTypeLayoutSettings.Add(set);
            }

            if (this.IncludeSimpleTypeRemarks)
            {
                set = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
                set.OmitMissing = true;
                settings.SimpleTypeLayoutSettings.Add(set);
            }

            // The returned settings hold only the sections chosen above; none of the project's
            // switches are changed.
            return settings;
        }
    }
}
