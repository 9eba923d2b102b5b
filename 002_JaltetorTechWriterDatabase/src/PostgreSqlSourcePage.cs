/*
 * A settings page for a PostgreSqlSource's connection fields, using two-way data binding, that
 * checks the host and database name are filled in. Bind ties each text box to a source property so
 * the source updates on every keystroke, then fills host, port and schema defaults. The first
 * Layout records the designed sizes. Resize then widens the host, database and schema boxes by the
 * change in width and moves the port field to stay right of the host box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
  public partial class PostgreSqlSourcePage : UserControl, IPropertyControl
  {
    PostgreSqlSource mSource;
    /// <summary>
    /// Zero means the designed size is not yet recorded; Layout sets it and Resize does nothing
    /// until then.
    /// </summary>
    int mOriginalHeight;
    int mOriginalWidth;
    int mOriginalHostNameWidth;
    int mOriginalPortY;
    int mOriginalPortLabelY;
    int mOriginalDatabaseNameWidth;
    int mOriginalSchemaNameWidth;    
    string mHeading;
    string mSummary;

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

    public PostgreSqlSourcePage(PostgreSqlSource source)
    {
      InitializeComponent();
      Heading = "Setup PostgreSQL Connection";
      Summary = "Specify the PostgreSQL server, port and database";
      Bind(source);      
    }

    public void Bind(Project project, Source source)
    {
      Bind(source);
    }

    public void Bind(Source source)
    {
      // A source of another type becomes null here and makes the next overload throw.
      Bind(source as PostgreSqlSource);
    }

    public void Bind(PostgreSqlSource source)
    {
      if (source == null) throw new ArgumentNullException("source");
      mSource = source;
      BindField(mHostName, "Text", mSource, "HostName");
      BindField(mPort, "Text", mSource, "Port");
      BindField(mDatabaseName, "Text", mSource, "DatabaseName");
      BindField(mUserName, "Text", mSource, "UserName");
      BindField(mPassword, "Text", mSource, "Password");
      BindField(mSchemaName, "Text", mSource, "SchemaName");
      // Host and port are defaulted only when null, so an empty string is kept; the schema default
      // also replaces an empty value.
      if (mSource.HostName == null) mSource.HostName = "localhost";
      if (mSource.Port == null) mSource.Port = "5432";
      if (string.IsNullOrEmpty(mSource.SchemaName)) mSource.SchemaName = "public";
    }

    void BindField(Control control, string property, object source, string member)
    {
      // Clearing first lets Bind run again on the same page without a second binding for the same
      // property, which WinForms rejects with an exception.
      control.DataBindings.Clear();
      control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    public bool IsValid(bool suppressMessages)
    {
      // Checks stop at the first failure, so at most one message box appears; whitespace-only text
      // counts as empty, and port, user name and schema are not checked.
      if (mHostName.Text.Trim().Length == 0)
      {
        if (!suppressMessages)
        {
          MessageBox.Show("Server name must be specified.", "Missing Server Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        return false;
      }
      if (mDatabaseName.Text.Trim().Length == 0)
      {
        if (!suppressMessages)
        {
          MessageBox.Show("Database name must be specified.", "Missing Database Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        return false;
      }
      return true;
    }

    private void PostgreSqlSourcePage_Load(object sender, EventArgs e)
    {
      mHostName.Focus();
    }

    private void PostgreSqlSourcePage_Resize(object sender, EventArgs e)
    {
      if (mOriginalHeight != 0)
      {
        // For example, a page grown from 384 to 484 gives 100: the host box goes from 290 to 390
        // and the port moves to X = 15 + 390 + 10 = 415. Shrinking gives a negative amount.
        int increaseAmount = this.Width - mOriginalWidth;
        mHostName.Width = mOriginalHostNameWidth + increaseAmount;
        mPortLabel.Location = new Point(mHostName.Location.X + mHostName.Width + 10, mOriginalPortLabelY);
        mPort.Location = new Point(mHostName.Location.X + mHostName.Width + 10, mOriginalPortY);
        mDatabaseName.Width = mOriginalDatabaseNameWidth + increaseAmount;
        mSchemaName.Width = mOriginalSchemaNameWidth + increaseAmount;
      }
    }

    private void PostgreSqlSourcePage_Layout(object sender, LayoutEventArgs e)
    {
      // Only the first layout pass records the designed sizes, so later passes never overwrite
      // them with resized values.
      if (mOriginalHeight == 0)
      {
        mOriginalHeight = this.Height;
        mOriginalWidth = this.Width;
        mOriginalHostNameWidth = mHostName.Width;
        mOriginalPortY = mPort.Location.Y;
        mOriginalPortLabelY = mPortLabel.Location.Y;
        mOriginalDatabaseNameWidth = mDatabaseName.Width;
        mOriginalSchemaNameWidth = mSchemaName.Width;        
      }
    }
  }
}
