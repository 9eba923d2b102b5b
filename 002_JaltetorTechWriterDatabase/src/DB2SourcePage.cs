/*
 * Edits the connection fields of a DB2 source through two-way data binding, fills in a default
 * host and port when they are null, and checks that the host and database names are not blank. The
 * Layout handler records the designed size and some control positions and widths once, using a
 * zero mOriginalHeight as the guard. The Resize handler then widens the host and database boxes by
 * the change in width. It also moves the port label and box to sit 10 pixels right of the host
 * box.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public partial class DB2SourcePage : UserControl, IPropertyControl
	{
		private DB2Source mSource;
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

		public DB2SourcePage(DB2Source source)
		{
			InitializeComponent();

			Heading = "Setup DB2 Connection";
			Summary = "Specify the DB2 server, port and database";
			
			Bind(source);
		}

		public void Bind(Project project, Source source)
		{
			Bind(source);
		}

		public void Bind(Source source)
		{
			// A source that is not a DB2Source becomes null here, so the next overload throws
			// ArgumentNullException.
			Bind(source as DB2Source);
		}

		public void Bind(DB2Source source)
		{
			if (source == null) { throw new ArgumentNullException("source"); }
			mSource = source;

			BindField(mHostName, "Text", mSource, "HostName");
			BindField(mPort, "Text", mSource, "Port");
			BindField(mDatabaseName, "Text", mSource, "DatabaseName");
			BindField(mUserName, "Text", mSource, "UserName");
			BindField(mPassword, "Text", mSource, "Password");
			BindField(mSchema, "Text", mSource, "Schema");

			// The defaults replace only null values; an empty string is kept.
			if (mSource.HostName == null) { mSource.HostName = "localhost"; }
			if (mSource.Port == null) { mSource.Port = "50000"; }
		}

		void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			// OnPropertyChanged writes each edit back to the source at once rather than waiting
			// for validation.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		public bool IsValid(bool suppressMessages)
		{
			// The checks run in order and return at the first failure, so at most one message box
			// appears.
			if (mHostName.Text.Trim().Length == 0)
			{
				if (!suppressMessages) { MessageBox.Show("Server name must be specified.", "Missing Server Name", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
				return false;
			}

			if (mDatabaseName.Text.Trim().Length == 0)
			{
				if (!suppressMessages) { MessageBox.Show("Database name must be specified.", "Missing Database Name", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
				return false;
			}

			return true;
		}

    private void DB2SourcePage_Load(object sender, EventArgs e)
    {
      mHostName.Focus();
    }

    private void DB2SourcePage_Resize(object sender, EventArgs e)
    {
      // A zero here means Layout has not yet captured the designed sizes, so resizing is skipped
      // rather than computed from zeros.
      if (mOriginalHeight != 0)
      {
        int h = Height;
        int width = Width;

        int deltaWidth = width - mOriginalWidth;
        
        // For example, with a designed width of 384 and a host width of 290, a page grown to 484
        // gives a delta of 100, a host width of 390, and a port X of 15 + 390 + 10 = 415.
        mHostName.Width = mOriginalHostNameWidth + deltaWidth;

        mPortLabel.Location = new Point(mHostName.Location.X + mHostName.Width + 10, mOriginalPortLabelY);
        mPort.Location = new Point(mHostName.Location.X + mHostName.Width + 10, mOriginalPortY);          

        // mOriginalSchemaNameWidth was captured from mDatabaseName, so this box widens by the same
        // delta.
        mDatabaseName.Width = mOriginalSchemaNameWidth + deltaWidth;
      }
    }

    private void DB2SourcePage_Layout(object sender, LayoutEventArgs e)
    {
      if (mOriginalHeight == 0)
      {
        mOriginalHeight = Height;
        mOriginalWidth = Width;
        mOriginalHostNameWidth = mHostName.Width;
        mOriginalPortY = mPort.Location.Y;
        mOriginalPortLabelY = mPortLabel.Location.Y;
        mOriginalSchemaNameWidth = mDatabaseName.Width;
      }
    }

	}
}
