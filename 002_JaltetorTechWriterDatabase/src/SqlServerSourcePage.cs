/*
 * Wizard page that edits a SqlServerSource. The constructor builds the controls and binds them to
 * the given source. The server, database, schema, user name and password boxes write straight back
 * to that source through data binding. The two radio buttons are mapped to IntegratedSecurity by
 * hand in Bind and in the CheckedChanged handler. IsValid requires non-blank server and database
 * names, and Layout and Resize together stretch the three name boxes as the page widens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;


namespace Jaltetor.TechWriter.Database
{
	public class SqlServerSourcePage : UserControl, IPropertyControl
	{
		#region Members

		private IContainer components;

		private SqlServerSource mSource;

		#endregion

		#region Constructors

		public SqlServerSourcePage( SqlServerSource source )
		{
			InitializeComponent( );

			Heading = "Setup SQL Server Connection";
			Summary = "Specify the SQL server, database and security settings.";
			
			Bind( source );
		}

		#endregion

		#region IPropertyControl Members

		public string Heading
		{
			get;
			set;
		}

		public string Summary
		{
			get;
			set;
		}

		public bool Skip
		{
			get { return false; }
		}

		public void Bind( Project project, Source source )
		{
			Bind( source );
		}

		public void Bind( Source source )
		{
			// The as-cast turns any other Source type into null, so the overload below throws
			// ArgumentNullException for it as well.
			Bind( source as SqlServerSource );
		}

		public void Bind( SqlServerSource source )
		{
			if ( source == null )
				throw new ArgumentNullException( "source" );

			mSource = source;

			// Bind the fields to the source.

			BindField( mServerName, "Text", mSource, "ServerName" );
			BindField( mDatabaseName, "Text", mSource, "DatabaseName" );
			BindField( mSchema, "Text", mSource, "Schema" );

			BindField( mUserName, "Text", mSource, "UserName" );
			BindField( mPassword, "Text", mSource, "Password" );

			// Setting the database radio to true raises CheckedChanged, which enables the
			// credential boxes and writes IntegratedSecurity back unchanged; with
			// IntegratedSecurity true nothing changes from the designer state.
			mUseWindowsAuthentication.Checked = mSource.IntegratedSecurity;
			mUseDatabaseAuthentication.Checked = !mSource.IntegratedSecurity;
		}

		private void BindField( Control control, string property, object source, string member )
		{
			control.DataBindings.Clear( );
			control.DataBindings.Add( property, source, member, false, DataSourceUpdateMode.OnPropertyChanged );
		}
		
		/// <summary>
		/// Checks run in order and stop at the first failure, so with both names blank only the
		/// server warning appears; whitespace-only text counts as blank.
		/// </summary>
		public bool IsValid( bool suppressMessages )
		{
			if ( mServerName.Text.Trim( ).Length == 0 )
			{
				if ( suppressMessages == false )
					MessageBox.Show( "Server name must be specified.", "Missing Server Name", MessageBoxButtons.OK, MessageBoxIcon.Warning );

				return false;
			}

			if ( mDatabaseName.Text.Trim( ).Length == 0 )
			{
				if ( suppressMessages == false )
					MessageBox.Show( "Database name must be specified.", "Missing Database Name", MessageBoxButtons.OK, MessageBoxIcon.Warning );

				return false;
			}

			return true;
		}

		#endregion

		#region Overridden Methods

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
				components.Dispose( );
			
			base.Dispose( disposing );
		}

		#endregion

		#region Methods

		private void InitializeComponent( )
		{
			this.mServerLabel = new System.Windows.Forms.Label();
			this.mUserNameLabel = new System.Windows.Forms.Label();
			this.mPasswordLabel = new System.Windows.Forms.Label();
			this.mUserName = new System.Windows.Forms.TextBox();
			this.mPassword = new System.Windows.Forms.TextBox();
			this.ctlOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mDatabaseLabel = new System.Windows.Forms.Label();
			this.mServerList = new System.Windows.Forms.ComboBox();
			this.mUseWindowsAuthentication = new System.Windows.Forms.RadioButton();
			this.mUseDatabaseAuthentication = new System.Windows.Forms.RadioButton();
			this.mDatabaseName = new System.Windows.Forms.TextBox();
			this.mServerName = new System.Windows.Forms.TextBox();
			this.mSchema = new System.Windows.Forms.TextBox();
			this.mSchemaLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mServerLabel
			// 
			this.mServerLabel.AutoSize = true;
			this.mServerLabel.Location = new System.Drawing.Point(12, 13);
			this.mServerLabel.Name = "mServerLabel";
			this.mServerLabel.Size = new System.Drawing.Size(41, 13);
			this.mServerLabel.TabIndex = 1;
			this.mServerLabel.Text = "Server:";
			// 
			// mUserNameLabel
			// 
			this.mUserNameLabel.AutoSize = true;
			this.mUserNameLabel.Location = new System.Drawing.Point(31, 216);
			this.mUserNameLabel.Name = "mUserNameLabel";
			this.mUserNameLabel.Size = new System.Drawing.Size(63, 13);
			this.mUserNameLabel.TabIndex = 1;
			this.mUserNameLabel.Text = "User Name:";
			// 
			// mPasswordLabel
			// 
			this.mPasswordLabel.AutoSize = true;
			this.mPasswordLabel.Location = new System.Drawing.Point(31, 248);
			this.mPasswordLabel.Name = "mPasswordLabel";
			this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
			this.mPasswordLabel.TabIndex = 2;
			this.mPasswordLabel.Text = "Password:";
			// 
			// mUserName
			// 
			this.mUserName.Enabled = false;
			this.mUserName.Location = new System.Drawing.Point(100, 213);
			this.mUserName.Name = "mUserName";
			this.mUserName.Size = new System.Drawing.Size(195, 20);
			this.mUserName.TabIndex = 5;
			// 
			// mPassword
			// 
			this.mPassword.Enabled = false;
			this.mPassword.Location = new System.Drawing.Point(100, 245);
			this.mPassword.Name = "mPassword";
			this.mPassword.PasswordChar = '*';
			this.mPassword.Size = new System.Drawing.Size(195, 20);
			this.mPassword.TabIndex = 6;
			// 
			// mDatabaseLabel
			// 
			this.mDatabaseLabel.AutoSize = true;
			this.mDatabaseLabel.Location = new System.Drawing.Point(12, 62);
			this.mDatabaseLabel.Name = "mDatabaseLabel";
			this.mDatabaseLabel.Size = new System.Drawing.Size(56, 13);
			this.mDatabaseLabel.TabIndex = 9;
			this.mDatabaseLabel.Text = "Database:";
			// 
			// mServerList
			// 
			this.mServerList.FormattingEnabled = true;
			this.mServerList.Location = new System.Drawing.Point(15, 29);
			this.mServerList.Name = "mServerList";
			this.mServerList.Size = new System.Drawing.Size(364, 21);
			this.mServerList.TabIndex = 11;
			this.mServerList.Visible = false;
			// 
			// mUseWindowsAuthentication
			// 
			this.mUseWindowsAuthentication.AutoSize = true;
			this.mUseWindowsAuthentication.Checked = true;
			this.mUseWindowsAuthentication.Location = new System.Drawing.Point(15, 166);
			this.mUseWindowsAuthentication.Name = "mUseWindowsAuthentication";
			this.mUseWindowsAuthentication.Size = new System.Drawing.Size(211, 17);
			this.mUseWindowsAuthentication.TabIndex = 3;
			this.mUseWindowsAuthentication.TabStop = true;
			this.mUseWindowsAuthentication.Text = "Connect using Windows Authentication";
			this.mUseWindowsAuthentication.UseVisualStyleBackColor = true;
			// 
			// mUseDatabaseAuthentication
			// 
			this.mUseDatabaseAuthentication.AutoSize = true;
			this.mUseDatabaseAuthentication.Location = new System.Drawing.Point(15, 189);
			this.mUseDatabaseAuthentication.Name = "mUseDatabaseAuthentication";
			this.mUseDatabaseAuthentication.Size = new System.Drawing.Size(222, 17);
			this.mUseDatabaseAuthentication.TabIndex = 4;
			this.mUseDatabaseAuthentication.Text = "Connect using SQL Server Authentication";
			this.mUseDatabaseAuthentication.UseVisualStyleBackColor = true;
			this.mUseDatabaseAuthentication.CheckedChanged += new System.EventHandler(this.mUseDatabaseAuthentication_CheckedChanged);
			// 
			// mDatabaseName
			// 
			this.mDatabaseName.Location = new System.Drawing.Point(15, 78);
			this.mDatabaseName.Name = "mDatabaseName";
			this.mDatabaseName.Size = new System.Drawing.Size(364, 20);
			this.mDatabaseName.TabIndex = 1;
			this.mDatabaseName.TextChanged += new System.EventHandler(this.mDatabaseName_TextChanged);
			// 
			// mServerName
			// 
			this.mServerName.Location = new System.Drawing.Point(15, 30);
			this.mServerName.Name = "mServerName";
			this.mServerName.Size = new System.Drawing.Size(364, 20);
			this.mServerName.TabIndex = 0;
			this.mServerName.TextChanged += new System.EventHandler(this.mServerName_TextChanged);
			// 
			// mSchema
			// 
			this.mSchema.Location = new System.Drawing.Point(15, 126);
			this.mSchema.Name = "mSchema";
			this.mSchema.Size = new System.Drawing.Size(364, 20);
			this.mSchema.TabIndex = 2;
			// 
			// mSchemaLabel
			// 
			this.mSchemaLabel.AutoSize = true;
			this.mSchemaLabel.Location = new System.Drawing.Point(12, 110);
			this.mSchemaLabel.Name = "mSchemaLabel";
			this.mSchemaLabel.Size = new System.Drawing.Size(49, 13);
			this.mSchemaLabel.TabIndex = 17;
			this.mSchemaLabel.Text = "Schema:";
			// 
			// SqlServerSourcePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mSchema);
			this.Controls.Add(this.mSchemaLabel);
			this.Controls.Add(this.mServerName);
			this.Controls.Add(this.mUseWindowsAuthentication);
			this.Controls.Add(this.mUseDatabaseAuthentication);
			this.Controls.Add(this.mDatabaseName);
			this.Controls.Add(this.mPassword);
			this.Controls.Add(this.mUserName);
			this.Controls.Add(this.mServerLabel);
			this.Controls.Add(this.mUserNameLabel);
			this.Controls.Add(this.mDatabaseLabel);
			this.Controls.Add(this.mPasswordLabel);
			this.Controls.Add(this.mServerList);
			this.Name = "SqlServerSourcePage";
			this.Size = new System.Drawing.Size(392, 288);
			this.Load += new System.EventHandler(this.SqlServerSourcePage_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SqlServerSourcePage_Layout);
			this.Resize += new System.EventHandler(this.SqlServerSourcePage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private int mOriginalHeight = 0;
		private int mOriginalWidth = 0;
		private int mOriginalNameWidth = 0;

		private void mUseDatabaseAuthentication_CheckedChanged( object sender, EventArgs e )
		{
			mUserName.Enabled = mUseDatabaseAuthentication.Checked;
			mPassword.Enabled = mUseDatabaseAuthentication.Checked;

			// Skips the write-back while no source is bound.
			if ( mSource != null )
				mSource.IntegratedSecurity = mUseWindowsAuthentication.Checked;
		}

		private void SqlServerSourcePage_Resize( object sender, EventArgs e )
		{
			// Zero means Layout has not yet recorded the starting size, so earlier resizes are
			// ignored.
			if ( mOriginalHeight != 0 )
			{
				int deltaHeight = this.Height - mOriginalHeight;
				int deltaWidth = this.Width - mOriginalWidth;

				// Example: designer width 392 with name boxes 364 wide; widening the page to 492
				// gives a delta of 100, so each box becomes 464.
				mServerName.Width = mOriginalNameWidth + deltaWidth;
				mDatabaseName.Width = mOriginalNameWidth + deltaWidth;
				mSchema.Width = mOriginalNameWidth + deltaWidth;
			}
		}

		private TextBox mServerName;
		private TextBox mDatabaseName;
		private Label mDatabaseLabel;
		private TextBox mUserName;
		private TextBox mPassword;
		private Label mPasswordLabel;
		private Label mUserNameLabel;
		private Label mServerLabel;
		private ComboBox mServerList;
		private OpenFileDialog ctlOpenFileDialog;
		private RadioButton mUseWindowsAuthentication;
		private RadioButton mUseDatabaseAuthentication;
		private TextBox mSchema;
		private Label mSchemaLabel;

		private void SqlServerSourcePage_Load( object sender, EventArgs e )
		{
			mServerName.Focus( );
		}
		
		/// <summary>
		/// Re-raises edits to the two required fields as the page's own TextChanged, so listeners
		/// can re-run IsValid.
		/// </summary>
		private void mServerName_TextChanged( object sender, EventArgs e )
		{
			OnTextChanged( new EventArgs( ) );
		}

		private void mDatabaseName_TextChanged( object sender, EventArgs e )
		{
			OnTextChanged( new EventArgs( ) );
		}

		private void SqlServerSourcePage_Layout( object sender, LayoutEventArgs e )
		{
			// The first Layout, raised by PerformLayout at the end of InitializeComponent, records
			// the designer sizes (392 wide, name box 364) used as the base for Resize.
			if ( mOriginalHeight == 0 )
			{
				mOriginalHeight = this.Height;
				mOriginalWidth = this.Width;
				mOriginalNameWidth = mServerName.Width;
			}
		}

		#endregion
	}
}
