/*
 * Defines the data kept for a website's scripts and references, plus an options page for screen
 * capture. WebsiteScript is a named, sortable, cloneable description whose title falls back to a
 * generated one. WebsiteReference is a plain named record that sorts by Name.
 * ScreenshotOptionsPage is a user control whose check box and numeric fields are data bound both
 * ways to a WebsiteSource. Ticking the check box enables the width, height and delay fields, which
 * start disabled.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website {
	public class WebsiteScript : IDescribable, IComparable {

		private string mName;
		private string mTitle;
		private DocBookFragment mDescription;
		private DocBookFragment mRemarks;
		private string mLastModified;
		private bool mExclude;
		private long mFileLength;
		private string mScriptLanguage;
		private bool mNotAvailable;
		private string mUrl;

		private DocBookFragmentMap mUserDefinedComments;

        public string Url {
			get {
				return mUrl;
			}
			set {
				mUrl = value;
			}
		}

		public bool NotAvailable {
			get {
				return mNotAvailable;
			}
			set {
				mNotAvailable = value;
			}
		}

		public string ScriptLanguage {
			get {
				return mScriptLanguage;
			}
			set {
				mScriptLanguage = value;
			}
		}

		public long FileLength {
			get {
				return mFileLength;
			}
			set {
				mFileLength = value;
			}
		}

		public string LastModified {
			get {
				return mLastModified;
			}
			set {
				mLastModified = value;
			}
		}

		public string Name {
			get {
				return mName;
			}
			set {
				mName = value;
			}
		}

		public string GlobalName {
			get {
				return Name;
			}
		}

		[XmlIgnore]
		public string SortName {
			get {
				return mName;
			}
		}

		public DocBookFragment Description {
			get {
				return mDescription;
			}
			set {
				mDescription = value;
			}
		}

		public DocBookFragment Remarks {
			get {
				return mRemarks;
			}
			set {
				mRemarks = value;
			}
		}

		[XmlIgnore]
		public string Title {
			get {
				if (mTitle == null) {
					// Without an explicit title, one is generated from the fixed category text and
					// the current Name.
					return Content.FormatItemTitle("Scripts", Name);
				} else {
					return mTitle;
				}
			}
			set {
				mTitle = value;
			}
		}

		[XmlIgnore]
		public bool Exclude {
			get {
				return mExclude;
			}
			set {
				mExclude = value;
			}
		}

		//
		// User-defined comments
		//

		public DocBookFragmentMap UserDefinedComments {
			get {
				return mUserDefinedComments;
			}
			set {
				mUserDefinedComments = value;
			}
		}

		//
		// Constructors
		//		

		public WebsiteScript() {
			// Description and Remarks start as DocBookFragment.Empty rather than null, so a newly
			// created script has values for both.
			mDescription = DocBookFragment.Empty;
			mRemarks = DocBookFragment.Empty;
		}

		//
		// Static 
		//

		public static Dictionary<string, WebsiteScript> ListToDictionary(List<WebsiteScript> scripts) {
			if (scripts == null) {
				throw new ArgumentNullException("scripts");
			}

			Dictionary<string, WebsiteScript> scriptsDict = new Dictionary<string, WebsiteScript>();

			foreach (WebsiteScript script in scripts) {
				// A null Name makes ContainsKey throw ArgumentNullException; a repeated Name
				// throws InvalidOperationException naming the duplicate.
				if (!scriptsDict.ContainsKey(script.Name)) {
					scriptsDict.Add(script.Name, script);
				} else {
					throw new InvalidOperationException(string.Format(
						 "Attempted to add more than one script with the same name, '{0}', to the collection.", script.Name));
				}
			}

			return scriptsDict;
		}

		//
		// Public
		//

		public int CompareTo(object obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			WebsiteScript websiteScript = obj as WebsiteScript;
			if (websiteScript == null) {
				throw new ArgumentException("Must be of type WebsiteScript.", "obj");
			}
			if ((this.Name == null) || (websiteScript.Name == null)) {
				throw new InvalidOperationException("Cannot compare unnamed objects.");
			}
			// Uses the culture-sensitive string order of SortName, which is the same as Name; both
			// names were checked for null above.
			return SortName.CompareTo(websiteScript.SortName);
		}

		public IDescribable Clone() {
			// MemberwiseClone makes a shallow copy, so the clone shares Description, Remarks and
			// UserDefinedComments with the original.
			return (MemberwiseClone() as IDescribable);
		}
	}

	/// <summary>
	/// Unlike WebsiteScript, this type is not IDescribable and has no Clone; it only carries link
	/// data and orders by Name.
	/// </summary>
	public class WebsiteReference : IComparable {

		private string mName;
		private string mTooltip;
		private string mReferenceType;
		private bool mExternal;
		private bool mNotAvailable;
		private string mContentType;
		private int mDepth;
		private string mUrl;

		public string Url {
			get {
				return mUrl;
			}
			set {
				mUrl = value;
			}
		}

		public bool NotAvailable {
			get {
				return mNotAvailable;
			}
			set {
				mNotAvailable = value;
			}
		}

		public string ContentType {
			get {
				return mContentType;
			}
			set {
				mContentType = value;
			}
		}

		public string Name {
			get {
				return mName;
			}
			set {
				mName = value;
			}
		}

		public string Tooltip {
			get {
				return mTooltip;
			}
			set {
				mTooltip = value;
			}
		}

		public string ReferenceType {
			get {
				return mReferenceType;
			}
			set {
				mReferenceType = value;
			}
		}

		public bool External {
			get {
				return mExternal;
			}
			set {
				mExternal = value;
			}
		}

		public int Depth {
			get {
				return mDepth;
			}
			set {
				mDepth = value;
			}
		}

		public int CompareTo(object obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			WebsiteReference websiteScript = obj as WebsiteReference;
			if (websiteScript == null) {
				throw new ArgumentException("Must be of type WebsiteReference.", "obj");
			}
			if ((this.Name == null) || (websiteScript.Name == null)) {
				throw new InvalidOperationException("Cannot compare unnamed objects.");
			}
			// Compares Name directly with culture-sensitive ordering; a null name on either side
			// was rejected above.
			return Name.CompareTo(websiteScript.Name);
		}
	}
}

namespace Jaltetor.TechWriter.Website {

    public class ScreenshotOptionsPage : UserControl, IPropertyControl {
        private IContainer components;
		private NumericUpDown mScreenHeight;
		private Label mScreenHeightLabel;
		private NumericUpDown mScreenWidth;
		private Label mScreenWidthLabel;
		private CheckBox mEnableScreenCapture;
		private Label mWaitTimeUnitLabel;
		private NumericUpDown mWaitTime;
		private Label mWaitTimeLabel;
		private Label label1;
		private Label label2;
		private PictureBox mIcon;
		private Label mHint;
        private int mOriginalHeight;
        private int mOriginalWidth;
		private WebsiteSource mSource;
		private string mHeading;
		private string mSummary;

        protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. Width spans 160 to 9999 pixels and height 120 to 9999, the delay
		/// moves in steps of 0.5 with one decimal shown, and all three fields start disabled until
		/// the check box handler enables them.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenshotOptionsPage));
			this.mScreenHeight = new System.Windows.Forms.NumericUpDown();
			this.mScreenHeightLabel = new System.Windows.Forms.Label();
			this.mScreenWidth = new System.Windows.Forms.NumericUpDown();
			this.mScreenWidthLabel = new System.Windows.Forms.Label();
			this.mEnableScreenCapture = new System.Windows.Forms.CheckBox();
			this.mWaitTimeUnitLabel = new System.Windows.Forms.Label();
			this.mWaitTime = new System.Windows.Forms.NumericUpDown();
			this.mWaitTimeLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.mIcon = new System.Windows.Forms.PictureBox();
			this.mHint = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.mScreenHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mScreenWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mWaitTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mIcon)).BeginInit();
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
			this.mEnableScreenCapture.Size = new System.Drawing.Size(133, 17);
			this.mEnableScreenCapture.TabIndex = 1;
			this.mEnableScreenCapture.Text = "Enable screen capture";
			this.mEnableScreenCapture.UseVisualStyleBackColor = true;
			this.mEnableScreenCapture.CheckedChanged += new System.EventHandler(this.mEnableScreenCapture_CheckedChanged);
			// 
			// mWaitTimeUnitLabel
			// 
			this.mWaitTimeUnitLabel.AutoSize = true;
			this.mWaitTimeUnitLabel.Location = new System.Drawing.Point(178, 78);
			this.mWaitTimeUnitLabel.Name = "mWaitTimeUnitLabel";
			this.mWaitTimeUnitLabel.Size = new System.Drawing.Size(47, 13);
			this.mWaitTimeUnitLabel.TabIndex = 16;
			this.mWaitTimeUnitLabel.Text = "seconds";
			// 
			// mWaitTime
			// 
			this.mWaitTime.DecimalPlaces = 1;
			this.mWaitTime.Enabled = false;
			this.mWaitTime.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.mWaitTime.Location = new System.Drawing.Point(112, 76);
			this.mWaitTime.Name = "mWaitTime";
			this.mWaitTime.Size = new System.Drawing.Size(60, 20);
			this.mWaitTime.TabIndex = 15;
			// 
			// mWaitTimeLabel
			// 
			this.mWaitTimeLabel.AutoSize = true;
			this.mWaitTimeLabel.Location = new System.Drawing.Point(34, 78);
			this.mWaitTimeLabel.Name = "mWaitTimeLabel";
			this.mWaitTimeLabel.Size = new System.Drawing.Size(75, 13);
			this.mWaitTimeLabel.TabIndex = 14;
			this.mWaitTimeLabel.Text = "Capture delay:";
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
			// mIcon
			// 
			this.mIcon.Image = ((System.Drawing.Image)(resources.GetObject("mIcon.Image")));
			this.mIcon.Location = new System.Drawing.Point(10, 114);
			this.mIcon.Name = "mIcon";
			this.mIcon.Size = new System.Drawing.Size(25, 29);
			this.mIcon.TabIndex = 20;
			this.mIcon.TabStop = false;
			// 
			// mHint
			// 
			this.mHint.Location = new System.Drawing.Point(34, 114);
			this.mHint.Name = "mHint";
			this.mHint.Size = new System.Drawing.Size(393, 29);
			this.mHint.TabIndex = 19;
			this.mHint.Text = "Specify a capture delay if your website uses dynamic components, such as Flash, t" +
				"hat need time to initialize before they can be captured properly.";
			// 
			// ScreenshotOptionsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mIcon);
			this.Controls.Add(this.mHint);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mWaitTimeUnitLabel);
			this.Controls.Add(this.mWaitTime);
			this.Controls.Add(this.mWaitTimeLabel);
			this.Controls.Add(this.mScreenHeight);
			this.Controls.Add(this.mScreenHeightLabel);
			this.Controls.Add(this.mEnableScreenCapture);
			this.Controls.Add(this.mScreenWidth);
			this.Controls.Add(this.mScreenWidthLabel);
			this.Name = "ScreenshotOptionsPage";
			this.Size = new System.Drawing.Size(443, 256);
			this.Resize += new System.EventHandler(this.ServiceSelectionPage_Resize);
			((System.ComponentModel.ISupportInitialize)(this.mScreenHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mScreenWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mWaitTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public string Heading {
			get {
				return this.mHeading;
			}
			set {
				this.mHeading = value;
			}
		}

		public string Summary {
			get {
				return this.mSummary;
			}
			set {
				this.mSummary = value;
			}
		}

		/// <summary>
		/// The page is never skipped and IsValid always accepts, so the bound values are taken as
		/// the controls hold them.
		/// </summary>
		public bool Skip {
			get {
				return false;
			}
		}

		//
		// Constructors
		//

		public ScreenshotOptionsPage(GenericSource source) {
			// InitializeComponent must run first so that Height and Width read the designed size
			// of the page before Bind attaches the data source.
			InitializeComponent();
			Heading = "Screen Capture Options";
			Summary = "Select the options for capturing screenshots of your web pages.";
			mOriginalHeight = Height;
			mOriginalWidth = Width;
			Bind(source);
		}
		
		//
		// Private
		//
				
		private void ServiceSelectionPage_Resize(object sender, System.EventArgs e) {
		}
		
		//
		// Public
		// 				
		
		public void Bind(Project project, Source source) {
			Bind(source);
		}
		
		public void Bind(Source source) {
			// The page binds only to a WebsiteSource; the four members below are read from and
			// written to that object by property name.
			mSource = source as WebsiteSource;;
			// The check box is bound first; whenever binding changes Checked, CheckedChanged sets
			// whether the other three fields are enabled.
			BindField(mEnableScreenCapture, "Checked", mSource, "EnableScreenCapture");
			BindField(mScreenWidth, "Value", mSource, "ScreenWidth");
			BindField(mScreenHeight, "Value", mSource, "ScreenHeight");
			BindField(mWaitTime, "Value", mSource, "PageWaitTime");
		}
		
		private void BindField(Control control, string property, object source, string member) {
			// Clearing first lets Bind run again for a new source, since adding a second binding
			// for the same control property throws ArgumentException.
			control.DataBindings.Clear();
			// OnPropertyChanged pushes each edit to the source at once instead of waiting for
			// validation, and formatting is turned off.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}
		
		public bool IsValid(bool suppressMessages) {
			return true;
		}

		private void mEnableScreenCapture_CheckedChanged(object sender, EventArgs e) {
			// All three dependent fields follow the check box, so they are editable only while
			// capture is enabled.
			mScreenHeight.Enabled = mEnableScreenCapture.Checked;
			mScreenWidth.Enabled = mEnableScreenCapture.Checked;
			mWaitTime.Enabled = mEnableScreenCapture.Checked;
		}
	}
}
