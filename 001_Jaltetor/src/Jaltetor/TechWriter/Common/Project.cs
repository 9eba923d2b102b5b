/*
 * Holds a documentation project's settings and content, and handles loading and saving it. Open
 * reads either a plain XML file or a zip archive holding project.xml. It deserializes the project
 * through the derived project type, moves stored paths onto the file's current folder, then runs
 * PrepareForUpgrade. Save writes plain XML when no images are cached, and otherwise a zip of
 * project.xml, manifest.xml and the images; it moves any existing file aside first so it can be
 * put back if writing fails. The remaining methods import, export and rename annotation references
 * for the cover page, document overview and header/footer, write those parts as DocBook through
 * LayoutGenerator, and check an XSL style sheet of attribute sets.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using Ionic.Zip;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Base for concrete project types, which supply Name, Sources, Description, Title,
	/// serialization, option controls and Build; this class holds the shared settings and the file,
	/// annotation and layout logic built on them.
	/// </summary>
	public abstract class Project : IDescribable
	{ 
		public const string ProjectItems = "Projects";

		private string mAuthor;
		private string mPath;
		private string mOutputPath;
		private double mVersion;
		private bool mIsDirty;
		private List<Output> mOutputs;
		/// <summary>
		/// Open replaces this cache with one built from the loaded archive, and Save replaces it
		/// after writing to a new path; when it is null or holds no images, Save writes plain XML
		/// instead of a zip.
		/// </summary>
		private ImageCache mImageCache;
		private bool mUseAdvancedFilters;
		private bool mShowFilteredTopics;
		private bool mAllowSummaryEditing;
		private bool mOmitDocumentSummary;
		private bool mMarkMissingDescriptions;
		private bool mGroupTopicsAcrossSources;
		private List<Annotation> mAnnotations;
		private string mLanguage;
		private string mOutputStyles;
		private DocBookFragmentMap mUserDefinedComments;
		/// <summary>
		/// The constructor and Open both reset this to the single group "Imported Images", whatever
		/// the saved file held.
		/// </summary>
		private List<string> mImageGroups;
		private ItemCache mItemCache;
		private AnnotationManager mAnnotationManager;
		private ReferenceSettings mReferenceSettings;
		private DocBookFragment mRemarks;
		private LinkManager mLinkManager;
		/// <summary>
		/// Created at the field so it is never null; the constructor then fills its three sections.
		/// </summary>
		private CoverPage mCoverPage = new CoverPage();
		private HeaderFooter mHeaderFooter = new HeaderFooter();

		public Project()
		{
            // A new project starts at this version; on load, XmlSerializer overwrites it with the
            // Version stored in the file, and PrepareForUpgrade compares it against 7 and 8.
            mVersion = 12.0;

			mRemarks = DocBookFragment.Empty;
            		mOutputs = new List<Output>();
			mImageCache = new ImageCache();
			mAnnotations = new List<Annotation>();
			// Built with this project before any derived constructor has run; BuildAnnotationCache
			// later replaces it.
			mAnnotationManager = new AnnotationManager(this);

			mImageGroups = new List<string>();
			mImageGroups.Add("Imported Images");

            mLinkManager = new LinkManager(this);

			// PreserveWhitespace keeps the fragment's text exactly as written; selecting
			// /xml/node() takes only the wrapper's children, so the footer holds the page-number
			// field processing instruction without the <xml> element.
			XmlDocument xdoc = new XmlDocument();
			xdoc.PreserveWhitespace = true;
			xdoc.LoadXml("<xml><?twfield name=\"page-number\" description=\"Current Page Number\"?></xml>");
			mHeaderFooter.FooterRight = new DocBookFragment(xdoc.SelectNodes("/xml/node()"));
			mHeaderFooter.FooterCenter = DocBookFragment.Empty;
			mHeaderFooter.FooterLeft = DocBookFragment.Empty;

			xdoc = new XmlDocument();
			xdoc.PreserveWhitespace = true;
			// The default header shows the document-title field at the left, with the center and
			// right left empty.
			xdoc.LoadXml("<xml><?twfield name=\"document-title\" description=\"Document title\"?></xml>");
			mHeaderFooter.HeaderLeft = new DocBookFragment(xdoc.SelectNodes("/xml/node()"));
			mHeaderFooter.HeaderCenter = DocBookFragment.Empty;
			mHeaderFooter.HeaderRight = DocBookFragment.Empty;

			xdoc = new XmlDocument();
			// The d prefix is declared on the wrapper, so the bridgehead lands in the DocBook
			// namespace; the cover's middle section shows the document title rendered as a title.
			xdoc.LoadXml("<xml xmlns:d=\"http://docbook.org/ns/docbook\"><d:bridgehead renderas=\"other\" otherrenderas=\"title\"><?twfield name=\"document-title\" description=\"Document title\"?></d:bridgehead></xml>");
			mCoverPage.MiddleSection = new DocBookFragment(xdoc.SelectNodes("/xml/node()"));
			mCoverPage.TopSection = DocBookFragment.Empty;
			mCoverPage.BottomSection = DocBookFragment.Empty;
		}

        public bool GroupTopicsAcrossSources
        {
            get { return mGroupTopicsAcrossSources; }
            set { mGroupTopicsAcrossSources = value; }
        }

        /// <summary>
        /// Under XmlSerializer's naming convention, a member named XSpecified decides whether X is
        /// written. Returning false keeps GroupTopicsAcrossSources out of XmlSerializer output, and
        /// the empty setter lets the serializer assign it while reading without effect.
        /// </summary>
        public bool GroupTopicsAcrossSourcesSpecified
        {
            get { return false; }
            set {}
        }

        public ItemCache ItemCache
        {
            get { return mItemCache; }
            set { mItemCache = value; }
        }

        public string GlobalName
        {
            get { return this.Name; }
        }

		/// <summary>
		/// XmlElement on a list writes each item as a sibling Annotation element directly under the
		/// project, with no wrapping array element.
		/// </summary>
		[XmlElement(typeof(Annotation), ElementName ="Annotation")]
		public List<Annotation> Annotations
		{
			get { return mAnnotations; }
			set { mAnnotations = value; }
		}

		public ReferenceSettings ReferenceSettings
		{
			get { return mReferenceSettings; }
			set { mReferenceSettings = value; }
		}

		public string Language
		{
			get { return mLanguage; }
			set { mLanguage = value; }
		}

		public string OutputStyles
		{
			get { return mOutputStyles; }
			set { mOutputStyles = value; }
		}

		public DocBookFragmentMap UserDefinedComments
		{
			get { return mUserDefinedComments; }
			set { mUserDefinedComments = value; }
		}

		[XmlIgnore]
		public bool Exclude { get { return false; } }

        public bool UseAdvancedFilters
        {
            get { return mUseAdvancedFilters; }
            set { mUseAdvancedFilters = value; }
        }

        public bool ShowFilteredTopics
        {
            get { return mShowFilteredTopics; }
            set { mShowFilteredTopics = value; }
        }

        public bool AllowSummaryEditing
        {
            get { return mAllowSummaryEditing; }
            set { mAllowSummaryEditing = value; }
        }

        public bool OmitDocumentSummary
        {
            get { return mOmitDocumentSummary; }
            set { mOmitDocumentSummary = value; }
        }

        public bool MarkMissingDescriptions
        {
            get { return mMarkMissingDescriptions; }
            set { mMarkMissingDescriptions = value; }
        }

		/// <summary>
		/// The image cache, annotation manager and link manager are runtime objects rebuilt on
		/// load, so XmlIgnore keeps them out of the project XML.
		/// </summary>
		[XmlIgnore]
		public ImageCache ImageCache
		{
			get { return mImageCache; }
			set { mImageCache = value; }
		}

		[XmlIgnore]
		public AnnotationManager AnnotationManager
		{ 
			get { return mAnnotationManager; } 
			set { mAnnotationManager = value; }
		}

		[XmlIgnore]
		public LinkManager LinkManager
		{
			get { return mLinkManager; }
			set { mLinkManager = value; }
		}

		public double Version
		{
			get { return mVersion; }
			set { mVersion = value; }
		}

		public CoverPage CoverPage
		{
			get { return mCoverPage; }
			set { mCoverPage = value; }
		}

		[XmlIgnore]
		public bool IsDirty
		{
			get { return mIsDirty; }
			set { mIsDirty = value; }
		}

		/// <summary>
		/// Still serialized, though hidden from property grids. Open treats the stored value as the
		/// old location for moving paths, then overwrites it with the file's real path.
		/// </summary>
		[Browsable(false)]
		public string Path
		{
			get { return mPath; }
			set { mPath = value; }
		}

		public string OutputPath
		{
			get { return mOutputPath; }
			set { mOutputPath = value; }
		}

		/// <summary>
		/// The getter returns null, so XmlSerializer writes no Footer element. When a file does
		/// contain one, its text becomes HeaderFooter.FooterLeft; a HeaderFooter element read later
		/// in the same file replaces the whole object, this value included.
		/// </summary>
		public string Footer
		{
            get { return null; }
			set { mHeaderFooter.FooterLeft = new DocBookFragment(value); }
        }

		public HeaderFooter HeaderFooter
		{
            get { return mHeaderFooter; }
			set { mHeaderFooter = value; }
        }

		public string Author
		{
			get { return mAuthor; }
			set { mAuthor = value; }
		}

		/// <summary>
		/// Each XmlArrayItem maps one Output subclass to an element named after it, so the mixed
		/// list can be written and read back as the right types.
		/// </summary>
		[Browsable(false)]
        [XmlArrayItem(typeof(XpsOutput))]
        [XmlArrayItem(typeof(WebOutput))]
        [XmlArrayItem(typeof(Help1Output))]
        [XmlArrayItem(typeof(HtmlOutput))]
        [XmlArrayItem(typeof(DocBookOutput))]
        [XmlArrayItem(typeof(PdfOutput))]
        [XmlArrayItem(typeof(RtfOutput))]
		public List<Output> Outputs
		{
			get { return mOutputs; }
			set { mOutputs = value; }
		}

		public List<string> ImageGroups
		{
			get { return mImageGroups; }
			set { mImageGroups = value; }
		}

		/// <summary>
		/// True as soon as any non-null source has IncludeCommonTypesOnly set; null entries are
		/// skipped, and an empty Sources list gives false.
		/// </summary>
		public virtual bool HasCommonTypeSource
		{
			get
			{
				foreach (Source src in Sources)
				{
					if (src == null)
						continue;
					if (src.IncludeCommonTypesOnly)
						return true;
				}
				return false;
			}
		}

        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

		public abstract string Name
		{
			get;
		}

		public abstract DocBookFragment Description
		{
			get;
			set;
		}

		public abstract List<Source> Sources
		{
			get;
			set;
		}

        public abstract string Title
        {
            get;
            set;
        }

		public abstract IDescribable Clone();

		public abstract SortedDictionary<string, string> GetLanguageText(string customFile);

		public abstract void Upgrade();

		/// <summary>
		/// Save calls this with a writer it creates and closes itself.
		/// </summary>
		public abstract void Serialize(XmlWriter writer);

		public abstract IOptionsControl[] GetOptionsControls();

		/// <summary>
		/// Builds an XmlSerializer for the concrete projectType, with overrides, and reads one
		/// project from reader. The null checks sit outside the try, so they still throw; any
		/// failure during deserialization returns null instead, and Open passes that null on to its
		/// caller.
		/// </summary>
		public static Project Deserialize(TextReader reader, Type projectType, XmlAttributeOverrides overrides)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (projectType == null)
				throw new ArgumentNullException("projectType");

            try
            {
                XmlSerializer formatter = new XmlSerializer(projectType, overrides);
                // The attached handlers do nothing, so unknown elements and attributes in the file
                // are skipped rather than stopping the read.
                formatter.UnknownElement += new XmlElementEventHandler(formatter_UnknownElement);
                formatter.UnknownAttribute += new XmlAttributeEventHandler(formatter_UnknownAttribute);
                formatter.UnreferencedObject += new UnreferencedObjectEventHandler(formatter_UnreferencedObject);

                Project project = (Project)formatter.Deserialize(reader);
                return project;
            }
            catch (Exception)
            {
				return null;
            }
		}

		static void formatter_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
		}

		static void formatter_UnknownElement(object sender, XmlElementEventArgs eventArgs)
		{
		}

		static void formatter_UnreferencedObject(object sender, UnreferencedObjectEventArgs eventArgs)
		{
		}

		/// <summary>
		/// Loads the project file at path as the given projectType. Returns null when
		/// deserialization fails, and throws IOException when a zip has no project.xml entry.
		/// </summary>
		protected static Project Open(string path, Type projectType, XmlAttributeOverrides overrides)
		{
			if (path == null)
				throw new ArgumentNullException("path");
			if (projectType == null)
				throw new ArgumentNullException("projectType");

			ZipFile zip = null;
			StreamReader reader = null;
			bool foundManifest = false;

			try
			{
				// An archive is searched for project.xml and manifest.xml by exact entry name; the
				// loop stops once both have been seen. A missing manifest does not stop the load.
				if (ZipFile.IsZipFile(path))
				{
					zip = new ZipFile(path);
					foreach (ZipEntry entry in zip.Entries)
					{
						if (entry.FileName == "project.xml")
						{
							// The entry stream is read while the archive is still open; the zip is
							// disposed in the finally block only after deserialization.
							reader = new StreamReader(entry.OpenReader());
						}
						else if (entry.FileName == "manifest.xml")
						{
							foundManifest = true;
						}

						if (foundManifest && reader != null)
							break;
					}
				}
				else
				{
					// Anything that is not a zip archive is read as a plain XML project file.
					reader = new StreamReader(path);
				}

				if (reader == null)
					throw new IOException("The file is not a TechWriter project file or is corrupt.");

				Project project = Project.Deserialize(reader, projectType, overrides);
				reader.Close();
				
                if (project != null)
				{
					// Image groups are reset rather than taken from the file.
					project.ImageGroups.Clear();
					project.ImageGroups.Add("Imported Images");

                    // zip is null here for a plain XML file, so the cache is built without an
                    // archive.
                    project.ImageCache = new ImageCache(zip);

					// GetDirectoryName returns null for a null Path, so oldDirPath is null when
					// the file stored no path and every prefix rewrite below is skipped.
					string dirPath = System.IO.Path.GetDirectoryName(path);
					string oldDirPath = System.IO.Path.GetDirectoryName(project.Path);

					// Adjust the path info to account for relocation or backward compatibility issues
					if (project.Path == null || project.OutputPath == null || project.OutputPath.Trim().Length == 0)
					{
						// With no stored path or a blank output path, output goes to the folder
						// the project was opened from.
						project.OutputPath = dirPath;
					}
					else if (oldDirPath != null && project.OutputPath.StartsWith(oldDirPath))
					{
						// Example: stored Path C:\A\p.xml with OutputPath C:\A\out, opened as
						// D:\B\p.xml; oldDirPath C:\A is a prefix, so OutputPath becomes D:\B plus
						// \out, which is D:\B\out.
						project.OutputPath = dirPath + project.OutputPath.Substring(oldDirPath.Length);
					}

					// The language file and style sheet paths are moved the same way, but only
					// when they sit under the old project folder; other paths are kept as they
					// are.
					if (project.Language != null && oldDirPath != null && project.Language.StartsWith(oldDirPath))
					{
						project.Language = dirPath + project.Language.Substring(oldDirPath.Length);
					}

					if (project.OutputStyles != null && oldDirPath != null && project.OutputStyles.StartsWith(oldDirPath))
					{
						project.OutputStyles = dirPath + project.OutputStyles.Substring(oldDirPath.Length);
					}

					// Sources are relocated only when the folder changed; the comparison is an
					// exact, case-sensitive string match.
					if (dirPath != oldDirPath && oldDirPath != null)
					{
						foreach (Source src in project.Sources)
							src.Relocate(oldDirPath, dirPath);
					}

					// Path is overwritten only after all the rewrites, since they need the old
					// stored value; PrepareForUpgrade runs last, on the fully relocated project.
					project.Path = path;
					project.IsDirty = false;
					project.PrepareForUpgrade();
				}

				return project;
			}
			finally
			{
				if (reader != null)
					reader.Close();
				if (zip != null)
					zip.Dispose();
			}
		}

		/// <summary>
		/// Writes the project to path as plain XML or as a zip. Any existing file there survives if
		/// writing fails.
		/// </summary>
		public void Save(string path)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			// A read-only target stops the save before anything on disk or in memory changes.
			if (File.Exists(path) && (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
				throw new IOException("The project file is set to read-only.");

			// Make sure paths are updated for saving
			string newDirectory = System.IO.Path.GetDirectoryName(path);
			// This rewrite runs before the try block, so the moved OutputPath remains even if
			// writing fails later. A null mPath gives a null oldDirectory, which leaves a
			// non-blank output path untouched.
			string oldDirectory = System.IO.Path.GetDirectoryName(mPath);
			if (mOutputPath == null || mOutputPath.Trim().Length == 0)
			{
				mOutputPath = newDirectory;
			}
			else if (oldDirectory != null && mOutputPath.StartsWith(oldDirectory))
			{
				mOutputPath = newDirectory + mOutputPath.Substring(oldDirectory.Length);
			}

			string tempName = null;
			string tempManifest = null;
			string oldName = null;
			XmlWriter xmlWriter = null;
			ZipFile zip = null;

			XmlWriterSettings settings = new XmlWriterSettings();
			// Entitize writes newline characters in text as character references, so they read
			// back unchanged instead of being normalized.
			settings.NewLineHandling = NewLineHandling.Entitize;

			try
			{
				// If the file exists, we are going to back it up until the project is saved
				if (File.Exists(path))
				{
					// The existing file is renamed to a random name in the same folder. The
					// finally block restores it unless the save completes.
					string random = System.IO.Path.GetRandomFileName();
					string oldFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), random);
					File.Move(path, oldFile);
					oldName = oldFile;
				}

				// If there are no embedded images, we're just going to dump the project into an XML file, otherwise create a ZIP file
				// We do this rather than creating the ZIP file all the time to protect against image caches that are not initialized.
				if (mImageCache == null || mImageCache.ImageCount == 0)
				{
					xmlWriter = XmlWriter.Create(path, settings);
					Serialize(xmlWriter);
				}
				else
				{
					zip = new ZipFile();
		
					// The project XML is written to a temp file and stored under the entry name
					// project.xml, which is the name Open looks for.
					tempName = System.IO.Path.GetTempFileName();
					xmlWriter = XmlWriter.Create(tempName, settings);
					Serialize(xmlWriter);
					xmlWriter.Close();
					zip.AddFile(tempName).FileName = "project.xml";

					// The image cache records its images in a manifest, which is stored as
					// manifest.xml beside the project.
					Manifest manifest = new Manifest();
					ImageCache.Save(manifest);
					tempManifest = System.IO.Path.GetTempFileName();
					xmlWriter = XmlWriter.Create(tempManifest, settings);
					manifest.Serialize(xmlWriter);
					xmlWriter.Close();
					zip.AddFile(tempManifest).FileName = "manifest.xml";

					// The images themselves are added before the archive is written to path.
					ImageCache.Save(zip);
					zip.Save(path);

					// When saving to a new location, the old cache is closed and a new one is
					// opened on the archive just written. mPath still holds the previous path at
					// this point.
					if (path != mPath)
					{
						if (this.ImageCache != null)
							this.ImageCache.Close();
						zip.Dispose();
						zip = new ZipFile(path);
						this.ImageCache = new ImageCache(zip);
					}
				}

				// The backup is deleted only after the write succeeded. Clearing oldName tells the
				// finally block not to restore it.
				if (oldName != null)
				{
					File.Delete(oldName);
					oldName = null;
				}
				// Updated last, after the new-path comparison above.
				mPath = path;
				mIsDirty = false;
			}
			finally
			{
				// Writers and the zip are closed before the temp files they used are deleted.
				if (zip != null)
					zip.Dispose();
				if (xmlWriter != null)
					xmlWriter.Close();
				if (tempName != null)
					File.Delete(tempName);
				if (tempManifest != null)
					File.Delete(tempManifest);
				// oldName is still set only when the save did not finish. The partial file is
				// removed and the backup moved back; IO and access errors are swallowed, which can
				// leave the backup under its random name.
				if (oldName != null)
				{
					try
					{
						File.Delete(path);
						File.Move(oldName, path);
					}
					catch (IOException)
					{
						// Ignore
					}
					catch (AccessViolationException)
					{
						// Ignore
					}
				}
			}
		}

		public virtual void Load()
		{
		}

		/// <summary>
		/// Releases the image cache, which may hold the project archive.
		/// </summary>
		public virtual void Close()
        {
            if (this.ImageCache != null)
            {
                this.ImageCache.Close();
            }
        }

		/// <summary>
		/// Reads annotations for the cover page, document overview and header/footer from Item
		/// children of navigator, picked by their type attribute, each only when its flag is set.
		/// Each part is handed with its layout settings and editable properties to AnnotationBlock,
		/// using the part's type name and an empty item id. If no matching Item exists, the null
		/// navigator is passed on as it is.
		/// </summary>
		public void ReadAnnotationsFromXml(XPathNavigator navigator, CommentModel commentModel, bool importCoverPage, bool importDocumentOverview, bool importHeaderFooter, bool discardExisting, bool ignoreBlanks)
        {
			if (importCoverPage) 
			{
				XPathNavigator itemNavigator = navigator.SelectSingleNode(@"Item[@type = 'CoverPage']");
				AnnotationBlock.ProcessAnnotationsFromXml(Annotations, itemNavigator, ReferenceSettings.CoverPageLayoutSettings, LayoutFactory.GetCoverPageLayoutProperties(), commentModel, "CoverPage", String.Empty, discardExisting, ignoreBlanks);
			}

			if (importDocumentOverview) 
			{
				XPathNavigator itemNavigator = navigator.SelectSingleNode(@"Item[@type = 'DocumentOverview']");
				AnnotationBlock.ProcessAnnotationsFromXml(Annotations, itemNavigator, ReferenceSettings.OverviewLayoutSettings, LayoutFactory.GetOverviewLayoutProperties(), commentModel, "DocumentOverview", String.Empty, discardExisting, ignoreBlanks);
			}

			if (importHeaderFooter) 
			{
				XPathNavigator itemNavigator = navigator.SelectSingleNode(@"Item[@type = 'HeaderFooter']");
				AnnotationBlock.ProcessAnnotationsFromXml(Annotations, itemNavigator, ReferenceSettings.HeaderFooterLayoutSettings, LayoutFactory.GetHeaderFooterLayoutProperties(), commentModel, "HeaderFooter", String.Empty, discardExisting, ignoreBlanks);
			}
        }

		/// <summary>
		/// Writes the same three parts as Item elements carrying a type attribute, the format
		/// ReadAnnotationsFromXml reads. The lookup map is built once and shared, and a part whose
		/// block comes back empty writes no Item at all.
		/// </summary>
		public void WriteAnnotationsToXml(XmlWriter writer, CommentModel commentModel, bool modifiedOnly, bool includeCoverPage, bool includeOverview, bool includeHeaderFooter)
		{
			Dictionary<string, Annotation> annotationMap = Annotation.ListToDictionary(Annotations);

			AnnotationBlock block = null;
			if (includeCoverPage)
			{
				block = ApplyAnnotations("CoverPage", annotationMap, ReferenceSettings.CoverPageLayoutSettings, LayoutFactory.GetCoverPageLayoutProperties(), modifiedOnly);
				if (!block.IsEmpty())
				{
					writer.WriteStartElement("Item");
					writer.WriteAttributeString("type", "CoverPage");
					block.WriteItemAnnotations(writer, Name, "Sources", commentModel);
					writer.WriteEndElement();
				}
				block = null;
			}

			if (includeOverview)
			{
				block = ApplyAnnotations("DocumentOverview", annotationMap, ReferenceSettings.OverviewLayoutSettings, LayoutFactory.GetOverviewLayoutProperties(), modifiedOnly);
				if (!block.IsEmpty())
				{
					writer.WriteStartElement("Item");
					writer.WriteAttributeString("type", "DocumentOverview");
					block.WriteItemAnnotations(writer, Name, "Sources", commentModel);
					writer.WriteEndElement();
				}
				block = null;
			}

			if (includeHeaderFooter)
			{
				block = ApplyAnnotations("HeaderFooter", annotationMap, ReferenceSettings.HeaderFooterLayoutSettings, LayoutFactory.GetHeaderFooterLayoutProperties(), modifiedOnly);
				if (!block.IsEmpty())
				{
					writer.WriteStartElement("Item");
					writer.WriteAttributeString("type", "HeaderFooter");
					block.WriteItemAnnotations(writer, Name, "Sources", commentModel);
					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Writes project-level annotations as delimited rows, filtered by part. continue inside
		/// the switch skips to the next annotation, so any item type other than the three parts is
		/// never written. Unlike the XML export, only stored annotations appear, so a part with
		/// none yields no rows.
		/// </summary>
		public void WriteAnnotationsToCsv(StreamWriter writer, CommentModel commentModel, bool modifiedOnly, bool includeCoverPage, bool includeOverview, bool includeHeaderFooter)
		{
			foreach (Annotation annotation in Annotations)
			{
				switch (annotation.ItemType)
				{
					case "CoverPage":
						if (!includeCoverPage)
							continue;
						break;

					case "DocumentOverview":
						if (!includeOverview)
							continue;
						break;

					case "HeaderFooter":
						if (!includeHeaderFooter)
							continue;
						break;

					default:
						continue;
				}
				annotation.WriteAsDelimited(writer, String.Empty);
			}
		}
	
		/// <summary>
		/// Collects one section per editable layout setting. The key is the setting's UserDefined
		/// name for user-defined settings, and otherwise its property type. A single Annotation,
		/// with the given itemType and an empty item id, is reused as the lookup key, and its
		/// AnnotationType is changed on each pass.
		/// </summary>
		public AnnotationBlock ApplyAnnotations(string itemType, Dictionary<string, Annotation> annotationMap, List<LayoutSetting> settings, OrderedDictionary<string, LayoutProperty> propertyMap, bool modifiedOnly)
		{
			AnnotationBlock block = new AnnotationBlock();
			block.Title = null;

			Annotation annotation = new Annotation(itemType, String.Empty, "Title");
			foreach (LayoutSetting s in settings)
			{
				LayoutProperty lp = propertyMap[s.PropertyType];
				if (!lp.CanEdit)
					continue;

				if (s.PropertyType == "UserDefined")
					annotation.AnnotationType = s.UserDefined;
				else
					annotation.AnnotationType = s.PropertyType;

				// Null means nothing is stored for this key. Example: settings Title and a
				// user-defined Notes, with only Notes stored and modifiedOnly true, give a block
				// holding only Notes; with modifiedOnly false, Title is added too with an empty
				// fragment.
				DocBookFragment xml = Annotation.GetXml(annotationMap, annotation, null);
				if (xml == null)
				{
					// Only add annotations to the manifest that have been modified, if required.
					if (!modifiedOnly)
					{
						xml = DocBookFragment.Empty;
						block.SectionAnnotations.Add(annotation.AnnotationType, xml);
					}
				}
				else
					block.SectionAnnotations.Add(annotation.AnnotationType, xml);
			}
			return block;
		}

		/// <summary>
		/// Builds with no output name and discards the success result.
		/// </summary>
		public void Build(IProductLicense license, bool view)
		{
			Build(license, null, view);
		}

		public abstract bool Build(IProductLicense license, string outputName, bool view);

		/// <summary>
		/// Derived projects may add further settings objects; the default holds only the project
		/// itself.
		/// </summary>
		public virtual object[] GetOutputSettings()
		{
			return new object[] { this };
		}
	
		/// <summary>
		/// Called by Open after paths are fixed. A project at version 7 or 8 has sources with an
		/// Unknown comment model set to PlainText, and then every source runs its own upgrade
		/// preparation.
		/// </summary>
		public virtual void PrepareForUpgrade()
		{
			foreach (Source source in Sources)
			{
				if ((Version == 7 || Version == 8) && source.CommentModel == CommentModel.Unknown)
				{
					source.CommentModel = CommentModel.PlainText;
				}
				source.PrepareForUpgrade(this);
			}
		}

		public virtual bool AreTopicsMerged(string itemType)
		{
			return false;
		}

		/// <summary>
		/// Replaces oldName with newName in image groups and in annotation references, both
		/// project-level and per-source. A group counts as a match when the text after its first
		/// dot equals oldName. For example, "Images.Old" becomes "Images.New", while a group with
		/// no dot, or "Images.Old.x", is left alone.
		/// </summary>
		public void RenameSource(string oldName, string newName)
		{
			string[] imageKeys = ImageCache.GetAllImageKeys();
			foreach (string key in imageKeys)
			{
				ImageFile file = ImageCache.GetImageFile(key);
				int index = file.Group.IndexOf('.');
				if (index != -1 && file.Group.Substring(index + 1) == oldName)
				{
					string newGroup = file.Group.Substring(0, index + 1) + newName;
					ImageCache.RenameImage(key, file.Name, newGroup);
				}
			}

			foreach (Annotation annotation in Annotations)
            {
                RenameAnnotationReferences(annotation, oldName, newName);
            }

            foreach (Source src in Sources)
            {
                foreach (Annotation annotation in src.Annotations)
                {
                    RenameAnnotationReferences(annotation, oldName, newName);
                }
            }
        }

        /// <summary>
        /// Both names are encoded with Source.EncodeSourceName before comparing, so references here
        /// are matched against the encoded form, unlike the raw names used for image groups.
        /// </summary>
        void RenameAnnotationReferences(Annotation annotation, string oldName, string newName)
        {
            oldName = Source.EncodeSourceName(oldName);
            newName = Source.EncodeSourceName(newName);

			if (annotation.Xml != null)
			{
				XmlDocument doc = new XmlDocument();
				doc.PreserveWhitespace = true;
				// Wrapping the fragment in one <xml> element lets a fragment with several
				// top-level nodes load as a single document.
				doc.LoadXml("<xml>" + annotation.Xml + "</xml>");

				// local-name() matches imagedata elements whether or not they carry a namespace. A
				// fileref is rewritten only when everything after its first dot equals the encoded
				// old name, so "x.Old" becomes "x.New".
				XmlNodeList nl = doc.SelectNodes("//*[local-name() = 'imagedata']");
				foreach (XmlNode node in nl)
				{
					XmlNode attr = node.Attributes.GetNamedItem("fileref");

					if (attr != null && attr.Value != null)
					{
						string val = attr.Value;
						int index = val.IndexOf('.');
						if (index != -1 && val.Substring(index + 1) == oldName)
						{
							attr.Value = val.Substring(0, index + 1) + newName;
						}
					}
				}

				// Link targets follow the same rule on linkend. The annotation's fragment is
				// rebuilt even when nothing matched, and IsDirty is not changed here.
				nl = doc.SelectNodes("//*[local-name() = 'link']");
				foreach (XmlNode node in nl)
				{
					XmlNode attr = node.Attributes.GetNamedItem("linkend");
					
					if (attr != null && attr.Value != null)
					{
						string val = attr.Value;
						int index = val.IndexOf('.');
						if (index != -1 && val.Substring(index + 1) == oldName)
						{
							attr.Value = val.Substring(0, index + 1) + newName;
						}
					}
				}

                // All child nodes are taken back, so top-level text between elements is kept.
                annotation.Xml = new DocBookFragment(doc.SelectNodes("/xml/node()"));
			}
		}

		/// <summary>
		/// Validates the project's own style sheet setting; an empty setting uses the built-in
		/// sheet.
		/// </summary>
		public XmlDocument GetOutputStyles()
        {
			return GetOutputStyles(mOutputStyles);
		}

        /// <summary>
        /// Loads an XSL style sheet and checks that it defines exactly the supported attribute
        /// sets, properties and values. It returns the loaded document, or throws
        /// ApplicationException describing the first problem found.
        /// </summary>
        public static XmlDocument GetOutputStyles(string outputStyles)
		{
			// There are no default attribute sets other than for these elements.  If any of these
			// elements cannot be found, that is an error condition.
			System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			Stream stream = null;
			// Every style that needs an attribute-set; a value turns true once its set is seen,
			// and any style still false at the end is an error.
			Dictionary<string, bool> paraStyleMap = new Dictionary<string, bool>();
			paraStyleMap.Add("Heading1", false);
			paraStyleMap.Add("Heading2", false);
			paraStyleMap.Add("Heading3", false);
			paraStyleMap.Add("Heading4", false);
			paraStyleMap.Add("CodeListing", false);
			paraStyleMap.Add("Normal", false);
			paraStyleMap.Add("TocTitle", false);
			paraStyleMap.Add("Toc1", false);
			paraStyleMap.Add("Toc2", false);
			paraStyleMap.Add("Toc3", false);
			paraStyleMap.Add("Toc4", false);
			paraStyleMap.Add("Title", false);
			paraStyleMap.Add("Subheading", false);
			paraStyleMap.Add("TableHeading", false);
			paraStyleMap.Add("IndexHeading", false);
			paraStyleMap.Add("IndexTerm", false);
			paraStyleMap.Add("IndexPage", false);
			paraStyleMap.Add("Footer", false);
			paraStyleMap.Add("Header", false);
			paraStyleMap.Add("Link", false);
			paraStyleMap.Add("Strong", false);
			paraStyleMap.Add("Emphasis", false);
			paraStyleMap.Add("XmlElement", false);
			paraStyleMap.Add("XmlAttribute", false);
			paraStyleMap.Add("XmlAttValue", false);
			paraStyleMap.Add("XmlDelimiter", false);
			paraStyleMap.Add("XmlText", false);
			paraStyleMap.Add("XmlComment", false);
			paraStyleMap.Add("XmlPi", false);
			paraStyleMap.Add("SqlOther", false);
			paraStyleMap.Add("SqlComment", false);
			paraStyleMap.Add("SqlKeyword", false);
			paraStyleMap.Add("SqlIdentifier", false);
			paraStyleMap.Add("SqlString", false);
			paraStyleMap.Add("SqlNumber", false);

			// These are the paragraph style names that are required to have at least some attribute values
			// the document styles will not otherwise generate the correct styles.
			HashSet<string> requiredStyleSet = new HashSet<string>();
			requiredStyleSet.Add("Heading1");
			requiredStyleSet.Add("Heading2");
			requiredStyleSet.Add("Heading3");
			requiredStyleSet.Add("Heading4");
			requiredStyleSet.Add("CodeListing");
			requiredStyleSet.Add("Normal");
			requiredStyleSet.Add("TocTitle");
			requiredStyleSet.Add("Toc1");
			requiredStyleSet.Add("Toc2");
			requiredStyleSet.Add("Toc3");
			requiredStyleSet.Add("Toc4");
			requiredStyleSet.Add("Title");
			requiredStyleSet.Add("Subheading");
			requiredStyleSet.Add("TableHeading");
			requiredStyleSet.Add("IndexHeading");
			requiredStyleSet.Add("Footer");
			requiredStyleSet.Add("Header");

            // The only property names an attribute-set may use. A value is true while the current
            // set defines that property, and the values are reset after each set.
            Dictionary<string, bool> paraPropertyMap = new Dictionary<string, bool>();
            paraPropertyMap.Add("font-family", false);
            paraPropertyMap.Add("font-style", false);
            paraPropertyMap.Add("font-weight", false);
            paraPropertyMap.Add("font-size", false);
            paraPropertyMap.Add("color", false);
            paraPropertyMap.Add("text-align", false);
            paraPropertyMap.Add("text-decoration", false);

			try
			{
				// No custom path means the sheet embedded in this assembly; a custom sheet is
				// opened read-only.
				if (String.IsNullOrEmpty(outputStyles))
					stream = asm.GetManifestResourceStream("Jaltetor.TechWriter.Common.OutputStyles.xsl");
				else
					stream = File.Open(outputStyles, FileMode.Open, FileAccess.Read);

				XmlDocument style = new XmlDocument();
				// With no resolver, loading fetches no external DTDs or entities.
				style.XmlResolver = null;
				style.Load(stream);

				// The root must be stylesheet in the XSLT namespace; a root element with the right
				// name but another namespace is still rejected.
				if (style.DocumentElement.LocalName != "stylesheet")
					throw new ApplicationException(String.Format("The document element for the custom style sheet should be called stylesheet not {0}.", style.DocumentElement.LocalName));
				if (style.DocumentElement.NamespaceURI != "http://www.w3.org/1999/XSL/Transform")
					throw new ApplicationException(String.Format("The XML namespace used by the custom style sheet file should be http://www.w3.org/1999/XSL/Transform not {0}.", style.DocumentElement.NamespaceURI));

				XmlNamespaceManager nsmgr = new XmlNamespaceManager(new NameTable());
				nsmgr.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");

				// Only attribute-set elements directly under the root are checked, and other
				// content of the sheet is ignored. A repeated set name is accepted and simply
				// marks the style again.
				XmlNodeList attributeSets = style.SelectNodes("/xsl:stylesheet/xsl:attribute-set", nsmgr);
				foreach (XmlNode attributeSet in attributeSets)
				{
					XmlAttribute name = attributeSet.Attributes["name"];
					if (name == null)
						throw new ApplicationException("Each attribute-set element must include a name attribute. One or more are missing.");
					if (!paraStyleMap.ContainsKey(name.Value))
						throw new ApplicationException(String.Format("One of the attribute-set elements has an unrecognized name attribute value: {0}.", name.Value));;
					paraStyleMap[name.Value] = true;	// Mark that we have a definition now

					XmlNodeList paraProperties = attributeSet.SelectNodes("xsl:attribute", nsmgr);
					foreach (XmlNode paraProperty in paraProperties)
					{
						XmlAttribute propName = paraProperty.Attributes["name"];
						if (propName == null)
							throw new ApplicationException(String.Format("An attribute element in attribute-set {0} is missing a name attribute. One or more are missing.", name.Value));
						if (!paraPropertyMap.ContainsKey(propName.Value))
							throw new ApplicationException(String.Format("An attribute element in attribute-set {0} has an unrecognized name attribute value: {1}.", name.Value, propName.Value));

						paraPropertyMap[propName.Value] = true;
						switch (propName.Value)
						{
							case "text-decoration":
                                if (paraProperty.InnerText != "none" && paraProperty.InnerText != "underline" && paraProperty.InnerText != "line-through")
                                    throw new ApplicationException(String.Format("The text-decoration attribute in attribute-set {0} has an unrecognized value: {1}.  Only the following values are supported: none, underline and line-through", name.Value, paraProperty.InnerText));
								break;
                            case "text-align":
                                if (paraProperty.InnerText != "left" && paraProperty.InnerText != "right" && paraProperty.InnerText != "center" && paraProperty.InnerText != "justify")
                                   throw new ApplicationException(String.Format("The text-align attribute in attribute-set {0} has an unrecognized value: {1}.  Only the following values are supported: left, right, center and justify", name.Value, paraProperty.InnerText));
                                break;

							case "font-weight":
								if (paraProperty.InnerText != "bold" && paraProperty.InnerText != "normal")
									throw new ApplicationException(String.Format("The font-weight attribute in attribute-set {0} has an unrecognized value: {1}.  Only bold and normal values are supported.", name.Value, paraProperty.InnerText));
								break;

							case "font-style":
								if (paraProperty.InnerText != "italic" && paraProperty.InnerText != "normal")
									throw new ApplicationException(String.Format("The font-style attribute in attribute-set {0} has an unrecognized value: {1}.  Only italic and normal values are supported.", name.Value, paraProperty.InnerText));
								break;

							case "font-size":
								// Example: "10.5pt" gives number "10.5" and unit "pt", which
								// passes. "12px" and "12 pt" fail on the unit, and "pt" alone
								// fails because the number group is empty.
								Regex sizeRegex = new Regex("^(\\d*(\\.\\d*)?)(.*)$");
								Match match = sizeRegex.Match(paraProperty.InnerText);
								if (match.Success && !String.IsNullOrEmpty(match.Groups[1].Value))
								{
									string units = match.Groups[3].Value;
									if (units != "pt")
										throw new ApplicationException(String.Format("The font-size attribute in attribute-set {0} has an unrecognized unit of measure: {1}.  Only pt is supported.", name.Value, units));
								}
								else
									throw new ApplicationException(String.Format("The font-size attribute in attribute-set {0} has an unrecognized value: {1}.", name.Value, paraProperty.InnerText));
								break;

							case "color":
								string color = paraProperty.InnerText;
								// A hex color may have at most six digits after #, so the parse
								// cannot overflow. "#" alone parses an empty string and is
								// rejected, while "#FFF" passes. Any other value must be a
								// KnownColor name matched without case, such as "red".
								if (color.StartsWith("#"))
								{
                                    if (color.Length > 7)
										throw new ApplicationException(String.Format("The color attribute in attribute-set {0} has an unrecognized value: {1}.", name.Value, color));
									try
									{
										Int32.Parse(color.Substring(1), System.Globalization.NumberStyles.AllowHexSpecifier);
									}
									catch (FormatException)
									{
										throw new ApplicationException(String.Format("The color attribute in attribute-set {0} has an unrecognized value: {1}.", name.Value, color));
									}
								}
								else
								{
									try
									{
										Enum.Parse(typeof(System.Drawing.KnownColor), color, true);
									}
									catch (ArgumentException)
									{
										throw new ApplicationException(String.Format("The color attribute in attribute-set {0} has an unrecognized value: {1}.", name.Value, color));
									}
								}

								break;
						}
					}

					// Required styles must define every property except text-align and
					// text-decoration. For example, Heading1 without color fails here, while a
					// non-required style such as Link may define only some properties.
					if (requiredStyleSet.Contains(name.Value))
					{
						foreach (string property in paraPropertyMap.Keys)
						{
							if (!paraPropertyMap[property] && !property.StartsWith("text-"))
								throw new ApplicationException(String.Format("The attribute-set {0} is missing a required attribute for the property {1}", name.Value, property));
						}
					}

					// Reset this for a later attribute set
					foreach (XmlNode paraProperty in paraProperties)
					{
						XmlAttribute propName = paraProperty.Attributes["name"];
						paraPropertyMap[propName.Value] = false;
					}
				}

				// Every style in the map needs a set, including ones not in the required set,
				// though their sets may omit properties.
				foreach (string name in paraStyleMap.Keys)
				{
					if (!paraStyleMap[name])
						throw new ApplicationException(String.Format("The custom style sheet is missing an attribute-set for one of the styles: {0}", name));
				}

				return style;
			}
			catch (UnauthorizedAccessException e)
			{
				throw new ApplicationException("Unable to access style sheet file.", e);
			}
			catch (IOException e)
			{
				throw new ApplicationException("Unable to open style sheet file.", e);
			}
			catch (XmlException e)
			{
				throw new ApplicationException("Unable to parse custom style sheet file.", e);
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}

		/// <summary>
		/// Gives a source empty fragments in place of a null description or remarks.
		/// </summary>
		public virtual void UpgradeSource(Source source)
		{
			if (source.Description == null)
				source.Description = DocBookFragment.Empty;
			if (source.Remarks == null)
				source.Remarks = DocBookFragment.Empty;
		}

		/// <summary>
		/// Pending edits in the current manager are flushed before it is replaced, so the new
		/// manager starts from the updated annotations.
		/// </summary>
		public virtual void BuildAnnotationCache()
		{
			if (mAnnotationManager != null)
				mAnnotationManager.FlushPendingChanges();
			mAnnotationManager = new AnnotationManager(this);
		}

		/// <summary>
		/// Two passes over the sources: every item is cached before any references are resolved, so
		/// a reference can find items from any source whatever the source order.
		/// </summary>
		public virtual void BuildItemCache()
		{
			ItemCache = new ItemCache();

			foreach (Source src in Sources)
				src.CacheItems(ItemCache);
			foreach (Source src in Sources)
				src.CacheItemReferences(ItemCache);
		}

        /// <summary>
        /// Writes the overview topic using the overview layout, with the Sources listing handled by
        /// WriteOverviewListingProperty, and returns the topic name. When forEditing is true, one
        /// more element is closed after GenerateTopic; keep the two in step if either changes.
        /// </summary>
        public string GenerateOverviewTopic(XmlWriter writer, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
        {
            SortedDictionary<string, string> localizedText = this.GetLanguageText(null);
            LayoutGenerator generator = new LayoutGenerator(this, null, this.ReferenceSettings.OverviewLayoutSettings, LayoutFactory.GetOverviewLayoutProperties(), localizedText);
			generator.EnableEditing = forEditing;
			generator.BoundAnnotationIds = boundAnnotationIds;
			generator.BoundAnnotations = boundAnnotations;
			generator.WriteListingPropertyDelegate = WriteOverviewListingProperty;
			string topicName = "Overview";
			generator.GenerateTopic(writer, null, this, topicName, null, null);
			if (forEditing)
				writer.WriteEndElement();
            return topicName;
        }

		/// <summary>
		/// Handles only the Sources listing: the Name column becomes a link to the source's id
		/// reference, and the Description column becomes its annotated description. listingIndex
		/// indexes project.Sources. Every other listing or column returns Unknown and is left to
		/// the generator.
		/// </summary>
		LayoutGenerator.WriteListingProperty WriteOverviewListingProperty = new LayoutGenerator.WriteListingProperty(
            delegate (LayoutGenerator generator, XmlWriter writer, Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
			{
				LayoutGenerator.PropertyStatus handled = LayoutGenerator.PropertyStatus.Unknown;
				Project overview = item as Project;
				switch (listingSetting.PropertyType)
				{
					case "Sources":
						Source source = overview.Sources[listingIndex];
						if (columnSetting.PropertyType == "Name")
						{
							Content.WriteLinkElement(writer, source.Name, source.GetSourceIdRef(overview));
							handled = LayoutGenerator.PropertyStatus.Handled;
						}
						else if (columnSetting.PropertyType == "Description")
						{
							generator.WriteAnnotatedDocBook(writer, source, null, columnSetting, columnProperty, source.Description, source);
							handled = LayoutGenerator.PropertyStatus.Handled;
						}
						break;
				}
				return handled;
			});

        /// <summary>
        /// Writes the cover page as a layout table with one row for each top, middle or bottom
        /// section, in the order of the cover-page layout settings, and returns "CoverPage". When
        /// editing, the table sits inside a topic section and a cover section with a title;
        /// otherwise it sits inside a cover element. Settings of any other type are skipped.
        /// </summary>
        public string GenerateCoverPage(XmlWriter writer, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
        {
			SortedDictionary<string, string> localizedText = this.GetLanguageText(null);
			OrderedDictionary<string, LayoutProperty> propertyMap = LayoutFactory.GetCoverPageLayoutProperties();
			LayoutGenerator generator = new LayoutGenerator(this, null, this.ReferenceSettings.CoverPageLayoutSettings, propertyMap, localizedText);
			generator.EnableEditing = forEditing;
			generator.BoundAnnotationIds = boundAnnotationIds;
			generator.BoundAnnotations = boundAnnotations;

			if (forEditing)
			{
				// Declaring the a prefix here binds the a:role attributes on edit cells to the
				// XLink namespace.
				writer.WriteStartElement("section", "http://docbook.org/ns/docbook");
				writer.WriteAttributeString("xmlns:a", "http://www.w3.org/1999/xlink");
				writer.WriteAttributeString("role", "topic");
				writer.WriteStartElement("section");
				writer.WriteAttributeString("role", "cover");
				writer.WriteElementString("title", "Cover Page");
			}
			else
			{
				writer.WriteStartElement("cover");
			}
			writer.WriteStartElement("informaltable");
			writer.WriteAttributeString("class", "layout");
			writer.WriteStartElement("tbody");

			foreach (LayoutSetting setting in this.ReferenceSettings.CoverPageLayoutSettings)
			{
				switch (setting.PropertyType)
				{ 
					case "TopSection":
						writer.WriteStartElement("tr");
						writer.WriteStartElement("td");
						writer.WriteAttributeString("valign", "top");
						if (forEditing)
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						generator.WriteAnnotatedDocBook(writer, this.CoverPage, setting, propertyMap[setting.PropertyType], this.CoverPage.TopSection);
						writer.WriteEndElement();
						writer.WriteEndElement();
						break;

					case "MiddleSection":
						writer.WriteStartElement("tr");
						writer.WriteStartElement("td");
						writer.WriteAttributeString("valign", "middle");
						if (forEditing)
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						generator.WriteAnnotatedDocBook(writer, this.CoverPage, setting, propertyMap[setting.PropertyType], this.CoverPage.MiddleSection);
						writer.WriteEndElement();
						writer.WriteEndElement();
						break;

					case "BottomSection":
						writer.WriteStartElement("tr");
						writer.WriteStartElement("td");
						writer.WriteAttributeString("valign", "bottom");
						if (forEditing)
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						generator.WriteAnnotatedDocBook(writer, this.CoverPage, setting, propertyMap[setting.PropertyType], this.CoverPage.BottomSection);
						writer.WriteEndElement();
						writer.WriteEndElement();
						break;
				}
			}
			// Closes tbody and informaltable, then the inner cover section when editing, and
			// finally the outer topic section or cover element.
			writer.WriteEndElement();
			writer.WriteEndElement();

			if (forEditing)
				writer.WriteEndElement();

			writer.WriteEndElement();
			return "CoverPage";
		}

		/// <summary>
		/// Writes header entries and then footer entries in two passes over the same settings, so
		/// headers always come first whatever the settings' order. When editing, each group is a
		/// titled section holding a three-column table with one row. Otherwise each entry is a bare
		/// annotation element with a role such as header-left, written into whatever element the
		/// caller has open. Returns "HeaderFooter".
		/// </summary>
		public string GenerateHeaderFooter(XmlWriter writer, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
		{
			SortedDictionary<string, string> localizedText = this.GetLanguageText(null);
			OrderedDictionary<string, LayoutProperty> propertyMap = LayoutFactory.GetHeaderFooterLayoutProperties();
			LayoutGenerator generator = new LayoutGenerator(this, null, this.ReferenceSettings.HeaderFooterLayoutSettings, propertyMap, localizedText);
			generator.EnableEditing = forEditing;
			generator.BoundAnnotationIds = boundAnnotationIds;
			generator.BoundAnnotations = boundAnnotations;

			if (forEditing)
			{
				writer.WriteStartElement("section", "http://docbook.org/ns/docbook");
				writer.WriteAttributeString("xmlns:a", "http://www.w3.org/1999/xlink");
				writer.WriteAttributeString("role", "topic");
				writer.WriteStartElement("section");
				writer.WriteAttributeString("role", "inline");
				writer.WriteElementString("title", "Header");
				writer.WriteStartElement("informaltable");
				writer.WriteAttributeString("class", "layout");
				writer.WriteStartElement("col");
				writer.WriteAttributeString("width", "33%");
				writer.WriteEndElement();
				writer.WriteStartElement("col");
				writer.WriteAttributeString("width", "33%");
				writer.WriteEndElement();
				writer.WriteStartElement("col");
				writer.WriteAttributeString("width", "33%");
				writer.WriteEndElement();
				writer.WriteStartElement("tbody");
				writer.WriteStartElement("tr");
			}

			foreach (LayoutSetting setting in this.ReferenceSettings.HeaderFooterLayoutSettings)
			{
				switch (setting.PropertyType)
				{
					case "HeaderLeft":
						if (forEditing)
						{
							writer.WriteStartElement("td");
							writer.WriteAttributeString("align", "left");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						else
						{
							writer.WriteStartElement("annotation");
							writer.WriteAttributeString("role", "header-left");
						}
						generator.WriteAnnotatedDocBook(writer, this.HeaderFooter, setting, propertyMap[setting.PropertyType], this.HeaderFooter.HeaderLeft);
						writer.WriteEndElement();
						break;

					case "HeaderCenter":
						if (forEditing)
						{
							writer.WriteStartElement("td");
							writer.WriteAttributeString("align", "center");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						else
						{
							writer.WriteStartElement("annotation");
							writer.WriteAttributeString("role", "header-center");
						}
						generator.WriteAnnotatedDocBook(writer, this.HeaderFooter, setting, propertyMap[setting.PropertyType], this.HeaderFooter.HeaderCenter);
						writer.WriteEndElement();
						break;

					case "HeaderRight":
						if (forEditing)
						{
							writer.WriteStartElement("td");
							writer.WriteAttributeString("align", "right");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						else
						{
							writer.WriteStartElement("annotation");
							writer.WriteAttributeString("role", "header-right");
						}
						generator.WriteAnnotatedDocBook(writer, this.HeaderFooter, setting, propertyMap[setting.PropertyType], this.HeaderFooter.HeaderRight);
						writer.WriteEndElement();
						break;
				}
			}

			if (forEditing)
			{
				// Closes tr, tbody, informaltable and the Header section, leaving the outer topic
				// section open for the footer.
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteStartElement("section");
				writer.WriteAttributeString("role", "inline");
				writer.WriteElementString("title", "Footer");
				writer.WriteStartElement("informaltable");
				writer.WriteAttributeString("class", "layout");
				writer.WriteStartElement("col");
				writer.WriteAttributeString("width", "33%");
				writer.WriteEndElement();
				writer.WriteStartElement("col");
				writer.WriteAttributeString("width", "33%");
				writer.WriteEndElement();
				writer.WriteStartElement("col");
				writer.WriteAttributeString("width", "33%");
				writer.WriteEndElement();
				writer.WriteStartElement("tbody");
				writer.WriteStartElement("tr");
			}

			foreach (LayoutSetting setting in this.ReferenceSettings.HeaderFooterLayoutSettings)
			{
				switch (setting.PropertyType)
				{
					case "FooterLeft":
						if (forEditing)
						{
							writer.WriteStartElement("td");
							writer.WriteAttributeString("align", "left");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						else
						{
							writer.WriteStartElement("annotation");
							writer.WriteAttributeString("role", "footer-left");
						}
						generator.WriteAnnotatedDocBook(writer, this.HeaderFooter, setting, propertyMap[setting.PropertyType], this.HeaderFooter.FooterLeft);
						writer.WriteEndElement();
						break;

					case "FooterCenter":
						if (forEditing)
						{
							writer.WriteStartElement("td");
							writer.WriteAttributeString("align", "center");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						else
						{
							writer.WriteStartElement("annotation");
							writer.WriteAttributeString("role", "footer-center");
						}
						generator.WriteAnnotatedDocBook(writer, this.HeaderFooter, setting, propertyMap[setting.PropertyType], this.HeaderFooter.FooterCenter);
						writer.WriteEndElement();
						break;

					case "FooterRight":
						if (forEditing)
						{
							writer.WriteStartElement("td");
							writer.WriteAttributeString("align", "right");
							writer.WriteAttributeString("a:role", "http://jaltetor.com/bind/edit");
						}
						else
						{
							writer.WriteStartElement("annotation");
							writer.WriteAttributeString("role", "footer-right");
						}
						generator.WriteAnnotatedDocBook(writer, this.HeaderFooter, setting, propertyMap[setting.PropertyType], this.HeaderFooter.FooterRight);
						writer.WriteEndElement();
						break;
				}
			}

			if (forEditing)
			{
				// Closes tr, tbody, informaltable, the Footer section and finally the outer topic
				// section.
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			return "HeaderFooter";
		}
	}
}
