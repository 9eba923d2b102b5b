using System;
using System.IO;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Property page for setting up a WSDL source.
    /// </summary>
    public partial class WsdlSourcePage : UserControl, IPropertyControl
    {
        private WsdlSource mSource = null;
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;
        private int mOriginalFileWidth = 0;
        private int mOriginalSelectLeft = 0;
        private string mHeading;
        private string mSummary;

        /// <summary>
        /// Bind throws ArgumentNullException when source is null, so a page cannot be built without
        /// a source.
        /// </summary>
        public WsdlSourcePage(WsdlSource source)
            : base()
        {
            InitializeComponent();

            Heading = "Setup WSDL source";
            Summary = "Select the WSDL file or URL containing the Web Service definition.";

            Bind(source);
        }

        /// <summary>
        /// Gets or sets the heading for this page.
        /// </summary>
        public string Heading
        {
            get { return mHeading; }
            set { mHeading = value; }
        }

        /// <summary>
        /// Gets or sets the summary for this page.
        /// </summary>
        public string Summary
        {
            get { return mSummary; }
            set { mSummary = value; }
        }

        /// <summary>
        /// No pages are skipped.
        /// </summary>
        public bool Skip { get { return false; } }

        #region Setting Binding Methods

        /// <summary>
        /// Binds the web service source information to the controls on this page.
        /// </summary>
        /// <param name="project"></param>
        /// <param name="source"></param>
        public void Bind(Project project, Source source)
        {
            // A source that is not a WsdlSource becomes null through the as-cast, and the other
            // Bind then throws ArgumentNullException.
            Bind(source as WsdlSource);

            // When the project already has a common type source and this one is not it, the option
            // is locked so a second common source cannot be chosen.
            if (project.HasCommonTypeSource && !source.IncludeCommonTypesOnly)
            {
                mCommonTypes.Enabled = false;
            }
        }

        /// <summary>
        /// Binds the web service source information to the controls on this page.
        /// </summary>
        /// <param name="source">A common typed source containing settings data.</param>
        public void Bind(WsdlSource source)
        {
            if (source == null) throw new ArgumentNullException("source");

            // The source is kept so the error message below can show its ServicePath.
            mSource = source;
            // With OnPropertyChanged, ServicePath follows every keystroke, so it matches the text
            // box when IsValid runs.
            BindField(mWsdlFile, "Text", mSource, "ServicePath");
            BindField(mCommonTypes, "Checked", mSource, "IncludeCommonTypesOnly");
        }

        /// <summary>
        /// Initializes data binding for a control.
        /// </summary>
        /// <param name="control">The control to be bound.  The 'clear' and 'add' command
        /// will be sent to the bindings for this control.</param>
        /// <param name="property">The property of the control to bind.</param>
        /// <param name="source">The source object to bind to.</param>
        /// <param name="member">The name of the data item on the data source to bind to.</param>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion
        #region Validation and Event Handling Methods

        /// <summary>
        /// Returns false for an empty path or a missing local file. Text starting with "http:" or
        /// "https:" is accepted without checking, and that prefix test is case-sensitive.
        /// </summary>
        public bool IsValid(bool suppressMessages)
        {
            // Ensure that all of the files selected are valid.
            //
            if (mWsdlFile.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                    MessageBox.Show("WSDL file must be selected.", "Missing WSDL File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else if (mWsdlFile.Text.StartsWith("http:") || mWsdlFile.Text.StartsWith("https:"))
            {
                if (!suppressMessages)
                {
                }
            }
            else if (!System.IO.File.Exists(mWsdlFile.Text))
            {
                if (!suppressMessages)
                    MessageBox.Show(String.Format("WSDL file {0} does not exist.", mSource.ServicePath), "Invalid WSDL File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Invoked when the control is created to focus on the WSDL file textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WsdlSourcePage_Load(object sender, EventArgs e)
        {
            // Focus goes to the path box when the page loads.
            mWsdlFile.Focus();
        }

        /// <summary>
        /// Invoked when the control is resized to scale the control as needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WsdlSourcePage_Resize(object sender, EventArgs e)
        {
            // Resizes before the baseline is captured are skipped.
            if (mOriginalHeight != 0)
            {
                // Only the width delta is applied. For example, with a designer width of 424, a
                // file box of 334 and a button left of 354, a width of 524 gives a box of 434 and
                // a button at 454.
                int scaleWidth = Width - mOriginalWidth;
                mWsdlFile.Width = mOriginalFileWidth + scaleWidth;
                mXsdSelectButton.Left = mOriginalSelectLeft + scaleWidth;
            }
        }

        /// <summary>
        /// Invoked when the select button is clicked so the user can select a WSDL file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mXsdSelectButton_Click(object sender, EventArgs e)
        {
            DialogResult result;

            result = mOpenFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                mWsdlFile.Text = mOpenFileDialog.FileName;
                // Raises this page's own TextChanged so the host sees that a path was chosen.
                OnTextChanged(new EventArgs());
            }
        }

        private void mXsdFile_TextChanged(object sender, EventArgs e)
        {
            // Forwards text-box edits as the page's TextChanged.
            OnTextChanged(new EventArgs());
        }

        private void WsdlSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            // Captures the sizes on the first layout only.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalFileWidth = mWsdlFile.Width;
                mOriginalSelectLeft = mXsdSelectButton.Left;
            }
        }

        #endregion

        private void mWsdlFile_Leave(object sender, EventArgs e)
        {
            // Trimming on Leave writes back through the binding, so ServicePath also loses the
            // surrounding whitespace.
            mWsdlFile.Text = mWsdlFile.Text.Trim();
        }
    }
}
