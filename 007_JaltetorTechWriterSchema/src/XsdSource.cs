/*
 * Reads an XML Schema from SchemaPath into the element, attribute, complex type and simple type
 * lists of the base SchemaSource, following includes, imports and redefines. It can also write
 * edited annotation text back into a copy of an XSD file. Load(project) parses the root file into
 * an XmlDocument so LoadDefinition can copy raw declaration XML, then registers namespace prefixes
 * and reads the schema. Load(XmlSchema, bool) recompiles the schema through an XmlSchemaSet, walks
 * referenced schemas with LoadImports, and lets LoadSchema drive the Load* helpers, which share
 * lookup dictionaries so each qualified name is built once. Those dictionaries exist only while
 * that call runs. MergeAnnotations later finds each loaded item in a raw XSD by XPath and replaces
 * its xsd:documentation.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Reflection;

namespace Jaltetor.TechWriter.Schema
{
	public class XsdSource : SchemaSource
	{
		/// <summary>
		/// Raw XmlDocument of each schema, keyed by path. It is filled only while Load(project)
		/// runs, so Definition is set only during that call; LoadDefinition reads it.
		/// </summary>
		Dictionary<string, XmlNode> mSchemaDocs;
		/// <summary>
		/// Namespace manager whose "xs" prefix is bound to the XSD namespace; LoadDefinition's
		/// XPath queries depend on that prefix whatever prefix the schema file itself uses.
		/// </summary>
		XmlNamespaceManager mNsMgr;
		/// <summary>
		/// Every schema reached by LoadImports, keyed by normalized location; checking it before
		/// recursing stops include/import cycles.
		/// </summary>
		Dictionary<string, XmlSchema> mVisitedSchema;
		/// <summary>
		/// Subset of visited schemas reached through import or redefine; after loading, each entry
		/// becomes an item in mDependencies.
		/// </summary>
		Dictionary<string, XmlSchema> mImportedSchema;
		Dictionary<string, string> mSimpleAnonymous;
		/// <summary>
		/// The four lookups are keyed by qualified "namespace:local" names and hold the instance
		/// already built for a declaration, so later references reuse it instead of creating a
		/// duplicate.
		/// </summary>
		Dictionary<string, SchemaElement> mElementLookup;
		Dictionary<string, SchemaAttribute> mAttributeLookup;
		Dictionary<string, SchemaComplexType> mComplexLookup;
		Dictionary<string, SchemaSimpleType> mSimpleLookup;
		/// <summary>
		/// Attribute groups by qualified name, gathered from all visited and embedded schemas
		/// before LoadSchema, because LoadAttributes resolves group references with the indexer.
		/// </summary>
		Dictionary<string, XmlSchemaAttributeGroup> mAttributeGroups;
		/// <summary>
		/// Location-to-namespace map for imported schemas; it stays null until a load finishes,
		/// which GetDependencies checks.
		/// </summary>
		Dictionary<string, SchemaNamespace> mDependencies;
		/// <summary>
		/// Queried by namespace URI in LoadImports, so a namespace already present keeps its first
		/// prefix when later files declare it again.
		/// </summary>
		Dictionary<string, string> mPrefixes;
		/// <summary>
		/// Locations of the root schema and of every schema pulled in by xs:include; rebuilt on
		/// each load.
		/// </summary>
		List<string> mIncludedSchema;
		/// <summary>
		/// Extra schemas a caller hands to Load(XmlTextReader, ...); only their attribute groups
		/// are used.
		/// </summary>
		List<XmlSchema> mEmbeddedSchema = new List<XmlSchema>();

		/// <summary>
		/// Only mSchemaDocs and mPrefixes are created here; the lookup dictionaries are created per
		/// load, so the private Load* helpers can run only inside Load(XmlSchema, bool).
		/// </summary>
		public XsdSource()
			: base()
		{
			mSchemaDocs = new Dictionary<string, XmlNode>();
			mPrefixes = new Dictionary<string, string>();
		}

		/// <summary>
		/// Null until the first Load(XmlSchema, bool).
		/// </summary>
		public List<string> IncludedSchema
		{
			get { return mIncludedSchema; }
		}

		public override Control[] GetPropertyControls()
		{
			return new Control[] { new XsdSourcePage(this), new VerifySchemaPage(this) };
		}

		public override string SourceType
		{
			get { return "XSD Schema"; }
		}

		/// <summary>
		/// Takes the last segment of the target namespace after a trailing '/' is removed. For
		/// example, "ns/orders/" gives "orders". With no '/', it splits on ':' instead, so
		/// "urn:x:y" gives "y". With no namespace, it uses the location's file name without
		/// extension.
		/// </summary>
		public override string SuggestName()
		{
			if(TargetNamespace != null && !string.IsNullOrEmpty(TargetNamespace.Namespace))
			{
				string s = TargetNamespace.Namespace;
				if(s.EndsWith("/")) s = s.Substring(0, s.Length - 1);
				int i = s.LastIndexOf('/');
				if(i == -1) i = s.LastIndexOf(':');
				if(i != -1) s = s.Substring(i + 1);
				return s;
			}
			else
				return Path.GetFileNameWithoutExtension(Location);
		}

		/// <summary>
		/// Runs a full load, then returns the element list, which at that point holds only
		/// target-namespace and no-namespace elements.
		/// </summary>
		public override List<Jaltetor.TechWriter.Common.IDescribable> Verify(Jaltetor.TechWriter.Common.Project project)
		{
			Load(project);

			return new List<Jaltetor.TechWriter.Common.IDescribable>(this.Elements.ToArray());
		}

		/// <summary>
		/// Entry point for a project. It loads the file, then keeps only items with no namespace or
		/// the target namespace, and wraps library exceptions in DataException.
		/// </summary>
		public override void Load(Jaltetor.TechWriter.Common.Project project)
		{
			if(project == null) throw new ArgumentNullException("project");
			if(SchemaPath == null) throw new InvalidOperationException("SchemaPath property not set.");

			// Only schema projects supply a namespace mapping; other project types load without
			// one.
			if(project is ISchemaProject) this.MapNamespaces((project as ISchemaProject).Namespaces);

			// Status stays "Offline" unless the inner load runs to its end and sets "Connected",
			// so a thrown exception leaves the source offline.
			Status = "Offline";

			XmlReader reader = null;
			XmlTextReader textReader = null;
			try
			{
				// The file is read twice: once into a DOM kept for LoadDefinition, and once
				// through an XmlTextReader that XmlSchema.Read consumes. A null resolver keeps
				// either reader from resolving external resources such as DTD files.
				XmlDocument doc = new XmlDocument();
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Parse;
				settings.XmlResolver = null;
				reader = XmlReader.Create(SchemaPath, settings);
				doc.Load(reader);
				reader.Close();
				reader = null;

				textReader = new XmlTextReader(SchemaPath);
				textReader.DtdProcessing = DtdProcessing.Parse;
				textReader.XmlResolver = null;
				// Only the root document is registered, under SchemaPath; declarations from other
				// files get no Definition.
				mSchemaDocs.Clear();
				mSchemaDocs.Add(SchemaPath, doc);
				Load(textReader, null, null);
				textReader.Close();
				textReader = null;
				// Cleared right after the load so later calls never match against a stale
				// document.
				mSchemaDocs.Clear();

				// Items from imported namespaces drop out here and are reached through
				// GetDependencies instead. For example, with target namespace "A", an element in
				// "B" is removed, while an element in "A" or with no namespace stays.
				List<SchemaElement> originalElements = Elements;
				Elements = new List<SchemaElement>();
				foreach(SchemaElement element in originalElements)
				{
					if(element.Namespace == null || element.Namespace.Length == 0 ||
						(TargetNamespace != null && element.Namespace == TargetNamespace.Namespace))
					{
						Elements.Add(element);
					}
				}

				List<SchemaAttribute> originalAttributes = Attributes;
				Attributes = new List<SchemaAttribute>();
				foreach(SchemaAttribute attribute in originalAttributes)
				{
					if(attribute.Namespace == null || attribute.Namespace.Length == 0 ||
						(TargetNamespace != null && attribute.Namespace == TargetNamespace.Namespace))
					{
						Attributes.Add(attribute);
					}
				}

				List<SchemaComplexType> originalTypes = ComplexTypes;
				ComplexTypes = new List<SchemaComplexType>();
				foreach(SchemaComplexType complexType in originalTypes)
				{
					if(complexType.Namespace == null || complexType.Namespace.Length == 0 ||
						(TargetNamespace != null && complexType.Namespace == TargetNamespace.Namespace))
					{
						ComplexTypes.Add(complexType);
					}
				}

				List<SchemaSimpleType> originalSimpleTypes = SimpleTypes;
				SimpleTypes = new List<SchemaSimpleType>();
				foreach(SchemaSimpleType simpleType in originalSimpleTypes)
				{
					if(simpleType.Namespace == null || simpleType.Namespace.Length == 0 ||
						(TargetNamespace != null && simpleType.Namespace == TargetNamespace.Namespace))
					{
						SimpleTypes.Add(simpleType);
					}
				}

				Title = null;
			}
			catch(System.ArgumentException exc)
			{
				// Each load failure is rethrown as DataException so callers handle a single
				// exception type; some branches keep the inner exception, others pass only the
				// message.
				throw new DataException(exc.Message);
			}
			catch(System.UriFormatException exc)
			{
				throw new DataException(exc.Message);
			}
			catch(System.IO.IOException exc)
			{
				throw new DataException(exc.Message);
			}
			catch(System.Net.WebException exc)
			{
				throw new DataException(exc.Message, exc);
			}
			catch(System.Xml.XmlException exc)
			{
				throw new DataException(exc.Message, exc);
			}
			catch(System.Xml.Schema.XmlSchemaException exc)
			{
				throw new DataException(exc.Message, exc);
			}
			finally
			{
				// The readers are set to null after a normal close, so these calls only act when
				// an exception interrupted loading.
				if(reader != null) reader.Close();
				if(textReader != null) textReader.Close();
			}
		}

		/// <summary>
		/// Sets up namespace prefixes from the reader's root element and from the given schema,
		/// reads the schema from the reader when none is passed, then runs the full load. The
		/// reader must be able to reach an element node, because it is advanced to the first one.
		/// </summary>
		public void Load(XmlTextReader reader, XmlSchema schema, ICollection embeddedSchemas)
		{
			Status = "Offline";

			try
			{
				// Replaced on every call, so embedded schemas from an earlier load never leak into
				// this one.
				mEmbeddedSchema = new List<XmlSchema>();
				if(embeddedSchemas != null)
				{
					foreach(XmlSchema embedSchema in embeddedSchemas)
					{
						mEmbeddedSchema.Add(embedSchema);
					}
				}
				//--- Set up our namespace manager.  We add the XPath common namespaces and bring our own along.
				NameTable nt = new NameTable();
				mNsMgr = new XmlNamespaceManager(new NameTable());
				mNsMgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
				while(reader.NodeType != XmlNodeType.Element) reader.Read();
				
				// Only declarations on the root element itself (local scope) are registered.
				IDictionary<string, string> namespaces = reader.GetNamespacesInScope(XmlNamespaceScope.Local);
				foreach(string s in namespaces.Keys)
				{
					AddPrefix(namespaces[s], s);
				}
				// Prefixes declared in the schema object are registered after the reader's
				// prefixes.
				if(schema != null && schema.Namespaces != null)
				{
					foreach(XmlQualifiedName ns in schema.Namespaces.ToArray())
					{
						AddPrefix(ns.Namespace, ns.Name);
					}
				}
				// The xml prefix is registered explicitly because documents never declare it.
				AddPrefix(@"http://www.w3.org/XML/1998/namespace", "xml");
				if(schema == null)
				{
					// The handler throws DataException on any error, so an invalid schema stops
					// loading here.
					schema = XmlSchema.Read(reader, new ValidationEventHandler(xss_ValidationEventHandler));
				}
				// Passing true makes the next step recompile from SchemaPath, which replaces the
				// schema just read.
				Load(schema, true);
			}
			catch(System.IO.IOException exc)
			{
				throw new DataException(exc.Message);
			}
			catch(System.Xml.XmlException exc)
			{
				throw new DataException(exc.Message);
			}
			catch(System.Net.WebException exc)
			{
				throw new DataException(exc.Message);
			}
			catch(System.Xml.Schema.XmlSchemaException exc)
			{
				throw new DataException(exc.Message);
			}
		}

		/// <summary>
		/// Compiles the file at location in its own XmlSchemaSet, so includes and imports are
		/// resolved and post-compilation values such as ElementSchemaType and AttributeUses are
		/// filled in. It returns the first compiled schema whose target namespace equals the one
		/// requested, or null if none matches; for a schema with no namespace, the requested value
		/// must also be null.
		/// </summary>
		private XmlSchema LoadSchemaFromLocation(string targetNamespace, string location)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Parse;
			settings.XmlResolver = null;
			XmlReader xmlr = XmlReader.Create(location, settings);
			//--- Add the schema to the set and compile it.  This makes sure that there not
			//--- duplicate definiations between schema namespace.
			XmlSchemaSet set = new XmlSchemaSet();
			// Referenced schemas are resolved through the caching resolver, while the top file is
			// opened with DTD parsing enabled.
			set.XmlResolver = new Jaltetor.TechWriter.Common.XmlCachingResolver();
			set.ValidationEventHandler += new ValidationEventHandler(xss_ValidationEventHandler);
			set.Add(targetNamespace, xmlr);
			// The unique particle attribution check is turned off so that content models the check
			// would reject still compile.
			set.CompilationSettings.EnableUpaCheck = false;
			set.Compile();
			xmlr.Close();
			//--- Retrieve the compiled scheme.
			foreach(XmlSchema schema in set.Schemas())
			{
				if(schema.TargetNamespace == targetNamespace) return schema;
			}
			return null;
		}

		/// <summary>
		/// Reads a schema embedded in this assembly under the "Jaltetor.TechWriter.Common."
		/// resource prefix, without a validation handler.
		/// </summary>
		private static XmlSchema LoadSchemaFromResource(string location)
		{
			Assembly _Assembly = Assembly.GetExecutingAssembly();
			Stream sr = _Assembly.GetManifestResourceStream("Jaltetor.TechWriter.Common." + location);
			XmlSchema result = XmlSchema.Read(sr, null);
			sr.Close();
			return result;
		}

		/// <summary>
		/// Main load. It recreates the lookups, optionally recompiles, walks referenced schemas,
		/// reads the schema description, registers attribute groups, builds all items, records
		/// dependencies, sorts, and finally drops the lookups. The order matters: attribute groups
		/// must be registered before LoadSchema, and mImportedSchema must be read before it is
		/// cleared.
		/// </summary>
		public void Load(XmlSchema schema, bool reloadSchema)
		{
			Status = "Offline";

			XmlReader reader = null;
			// Fresh dictionaries on each call mean repeated loads never reuse items from a
			// previous one.
			mAttributeGroups = new Dictionary<string, XmlSchemaAttributeGroup>();
			mSimpleAnonymous = new Dictionary<string, string>();
			mElementLookup = new Dictionary<string, SchemaElement>();
			mAttributeLookup = new Dictionary<string, SchemaAttribute>();
			mSimpleLookup = new Dictionary<string, SchemaSimpleType>();
			mComplexLookup = new Dictionary<string, SchemaComplexType>();
			mVisitedSchema = new Dictionary<string, XmlSchema>();
			mImportedSchema = new Dictionary<string, XmlSchema>();
			mIncludedSchema = new List<string>();

			try
			{
				//--- schemaf find in the Xml schema set will not include the schema location so we need to manaully load again
				if(reloadSchema && !string.IsNullOrEmpty(SchemaPath))
				{
					schema = LoadSchemaFromLocation(schema.TargetNamespace, SchemaPath);
				}

				//--- Recursively process includes and imports, creating a map of each namespace encountered
				//--- along the way.  We do this because if we were to use the XmlSchemaSets every included
				//--- schema would get mapped into the same namespace.  Additionally, we break on any 
				//--- namespace that has already been visited.
				if(!string.IsNullOrEmpty(schema.SourceUri)) {		//--- not sure why SourceUri is null in some cases. perhaps our fault.
					// The root is passed as included, so it lands in mIncludedSchema rather than
					// among the dependencies. When SourceUri is empty, no referenced schema is
					// followed and only the root's own definitions are loaded.
					LoadImports(schema, schema.SourceUri, true);
				}

				// The lists are emptied after the import walk and before any item is built, so
				// each load starts from nothing.
				Attributes.Clear();
				Elements.Clear();
				ComplexTypes.Clear();
				SimpleTypes.Clear();

				// All top-level annotations are joined with newlines into one description for the
				// whole source.
				StringBuilder b = new StringBuilder();
				foreach(XmlSchemaObject item in schema.Items)
				{
					XmlSchemaAnnotation ann = item as XmlSchemaAnnotation;
					if(ann != null)
					{
						if(b.Length > 0) b.Append("\n");
						b.Append(LoadDescription(ann));
					}
				}
				ParseComments(b.ToString(), this);
				// A missing namespace entry becomes an empty SchemaNamespace, so TargetNamespace
				// is never null after this point; a prefix is generated only when there is a
				// namespace without one.
				TargetNamespace = FindNamespace(schema.TargetNamespace);
				if(TargetNamespace == null) TargetNamespace = new SchemaNamespace();
				if(TargetNamespace.Namespace != null && TargetNamespace.Prefix == null)
					GeneratePrefix(TargetNamespace);
				// The first group registered under a name wins, so if two visited schemas define
				// the same group, the one enumerated first is used.
				foreach(XmlSchema vschema in mVisitedSchema.Values)
				{
					foreach(XmlSchemaAttributeGroup group in vschema.AttributeGroups.Values)
					{
						string name = GetQualifiedName(group.QualifiedName);
						if(!mAttributeGroups.ContainsKey(name)) mAttributeGroups.Add(name, group);
					}
				}
				// Attribute groups of embedded schemas are registered after visited ones and never
				// replace them.
				foreach(XmlSchema vschema in mEmbeddedSchema)
				{
					foreach(XmlSchemaAttributeGroup group in vschema.AttributeGroups.Values)
					{
						string name = GetQualifiedName(group.QualifiedName);
						if(!mAttributeGroups.ContainsKey(name)) mAttributeGroups.Add(name, group);
					}
				}
				// Items are built from the root schema object; referenced schemas contribute
				// through attribute groups and through the types compilation resolved.
				LoadSchema(schema);

				//--- Fixup dependencies
				mDependencies = new Dictionary<string, SchemaNamespace>();
				// Each imported location maps to its namespace, or to an empty namespace when
				// FindNamespace knows nothing about it; locations are unique because
				// mVisitedSchema rejects duplicates.
				foreach(string location in mImportedSchema.Keys)
				{
					XmlSchema import = mImportedSchema[location];
					SchemaNamespace ns = FindNamespace(import.TargetNamespace);
					if(ns == null)
					{
						ns = new SchemaNamespace();
						ns.Namespace = string.Empty;
					}
					mDependencies.Add(location, ns);
				}
				// The walk state is not needed once dependencies are recorded.
				mVisitedSchema.Clear();
				mImportedSchema.Clear();

				// Each list is sorted by its item type's own comparison, so output order does not
				// follow the order of the schema.
				Elements.Sort();
				Attributes.Sort();
				ComplexTypes.Sort();
				SimpleTypes.Sort();

				// Setting the lookups to null means any Load* helper called after this point
				// throws, which ties them to this method.
				mElementLookup.Clear();
				mElementLookup = null;
				mAttributeLookup.Clear();
				mAttributeLookup = null;
				mSimpleLookup.Clear();
				mSimpleLookup = null;
				mComplexLookup.Clear();
				mComplexLookup = null;
				mSimpleAnonymous.Clear();
				mSimpleAnonymous = null;
				mAttributeGroups.Clear();
				mAttributeGroups = null;

				Status = "Connected";
			}
			finally
			{
				if(reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Only errors abort loading; warnings are ignored. When the library supplies an exception,
		/// the message also gives line, position and the source file.
		/// </summary>
		void xss_ValidationEventHandler(object sender, ValidationEventArgs e)
		{
			if(e.Severity == XmlSeverityType.Error)
			{
				if(e.Exception != null)
				{
					throw new DataException(string.Format("The XML schema contains the " +
					"following error that prevents it from being loaded:\n\n{0}\n\nThe " +
					"error occurred at position {1} on line {2} in the following schema " +
					"file:\n\n{3}:", e.Message, e.Exception.LinePosition, e.Exception.LineNumber,
					e.Exception.SourceUri));
				}
				else
				{
					throw new DataException(string.Format("The XML schema contains the following error that prevents it from being loaded:\n\n{0}", e.Message));
				}
			}
		}

		/// <summary>
		/// Builds items from one schema in a fixed order: first annotation, attribute groups,
		/// global attributes, named types, then global elements. Each item is skipped when its
		/// qualified name is already in a lookup, so an earlier definition wins.
		/// </summary>
		private void LoadSchema(XmlSchema schema)
		{
			foreach(XmlSchemaObject o in schema.Items)
			{
				XmlSchemaAnnotation ann = o as XmlSchemaAnnotation;
				if(ann != null)
				{
					// Only the first top-level annotation is parsed here; Load has already parsed
					// all of them together.
					ParseComments(LoadDescription(ann), this);
					break;
				}
			}

			// Groups met here are registered too, because this schema may not have been among
			// those scanned before.
			foreach(XmlSchemaAttributeGroup group in schema.AttributeGroups.Values)
			{
				string name = GetQualifiedName(group.QualifiedName);
				if(!mAttributeGroups.ContainsKey(name)) mAttributeGroups.Add(name, group);

				foreach(XmlSchemaObject o in group.Attributes)
				{
					XmlSchemaAttribute att = o as XmlSchemaAttribute;
					if(att != null && !mAttributeLookup.ContainsKey(GetQualifiedName(att.QualifiedName)) &&
						att.Use != XmlSchemaUse.Prohibited)
					{
						// Group members get the group's name as parent with an empty path; the
						// returned item is not added to Attributes here, so whether it appears
						// there is decided inside LoadAttribute.
						LoadAttribute(att, null, name, XsdSource.AttributeGroupItems, "");
					}
				}
			}

			// Prohibited attributes are never listed; global ones are added to Attributes
			// explicitly.
			foreach(XmlSchemaAttribute attribute in schema.Attributes.Values)
			{
				if(!mAttributeLookup.ContainsKey(GetQualifiedName(attribute.QualifiedName)) &&
					attribute.Use != XmlSchemaUse.Prohibited)
				{
					SchemaAttribute a = LoadAttribute(attribute, null, null, null, "");
					Attributes.Add(a);
				}
			}

			// Each schema type is tested both as complex and as simple; only one cast can succeed.
			foreach(XmlSchemaObject type in schema.SchemaTypes.Values)
			{
				XmlSchemaComplexType complexType = type as XmlSchemaComplexType;
				if(complexType != null && !mComplexLookup.ContainsKey(GetQualifiedName(complexType.QualifiedName)))
				{
					SchemaComplexType c = LoadComplexType(complexType);
					ComplexTypes.Add(c);
					mComplexLookup.Add(c.Name, c);
				}
				XmlSchemaSimpleType simpleType = type as XmlSchemaSimpleType;
				if(simpleType != null && !mSimpleLookup.ContainsKey(GetQualifiedName(simpleType.QualifiedName)))
				{
					SchemaSimpleType s = LoadSimpleType(simpleType);
					SimpleTypes.Add(s);
					mSimpleLookup.Add(s.Name, s);
				}
			}

			// Global elements start with no parent and an empty path; LoadElement then makes each
			// one the parent of its own content.
			foreach(XmlSchemaElement element in schema.Elements.Values)
			{
				if(!mElementLookup.ContainsKey(GetQualifiedName(element.QualifiedName)))
				{
					SchemaElement e = LoadElement(element, null, null, "");
					Elements.Add(e);
				}
			}
		}

		/// <summary>
		/// Creates one new XsdSource per imported location other than this schema's own path. Each
		/// gets the recorded namespace and allows namespace references.
		/// </summary>
		public override List<Jaltetor.TechWriter.Common.Source> GetDependencies()
		{
			if(mDependencies == null) throw new InvalidOperationException("Load not yet called.");
			List<Jaltetor.TechWriter.Common.Source> result = new List<Jaltetor.TechWriter.Common.Source>();
			foreach(string key in mDependencies.Keys)
			{
				if(key != SchemaPath)
				{
					SchemaSource source = new XsdSource();
					source.SchemaPath = key;
					source.TargetNamespace = mDependencies[key];
					source.AllowNamespaceReferences = true;	// Imported projects are combined only by the namespace, not by URL.
					result.Add(source);
				}
			}
			return result;
		}

		/// <summary>
		/// Resolves a schema reference against the schema that contains it. An absolute URI, or any
		/// location when there is no base, is parsed as is; anything else is resolved relative to
		/// the base. For example, base "C:\s\a.xsd" and location "b/c.xsd" give "C:\s\b\c.xsd".
		/// File URIs come back as local paths and others as absolute URIs, so the same file reached
		/// by different relative paths gives one key.
		/// </summary>
		public static string NormalizeSchemaLocation(string baseSchemaPath, string schemaLocation)
		{
			Uri uri;
			if(baseSchemaPath == null || Uri.IsWellFormedUriString(schemaLocation, UriKind.Absolute))
			{
				uri = new Uri(schemaLocation);
			}
			else
			{
				Uri baseUri = new Uri(baseSchemaPath);
				uri = new Uri(baseUri, schemaLocation);
			}
			if(uri.Scheme == "file")
			{
				return uri.LocalPath;
			}
			else
			{
				return uri.AbsoluteUri;
			}
		}

		/// <summary>
		/// Depth-first walk over includes, imports and redefines, recording each schema once under
		/// its normalized location. Included schemas go to mIncludedSchema; imported and redefined
		/// ones go to mImportedSchema and later become dependencies. Adding a location twice would
		/// throw, so every recursive call is guarded by a visited check.
		/// </summary>
		private void LoadImports(XmlSchema schema, string schemaPath, bool included)
		{
			XmlTextReader reader = null;
			try
			{
				if(schemaPath != null) mVisitedSchema.Add(schemaPath, schema);
				if(!included)
				{
					mImportedSchema.Add(schemaPath, schema);
				}
				else
				{
					mIncludedSchema.Add(schemaPath);
				}

				//--- See if there any other schemas that we need to bring in.
				foreach(XmlSchemaObject o in schema.Includes)
				{
					// Location stays null when a reference is skipped or already visited; a
					// non-null value means its prefixes still have to be read.
					string location = null;
					XmlSchemaImport import = o as XmlSchemaImport;
					if(import != null && import.SchemaLocation != null)
					{
						if(import.Namespace == "http://www.w3.org/XML/1998/namespace")
						{
							//--- http://www.w3.org/XML/1998/namespace cannot be resolved and causes problems.
							continue;
						}
						// Normalizing first makes the visited check compare one form of each
						// location.
						location = NormalizeSchemaLocation(schemaPath, import.SchemaLocation);
						if(mVisitedSchema.ContainsKey(location))
							location = null;
						else
						{
							//--- we need to make sure we load the schema with dtdparse
							if(import.Schema == null) import.Schema = LoadSchemaFromLocation(import.Namespace, location);
							// Imports are marked as not included, so they become dependencies.
							LoadImports(import.Schema, location, false);
						}
					}

					XmlSchemaInclude include = o as XmlSchemaInclude;
					if(include != null && include.SchemaLocation != null)
					{
						// Includes share the including schema's namespace and are walked as
						// included, so they never become dependencies.
						location = NormalizeSchemaLocation(schemaPath, include.SchemaLocation);
						if(mVisitedSchema.ContainsKey(location))
							location = null;
						else
							LoadImports(include.Schema, location, true);
					}
					XmlSchemaRedefine redefine = o as XmlSchemaRedefine;
					if(redefine != null && redefine.SchemaLocation != null)
					{
						// Redefines without a loaded schema, or that target the xml namespace, are
						// skipped.
						if(redefine.Schema == null || redefine.Schema.TargetNamespace == @"http://www.w3.org/XML/1998/namespace") continue;
						location = NormalizeSchemaLocation(schemaPath, redefine.SchemaLocation);
						if(mVisitedSchema.ContainsKey(location))
							location = null;
						else
							LoadImports(redefine.Schema, location, false);
					}

					// Runs after the recursive walk of the referenced file has finished.
					if(location != null)
					{
						// The referenced file's root element is reopened only to read its
						// namespace declarations; a namespace already known keeps its existing
						// prefix.
						reader = new XmlTextReader(location);
						reader.DtdProcessing = DtdProcessing.Parse;
						reader.XmlResolver = null;
						while(reader.NodeType != XmlNodeType.Element) reader.Read();
						IDictionary<string, string> namespaces = reader.GetNamespacesInScope(XmlNamespaceScope.Local);
						reader.Close();
						reader = null;
						foreach(string s in namespaces.Keys)
						{
							string name = namespaces[s];
							if(!mPrefixes.ContainsKey(name)) AddPrefix(name, s);
						}
					}
				}
			}
			finally
			{
				if(reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Turns a content-model particle into a SchemaCompositor tree of element references,
		/// wildcards and nested compositors. Unbounded occurrence (decimal.MaxValue) becomes
		/// int.MaxValue; maxOccurs="3" stays 3. An empty particle yields null; any other
		/// non-compositor throws.
		/// </summary>
		private SchemaCompositor LoadCompositor(XmlSchemaParticle contentModel, string parentName,
											    string parentType, string elementPath)
		{
			XmlSchemaObjectCollection particles = null;
			SchemaCompositor result = new SchemaCompositor();
			result.MinOccurs = Convert.ToInt32(contentModel.MinOccurs);
			result.MaxOccurs = (contentModel.MaxOccurs == decimal.MaxValue) ? 
				int.MaxValue : Convert.ToInt32(contentModel.MaxOccurs);

			// Only one of the sequence, choice and all casts can succeed; when none does,
			// particles stays null.
			XmlSchemaSequence s = contentModel as XmlSchemaSequence;
			if(s != null)
			{
				result.CompositorType = SchemaCompositorType.Sequence;
				particles = s.Items;
			}
			XmlSchemaChoice c = contentModel as XmlSchemaChoice;
			if(c != null)
			{
				result.CompositorType = SchemaCompositorType.Choice;
				particles = c.Items;
			}
			XmlSchemaAll a = contentModel as XmlSchemaAll;
			if(a != null)
			{
				result.CompositorType = SchemaCompositorType.All;
				particles = a.Items;
			}
			if(particles != null)
			{
				foreach(XmlSchemaParticle particle in particles)
				{
					XmlSchemaElement element = particle as XmlSchemaElement;
					if(element != null)
					{
						SchemaElement e = null;
						// Walks up to the nearest enclosing complex type, element or named group,
						// which decides whose child the element is recorded as.
						XmlSchemaObject parent = particle.Parent;
						while(parent != null && !(parent is XmlSchemaComplexType) &&
							!(parent is XmlSchemaElement) && !(parent is XmlSchemaGroup))
						{
							parent = parent.Parent;
						}
						// Elements in a named group take the group as parent, with a null path.
						XmlSchemaGroup group = parent as XmlSchemaGroup;
						if(group != null)
						{
							e = LoadElement(element, GetQualifiedName(group.QualifiedName),
								XsdSource.ElementGroupItems, null);
						}
						else
						{
							XmlSchemaComplexType complex = parent as XmlSchemaComplexType;
							if(complex != null)
							{
								string name = GetQualifiedName(complex.QualifiedName);
								// A named complex type that is not the current parent becomes the
								// element's parent, with an empty path. For example, an element
								// inside type "ns:T" reached while loading element "ns:E" is
								// recorded under "ns:T". Anonymous types, or the same named
								// parent, keep the caller's parent and path.
								if(name.Length > 0 && (parentName != name ||
									parentType != XsdSource.ComplexTypeItems))
								{
									e = LoadElement(element, name, XsdSource.ComplexTypeItems,
										string.Empty);
								}
								else
								{
									e = LoadElement(element, parentName, parentType, elementPath);
								}
							}
							else
							{
								e = LoadElement(element, parentName, parentType, elementPath);
							}
						}

						// Occurrence counts are set on the value ToReference returns, taken from
						// this particle, because the same declaration can occur with different
						// counts elsewhere.
						e = e.ToReference();
						e.MaxOccurs = (element.MaxOccurs == decimal.MaxValue) ? int.MaxValue :
							Convert.ToInt32(element.MaxOccurs);
						e.MinOccurs = Convert.ToInt32(element.MinOccurs);
						result.Particles.Add(e);
						continue;
					}
					// Wildcards keep their namespace constraint and occurrence counts.
					XmlSchemaAny any = particle as XmlSchemaAny;
					if(any != null)
					{
						SchemaAny schemaAny = new SchemaAny();
						schemaAny.Namespace = any.Namespace;
						schemaAny.MaxOccurs = (any.MaxOccurs == decimal.MaxValue) ? 
										int.MaxValue : Convert.ToInt32(any.MaxOccurs);
						schemaAny.MinOccurs = Convert.ToInt32(any.MinOccurs);
						result.Particles.Add(schemaAny);
						continue;
					}
					// Any other particle is treated as a nested sequence, choice or all and
					// converted recursively with the same parent context.
					SchemaCompositor compositor = LoadCompositor(particle, parentName, parentType,
																 elementPath);
					result.Particles.Add(compositor);
					continue;
				}
			}
			else
			{
				// The library's empty particle is recognised by its type name as text; it means no
				// content model, so the result is null.
				result = null;
				if(contentModel.ToString() != "System.Xml.Schema.XmlSchemaParticle+EmptyParticle")
				{
					throw new InvalidOperationException("Unknown compositor: " + contentModel.ToString());
				}
			}
			return result;
		}

		/// <summary>
		/// Joins namespace and local name with ':', or returns the local name alone. For example,
		/// namespace "urn:a" and name "b" give "urn:a:b".
		/// </summary>
		private string GetQualifiedName(XmlQualifiedName name)
		{
			string ns = name.Namespace;
			if(ns != null && ns.Length > 0) return ns + ":" + name.Name;
			return name.Name;
		}

		/// <summary>
		/// Appends a reference for each usable attribute in schemaObjects to attributes, expanding
		/// attribute group references recursively with the group as parent. Any object that is
		/// neither an attribute nor a group reference throws.
		/// </summary>
		private void LoadAttributes(List<SchemaAttribute> attributes, ICollection schemaObjects,
							string defaultNamespace, string parentName, string parentType,
							string elementPath)
		{
			foreach(XmlSchemaObject element in schemaObjects)
			{
				XmlSchemaAttribute att = element as XmlSchemaAttribute;
				if(att != null)
				{
					// Prohibited attributes are dropped, but the loop still moves on to the next
					// object.
					if(att.Use != XmlSchemaUse.Prohibited)
					{
						// Climbs to the nearest attribute group, element or complex type to decide
						// whose attribute this is.
						XmlSchemaObject parent = att.Parent;
						while(parent != null && !(parent is XmlSchemaAttributeGroup) &&
							!(parent is XmlSchemaElement) && !(parent is XmlSchemaComplexType))
						{
							parent = parent.Parent;
						}

						// An attribute directly inside an attribute group takes the group's
						// namespace and qualified name as parent.
						XmlSchemaAttributeGroup group = att.Parent as XmlSchemaAttributeGroup;
						if(group != null)
						{
							attributes.Add(LoadAttribute(att, group.QualifiedName.Namespace,
							   GetQualifiedName(group.QualifiedName),
							   XsdSource.AttributeGroupItems,elementPath).ToReference());
						}
						else
						{
							XmlSchemaComplexType complex = parent as XmlSchemaComplexType;
							if(complex != null)
							{
								string name = GetQualifiedName(complex.QualifiedName);
								// Like LoadCompositor, a different named complex type becomes the
								// parent; the path is cleared when the parent name changes.
								if(name.Length > 0 && (parentName != name ||
									parentType != XsdSource.ComplexTypeItems))
								{
									attributes.Add(LoadAttribute(att, defaultNamespace, name,
										XsdSource.ComplexTypeItems, (parentName != name) ?
										string.Empty : elementPath).ToReference());
								}
								else
								{
									attributes.Add(LoadAttribute(att, defaultNamespace,
											parentName, parentType, elementPath).ToReference());
								}
							}
							else
							{
								attributes.Add(LoadAttribute(att, defaultNamespace, parentName,
											parentType, elementPath).ToReference());
							}
						}
					}
					continue;
				}
				XmlSchemaAttributeGroupRef groupRef = element as XmlSchemaAttributeGroupRef;
				if(groupRef != null)
				{
					// The indexer throws KeyNotFoundException for an unregistered group, which is
					// why Load registers all groups from all schemas first.
					XmlSchemaAttributeGroup group = mAttributeGroups[GetQualifiedName(groupRef.RefName)];
					LoadAttributes(attributes, group.Attributes, defaultNamespace,
								   GetQualifiedName(groupRef.RefName), XsdSource.AttributeGroupItems,
								   "");
					continue;
				}
				// Only attributes and attribute group references are expected in an attribute
				// list.
				throw new InvalidOperationException("Unknown attribute type:" + element.ToString());
			}
		}

		/// <summary>
		/// Builds the SchemaElement for a declaration, or returns the one already built under the
		/// same name. Ref elements return early with only name and occurrence counts. For others,
		/// it records parent, path, comments, example and type data, and recurses through content
		/// and attributes with itself as the new context when global.
		/// </summary>
		private SchemaElement LoadElement(XmlSchemaElement element, string parentName,
										  string parentType, string elementPath)
		{
			SchemaElement result = new SchemaElement();
			result.Namespace = element.QualifiedName.Namespace;
			AddNamespace(result.Namespace);
			result.LocalName = element.QualifiedName.Name;
			result.MaxOccurs = element.MaxOccurs == decimal.MaxValue ? int.MaxValue :
				Convert.ToInt32(element.MaxOccurs);
			result.MinOccurs = Convert.ToInt32(element.MinOccurs);
			// Elements with no namespace take the parent's namespace, which
			// SchemaSource.GetNamespace derives from the qualified parent name.
			if(element.RefName == null || element.RefName.IsEmpty)
			{
				result.ParentName = parentName;
				result.ParentType = parentType;
				result.Path = elementPath;
				if((result.Namespace == null || result.Namespace.Length == 0) 
					&& parentName != null) result.Namespace = SchemaSource.GetNamespace(parentName);
			}
			else return result;
			// Each qualified name is built only once; later calls get the first instance,
			// including its parent and path.
			if(mElementLookup.ContainsKey(result.Name))
				return mElementLookup[result.Name];
			mElementLookup.Add(result.Name, result);
			// Elements marked local are listed here; LoadSchema lists the global ones it builds.
			if(result.IsLocal) 
				Elements.Add(result);
			result.IsAbstract = element.IsAbstract;
			result.IsNillable = element.IsNillable;
			ParseComments(LoadDescription(element.Annotation), result);
			// An example from the annotation is used only when ParseComments did not already set
			// one.
			if(result.Example == null)
				result.Example = LoadExample(result, element.Annotation);
			if(element.SubstitutionGroup != null && !element.SubstitutionGroup.IsEmpty) result.Head = 
				GetQualifiedName(element.SubstitutionGroup);
			// A global element starts a fresh context with itself as parent. A local one extends
			// the path, which holds ancestors but not the element itself. For example, global E
			// containing a containing b gives a.Path "" and b.Path "/a".
			if(!result.IsLocal)
			{
				parentName = result.QualifiedName;
				parentType = XsdSource.ElementItems;
				elementPath = "";
			}
			else
				elementPath += "/" + result.LocalName;
			// Only inline types are expanded here; a named type is just referenced by TypeName and
			// documented from the type lists.
			XmlSchemaComplexType schemaType = element.ElementSchemaType as XmlSchemaComplexType;
			if(schemaType != null)
			{
				result.IsComplexType = true;
				// Attributes come from simple content extension or restriction, or from the type
				// itself. When none are declared there, the compiled AttributeUses are used
				// instead, which also include inherited attributes.
				if(schemaType.QualifiedName == null || schemaType.QualifiedName.IsEmpty)
				{
					XmlSchemaSimpleContentExtension simpleContent = null;
					XmlSchemaSimpleContentRestriction restriction = null;
					if(schemaType.ContentModel != null)
					{
						simpleContent = schemaType.ContentModel.Content as XmlSchemaSimpleContentExtension;
						restriction = schemaType.ContentModel.Content as XmlSchemaSimpleContentRestriction;
					}
					if(simpleContent != null)
					{
						LoadAttributes(result.Attributes, (simpleContent.Attributes.Count > 0) ?
							simpleContent.Attributes : schemaType.AttributeUses.Values,
							result.Namespace, parentName, parentType, elementPath);
					}
					else if(restriction != null)
					{
						LoadAttributes(result.Attributes, (restriction.Attributes.Count > 0) ?
							restriction.Attributes : schemaType.AttributeUses.Values,
							result.Namespace, parentName, parentType, elementPath);
						LoadRestrictions(result.Restrictions, restriction.Facets);
					}
					else
					{
						LoadAttributes(result.Attributes, (schemaType.Attributes.Count > 0) ?
							schemaType.Attributes : schemaType.AttributeUses.Values,
							result.Namespace, parentName, parentType, elementPath);
					}
					result.ContentModel = LoadCompositor(schemaType.ContentTypeParticle, parentName,
						parentType, elementPath);
					// The library's content type is mapped by enum name, so SchemaContentType must
					// keep matching names. Mixed with no particles becomes TextOnly, and
					// ElementOnly with no particles becomes Empty.
					result.ContentType = (SchemaContentType)Enum.Parse(typeof(SchemaContentType), schemaType.ContentType.ToString());
					if(result.ContentType == SchemaContentType.Mixed &&
						(result.ContentModel == null || result.ContentModel.Particles.Count == 0))
					{
						result.ContentType = SchemaContentType.TextOnly;
					}
					if(result.ContentType == SchemaContentType.ElementOnly &&
						(result.ContentModel == null || result.ContentModel.Particles.Count == 0))
					{
						result.ContentType = SchemaContentType.Empty;
					}
					// Base type and derivation are recorded only when the base has a name.
					if(schemaType.BaseXmlSchemaType != null && !schemaType.BaseXmlSchemaType.QualifiedName.IsEmpty)
					{
						result.BaseType = GetQualifiedName(schemaType.BaseXmlSchemaType.QualifiedName);
						result.DerivedBy = (SchemaDerivationType)Enum.Parse(typeof(SchemaDerivationType), schemaType.DerivedBy.ToString());
					}
				}
				else
				{
					result.TypeName = GetQualifiedName(schemaType.QualifiedName);
				}
			}
			else
			{
				// Enumerations and facets of a simple type are copied onto the element itself.
				XmlSchemaSimpleType simpleType = element.ElementSchemaType as XmlSchemaSimpleType;
				if(simpleType != null)
				{
					XmlSchemaSimpleTypeRestriction restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
					if(restriction != null)
					{
						LoadEnumerations(result.Enumerations, restriction.Facets);
						LoadRestrictions(result.Restrictions, restriction.Facets);
					}
					// An inline simple type is built only to copy its derivation and base, and its
					// description when the element has none of its own.
					if(simpleType.QualifiedName == null || simpleType.QualifiedName.IsEmpty)
					{
						SchemaSimpleType s = LoadSimpleType(simpleType);
						result.DerivedBy = s.DerivedBy;
						result.BaseType = s.BaseType;
						if(result.Description == null || result.Description.Nodes.Count == 0)
							result.Description = s.Description;

					}
					else
						result.TypeName = GetQualifiedName(simpleType.QualifiedName);
				}
				else
					throw new InvalidOperationException("Unknown element schema type: " +
						element.ElementSchemaType.ToString());
			}

			// When the element's type has no name, the first listed element with the same local
			// name and namespace supplies its TypeName.
			if(element.ElementSchemaType.Name == null && element.RefName != null)
			{
				foreach(SchemaElement schemaElement in Elements)
				{
					if(schemaElement.LocalName == element.RefName.Name &&
						schemaElement.Namespace == element.RefName.Namespace)
					{
						result.TypeName = schemaElement.TypeName;
						break;
					}
				}
			}
			result.DefaultValue = element.DefaultValue;
			// Raw declaration XML is found only while mSchemaDocs holds documents, which happens
			// during Load(project).
			result.Definition = LoadDefinition(element.SourceUri, result.Name, "element");
			return result;
		}

		private string LoadDefinition(string sourceUri, string name, string type)
		{
			if(sourceUri == null) return null;
			if(sourceUri.StartsWith("file:///"))
				sourceUri = sourceUri.Substring(8).Replace('/', '\\');
			if(mSchemaDocs.ContainsKey(sourceUri))
			{
				XmlNode doc = mSchemaDocs[sourceUri];
				XmlNode node = doc.SelectSingleNode("/xs:schema/xs:" + type + "[@name = '" + name + "']",
					mNsMgr);
				// Qualified names rarely match @name, so the part after the first ':' is tried
				// next. For example, "ns:item" gives "item". A leading "http:" is removed first so
				// the scheme's colon is not the one used.
				if(node == null && name.IndexOf(':') != -1)
				{
					if(name.StartsWith("http:")) name = name.Substring(5);
					name = name.Substring(name.IndexOf(':') + 1);
					node = doc.SelectSingleNode("/xs:schema/xs:" + type + "[@name = '" + name + "']",
						mNsMgr);
				}
				if(node != null) return node.OuterXml;
			}
			else
			{
				// For an unknown source, every document is searched with the name unchanged,
				// without the unqualified retry.
				foreach(XmlDocument doc in mSchemaDocs.Values)
				{
					XmlNode node = doc.SelectSingleNode("/xs:schema/xs:" + type + "[@name = '" + name + "']",
						mNsMgr);
					if(node != null) return node.OuterXml;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a SchemaComplexType from a named complex type, with attributes, content model,
		/// content type and base type, in that order, and with itself as parent of its children.
		/// </summary>
		private SchemaComplexType LoadComplexType(XmlSchemaComplexType complexType)
		{
			SchemaComplexType result = new SchemaComplexType();
			result.Namespace = complexType.QualifiedName.Namespace;
			AddNamespace(result.Namespace);
			result.LocalName = complexType.QualifiedName.Name;
			ParseComments(LoadDescription(complexType.Annotation), result);
			XmlSchemaSimpleContentExtension simpleContent = null;
			if(complexType.ContentModel != null) 
				simpleContent = complexType.ContentModel.Content as XmlSchemaSimpleContentExtension;
			// Simple content extensions take only their own attributes; otherwise the declared
			// attributes are used, or the compiled AttributeUses when none are declared.
			if(simpleContent != null)
			{
				LoadAttributes(result.Attributes, simpleContent.Attributes, result.Namespace,
					result.Name, XsdSource.ComplexTypeItems, "");
			}
			else
			{
				LoadAttributes(result.Attributes, (complexType.Attributes.Count > 0) ? 
					complexType.Attributes : complexType.AttributeUses.Values, result.Namespace, 
					result.Name, XsdSource.ComplexTypeItems, "");
			}
			// The content model is built under the type's qualified name with an empty path, so
			// its local elements point back to this type.
			result.ContentModel = LoadCompositor(complexType.ContentTypeParticle,
				result.QualifiedName, XsdSource.ComplexTypeItems, "");
			result.ContentType = (SchemaContentType)Enum.Parse(typeof(SchemaContentType), complexType.ContentType.ToString());
			if(result.ContentType == SchemaContentType.Mixed &&
				(result.ContentModel == null || result.ContentModel.Particles.Count == 0))
			{
				result.ContentType = SchemaContentType.TextOnly;
			}
			if(result.ContentType == SchemaContentType.ElementOnly &&
				(result.ContentModel == null || result.ContentModel.Particles.Count == 0))
			{
				result.ContentType = SchemaContentType.Empty;
			}
			if(complexType.BaseXmlSchemaType != null && !complexType.BaseXmlSchemaType.QualifiedName.IsEmpty)
			{
				result.BaseType = GetQualifiedName(complexType.BaseXmlSchemaType.QualifiedName);
				XmlSchemaComplexType t = complexType.BaseXmlSchemaType as XmlSchemaComplexType;
				if(t != null) result.IsBaseComplex = true;
				// A base with the type's own name is dropped so the type does not list itself as
				// its base.
				if(result.Name == result.BaseType)
					result.BaseType = null;
				else
					result.DerivedBy = (SchemaDerivationType)Enum.Parse(typeof(SchemaDerivationType), complexType.DerivedBy.ToString());
			}
			result.Definition = LoadDefinition(complexType.SourceUri, result.Name, "complexType");
			return result;
		}

		/// <summary>
		/// Builds a SchemaSimpleType with base type, derivation, enumerations and facets. For a
		/// list type, the facets come from the item type's restriction, and the item type name
		/// replaces the base type.
		/// </summary>
		private SchemaSimpleType LoadSimpleType(XmlSchemaSimpleType simpleType)
		{
			SchemaSimpleType result = new SchemaSimpleType();
			result.Namespace = simpleType.QualifiedName.Namespace;
			AddNamespace(result.Namespace);
			result.LocalName = simpleType.QualifiedName.Name;
			ParseComments(LoadDescription(simpleType.Annotation), result);
			if(simpleType.BaseXmlSchemaType != null && !simpleType.BaseXmlSchemaType.QualifiedName.IsEmpty)
			{
				result.BaseType = GetQualifiedName(simpleType.BaseXmlSchemaType.QualifiedName);
				if(result.Name == result.BaseType)
					result.BaseType = null;
				else
					result.DerivedBy = (SchemaDerivationType)Enum.Parse(typeof(SchemaDerivationType), simpleType.DerivedBy.ToString());
			}
			XmlSchemaSimpleTypeRestriction restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
			// List types hold their facets on the item type, not on the list itself.
			if(restriction == null && simpleType.Content is XmlSchemaSimpleTypeList)
			{
				restriction = (simpleType.Content as XmlSchemaSimpleTypeList).BaseItemType.Content as XmlSchemaSimpleTypeRestriction;
				result.BaseType = GetQualifiedName((simpleType.Content as XmlSchemaSimpleTypeList).ItemTypeName);
			}
			if(restriction != null)
			{
				LoadEnumerations(result.Enumerations, restriction.Facets);
				LoadRestrictions(result.Restrictions, restriction.Facets);
			}
			result.Definition = LoadDefinition(simpleType.SourceUri, result.Name, "simpleType");
			return result;
		}

		/// <summary>
		/// Adds one SchemaEnumeration per distinct value in document order; repeated values are
		/// skipped, so the first keeps its annotation.
		/// </summary>
		private void LoadEnumerations(List<SchemaEnumeration> enumerations, XmlSchemaObjectCollection facets)
		{
			Dictionary<string, string> lookup = new Dictionary<string, string>();
			foreach(XmlSchemaObject facet in facets)
			{
				XmlSchemaEnumerationFacet enumeration = facet as XmlSchemaEnumerationFacet;
				if(enumeration != null)
				{
					SchemaEnumeration e = new SchemaEnumeration();
					e.Name = enumeration.Value;
					if(!lookup.ContainsKey(e.Name))
					{
						ParseComments(LoadDescription(enumeration.Annotation), e);
						enumerations.Add(e);
						lookup.Add(e.Name, null);
					}
				}
			}
		}

		/// <summary>
		/// Encodes each supported facet as "Kind|value"; for example, maxLength 10 becomes
		/// "MaxLength|10". Enumeration and other unsupported facets are ignored.
		/// </summary>
		private void LoadRestrictions(List<string> restrictions, XmlSchemaObjectCollection facets)
		{
			string restriction = null;
			foreach(XmlSchemaObject facet in facets)
			{
				XmlSchemaPatternFacet or = facet as XmlSchemaPatternFacet;
				if(or != null)
				{
					restriction = string.Format("Pattern|{0}", or.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaLengthFacet ol = facet as XmlSchemaLengthFacet;
				if(ol != null)
				{
					restriction = string.Format("Length|{0}", ol.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaMaxLengthFacet oml = facet as XmlSchemaMaxLengthFacet;
				if(oml != null)
				{
					restriction = string.Format("MaxLength|{0}", oml.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaMinLengthFacet omil = facet as XmlSchemaMinLengthFacet;
				if(omil != null)
				{
					restriction = string.Format("MinLength|{0}", omil.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaWhiteSpaceFacet owt = facet as XmlSchemaWhiteSpaceFacet;
				if(owt != null)
				{
					// Only collapse and replace are recorded, as bare words without a value;
					// preserve adds nothing.
					switch (owt.Value)
					{
						case "collapse":
							restriction = "CollapseWhiteSpace";
							restrictions.Add(restriction);
							break;
						case "replace":
							restriction = "ReplaceWhiteSpace";
							restrictions.Add(restriction);
							break;
					}
					continue;
				}
				XmlSchemaMaxExclusiveFacet omef = facet as XmlSchemaMaxExclusiveFacet;
				if(omef != null)
				{
					restriction = string.Format("MaxExclusive|{0}", omef.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaMinExclusiveFacet omif = facet as XmlSchemaMinExclusiveFacet;
				if(omif != null)
				{
					restriction = string.Format("MinExclusive|{0}", omif.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaMaxInclusiveFacet omif1 = facet as XmlSchemaMaxInclusiveFacet;
				if(omif1 != null)
				{
					restriction = string.Format("MaxInclusive|{0}", omif1.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaMinInclusiveFacet omif2 = facet as XmlSchemaMinInclusiveFacet;
				if(omif2 != null)
				{
					restriction = string.Format("MinInclusive|{0}", omif2.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaTotalDigitsFacet otdf = facet as XmlSchemaTotalDigitsFacet;
				if(otdf != null)
				{
					restriction = string.Format("TotalDigits|{0}", otdf.Value);
					restrictions.Add(restriction);
					continue;
				}
				XmlSchemaFractionDigitsFacet ofdf = facet as XmlSchemaFractionDigitsFacet;
				if(ofdf != null)
				{
					restriction = string.Format("FractionDigits|{0}", ofdf.Value);
					restrictions.Add(restriction);
					continue;
				}
			}
		}

		/// <summary>
		/// Builds a SchemaAttribute, or returns the one already built under the same name. Ref
		/// attributes return early with only their type name. Others get parent and path, then
		/// comments, facets, type, derivation, required flag and definition.
		/// </summary>
		private SchemaAttribute LoadAttribute(XmlSchemaAttribute attribute, string defaultNamespace,
											  string parentName, string parentType, string elementPath)
		{
			SchemaAttribute result = new SchemaAttribute();
			result.Namespace = attribute.QualifiedName.Namespace;
			AddNamespace(result.Namespace);
			// Unqualified attributes take the supplied default namespace, usually the owning
			// element's or type's.
			if(result.Namespace.Length == 0 && defaultNamespace != null)
				result.Namespace = defaultNamespace;
			result.LocalName = attribute.QualifiedName.Name;
			result.DefaultValue = attribute.DefaultValue;
			// A WSDL arrayType attribute, when present, is stored as the default value.
			if(attribute.UnhandledAttributes != null)
			{
				foreach(XmlAttribute unhandledAttribute in attribute.UnhandledAttributes)
				{
					if(unhandledAttribute.NamespaceURI == "http://schemas.xmlsoap.org/wsdl/" &&
						unhandledAttribute.LocalName == "arrayType")
					{
						result.DefaultValue = unhandledAttribute.Value;
						break;
					}
				}
			}
			if(attribute.RefName == null || attribute.RefName.IsEmpty)
			{
				result.ParentName = parentName;
				result.ParentType = parentType;
				result.Path = elementPath;
				if((result.Namespace == null || result.Namespace.Length == 0) 
					&& parentName != null) result.Namespace = SchemaSource.GetNamespace(parentName);
			}
			else
			{
				result.TypeName = GetQualifiedName(attribute.AttributeSchemaType.QualifiedName);
				return result;
			}
			// Reuse by qualified name means an attribute shared by several owners keeps the first
			// owner's parent and path.
			if(mAttributeLookup.ContainsKey(result.Name))
				return mAttributeLookup[result.Name];
			mAttributeLookup.Add(result.Name, result);
			if(result.IsLocal)
				Attributes.Add(result);
			ParseComments(LoadDescription(attribute.Annotation), result);
			XmlSchemaSimpleType simpleType = attribute.AttributeSchemaType;
			if(simpleType != null)
			{
				XmlSchemaSimpleTypeRestriction restriction =
					simpleType.Content as XmlSchemaSimpleTypeRestriction;
				if(restriction != null)
				{
					LoadEnumerations(result.Enumerations, restriction.Facets);
					LoadRestrictions(result.Restrictions, restriction.Facets);
				}
			}
			// For an inline type, the derivation comes from the base, and TypeName comes from the
			// declared type name, which is empty for an inline type.
			if(attribute.AttributeSchemaType == null ||
				attribute.AttributeSchemaType.QualifiedName == null ||
				attribute.AttributeSchemaType.QualifiedName.IsEmpty)
			{
				if(simpleType != null && simpleType.BaseXmlSchemaType != null &&
					!simpleType.BaseXmlSchemaType.QualifiedName.IsEmpty)
				{
					result.DerivedBy = (SchemaDerivationType)Enum.Parse(typeof(SchemaDerivationType), simpleType.DerivedBy.ToString());
					result.BaseType = GetQualifiedName(simpleType.BaseXmlSchemaType.QualifiedName);
				}
				result.TypeName = GetQualifiedName(attribute.SchemaTypeName);
			}
			else
			{
				result.TypeName = GetQualifiedName(attribute.AttributeSchemaType.QualifiedName);
			}
			// Only use="required" counts; optional and unspecified uses both give false.
			result.Required = attribute.Use == XmlSchemaUse.Required;
			result.Definition = LoadDefinition(attribute.SourceUri, result.Name, "attribute");
			return result;
		}

		/// <summary>
		/// Joins all documentation markup of an annotation with blank lines and normalizes the
		/// result; a null annotation gives null. Documentation whose source starts with "~", such
		/// as the "~Example" read by LoadExample, is left out. CDATA contributes its text, and
		/// other nodes are rewritten without their namespace.
		/// </summary>
		private string LoadDescription(XmlSchemaAnnotation annotation)
		{
			if(annotation != null)
			{
				StringBuilder result = new StringBuilder();
				foreach(object item in annotation.Items)
				{
					XmlSchemaDocumentation doc = item as XmlSchemaDocumentation;
					if(doc != null && doc.Markup != null &&
						(doc.Source == null || !doc.Source.StartsWith("~")))
					{
						foreach(XmlNode node in doc.Markup)
						{
							if(result.Length > 0) result.Append("\n\n");
							if(node.NodeType == XmlNodeType.CDATA)
								result.Append(node.InnerText);
							else
								result.Append(RemoveNamespace(node.OuterXml, node.NamespaceURI));
						}
					}
				}
				return Jaltetor.TechWriter.Common.Content.NormalizeDescription(result.ToString().Trim());
			}
			return null;
		}

		/// <summary>
		/// Rewrites an XML fragment so elements and attributes in ns become unqualified and
		/// declarations of ns are dropped.
		/// </summary>
		private string RemoveNamespace(string xml, string ns)
		{
			// The <xml> wrapper lets a fragment with several top-level nodes or bare text be read
			// as one document.
			StringReader reader = new StringReader("<xml>" + xml + "</xml>");
			XmlTextReader r = new XmlTextReader(reader);
			StringWriter writer = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(writer);
			while(r.Read())
			{
				switch(r.NodeType)
				{
					case XmlNodeType.Element:
						if(r.NamespaceURI == ns)
							w.WriteStartElement(r.LocalName);
						else
							w.WriteStartElement(r.LocalName, r.NamespaceURI);
						if(r.HasAttributes)
						{
							r.MoveToFirstAttribute();
							do
							{
								// Declarations binding ns are dropped; declarations for other
								// namespaces and all other attributes are kept.
								if(r.NamespaceURI == ns)
									w.WriteAttributeString(r.Name, r.Value);
								else if((r.Name != "xmlns" && !r.Name.StartsWith("xmlns:")) || r.Value != ns)
									w.WriteAttributeString(r.LocalName, r.NamespaceURI, r.Value);
							} while(r.MoveToNextAttribute());
							r.MoveToElement();
						}
						// An empty element has no EndElement node, so it is closed right away.
						if(r.IsEmptyElement) w.WriteEndElement();
						break;
					case XmlNodeType.EndElement:
						w.WriteEndElement();
						break;
					case XmlNodeType.Text:
						w.WriteString(r.Value);
						break;
					case XmlNodeType.CDATA:
						w.WriteCData(r.Value);
						break;
					case XmlNodeType.ProcessingInstruction:
						w.WriteProcessingInstruction(r.Name, r.Value);
						break;
					case XmlNodeType.Comment:
						w.WriteComment(r.Value);
						break;
				}
			}
			r.Close();
			reader.Close();
			w.Close();
			writer.Close();
			xml = writer.ToString();
			// Removes the 5-character "<xml>" and the 6-character "</xml>". For example,
			// "<xml>ab</xml>" (13 characters) gives "ab". An empty wrapper written as "<xml />" is
			// short enough to give an empty string.
			if(xml.Length > 11) return xml.Substring(5, xml.Length - 11);
			else return string.Empty;
		}

		/// <summary>
		/// Reads the first "~Example" documentation as plain text. Lines are dedented relative to
		/// the first non-blank line, and blank lines inside are kept as line breaks. The text
		/// becomes the summary of a CommentBlock; with no example, an empty fragment is returned.
		/// </summary>
		private Jaltetor.TechWriter.Common.DocBookFragment LoadExample(SchemaElement element, XmlSchemaAnnotation annotation)
		{
			if(annotation != null)
			{
				StringBuilder result = new StringBuilder();
				foreach(object item in annotation.Items)
				{
					XmlSchemaDocumentation doc = item as XmlSchemaDocumentation;
					if(doc != null && doc.Source == "~Example")
					{
						foreach(XmlNode node in doc.Markup)
						{
							int trimIndex = 0;
							string[] lines = node.InnerText.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');
							foreach(string rawLine in lines)
							{
								string line = rawLine.TrimEnd('\r', '\t', ' ');
								string trimmedLine = line.Trim();
								if(trimmedLine.Length > 0)
								{
									if(result.Length == 0)
									{
										result.Append(trimmedLine);
										// The first line's leading whitespace becomes the baseline
										// indent, counting tabs as single characters.
										trimIndex = line.Length - trimmedLine.Length;
									}
									else
									{
										// Later lines keep only the indent beyond the baseline.
										// For example, with the first line indented 4 and a later
										// line indented 6, the later line gets 2 spaces. Lines
										// indented less than the baseline get none.
										int padding = line.Length - trimmedLine.Length - trimIndex;
										result.Append("\r\n");
										if(padding > 0) result.Append(new string(' ', padding));
										result.Append(trimmedLine);
									}
								}
								else if(result.Length > 0)
									result.Append("\r\n");
								
							}
						}
						// Trimming drops trailing line breaks left by blank lines at the end.
						Jaltetor.TechWriter.Common.CommentBlock c = Jaltetor.TechWriter.Common.CommentBlock.FromPlainText(
							result.ToString().Trim(), false);
						return c.Summary;
					}
				}
			}
			return Jaltetor.TechWriter.Common.DocBookFragment.Empty;
		}

		/// <summary>
		/// Loads xsdFile without resolving external resources, finds the node for each loaded
		/// element, attribute, simple type and complex type, and replaces its documentation with
		/// the formatted comment. It then saves the result under outputFolder. Items whose node
		/// cannot be found are skipped silently.
		/// </summary>
		public void MergeAnnotations(string xsdFile, string outputFolder, string commonRoot,
			Jaltetor.TechWriter.Common.CommentModel commentModel)
		{
			Dictionary<string, Jaltetor.TechWriter.Common.Annotation> map = Jaltetor.TechWriter.Common.Annotation.ListToDictionary(this.Annotations);
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(new NameTable());
			nsmgr.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
			
			XmlDocument xsd = new XmlDocument();
			xsd.XmlResolver = null;
			xsd.Load(xsdFile);

			// The output path mirrors the input path below outputFolder.
			string outputFile = BuildOutputFilename(xsdFile, outputFolder, commonRoot);
			foreach(SchemaElement element in this.Elements)
			{
				XmlNode node = null;
				if(!element.IsLocal)
				{
					// Global declarations are matched by local name among the top-level
					// declarations of the schema.
					node = xsd.SelectSingleNode("/xsd:schema/xsd:element[@name='" + element.LocalName + "']", nsmgr);
				}
				else
				{
					// Local elements are located through their parent and path, as recorded while
					// loading.
					node = FindLocalElement(xsd, element, nsmgr);
				}
				if(node != null)
				{
					string comment = BuildComment(element, map, commentModel);
					ReplaceAnnotation(node, comment, nsmgr);
				}
			}
			foreach(SchemaAttribute attribute in this.Attributes)
			{
				XmlNode node = null;
				if(!attribute.IsLocal)
				{
					node = xsd.SelectSingleNode("/xsd:schema/xsd:attribute[@name='" + attribute.LocalName + "']", nsmgr);
				}
				else
				{
					node = FindLocalAttribute(xsd, attribute, nsmgr);
				}
				if(node != null)
				{
					string comment = BuildComment(attribute, map, commentModel);
					ReplaceAnnotation(node, comment, nsmgr);
				}
			}
			// Named types are matched by local name anywhere in the document, so the first node
			// with that name is used.
			foreach(SchemaSimpleType simpleType in this.SimpleTypes)
			{
				XmlNode node = xsd.SelectSingleNode("//xsd:simpleType[@name='" + simpleType.LocalName + "']", nsmgr);
				if(node != null)
				{
					string comment = BuildComment(simpleType, map, commentModel);
					ReplaceAnnotation(node, comment, nsmgr);
				}
			}
			foreach(SchemaComplexType complexType in this.ComplexTypes)
			{
				XmlNode node = xsd.SelectSingleNode("//xsd:complexType[@name='" + complexType.LocalName + "']", nsmgr);
				if(node != null)
				{
					string comment = BuildComment(complexType, map, commentModel);
					ReplaceAnnotation(node, comment, nsmgr);
				}
			}

			// The target folder is created if missing, and any existing file there is overwritten.
			Directory.CreateDirectory(Path.GetDirectoryName(outputFile));
			xsd.Save(outputFile);
		}

		/// <summary>
		/// Finds the raw declaration of a local element. The parent node is chosen from ParentType,
		/// and global elements are assumed to have an inline complexType. The path is walked, then
		/// the search steps into complexContent extension or restriction and the first all, choice
		/// or sequence. Only a direct child element with the local name matches; null means not
		/// found.
		/// </summary>
		public static XmlNode FindLocalElement(XmlDocument xsd, SchemaElement element, XmlNamespaceManager nsmgr)
		{
			XmlNode root = null;
			switch(element.ParentType)
			{
			case XsdSource.ComplexTypeItems:
				root = xsd.SelectSingleNode("//xsd:complexType[@name='" + SchemaSource.GetLocalName(element.ParentName) + "']", nsmgr);
				break;
			case XsdSource.ElementGroupItems:
				root = xsd.SelectSingleNode("//xsd:group[@name='" + SchemaSource.GetLocalName(element.ParentName) + "']", nsmgr);
				break;
			default:
				root = xsd.SelectSingleNode("/xsd:schema/xsd:element[@name='" + SchemaSource.GetLocalName(element.ParentName) + "']/xsd:complexType", nsmgr);
				break;
			}
			if(root == null) return null;
			if(!string.IsNullOrEmpty(element.Path)) root = WalkElementPath(element.Path, root, nsmgr);
			if(root == null) return null;
			// For element groups, the element is looked for directly under the group node.
			if(element.ParentType != XsdSource.ElementGroupItems)
			{
				XmlNode temp = root.SelectSingleNode("xsd:complexContent/*[local-name()='restriction' or local-name()='extension']", nsmgr);
				if(temp != null) root = temp;

				root = root.SelectSingleNode("*[local-name()='all' or local-name()='choice' or local-name()='sequence']");
				if(root == null) return null;
			}

			return root.SelectSingleNode("xsd:element[@name='" + element.LocalName + "']", nsmgr);
		}

		/// <summary>
		/// Finds the raw declaration of a local attribute, first as a direct child of the owner,
		/// then inside its complexContent or simpleContent extension or restriction.
		/// </summary>
		public static XmlNode FindLocalAttribute(XmlDocument xsd, SchemaAttribute attribute, XmlNamespaceManager nsmgr)
		{
			XmlNode root = null;
			switch(attribute.ParentType)
			{
			case XsdSource.ComplexTypeItems:
				root = xsd.SelectSingleNode("//xsd:complexType[@name='" + SchemaSource.GetLocalName(attribute.ParentName) + "']", nsmgr);
				break;
			case XsdSource.AttributeGroupItems:
				root = xsd.SelectSingleNode("//xsd:attributeGroup[@name='" + SchemaSource.GetLocalName(attribute.ParentName) + "']", nsmgr);
				break;
			default:
				root = xsd.SelectSingleNode("/xsd:schema/xsd:element[@name='" + SchemaSource.GetLocalName(attribute.ParentName) + "']/xsd:complexType", nsmgr);
				break;
			}
			if(root == null) return null;
			if(attribute.Path.Length > 0) root = WalkElementPath(attribute.Path, root, nsmgr);
			if(root == null) return null;
			XmlNode temp = root.SelectSingleNode("xsd:attribute[@name='" + attribute.LocalName + "']", nsmgr);
			if(temp == null)
			{
				temp = root.SelectSingleNode("*[local-name()='complexContent' or local-name()='simpleContent']");
				if(temp != null)
				{
					temp = temp.SelectSingleNode("*[local-name()='extension' or local-name()='restriction']");
					if(temp != null)
					{
						temp = temp.SelectSingleNode("xsd:attribute[@name='" + attribute.LocalName + "']", nsmgr);
					}
				}
			}
			return temp;
		}

		/// <summary>
		/// Descends along an element path. For example, "/a/b" splits into "", "a" and "b"; the
		/// empty part is skipped, and each name moves into the content model and on to that child's
		/// inline complexType. Any missing step gives null.
		/// </summary>
		public static XmlNode WalkElementPath(string path, XmlNode parentNode, XmlNamespaceManager nsmgr)
		{
			string[] elements = path.Split('/');
			foreach(string element in elements)
			{
				if(element.Length > 0)
				{
					XmlNode temp = parentNode.SelectSingleNode("xsd:complexContent/*[local-name()='restriction' or local-name()='extension']", nsmgr);
					if(temp != null) parentNode = temp;
					parentNode = parentNode.SelectSingleNode("*[local-name()='all' or local-name()='choice' or local-name()='sequence']");
					if(parentNode == null) return null;
					parentNode = TraverseContentModel(element, parentNode, nsmgr);
					if(parentNode == null) return null;
				}
			}
			return parentNode;
		}

		/// <summary>
		/// Depth-first search through nested all, choice and sequence nodes for an element with the
		/// given name; it returns that element's inline complexType, or null.
		/// </summary>
		public static XmlNode TraverseContentModel(string elementName, XmlNode parentNode, XmlNamespaceManager nsmgr)
		{
			XmlNode result = parentNode.SelectSingleNode("xsd:element[@name='" + elementName + "']/xsd:complexType", nsmgr);
			if(result != null) return result;

			XmlNodeList nodes = parentNode.SelectNodes("*[local-name()='all' or local-name()='choice' or local-name()='sequence']");
			foreach(XmlNode node in nodes)
			{
				result = TraverseContentModel(elementName, node, nsmgr);
				if(result != null) return result;
			}
			return null;
		}

		/// <summary>
		/// Ensures the node has an xsd:annotation as first child and an xsd:documentation inside
		/// it. The documentation content is then replaced with the inner XML of the comments
		/// document, so the wrapper element is dropped. The comments must be well-formed XML, or
		/// LoadXml throws.
		/// </summary>
		public static void ReplaceAnnotation(XmlNode node, string comments, XmlNamespaceManager nsmgr)
		{
			XmlNode ann = node.SelectSingleNode("xsd:annotation", nsmgr);
			if(ann == null)
			{
				ann = node.OwnerDocument.CreateElement("xsd", "annotation", "http://www.w3.org/2001/XMLSchema");
				node.InsertBefore(ann, node.FirstChild);
			}
			XmlNode doc = ann.SelectSingleNode("xsd:documentation", nsmgr);
			if(doc == null)
			{
				doc = node.OwnerDocument.CreateElement("xsd", "documentation", "http://www.w3.org/2001/XMLSchema");
				ann.AppendChild(doc);
			}
			XmlDocument temp = new XmlDocument();
			temp.LoadXml(comments);
			doc.InnerXml = temp.DocumentElement.InnerXml;
		}

		/// <summary>
		/// Maps an input path into folder. Without a common root, colons are removed and slashes
		/// collapsed, so "C:/s/a.xsd" becomes "C/s/a.xsd" and, with folder "D:\out", resolves to
		/// "D:\out\C\s\a.xsd". With a root, the root's length is cut from the front instead.
		/// </summary>
		public static string BuildOutputFilename(string file, string folder, string commonRoot)
		{
			if(string.IsNullOrEmpty(commonRoot))
				file = file.Replace("///", "/").Replace("//", "/").Replace(":", "");
			else
				file = file.Substring(commonRoot.Length);
			// The dummy file name makes folder act as a directory when the relative path is
			// resolved against it.
			Uri baseUri = new Uri(Path.Combine(folder, "foo.xsd"));
			Uri result = new Uri(baseUri, file);
			return result.LocalPath;
		}

		/// <summary>
		/// Writes a documentation element marked type="Sources" for the source itself.
		/// </summary>
		string BuildComment(Dictionary<string, Jaltetor.TechWriter.Common.Annotation> annotationMap,
			Jaltetor.TechWriter.Common.CommentModel commentModel)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(writer);
			Jaltetor.TechWriter.Common.CommentBlock c = new Jaltetor.TechWriter.Common.CommentBlock();

			w.WriteStartElement("documentation");
			w.WriteAttributeString("type", "Sources");
			Jaltetor.TechWriter.Common.Summary s = new Jaltetor.TechWriter.Common.Summary(string.Empty, null,
				this.Name, null);
			ApplyAnnotations(s, "Sources", annotationMap, this.Name);
			c.FormatToXml(this.CommentModel, false, w);
			w.WriteEndElement();
			w.Close();
			return writer.ToString();
		}
		/// <summary>
		/// Applies project annotations matched by name and formats the merged element's comments
		/// inside a documentation wrapper. When there is no description, the wrapper is empty, and
		/// ReplaceAnnotation then clears the existing documentation.
		/// </summary>
		string BuildComment(SchemaElement element, Dictionary<string, Jaltetor.TechWriter.Common.Annotation> annotationMap,
			Jaltetor.TechWriter.Common.CommentModel commentModel)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(writer);
			Jaltetor.TechWriter.Common.CommentBlock c = new Jaltetor.TechWriter.Common.CommentBlock();

			w.WriteStartElement("documentation");
			SchemaElement temp = this.ApplyAnnotations(element, annotationMap, element.Name);
			if(temp.Description != null) this.FormatCommentsToXml(temp, commentModel, false, w);
			w.WriteEndElement();
			w.Close();
			return writer.ToString();
		}
		/// <summary>
		/// Same as the element overload, for attributes.
		/// </summary>
		string BuildComment(SchemaAttribute attribute, Dictionary<string, Jaltetor.TechWriter.Common.Annotation> annotationMap,
			Jaltetor.TechWriter.Common.CommentModel commentModel)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(writer);
			Jaltetor.TechWriter.Common.CommentBlock c = new Jaltetor.TechWriter.Common.CommentBlock();

			w.WriteStartElement("documentation");
			SchemaAttribute temp = this.ApplyAnnotations(attribute, annotationMap, attribute.Name);
			if(temp.Description != null) this.FormatCommentsToXml(temp, commentModel, false, w);
			w.WriteEndElement();
			w.Close();
			return writer.ToString();
		}
		/// <summary>
		/// Same as the element overload, for simple types.
		/// </summary>
		string BuildComment(SchemaSimpleType type, Dictionary<string, Jaltetor.TechWriter.Common.Annotation> annotationMap,
			Jaltetor.TechWriter.Common.CommentModel commentModel)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(writer);
			Jaltetor.TechWriter.Common.CommentBlock c = new Jaltetor.TechWriter.Common.CommentBlock();

			w.WriteStartElement("documentation");
			SchemaSimpleType temp = this.ApplyAnnotations(type, annotationMap, type.Name);
			if(temp.Description != null) this.FormatCommentsToXml(temp, commentModel, false, w);
			w.WriteEndElement();
			w.Close();
			return writer.ToString();
		}
		/// <summary>
		/// Same as the element overload, for complex types.
		/// </summary>
		string BuildComment(SchemaComplexType type, Dictionary<string, Jaltetor.TechWriter.Common.Annotation> annotationMap,
			Jaltetor.TechWriter.Common.CommentModel commentModel)
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(writer);
			Jaltetor.TechWriter.Common.CommentBlock c = new Jaltetor.TechWriter.Common.CommentBlock();

			w.WriteStartElement("documentation");
			SchemaComplexType temp = this.ApplyAnnotations(type, annotationMap, type.Name);
			if(temp.Description != null) this.FormatCommentsToXml(temp, commentModel, false, w);
			w.WriteEndElement();
			w.Close();
			return writer.ToString();
		}
	}
}
