/*
 * Runs the final step of an export wizard: a button starts a background worker that writes the
 * project's and the selected sources' annotations in the chosen format, and the page then shows
 * the outcome. Bind must be called first, because the worker reads only the fields it sets. The
 * worker reports back through the shared mResult and mSuccess fields, which the click handler
 * reads once it has polled the worker until it is no longer busy. The CSV, TechWriter XML and
 * database script formats each write one file at the export location. The XML schema and WSDL
 * formats instead hand each source document to its owning source to merge annotations relative to
 * a common root, and IsValid gates the wizard on mSuccess.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Jaltetor.TechWriter.Common;
using System.Collections.Generic;
using System.IO;
using Jaltetor.TechWriter.Database;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using Jaltetor.TechWriter.WebService;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter
{
    public class ExportProcessPage : WizardPageBase
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button mProcessButton;
        private ExtendedBackgroundWorker mWorker;
        private System.Windows.Forms.Label mResultLabel;
        private System.Windows.Forms.Label mMessageLabel;
        private System.Windows.Forms.PictureBox mSuccessIcon;
        private System.Windows.Forms.PictureBox mErrorIcon;
        private LoadingCircle mProgress;

        /// <summary>
        /// Message shown after the export: the fixed success text, or the message of the exception
        /// caught by the worker.
        /// </summary>
        private string mResult;
        /// <summary>
        /// Set to true only at the end of a worker run that neither threw nor returned early;
        /// IsValid returns it, so the page counts as valid only after such a run.
        /// </summary>
        private bool mSuccess;
        /// <summary>
        /// Stays zero until the first Layout event records the designed size, and the Resize
        /// handler treats zero as not yet captured.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalButtonLeft;

        private CommentModel mCommentModel;
        private FileFormat mFileFormat;
        private string mExportLocation;
        private bool mModifiedOnly;
        private List<Source> mSources;
        private Project mProject;
        private bool mIncludeDocumentOverview;
        private bool mIncludeCoverPage;
        private bool mIncludeHeaderFooter;

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProcessPage));
            this.mProcessButton = new System.Windows.Forms.Button();
            this.mWorker = new ExtendedBackgroundWorker();
            this.mResultLabel = new System.Windows.Forms.Label();
            this.mMessageLabel = new System.Windows.Forms.Label();
            this.mSuccessIcon = new System.Windows.Forms.PictureBox();
            this.mErrorIcon = new System.Windows.Forms.PictureBox();
            this.mProgress = new LoadingCircle();
            ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mProcessButton
            // 
            this.mProcessButton.Location = new System.Drawing.Point(321, 16);
            this.mProcessButton.Name = "mProcessButton";
            this.mProcessButton.Size = new System.Drawing.Size(97, 23);
            this.mProcessButton.TabIndex = 0;
            this.mProcessButton.Text = "Start Export";
            this.mProcessButton.UseVisualStyleBackColor = true;
            this.mProcessButton.Click += new System.EventHandler(this.mProcessButton_Click);
            // 
            // mWorker
            // 
            this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
            this.mWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mWorker_RunWorkerCompleted);
            // 
            // mResultLabel
            // 
            this.mResultLabel.AutoSize = true;
            this.mResultLabel.Location = new System.Drawing.Point(50, 21);
            this.mResultLabel.Name = "mResultLabel";
            this.mResultLabel.Size = new System.Drawing.Size(0, 13);
            this.mResultLabel.TabIndex = 2;
            // 
            // mMessageLabel
            // 
            this.mMessageLabel.Location = new System.Drawing.Point(50, 54);
            this.mMessageLabel.Name = "mMessageLabel";
            this.mMessageLabel.Size = new System.Drawing.Size(368, 30);
            this.mMessageLabel.TabIndex = 4;
            // 
            // mSuccessIcon
            // 
            this.mSuccessIcon.Image = ((System.Drawing.Image)(resources.GetObject("mSuccessIcon.Image")));
            this.mSuccessIcon.Location = new System.Drawing.Point(12, 10);
            this.mSuccessIcon.Name = "mSuccessIcon";
            this.mSuccessIcon.Size = new System.Drawing.Size(32, 32);
            this.mSuccessIcon.TabIndex = 5;
            this.mSuccessIcon.TabStop = false;
            this.mSuccessIcon.Visible = false;
            // 
            // mErrorIcon
            // 
            this.mErrorIcon.Image = ((System.Drawing.Image)(resources.GetObject("mErrorIcon.Image")));
            this.mErrorIcon.Location = new System.Drawing.Point(12, 10);
            this.mErrorIcon.Name = "mErrorIcon";
            this.mErrorIcon.Size = new System.Drawing.Size(32, 32);
            this.mErrorIcon.TabIndex = 6;
            this.mErrorIcon.TabStop = false;
            this.mErrorIcon.Visible = false;
            // 
            // mProgress
            // 
            this.mProgress.Active = false;
            this.mProgress.Color = System.Drawing.Color.CornflowerBlue;
            this.mProgress.InnerCircleRadius = 5;
            this.mProgress.Location = new System.Drawing.Point(12, 10);
            this.mProgress.Name = "mProgress";
            this.mProgress.NumberSpoke = 12;
            this.mProgress.OuterCircleRadius = 11;
            this.mProgress.RotationSpeed = 100;
            this.mProgress.Size = new System.Drawing.Size(32, 32);
            this.mProgress.SpokeThickness = 2;
            this.mProgress.StylePreset = LoadingCircle.StylePresets.MacOSX;
            this.mProgress.TabIndex = 7;
            this.mProgress.Visible = false;
            // 
            // ExportProcessPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mProgress);
            this.Controls.Add(this.mMessageLabel);
            this.Controls.Add(this.mResultLabel);
            this.Controls.Add(this.mProcessButton);
            this.Controls.Add(this.mErrorIcon);
            this.Controls.Add(this.mSuccessIcon);
            this.Heading = "Ready to Export";
            this.Name = "ExportProcessPage";
            this.Size = new System.Drawing.Size(429, 258);
            this.Summary = "TechWriter is now ready to export your annotations.  Press the 'Start Export' button to begin processing.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ExportProcessPage_Layout);
            this.Resize += new System.EventHandler(this.ExportProcessPage_Resize);
            this.ParentChanged += new System.EventHandler(this.ExportProcessPage_ParentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public List<Source> Sources { get { return mSources; } set { mSources = value; } }
        /// <summary>
        /// Always false, so this page is never skipped.
        /// </summary>
        public bool Skip { get { return false; } }

        public ExportProcessPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the export settings for the worker, replacing all earlier values; DoWork reads
        /// only these fields, so this must run before Start Export is pressed.
        /// </summary>
        public void Bind(Project project, string exportLocation, FileFormat fileFormat, CommentModel commentModel, bool modifiedOnly, List<Source> sources, bool documentOverview, bool coverPage, bool headerFooter)
        {
            mProject = project;
            mExportLocation = exportLocation;
            mFileFormat = fileFormat;
            mCommentModel = commentModel;
            mModifiedOnly = modifiedOnly;
            mSources = sources;
            mIncludeDocumentOverview = documentOverview;
            mIncludeCoverPage = coverPage;
            mIncludeHeaderFooter = headerFooter;
        }
        private void mProcessButton_Click(object sender, EventArgs e)
        {
            // Cleared before starting, so a worker run that throws or returns early leaves the
            // page reporting failure.
            mSuccess = false;
            mResultLabel.Text = "Exporting annotations...";
            mProcessButton.Enabled = false;
            mProgress.Active = true;
            mProgress.Visible = true;
            // Polls every 200 ms and pumps window messages with DoEvents, so the handler does not
            // return until the worker is done while the form can still repaint and take input.
            mWorker.RunWorkerAsync();
            while (mWorker.IsBusy)
            {
                System.Threading.Thread.Sleep(200);
                Application.DoEvents();
            }
            // Shows the error icon and "Export failed." unless the worker set mSuccess, with
            // mResult as the detailed message either way; Finish is enabled whatever the outcome.
            mResultLabel.Text = mResult;
            mErrorIcon.Visible = !mSuccess;
            mSuccessIcon.Visible = mSuccess;
            mMessageLabel.Visible = true;
            mMessageLabel.Text = mResult;
            mResultLabel.Text = mSuccess ? "Export successfully completed." : "Export failed.";
            mProgress.Active = false;
            mProgress.Visible = false;
            ParentWizard.FinishEnabled = true;
        }
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Each format branch writes to mExportLocation; a format that matches no branch
                // writes nothing and still falls through to the success result below.
                if (mFileFormat == FileFormat.Csv)
                {
                    // CSV output is one header row, then the project-level annotations, then one
                    // delimited row for each annotation of each selected source, tagged with that
                    // source's name.
                    using (var stream = new StreamWriter(mExportLocation))
                    {
                        // comment header row
                        stream.WriteLine("Source,Item Type,Item Name,Parent Type,Parent Name,Annotation Type,Text");

                        // project annotations
                        mProject.WriteAnnotationsToCsv(stream, mCommentModel, mModifiedOnly, mIncludeCoverPage, mIncludeDocumentOverview, mIncludeHeaderFooter);

                        // source annotations
                        foreach (var source in mSources)
                        {
                            foreach (var annotation in source.Annotations)
                            {
                                annotation.WriteAsDelimited(stream, source.Name);
                            }
                        }
                    }
                }
                else if (mFileFormat == FileFormat.TechWriter)
                {
                    var commentBlock = new CommentBlock();
                    var translation = mProject.GetLanguageText(mProject.Language);

                    Annotation anno = new Annotation("Sources", string.Empty, "Description");
                    var comments = Annotation.ListToDictionary(mProject.Annotations);

                    anno = new Annotation("Sources", string.Empty, "Title");
                    string title = Annotation.GetText(comments, anno, String.Format(translation["DocumentTitle"], mProject.Name));

                    // write the output xml file
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // UTF-8, two-space indented XML with CRLF line endings; the root Annotations
                    // element carries the comment model name and wraps the project's annotations
                    // followed by each selected source's annotations.
                    settings.Encoding = Encoding.UTF8;
                    settings.Indent = true;
                    settings.IndentChars = "  ";
                    settings.NewLineChars = "\r\n";
                    using (var xml = XmlWriter.Create(mExportLocation, settings))
                    {
                        xml.WriteStartElement("Annotations");
                        xml.WriteAttributeString("model", mCommentModel.ToString());

                        mProject.WriteAnnotationsToXml(xml, mCommentModel, mModifiedOnly, mIncludeCoverPage, mIncludeDocumentOverview, mIncludeHeaderFooter);
                        foreach (var source in mSources)
                        {
                            source.WriteAnnotationsToXml(mProject, xml, mCommentModel, mModifiedOnly);
                        }
                        xml.WriteEndElement();
                    }
                }
                else if ((mFileFormat == FileFormat.MsSql) || (mFileFormat == FileFormat.Oracle))
                {
                    // Each selected source is cast with "as" to DatabaseSource; a source of
                    // another type gives null, and the exception that follows is caught below and
                    // reported as the failure message.
                    using (var stream = new StreamWriter(mExportLocation))
                    {
                        foreach (var source in mSources)
                        {
                            (source as DatabaseSource).WriteAnnotationsToScript(stream, mProject, mCommentModel, mModifiedOnly);
                        }
                    }
                }
                else if (mFileFormat == FileFormat.XmlSchema)
                {
                    // Maps the absolute URI of each XSD document the project uses, meaning each
                    // schema file and the schemas it includes, to the XsdSource that owns it. It
                    // iterates mProject.Sources rather than mSources, the first owner wins on
                    // duplicates, and firstPath keeps the first schema's URI for the common-root
                    // search.
                    var uriSources = new Dictionary<string, XsdSource>();

                    string firstPath = null;
                    foreach (var source in mProject.Sources)
                    {
                        var xsd = source as XsdSource;
                        if (xsd != null)
                        {
                            var schemaPath = new Uri(xsd.SchemaPath);
                            if (!uriSources.ContainsKey(schemaPath.AbsoluteUri))
                            {
                                uriSources.Add(schemaPath.AbsoluteUri, xsd);
                                if (firstPath == null) firstPath = schemaPath.AbsoluteUri;
                                foreach (string include in xsd.IncludedSchema)
                                {
                                    var uri = new Uri(schemaPath, include);
                                    if ((uri.AbsoluteUri != schemaPath.AbsoluteUri) && !uriSources.ContainsKey(uri.AbsoluteUri))
                                    {
                                        uriSources.Add(uri.AbsoluteUri, xsd);
                                    }
                                }
                            }
                        }
                    }

                    // Aborts with an error box when any source document's URI starts with the
                    // output location's URI, compared case-insensitively; returning skips the
                    // success assignments, so mSuccess stays false from the click handler.
                    var outputUrl = new Uri(mExportLocation);
                    foreach (var item in uriSources.Keys)
                    {
                        if (item.StartsWith(outputUrl.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
                        {
                            MessageBox.Show("The following XSD file referenced by your project exists under your output folder: \n\n" + item +
                                            "\n\nPlease specify a different output folder.",
                                            "Source XSD found in output folder.",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // An empty map also aborts, again leaving mSuccess false.
                    if (uriSources.Count == 0)
                    {
                        MessageBox.Show("TechWriter project does not contain any XSDs.",
                                        "No XSDs found.",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return;
                    }
                    // Each document's owning source receives that document's URI, the output
                    // location and the root shared by all keys.
                    string commonRoot = FindCommonRoot(uriSources.Keys, firstPath);
                    foreach (var path in uriSources.Keys)
                    {
                        uriSources[path].MergeAnnotations(path, mExportLocation, commonRoot, mCommentModel);
                    }
                }
                else if (mFileFormat == FileFormat.Wsdl)
                {
                    // Uses the same scheme as the XML schema branch, but only the schemas each
                    // WSDL includes are keyed, not the service path itself. firstPath is the first
                    // WSDL's own URI, so the common-root search starts from that service's folder.
                    var uriSources = new Dictionary<string, WsdlSource>();

                    string firstPath = null;
                    foreach (var source in mProject.Sources)
                    {
                        var wsdl = source as WsdlSource;
                        if (wsdl != null)
                        {
                            var wsdlPath = new Uri(wsdl.ServicePath);
                            if (firstPath == null) firstPath = wsdlPath.AbsoluteUri;
                            foreach (string include in wsdl.IncludedSchema)
                            {
                                var uri = new Uri(wsdlPath, include);
                                if ((uri.AbsoluteUri != wsdlPath.AbsoluteUri) && !uriSources.ContainsKey(uri.AbsoluteUri))
                                {
                                    uriSources.Add(uri.AbsoluteUri, wsdl);
                                }
                            }
                        }
                    }

                    var outputUrl = new Uri(mExportLocation);
                    foreach (var item in uriSources.Keys)
                    {
                        if (item.StartsWith(outputUrl.AbsoluteUri, StringComparison.OrdinalIgnoreCase))
                        {
                            MessageBox.Show("The following XSD file referenced by your project exists under your output folder: \n\n" + item +
                                            "\n\nPlease specify a different output folder.",
                                            "Source XSD found in output folder.",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return;
                        }
                    }

                    if (uriSources.Count == 0)
                    {
                        MessageBox.Show("TechWriter project does not contain any XSDs.",
                                        "No XSDs found.",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return;
                    }
                    string commonRoot = FindCommonRoot(uriSources.Keys, firstPath);
                    foreach (var path in uriSources.Keys)
                    {
                        var wsdl = uriSources[path];
                        wsdl.MergeAnnotations(path, mExportLocation, commonRoot, mCommentModel);
                    }
                }
                // Reached only when the chosen branch finished without throwing or returning
                // early.
                mResult = "All annotations successfully exported.";
                mSuccess = true;
            }
            catch (Exception exc)
            {
                // An exception from any branch ends the export here, and its message becomes the
                // text shown to the user.
                mResult = exc.Message;
                mSuccess = false;
            }
        }
        private string FindCommonRoot(ICollection<string> files, string firstPath)
        {
            int index = firstPath.LastIndexOf("/");
            if (index == -1)
            {
                return string.Empty;
            }
            string root = firstPath.Substring(0, index + 1);
            while (!IsCommonRoot(files, root))
            {
                // Trims the trailing slash before searching, so LastIndexOf finds the previous
                // separator rather than the same one again.
                index = root.Substring(0, root.Length - 1).LastIndexOf("/");
                if (index == -1)
                {
                    return string.Empty;
                }
                else
                {
                    root = root.Substring(0, index + 1);
                }
            }
            return root;
        }
        /// <summary>
        /// True when every file starts with root, and also for an empty collection; it uses the
        /// default StartsWith overload.
        /// </summary>
        private bool IsCommonRoot(ICollection<string> files, string root)
        {
            foreach (var file in files)
            {
                if (!file.StartsWith(root))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Keeps the button at the same distance from the right edge by shifting it by the change
        /// in width: with a designed width of 429 and a button left of 321, a width of 529 moves
        /// the button to 421. Nothing moves until the Layout handler has captured the originals.
        /// </summary>
        private void ExportProcessPage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                int offsetWidth = this.Width - mOriginalWidth;
                mProcessButton.Left = mOriginalButtonLeft + offsetWidth;
            }
        }
        /// <summary>
        /// Resets the page to its pre-export state whenever it is attached to or detached from a
        /// parent, and calls StopImmediately on the worker.
        /// </summary>
        private void ExportProcessPage_ParentChanged(object sender, EventArgs e)
        {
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

        private void ExportProcessPage_Layout(object sender, LayoutEventArgs e)
        {
            // Captures the designed size and the button position once, on the first layout; a zero
            // height marks them as not yet captured.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
                mOriginalButtonLeft = mProcessButton.Left;
            }
        }

        /// <summary>
        /// Rethrows any error the worker reports, wrapped in a BackgroundException, on the
        /// completion callback; DoWork catches its own exceptions and records them in mResult.
        /// </summary>
        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw new BackgroundException(e.Error);
            }
        }

        /// <summary>
        /// Fails validation until an export has succeeded, and unless messages are suppressed it
        /// shows the page summary in a warning box.
        /// </summary>
        public override bool IsValid(bool suppressMessages)
        {
            if (!mSuccess && !suppressMessages)
            {
                MessageBox.Show(Summary, "Testing not completed.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return mSuccess;
        }
    }
}
