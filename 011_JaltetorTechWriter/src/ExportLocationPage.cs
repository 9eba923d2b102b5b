/*
 * Wizard page that collects the export destination. Bind uses the chosen file format to decide
 * whether the Select button opens a folder picker or a save-file dialog, and which file-type
 * filter that dialog offers; the chosen path goes into the text box that SelectedLocation reads.
 * The first Layout event records the page width and the button and box geometry, and each later
 * Resize moves the button and widens the box by however much the page has grown. Bind should run
 * before Select is clicked, since it sets the dialog mode and filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public partial class ExportLocationPage : WizardPageBase
    {
        public ExportLocationPage()
        {
            InitializeComponent();
            openFolderDialog = new OpenFolderDialog();
        }

        #region private data

        /// <summary>
        /// Height at the first layout; zero means the four geometry fields are not yet recorded,
        /// which Resize checks before using them.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalButtonLeft;
        private int mOriginalBoxWidth;

        private bool mLocationIsFolder;
        private OpenFolderDialog openFolderDialog;
        #endregion

        #region public properties
        public string SelectedLocation { get { return mLocationBox.Text; } }
        #endregion

        #region public methods
        public void Bind(FileFormat fileFormat, List<Source> sources) 
        {
            // Folder mode is reset on every call, so only MergedXsd and WsdlFile leave it on;
            // formats not listed keep whatever filter the dialog already had.
            mLocationIsFolder = false;

            switch (fileFormat)
            {
                case FileFormat.AccessModule:
                    mSaveFileDialog.Filter = "Access Module (*.bas)|*.bas";
                    break;
                case FileFormat.CommaDelimited:
                    mSaveFileDialog.Filter = "Comma-Delimited Text (*.csv)|*.csv";
                    break;
                case FileFormat.SqlScript:
                    // A source whose SourceType equals the MySQL string ends the loop with the
                    // Python-plus-SQL filter; otherwise each pass sets the SQL-only filter, so an
                    // empty list leaves the filter unchanged.
                    for (int i = 0; i < sources.Count; i++)
                    {
                        if (sources[i].SourceType == "MySQL Database")
                        {
                            mSaveFileDialog.Filter = "Python Script (*.py)|*.py|SQL Script (*.sql)|*.sql";
                            break;
                        }
                        mSaveFileDialog.Filter = "SQL Script (*.sql)|*.sql";
                    }
                    break;
                case FileFormat.Xml:
                    mSaveFileDialog.Filter = "XML File (*.xml)|*.xml";
                    break;
                case FileFormat.MergedXsd:
                case FileFormat.WsdlFile:
                    mLocationIsFolder = true;
                    break;
            }
        }

        #endregion
        #region event dispatching
        private void ExportLocationPage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                // Width growth since the first layout: a 350-wide page resized to 450 gives 100,
                // moving the button from 282 to 382 and widening the box from 270 to 370.
                int w = this.Width - mOriginalWidth;
                mSelectButton.Left = mOriginalButtonLeft + w;
                mLocationBox.Width = mOriginalBoxWidth + w;
            }
        }

        private void ExportLocationPage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
                mOriginalButtonLeft = this.mSelectButton.Left;
                mOriginalBoxWidth = this.mLocationBox.Width;
            }
        }

        private void mSelectButton_Click(object sender, EventArgs e)
        {
            // In either mode the text box is replaced only on OK; cancelling keeps whatever was
            // typed.
            if (mLocationIsFolder)
            {
                var results = openFolderDialog.ShowDialog(this);
                if (results == DialogResult.OK)
                {
                    mLocationBox.Text = openFolderDialog.SelectedPath;
                }
            }
            else
            {
                var results = mSaveFileDialog.ShowDialog();
                if (results == DialogResult.OK)
                {
                    mLocationBox.Text = mSaveFileDialog.FileName;
                }
            }
        }
        #endregion
    }
}
