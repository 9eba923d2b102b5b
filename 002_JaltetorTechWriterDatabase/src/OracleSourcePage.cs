/*
 * Edits an OracleSource through WinForms data binding. The constructor builds the controls and
 * calls Bind, which ties the data source, user name, password and materialized-view controls to
 * the source's properties and sets the two authentication radio buttons from IntegratedSecurity.
 * From then on, the authentication handler writes the radio choice back and enables or disables
 * the credential boxes, and IsValid checks only that a data source was entered. The first Layout
 * event records the sizes that Resize uses to stretch the data source box.
 */
using System;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    public partial class OracleSourcePage : UserControl, IPropertyControl
    {
        private OracleSource mSource;
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalDataSourceWidth;
        private string mHeading;
        private string mSummary;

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

        /// <summary>
        /// Always false, so this page is never skipped.
        /// </summary>
        public bool Skip
        {
            get { return false; }
        }

        public OracleSourcePage(OracleSource source)
        {
            InitializeComponent();

            Heading = "Setup Oracle Connection";
            Summary = "Specify the Oracle data source and security settings.";

            Bind(source);
        }

        public void Bind(Project project, Source source)
        {
            Bind(source);
        }

        /// <summary>
        /// A Source that is not an OracleSource becomes null here, and the overload below rejects
        /// it with ArgumentNullException.
        /// </summary>
        public void Bind(Source source)
        {
            Bind(source as OracleSource);
        }

        public void Bind(OracleSource source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            mSource = source;

            BindField(mDataSource, "Text", mSource, "DataSource");
            BindField(mUserName, "Text", mSource, "UserName");
            BindField(mPassword, "Text", mSource, "Password");
            BindField(mIncludeMaterializedViews, "Checked", mSource, "IncludeMaterializedViews");

            // Example: with IntegratedSecurity false, the next line checks the database button,
            // whose handler enables both credential boxes and stores false back. With true,
            // neither button changes from its designer state, so both boxes stay disabled.
            mUseWindowsAuthentication.Checked = mSource.IntegratedSecurity;
            mUseDatabaseAuthentication.Checked = !mSource.IntegratedSecurity;
        }

        /// <summary>
        /// Clearing first lets Bind run again on the same control without adding a second binding
        /// for the same property. OnPropertyChanged pushes each edit into the source at once
        /// instead of waiting for validation.
        /// </summary>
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
                    MessageBox.Show("Data source must be selected.", "Missing Data Source", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only this radio button subscribes to CheckedChanged. Both buttons share a parent, so
        /// selecting either one unchecks the other and fires this handler.
        /// </summary>
        private void mUseDatabaseAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            mUserName.Enabled = mUseDatabaseAuthentication.Checked;
            mPassword.Enabled = mUseDatabaseAuthentication.Checked;

            if (mSource != null)
            {
                mSource.IntegratedSecurity = mUseWindowsAuthentication.Checked;
            }
        }

        private void OracleSourcePage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                return;
            }

            int heightDelta = this.Height - mOriginalHeight;
            int widthDelta = this.Width - mOriginalWidth;

            mDataSource.Width = mOriginalDataSourceWidth + widthDelta;
        }

        private void OracleSourcePage_Load(object sender, EventArgs e)
        {
            mDataSource.Focus();
        }

        private void mDataSource_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(new EventArgs());
        }

        private void OracleSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalDataSourceWidth = mDataSource.Width;
            }
        }
    }
}
