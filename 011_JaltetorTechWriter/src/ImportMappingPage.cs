/*
 * Lets the user map each annotation source found in an import file to one of the project's
 * sources, and choose which document-wide items to import. Bind reads the file, either XML with
 * Annotations/Source and Annotations/Item elements or otherwise delimited text read one annotation
 * at a time. It fills a two-column table that the grid shows and enables a check box for each item
 * type found. SourceMap and the Import properties expose the choices, and IsValid decides whether
 * the page can be left. Layout records starting sizes once so that Resize can stretch the grid and
 * move the lower controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter {
    public partial class ImportMappingPage : WizardPageBase {
        /// <summary>
        /// Sizes and positions captured by the first Layout event; a zero mOriginalHeight means
        /// nothing has been captured yet.
        /// </summary>
        int mOriginalHeight;
        int mOriginalWidth;
        int mOriginalMappingGridWidth;
        int mOriginalMappingGridHeight;
        int mOriginalOtherLabelTop;
        int mOriginalCoverPageTop;
        int mOriginalDocumentOverviewTop;
        int mOriginalHeaderFooterTop;

        private List<Source> mSources;
        /// <summary>
        /// Backing table for the grid, created anew by each Bind call; its ImportSource and
        /// ProjectSource columns match the DataPropertyName of the grid's columns.
        /// </summary>
        private DataTable mSourceMap;

        public ImportMappingPage() {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a fresh dictionary from the grid's rows, keeping only rows whose project source
        /// is neither blank nor "&lt;Ignore&gt;". For example, rows (A, Notes), (B, &lt;Ignore&gt;)
        /// and (C, empty) give just A to Notes.
        /// </summary>
        public Dictionary<string, string> SourceMap {
            get {
                Dictionary<string, string> result = new Dictionary<string, string>();
                string importSource;
                string projectSource;

                foreach (DataRow row in mSourceMap.Rows) {
                    importSource = row[mSourceMap.Columns["ImportSource"]] as string;
                    projectSource = row[mSourceMap.Columns["ProjectSource"]] as string;

                    if (!string.IsNullOrWhiteSpace(projectSource) &&
                        projectSource != "<Ignore>") {

                        result.Add(importSource, projectSource);
                    }
                }

                return result;
            }
        }

        public bool ImportCoverPage {
            get { return mImportCoverPage.Checked; }
        }

        public bool ImportDocumentOverview {
            get { return mImportDocumentOverview.Checked; }
        }

        public bool ImportHeaderFooter {
            get { return mImportHeaderFooter.Checked; }
        }

        /// <summary>
        /// Resets the page for a new import file: the combo choices become an empty entry, each
        /// project source name, then "&lt;Ignore&gt;". All three check boxes start unchecked and
        /// disabled, and only item types found in the file turn them on.
        /// </summary>
        public void Bind(string location, List<Source> sources) {
            HashSet<string> sourceNames = new HashSet<string>();
            mProjectSource.Items.Clear();
            mProjectSource.Items.Add(string.Empty);

            foreach (Source source in sources) {
                mProjectSource.Items.Add(source.Name);
                sourceNames.Add(source.Name);
            }

            mProjectSource.Items.Add("<Ignore>");

            mSourceMap = new DataTable();
            mSourceMap.Columns.Add("ImportSource");
            mSourceMap.Columns.Add("ProjectSource");

            mImportCoverPage.Checked = mImportCoverPage.Enabled = false;
            mImportDocumentOverview.Checked = mImportDocumentOverview.Enabled = false;
            mImportHeaderFooter.Checked = mImportHeaderFooter.Enabled = false;


            // The file format decides the parsing path; anything that is not valid XML is read as
            // delimited text.
            if (ImportLocationPage.IsValidXmlFile(location)) {
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities that the
                // document refers to.
                doc.XmlResolver = null;
                doc.Load(location);
                XPathNavigator navigator = doc.CreateNavigator();

                XPathNodeIterator iterator = navigator.Select("/Annotations/Source");

                while (iterator.MoveNext()) {
                    // Source elements without a name attribute are skipped. The second cell is
                    // pre-filled when a project source has exactly the same name, otherwise left
                    // empty so IsValid asks the user to choose.
                    if (iterator.Current.MoveToAttribute("name", string.Empty)) {
                        DataRow row = mSourceMap.NewRow();
                        string sourceName = iterator.Current.Value;
                        row.ItemArray = new object[] {
                            sourceName,
                            sourceNames.Contains(sourceName) ? sourceName : string.Empty
                        };

                        mSourceMap.Rows.Add(row);
                        // Moves Current from the attribute back to its element before the iterator
                        // advances.
                        iterator.Current.MoveToParent();
                    }
                }

                XPathNodeIterator itemIterator = navigator.Select("/Annotations/Item");

                while (itemIterator.MoveNext()) {
                    if (itemIterator.Current.MoveToAttribute("type", string.Empty)) {
                        string itemType = itemIterator.Current.Value;

                        switch (itemType) {
                            case "CoverPage":
                                // The chained assignment sets Enabled and then Checked to true, so
                                // a found item is both offered and selected by default.
                                mImportCoverPage.Checked = mImportCoverPage.Enabled = true;
                                break;
                            case "DocumentOverview":
                                mImportDocumentOverview.Checked = mImportDocumentOverview.Enabled = true;
                                break;
                            case "HeaderFooter":
                                mImportHeaderFooter.Checked = mImportHeaderFooter.Enabled = true;
                                break;
                        }

                        itemIterator.Current.MoveToParent();
                    }
                }
            } else {
                // The delimited path dedupes with these sets, because the same source name repeats
                // once per annotation line.
                HashSet<string> sourcesAdded = new HashSet<string>();
                HashSet<string> otherAdded = new HashSet<string>();
                Annotation annotation = new Annotation();

                using (StreamReader reader = new StreamReader(location)) {
                    // Read header.
                    reader.ReadLine();

                    try {
                        while (!reader.EndOfStream) {
                            DataRow row = mSourceMap.NewRow();
                            // ReadAsDelimited fills annotation from the next record and returns
                            // its source name; an empty name marks an annotation with no source,
                            // whose ItemType is collected instead.
                            string sourceName = annotation.ReadAsDelimited(reader);

                            if (!string.IsNullOrEmpty(sourceName)) {
                                // This is a source.
                                if (!sourcesAdded.Contains(sourceName)) {
                                    // First time seeing this one, so add it.
                                    row.ItemArray = new object[] {
                                        sourceName,
                                        sourceNames.Contains(sourceName) ? sourceName : string.Empty
                                    };

                                    mSourceMap.Rows.Add(row);
                                    sourcesAdded.Add(sourceName);
                                }
                            } else if (sourceName.Length == 0) {
                                // Not a source, add it to other (if not seen yet).
                                if (!otherAdded.Contains(annotation.ItemType)) {
                                    otherAdded.Add(annotation.ItemType);
                                }
                            }
                        }
                    } catch (InvalidDataException) { }
                }

                // Enables check boxes only after the whole file has been read, so each item type
                // is handled once however often it appears.
                foreach (string itemType in otherAdded) {
                    switch (itemType) {
                        case "CoverPage":
                            mImportCoverPage.Checked = mImportCoverPage.Enabled = true;
                            break;
                        case "DocumentOverview":
                            mImportDocumentOverview.Checked = mImportDocumentOverview.Enabled = true;
                            break;
                        case "HeaderFooter":
                            mImportHeaderFooter.Checked = mImportHeaderFooter.Enabled = true;
                            break;
                    }
                }
            }

            // The grid is bound last, once the table holds every row.
            mMappingGrid.DataSource = mSourceMap;
        }

        private void ImportMappingPage_Resize(object sender, EventArgs e) {
            // Does nothing until Layout has captured the original sizes. The grid takes all of the
            // height change and the controls below it shift by the same amount. For example,
            // growing from 325 to 425 makes the grid 289 high and moves Cover Page from 246 to
            // 346.
            if (mOriginalHeight != 0) {
                int heightIncrease = Height - mOriginalHeight;
                mMappingGrid.Height = mOriginalMappingGridHeight + heightIncrease;
                mImportCoverPage.Top = mOriginalCoverPageTop + heightIncrease;
                mImportDocumentOverview.Top = mOriginalDocumentOverviewTop + heightIncrease;
                mImportHeaderFooter.Top = mOriginalHeaderFooterTop + heightIncrease;
                mOtherLabel.Top = mOriginalOtherLabelTop + heightIncrease;

                int widthIncrease = Width - mOriginalWidth;
                mMappingGrid.Width = mOriginalMappingGridWidth + widthIncrease;
            }
        }

        /// <summary>
        /// Only stores the list; the Bind overload with a location is the one that fills the grid.
        /// </summary>
        public void Bind(List<Source> sources) {
            mSources = sources;
        }

        /// <summary>
        /// Fails on the first row whose project source is still empty, naming that import source in
        /// the message. "&lt;Ignore&gt;" counts as a choice here.
        /// </summary>
        public override bool IsValid(bool suppressMessages) {
            string importSource;
            string projectSource;

            foreach (DataRow row in mSourceMap.Rows) {
                importSource = row[mSourceMap.Columns["ImportSource"]] as string;
                projectSource = row[mSourceMap.Columns["ProjectSource"]] as string;

                if (string.IsNullOrEmpty(projectSource)) {
                    if (!suppressMessages) {
                        MessageBox.Show(
                            string.Format("Please specify where {0} annotations should be mapped.", importSource),
                            "Source not mapped",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }

                    return false;
                }
            }

            // Even when every row has a choice, the page still fails if every row is "<Ignore>"
            // and no check box is ticked, since nothing would be imported.
            if (SourceMap.Keys.Count == 0 &&
                !mImportCoverPage.Checked &&
                !mImportDocumentOverview.Checked &&
                !mImportHeaderFooter.Checked) {

                if (!suppressMessages) {
                    MessageBox.Show(
                        "Please specify the annotations that you wish to import.",
                        "No Annotations Selected",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Captures the designer layout only on the first Layout event. Later layouts keep these
        /// values as the baseline that Resize measures changes against.
        /// </summary>
        private void ImportMappingPage_Layout(object sender, LayoutEventArgs e) {
            if (mOriginalHeight == 0) {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalMappingGridWidth = mMappingGrid.Width;
                mOriginalMappingGridHeight = mMappingGrid.Height;
                mOriginalCoverPageTop = mImportCoverPage.Top;
                mOriginalDocumentOverviewTop = mImportDocumentOverview.Top;
                mOriginalHeaderFooterTop = mImportHeaderFooter.Top;
                mOriginalOtherLabelTop = mOtherLabel.Top;
            }
        }
    }
}
