using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Document;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.Website;
using Jaltetor.TechWriter.WebService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Represents a TechWriter project file.
    /// </summary>
    [Serializable()]
    public class TechWriterProject : Project, ISchemaProject
    {
        List<SchemaNamespace> mNamespaces;
        DocumentReferenceSettings mDocumentReferenceSettings;
        DatabaseReferenceSettings mDatabaseReferenceSettings;
        SchemaReferenceSettings mSchemaReferenceSettings;
        WebServiceReferenceSettings mWebServiceReferenceSettings;
        WebsiteReferenceSettings mWebsiteReferenceSettings;
        List<Source> mSources = new List<Source>();
        SortedDictionary<string, string> mTextMap;

        /// <summary>
        /// Must be defined for XmlSerializer.
        /// </summary>
        public TechWriterProject()
        {
            // The namespace list starts empty so the setter and XmlSerializer always have a list
            // to work with. Captions start from the default text.
            mNamespaces = new List<SchemaNamespace>();
            mTextMap = GetLanguageText(null);
        }
        #region Properties
        /// <summary>
        /// Gets or sets language specific text for captions.
        /// </summary>
        [XmlIgnore()]
        public SortedDictionary<string, string> TextMap
        {
            get { return mTextMap; }
            set { mTextMap = value; }
        }
        /// <summary>
        /// Gets or sets references to documents.
        /// </summary>
        public DocumentReferenceSettings DocumentReferenceSettings
        {
            get { return mDocumentReferenceSettings; }
            set { mDocumentReferenceSettings = value; }
        }
        /// <summary>
        /// Gets or sets references to database topics.
        /// </summary>
        public DatabaseReferenceSettings DatabaseReferenceSettings
        {
            get { return mDatabaseReferenceSettings; }
            set { mDatabaseReferenceSettings = value; }
        }
        /// <summary>
        /// Gets or sets references to schema topics.
        /// </summary>
        public SchemaReferenceSettings SchemaReferenceSettings
        {
            get { return mSchemaReferenceSettings; }
            set { mSchemaReferenceSettings = value; }
        }
        /// <summary>
        /// Gets or sets references to web service topics.
        /// </summary>
        public WebServiceReferenceSettings WebServiceReferenceSettings
        {
            get { return mWebServiceReferenceSettings; }
            set { mWebServiceReferenceSettings = value; }
        }
        /// <summary>
        /// Gets or sets references to website topics.
        /// </summary>
        public WebsiteReferenceSettings WebsiteReferenceSettings
        {
            get { return mWebsiteReferenceSettings; }
            set { mWebsiteReferenceSettings = value; }
        }
        /// <summary>
        /// Gets a list of namespaces that must be mapped.
        /// </summary>
        [XmlElement(typeof(SchemaNamespace), ElementName = "Namespace")]
        public List<SchemaNamespace> Namespaces
        {
            get { return mNamespaces; }
            set { mNamespaces = value; }
        }
        /// <summary>
        /// Gets the title of the reference content.
        /// </summary>
        [XmlIgnore()]
        public override string Title
        {
            get
            {
                // The caption is a format string that receives the project name, so Title is empty
                // until a text map is present.
                if (mTextMap !=  null)
                    return string.Format(mTextMap["DocumentTitle"], Name);
                else
                    return string.Empty;
            }
            // Ignores property setter.
            set { }
        }
        /// <summary>
        /// Gets a description that appears on the cover page and overview topic.
        /// </summary>
        [XmlIgnore()]
        public override DocBookFragment Description
        {
            get { return DocBookFragment.Empty; }
            // Ignores property setter.
            set { }
        }
        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public override string Name
        {
            get
            {
                // Name is taken from the file name without its extension, and stays null until the
                // project has a path.
                if (Path == null)
                    return null;
                else
                    return System.IO.Path.GetFileNameWithoutExtension(Path);
            }
        }
        /// <summary>
        /// Gets a list of sources for displaying in a source control.
        /// </summary>
        public override List<Source> Sources
        {
            get { return mSources; }
            set { mSources = value; }
        }
        #endregion
        #region IDescribeable Methods
        /// <summary>
        /// Returns the name of the project.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An unsaved project has no name, so this returns null rather than text.
            if (Name != null)
                return "Project '" + Name + "'";
            else
                return null;
        }
        #endregion
        #region Project Methods
        /// <summary>
        /// Gets a collection of controls for editing settings.
        /// </summary>
        /// <returns></returns>
        public override IOptionsControl[] GetOptionsControls()
        {
            List<IOptionsControl> controls = new List<IOptionsControl>();

            // The general options control always comes first, followed by one group of controls
            // per source type.
            controls.Add(new GeneralOptionsControl());

            DocumentReferenceContent.GetOptionsControls(Sources, controls);
            DatabaseReferenceContent.GetOptionsControls(Sources, controls);
            // Schema options see schema sources and also the schemas merged into web services. The
            // other option types see all sources.
            SchemaReferenceContent.GetOptionsControls(GetSchemaSources(Sources), controls);
            WebServiceReferenceContent.GetOptionsControls(Sources, controls);
            WebsiteReferenceContent.GetOptionsControls(Sources, controls);

            return controls.ToArray();
        }
        /// <summary>
        /// Creates a list of sources that can be defined in the schema options including
        /// both schema objects and the schema objects associated with web services.
        /// </summary>
        /// <param name="sources"></param>
        /// <returns></returns>
        private List<Source> GetSchemaSources(List<Source> sources)
        {
            List<Source> schemaSources = new List<Source>();

            foreach (Source source in sources)
            {
                // A schema source is added as is. A web service contributes the schema sources
                // merged into it instead of itself.
                SchemaSource schemaSource = source as SchemaSource;
                if (schemaSource != null)
                    schemaSources.Add(schemaSource);

                WebServiceSource webSource = source as WebServiceSource;
                if (webSource != null)
                    schemaSources.AddRange(webSource.MergedSources);
            }

            return schemaSources;
        }
        /// <summary>
        /// Does nothing because there are no legacy changes to the project model.
        /// </summary>
        public override void Load()
        {
        }
        /// <summary>
        /// Does nothing because there are no legacy changes to the project model.
        /// </summary>
        public override void Upgrade()
        {
        }
        /// <summary>
        /// Upgrades a legacy project to a standard TechWriter project. However, the
        /// project is not fully upgraded until it is saved.
        /// </summary>
        /// <param name="oldProject">A legacy project.</param>
        /// <returns>Upgraded project.</returns>
        public static Project Upgrade(Project oldProject)
        {
            // The legacy project upgrades its own model first, so the values copied below are
            // already in upgraded form.
            oldProject.Upgrade();
            TechWriterProject project = Create();
            
            project.Version = oldProject.Version;
            project.ImageCache = oldProject.ImageCache;
            // Lists and settings objects are assigned, not copied, so the new and legacy projects
            // share them.
            project.Sources = oldProject.Sources;
            project.ShowFilteredTopics = oldProject.ShowFilteredTopics;
            project.Annotations = oldProject.Annotations;
            project.Author = oldProject.Author;
            project.CoverPage = oldProject.CoverPage;
            project.Description = oldProject.Description;
            project.HeaderFooter = oldProject.HeaderFooter;
            project.Language = oldProject.Language;
            project.MarkMissingDescriptions = oldProject.MarkMissingDescriptions;
            project.OmitDocumentSummary = oldProject.OmitDocumentSummary;
            project.OutputPath = oldProject.OutputPath;
            project.Outputs = oldProject.Outputs;
            project.OutputStyles = oldProject.OutputStyles;
            // Only the extension changes, so the upgraded project sits beside the legacy file. A
            // legacy "Sales.dbwriter" becomes "Sales.techwriter". The legacy file is never
            // overwritten.
            project.Path = System.IO.Path.ChangeExtension(oldProject.Path, ".techwriter");
            project.Remarks = oldProject.Remarks;
            // The Title setter here ignores its value, so this assignment has no effect on the
            // upgraded project.
            project.Title = oldProject.Title;
            project.UseAdvancedFilters = oldProject.UseAdvancedFilters;
            
            // The legacy type is read from the extension of the old path, so the path must be read
            // before anything that depends on it. An unknown extension throws after the common
            // settings have already been copied onto the new project.
            string extension = System.IO.Path.GetExtension(oldProject.Path);
            switch (extension)
            {
                case ".dbwriter":
                    project.DatabaseReferenceSettings = (oldProject as DatabaseProject).UpgradeSettings();
                    break;
                case ".wbwriter":
                    project.WebsiteReferenceSettings = (oldProject as WebsiteProject).UpgradeSettings();
                    break;
                case ".wswriter":
                    project.WebServiceReferenceSettings = (oldProject as WebServiceProject).UpgradeSettings();
                    project.SchemaReferenceSettings = (oldProject as WebServiceProject).UpgradeSchemaSettings();
                    break;
                case ".xswriter":
                    project.SchemaReferenceSettings = (oldProject as SchemaProject).UpgradeSettings();
                    break;
                default:
                    throw new InvalidOperationException("Unexpected project type.");
            }

            // Legacy projects had no table of contents so one level was removed.
            foreach (Output output in project.Outputs)
            {
                WebOutput webOutput = output as WebOutput;
                if (webOutput != null)
                    webOutput.TocLevels += 1;
                HtmlOutput htmlOutput = output as HtmlOutput;
                if (htmlOutput != null)
                    htmlOutput.TocLevels += 1;
            }

            return project;
        }
        /// <summary>
        /// Serializes the TechWriterProject object to XML.
        /// </summary>
        /// <param name="writer">Output writer.</param>
        public override void Serialize(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // Source lists are polymorphic. The overrides register one element tag per provider
            // type, so XmlSerializer can write each source and read it back as its concrete type.
            // Open must use the same overrides, or saved sources cannot be loaded.
            XmlSerializer serializer = new XmlSerializer(GetType(), GetSerializationOverrides());
            serializer.Serialize(writer, this);
        }
        /// <summary>
        /// Creates an XmlAttributeOverrides object to correctly serialize source types.
        /// </summary>
        /// <returns></returns>
        private static XmlAttributeOverrides GetSerializationOverrides()
        {
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            XmlAttributes attributes = new XmlAttributes();
            XmlArrayItemAttribute attribute;
            Dictionary<string, SourceType> sourceTypes;

            attributes.XmlArray = new XmlArrayAttribute("Sources");
            
            sourceTypes = SchemaSourceFactory.GetSourceTypes();
            foreach (SourceType sourceType in sourceTypes.Values)
            {
                attribute = new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType);
                attributes.XmlArrayItems.Add(attribute);
            }

            sourceTypes = DatabaseSourceFactory.GetSourceTypes();
            foreach (SourceType sourceType in sourceTypes.Values)
            {
                attribute = new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType);
                attributes.XmlArrayItems.Add(attribute);
            }

            sourceTypes = WebsiteSourceFactory.GetSourceTypes();
            foreach (SourceType sourceType in sourceTypes.Values)
            {
                attribute = new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType);
                attributes.XmlArrayItems.Add(attribute);
            }

            sourceTypes = WebServiceSourceFactory.GetSourceTypes();
            foreach (SourceType sourceType in sourceTypes.Values)
            {
                attribute = new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType);
                attributes.XmlArrayItems.Add(attribute);
            }

            sourceTypes = DocumentSourceFactory.GetSourceTypes();
            foreach (SourceType sourceType in sourceTypes.Values)
            {
                attribute = new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType);
                attributes.XmlArrayItems.Add(attribute);
            }

            // The override targets the Sources member declared on Project, where serialization
            // looks for it.
            overrides.Add(typeof(Project), "Sources", attributes);

            // The schemas merged into a web service are saved with it, so a reopened project
            // loads them merged again.
            attributes = new XmlAttributes();
            attributes.XmlArray = new XmlArrayAttribute("MergedSources");
            foreach (SourceType sourceType in SchemaSourceFactory.GetSourceTypes().Values)
            {
                attributes.XmlArrayItems.Add(new XmlArrayItemAttribute(sourceType.Tag, sourceType.ProviderType));
            }
            overrides.Add(typeof(Source), "MergedSources", attributes);

            return overrides;
        }
        /// <summary>
        /// Opens project from a file.
        /// </summary>
        /// <param name="path">File name of the project.</param>
        /// <returns>A TechWriterProject object.</returns>
        public static new TechWriterProject Open(string path)
        {
            TechWriterProject project = Project.Open(path, typeof(TechWriterProject), GetSerializationOverrides()) as TechWriterProject;
            // Open returns null when the loaded object is not a TechWriterProject, and the caller
            // gets that null.
            if (project != null)
            {
                try
                {
                    // The project's Language setting is passed on as a custom resource file for
                    // caption text.
                    project.mTextMap = project.GetLanguageText(project.Language);
                }
                catch (ApplicationException)
                {
                    // When the custom language file fails to load, the default text is used
                    // instead. A failure with no custom file set cannot fall back any further, so
                    // the exception is passed on.
                    if (string.IsNullOrEmpty(project.Language))
                        throw;
                    else
                        project.mTextMap = project.GetLanguageText(null);
                }
            }
            return project;
        }
        /// <summary>
        /// Creates new TechWriter project with default settings.
        /// </summary>
        /// <returns></returns>
        public static TechWriterProject Create()
        {
            TechWriterProject project = new TechWriterProject();

            // Every settings object is created here. The getters and AreTopicsMerged below assume
            // none of them is null.
            project.ReferenceSettings = ReferenceSettings.CreateDefaultSettings();
            project.DocumentReferenceSettings = DocumentReferenceSettings.CreateDefaultSettings();
            project.DatabaseReferenceSettings = DatabaseReferenceSettings.CreateDefaultSettings();
            project.SchemaReferenceSettings = SchemaReferenceSettings.CreateDefaultSettings();
            project.WebServiceReferenceSettings = WebServiceReferenceSettings.CreateDefaultSettings();
            project.WebsiteReferenceSettings = WebsiteReferenceSettings.CreateDefaultSettings();

            return project;
        }
        /// <summary>
        /// Builds the project after writing the intermediary file to a temporary location.
        /// </summary>
        /// <param name="license">A valid product license.</param>
        /// <param name="outputName">Generate a specific output. Use null to generate all outputs.</param>
        /// <param name="view">True to open the output in an associated application.</param>
        /// <returns>True if the specified output was found and generated; otherwise false.</returns>
        public override bool Build(IProductLicense license, string outputName, bool view)
        {
            if (license == null)
                throw new ArgumentNullException("license");

            string folder = null;
            XmlTextWriter textWriter = null;

            // Clear each time to prevent history from getting confused when the project is being previwed.
            LinkManager.Clear();

            // Filters are applied and the caches rebuilt before any topic is written, so every
            // source maps against the current selection and annotations.
            foreach (Source source in Sources)
                source.ApplyFilters();
            BuildAnnotationCache();
            BuildItemCache();

            try
            {
                Annotation titleAnnotation = new Annotation("Sources", string.Empty, "Title");
                Dictionary<string, Annotation> annotations = Annotation.ListToDictionary(Annotations);
                string title = Annotation.GetText(annotations, titleAnnotation, this.Name);
                Content header;
                // The annotation key is reused with the Description type once the title text has
                // been read.
                titleAnnotation.AnnotationType = "Description";

                // GetTempFileName creates an empty file with a unique name. Deleting it and making
                // a directory under the same path gives a private working folder for this build.
                // The finally block removes that folder and everything in it, whether the build
                // succeeds or throws.
                folder = System.IO.Path.GetTempFileName();
                File.Delete(folder);
                Directory.CreateDirectory(folder);

                header = new DocumentContent(this);
                header.ImageFolder = ImageCache.CacheFolder;

                // The file lives inside the temporary folder, so it is removed with that folder.
                // Every output in the loop below reads the same file.
                textWriter = new XmlTextWriter(System.IO.Path.Combine(folder, "output.xml"), System.Text.Encoding.UTF8);
                textWriter.WriteStartElement("article");
                textWriter.WriteAttributeString("xmlns", "http://docbook.org/ns/docbook");
                textWriter.WriteAttributeString("version", "5.0");
                textWriter.WriteElementString("title", title);
                textWriter.WriteElementString("titleabbrev", Footer);

                // Generate dummy document information because DocBook XSL and PDF generation requires some kind of author information.
                textWriter.WriteStartElement("info");
                textWriter.WriteStartElement("editor");
                textWriter.WriteElementString("personname", "");
                textWriter.WriteElementString("email", "");
                textWriter.WriteEndElement();
                // An empty keyword element is not written when there is no title.
                if (!string.IsNullOrEmpty(title))
                {
                    textWriter.WriteStartElement("keywordset");
                    textWriter.WriteElementString("keyword", title);
                    textWriter.WriteEndElement();
                }
                GenerateCoverPage(textWriter, false, null, null);
                GenerateHeaderFooter(textWriter, false, null, null);
                textWriter.WriteEndElement();

                // Cover page and header/footer go inside info, before the end tag written above.
                // The overview topic follows as body content.
                if (!OmitDocumentSummary)
                    GenerateOverviewTopic(textWriter, false, null, null);

                // Generate topics for each source.
                foreach (Source source in Sources)
                {
                    Content content = source.CreateReferenceContent(this);
                    content.ImageFolder = ImageCache.CacheFolder;
                    // The format string takes the source name as its only argument. A
                    // ReferenceTitle of "{0} Reference" with a source named "Orders" gives "Orders
                    // Reference".
                    content.Title = string.Format(content.TextMap["ReferenceTitle"], source.Name);
                    content.Name = source.Name;
                    content.Source = source.Name;
                    // Each source gets the full source list, so its content can refer to items
                    // from other sources.
                    content.Map(Sources, textWriter);
                }

                // Make sure that all references point to valid destinations.
                LinkManager.VerifyReferences();

                // This closes the article element opened at the start. The file must be complete
                // and closed before any output reads it.
                textWriter.WriteEndElement();
                textWriter.Close();

                XmlDocument styles = GetOutputStyles();
                for (int i = 0; i < Outputs.Count; i++)
                {
                    Output output = Outputs[i];
                    // A null outputName publishes every output in list order. Otherwise only the
                    // first output whose name matches, ignoring case, is published, and the method
                    // returns true at once. A name that matches nothing runs the loop to the end
                    // and returns false.
                    if (outputName == null || output.Name.Equals(outputName, StringComparison.OrdinalIgnoreCase))
                    {
                        output.OutputFolder = OutputPath;
                        // Captions come from the first source's reference content, so this line
                        // needs at least one source. An empty Sources list throws here after the
                        // intermediate file has been written.
                        output.Publish(license, this, System.IO.Path.Combine(folder, "output.xml"), Sources[0].CreateReferenceContent(this).TextMap, ImageCache.CacheFolder, styles, title);
                        if (view)
                            output.LaunchViewer();
                        if (outputName != null)
                            return true;
                    }
                }
            }
            finally
            {
                // Closing here covers an exception thrown while the file is being written. After a
                // normal run the writer was already closed above, and closing it again does
                // nothing.
                if (textWriter != null)
                    textWriter.Close();
                // Remove temporary files.
                if (folder != null)
                    Directory.Delete(folder, true);
            }

            return false;
        }
        /// <summary>
        /// This method gets settings required for generating topics.
        /// </summary>
        /// <returns>List of settings used for generating output.</returns>
        public override object[] GetOutputSettings()
        {
            List<object> settings = new List<object>();

            // The shared reference settings come first, followed by one settings object per source
            // type.
            settings.Add(ReferenceSettings);
            settings.Add(mDocumentReferenceSettings);
            settings.Add(mDatabaseReferenceSettings);
            settings.Add(mSchemaReferenceSettings);
            settings.Add(mWebServiceReferenceSettings);
            settings.Add(mWebsiteReferenceSettings);
            
            return settings.ToArray();
        }
        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns></returns>
        public override IDescribable Clone()
        {
            // The copy is shallow. It shares the sources, namespaces, settings and text map with
            // the original.
            return MemberwiseClone() as IDescribable;
        }
        /// <summary>
        /// Gets language specific text for the captions of common properties.
        /// </summary>
        /// <param name="customFile">An optional custom resource file path.</param>
        /// <returns>Language specific text for common properties.</returns>
        public override SortedDictionary<string, string> GetLanguageText(string customFile)
        {
            return Content.LoadCommonTextMap(customFile);
        }
        /// <summary>
        /// Returns true if all items of the specified type will be merged into a single output.
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public override bool AreTopicsMerged(string itemType)
        {
            // Topics count as merged as soon as any settings object merges this item type. The
            // document settings are not consulted.
            if (mDatabaseReferenceSettings.AreTopicsMerged(itemType))
                return true;
            if (mSchemaReferenceSettings.AreTopicsMerged(itemType))
                return true;
            if (mWebServiceReferenceSettings.AreTopicsMerged(itemType))
                return true;
            if (mWebsiteReferenceSettings.AreTopicsMerged(itemType))
                return true;

            return false;
        }
        #endregion
    }
}
