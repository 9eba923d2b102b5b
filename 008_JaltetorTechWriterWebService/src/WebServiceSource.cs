/*
 * Describes a web service as a documentation source: its methods with their parameters, return
 * values and faults, plus the schema elements, attributes and types they use, which it turns into
 * cached items, references, comment XML and layout choices for a project. ApplyFilters reads the
 * Filters list and sets each item's Exclude flag and five blanket ExcludeAll flags, which
 * ValidItem, AllItemsFiltered and CacheItemReferences then read. Annotations carry item-type
 * strings such as "Methods" plus item and parent names; the ApplyAnnotations overloads lay them
 * over clones of the items. MinimizeAnnotations drops annotations equal to the source's own text,
 * and GetMismatchedAnnotations reports those whose target is gone. PrepareForUpgrade must run
 * before FinishUpgrade, because it creates and fills the two argument-annotation lists that
 * FinishUpgrade retypes and then clears. Schema item caching and reference caching are handed to
 * SchemaSource helpers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Abstract base for web service sources. Subclasses say whether there are several services and
    /// list the services and the ports of each. This class owns the method and schema lists and all
    /// the filtering, annotation, comment and layout logic that works on them.
    /// </summary>
    public abstract class WebServiceSource : Source, IReferencesSchema, ISchemaSource
    {
        #region Item Type Constants

        /// <summary>
        /// Item-type keys shared by the cache, filters, annotations and layout lookups. Annotations
        /// and filters carry these strings as their item types, so changing a value stops it
        /// matching ones already recorded. Parameter, Return Value, Input/Output Argument and Fault
        /// name sub-items of methods, and Enumeration Values names sub-items of elements,
        /// attributes and simple types.
        /// </summary>
        public const string MethodItems = "Methods";
        public const string ParameterItems = "Method Parameters";
        public const string ReturnValueItems = "Method Return Values";
        /// <summary>
        /// Within this class the generic argument kind appears only in the upgrade methods, which
        /// turn it into the Parameter or Return Value kinds. GetTypeOfItem never returns it, and it
        /// has no label, code or cache entry here.
        /// </summary>
        public const string ArgumentItems = "Method Arguments";
        public const string InputArgumentItems = "Method Input Arguments";
        public const string OutputArgumentItems = "Method Output Arguments";
        public const string FaultItems = "Method Faults";
        public const string ElementItems = "Elements";
        public const string ComplexTypeItems = "Complex Types";
        public const string SimpleTypeItems = "Simple Types";
        public const string AttributeItems = "Attributes";
        public const string EnumerationItems = "Enumeration Values";
        
        #endregion Item Type Constants

        /// <summary>
        /// Backing store for ServicePath, which Location also returns.
        /// </summary>
        private string mServicePath;

        #region Item Filter Fields

        /// <summary>
        /// These flags are derived state. ApplyFilters recomputes all five on each call. Each one
        /// ends true when no item of its kind is left included, whether because of a "*" exclude
        /// filter, because every item was excluded, or because the list is empty.
        /// </summary>
        private bool mExcludeAllMethods;
        private bool mExcludeAllElements;
        private bool mExcludeAllAttributes;
        private bool mExcludeAllComplexTypes;
        private bool mExcludeAllSimpleTypes;

        #endregion Item Filter Fields

        private string mServiceName;
        private string mPortName;
        private string mBindingType;
        private string mBindingStyle;
        private DocBookFragment mDescription;

        /// <summary>
        /// Created in the constructor, and replaced wholesale when XML deserialization goes through
        /// the public setters. ApplyFilters walks these fields directly, while the other methods go
        /// through the properties.
        /// </summary>
        private List<WebServiceMethod> mMethods;
        private List<SchemaElement> mElements;
        private List<SchemaComplexType> mComplexTypes;
        private List<SchemaAttribute> mAttributes;
        private List<SchemaSimpleType> mSimpleTypes;
        private List<SchemaNamespace> mNamespaces;
        /// <summary>
        /// Null means no title was set, and the Title getter then builds a default from Name.
        /// </summary>
        private string mTitle;

        // Keep references to the input and output argument annotations while upgrading
        private List<Annotation> mInputArgumentAnnotations;
        /// <summary>
        /// Both lists exist only between PrepareForUpgrade, which creates them, and FinishUpgrade,
        /// which retypes their entries and sets both back to null.
        /// </summary>
        private List<Annotation> mOutputArgumentAnnotations;

        /// <summary>
        /// Starts with empty lists and an empty description, so a fresh source can be cached,
        /// filtered or serialized without null checks on the collections.
        /// </summary>
        public WebServiceSource()
        {
            mMethods = new List<WebServiceMethod>();
            mElements = new List<SchemaElement>();
            mAttributes = new List<SchemaAttribute>();
            mComplexTypes = new List<SchemaComplexType>();
            mSimpleTypes = new List<SchemaSimpleType>();
            mNamespaces = new List<SchemaNamespace>();
            mDescription = DocBookFragment.Empty;
        }

        /// <summary>
        /// Supplied by the concrete source, together with GetServices and GetPorts. No method in
        /// this class calls these three.
        /// </summary>
        public abstract bool HasMultipleServices
        {
            get;
        }

        public abstract List<string> GetServices();

        public abstract List<string> GetPorts(string serviceName);

        /// <summary>
        /// A source limited to common types counts as global. The same IncludeCommonTypesOnly flag
        /// keeps methods out of CacheItems and GetTopLevelItemTypes.
        /// </summary>
        public override bool IsGlobal
        {
            get { return IncludeCommonTypesOnly; }
        }

        /// <summary>
        /// Always false here. A subclass can override it to true, which keeps schema items out of
        /// CacheItems and GetTopLevelItemTypes.
        /// </summary>
        public virtual bool IncludeMethodsOnly
        {
            get { return false; }
        }


        /// <summary>
        /// The binding, port and service name properties store values as given, with no checks.
        /// Nothing else in this class reads them.
        /// </summary>
        public string BindingStyle
        {
            get
            {
                return mBindingStyle;
            }
            set
            {
                mBindingStyle = value;
            }
        }

        private string mBindingTransport;
        public string BindingTransport
        {
            get { return mBindingTransport; }
            set { mBindingTransport = value; }
        }

        public string BindingType
        {
            get
            {
                return mBindingType;
            }
            set
            {
                mBindingType = value;
            }
        }

        public string PortName
        {
            get
            {
                return mPortName;
            }
            set
            {
                mPortName = value;
            }
        }

        public string ServiceName
        {
            get
            {
                return mServiceName;
            }
            set
            {
                mServiceName = value;
            }
        }

        /// <summary>
        /// Overrides the base description with a field that starts as an empty fragment.
        /// ParseComments(string, WebServiceSource) writes it from a parsed summary.
        /// </summary>
        public override DocBookFragment Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        /// <summary>
        /// Fixed identifiers for this kind of source, whatever the concrete subclass.
        /// </summary>
        public override string SourceType
        {
            get { return "Wsdl"; }
        }

        public override string SourceFamily
        {
            get { return "WebService"; }
        }

        /// <summary>
        /// XmlIgnore keeps these five flags out of the serialized source. They are recomputed by
        /// ApplyFilters, which CacheItemReferences calls before it reads any Exclude state.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ExcludeAllMethods
        {
            get { return mExcludeAllMethods; }
            set { mExcludeAllMethods = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual bool ExcludeAllElements
        {
            get { return mExcludeAllElements; }
            set { mExcludeAllElements = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual bool ExcludeAllAttributes
        {
            get { return mExcludeAllAttributes; }
            set { mExcludeAllAttributes = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual bool ExcludeAllComplexTypes
        {
            get { return mExcludeAllComplexTypes; }
            set { mExcludeAllComplexTypes = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual bool ExcludeAllSimpleTypes
        {
            get { return mExcludeAllSimpleTypes; }
            set { mExcludeAllSimpleTypes = value; }
        }

        /// <summary>
        /// XmlElement on a list makes the serializer write each method as a repeated Method element
        /// directly inside the source element, with no wrapping list element. The element,
        /// attribute, type and namespace lists below follow the same pattern, each with its own
        /// element name.
        /// </summary>
        [System.Xml.Serialization.XmlElement(typeof(WebServiceMethod), ElementName = "Method")]
        public List<WebServiceMethod> Methods
        {
            get
            {
                return mMethods;
            }
            set
            {
                mMethods = value;
            }
        }

        [System.Xml.Serialization.XmlElement(typeof(SchemaElement), ElementName = "Element")]
        public List<SchemaElement> Elements
        {
            get
            {
                return mElements;
            }        
            set
            {
                mElements = value;
            }        
        }

        [System.Xml.Serialization.XmlElement(typeof(SchemaAttribute), ElementName = "Attribute")]
        public List<SchemaAttribute> Attributes
        {
            get
            {
                return mAttributes;
            }        
            set
            {
                mAttributes = value;
            }        
        }

        [System.Xml.Serialization.XmlElement(typeof(SchemaComplexType), ElementName = "ComplexType")]
        public List<SchemaComplexType> ComplexTypes
        {
            get
            {
                return mComplexTypes;
            }
            set
            {
                mComplexTypes = value;
            }
        }

        [System.Xml.Serialization.XmlElement(typeof(SchemaSimpleType), ElementName = "SimpleType")]
        public List<SchemaSimpleType> SimpleTypes
        {
            get
            {
                return mSimpleTypes;
            }
            set
            {
                mSimpleTypes = value;
            }
        }

        [System.Xml.Serialization.XmlElement(typeof(SchemaNamespace), ElementName = "Namespace")]
        public List<SchemaNamespace> Namespaces
        {
            get
            {
                return mNamespaces;
            }
            set
            {
                mNamespaces = value;
            }
        }

        /// <summary>
        /// Virtual so a subclass can compute the path. Location returns this value, so an override
        /// changes both.
        /// </summary>
        public virtual string ServicePath
        {
            get { return mServicePath; }
            set { mServicePath = value; }
        }

        /// <summary>
        /// Falls back to Name plus " Web Service" while no title has been set: Name "Orders" gives
        /// "Orders Web Service". Setting null restores that default. XmlIgnore keeps even an
        /// explicitly set title out of the serialized form.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Title
        {
            get
            {
                if (mTitle == null)
                {
                    return Name + " Web Service";
                }
                else
                {
                    return mTitle;
                }
            }
            set
            {
                mTitle = value;
            }
        }

        /// <summary>
        /// Reports the service path as given, so overriding ServicePath also changes the location.
        /// </summary>
        public override string Location
        {
            get { return ServicePath; }
        }

        /// <summary>
        /// Records which elements and types each method's return value, parameters and faults point
        /// at, with the method as referrer. Only methods left included by the filters take part;
        /// excluded methods contribute nothing. References between schema items are then added by
        /// SchemaSource.CacheSchemaItemReferences.
        /// </summary>
        public override void CacheItemReferences(ItemCache cache)
        {
            // (Re) Apply the filters, in case they have changed
            ApplyFilters();

            // Cache the dependencies in the web service method descriptions for elements, types, and enums
            foreach (WebServiceMethod method in Methods)
            {
                // Exclude is current only because ApplyFilters ran at the top of this method.
                // Calling the cache step without that refresh would use flags from whatever
                // filters last applied.
                if (!method.Exclude)
                {
                    if (method.ReturnValue != null)
                    {
                        if (method.ReturnValue.Element != null)
                        {
                            cache.AddReference(ElementItems, method.ReturnValue.Element, MethodItems,
                                method.Name, method, this);
                        }
                        
                        // A Type reference carries only a name, so it is registered under both
                        // Simple Types and Complex Types. Parameters and faults below do the same.
                        if (method.ReturnValue.Type != null)
                        {
                            cache.AddReference(SimpleTypeItems, method.ReturnValue.Type, MethodItems,
                                method.Name, method, this);
                            cache.AddReference(ComplexTypeItems, method.ReturnValue.Type, MethodItems,
                                method.Name, method, this);
                        }
                    }

                    // Each parameter and each fault adds at most one element reference and two
                    // type references, all credited to the method by its Name.
                    foreach (WebServiceArgument argument in method.Parameters)
                    {
                        if (argument.Element != null)
                        {
                            cache.AddReference(ElementItems, argument.Element, MethodItems,
                                method.Name, method, this);
                        }

                        if (argument.Type != null)
                        {
                            cache.AddReference(SimpleTypeItems, argument.Type, MethodItems, 
                                method.Name, method, this);
                            cache.AddReference(ComplexTypeItems, argument.Type, MethodItems, 
                                method.Name, method, this);
                        }
                    }

                    foreach (WebServiceFault fault in method.Faults)
                    {
                        if (fault.Element != null)
                        {
                            cache.AddReference(ElementItems, fault.Element, MethodItems,
                                method.Name, method, this);
                        }

                        if (fault.Type != null)
                        {
                            cache.AddReference(SimpleTypeItems, fault.Type, MethodItems, 
                                method.Name, method, this);
                            cache.AddReference(ComplexTypeItems, fault.Type, MethodItems, 
                                method.Name, method, this);
                        }
                    }
                }
            }

            // Actually generate the schema references
            SchemaSource.CacheSchemaItemReferences(cache, this);
        }

        /// <summary>
        /// Methods are cached whatever their Exclude flag, unless the source is limited to common
        /// types. Schema items are cached by the SchemaSource helper unless IncludeMethodsOnly is
        /// true. When both flags are true, nothing is added.
        /// </summary>
        public override void CacheItems(ItemCache cache)
        {
            // Add items
            if (!IncludeCommonTypesOnly)
            {
                foreach (WebServiceMethod method in Methods)
                {
                    cache.AddItem(MethodItems, method.Name, method, this);
                }
            }

            if (!IncludeMethodsOnly)
            {
                SchemaSource.CacheSchemaItems(cache, this);
            }
        }

        /// <summary>
        /// Maps the five top-level item kinds and the source itself to two-letter codes; for
        /// example "Complex Types" gives "CT". Sub-item kinds such as parameters, faults and
        /// enumeration values are not accepted and throw InvalidOperationException, as does any
        /// unknown string.
        /// </summary>
        public override string EncodeItemType(string itemType)
        {
            // Checked first so a null gives ArgumentNullException. Otherwise it would fall into
            // the default case and throw InvalidOperationException instead.
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }

            switch (itemType)
            {
            case MethodItems:
                return "ME";
            case ElementItems:
                return "EL";
            case AttributeItems:
                return "AT";
            case ComplexTypeItems:
                return "CT";
            case SimpleTypeItems:
                return "ST";
            case Source.Sources:
                return "WS";
            default:
                throw new InvalidOperationException("Unknown item type: " + itemType);
            }
        }

        /// <summary>
        /// Answers from the blanket flags, so it reflects the filters as of the last ApplyFilters
        /// call. The source itself is never filtered, and sub-item kinds throw like unknown
        /// strings.
        /// </summary>
        public override bool AllItemsFiltered(string itemType)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }

            switch (itemType)
            {
            case MethodItems:
                return ExcludeAllMethods;
            case ElementItems:
                return ExcludeAllElements;
            case AttributeItems:
                return ExcludeAllAttributes;
            case ComplexTypeItems:
                return ExcludeAllComplexTypes;
            case SimpleTypeItems:
                return ExcludeAllSimpleTypes;
            case Source.Sources:
                return false;
            default:
                throw new InvalidOperationException("Unknown item type: " + itemType);
            }
        }

        /// <summary>
        /// Each call builds a new reference content object bound to the given project.
        /// </summary>
        public override Content CreateReferenceContent(Project project)
        {
            Content content = new WebServiceReferenceContent(project);

            return content;
        }

        /// <summary>
        /// The custom text for this source is the static GetLanguageText result, so every web
        /// service source gets the same map for the same file.
        /// </summary>
        public override SortedDictionary<string, string> GetCustomLanguageText(string customFile)
        {
            return GetLanguageText(customFile);
        }

        /// <summary>
        /// Builds the text map in three layers: the schema text map from SchemaSource, this
        /// assembly's embedded default text, and the custom file applied over that default by
        /// LoadCustomTextMap. Schema entries only fill keys the other two lack. If the schema map
        /// has "x" and the web service map has "y" for the same key, "y" is kept.
        /// </summary>
        public static SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            // Load the default language text resource
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Declared outside the try so the finally block can close the stream even if loading
            // or merging throws.
            Stream stream = null;

            try
            {
                // Loaded before the resource stream is opened, so a failure here leaves no stream
                // to close.
                SortedDictionary<string, string> baseDictionary =
                    SchemaSource.GetLanguageText(customFile);

                // The name must match the embedded resource's full manifest name exactly;
                // GetManifestResourceStream returns null when no resource has that name.
                stream = assembly.GetManifestResourceStream(
                    "Jaltetor.TechWriter.WebService.DefaultLanguageText.xml");

                SortedDictionary<string, string> markupMap = Content.LoadTextMap(stream);

                // Apply any custom resource definitions
                SortedDictionary<string, string> defaultDictionary =
                    Content.LoadCustomTextMap(markupMap, customFile);

                // Copy supplemental unrecognized entries
                foreach (string key in baseDictionary.Keys)
                {
                    // The ContainsKey guard gives the custom and default entries priority, and
                    // keeps SortedDictionary.Add from throwing on a key that is already present.
                    if (!defaultDictionary.ContainsKey(key))
                    {
                        defaultDictionary.Add(key, baseDictionary[key]);
                    }
                }

                return defaultDictionary;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Returns a new empty list on every call; this source declares no dependency on any other
        /// source.
        /// </summary>
        public override List<Source> GetDependencies()
        {
            return new List<Source>();
        }

        /// <summary>
        /// Gathers the method's texts into a CommentBlock and lets it write the XML. With
        /// summaryOnly, only the summary is filled. Otherwise the block also gets remarks, the
        /// example, one parameter entry per argument keyed by its name, the return value's
        /// description when there is a return value, and one exception entry per fault keyed by
        /// fault name. This overload is virtual, unlike the schema overloads, so a subclass can
        /// change how methods render.
        /// </summary>
        public virtual void FormatCommentsToXml(WebServiceMethod item, CommentModel model,
            bool summaryOnly, XmlWriter writer)
        {
            CommentBlock comment = new CommentBlock();

            comment.Summary = item.Description;

            if (!summaryOnly)
            {
                comment.Remarks = item.Remarks;
                comment.Example = item.Example;

                // Use the argument descriptions instead of the Parameter tags
                foreach (WebServiceArgument parameter in item.Parameters)
                {
                    comment.Parameters.Add(parameter.Name, parameter.Description);
                }

                if (item.ReturnValue != null)
                {
                    comment.Returns = item.ReturnValue.Description;
                }

                foreach (WebServiceFault fault in item.Faults)
                {
                    comment.Exceptions.Add(fault.Name, fault.Description);
                }
            }

            comment.FormatToXml(model, summaryOnly, writer);
        }

        /// <summary>
        /// Elements follow the same pattern: the description becomes the summary, and unless
        /// summaryOnly is set, the remarks and one enum entry per enumeration value, mapping name
        /// to description, are added.
        /// </summary>
        public void FormatCommentsToXml(SchemaElement item, CommentModel model,
            bool summaryOnly, XmlWriter writer)
        {
            CommentBlock comment = new CommentBlock();

            comment.Summary = item.Description;

            if (!summaryOnly)
            {
                comment.Remarks = item.Remarks;

                foreach (SchemaEnumeration enumeration in item.Enumerations)
                {
                    comment.Enums.Add(enumeration.Name, enumeration.Description);
                }
            }

            comment.FormatToXml(model, summaryOnly, writer);
        }

        /// <summary>
        /// Attributes follow the element pattern: the description becomes the summary, then remarks
        /// and enumeration values are added when a full comment is wanted.
        /// </summary>
        public void FormatCommentsToXml(SchemaAttribute item, CommentModel model,
            bool summaryOnly, XmlWriter writer)
        {
            CommentBlock comment = new CommentBlock();

            comment.Summary = item.Description;

            if (!summaryOnly)
            {
                comment.Remarks = item.Remarks;

                foreach (SchemaEnumeration enumeration in item.Enumerations)
                {
                    comment.Enums.Add(enumeration.Name, enumeration.Description);
                }
            }

            comment.FormatToXml(model, summaryOnly, writer);
        }

        /// <summary>
        /// Complex types carry no enumeration values here, so a full comment adds only remarks to
        /// the summary.
        /// </summary>
        public void FormatCommentsToXml(SchemaComplexType item, CommentModel model,
            bool summaryOnly, XmlWriter writer)
        {
            CommentBlock comment = new CommentBlock();

            comment.Summary = item.Description;

            if (!summaryOnly)
            {
                comment.Remarks = item.Remarks;
            }

            comment.FormatToXml(model, summaryOnly, writer);
        }

        /// <summary>
        /// Simple types, like elements and attributes, add remarks and their enumeration values
        /// when summaryOnly is false.
        /// </summary>
        public void FormatCommentsToXml(SchemaSimpleType item, CommentModel model,
            bool summaryOnly, XmlWriter writer)
        {
            CommentBlock comment = new CommentBlock();

            comment.Summary = item.Description;

            if (!summaryOnly)
            {
                comment.Remarks = item.Remarks;

                foreach (SchemaEnumeration enumeration in item.Enumerations)
                {
                    comment.Enums.Add(enumeration.Name, enumeration.Description);
                }
            }

            comment.FormatToXml(model, summaryOnly, writer);
        }

        /// <summary>
        /// Second half of the upgrade; it acts only on a source whose Status is "Connected" in a
        /// project whose Version is 9. Annotations that PrepareForUpgrade sorted as inputs become
        /// Parameter annotations, and those sorted as outputs become Return Value annotations. Any
        /// annotation still typed as a generic argument also becomes a Parameter annotation.
        /// PrepareForUpgrade must have created the two lists first.
        /// </summary>
        public void FinishUpgrade(Project project)
        {
#pragma warning disable 0618
            if (Status == "Connected" && project.Version == 9)
            {
                foreach (Annotation annotation in mInputArgumentAnnotations)
                {
                    if (annotation.ItemType != ParameterItems)
                    {
                        annotation.ItemType = ParameterItems;
                    }
                }

                // Runs after the input loop, so an annotation placed in both lists ends as a
                // Return Value annotation. Example: a generic argument annotation named "result",
                // on a method whose parameter and return value are both named "result", is set to
                // Parameter and then to Return Value.
                foreach (Annotation annotation in mOutputArgumentAnnotations)
                {
                    if (annotation.ItemType != ReturnValueItems)
                    {
                        annotation.ItemType = ReturnValueItems;
                    }
                }

                // Only generic argument annotations that neither list retyped still match here.
                // One whose name matched no parameter and no return value becomes a Parameter
                // annotation anyway.
                foreach (Annotation annotation in Annotations)
                {
                    if (annotation.ItemType == ArgumentItems)
                    {
                        annotation.ItemType = ParameterItems;
                    }
                }
            }
#pragma warning restore 0618

            // Cleared whatever the condition above, so after the upgrade the annotations are
            // referenced only from Annotations.
            mInputArgumentAnnotations = null;
            mOutputArgumentAnnotations = null;
        }

        /// <summary>
        /// First half of the upgrade. The two lists are always created, even when the project
        /// version is not 9, so they exist whenever FinishUpgrade follows. For version 9 projects
        /// this method sorts argument annotations into input and output lists, renames method
        /// references for REST sources, and turns the singular group parent types into plural ones.
        /// </summary>
        public override void PrepareForUpgrade(Project project)
        {
            // Create storage bins for annotations to be resolved during FinishUpgrade
            mInputArgumentAnnotations = new List<Annotation>();
            mOutputArgumentAnnotations = new List<Annotation>();

#pragma warning disable 0618
            if (project.Version == 9)
            {
                // Built before any annotation is rewritten; every lookup below uses the
                // annotations' names as they stood before this method ran.
                Dictionary<string, WebServiceMethod> methodMap = WebServiceMethod.ListToDictionary(
                    Methods);

                // First generate the annotation lists
                foreach (Annotation entry in Annotations)
                {
                    // Only the three argument kinds are sorted; other annotations pass through
                    // untouched. An entry whose parent is not a known method is skipped. If it is
                    // a generic argument annotation, FinishUpgrade's last loop still makes it a
                    // Parameter annotation.
                    if (entry.ItemType == ArgumentItems || entry.ItemType == InputArgumentItems ||
                        entry.ItemType == OutputArgumentItems)
                    {
                        // Now find out if they are actual inputs or outputs

                        if (entry.ParentType == MethodItems &&
                            methodMap.ContainsKey(entry.ParentName))
                        {
                            WebServiceMethod method = methodMap[entry.ParentName];

                            foreach (WebServiceArgument input in method.Parameters)
                            {
                                // && binds tighter than ||. An input-argument annotation therefore
                                // matches on the first parameter whatever its name, while a
                                // generic argument annotation needs a parameter with its own name.
                                // A method with no parameters never adds an entry to the input
                                // list, and the break keeps an entry from being added twice.
                                if (entry.ItemType == InputArgumentItems ||
                                    entry.ItemType == ArgumentItems && entry.ItemName == input.Name)
                                {
                                    mInputArgumentAnnotations.Add(entry);
                                    break;
                                }
                            }

                            if (method.ReturnValue != null)
                            {
                                WebServiceArgument output = method.ReturnValue;
                                // The same grouping applies to outputs, with the single return
                                // value in place of the parameter loop. A generic argument
                                // annotation can land in both lists when a parameter and the
                                // return value share its name.
                                if (entry.ItemType == OutputArgumentItems  ||
                                    entry.ItemType == ArgumentItems && entry.ItemName == output.Name)
                                {
                                    mOutputArgumentAnnotations.Add(entry);
                                }
                            }
                        }
                    }
                }

                // Modify the method names
                RestSource restSource = this as RestSource;
                // Only REST sources rename. A method annotation's ItemName, or a child
                // annotation's ParentName, becomes the method's Name followed by the HTTP method
                // in parentheses; "GetUser" with HttpMethod "GET" gives "GetUser (GET)".
                if (restSource != null)
                {
                    foreach (Annotation entry in Annotations)
                    {
                        // This must come after the sorting above, which looked methods up by the
                        // parent names that this loop rewrites. Because of the else, an annotation
                        // whose own item is a method never has its parent renamed as well.
                        if (entry.ItemType == MethodItems && methodMap.ContainsKey(entry.ItemName))
                        {
                            entry.ItemName = string.Format("{0} ({1})",
                                methodMap[entry.ItemName].Name,                             
                                restSource.HttpMethod);
                        }
                        else if (entry.ParentType == MethodItems && methodMap.ContainsKey(entry.ParentName))
                        {
                            entry.ParentName = string.Format("{0} ({1})",
                                methodMap[entry.ParentName].Name,                             
                                restSource.HttpMethod);
                        }
                    }
                }
                
                // Fix up the entries in bulk
                foreach (Annotation annotation in Annotations)
                {
                    // The parent types "Element Group" and "Attribute Group" become their plural
                    // forms; all other parent types are left as they are.
                    if (annotation.ParentType == "Element Group")
                    {
                        annotation.ParentType = "Element Groups";
                    }
                    else if (annotation.ParentType == "Attribute Group")
                    {
                        annotation.ParentType = "Attribute Groups";
                    }
                }
            }
#pragma warning restore 0618
        }

        /// <summary>
        /// Removes annotations that repeat what the source already says, by comparing each
        /// annotation's XML or text with the current value of the item it names. Annotations whose
        /// item or parent cannot be found are kept, which leaves them for GetMismatchedAnnotations
        /// to report. Fault annotations, and annotation types without a case below, are never
        /// removed.
        /// </summary>
        public override void MinimizeAnnotations()
        {
            // Digest all of the members potentially referenced by annotations
            Dictionary<string, WebServiceMethod> methodMap = WebServiceMethod.ListToDictionary(
                Methods);

            Dictionary<string, SchemaElement> elementMap =
                SchemaElement.ListToDictionary(Elements);

            Dictionary<string, SchemaAttribute> attributeMap =
                SchemaAttribute.ListToDictionary(Attributes);

            Dictionary<string, SchemaComplexType> complexTypeMap =
                SchemaComplexType.ListToDictionary(ComplexTypes);

            Dictionary<string, SchemaSimpleType> simpleTypeMap =
                SchemaSimpleType.ListToDictionary(SimpleTypes);

            // Walking from the end lets RemoveAt(i) drop the current entry without shifting the
            // entries still to be visited.
            for (int i = Annotations.Count - 1; i >= 0; i--)
            {
                Annotation annotation = Annotations[i];

                switch (annotation.ItemType)
                {
                // For the source itself, only an annotation carrying this source's Name is
                // compared, against its description, remarks and title.
                case Source.Sources:
                    if (annotation.ItemName == Name)
                    {
                        // Remove redundant descriptions and remarks
                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.RemarksType:
                            if (IsXmlEqual(annotation.Xml, Remarks))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.TitleType:
                            if (IsTextEqual(annotation.Text, Title))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    break;

                case MethodItems:
                    if (annotation.ItemName != null && annotation.ItemName.Length > 0 &&
                        methodMap.ContainsKey(annotation.ItemName))
                    {
                        WebServiceMethod method = methodMap[annotation.ItemName];

                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, method.Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.RemarksType:
                            if (IsXmlEqual(annotation.Xml, method.Remarks))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.TitleType:
                            if (IsTextEqual(annotation.Text, method.Title))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.ExampleType:
                            if (IsXmlEqual(annotation.Xml, method.Example))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    else if (annotation.ItemName == null || annotation.ItemName.Length == 0)
                    {
                        // A method annotation with no item name is dropped when IsXmlEqual finds
                        // its XML equal to null. The element, attribute and type cases below do
                        // the same.
                        if (IsXmlEqual(annotation.Xml, null))
                        {
                            Annotations.RemoveAt(i);
                        }
                    }
                    break;

                // Parameter annotations are matched through the parent method first and then by
                // parameter name; only their descriptions are compared.
                case ParameterItems:
                    if (methodMap.ContainsKey(annotation.ParentName))
                    {
                        // Built for each annotation from that one method's parameters, so the name
                        // lookup is scoped to the parent method.
                        Dictionary<string, WebServiceArgument> parameterMap =
                            WebServiceArgument.ListToDictionary(methodMap[annotation.ParentName].Parameters);

                        if (parameterMap.ContainsKey(annotation.ItemName))
                        {
                            WebServiceArgument parameter = parameterMap[annotation.ItemName];
                            switch (annotation.AnnotationType)
                            {
                            case Annotation.DescriptionType:
                                if (IsXmlEqual(annotation.Xml, parameter.Description))
                                {
                                    Annotations.RemoveAt(i);
                                }
                                break;
                            }
                        }
                    }                     
                    break;

                // A return value annotation matches only if the parent method has a return value
                // whose Name equals the annotation's item name.
                case ReturnValueItems:
                    if (methodMap.ContainsKey(annotation.ParentName) &&
                        methodMap[annotation.ParentName].ReturnValue != null &&
                        methodMap[annotation.ParentName].ReturnValue.Name == annotation.ItemName)
                    {
                        WebServiceArgument returnValue = methodMap[annotation.ParentName].ReturnValue;
                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, returnValue.Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    break;

                // Elements compare description, remarks, example and title. Attributes and both
                // type kinds below compare the same fields except the example.
                case ElementItems:
                    if (annotation.ItemName != null && annotation.ItemName.Length > 0 &&
                        elementMap.ContainsKey(annotation.ItemName))
                    {
                        SchemaElement element = elementMap[annotation.ItemName];

                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, element.Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.RemarksType:
                            if (IsXmlEqual(annotation.Xml, element.Remarks))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.ExampleType:
                            if (IsXmlEqual(annotation.Xml, element.Example))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.TitleType:
                            if (IsTextEqual(annotation.Text, element.Title))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    else if (annotation.ItemName == null || annotation.ItemName.Length == 0)
                    {
                        if (IsXmlEqual(annotation.Xml, null))
                        {
                            Annotations.RemoveAt(i);
                        }
                    }
                    break;

                case AttributeItems:
                    if (annotation.ItemName != null && annotation.ItemName.Length > 0 &&
                        attributeMap.ContainsKey(annotation.ItemName))
                    {
                        SchemaAttribute attribute = attributeMap[annotation.ItemName];

                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, attribute.Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.RemarksType:
                            if (IsXmlEqual(annotation.Xml, attribute.Remarks))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.TitleType:
                            if (IsTextEqual(annotation.Text, attribute.Title))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    else if (annotation.ItemName == null || annotation.ItemName.Length == 0)
                    {
                        if (IsXmlEqual(annotation.Xml, null))
                        {
                            Annotations.RemoveAt(i);
                        }
                    }
                    break;

                case ComplexTypeItems:
                    if (annotation.ItemName != null && annotation.ItemName.Length > 0 &&
                        complexTypeMap.ContainsKey(annotation.ItemName))
                    {
                        SchemaComplexType type = complexTypeMap[annotation.ItemName];

                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, type.Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.RemarksType:
                            if (IsXmlEqual(annotation.Xml, type.Remarks))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.TitleType:
                            if (IsTextEqual(annotation.Text, type.Title))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    else if (annotation.ItemName == null || annotation.ItemName.Length == 0)
                    {
                        if (IsXmlEqual(annotation.Xml, null))
                        {
                            Annotations.RemoveAt(i);
                        }
                    }
                    break;

                case SimpleTypeItems:
                    if (annotation.ItemName != null && annotation.ItemName.Length > 0 &&
                        simpleTypeMap.ContainsKey(annotation.ItemName))
                    {
                        SchemaSimpleType type = simpleTypeMap[annotation.ItemName];

                        switch (annotation.AnnotationType)
                        {
                        case Annotation.DescriptionType:
                            if (IsXmlEqual(annotation.Xml, type.Description))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.RemarksType:
                            if (IsXmlEqual(annotation.Xml, type.Remarks))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;

                        case Annotation.TitleType:
                            if (IsTextEqual(annotation.Text, type.Title))
                            {
                                Annotations.RemoveAt(i);
                            }
                            break;
                        }
                    }
                    else if (annotation.ItemName == null || annotation.ItemName.Length == 0)
                    {
                        if (IsXmlEqual(annotation.Xml, null))
                        {
                            Annotations.RemoveAt(i);
                        }
                    }
                    break;

                // Enumeration values are looked up under their parent, tried as an element, then
                // an attribute, then a simple type. A parent of any other type leaves the
                // annotation in place.
                case EnumerationItems:
                    if (annotation.ParentType == ElementItems &&
                        elementMap.ContainsKey(annotation.ParentName))
                    {
                        Dictionary<string, SchemaEnumeration> enumerationMap =
                            SchemaEnumeration.ListToDictionary(
                            elementMap[annotation.ParentName].Enumerations);

                        if (enumerationMap.ContainsKey(annotation.ItemName))
                        {
                            SchemaEnumeration enumeration = enumerationMap[annotation.ItemName];
                            switch (annotation.AnnotationType)
                            {
                            case Annotation.DescriptionType:
                                if (IsXmlEqual(annotation.Xml, enumeration.Description))
                                {
                                    Annotations.RemoveAt(i);
                                }
                                break;
                            }
                        }
                    }
                    else if (annotation.ParentType == AttributeItems &&
                        attributeMap.ContainsKey(annotation.ParentName))
                    {
                        Dictionary<string, SchemaEnumeration> enumerationMap =
                            SchemaEnumeration.ListToDictionary(
                            attributeMap[annotation.ParentName].Enumerations);

                        if (enumerationMap.ContainsKey(annotation.ItemName))
                        {
                            SchemaEnumeration enumeration = enumerationMap[annotation.ItemName];
                            switch (annotation.AnnotationType)
                            {
                            case Annotation.DescriptionType:
                                if (IsXmlEqual(annotation.Xml, enumeration.Description))
                                {
                                    Annotations.RemoveAt(i);
                                }
                                break;
                            }
                        }
                    }
                    else if (annotation.ParentType == SimpleTypeItems &&
                        simpleTypeMap.ContainsKey(annotation.ParentName))
                    {
                        Dictionary<string, SchemaEnumeration> enumerationMap =
                            SchemaEnumeration.ListToDictionary(
                            simpleTypeMap[annotation.ParentName].Enumerations);

                        if (enumerationMap.ContainsKey(annotation.ItemName))
                        {
                            SchemaEnumeration enumeration = enumerationMap[annotation.ItemName];
                            switch (annotation.AnnotationType)
                            {
                            case Annotation.DescriptionType:
                                if (IsXmlEqual(annotation.Xml, enumeration.Description))
                                {
                                    Annotations.RemoveAt(i);
                                }
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns every annotation that names a member this source no longer has, without changing
        /// Annotations. Annotations with a null or empty item name are never reported. Neither are
        /// annotations of item types without a case here, such as the source itself or input and
        /// output arguments. Each annotation is added at most once.
        /// </summary>
        public override List<Annotation> GetMismatchedAnnotations()
        {
            // Digest all of the members potentially referenced by annotations
            Dictionary<string, WebServiceMethod> methodMap = WebServiceMethod.ListToDictionary(
                Methods);

            Dictionary<string, SchemaElement> elementMap =
                SchemaElement.ListToDictionary(Elements);

            Dictionary<string, SchemaAttribute> attributeMap =
                SchemaAttribute.ListToDictionary(Attributes);

            Dictionary<string, SchemaComplexType> complexTypeMap =
                SchemaComplexType.ListToDictionary(ComplexTypes);

            Dictionary<string, SchemaSimpleType> simpleTypeMap =
                SchemaSimpleType.ListToDictionary(SimpleTypes);

            List<Annotation> badList = new List<Annotation>();

            foreach (Annotation annotation in Annotations)
            {
                // Check for missing members
                if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                {
                    switch (annotation.ItemType)
                    {
                    case MethodItems:
                        if (!methodMap.ContainsKey(annotation.ItemName))
                        {
                            badList.Add(annotation);
                        }
                        break;

                    case ElementItems:
                        if (!elementMap.ContainsKey(annotation.ItemName))
                        {
                            badList.Add(annotation);
                        }
                        break;

                    case AttributeItems:
                        if (!attributeMap.ContainsKey(annotation.ItemName))
                        {
                            badList.Add(annotation);
                        }
                        break;

                    case ComplexTypeItems:
                        if (!complexTypeMap.ContainsKey(annotation.ItemName))
                        {
                            badList.Add(annotation);
                        }
                        break;

                    case SimpleTypeItems:
                        if (!simpleTypeMap.ContainsKey(annotation.ItemName))
                        {
                            badList.Add(annotation);
                        }
                        break;

                    // Parameter, return value and fault annotations count as mismatched in two
                    // cases: when their parent method is gone, and when the method lacks a member
                    // of that name.
                    case ParameterItems:
                        if (methodMap.ContainsKey(annotation.ParentName))
                        {
                            List<WebServiceArgument> arguments = methodMap[annotation.ParentName].Parameters;
                            bool found = false;

                            foreach (WebServiceArgument argument in arguments)
                            {
                                if (argument.Name == annotation.ItemName)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                badList.Add(annotation);
                            }
                        }
                        else
                        {
                            badList.Add(annotation);
                        }
                        break;

                    // A method without a return value makes any return value annotation on it
                    // mismatched.
                    case ReturnValueItems:
                        if (methodMap.ContainsKey(annotation.ParentName))
                        {
                            bool found = false;

                            if (methodMap[annotation.ParentName].ReturnValue != null)
                            {
                                WebServiceArgument returnValue = methodMap[annotation.ParentName].ReturnValue;
                                if (returnValue.Name == annotation.ItemName)
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                badList.Add(annotation);
                            }
                        }
                        else
                        {
                            badList.Add(annotation);
                        }
                        break;

                    case FaultItems:
                        if (methodMap.ContainsKey(annotation.ParentName))
                        {
                            List<WebServiceFault> faults = methodMap[annotation.ParentName].Faults;
                            bool found = false;

                            foreach (WebServiceFault fault in faults)
                            {
                                if (fault.Name == annotation.ItemName)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                badList.Add(annotation);
                            }
                        }
                        else
                        {
                            badList.Add(annotation);
                        }
                        break;

                    // A missing parent is reported here and leaves enumerations null, so the name
                    // check below is skipped. A parent type without a case, such as Complex Types,
                    // also leaves it null but reports nothing.
                    case EnumerationItems:
                        // Look for the parent        
                        List<SchemaEnumeration> enumerations = null;

                        switch (annotation.ParentType)
                        {
                        case ElementItems:
                            if (elementMap.ContainsKey(annotation.ParentName))
                            {
                                enumerations = elementMap[annotation.ParentName].Enumerations;
                            }
                            else
                            {
                                badList.Add(annotation);
                            }
                            break;

                        case AttributeItems:
                            if (attributeMap.ContainsKey(annotation.ParentName))
                            {
                                enumerations = attributeMap[annotation.ParentName].Enumerations;
                            }
                            else
                            {
                                badList.Add(annotation);
                            }
                            break;

                        case SimpleTypeItems:
                            if (simpleTypeMap.ContainsKey(annotation.ParentName))
                            {
                                enumerations = simpleTypeMap[annotation.ParentName].Enumerations;
                            }
                            else
                            {
                                badList.Add(annotation);
                            }
                            break;
                        }

                        if (enumerations != null)
                        {
                            bool found = false;
                            foreach (SchemaEnumeration enumeration in enumerations)
                            {
                                if (enumeration.Name == annotation.ItemName)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                badList.Add(annotation);
                            }
                        }
                        
                        break;                   
                    }
                }
            }

            return badList;
        }

        /// <summary>
        /// Lists the kinds that have at least one item, in the order methods, complex types, simple
        /// types, elements, attributes. A source with no methods and two elements yields only
        /// "Elements". Methods are left out when the source is limited to common types, and schema
        /// kinds when IncludeMethodsOnly is true. The counts include excluded items.
        /// </summary>
        public override List<string> GetTopLevelItemTypes()
        {
            List<string> items = new List<string>();

            if (!IncludeCommonTypesOnly && Methods.Count > 0)
            {
                items.Add(MethodItems);
            }

            if (!IncludeMethodsOnly)
            {
                if (ComplexTypes.Count > 0)
                {
                    items.Add(ComplexTypeItems);
                }

                if (SimpleTypes.Count > 0)
                {
                    items.Add(SimpleTypeItems);
                }

                if (Elements.Count > 0)
                {
                    items.Add(ElementItems);
                }

                if (Attributes.Count > 0)
                {
                    items.Add(AttributeItems);
                }
            }

            return items;
        }

        /// <summary>
        /// Tells whether a named item exists here and survives the filters, and on a match rewrites
        /// the ref arguments into canonical form. A null name asks about the whole kind through the
        /// blanket flags. An unknown name or item type gives false.
        /// </summary>
        public override bool ValidItem(ref string itemName, ref string itemType)
        {
            switch (itemType)
            {
            default:
                break;

            case MethodItems:
                // Methods match by Name only. Unlike schema items, a method's name is never
                // rewritten.
                if (itemName == null)
                {
                    return !ExcludeAllMethods;
                }
                foreach (WebServiceMethod method in Methods)
                {
                    if (method.Name == itemName)
                    {
                        return !method.Exclude;
                    }
                }

                break;

            case ElementItems:
                if (itemName == null)
                {
                    return !ExcludeAllElements;
                }
                foreach (SchemaElement element in Elements)
                {
                    // Matching LocalName as well lets a caller pass either form of the name.
                    // itemName is then replaced by the full Name, so later lookups use one form.
                    if (element.Name == itemName || element.LocalName == itemName)
                    {
                        itemName = element.Name;
                        return !element.Exclude;
                    }
                }

                break;

            case AttributeItems:
                if (itemName == null)
                {
                    return !ExcludeAllAttributes;
                }
                foreach (SchemaAttribute attribute in Attributes)
                {
                    if (attribute.Name == itemName || attribute.LocalName == itemName)
                    {
                        itemName = attribute.Name;
                        return !attribute.Exclude;
                    }
                }

                break;

            case ComplexTypeItems:
                if (itemName == null)
                {
                    return !ExcludeAllComplexTypes;
                }
                foreach (SchemaComplexType type in ComplexTypes)
                {
                    if (type.Name == itemName || type.LocalName == itemName)
                    {
                        itemName = type.Name;
                        return !type.Exclude;
                    }
                }

                break;

            case SimpleTypeItems:
                if (itemName == null)
                {
                    return !ExcludeAllSimpleTypes;
                }

                foreach (SchemaSimpleType type in SimpleTypes)
                {
                    if (type.Name == itemName || type.LocalName == itemName)
                    {
                        itemName = type.Name;
                        return !type.Exclude;
                    }
                }

                break;

            // For the generic type kind, complex types are searched before simple types, so a
            // complex type wins when both share a name. On a match itemType is also rewritten: a
            // simple type whose LocalName equals itemName sets itemType to Simple Types and
            // itemName to that type's Name. A null name gives false, since this kind has no
            // blanket flag.
            case Source.TypeItems:
                if (itemName == null)
                {
                    return false;
                }
                foreach (SchemaComplexType type in ComplexTypes)
                {
                    if (type.Name == itemName || type.LocalName == itemName)
                    {
                        itemName = type.Name;
                        itemType = ComplexTypeItems;
                        return !type.Exclude;
                    }
                }

                foreach (SchemaSimpleType type in SimpleTypes)
                {
                    if (type.Name == itemName || type.LocalName == itemName)
                    {
                        itemName = type.Name;
                        itemType = SimpleTypeItems;
                        return !type.Exclude;
                    }
                }
                break;
            }

            return false;
        }

        /// <summary>
        /// Returns a singular display label for each kind. The source kind and the generic Method
        /// Arguments kind have no label and throw ArgumentException, like any unknown value.
        /// </summary>
        public override string GetItemTypeLabel(string itemType)
        {
            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case MethodItems:
                return "Method";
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
            case ParameterItems:
                return "Parameter";
            case ReturnValueItems:
                return "Return Value";
            case InputArgumentItems:
                return "Input Argument";
            case OutputArgumentItems:
                return "Output Argument";
             case FaultItems:
                return "Fault";
            }
        }

        /// <summary>
        /// Maps an item object to its item-type string by runtime type, checked in the order shown.
        /// Any WebServiceSource subclass maps to Sources; anything not listed throws
        /// ArgumentException.
        /// </summary>
        public override string GetTypeOfItem(IDescribable item)
        {
            if (item is WebServiceMethod)
            {
                return MethodItems;
            }

            if (item is WebServiceArgument)
            {
                WebServiceArgument argument = item as WebServiceArgument;

                // Place return values in the common language buckets
                if (argument.Direction == ParameterDirection.Output)
                {
                    if (!argument.IsDocumentArgument)
                    {
                        return ReturnValueItems;
                    }
                    else
                    {
                        return OutputArgumentItems;
                    }
                }
                else
                {
                    if (!argument.IsDocumentArgument)
                    {
                        return ParameterItems;
                    }
                    else
                    {
                        return InputArgumentItems;
                    }
                }
            }

            if (item is WebServiceFault)
            {
                return FaultItems;
            }

            if (item is SchemaElement)
            {
                return ElementItems;
            }

            if (item is SchemaAttribute)
            {
                return AttributeItems;
            }

            if (item is SchemaComplexType)
            {
                return ComplexTypeItems;
            }

            if (item is SchemaSimpleType)
            {
                return SimpleTypeItems;
            }

            if (item is SchemaEnumeration)
            {
                return EnumerationItems;
            }

            if (item is WebServiceSource)
            {
                return Source.Sources;
            }
            throw new ArgumentException("Invalid item", "item");
        }

        /// <summary>
        /// Finds the first web service settings object and the first schema settings object among
        /// the project's output settings, and stops as soon as both are found. Source and method
        /// layouts come from the web service settings and schema kinds from the schema settings.
        /// Other item types throw ArgumentException.
        /// </summary>
        public override List<LayoutSetting> GetItemSettings(Project project, string itemType)
        {
            WebServiceReferenceSettings serviceSettings = null;
            SchemaReferenceSettings schemaSettings = null;

            foreach (object settings in project.GetOutputSettings())
            {
                if (serviceSettings == null)
                {
                    serviceSettings = settings as WebServiceReferenceSettings;
                }

                if (schemaSettings == null)
                {
                    schemaSettings = settings as SchemaReferenceSettings;
                }

                if (serviceSettings != null && schemaSettings != null)
                {
                    break;
                }
            }

            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case Source.Sources:
                return serviceSettings.WebServiceLayoutSettings;
            case MethodItems:
                return serviceSettings.MethodLayoutSettings;
            case ElementItems:
                return schemaSettings.ElementLayoutSettings;
            case AttributeItems:
                return schemaSettings.AttributeLayoutSettings;
            case ComplexTypeItems:
                return schemaSettings.ComplexTypeLayoutSettings;
            case SimpleTypeItems:
                return schemaSettings.SimpleTypeLayoutSettings;
            }
        }

        /// <summary>
        /// Property sets come from the static layout factories and need no project. The kinds
        /// accepted are the same as in GetItemSettings.
        /// </summary>
        public override OrderedDictionary<string, LayoutProperty> GetItemProperties(string itemType)
        {
            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case Source.Sources:
                return WebServiceLayoutFactory.GetWebServiceLayoutProperties();
            case MethodItems:
                return WebServiceLayoutFactory.GetMethodLayoutProperties();
            case ElementItems:
                return SchemaLayoutFactory.GetElementLayoutProperties();
            case AttributeItems:
                return SchemaLayoutFactory.GetAttributeLayoutProperties();
            case ComplexTypeItems:
                return SchemaLayoutFactory.GetComplexTypeLayoutProperties();
            case SimpleTypeItems:
                return SchemaLayoutFactory.GetSimpleTypeLayoutProperties();
            }
        }

        /// <summary>
        /// Same settings lookup as GetItemSettings, but for the five item kinds only. There is no
        /// summary layout for the source itself, so Sources throws ArgumentException.
        /// </summary>
        public override List<LayoutSetting> GetSummarySettings(Project project, string itemType)
        {
            WebServiceReferenceSettings serviceSettings = null;
            SchemaReferenceSettings schemaSettings = null;

            foreach (object settings in project.GetOutputSettings())
            {
                if (serviceSettings == null)
                {
                    serviceSettings = settings as WebServiceReferenceSettings;
                }

                if (schemaSettings == null)
                {
                    schemaSettings = settings as SchemaReferenceSettings;
                }

                if (serviceSettings != null && schemaSettings != null)
                {
                    break;
                }
            }

            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case MethodItems:
                return serviceSettings.MethodSummaryLayoutSettings;
            case ElementItems:
                return schemaSettings.ElementSummaryLayoutSettings;
            case AttributeItems:
                return schemaSettings.AttributeSummaryLayoutSettings;
            case ComplexTypeItems:
                return schemaSettings.ComplexTypeSummaryLayoutSettings;
            case SimpleTypeItems:
                return schemaSettings.SimpleTypeSummaryLayoutSettings;
            }
        }

        /// <summary>
        /// Summary property sets for the same five kinds, taken from the layout factories.
        /// </summary>
        public override OrderedDictionary<string, LayoutProperty> GetSummaryProperties(string itemType)
        {
            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case MethodItems:
                return WebServiceLayoutFactory.GetMethodSummaryLayoutProperties();
            case ElementItems:
                return SchemaLayoutFactory.GetElementSummaryLayoutProperties();
            case AttributeItems:
                return SchemaLayoutFactory.GetAttributeSummaryLayoutProperties();
            case ComplexTypeItems:
                return SchemaLayoutFactory.GetComplexTypeSummaryLayoutProperties();
            case SimpleTypeItems:
                return SchemaLayoutFactory.GetSimpleTypeSummaryLayoutProperties();
            }
        }

        /// <summary>
        /// Returns a new list built from a copy of the backing list, so callers may add or remove
        /// entries without touching the source. The items themselves are shared, and excluded items
        /// are included.
        /// </summary>
        public override List<IDescribable> GetTopLevelItems(string itemType)
        {
            // Return items from the appropriate list
            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case MethodItems:
                return new List<IDescribable>(Methods.ToArray());
            case ElementItems:
                return new List<IDescribable>(Elements.ToArray());
            case AttributeItems:
                return new List<IDescribable>(Attributes.ToArray());
            case ComplexTypeItems:
                return new List<IDescribable>(ComplexTypes.ToArray());
            case SimpleTypeItems:
                return new List<IDescribable>(SimpleTypes.ToArray());
            }
        }

        /// <summary>
        /// itemType decides which cast is applied to item, so passing an object of another class
        /// throws InvalidCastException. For elements, attributes and simple types, subItemType is
        /// ignored and the enumeration values come back. For methods, Parameter gives the
        /// parameters, Return Value a one-entry list holding ReturnValue as it stands, and any
        /// other value the faults. Complex types are not accepted.
        /// </summary>
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType, string subItemType)
        {
            switch (itemType)
            {
            default:
                throw new ArgumentException("Invalid item type", "itemType");
            case ElementItems:
                return new List<IDescribable>(((SchemaElement)item).Enumerations.ToArray());
            case AttributeItems:
                return new List<IDescribable>(((SchemaAttribute)item).Enumerations.ToArray());
            case SimpleTypeItems:
                return new List<IDescribable>(((SchemaSimpleType)item).Enumerations.ToArray());
            case MethodItems:
                if (subItemType == ParameterItems)
                {
                    return new List<IDescribable>(((WebServiceMethod)item).Parameters.ToArray());
                }
                else if (subItemType == ReturnValueItems)
                {
                    return new List<IDescribable>(new IDescribable[] { ((WebServiceMethod)item).ReturnValue });
                }
                else
                {
                    return new List<IDescribable>(((WebServiceMethod)item).Faults.ToArray());
                }
            }
        }

        /// <summary>
        /// Recomputes every item's Exclude flag and the five blanket flags from Filters. For each
        /// kind, a "*" exclude filter sets the blanket flag, and every item starts with that flag
        /// as its Exclude. Then each filter of that kind whose pattern matches the upper-cased item
        /// name sets Exclude again, so the last matching filter in list order wins.
        /// </summary>
        public override void ApplyFilters()
        {
            // Start by allowing everything
            ExcludeAllMethods = false;
            ExcludeAllElements = false;
            ExcludeAllAttributes = false;
            ExcludeAllComplexTypes = false;
            ExcludeAllSimpleTypes = false;

            // Check it we are blanket excluding by type
            foreach (Filter filter in Filters)
            {
                // Pattern is compared as the literal "*". An exclude filter with any other pattern
                // leaves the blanket flag alone and acts only in the per-item pass.
                if (filter.FilterType == FilterType.Exclude && filter.Pattern == "*")
                {
                    switch (filter.ItemType)
                    {
                    case MethodItems:
                        ExcludeAllMethods = true;
                        break;
                    case ElementItems:
                        ExcludeAllElements = true;
                        break;
                    case AttributeItems:
                        ExcludeAllAttributes = true;
                        break;
                    case ComplexTypeItems:
                        ExcludeAllComplexTypes = true;
                        break;
                    case SimpleTypeItems:
                        ExcludeAllSimpleTypes = true;
                        break;
                    }
                }
            }

            foreach (WebServiceMethod method in mMethods)
            {
                method.Exclude = ExcludeAllMethods;
            }

            // Now check out the methods filters
            foreach (WebServiceMethod method in mMethods)
            {
                foreach (Filter filter in Filters)
                {
                    // Names are upper-cased before matching, so for a method named "GetUser" the
                    // RegularExpressionPattern is tested against "GETUSER".
                    if (filter.ItemType == MethodItems &&
                        Regex.IsMatch(method.Name.ToUpper(), filter.RegularExpressionPattern))
                    {
                        method.Exclude = filter.FilterType == FilterType.Exclude;
                        // An include match clears the blanket flag. A "*" exclude plus an include
                        // matching one method leaves that method in and ExcludeAllMethods false.
                        if (!method.Exclude)
                        {
                            ExcludeAllMethods = false;
                        }
                    }
                }
            }
            // Sets the flag when every method ended up excluded or there are no methods.
            // AllItemsFiltered and ValidItem with a null name then treat the kind as fully
            // filtered.
            if (!ExcludeAllMethods)
            {
                bool found = false;
                foreach (WebServiceMethod method in mMethods)
                {
                    if (!method.Exclude)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ExcludeAllMethods = true;
                }
            }

            // Elements, attributes, complex types and simple types repeat the same three steps,
            // each against its own filters and blanket flag.
            foreach (SchemaElement element in mElements)
            {
                element.Exclude = ExcludeAllElements;
            }

            foreach (SchemaElement element in mElements)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == ElementItems &&
                        Regex.IsMatch(element.Name.ToUpper(), filter.RegularExpressionPattern))
                    {
                        element.Exclude = filter.FilterType == FilterType.Exclude;
                        if (!element.Exclude)
                        {
                            ExcludeAllElements = false;
                        }
                    }
                }
            }
            if (!ExcludeAllElements)
            {
                bool found = false;
                foreach (SchemaElement element in mElements)
                {
                    if (!element.Exclude)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ExcludeAllElements = true;
                }
            }

            foreach (SchemaAttribute attribute in mAttributes)
            {
                attribute.Exclude = ExcludeAllAttributes;
            }

            foreach (SchemaAttribute attribute in mAttributes)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == AttributeItems &&
                        Regex.IsMatch(attribute.Name.ToUpper(), filter.RegularExpressionPattern))
                    {
                        attribute.Exclude = filter.FilterType == FilterType.Exclude;
                        if (!attribute.Exclude)
                        {
                            ExcludeAllAttributes = false;
                        }
                    }
                }
            }
            if (!ExcludeAllAttributes)
            {
                bool found = false;
                foreach (SchemaAttribute attribute in mAttributes)
                {
                    if (!attribute.Exclude)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ExcludeAllAttributes = true;
                }
            }

            foreach (SchemaComplexType type in mComplexTypes)
            {
                type.Exclude = ExcludeAllComplexTypes;
            }

            foreach (SchemaComplexType type in mComplexTypes)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == ComplexTypeItems &&
                        Regex.IsMatch(type.Name.ToUpper(), filter.RegularExpressionPattern))
                    {
                        type.Exclude = filter.FilterType == FilterType.Exclude;
                        if (!type.Exclude)
                        {
                            ExcludeAllComplexTypes = false;
                        } 
                    }
                }
            }
            if (!ExcludeAllComplexTypes)
            {
                bool found = false;
                foreach (SchemaComplexType type in mComplexTypes)
                {
                    if (!type.Exclude)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ExcludeAllComplexTypes = true;
                }
            }

            foreach (SchemaSimpleType type in mSimpleTypes)
            {
                type.Exclude = ExcludeAllSimpleTypes;
            }

            foreach (SchemaSimpleType type in mSimpleTypes)
            {
                foreach (Filter filter in Filters)
                {
                    if (filter.ItemType == SimpleTypeItems &&
                        Regex.IsMatch(type.Name.ToUpper(), filter.RegularExpressionPattern))
                    {
                        type.Exclude = filter.FilterType == FilterType.Exclude;
                        if (!type.Exclude)
                        {
                            ExcludeAllSimpleTypes = false;
                        }
                    }
                }
            }
            if (!ExcludeAllSimpleTypes)
            {
                bool found = false;
                foreach (SchemaSimpleType type in mSimpleTypes)
                {
                    if (!type.Exclude)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    ExcludeAllSimpleTypes = true;
                }
            }
        }

        /// <summary>
        /// Produces an annotated copy of a method. The base overload supplies the copy; then
        /// remarks, example, every parameter and fault, and the return value take their text from
        /// annotationMap. Each lookup passes the original's value to GetXml as the fallback.
        /// Parameters and faults are cloned into fresh lists, so writing their descriptions leaves
        /// the item's own lists untouched.
        /// </summary>
        public WebServiceMethod ApplyAnnotations(WebServiceMethod item, Dictionary<string, Annotation> annotationMap,
            string defaultTitle)
        {
            Annotation annotation = null;
            WebServiceMethod copied = base.ApplyAnnotations(item, MethodItems, annotationMap, defaultTitle)
                as WebServiceMethod;

            // Hook in method remarks and example

            annotation = new Annotation(MethodItems, item.Name,
                Annotation.RemarksType);
            // Remarks and example are looked up under the original item's name. The parameter,
            // return value and fault lookups below use the copy's name as parent.
            copied.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            annotation = new Annotation(MethodItems, item.Name, Annotation.ExampleType);
            copied.Example = Annotation.GetXml(annotationMap, annotation, item.Example);

            copied.Parameters = new List<WebServiceArgument>();
            foreach (WebServiceArgument original in item.Parameters)
            {
                WebServiceArgument argument = original.Clone() as WebServiceArgument;

                annotation = new Annotation(ParameterItems, argument.Name,
                    MethodItems, copied.Name, Annotation.DescriptionType);

                if (!annotationMap.ContainsKey(annotation.Key))
                {
                    annotation = new Annotation(ParameterItems, argument.Name,
                        MethodItems, copied.Name, Annotation.DescriptionType);
                }
                argument.Description = Annotation.GetXml(
                   annotationMap, annotation, original.Description);
                copied.Parameters.Add(argument);
            }

            if (copied.ReturnValue != null)
            {
                // Cloned before its description is set, so the annotated text goes on a new object
                // rather than on the one the copy held.
                copied.ReturnValue = copied.ReturnValue.Clone() as WebServiceArgument;
                
                annotation = new Annotation(ReturnValueItems, copied.ReturnValue.Name,
                    MethodItems, copied.Name, Annotation.DescriptionType);

                copied.ReturnValue.Description = Annotation.GetXml(
                    annotationMap, annotation, copied.ReturnValue.Description);
            }

            copied.Faults = new List<WebServiceFault>();
            foreach (WebServiceFault original in item.Faults)
            {
                WebServiceFault fault = original.Clone() as WebServiceFault;

                annotation = new Annotation(FaultItems, fault.Name,
                   MethodItems, copied.Name, Annotation.DescriptionType);

                fault.Description = Annotation.GetXml(annotationMap, annotation, original.Description);

                copied.Faults.Add(fault);
            }

            return copied;
        }

        /// <summary>
        /// Clones the element itself rather than calling the base overload, then lays description,
        /// title, remarks and example from annotationMap over the clone. One Annotation object is
        /// reused, with only its AnnotationType changed between lookups. The title falls back to
        /// defaultTitle, not to the element's own title.
        /// </summary>
        public SchemaElement ApplyAnnotations(SchemaElement item, Dictionary<string, Annotation> annotationMap,
            string defaultTitle)
        {
            SchemaElement copied = item.Clone() as SchemaElement;

            Annotation annotation = new Annotation(ElementItems, item.Name,
                Annotation.DescriptionType);
            copied.Description = Annotation.GetXml(annotationMap, annotation, item.Description);

            annotation.AnnotationType = Annotation.TitleType;
            copied.Title = Annotation.GetText(annotationMap, annotation, defaultTitle);

            annotation.AnnotationType = Annotation.RemarksType;
            copied.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            copied.Enumerations = new List<SchemaEnumeration>();
            foreach (SchemaEnumeration original in item.Enumerations)
            {
                SchemaEnumeration enumeration = original.Clone() as SchemaEnumeration;
                annotation = new Annotation(EnumerationItems, enumeration.Name,
                    ElementItems, copied.Name, Annotation.DescriptionType);

                // An enumeration value with no annotation under this element falls back to the one
                // recorded under the element's simple type, when TypeName is set. Value "Active"
                // of element "status" typed "StatusCode" is looked up under Elements/status, then
                // under Simple Types/StatusCode.
                if (!annotationMap.ContainsKey(annotation.Key) && copied.TypeName != null)
                {
                    annotation = new Annotation(EnumerationItems, enumeration.Name,
                        SimpleTypeItems, copied.TypeName, Annotation.DescriptionType);
                }
                enumeration.Description = Annotation.GetXml(
                    annotationMap, annotation, original.Description);
                copied.Enumerations.Add(enumeration);
            }

            annotation = new Annotation(ElementItems, copied.Name, Annotation.ExampleType);
            copied.Example = Annotation.GetXml(annotationMap, annotation, item.Example);

            return copied;
        }

        /// <summary>
        /// Attributes get the element treatment without the example, with the same fallback from
        /// the attribute's own enumeration annotations to those of its simple type.
        /// </summary>
        public SchemaAttribute ApplyAnnotations(SchemaAttribute item, Dictionary<string, Annotation> annotationMap,
            string defaultTitle)
        {
            SchemaAttribute copied = item.Clone() as SchemaAttribute;

            Annotation annotation = new Annotation(AttributeItems, item.Name,
                Annotation.DescriptionType);
            copied.Description = Annotation.GetXml(annotationMap, annotation, item.Description);

            annotation.AnnotationType = Annotation.TitleType;
            copied.Title = Annotation.GetText(annotationMap, annotation, defaultTitle);

            annotation.AnnotationType = Annotation.RemarksType;
            copied.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            copied.Enumerations = new List<SchemaEnumeration>();
            foreach (SchemaEnumeration original in item.Enumerations)
            {
                SchemaEnumeration enumeration = original.Clone() as SchemaEnumeration;
                annotation = new Annotation(EnumerationItems, enumeration.Name,
                    AttributeItems, copied.Name, Annotation.DescriptionType);

                if (!annotationMap.ContainsKey(annotation.Key) && copied.TypeName != null)
                {
                    annotation = new Annotation(EnumerationItems, enumeration.Name,
                        SimpleTypeItems, copied.TypeName, Annotation.DescriptionType);
                }
                enumeration.Description = Annotation.GetXml(
                    annotationMap, annotation, original.Description);
                copied.Enumerations.Add(enumeration);
            }

            return copied;
        }

        /// <summary>
        /// Simple type enumeration values are looked up only under the type itself, which is where
        /// the element and attribute overloads fall back to.
        /// </summary>
        public SchemaSimpleType ApplyAnnotations(SchemaSimpleType item, Dictionary<string, Annotation> annotationMap,
            string defaultTitle)
        {
            SchemaSimpleType copied = item.Clone() as SchemaSimpleType;

            Annotation annotation = new Annotation(SimpleTypeItems, item.Name, Annotation.DescriptionType);
            copied.Description = Annotation.GetXml(annotationMap, annotation, item.Description);

            annotation.AnnotationType = Annotation.TitleType;
            copied.Title = Annotation.GetText(annotationMap, annotation, defaultTitle);

            annotation.AnnotationType = Annotation.RemarksType;
            copied.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            copied.Enumerations = new List<SchemaEnumeration>();
            foreach (SchemaEnumeration original in item.Enumerations)
            {
                SchemaEnumeration enumeration = original.Clone() as SchemaEnumeration;
                annotation = new Annotation(EnumerationItems, enumeration.Name,
                    SimpleTypeItems, copied.Name, Annotation.DescriptionType);
                enumeration.Description = Annotation.GetXml(
                    annotationMap, annotation, original.Description);
                copied.Enumerations.Add(enumeration);
            }

            return copied;
        }

        /// <summary>
        /// Complex types get only description, title and remarks laid over the clone.
        /// </summary>
        public SchemaComplexType ApplyAnnotations(SchemaComplexType item, Dictionary<string, Annotation> annotationMap,
            string defaultTitle)
        {
            SchemaComplexType copied = item.Clone() as SchemaComplexType;

            Annotation annotation = new Annotation(ComplexTypeItems, item.Name,
                Annotation.DescriptionType);
            copied.Description = Annotation.GetXml(annotationMap, annotation, item.Description);

            annotation.AnnotationType = Annotation.TitleType;
            copied.Title = Annotation.GetText(annotationMap, annotation, defaultTitle);

            annotation.AnnotationType = Annotation.RemarksType;
            copied.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            return copied;
        }

        /// <summary>
        /// The base overload supplies the annotated copy of the source; only the remarks are added
        /// here.
        /// </summary>
        public WebServiceSource ApplyAnnotations(WebServiceSource item, Dictionary<string, Annotation> annotationMap,
            string defaultTitle)
        {
            Annotation annotation = null;
            WebServiceSource copied = base.ApplyAnnotations(item, Source.Sources, annotationMap, defaultTitle)
                as WebServiceSource;
            annotation = new Annotation(Source.Sources, item.Name,
                Annotation.RemarksType);
            copied.Remarks = Annotation.GetXml(annotationMap, annotation, item.Remarks);

            return copied;
        }

        /// <summary>
        /// Parses raw comment text with this source's CommentModel and writes the summary, remarks
        /// and user-defined comments into the given source, which need not be this one. Null
        /// comments change nothing. A missing summary or missing remarks becomes an empty fragment
        /// rather than null.
        /// </summary>
        public void ParseComments(string comments, WebServiceSource source)
        {
            if (comments != null)
            {
                // Parse the comments into a block structure split out
                // by comment element type
                CommentBlock block = CommentBlock.Parse(comments, CommentModel);
                source.Description = block.Summary == null ?
                    DocBookFragment.Empty : block.Summary;
                source.Remarks = block.Remarks == null ?
                    DocBookFragment.Empty : block.Remarks;

                source.UserDefinedComments = block.UserDefined;
            }
        }

        /// <summary>
        /// Parses the comments of an argument or fault: the summary becomes its description and
        /// unknown tags its user-defined comments. Null comments leave the item untouched.
        /// </summary>
        public void ParseComments(string comments, IDescribable item)
        {
            if (comments != null)
            {
                CommentBlock block = CommentBlock.Parse(comments, CommentModel);
                DocBookFragment description = block.Summary == null ? DocBookFragment.Empty : block.Summary;
                WebServiceArgument argument = item as WebServiceArgument;
                WebServiceFault fault = item as WebServiceFault;
                // An item that is neither an argument nor a fault is parsed but left unchanged.
                if (argument != null)
                {
                    argument.Description = description;
                    argument.UserDefinedComments = block.UserDefined;
                }
                else if (fault != null)
                {
                    fault.Description = description;
                    fault.UserDefinedComments = block.UserDefined;
                }
            }
        }

        /// <summary>
        /// Schema items get a topic id made of their encoded item type, a dot, and the requalified
        /// name. An element named N in a source named S gives EncodeTopic("Elements") + "." +
        /// EncodeTopic(S) + "#" + EncodeTopic(N). Methods and all other items go to the base
        /// implementation.
        /// </summary>
        public override string GenerateTopicReference(IDescribable item)
        {
            string itemId = EncodeTopic(GetTypeOfItem(item));

            if (item is SchemaElement)
            {
                return itemId + "." + RequalifyReference(((SchemaElement)item).Name);
            }
            if (item is SchemaAttribute)
            {
                return itemId + "." + RequalifyReference(((SchemaAttribute)item).Name);
            }
            if (item is SchemaComplexType)
            {
                return itemId + "." + RequalifyReference(((SchemaComplexType)item).Name);
            }
            if (item is SchemaSimpleType)
            {
                return itemId + "." + RequalifyReference(((SchemaSimpleType)item).Name);
            }
            return base.GenerateTopicReference(item);
        }

        /// <summary>
        /// Joins this source's encoded Name and the encoded item name with "#", so the reference
        /// carries the owning source as well as the item.
        /// </summary>
        public string RequalifyReference(string name)
        {
            return EncodeTopic(Name) + "#" + EncodeTopic(name);
        }

        /// <summary>
        /// Yields a list of all item references in the source
        /// </summary>
        public List<ItemReferer> GetReferences()
        {
            List<ItemReferer> list = new List<ItemReferer>();

            foreach (WebServiceMethod method in Methods)
            {
                // Builds one referer per method, named after the source and the method joined by a
                // hyphen, as in "Orders-GetUser". It is kept only if at least one reference was
                // found. Exclude flags are not consulted here.
                ItemReferer referer = new ItemReferer();
                referer.RefererName = Name + "-" + method.Name;
                referer.RefererType = MethodItems;

                if (method.ReturnValue != null)
                {
                    if (method.ReturnValue.Element != null)
                    {
                        ItemReference reference = new ItemReference(
                            method.ReturnValue.Element, ElementItems);
                        referer.References.Add(reference);
                    }

                    if (method.ReturnValue.Type != null)
                    {
                        ItemReference reference = new ItemReference(
                            method.ReturnValue.Type, SimpleTypeItems);
                        referer.References.Add(reference);
                    }
                }

                foreach (WebServiceArgument parameter in method.Parameters)
                {
                    if (parameter.Element != null)
                    {
                        ItemReference reference = new ItemReference(
                            parameter.Element, ElementItems);
                        referer.References.Add(reference);
                    }

                    if (parameter.Type != null)
                    {
                        ItemReference reference = new ItemReference(
                            parameter.Type, SimpleTypeItems);
                        referer.References.Add(reference);
                    }
                }

                foreach (WebServiceFault fault in method.Faults)
                {
                    if (fault.Element != null)
                    {
                        ItemReference reference = new ItemReference(
                            fault.Element, ElementItems);
                        referer.References.Add(reference);
                    }

                    if (fault.Type != null)
                    {
                        ItemReference reference = new ItemReference(
                            fault.Type, SimpleTypeItems);
                        referer.References.Add(reference);
                    }
                }

                if (referer.References.Count > 0)
                {
                    list.Add(referer);
                }
            }

            return list;
        }
    }
}
