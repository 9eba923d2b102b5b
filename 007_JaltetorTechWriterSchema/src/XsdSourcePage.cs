/*
 * Lets a user pick a schema or sample file for a SchemaSource, either by typing the path or
 * through a file dialog. The constructor builds the designer controls, applies the page's texts
 * and filter, and then binds the path box to the source's SchemaPath, so every edit reaches the
 * source at once. The box's edits are forwarded as the page's own TextChanged event. IsValid
 * checks the bound text before the host moves on. Layout records the starting sizes once, and
 * Resize then stretches the box and shifts the button from those figures.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Property page for setting up an XML Schema source: the path or URL of the schema file.
    /// The XML, DTD and JSON pages are this page with their own texts and file filter.
    /// </summary>
    public partial class XsdSourcePage : UserControl, IPropertyControl
    {
        /// <summary>
        /// Set by Bind; IsValid reads SchemaPath from it for the missing-file message.
        /// </summary>
        private SchemaSource mSource = null;
        /// <summary>
        /// True only for the XSD page, whose public constructor passes true; the other page
        /// constructors can pass false.
        /// </summary>
        private bool mAllowUrl;
        /// <summary>
        /// Zero until the first Layout event records the sizes; Resize uses this zero as its sign
        /// that nothing has been recorded yet.
        /// </summary>
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;
        private int mOriginalFileWidth = 0;
        private int mOriginalSelectLeft = 0;
        private string mHeading;
        private string mSummary;

        public XsdSourcePage(XsdSource source)
            : this(source, "Setup XSD source", "Select the XML Schema file or URL to document.",
                   "XML Schema File Path or URL:", "XML Schema files (*.xsd)|*.xsd|All files (*.*)|*.*", true)
        {
        }

        protected XsdSourcePage(SchemaSource source, string heading, string summary, string label, string filter, bool allowUrl)
            : base()
        {
            // Must run first, because the label and the dialog that the next lines set up are
            // created here.
            InitializeComponent();

            Heading = heading;
            Summary = summary;
            mSchemaFileLabel.Text = label;
            mOpenFileDialog.Filter = filter;
            mAllowUrl = allowUrl;

            // Comes last, so it binds controls that already exist; a null source throws
            // ArgumentNullException here.
            Bind(source);
        }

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

        public bool Skip { get { return false; } }

        #region Setting Binding Methods

        public void Bind(Project project, Source source)
        {
            // A source that is not a SchemaSource becomes null here, so the call below throws
            // ArgumentNullException rather than binding nothing.
            Bind(source as SchemaSource);
        }

        /// <summary>
        /// Binds the path box to the source's SchemaPath.
        /// </summary>
        public void Bind(SchemaSource source)
        {
            if (source == null) throw new ArgumentNullException("source");

            mSource = source;
            // Clearing first lets the page be bound again; without it a second binding of the same
            // Text property would be added.
            mSchemaFile.DataBindings.Clear();
            // OnPropertyChanged writes each keystroke to SchemaPath right away, instead of only
            // when the box is validated.
            mSchemaFile.DataBindings.Add("Text", mSource, "SchemaPath", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion
        #region Validation and Event Handling Methods

        /// <summary>
        /// Returns false for an empty path or a missing local file. Where URLs are allowed, text
        /// starting with "http:" or "https:" is accepted without checking.
        /// </summary>
        public bool IsValid(bool suppressMessages)
        {
            // Whitespace-only text counts as empty, but the checks below test the untrimmed text.
            if (mSchemaFile.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                    MessageBox.Show("A file must be selected.", "Missing File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (mAllowUrl && (mSchemaFile.Text.StartsWith("http:") || mSchemaFile.Text.StartsWith("https:")))
            {
            }
            else if (!File.Exists(mSchemaFile.Text))
            {
                if (!suppressMessages)
                    MessageBox.Show(String.Format("File {0} does not exist.", mSource.SchemaPath), "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        private void XsdSourcePage_Load(object sender, EventArgs e)
        {
            mSchemaFile.Focus();
        }

        /// <summary>
        /// Widens the path box and moves the button by the change in width.
        /// </summary>
        private void XsdSourcePage_Resize(object sender, EventArgs e)
        {
            // Skips resizes that come before Layout has recorded the original sizes.
            if (mOriginalHeight != 0)
            {
                // Example: a 424-wide page grown to 524 gives 100, so the box goes from 334 to 434
                // wide and the button from 354 to 454. Shrinking the page gives a negative value.
                int scaleWidth = Width - mOriginalWidth;
                mSchemaFile.Width = mOriginalFileWidth + scaleWidth;
                mSelectButton.Left = mOriginalSelectLeft + scaleWidth;
            }
        }

        private void mSelectButton_Click(object sender, EventArgs e)
        {
            if (mOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                mSchemaFile.Text = mOpenFileDialog.FileName;
                // Raised here as well; when the text really changed, mSchemaFile_TextChanged has
                // already raised it once.
                OnTextChanged(new EventArgs());
            }
        }

        private void mSchemaFile_TextChanged(object sender, EventArgs e)
        {
            // Passes the box's edits on as the page's own TextChanged, so code listening to the
            // page sees them.
            OnTextChanged(new EventArgs());
        }

        private void mSchemaFile_Leave(object sender, EventArgs e)
        {
            // The binding then passes the trimmed path on to SchemaPath.
            mSchemaFile.Text = mSchemaFile.Text.Trim();
        }

        private void XsdSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            // Records the designer sizes on the first layout only, so later resizes measure
            // against the starting size.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalFileWidth = mSchemaFile.Width;
                mOriginalSelectLeft = mSelectButton.Left;
            }
        }

        #endregion
    }
}
