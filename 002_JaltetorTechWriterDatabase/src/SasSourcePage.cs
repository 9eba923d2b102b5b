/*
 * Edits a SasSource's folder path. The constructor builds the controls, creates the folder dialog
 * and binds the text box to the source's DataSource property, so typing, browsing and trimming on
 * leave all flow into the source. IsValid needs non-blank text that names an existing directory.
 * The first Layout event records the sizes that the Resize handler uses to widen the box and slide
 * the Select button.
 */
using System;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    public partial class SasSourcePage : UserControl, IPropertyControl
    {
        private SasSource mSource;
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalDataSourceWidth;
        private int mOriginalBrowseButtonLeft;
        private string mHeading;
        private string mSummary;
        /// <summary>
        /// Created once in the constructor and reused for every browse.
        /// </summary>
        private OpenFolderDialog openFolderDialog;

        public string Heading
        {
            get { return mHeading; }
            set { mHeading = value; }
        }
        public string Summary
        {
            get { return mSummary; }
            set { mSummary = value; }
        }

        public bool Skip
        {
            get { return false; }
        }

        public SasSourcePage(SasSource source)
        {
            InitializeComponent();

            Heading = "Setup SAS Data Set Connection";
            Summary = "Specify the folder location of the data set.";

            openFolderDialog = new OpenFolderDialog();
            Bind(source);
        }

        public void Bind(Project project, Source source)
        {
            Bind(source);
        }

        public void Bind(Source source)
        {
            Bind(source as SasSource);
        }

        public void Bind(SasSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            mSource = source;

            // Only DataSource is bound; no other control on this page writes to the source.
            BindField(mDataSource, "Text", mSource, "DataSource");
        }

        private void BindField(Control control, string property, Object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member,
                 false, DataSourceUpdateMode.OnPropertyChanged);
        }
        
        public bool IsValid(bool suppressMessages)
        {
            if (mDataSource.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Location of data set must be specified.", "Missing Location", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return false;
            }

            // Reached only for non-blank text. A path that names a file rather than a folder also
            // fails here.
            if (!System.IO.Directory.Exists(mDataSource.Text))
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Location of data set must be an existing folder.", "Cannot Find Location Folder",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return false;
            }

            return true;
        }

        private void SasSourcePage_Resize(object sender, EventArgs e)
        {
            // Zero means Layout has not yet recorded the starting sizes, so there is nothing to
            // measure the change from.
            if (mOriginalHeight == 0)
            {
                return;
            }

            int heightDelta = this.Height - mOriginalHeight;
            int widthDelta = this.Width - mOriginalWidth;

            // Example: if the recorded page width is 400 and the page grows to 500, widthDelta is
            // 100. The box, recorded at 292 wide from left 15, becomes 392 wide, and the button
            // moves from left 313 to 413, which keeps the 6-pixel gap after the box.
            mDataSource.Width = mOriginalDataSourceWidth + widthDelta;
            mFolderBrowseButton.Left = mOriginalBrowseButtonLeft + widthDelta;
        }

        private void SasSourcePage_Load(object sender, EventArgs e)
        {
            mDataSource.Focus();
        }

        private void mServerName_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(new EventArgs());
        }

        private void mDatabaseName_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(new EventArgs());
        }

        /// <summary>
        /// Captures only once, because mOriginalHeight is nonzero after the first Layout.
        /// </summary>
        private void SasSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalDataSourceWidth = mDataSource.Width;
                mOriginalBrowseButtonLeft = mFolderBrowseButton.Left;
            }
        }

        private void mFolderBrowseButton_Click(object sender, EventArgs e)
        {
            // Passing this makes the page the dialog's owner. Any result other than OK leaves the
            // text unchanged.
            DialogResult result = openFolderDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                mDataSource.Text = openFolderDialog.SelectedPath;
            }
        }

        private void mDataSource_Leave(object sender, EventArgs e)
        {
            // Writing back the trimmed text also updates the bound DataSource, because the binding
            // pushes on every property change.
            mDataSource.Text = mDataSource.Text.Trim();
        }
    }
}
