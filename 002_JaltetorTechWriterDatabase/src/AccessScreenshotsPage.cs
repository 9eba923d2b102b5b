using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// A property page for editing the screen capture options of an Access source.
	/// </summary>
	public class AccessScreenshotsPage : UserControl, IPropertyControl
	{

		private int mOriginalHeight;
		private int mOriginalWidth;

		// Fields
		// ------

		private AccessSource mSource;
		private string mHeading;
		private string mSummary;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.NumericUpDown mScreenHeight;
		private System.Windows.Forms.Label mScreenHeightLabel;
		private System.Windows.Forms.NumericUpDown mScreenWidth;
		private System.Windows.Forms.Label mScreenWidthLabel;
		private System.Windows.Forms.CheckBox mEnableScreenCapture;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mScreenHeight = new System.Windows.Forms.NumericUpDown();
			this.mScreenHeightLabel = new System.Windows.Forms.Label();
			this.mScreenWidth = new System.Windows.Forms.NumericUpDown();
			this.mScreenWidthLabel = new System.Windows.Forms.Label();
			this.mEnableScreenCapture = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.mScreenHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mScreenWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// mScreenHeight
			// 
			this.mScreenHeight.Enabled = false;
			this.mScreenHeight.Location = new System.Drawing.Point(112, 54);
			this.mScreenHeight.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.mScreenHeight.Minimum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.mScreenHeight.Name = "mScreenHeight";
			this.mScreenHeight.Size = new System.Drawing.Size(60, 20);
			this.mScreenHeight.TabIndex = 5;
			this.mScreenHeight.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
			// 
			// mScreenHeightLabel
			// 
			this.mScreenHeightLabel.AutoSize = true;
			this.mScreenHeightLabel.Location = new System.Drawing.Point(34, 56);
			this.mScreenHeightLabel.Name = "mScreenHeightLabel";
			this.mScreenHeightLabel.Size = new System.Drawing.Size(76, 13);
			this.mScreenHeightLabel.TabIndex = 4;
			this.mScreenHeightLabel.Text = "Screen height:";
			// 
			// mScreenWidth
			// 
			this.mScreenWidth.Enabled = false;
			this.mScreenWidth.Location = new System.Drawing.Point(112, 32);
			this.mScreenWidth.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.mScreenWidth.Minimum = new decimal(new int[] {
            160,
            0,
            0,
            0});
			this.mScreenWidth.Name = "mScreenWidth";
			this.mScreenWidth.Size = new System.Drawing.Size(60, 20);
			this.mScreenWidth.TabIndex = 3;
			this.mScreenWidth.Value = new decimal(new int[] {
            160,
            0,
            0,
            0});
			// 
			// mScreenWidthLabel
			// 
			this.mScreenWidthLabel.AutoSize = true;
			this.mScreenWidthLabel.Location = new System.Drawing.Point(34, 34);
			this.mScreenWidthLabel.Name = "mScreenWidthLabel";
			this.mScreenWidthLabel.Size = new System.Drawing.Size(72, 13);
			this.mScreenWidthLabel.TabIndex = 2;
			this.mScreenWidthLabel.Text = "Screen width:";
			// 
			// mEnableScreenCapture
			// 
			this.mEnableScreenCapture.AutoSize = true;
			this.mEnableScreenCapture.Location = new System.Drawing.Point(16, 14);
			this.mEnableScreenCapture.Name = "mEnableScreenCapture";
			this.mEnableScreenCapture.Size = new System.Drawing.Size(173, 17);
			this.mEnableScreenCapture.TabIndex = 1;
			this.mEnableScreenCapture.Text = "Enable screen capture of forms";
			this.mEnableScreenCapture.UseVisualStyleBackColor = true;
			this.mEnableScreenCapture.CheckedChanged += new System.EventHandler(this.mEnableScreenCapture_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(178, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 17;
			this.label1.Text = "pixels";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(178, 34);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "pixels";
			// 
			// AccessScreenshotPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mScreenHeight);
			this.Controls.Add(this.mScreenHeightLabel);
			this.Controls.Add(this.mEnableScreenCapture);
			this.Controls.Add(this.mScreenWidth);
			this.Controls.Add(this.mScreenWidthLabel);
			this.Name = "AccessScreenshotsPage";
			this.Size = new System.Drawing.Size(443, 256);
			this.Resize += new System.EventHandler(this.AccessScreenshotsPage_Resize);
			((System.ComponentModel.ISupportInitialize)(this.mScreenHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mScreenWidth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region IPropertyControl Members

		/// <summary>
		/// Gets or sets the heading to display for this property page.
		/// </summary>
		/// <value>The heading.</value>
		public string Heading
		{
			get { return mHeading; }
			set { mHeading = value; }
		}

		/// <summary>
		/// Gets or sets the summary.
		/// </summary>
		/// <value>The summary.</value>
		public string Summary
		{
			get { return mSummary; }
			set { mSummary = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this page of the wizard should be skipped.
		/// </summary>
		/// <value><c>true</c> if skip; otherwise, <c>false</c>.</value>
		public bool Skip
		{
			// The page is skipped whenever the source does not document extended objects.
			get { return !mSource.DocumentExtendedObjects; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the AccessScreenshotsPage class.
		/// </summary>
		public AccessScreenshotsPage(AccessSource source)
		{
			// Required designer method.
			InitializeComponent();

			Heading = "Screen Capture Options";
			Summary = "Select the options for capturing screenshots of your Access Forms.";
			// The designed size is recorded after InitializeComponent so it reflects the layout
			// just built.
			mOriginalHeight = Height;
			mOriginalWidth = Width;
			this.Bind(source);

		}

		
		#endregion

		private void AccessScreenshotsPage_Resize(object sender, EventArgs e)
		{
		}

		#region IPropertyControl Members

		/// <summary>
		/// Binds the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="source">The source.</param>
		public void Bind(Project project, Source source)
		{
			Bind(source);
		}

		/// <summary>
		/// Binds the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		public void Bind(Source source)
		{
			// A source that is not an AccessSource leaves mSource null, and binding then goes to a
			// null data source.
			mSource = source as AccessSource;

			this.BindField(mEnableScreenCapture, "Checked", mSource, "CaptureFormScreenshots");
			this.BindField(mScreenWidth, "Value", mSource, "ScreenshotWidth");
			this.BindField(mScreenHeight, "Value", mSource, "ScreenshotHeight");
		}

		/// <summary>
		/// Binds a control property to a data source member.
		/// </summary>
		/// <param name="control">The control to bind.</param>
		/// <param name="property">The property in the control to bind to.</param>
		/// <param name="source">The data object to bind to.</param>
		/// <param name="member">The data object's property or member to bind to.</param>
		private void BindField(Control control, string property, object source, string member)
		{
			// Existing bindings are cleared first because adding a second binding for the same
			// property throws.
			control.DataBindings.Clear();
			// OnPropertyChanged pushes each change to the source at once instead of waiting for
			// validation.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// Determines whether this instance is valid.
		/// </summary>
		/// <param name="suppressMessages">if set to <c>true</c> [suppress messages].</param>
		/// <returns>
		/// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
		/// </returns>
		public bool IsValid(bool suppressMessages)
		{
			return true;
		}

		#endregion

		private void mEnableScreenCapture_CheckedChanged(object sender, EventArgs e)
		{
			// The size fields are editable only while capture is checked.
			mScreenHeight.Enabled = mEnableScreenCapture.Checked;
			mScreenWidth.Enabled = mEnableScreenCapture.Checked;
		}
	}

}
