/*
 * Edits a MySqlSource on a wizard-style page. Bind ties each text box two-way to a source property
 * and fills in a default host and port. IsValid checks host and schema before the page is
 * accepted. The Layout and Resize handlers share the mOriginal fields, so the starting geometry
 * must be recorded by Layout before Resize will stretch anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    public partial class MySqlSourcePage : UserControl, IPropertyControl
    {
        private MySqlSource mSource;
        /// <summary>
        /// A zero height means the starting geometry is not captured yet: the Layout handler
        /// records it once, and the Resize handler does nothing until then.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalHostNameWidth;
        private int mOriginalPortY;
        private int mOriginalPortLabelY;
        private int mOriginalSchemaNameWidth;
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

        public bool Skip
        {
            get { return false; }
        }

        public MySqlSourcePage(MySqlSource source)
        {
            InitializeComponent();
            Heading = "Setup MySQL Connection";
            Summary = "Specify the MySQL server, port and database";
            Bind(source);
        }

        public void Bind(Project project, Source source)
        {
            Bind(source);
        }

        public void Bind(Source source)
        {
            // The as cast turns a source of any other type into null, so the next overload throws
            // ArgumentNullException for it.
            Bind(source as MySqlSource);
        }

        public void Bind(MySqlSource source)
        {
            if (source == null) throw new ArgumentNullException("source");
            mSource = source;
            this.BindField(mHostName, "Text", mSource, "HostName");
            this.BindField(mPort, "Text", mSource, "Port");
            this.BindField(mSchemaName, "Text", mSource, "SchemaName");
            this.BindField(mUserName, "Text", mSource, "UserName");
            this.BindField(mPassword, "Text", mSource, "Password");

            // Defaults replace only null, so an empty string already on the source is kept.
            if (mSource.HostName == null)
                mSource.HostName = "localhost";

            if (mSource.Port == null)
                mSource.Port = "3306";
        }

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run again with another source without adding a second
            // binding for the same property, which WinForms rejects. OnPropertyChanged writes each
            // edit to the source at once.
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public bool IsValid(bool suppressMessages)
        {
            // Only host and schema are required, checked in that order, and the first failure
            // returns. Whitespace-only text counts as empty.
            if (mHostName.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                    MessageBox.Show("Server name must be specified.", "Missing Server Name",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (mSchemaName.Text.Trim().Length == 0)
            {
                if (!suppressMessages)
                    MessageBox.Show("Database name must be specified.", "Missing Database Name",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void MySqlSourcePage_Load(object sender, EventArgs e)
        {
            mHostName.Focus();
        }

        private void MySqlSourcePage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                int height = this.Height;
                int widthGrowth = this.Width - mOriginalWidth;

                // From a captured width of 384 to 484, growth is 100: the host box becomes 390
                // wide and both port controls move to X 15 + 390 + 10 = 415.
                mHostName.Width = mOriginalHostNameWidth + widthGrowth;
                mPortLabel.Location = new Point(mHostName.Location.X + mHostName.Width + 10, mOriginalPortLabelY);
                mPort.Location = new Point(mHostName.Location.X + mHostName.Width + 10, mOriginalPortY);
                mSchemaName.Width = mOriginalSchemaNameWidth + widthGrowth;
            }
        }

        private void MySqlSourcePage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
                mOriginalHostNameWidth = mHostName.Width;
                mOriginalPortY = mPort.Location.Y;
                mOriginalPortLabelY = mPortLabel.Location.Y;
                mOriginalSchemaNameWidth = mSchemaName.Width;
            }
        }
    }
}
