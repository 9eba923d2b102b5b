/*
 * Runs the final import step of a wizard. Bind stores the project, file path, options and a
 * name-to-source map, and the Start Import button runs the import on a background worker while
 * pumping UI messages until it ends. The worker merges annotations from TechWriter XML or
 * delimited text into the project and into mapped sources. It reports through mResult and
 * mSuccess, which the button handler displays and IsValid returns. Bind must come before the
 * button is pressed, since the worker reads only the fields Bind sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using System.Xml.XPath;
using System.Xml;
using System.Data;
using System.Web;

namespace Jaltetor.TechWriter
{
	public partial class ImportProcessPage : WizardPageBase
	{
		/// <summary>
		/// Written on the worker thread and read by the click handler after the worker stops; it
		/// holds either the success text or the caught exception's message.
		/// </summary>
		private string mResult;
		private bool mSuccess;

		/// <summary>
		/// Captured at the first Layout event; a zero height means not yet captured, so Resize does
		/// nothing before then.
		/// </summary>
		private int mOriginalHeight;
		private int mOriginalWidth;
		private int mOriginalButtonLeft;

		private string mImportLocation;
		private bool mIgnoreBlanks;
		private bool mDiscardExisting;
		private List<Source> mSources;
		/// <summary>
		/// Keys are source names; both delimited record keys and XML Source name attributes are
		/// looked up here, and unmatched ones are skipped.
		/// </summary>
		private Dictionary<string, Source> mSourceMap;
		private bool mImportCoverPage;
		private bool mImportDocumentOverview;
		private bool mImportHeaderFooter;
		private Project mProject;

		#region Public Properties

		public List<Source> Sources
		{
			get { return mSources; }
			set { mSources = value; }
		}

		public bool Skip
		{
			get { return false; }
		}

		#endregion

		#region Constructor

		public ImportProcessPage()
		{
			InitializeComponent();			
		}

		#endregion

		#region Binding

		public void Bind(Project project, string importLocation, bool discardExisting, bool ignoreBlanks, Dictionary<string, Source> sourceMap, 
			bool importCoverPage, bool importDocumentOverview, bool importHeaderFooter)
		{
			mProject = project;
			mImportLocation = importLocation;
			mDiscardExisting = discardExisting;
			mIgnoreBlanks = ignoreBlanks;
			mSourceMap = sourceMap;
			mImportCoverPage = importCoverPage;
			mImportDocumentOverview = importDocumentOverview;
			mImportHeaderFooter = importHeaderFooter;
		}

		#endregion

		#region Interface Handling
	
		/// <summary>
		/// Stays inside the handler until the worker finishes, polling IsBusy every 200 ms and
		/// calling Application.DoEvents so the progress circle keeps animating. The result fields
		/// are read only after the loop, once the worker has written them.
		/// </summary>
		private void mProcessButton_Click(object sender, EventArgs e)
		{
			mSuccess = false;
			mResultLabel.Text = "Importing annotations...";
			mProcessButton.Enabled = false;
			mProgress.Active = true;
			mProgress.Visible = true;
			mWorker.RunWorkerAsync();
			while (mWorker.IsBusy)
			{
				System.Threading.Thread.Sleep(200);
				Application.DoEvents();
			}

			mResultLabel.Text = mResult;
			mErrorIcon.Visible = !mSuccess;
			mSuccessIcon.Visible = mSuccess;
			mMessageLabel.Visible = true;
			mMessageLabel.Text = mResult;
			mResultLabel.Text = mSuccess ? "Import successfully completed." : "Import failed.";
			mProgress.Active = false;
			mProgress.Visible = false;

			// Tell the wizard it's OK to enable the Finish button now
			ParentWizard.FinishEnabled = true;
		}

		#endregion

		#region Import Processing

		private void mWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The annotation manager is detached for the whole import and is put back here only if
			// the import throws.
			AnnotationManager oldAnnotationManager = mProject.AnnotationManager;
			mProject.AnnotationManager = null;

			FileFormat format = FileFormat.TechWriter;

			try
			{
				// The format is detected by trial: any file that fails to parse as XML is treated
				// as delimited text, so a malformed XML file ends up in the delimited reader. A
				// file that cannot be read at all goes to the catch block below.
				try
				{
					XmlDocument x = new XmlDocument();
					x.XmlResolver = null;
					x.Load(mImportLocation);
				}
				catch (XmlException)
				{
					format = FileFormat.Delimited;
				}

				if (format == FileFormat.Delimited)
				{
					StreamReader sr = null;
					try
					{
						// The first line is a header and is dropped; each loop pass hands the
						// reader to ReadAsDelimited, which returns the record's source key.
						sr = new StreamReader(mImportLocation);
						// Discard header line
						sr.ReadLine();

						// With discardExisting set, the annotations of the project and of every
						// mapped source are cleared before any record is read, so the file
						// replaces them rather than merging into them.
						if (mDiscardExisting)
						{
							mProject.Annotations.Clear();
							foreach (Source s2 in mSourceMap.Values)
							{
								s2.Annotations.Clear();
							}
						}

						Dictionary<string, Annotation> projectMap = Annotation.ListToDictionary(mProject.Annotations);
						string currentSourceKey = null;
						Dictionary<string, Annotation> sourceMap = null;
						while (!sr.EndOfStream)
						{
							Annotation annotation = new Annotation();
							string key = annotation.ReadAsDelimited(sr);
							// An empty key marks a project-level annotation chosen by ItemType.
							// The continue inside the switch skips to the next record when that
							// kind is not selected, and any other ItemType is dropped.
							if (key.Length == 0)
							{
								switch (annotation.ItemType)
								{
									case "CoverPage":
										if (!mImportCoverPage)
											continue;
										UpdateAnnotation(mProject.Annotations, projectMap, annotation);
										break;
									case "DocumentOverview":
										if (!mImportDocumentOverview)
											continue;
										UpdateAnnotation(mProject.Annotations, projectMap, annotation);
										break;
									case "HeaderFooter":
										if (!mImportHeaderFooter)
											continue;
										UpdateAnnotation(mProject.Annotations, projectMap, annotation);
										break;
								}
							}
							else
							{
								// A non-empty key names a source; records for sources not in
								// mSourceMap are ignored.
								if (mSourceMap.ContainsKey(key))
								{
									if (key != currentSourceKey)
										sourceMap = Annotation.ListToDictionary(mSourceMap[key].Annotations);
									UpdateAnnotation(mSourceMap[key].Annotations, sourceMap, annotation);
								}
							}
						}
					}
					finally
					{
						if (sr != null)
							sr.Close();
					}
				}
				else if (format == FileFormat.TechWriter)
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(mImportLocation);
					XPathNavigator xpnCurr = xmlDoc.CreateNavigator();

					XPathNavigator xpnRoot = xpnCurr.SelectSingleNode("/Annotations");
					if (xpnRoot == null)
						throw new InvalidOperationException("Missing Annotations root element. See TechWriter User's Guide for supported import file formats.");

					// The model attribute is required and must name a CommentModel value;
					// otherwise Enum.Parse throws and the import fails through the outer catch.
					if (!xpnRoot.MoveToAttribute("model", string.Empty))
						throw new InvalidOperationException("Missing model attribute");

					CommentModel commentModel = (CommentModel)Enum.Parse(typeof(CommentModel), xpnRoot.Value);

					xpnRoot.MoveToParent();

					if (mImportCoverPage || mImportDocumentOverview || mImportHeaderFooter)
						mProject.ReadAnnotationsFromXml(
							xpnRoot,
							commentModel,
							mImportCoverPage,
							mImportDocumentOverview,
							mImportHeaderFooter,
							mDiscardExisting,
							mIgnoreBlanks);

					// Import Source annotations
					if (mSourceMap.Count > 0)
					{
						XPathNodeIterator xpniI = xpnCurr.Select("/Annotations/Source");
						while (xpniI.MoveNext())
						{
							// Source elements without a name attribute are skipped; MoveToParent
							// returns from the attribute so the element itself is passed to the
							// source.
							if (xpniI.Current.MoveToAttribute("name", string.Empty))
							{
								string sourceName = xpniI.Current.Value;
								xpniI.Current.MoveToParent();

								if (mSourceMap.ContainsKey(sourceName))
									mSourceMap[sourceName].ReadAnnotationsFromXml(
										mProject,
										xpniI.Current,
										commentModel,
										mDiscardExisting,
										mIgnoreBlanks);
							}
						}
					}
				}

				mProject.BuildAnnotationCache();
				mResult = "All annotations successfully imported.";
				mSuccess = true;
			}
			catch (Exception ex)
			{
				mProject.AnnotationManager = oldAnnotationManager;
				mResult = ex.Message;
				mSuccess = false;
			}
		}

		/// <summary>
		/// Merges one annotation into a list and its key index, replacing any entry with the same
		/// key. With mIgnoreBlanks set, an annotation without content is dropped: an XML one with
		/// null or empty Xml, or a text one with null or empty Text. A replaced entry is removed
		/// and the new one appended, so updating A in the list A, B, C gives B, C, A.
		/// </summary>
		private void UpdateAnnotation(
			List<Annotation> list,
			Dictionary<string, Annotation> map,
			Annotation annotation)
		{
			if (mIgnoreBlanks &&
				!(annotation.IsXml && !(annotation.Xml == null || annotation.Xml.Nodes.Count == 0) ||
				!annotation.IsXml && !(annotation.Text == null || annotation.Text.Length == 0)))
				return;

			if (map.ContainsKey(annotation.Key))
			{
				// Update the existing annotation (remove it from project & cache, then add new)
				list.Remove(map[annotation.Key]);
				map.Remove(annotation.Key);
			}

			list.Add(annotation);
			map.Add(annotation.Key, annotation);
		}

		/// <summary>
		/// Finds the longest slash-ended prefix of firstPath that begins every path, trimming one
		/// folder at a time. For a/b/c.txt and a/d.txt, a/b/ fails and a/ is returned. A path
		/// without a slash, or no shared folder, gives an empty string.
		/// </summary>
		private string FindCommonRoot(ICollection<string> files, string firstPath)
		{
			// Determine the root folder
			int delim = firstPath.LastIndexOf("/");
			if (delim == -1)
			{
				// There is no common root
				return string.Empty;
			}
			string root = firstPath.Substring(0, delim + 1);
			while (!IsCommonRoot(files, root))
			{
				delim = root.Substring(0, root.Length - 1).LastIndexOf("/");
				if (delim == -1)
				{
					// No common root
					return string.Empty;
				}
				root = root.Substring(0, delim + 1);
			}
			return root;
		}

		private bool IsCommonRoot(ICollection<string> files, string root)
		{
			foreach (string file in files)
			{
				if (!file.StartsWith(root))
				{
					// Not a common root
					return false;
				}
			}

			return true;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Shifts the button by the width change so it keeps its distance from the right edge.
		/// </summary>
		private void ImportProcessPage_Resize(object sender, EventArgs e)
		{
			if (mOriginalHeight != 0)
			{
				int heightDelta = Height - mOriginalHeight;
				int widthDelta = Width - mOriginalWidth;
				mProcessButton.Left = mOriginalButtonLeft + widthDelta;
			}
		}

		/// <summary>
		/// Runs when the page is placed in or taken out of the wizard. It clears the last result so
		/// IsValid returns false until a new import, and it stops the worker.
		/// </summary>
		private void ImportProcessPage_ParentChanged(object sender, EventArgs e)
		{
			// Reset the page
			mSuccess = false;
			mResultLabel.Text = "";
			mErrorIcon.Visible = false;
			mSuccessIcon.Visible = false;
			mMessageLabel.Visible = false;

			mProcessButton.Enabled = true;
			mProgress.Enabled = false;
			mProgress.Visible = false;
			mWorker.StopImmediately();
		}

		private void ImportProcessPage_Layout(object sender, LayoutEventArgs e)
		{
			if (mOriginalHeight == 0)
			{
				// Set original height & width for resizing
				mOriginalHeight = Height;
				mOriginalWidth = Width;
				mOriginalButtonLeft = mProcessButton.Left;
			}
		}

		/// <summary>
		/// An exception that escapes DoWork is rethrown on the UI thread, wrapped in
		/// BackgroundException.
		/// </summary>
		private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				throw new BackgroundException(e.Error);
			}
		}

		#endregion

		#region Validation

		/// <summary>
		/// Returns true if the page is valid and the wizard is ready to finish.
		/// </summary>
		public override bool IsValid(bool suppressMessages)
		{
			// Finishing is allowed only after a successful import; the warning shows the page
			// Summary as its text.
			if (!mSuccess && !suppressMessages)
				MessageBox.Show(Summary, "Testing not completed.", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return mSuccess;
		}

		#endregion
	}
}
