using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database {
    /// <summary>
    /// Project settings persisted with XmlSerializer; public properties without [XmlIgnore] make up
    /// the saved file, so renaming one changes the file format.
    /// </summary>
    [Serializable]
    public class DatabaseProject : ISettings, IDescribable {
        #region Private data
        private double mVersion;
        private string mFooter;
        private string mAuthor;
        private string mPath;
        private string mOutputPath;
        private List<Source> mSources;
        private List<Output> mOutputs;
        private bool mIncludeTableComments;
        private bool mIncludeViewComments;
        private bool mIncludeProcedureComments;
        private bool mIncludeParameterComments;
        private bool mIncludeForeignKeys;
        private bool mIncludeIndexes;
        private bool mIncludeConstraints;
        private bool mIncludeTableTriggers;
        private bool mIncludeViewTriggers;
        private bool mIncludeColumnComments;
        private bool mIncludeViewDefinitions;
        private bool mIncludeProcedureDefinitions;
        private List<Annotation> mAnnotations;
        private bool mIncludeColumnDataType;
        private bool mIncludeColumnNullability;
        private bool mIncludeColumnDefault;
        private bool mIncludeParameterDirection;
        private bool mIncludeParameterType;
        private bool mIncludeViewTables;
        private bool mIncludeTableViews;
        private bool mOmitDocumentSummary;
        private bool mMarkMissingDescriptions;
        private bool mIsDirty;
        #endregion

        /// <summary>
        /// These defaults apply to new projects and to any element missing from a saved file,
        /// because XmlSerializer only overwrites properties it finds.
        /// </summary>
        public DatabaseProject() {
            mVersion = 7.0;
            mSources = new List<Source>();
            mOutputs = new List<Output>();
            mAnnotations = new List<Annotation>();

            mIncludeTableComments = true;
            mIncludeViewComments = true;
            mIncludeProcedureComments = true;
            mIncludeParameterComments = false;
            mIncludeForeignKeys = true;
            mIncludeIndexes = true;
            mIncludeConstraints = true;
            mIncludeTableTriggers = false;
            mIncludeViewTriggers = false;
            mIncludeColumnComments = true;
            mIncludeViewDefinitions = true;
            mIncludeProcedureDefinitions = false;
            mIncludeColumnDataType = true;
            mIncludeColumnNullability = false;
            mIncludeColumnDefault = false;
            mIncludeParameterDirection = true;
            mIncludeParameterType = true;
            mIncludeTableViews = true;
            mIncludeViewTables = true;
        }

        #region Public properties
        public double Version {
            get { return mVersion; }
            set { mVersion = value; }
        }
        [XmlIgnore]
        public bool IsDirty {
            get { return mIsDirty; }
            set { mIsDirty = value; }
        }
        /// <summary>
        /// Indicates whether the document summary content should be omitted when the output is generated.
        /// </summary>
        public bool OmitDocumentSummary {
            get { return mOmitDocumentSummary; }
            set { mOmitDocumentSummary = value; }
        }
        /// <summary>
        /// Indicates whether missing descriptions should be marked.
        /// </summary>
        public bool MarkMissingDescriptions {
            get { return mMarkMissingDescriptions; }
            set { mMarkMissingDescriptions = value; }
        }
        public bool IncludeViewTables {
            get { return mIncludeViewTables; }
            set { mIncludeViewTables = value; }
        }
        public bool IncludeTableViews {
            get { return mIncludeTableViews; }
            set { mIncludeTableViews = value; }
        }
        public bool IncludeParameterType {
            get { return mIncludeParameterType; }
            set { mIncludeParameterType = value; }
        }
        public bool IncludeParameterDirection {
            get { return mIncludeParameterDirection; }
            set { mIncludeParameterDirection = value; }
        }
        public bool IncludeViewComments {
            get { return mIncludeViewComments; }
            set { mIncludeViewComments = value; }
        }
        /// <summary>
        /// Computed from the sources and file name, so the setter ignores values and the property
        /// is not saved.
        /// </summary>
        [XmlIgnore]
        public string Title {
            get {
                // A single source names the document after that database; several sources fall
                // back to the project file name, and an unsaved project has no title.
                if (mSources.Count == 1) {
                    return mSources[0].Name + " Database Reference";
                }
                else if (Name != null) {
                    return Name + " Database Reference";
                }
                else {
                    return null;
                }
            }
            set {
            }
        }
        /// <summary>
        /// Computed text that depends on Name, so it is null until the project has a path and
        /// assigning it has no effect.
        /// </summary>
        [XmlIgnore]
        public string Description {
            get {
                if (Name != null) {
                    return "This document contains database references for the " + Name + " databases.";
                }
                else {
                    return null;
                }
            }
            set {
            }
        }
        [XmlIgnore]
        public bool Exclude {
            get { return false; }
        }
        public bool IncludeProcedureComments {
            get { return mIncludeProcedureComments; }
            set { mIncludeProcedureComments = value; }
        }
        public bool IncludeParameterComments {
            get { return mIncludeParameterComments; }
            set { mIncludeParameterComments = value; }
        }
        public bool IncludeProcedureDefinitions {
            get { return mIncludeProcedureDefinitions; }
            set { mIncludeProcedureDefinitions = value; }
        }
        public bool IncludeViewDefinitions {
            get { return mIncludeViewDefinitions; }
            set { mIncludeViewDefinitions = value; }
        }
        public bool IncludeTableComments {
            get { return mIncludeTableComments; }
            set { mIncludeTableComments = value; }
        }
        public bool IncludeForeignKeys {
            get { return mIncludeForeignKeys; }
            set { mIncludeForeignKeys = value; }
        }
        public bool IncludeIndexes {
            get { return mIncludeIndexes; }
            set { mIncludeIndexes = value; }
        }
        public bool IncludeConstraints {
            get { return mIncludeConstraints; }
            set { mIncludeConstraints = value; }
        }
        public bool IncludeTableTriggers {
            get { return mIncludeTableTriggers; }
            set { mIncludeTableTriggers = value; }
        }
        public bool IncludeViewTriggers {
            get { return mIncludeViewTriggers; }
            set { mIncludeViewTriggers = value; }
        }
        public bool IncludeColumnComments {
            get { return mIncludeColumnComments; }
            set { mIncludeColumnComments = value; }
        }
        public bool IncludeColumnDataType {
            get { return mIncludeColumnDataType; }
            set { mIncludeColumnDataType = value; }
        }
        public bool IncludeColumnNullability {
            get { return mIncludeColumnNullability; }
            set { mIncludeColumnNullability = value; }
        }
        public bool IncludeColumnDefault {
            get { return mIncludeColumnDefault; }
            set { mIncludeColumnDefault = value; }
        }
        /// <summary>
        /// Derived from Path, so it stays null until the project is saved or opened; Title,
        /// Description and ToString all depend on that.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string Name {
            get {
                if (mPath == null) {
                    return null;
                }
                else {
                    return System.IO.Path.GetFileNameWithoutExtension(mPath);
                }
            }
        }
        [Browsable(false)]
        public string Path {
            get { return mPath; }
            set { mPath = value; }
        }
        public string OutputPath {
            get { return mOutputPath; }
            set { mOutputPath = value; }
        }
        public string Footer {
            get { return mFooter; }
            set { mFooter = value; }
        }
        public string Author {
            get { return mAuthor; }
            set { mAuthor = value; }
        }
        /// <summary>
        /// Every concrete Source type must be listed here, or XmlSerializer cannot write or read it
        /// inside the list.
        /// </summary>
        [XmlArrayItem(typeof(SqlServerSource))]
        [XmlArrayItem(typeof(OracleSource))]
        [XmlArrayItem(typeof(AccessSource))]
        [Browsable(false)]
        public List<Source> Sources {
            get { return mSources; }
            set { mSources = value; }
        }
        /// <summary>
        /// Every concrete Output type must be listed here for the same reason as Sources.
        /// </summary>
        [XmlArrayItem(typeof(DocBookOutput))]
        [XmlArrayItem(typeof(PdfOutput))]
        [XmlArrayItem(typeof(WebOutput))]
        [XmlArrayItem(typeof(Help1Output))]
        [XmlArrayItem(typeof(RtfOutput))]
        [Browsable(false)]
        public List<Output> Outputs {
            get { return mOutputs; }
            set { mOutputs = value; }
        }
        [XmlElement(typeof(Annotation), ElementName = "Annotation")]
        public List<Annotation> Annotations {
            get { return mAnnotations; }
            set { mAnnotations = value; }
        }
        #endregion

        public override string ToString() {
            if (Name != null) {
                return "Project '" + Name + "'";
            }
            else {
                return null;
            }
        }
        /// <summary>
        /// Write the object to a specified text writer object.
        /// </summary>
        /// <param name="writer"></param>
        public void Serialize(TextWriter writer) {
            if (writer == null) throw new ArgumentNullException("writer");
            XmlSerializer serializer = new XmlSerializer(GetType());
            serializer.Serialize(writer, this);
        }

        /// <summary>
        /// Any read or format error is swallowed and returns null, so callers must check the
        /// result.
        /// </summary>
        public static DatabaseProject Deserialize(TextReader reader) {
            if (reader == null) throw new ArgumentNullException("reader");

            try {
                XmlSerializer serializer = new XmlSerializer(typeof(DatabaseProject));
                DatabaseProject project = (DatabaseProject)serializer.Deserialize(reader);
                return project;
            }
            catch (Exception) {
                return null;
            }
        }
        /// <summary>
        /// Loads a project file and moves a saved output folder that sat under the old project
        /// folder to the same place under the file's current folder.
        /// </summary>
        public static DatabaseProject Open(string path) {
            StreamReader textReader = null;

            try {
                textReader = new StreamReader(path);
                DatabaseProject databaseProject = Deserialize(textReader);
                textReader.Close();

                // Fix the output path
                string filePath = System.IO.Path.GetDirectoryName(path);
                // Path here is the location stored at the last save, which can differ from where
                // the file now lives.
                string projectPath = System.IO.Path.GetDirectoryName(databaseProject.Path);
                // Relies on Deserialize returning a project; a null result leads to a
                // NullReferenceException here.
                if (databaseProject.Path == null || databaseProject.OutputPath == null || databaseProject.OutputPath.Trim().Length == 0) {
                    // This is a new project, or no output is specified -- just use the path of this file
                    databaseProject.OutputPath = filePath;
                }
                else if (databaseProject.OutputPath.StartsWith(projectPath)) {
                    // Keeps the relative part of the output folder. For example, a stored path of
                    // C:\Old\Proj.xml, an output of C:\Old\Out, and a file opened from D:\New give
                    // D:\New\Out.
                    databaseProject.OutputPath = filePath + databaseProject.OutputPath.Substring(projectPath.Length);
                }

                // And the project path
                databaseProject.Path = path;

                return databaseProject;
            }
            finally {
                // Closing a second time after the earlier Close in the try block is harmless, and
                // this still closes the reader when an exception is thrown.
                if (textReader != null) textReader.Close();
            }
        }
        /// <summary>
        /// Writes the project to path and moves the output folder along with the project folder,
        /// using the same rule as Open.
        /// </summary>
        public void Save(string path) {
            string thisPath = System.IO.Path.GetDirectoryName(path);
            // For a project that has never been saved, mPath is null and projectPath is null, so
            // the relative move below is skipped.
            string projectPath = System.IO.Path.GetDirectoryName(mPath);

            // Fix the output path
            if (mOutputPath == null || mOutputPath.Trim().Length == 0) {
                // This is a new project, or no output is specified -- just use the path to the project file
                mOutputPath = thisPath;
            }
            else if (projectPath != null && mOutputPath.StartsWith(projectPath)) {
                mOutputPath = thisPath + mOutputPath.Substring(projectPath.Length);
            }
            // And the project path
            mPath = path;

            // Serialize the object
            StreamWriter writer = new StreamWriter(path);
            Serialize(writer);
            writer.Close();

            // Clears the flag only after the write succeeds; an exception leaves the project
            // marked as changed.
            mIsDirty = false;
        }
        /// <summary>
        /// Builds the output model for this project.
        /// </summary>
        /// <param name="license">The license required to build this project.</param>
        /// <param name="view">If true, automatically launch the document after the build is complete.</param>
        public void Build(TechWriterLicense license, bool view) {
            Build(license, null, view);
        }
        /// <summary>
        /// Writes one DocBook file to a temporary location, then publishes each selected output
        /// from it; a null outputName publishes all outputs.
        /// </summary>
        public void Build(TechWriterLicense license, string outputName, bool view) {
            if (license == null) {
                throw new ArgumentNullException("license");
            }
            string tempPath = null;
            XmlTextWriter xmlWriter = null;

            try {
                Annotation annotation = new Annotation( "Sources", string.Empty, AnnotationType.Text );
                Dictionary<string, Annotation> annotationDictionary = Annotation.ListToDictionary( Annotations );
                // A text annotation on the "Sources" entry overrides the computed title that is
                // used as the keyword and preface title.
                string fileName = Annotation.GetText( annotationDictionary, annotation, Title );
                
                // The temporary file is always deleted in the finally block, so outputs must
                // finish reading it inside Publish.
                tempPath = System.IO.Path.GetTempFileName();
                xmlWriter = new XmlTextWriter(tempPath, Encoding.UTF8);
                xmlWriter.WriteStartElement("book");
                xmlWriter.WriteAttributeString("xmlns", "http://docbook.org/ns/docbook");

                xmlWriter.WriteElementString("titleabbrev", mFooter);
                xmlWriter.WriteStartElement("info");
                xmlWriter.WriteStartElement("editor");
                xmlWriter.WriteElementString("personname", "");
                xmlWriter.WriteElementString("email", "");
                xmlWriter.WriteEndElement(); // editor
                xmlWriter.WriteStartElement("keywordset");
                xmlWriter.WriteElementString("keyword", fileName);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement(); // info
                DatabaseReferenceContent content = new DatabaseReferenceContent(this);

                if (!mOmitDocumentSummary) {
                    // The preface lists each source with a link to its section, so the link
                    // targets must be produced by the content mapping below.
                    xmlWriter.WriteStartElement("preface"); // to avoid section numbering you need to use "preface" instead of "section" here
                    annotation.AnnotationType = AnnotationType.Description;
                    string description = Annotation.GetText( annotationDictionary, annotation, Description );
                    xmlWriter.WriteElementString("title", fileName);
                    if (description != null && description.Length > 0) {
                        xmlWriter.WriteStartElement("simplesect");
                        xmlWriter.WriteAttributeString("role", "sqlDatabases");
                        xmlWriter.WriteElementString("title", "Description");
                        xmlWriter.WriteElementString("para", description);
                        xmlWriter.WriteEndElement(); // simplesect (Description)
                    }

                    // Create a table of the reported sources
                    xmlWriter.WriteStartElement("simplesect");
                    xmlWriter.WriteAttributeString("role", "sqlDatabases");
                    xmlWriter.WriteElementString("title", "Databases");
                    xmlWriter.WriteStartElement("informaltable");
                    xmlWriter.WriteAttributeString("class", "reference");
                    Content.WriteColumnWidthElement(xmlWriter, "25%");
                    Content.WriteColumnWidthElement(xmlWriter, "75%");
                    xmlWriter.WriteStartElement("thead");
                    xmlWriter.WriteStartElement("tr");
                    Content.WriteColumnHeadingElement(xmlWriter, "Name");
                    Content.WriteColumnHeadingElement(xmlWriter, "Description");
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteStartElement("tbody");
                    foreach (Source source in mSources) {
                        // A per-source description annotation takes precedence over the
                        // description stored with the source.
                        annotation = new Annotation( "Sources", source.Name, AnnotationType.Description );
                        description = Annotation.GetText( annotationDictionary, annotation, source.Description );
                        xmlWriter.WriteStartElement("tr");
                        Content.WriteLinkCell(xmlWriter, source.Name, content.GenerateIdRef(source.Name, "Sources"));
                        Content.WritePlainCell(xmlWriter, description);
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement(); 
                    xmlWriter.WriteEndElement(); 

                    xmlWriter.WriteEndElement(); // informaltable
                    xmlWriter.WriteEndElement(); // simplesection (Databases)

                    xmlWriter.WriteEndElement(); // preface
                }
                else {
                    if (mSources.Count == 1) {
                        Source mSource = mSources[0];
                        annotation = new Annotation("Sources", mSource.Name, AnnotationType.Text);
                    }
                }

                foreach (Source source in mSources) {
                    content.Title = source.Name + " Database Reference";
                    content.Name = source.Name;
                    content.Source = source.Name;
                    content.DataTypeFormat = DataTypeFormat.AsFollows;
                    // Passes the whole source list on every pass, not just the current one.
                    content.Map(mSources, xmlWriter);
                }
                // Runs after every source has been mapped, so links from the summary table and
                // across sources can be resolved.
                content.VerifyReferences();
                xmlWriter.WriteEndElement(); // book
                // The writer must be closed before publishing so the temporary file is flushed and
                // complete; the later Close in finally is then a no-op.
                xmlWriter.Close();
                foreach (Output output in mOutputs) {
                    if (outputName == null || output.Name == outputName) {
                        // All outputs write into the project's output folder, which overrides any
                        // folder they had before.
                        output.OutputFolder = mOutputPath;
                        output.Publish(license, this, tempPath);
                        if (view) {
                            // Opens each published file with its associated application, once for
                            // every output that was built.
                            Process.Start(output.OutputFolder + @"\" + output.FileName);
                        }
                    }
                }
            }
            finally {
                if (xmlWriter != null) xmlWriter.Close();
                if (tempPath != null) File.Delete(tempPath);
            }
        }
    }
}
