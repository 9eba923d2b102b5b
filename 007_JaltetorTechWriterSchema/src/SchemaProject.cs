/*
 * Holds the settings of an XML Schema reference project: a flat set of boolean include, merge and
 * omit flags, the list of sources and a namespace list, all saved and loaded through
 * XmlSerializer. The constructor turns most include flags on, so an older project file that lacks
 * those elements still reads back with them on, because XmlSerializer only sets the members that
 * appear in the XML. Serialize and Open build the same XmlAttributeOverrides from the registered
 * source types, so the Sources array can write and read each derived source class. Upgrade
 * rewrites names and annotation XML in version 7.0 files, once per instance. UpgradeSettings turns
 * the flags into a SchemaReferenceSettings made of ordered layout sections and column widths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;


namespace Jaltetor.TechWriter.Schema
{
/// <summary>
/// Serialized as a whole through XmlSerializer (see Serialize and Open). The same flags are also
/// read back by UpgradeSettings to build layout settings.
/// </summary>
[Serializable()]
public class SchemaProject : Project, ISchemaProject, ISchemaReferenceSettings
{
	public SchemaProject()
	{
		// Default to include comments, supporting previous product releases
		// that did not include these fields.

		IncludeSchemaComments = true;
		// Some flags are not set here and so start false: IncludeElementExample,
		// IncludeElementDefault, IncludeContentModelDefault, IncludeElementNillable,
		// OmitAttributeTopics and the four Merge flags.
		IncludeElementComments = true;
		this.IncludeElementType = true;
		this.IncludeAttributeComments = true;
		this.IncludeComplexTypeComments = true;
		this.IncludeSimpleTypeComments = true;
		this.IncludeContentModelType = true;
		this.IncludeContentModelOccurs = true;
		this.IncludeContentModelComments = true;
		this.IncludeAttributeType = true;
		this.IncludeComplexTypeBaseType = true;
		this.IncludeSimpleTypeBaseType = true;
		this.IncludeElementEnumerations = true;
		this.IncludeEnumerationComments = true;
		this.IncludeSimpleTypeEnumerations = true;
		this.IncludeElementDefinition = true;
		this.IncludeComplexTypeDefinition = true;
		this.IncludeSimpleTypeDefinition = true;
		this.IncludeAttributeRequired = true;
		this.IncludeAttributeDefault = true;
		this.IncludeElementRestrictions = true;
		this.IncludeSimpleTypeRestrictions = true;
		this.IncludeContentModelCompositor = true;
		this.IncludeAttributeDefinition = true;
		this.IncludeAttributeEnumerations = true;
		this.IncludeAttributeRestrictions = true;
		this.IncludeNamespaceDefinition = true;
		this.IncludeNamespacePrefix = true;
		this.IncludePrefixOnObjects = true;
		this.IncludeComplexTypeReferences = true;
		this.IncludeSimpleTypeReferences = true;
		this.IncludeAttributeReferences = true;
		this.IncludeElementReferences = true;
		this.SortNonSequencedContents = true;
		this.IncludeSchemaRemarks = true;
		this.IncludeElementRemarks = true;
		this.IncludeAttributeRemarks = true;
		this.IncludeComplexTypeRemarks = true;
		this.IncludeSimpleTypeRemarks = true;
		ApplyDefinitionStyles = true;

		// Load clears this list again, so the namespaces only hold what is gathered after the most
		// recent Load.
		mNamespaces = new List<SchemaNamespace>();
	}
	#region Properties

	/// <summary>
	/// Backing list for Sources. Title reads it to choose between a single-source title and the
	/// project name.
	/// </summary>
	private List<Source> mSources = new List<Source>();
	private bool mIncludeElementComments;
	private bool mIncludeElementType;
	private bool mIncludeElementExample;
	private bool mIncludeElementEnumerations;
	private bool mIncludeElementRestrictions;
	private bool mIncludeElementDefinition;
	private bool mIncludeAttributeComments;
	private bool mIncludeAttributeType;
	private bool mIncludeAttributeEnumerations;
	private bool mIncludeAttributeRestrictions;
	private bool mIncludeAttributeDefinition;
	private bool mIncludeNamespaceDefinition;
	private bool mIncludeNamespacePrefix;
	private bool mIncludePrefixOnObjects;
	private bool mIncludeEnumerationComments;
	private bool mIncludeComplexTypeComments;
	private bool mIncludeSimpleTypeComments;
	private bool mIncludeContentModelType;
	private bool mIncludeContentModelDefault;
	private bool mIncludeContentModelOccurs;
	private bool mIncludeContentModelComments;
	private bool mIncludeContentModelCompositor;
	private bool mIncludeComplexTypeBaseType;
	private bool mIncludeSimpleTypeBaseType;
	private bool mIncludeSimpleTypeEnumerations;
	private bool mIncludeComplexTypeDefinition;
	private bool mIncludeSimpleTypeDefinition;
	private bool mIncludeAttributeRequired;
	private bool mIncludeAttributeDefault;
	private bool mIncludeElementDefault;
	private bool mIncludeSimpleTypeRestrictions;
	private bool mIncludeSimpleTypeReferences;
	private bool mIncludeComplexTypeReferences;
	private bool mIncludeElementReferences;
	private bool mIncludeAttributeReferences;
	private bool mIncludeSchemaComments;
	private bool mIncludeSchemaRemarks;
	private bool mIncludeElementRemarks;
	private bool mIncludeAttributeRemarks;
	private bool mIncludeComplexTypeRemarks;
	private bool mIncludeSimpleTypeRemarks;
	private bool mIncludeElementNillable;
	private bool mOmitAttributeTopics;
	private bool mMergeAttributeTopics;
	private bool mMergeElementTopics;
	private bool mMergeComplexTypeTopics;
	private bool mMergeSimpleTypeTopics;
	private bool mSortNonSequencedContents;
	private bool mApplyDefinitionStyles;
	private List<SchemaNamespace> mNamespaces;

	/// <summary>
	/// Because XmlElement is placed on a list, each SchemaNamespace is written as a repeated
	/// Namespace element directly under the project element, with no wrapping array element.
	/// </summary>
	[XmlElement(ElementName = "Namespace", Type = typeof(SchemaNamespace))]
	public List<SchemaNamespace> Namespaces
	{
		get { return mNamespaces; }
		set { mNamespaces = value; }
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

	/// <summary>
	/// Read in two places in UpgradeSettings: it adds the Description column of the element summary
	/// table and the Description section of each element topic.
	/// </summary>
	public bool IncludeElementComments
	{
		get { return mIncludeElementComments; }
		set { mIncludeElementComments = value; }
	}

	/// <summary>
	/// Read in four places in UpgradeSettings: the Description columns of both attributes tables
	/// and of the attribute summary, and the Description section of each attribute topic.
	/// </summary>
	public bool IncludeAttributeComments
	{
		get { return mIncludeAttributeComments; }
		set { mIncludeAttributeComments = value; }
	}

	public bool IncludeNamespaceDefinition
	{
		get { return mIncludeNamespaceDefinition; }
		set { mIncludeNamespaceDefinition = value; }
	}

	public bool IncludeNamespacePrefix
	{
		get { return mIncludeNamespacePrefix; }
		set { mIncludeNamespacePrefix = value; }
	}

	public bool IncludePrefixOnObjects
	{
		get { return mIncludePrefixOnObjects; }
		set { mIncludePrefixOnObjects = value; }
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

	/// <summary>
	/// Only takes effect inside an enabled Enumerations section, where it adds a 65-wide
	/// Description column beside the 35-wide Name column. This holds for element, attribute and
	/// simple type topics alike.
	/// </summary>
	public bool IncludeEnumerationComments
	{
		get { return mIncludeEnumerationComments; }
		set { mIncludeEnumerationComments = value; }
	}


	public bool IncludeComplexTypeDefinition
	{
		get { return mIncludeComplexTypeDefinition; }
		set { mIncludeComplexTypeDefinition = value; }
	}

	public bool IncludeSimpleTypeDefinition
	{
		get { return mIncludeSimpleTypeDefinition; }
		set { mIncludeSimpleTypeDefinition = value; }
	}


	public bool IncludeElementDefinition
	{
		get { return mIncludeElementDefinition; }
		set { mIncludeElementDefinition = value; }
	}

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

	public bool IncludeElementDefault
	{
		get { return mIncludeElementDefault; }
		set { mIncludeElementDefault = value; }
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
	/// Inverted by UpgradeSettings into both OmitElementCompositors and OmitComplexTypeCompositors.
	/// Setting it false therefore hides compositors in both kinds of topic.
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

	public bool IncludeAttributeDefinition
	{
		get { return mIncludeAttributeDefinition; }
		set { mIncludeAttributeDefinition = value; }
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

	public bool IncludeSchemaComments
	{
		get { return mIncludeSchemaComments; }
		set { mIncludeSchemaComments = value; }
	}

	public bool IncludeSchemaRemarks
	{
		get { return mIncludeSchemaRemarks; }
		set { mIncludeSchemaRemarks = value; }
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

	public bool ApplyDefinitionStyles
	{
		get { return mApplyDefinitionStyles; }
		set { mApplyDefinitionStyles = value; }
	}

	/// <summary>
	/// Computed, not stored, so it is excluded from XML and the setter ignores what it is given.
	/// With exactly one source named "orders" it returns "orders XML Schema Reference". With zero
	/// or several sources it falls back to Name, and it returns null when Path is also null.
	/// </summary>
	[XmlIgnore()]
	public override string Title
	{
		get
		{
			if (mSources.Count == 1)
				return mSources[0].Name + " XML Schema Reference";
			else if (Name != null)
				return Name + " XML Schema Reference";
			return null;
		}
		set
		{
		}
	}

	/// <summary>
	/// Always a new fragment with fixed text. The setter discards its value and the property is
	/// never written to XML.
	/// </summary>
	[XmlIgnore()]
	public override DocBookFragment Description
	{
		get
		{
			return new DocBookFragment("This document contains XML Schema references for the following schemas.");
		}
		set
		{
		}
	}

	public bool IncludeElementType
	{
		get { return mIncludeElementType; }
		set { mIncludeElementType = value; }
	}

	public bool IncludeElementExample
	{
		get { return mIncludeElementExample; }
		set { mIncludeElementExample = value; }
	}

	public bool IncludeContentModelType
	{
		get { return mIncludeContentModelType; }
		set { mIncludeContentModelType = value; }
	}

	public bool IncludeContentModelDefault
	{
		get { return mIncludeContentModelDefault; }
		set { mIncludeContentModelDefault = value; }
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

	public bool SortNonSequencedContents
	{
		get { return mSortNonSequencedContents; }
		set { mSortNonSequencedContents = value; }
	}

	/// <summary>
	/// Adds a 15-wide Nillable column to the content model tables of both element and complex type
	/// topics. It starts false because the constructor leaves it unset.
	/// </summary>
	public bool IncludeElementNillable
	{
		get { return mIncludeElementNillable; }
		set { mIncludeElementNillable = value; }
	}

	#endregion

	#region Overridden methods

	/// <summary>
	/// Derived from Path, for example a project saved as "Books.tw" has Name "Books". Null when
	/// Path is null, which also makes Title fall back to null and ToString return null.
	/// </summary>
	[XmlIgnore()]
	[Browsable(false)]
	public override string Name
	{
		get
		{
			if (Path == null)
				return null;
			return System.IO.Path.GetFileNameWithoutExtension(Path);
		}
	}

	/// <summary>
	/// These four item mappings name the element for each source class inside the Sources array.
	/// Serialize and Open also pass overrides keyed to Project's Sources member, built from the
	/// registered source types.
	/// </summary>
	[XmlArrayItem(typeof(DtdSource))]
	[XmlArrayItem(typeof(XsdSource))]
	[XmlArrayItem(typeof(JsonSource))]
	[XmlArrayItem(typeof(XmlSource))]
	[Browsable(false)]
	public override List<Source> Sources
	{
		get { return mSources; }
		set { mSources = value; }
	}

	public override string ToString()
	{
		if (Name != null)
			return "Project '" + Name + "'";
		return null;
	}

	/// <summary>
	/// The list of controls comes entirely from SchemaReferenceContent, based on the current
	/// Sources. The project adds none of its own.
	/// </summary>
	public override IOptionsControl[] GetOptionsControls()
	{
		List<IOptionsControl> list = new List<IOptionsControl>();

		SchemaReferenceContent.GetOptionsControls(Sources, list);

		return list.ToArray();
	}

	/// <summary>
	/// Only the namespace list is reset here; sources and flags are left as they are.
	/// </summary>
	public override void Load()
	{
		mNamespaces.Clear();
	}

	/// <summary>
	/// Set at the end of Upgrade whether or not any rewriting happened, so later calls on the same
	/// instance return at once. This keeps the rewrite from being applied twice.
	/// </summary>
	private bool mUpgraded;

	/// <summary>
	/// Rewrites only projects whose Version is exactly 7.0. Any other version just marks the
	/// instance as upgraded.
	/// </summary>
	public override void Upgrade()
	{
		if (mUpgraded)
			return;

		if (Version == 7.0)
		{
			// Remove the namespace prefix from names appearing in URLs.

			foreach (SchemaSource source in Sources)
			{
				// Only sources whose target namespace has a non-empty prefix have names rewritten.
				// The DocBook attribute pass below runs for every source.
				if (source.TargetNamespace != null && source.TargetNamespace.Prefix != null && source.TargetNamespace.Prefix.Length > 0)
				{
    				// Filters.

				    foreach (Filter filter in source.Filters)
				    {
					    // With prefix "po", the pattern "po:order" matches "po:" and Substring(3)
					    // leaves "order". Pattern is dereferenced without a null check, so it must
					    // be set.
					    if (filter.Pattern.StartsWith(source.TargetNamespace.Prefix + ":"))
						    filter.Pattern = filter.Pattern.Substring(source.TargetNamespace.Prefix.Length + 1);

					    // Qualified names inside bracketed qualifiers are stripped anywhere in the
					    // pattern, for example "[type po:Address]" becomes "[type Address]". Only
					    // the type, element and group forms are handled.
					    filter.Pattern = filter.Pattern.Replace("[type " + source.TargetNamespace.Prefix + ":", "[type ");
					    filter.Pattern = filter.Pattern.Replace("[element " + source.TargetNamespace.Prefix + ":", "[element ");
					    filter.Pattern = filter.Pattern.Replace("[group " + source.TargetNamespace.Prefix + ":", "[group ");
				    }

    				// Annotations.

				    foreach (Annotation annotation in source.Annotations)
				    {
					    // The same stripping is applied to the annotation's own name. ItemName is
					    // used without a null check.
					    if (annotation.ItemName.StartsWith(source.TargetNamespace.Prefix + ":"))
						    annotation.ItemName = annotation.ItemName.Substring(source.TargetNamespace.Prefix.Length + 1);

					    annotation.ItemName = annotation.ItemName.Replace("[type " + source.TargetNamespace.Prefix + ":", "[type ");
					    annotation.ItemName = annotation.ItemName.Replace("[element " + source.TargetNamespace.Prefix + ":", "[element ");
					    annotation.ItemName = annotation.ItemName.Replace("[group " + source.TargetNamespace.Prefix + ":", "[group ");

					    // ParentName may be null, and then it is left alone.
					    if (annotation.ParentName != null)
					    {
						    if (annotation.ParentName.StartsWith(source.TargetNamespace.Prefix + ":"))
							    annotation.ParentName = annotation.ParentName.Substring(source.TargetNamespace.Prefix.Length + 1);

						    annotation.ParentName = annotation.ParentName.Replace("[type " + source.TargetNamespace.Prefix + ":", "[type ");
						    annotation.ParentName = annotation.ParentName.Replace("[element " + source.TargetNamespace.Prefix + ":", "[element ");
						    annotation.ParentName = annotation.ParentName.Replace("[group " + source.TargetNamespace.Prefix + ":", "[group ");
					    }
				    }
				}

				// The DocBook namespace is objectionable in TechWriter.

				foreach (Annotation annotation in source.Annotations)
				{
					// Annotations that carry no XML are skipped.
					if (annotation.Xml == null)
						continue;
					foreach (XmlNode topNode in annotation.Xml.Nodes)
					{
						// "//@*" is an absolute path, so it selects every attribute in topNode's
						// whole owner document, not just those under topNode. When several top
						// nodes share a document, the later passes find nothing left to replace.
						XmlNodeList nodes = topNode.SelectNodes("//@*");
						foreach (XmlNode attributeNode in nodes)
						{
							if (attributeNode.NamespaceURI == "http://docbook.org/ns/docbook")
							{
								// CreateAttribute with only a local name makes an attribute with
								// no namespace. The value is copied across so only the namespace
								// is lost.
								XmlAttribute newAttribute = topNode.OwnerDocument.CreateAttribute(attributeNode.LocalName);
								newAttribute.Value = attributeNode.Value;
								// The parent axis of an attribute is its owning element, so ".."
								// returns the element that carries the attribute.
								XmlNode elementNode = ((XmlAttribute)attributeNode).SelectSingleNode("..");
								elementNode.Attributes.Remove((XmlAttribute)attributeNode);
								// Append puts the new attribute at the end of the collection. If
								// the element already has an unqualified attribute with the same
								// name, Append removes that one first.
								elementNode.Attributes.Append(newAttribute);
							}
						}
					}
				}
			}

			// The same DocBook attribute rewrite is applied to the project-level Annotations,
			// which are not tied to any source.
			foreach (Annotation annotation in Annotations)
			{
				if (annotation.Xml == null)
					continue;
				foreach (XmlNode topNode in annotation.Xml.Nodes)
				{
					XmlNodeList nodes = topNode.SelectNodes("//@*");
					foreach (XmlNode attributeNode in nodes)
					{
						if (attributeNode.NamespaceURI == "http://docbook.org/ns/docbook")
						{
							XmlAttribute newAttribute = topNode.OwnerDocument.CreateAttribute(attributeNode.LocalName);
							newAttribute.Value = attributeNode.Value;
							XmlNode elementNode = (attributeNode as XmlAttribute).SelectSingleNode("..");
							elementNode.Attributes.Remove(attributeNode as XmlAttribute);
							elementNode.Attributes.Append(newAttribute);
						}
					}
				}
			}
		}

		mUpgraded = true;
	}
	#endregion

	#region Serialization

	/// <summary>
	/// GetType() is used rather than typeof(SchemaProject), so a derived class is serialized with
	/// its own members. The same overrides as Open are used, so the file can be read back.
	/// </summary>
	public override void Serialize(XmlWriter writer)
	{
		if (writer == null)
			throw new ArgumentNullException("writer");

		// Serialize the object to the stream.

		var options = GetSerializationOverrides();
		XmlSerializer serializer = new XmlSerializer(GetType(), options);
		serializer.Serialize(writer, this);
	}

	/// <summary>
	/// If the factory reports N source types, the Sources array gets N item mappings. The element
	/// name of each entry then tells XmlSerializer which ProviderType to create when reading.
	/// </summary>
	private static XmlAttributeOverrides GetSerializationOverrides()
	{
		Dictionary<string, SourceType> types = SchemaSourceFactory.GetSourceTypes();

		XmlAttributeOverrides options = new XmlAttributeOverrides();
		XmlAttributes overrides = new XmlAttributes();

		// Add a override items array to the overrides using the tags from each provider.
		// This is needed to support the Xml serializer reading and writing derived types.

		overrides.XmlArray = new XmlArrayAttribute("Sources");
		foreach (SourceType type in types.Values)
		{
			// Tag becomes the XML element name of an array item, and ProviderType is the class
			// written or created for it.
			XmlArrayItemAttribute item = new XmlArrayItemAttribute(type.Tag, type.ProviderType);
			overrides.XmlArrayItems.Add(item);
		}

		// The overrides are keyed to Project's Sources member and replace its XML attributes
		// during this serializer's work.
		options.Add(typeof(Project), "Sources", overrides);

		return options;
	}

	#endregion

	#region Other methods

	/// <summary>
	/// Opens a project from a file.
	/// </summary>
	/// <param name="path">A path to an XML project file.</param>
	/// <returns>The project codified by the project file.</returns>
	public static SchemaProject Open(string path)
	{
		// Must match the overrides used in Serialize, or derived source elements written there
		// would not be recognized on reading.
		var options = GetSerializationOverrides();
		// The "as" cast returns null if the loaded object is not a SchemaProject.
		return Project.Open(path, typeof(SchemaProject), options) as SchemaProject;
	}

	#endregion

	#region Abstract methods

	/// <summary>
	/// MemberwiseClone is shallow, so the clone shares the same Sources and Namespaces list objects
	/// with the original. Adding to one also changes the other.
	/// </summary>
	public override IDescribable Clone()
	{
		return MemberwiseClone() as IDescribable;
	}

	/// <summary>
	/// Always throws, so callers must not build through this project type.
	/// </summary>
	public override bool Build(IProductLicense license, string outputName, bool view)
	{
		throw new NotSupportedException();
	}

	#endregion

	#region Methods

	public override SortedDictionary<string, string> GetLanguageText(string customFile)
	{
		return SchemaSource.GetLanguageText(customFile);
	}

	/// <summary>
	/// Builds a new SchemaReferenceSettings from the flags. Each layout list keeps sections in the
	/// order they are added here, which becomes their order in a topic. Some sections are added
	/// whatever the flags say: the schema See Also section, both parts of each summary layout, and
	/// the attributes and content model tables in element and complex type topics.
	/// </summary>
	public SchemaReferenceSettings UpgradeSettings()
	{
		SchemaReferenceSettings options = new SchemaReferenceSettings();

		SchemaLayoutSetting style;

		// Setup the schema layout.

		if (IncludeSchemaComments)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
			// Summary and schema descriptions always omit missing text, unlike the topic
			// descriptions below.
			style.OmitMissing = true;
			options.SchemaLayoutSettings.Add(style);
		}
		if (IncludeSchemaRemarks)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
			style.OmitMissing = true;
			options.SchemaLayoutSettings.Add(style);
		}
		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.SeeAlso);
		options.SchemaLayoutSettings.Add(style);

		// Setup the element summary layout.

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
		style.OmitMissing = true;
		options.ElementSummaryLayoutSettings.Add(style);

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Elements);
		// The nominal widths are Name 35 and, when element comments are on, Description 65. They
		// go through AdjustColumnWidths before the section is added.
		style.AddSetting(SchemaLayoutPropertyType.Name, 35);
		if (IncludeElementComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 65);
		}
		LayoutControl.AdjustColumnWidths(style.Settings);
		options.ElementSummaryLayoutSettings.Add(style);

		// Setup the element layout.

		options.OmitElementCompositors = !IncludeContentModelCompositor;

		if (IncludeElementComments)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
			// When MarkMissingDescriptions is true, the description section is kept even for
			// elements that have no description. The same rule applies to attribute, complex type
			// and simple type descriptions.
			style.OmitMissing = !MarkMissingDescriptions;
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementType)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
			style.OmitMissing = true;
			options.ElementLayoutSettings.Add(style);
		}

		// Attributes with table.

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
		// Only the NameReference column is always present. With all four attribute flags on, the
		// nominal widths are 25+25+20+25+50 = 145 before AdjustColumnWidths; with none, they are
		// just 25.
		style.OmitMissing = true;
		style.AddSetting(SchemaLayoutPropertyType.NameReference, 25);
		if (IncludeAttributeType)
		{
			style.AddSetting(SchemaLayoutPropertyType.Type, 25);
		}
		if (IncludeAttributeRequired)
		{
			style.AddSetting(SchemaLayoutPropertyType.Required, 20);
		}
		if (IncludeAttributeDefault)
		{
			style.AddSetting(SchemaLayoutPropertyType.DefaultValue, 25);
		}
		if (IncludeAttributeComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 50);
		}
		LayoutControl.AdjustColumnWidths(style.Settings);
		options.ElementLayoutSettings.Add(style);

		// Always added. Component is its only fixed column, and Type, Occurrences, Nillable and
		// Description depend on their flags.
		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ContentModel);
		style.OmitMissing = true;
		style.AddSetting(SchemaLayoutPropertyType.Component, 25);
		if (IncludeContentModelType)
		{
			style.AddSetting(SchemaLayoutPropertyType.Type, 25);
		}
		if (IncludeContentModelOccurs)
		{
			style.AddSetting(SchemaLayoutPropertyType.Occurrences, 15);
		}
		if (IncludeElementNillable)
		{
			style.AddSetting(SchemaLayoutPropertyType.Nillable, 15);
		}
		if (IncludeContentModelComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 50);
		}
		options.ElementLayoutSettings.Add(style);

		if (IncludeElementRestrictions)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
			style.OmitMissing = true;
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementDefault)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.DefaultValue);
			style.OmitMissing = true;
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementEnumerations)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 35);
			if (IncludeEnumerationComments)
			{
				style.AddSetting(SchemaLayoutPropertyType.Description, 65);
			}
			LayoutControl.AdjustColumnWidths(style.Settings);
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementReferences)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 100);
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementRemarks)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
			style.OmitMissing = true;
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementExample)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Example);
			style.OmitMissing = true;
			options.ElementLayoutSettings.Add(style);
		}
		if (IncludeElementDefinition)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
			options.ElementLayoutSettings.Add(style);
		}

		// Setup the attribute summary layout.

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
		// Attribute summary, built in the same way as the element summary.
		style.OmitMissing = true;
		options.AttributeSummaryLayoutSettings.Add(style);

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
		style.AddSetting(SchemaLayoutPropertyType.Name, 35);
		if (IncludeAttributeComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 65);
		}
		LayoutControl.AdjustColumnWidths(style.Settings);
		options.AttributeSummaryLayoutSettings.Add(style);

		// Attribute topics get no attributes or content model table, only sections for the
		// attribute itself.
		if (IncludeAttributeComments)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
			style.OmitMissing = !MarkMissingDescriptions;
			options.AttributeLayoutSettings.Add(style);
		}
		if (IncludeAttributeType)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
			style.OmitMissing = true;
			options.AttributeLayoutSettings.Add(style);
		}
		if (IncludeAttributeRestrictions)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
			style.OmitMissing = true;
			options.AttributeLayoutSettings.Add(style);
		}
		if (IncludeAttributeEnumerations)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 35);
			if (IncludeEnumerationComments)
			{
				style.AddSetting(SchemaLayoutPropertyType.Description, 65);
			}
			LayoutControl.AdjustColumnWidths(style.Settings);
			options.AttributeLayoutSettings.Add(style);
		}
		if (IncludeAttributeReferences)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 100);
			options.AttributeLayoutSettings.Add(style);
		}
		if (IncludeAttributeRemarks)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
			style.OmitMissing = true;
			options.AttributeLayoutSettings.Add(style);
		}
		if (IncludeAttributeDefinition)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
			style.OmitMissing = true;
			options.AttributeLayoutSettings.Add(style);
		}

		// Setup the complex type summary layout.

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
		style.OmitMissing = true;
		options.ComplexTypeSummaryLayoutSettings.Add(style);

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ComplexTypes);
		style.AddSetting(SchemaLayoutPropertyType.Name, 35);
		if (IncludeComplexTypeComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 65);
		}
		LayoutControl.AdjustColumnWidths(style.Settings);
		options.ComplexTypeSummaryLayoutSettings.Add(style);

		// Setup the complex type layout.

		options.OmitComplexTypeCompositors = !IncludeContentModelCompositor;

		// Complex type topics reuse the element pattern: description, base type, then the same
		// attributes and content model tables.
		if (IncludeComplexTypeComments)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
			style.OmitMissing = !MarkMissingDescriptions;
			options.ComplexTypeLayoutSettings.Add(style);
		}
		if (IncludeComplexTypeBaseType)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
			style.OmitMissing = true;
			options.ComplexTypeLayoutSettings.Add(style);
		}
		// Same columns and nominal widths as the element attributes table, driven by the same
		// attribute flags.
		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Attributes);
		style.OmitMissing = true;
		style.AddSetting(SchemaLayoutPropertyType.NameReference, 25);
		if (IncludeAttributeType)
		{
			style.AddSetting(SchemaLayoutPropertyType.Type, 25);
		}
		if (IncludeAttributeRequired)
		{
			style.AddSetting(SchemaLayoutPropertyType.Required, 20);
		}
		if (IncludeAttributeDefault)
		{
			style.AddSetting(SchemaLayoutPropertyType.DefaultValue, 25);
		}
		if (IncludeAttributeComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 50);
		}
		LayoutControl.AdjustColumnWidths(style.Settings);
		options.ComplexTypeLayoutSettings.Add(style);

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ContentModel);
		style.OmitMissing = true;
		style.AddSetting(SchemaLayoutPropertyType.Component, 25);
		if (IncludeContentModelType)
		{
			style.AddSetting(SchemaLayoutPropertyType.Type, 25);
		}
		if (IncludeContentModelOccurs)
		{
			style.AddSetting(SchemaLayoutPropertyType.Occurrences, 15);
		}
		if (IncludeElementNillable)
		{
			style.AddSetting(SchemaLayoutPropertyType.Nillable, 15);
		}
		if (IncludeContentModelComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 50);
		}
		options.ComplexTypeLayoutSettings.Add(style);

		if (IncludeComplexTypeReferences)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 100);
			options.ComplexTypeLayoutSettings.Add(style);
		}
		if (IncludeComplexTypeRemarks)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
			style.OmitMissing = true;
			options.ComplexTypeLayoutSettings.Add(style);
		}
		if (IncludeComplexTypeDefinition)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
			style.OmitMissing = true;
			options.ComplexTypeLayoutSettings.Add(style);
		}

		// Setup the simple type summary layout.

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
		// Simple type summary, in the same form as the other summaries.
		style.OmitMissing = true;
		options.SimpleTypeSummaryLayoutSettings.Add(style);

		style = new SchemaLayoutSetting(SchemaLayoutPropertyType.SimpleTypes);
		style.AddSetting(SchemaLayoutPropertyType.Name, 35);
		if (IncludeSimpleTypeComments)
		{
			style.AddSetting(SchemaLayoutPropertyType.Description, 65);
		}
		LayoutControl.AdjustColumnWidths(style.Settings);
		options.SimpleTypeSummaryLayoutSettings.Add(style);

		// Setup the simple type layout.

		if (IncludeSimpleTypeComments)
		{
			// Simple type topics have no attributes or content model tables.
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Description);
			style.OmitMissing = !MarkMissingDescriptions;
			options.SimpleTypeLayoutSettings.Add(style);
		}
		if (IncludeSimpleTypeBaseType)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Type);
			style.OmitMissing = true;
			options.SimpleTypeLayoutSettings.Add(style);
		}
		if (IncludeSimpleTypeRestrictions)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Restrictions);
			style.OmitMissing = true;
			options.SimpleTypeLayoutSettings.Add(style);
		}
		if (IncludeSimpleTypeEnumerations)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Enumerations);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 35);
			if (IncludeEnumerationComments)
			{
				style.AddSetting(SchemaLayoutPropertyType.Description, 65);
			}
			LayoutControl.AdjustColumnWidths(style.Settings);
			options.SimpleTypeLayoutSettings.Add(style);
		}
		if (IncludeSimpleTypeReferences)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.ReferencedBy);
			style.OmitMissing = true;
			style.AddSetting(SchemaLayoutPropertyType.Name, 100);
			options.SimpleTypeLayoutSettings.Add(style);
		}
		if (IncludeSimpleTypeRemarks)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Remarks);
			style.OmitMissing = true;
			options.SimpleTypeLayoutSettings.Add(style);
		}
		if (IncludeSimpleTypeDefinition)
		{
			style = new SchemaLayoutSetting(SchemaLayoutPropertyType.Definition);
			style.OmitMissing = true;
			options.SimpleTypeLayoutSettings.Add(style);
		}

		// Each call returns a new object, and later changes to the flags do not affect it.
		return options;
	}

	#endregion
}
}
