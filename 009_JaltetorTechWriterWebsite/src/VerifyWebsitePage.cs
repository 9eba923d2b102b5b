/*
 * Runs a settings test for a bound source on a background worker and shows the outcome as icons, a
 * message and a home-page preview. The click handler disables navigation, starts the worker, pumps
 * window messages until it finishes, then reads mVerified, mResult and mItems, which the worker
 * wrote. Bind must supply a source before the button does anything, and IsValid later reports
 * mVerified to the caller. The first Layout event records the designer sizes, and Resize moves and
 * stretches controls by the difference from them. ParentChanged clears the result, stops the
 * worker and releases the preview bitmap.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
  public class VerifyWebsitePage : System.Windows.Forms.UserControl, Common.IPropertyControl, Common.INavigationControl
  {
    private System.ComponentModel.IContainer components;

    #region Controls

    private System.Windows.Forms.Button mVerifyButton;
    private Common.ExtendedBackgroundWorker mWorker;
    private System.Windows.Forms.Label mResultLabel;
    private System.Windows.Forms.Label mMessageLabel;
    private System.Windows.Forms.PictureBox mSuccessIcon;
    private System.Windows.Forms.PictureBox mErrorIcon;
    private DevComponents.DotNetBar.Controls.DataGridViewX mTableGrid;
    private System.Windows.Forms.DataGridViewTextBoxColumn mItemName;
    private Common.LoadingCircle mVerifyProgress;
    private System.Windows.Forms.PictureBox mPreviewImage;

    #endregion

    #region Variables

    /// <summary>
    /// Shared with the worker thread: mItems and mResult are written by mWorker_DoWork and read by
    /// the click handler after the worker stops being busy.
    /// </summary>
    private Source mSource;
    private string mResult;
    private System.Collections.Generic.List<Common.IDescribable> mItems;
    /// <summary>
    /// True only when Verify returned without a DataException and, if one page came back, it was
    /// available; IsValid returns this flag.
    /// </summary>
    private bool mVerified;

    /// <summary>
    /// Sizes recorded by the first Layout event; a height of zero means nothing has been recorded
    /// yet, so Resize leaves the controls alone.
    /// </summary>
    private int mOriginalHeight;
    private int mOriginalWidth;
    private int mOriginalButtonLeft;
    private int mOriginalTableGridWidth;
    private int mOriginalTableGridHeight;
    private int mOriginalMessageLabelWidth;

    private Project mProject;

    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerifyWebsitePage));
      this.mVerifyButton = new System.Windows.Forms.Button();
      this.mWorker = new Common.ExtendedBackgroundWorker();
      this.mResultLabel = new System.Windows.Forms.Label();
      this.mTableGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.mItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.mMessageLabel = new System.Windows.Forms.Label();
      this.mSuccessIcon = new System.Windows.Forms.PictureBox();
      this.mErrorIcon = new System.Windows.Forms.PictureBox();
      this.mVerifyProgress = new Common.LoadingCircle();
      this.mPreviewImage = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.mTableGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mPreviewImage)).BeginInit();
      this.SuspendLayout();
      // 
      // mVerifyButton
      // 
      this.mVerifyButton.Location = new System.Drawing.Point(321, 16);
      this.mVerifyButton.Name = "mVerifyButton";
      this.mVerifyButton.Size = new System.Drawing.Size(97, 23);
      this.mVerifyButton.TabIndex = 0;
      this.mVerifyButton.Text = "Test Settings";
      this.mVerifyButton.UseVisualStyleBackColor = true;
      this.mVerifyButton.Click += new System.EventHandler(this.mVerifyButton_Click);
      // 
      // mWorker
      // 
      this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
      this.mWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mWorker_RunWorkerCompleted);
      // 
      // mResultLabel
      // 
      this.mResultLabel.AutoSize = true;
      this.mResultLabel.Location = new System.Drawing.Point(50, 21);
      this.mResultLabel.Name = "mResultLabel";
      this.mResultLabel.Size = new System.Drawing.Size(0, 13);
      this.mResultLabel.TabIndex = 2;
      // 
      // mTableGrid
      // 
      this.mTableGrid.AllowUserToAddRows = false;
      this.mTableGrid.AllowUserToDeleteRows = false;
      this.mTableGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.mTableGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.mTableGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mItemName});
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.mTableGrid.DefaultCellStyle = dataGridViewCellStyle1;
      this.mTableGrid.EnableHeadersVisualStyles = false;
      this.mTableGrid.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
      this.mTableGrid.HighlightSelectedColumnHeaders = false;
      this.mTableGrid.Location = new System.Drawing.Point(14, 87);
      this.mTableGrid.Name = "mTableGrid";
      this.mTableGrid.ReadOnly = true;
      this.mTableGrid.RowHeadersVisible = false;
      this.mTableGrid.Size = new System.Drawing.Size(404, 158);
      this.mTableGrid.TabIndex = 3;
      this.mTableGrid.Visible = false;
      this.mTableGrid.SelectionChanged += new System.EventHandler(this.mTableGrid_SelectionChanged);
      // 
      // mItemName
      // 
      this.mItemName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.mItemName.DataPropertyName = "Name";
      this.mItemName.HeaderText = "Table";
      this.mItemName.Name = "mItemName";
      this.mItemName.ReadOnly = true;
      // 
      // mMessageLabel
      // 
      this.mMessageLabel.Location = new System.Drawing.Point(50, 54);
      this.mMessageLabel.Name = "mMessageLabel";
      this.mMessageLabel.Size = new System.Drawing.Size(368, 30);
      this.mMessageLabel.TabIndex = 4;
      // 
      // mSuccessIcon
      // 
      this.mSuccessIcon.Image = ((System.Drawing.Image)(resources.GetObject("mSuccessIcon.Image")));
      this.mSuccessIcon.Location = new System.Drawing.Point(12, 10);
      this.mSuccessIcon.Name = "mSuccessIcon";
      this.mSuccessIcon.Size = new System.Drawing.Size(32, 32);
      this.mSuccessIcon.TabIndex = 5;
      this.mSuccessIcon.TabStop = false;
      this.mSuccessIcon.Visible = false;
      // 
      // mErrorIcon
      // 
      this.mErrorIcon.Image = ((System.Drawing.Image)(resources.GetObject("mErrorIcon.Image")));
      this.mErrorIcon.Location = new System.Drawing.Point(12, 10);
      this.mErrorIcon.Name = "mErrorIcon";
      this.mErrorIcon.Size = new System.Drawing.Size(32, 32);
      this.mErrorIcon.TabIndex = 6;
      this.mErrorIcon.TabStop = false;
      this.mErrorIcon.Visible = false;
      // 
      // mVerifyProgress
      // 
      this.mVerifyProgress.Active = false;
      this.mVerifyProgress.Color = System.Drawing.Color.CornflowerBlue;
      this.mVerifyProgress.InnerCircleRadius = 5;
      this.mVerifyProgress.Location = new System.Drawing.Point(12, 10);
      this.mVerifyProgress.Name = "mVerifyProgress";
      this.mVerifyProgress.NumberSpoke = 12;
      this.mVerifyProgress.OuterCircleRadius = 11;
      this.mVerifyProgress.RotationSpeed = 100;
      this.mVerifyProgress.Size = new System.Drawing.Size(32, 32);
      this.mVerifyProgress.SpokeThickness = 2;
      this.mVerifyProgress.StylePreset = Common.LoadingCircle.StylePresets.MacOSX;
      this.mVerifyProgress.TabIndex = 7;
      this.mVerifyProgress.Visible = false;
      // 
      // mPreviewImage
      // 
      this.mPreviewImage.Location = new System.Drawing.Point(14, 87);
      this.mPreviewImage.Name = "mPreviewImage";
      this.mPreviewImage.Size = new System.Drawing.Size(404, 158);
      this.mPreviewImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.mPreviewImage.TabIndex = 8;
      this.mPreviewImage.TabStop = false;
      this.mPreviewImage.Visible = false;
      // 
      // VerifyWebsitePage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mTableGrid);
      this.Controls.Add(this.mPreviewImage);
      this.Controls.Add(this.mVerifyProgress);
      this.Controls.Add(this.mMessageLabel);
      this.Controls.Add(this.mResultLabel);
      this.Controls.Add(this.mVerifyButton);
      this.Controls.Add(this.mErrorIcon);
      this.Controls.Add(this.mSuccessIcon);
      this.Name = "VerifyWebsitePage";
      this.Size = new System.Drawing.Size(429, 258);
      this.Layout += new System.Windows.Forms.LayoutEventHandler(this.VerifyConnectionPage_Layout);
      this.Resize += new System.EventHandler(this.VerifyConnectionPage_Resize);
      this.ParentChanged += new System.EventHandler(this.VerifyConnectionPage_ParentChanged);
      ((System.ComponentModel.ISupportInitialize)(this.mTableGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mPreviewImage)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The source argument is not stored here; mSource stays null until Bind, and the button does
    /// nothing until then.
    /// </summary>
    public VerifyWebsitePage(WebsiteSource source)
    {
      InitializeComponent();

      mWorker.WorkerSupportsCancellation = true;
      mTableGrid.AutoGenerateColumns = false;

      mHeading = "Verify Website";
      mSummary = "Use the 'Test Settings' button to verify your website settings.";

      // Override column titles.
      mItemName.HeaderText = "Page";
    }

    #endregion

    #region Binding

    public void Bind(Project project, Source source)
    {
      mProject = project;
      mSource = source;
    }

    /// <summary>
    /// Detaches the preview image before disposing it, so the picture box never paints a disposed
    /// bitmap; the argument is not used.
    /// </summary>
    public void Unbind(Source source)
    {
      System.Drawing.Bitmap bitmap = mPreviewImage.Image as System.Drawing.Bitmap;
      
      if (bitmap != null) 
      {
        mPreviewImage.Image = null;
        bitmap.Dispose();
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Blocks inside the click event until the worker ends, so the results below are read only
    /// after DoWork has written them.
    /// </summary>
    private void mVerifyButton_Click(object sender, EventArgs e)
    {
      if (mSource != null)
      {
        // Navigation is disabled first because DoEvents below keeps handling input, and the user
        // must not leave the page mid-test.
        OnDisableNavigation(this, new EventArgs());
        
        // Cleared so a success from an earlier run cannot survive a run that fails.
        mVerified = false;
        mResultLabel.Text = "Testing website settings and retrieving website information...";
        mVerifyButton.Enabled = false;
        mVerifyProgress.Active = true;
        mVerifyProgress.Visible = true;
        mWorker.RunWorkerAsync();

        // Keep the UI responsive until the background operation completes.
        while (mWorker.IsBusy)
        {
          System.Threading.Thread.Sleep(200);
          System.Windows.Forms.Application.DoEvents();
        }

        OnEnableNavigation(this, new EventArgs());

        // render screenshot of home page 
        mPreviewImage.Visible = mVerified;
        // A preview is shown only when exactly one item came back; an unavailable home page turns
        // the success into a failure.
        if (mVerified == true && mItems.Count == 1)
        {
          WebsitePage page = mItems[0] as WebsitePage;
          if (page.NotAvailable == true)
          {
            mVerified = false;
            mResult = "Home page could not be found.";
          }
          else
          {
            mPreviewImage.Image = mProject.ImageCache.GetImage(page.ScreenshotId);
          }
        }

        mResultLabel.Text = mResult;

        mErrorIcon.Visible = (mVerified == false);
        mSuccessIcon.Visible = (mVerified == true);
        mMessageLabel.Visible = true;
        mMessageLabel.Text = mResult;
        mResultLabel.Text = mVerified ? "Testing succeeded." : "Testing failed.";
        // On failure the label stretches down to the grid's bottom edge: with designer values 158
        // + (87 - 54) = 191 pixels.
        mMessageLabel.Height = (mVerified == true) ? 30 : mTableGrid.Height + (mTableGrid.Top - mMessageLabel.Top);
        mVerifyProgress.Active = false;
        mVerifyProgress.Visible = false;
        // The button stays disabled after a success, so a passed test is not run again.
        mVerifyButton.Enabled = !mVerified;
      }
    }

    /// <summary>
    /// Runs on the worker thread; only DataException is caught, and any other exception reaches
    /// RunWorkerCompleted through e.Error.
    /// </summary>
    private void mWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      if (mSource != null)
      {
        try
        {
          mItems = mSource.Verify(mProject);
          mVerified = true;

          mResult = "A preview of the home page for this website is shown below.";
        }
        catch (System.Data.DataException ex)
        {
          mResult = ex.Message;
          // The inner exception's message, when there is one, replaces the outer message.
          if (ex.InnerException != null) { mResult = ex.InnerException.Message; }
        }
      }
    }

    #endregion

    #region Public Methods
    #endregion

    #region Event Handling

    private void VerifyConnectionPage_Resize(object sender, EventArgs e)
    {
      // Perform layout only after the procedure layout has been saved for this control.
      if (this.mOriginalHeight != 0) 
      {
        // Example: a control grown from 258 to 300 high gives a change of 42, so grid and preview
        // become 158 + 42 = 200 high.
        int heightChange = this.Height - this.mOriginalHeight;
        mTableGrid.Height = mOriginalTableGridHeight + heightChange;
        mPreviewImage.Height = mOriginalTableGridHeight + heightChange;
        mMessageLabel.Height = (mVerified == true) ? 30 : mTableGrid.Height + (mTableGrid.Top - mMessageLabel.Top);

        int widthChange = this.Width - this.mOriginalWidth;
        // The button keeps its distance from the right edge while the grid, preview and label
        // widen by the same amount.
        mVerifyButton.Left = this.mOriginalButtonLeft + widthChange;
        mTableGrid.Width = mOriginalTableGridWidth + widthChange;
        mPreviewImage.Width = mOriginalTableGridWidth + widthChange;
        mMessageLabel.Width = this.mOriginalMessageLabelWidth + widthChange;
      }
    }

    private void VerifyConnectionPage_ParentChanged(object sender, EventArgs e)
    {
      mVerified = false;
      mResultLabel.Text = "";
      mErrorIcon.Visible = false;
      mSuccessIcon.Visible = false;
      mMessageLabel.Visible = false;
      mVerifyButton.Enabled = true;
      mVerifyProgress.Enabled = false;
      mVerifyProgress.Visible = false;
      mTableGrid.Visible = false;
      // Reset on every parent change, so returning to this page always demands a new test.
      mWorker.StopImmediately();
      Unbind(mSource);
    }

    private void mTableGrid_SelectionChanged(object sender, EventArgs e)
    {
      // Clearing the selection whenever it changes keeps rows from ever appearing selected.
      mTableGrid.ClearSelection();
    }

    private void VerifyConnectionPage_Layout(object sender, LayoutEventArgs e)
    {
      // Save original layout before first change.
      if (this.mOriginalHeight == 0)
      {
        this.mOriginalHeight = this.Height;
        this.mOriginalWidth = this.Width;
        this.mOriginalButtonLeft = mVerifyButton.Left;
        this.mOriginalTableGridWidth = mTableGrid.Width;
        this.mOriginalTableGridHeight = mTableGrid.Height;
        this.mOriginalMessageLabelWidth = mMessageLabel.Width;
      }
    }

    private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Wraps and rethrows on the UI thread any exception from DoWork that was not a
      // DataException.
      if (e.Error != null) { throw new BackgroundException(e.Error); }
    }

    #endregion

    #region IPropertyControl Members

    private string mHeading;

    public string Heading
    {
      get { return mHeading; }
      set { mHeading = value; }
    }

    private string mSummary;

    public string Summary
    {
      get { return mSummary; }
      set { mSummary = value; }
    }

    /// <summary>
    /// This page is never skipped.
    /// </summary>
    public bool Skip
    {
      get { return false; }
    }

    /// <summary>
    /// Shows the summary text as a warning when the test has not passed, unless the caller
    /// suppresses messages.
    /// </summary>
    public bool IsValid(bool suppressMessages)
    {
      if (mVerified == false && suppressMessages == false)
      {
        MessageBox.Show(Summary,
          "Testing not completed.",
          MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);
      }
      return mVerified;
    }


    /// <summary>
    /// Occurs when all navigation buttons should be disabled.
    /// </summary>
    public event EventHandler DisableNavigation;

    /// <summary>
    /// Occurs when all navigation buttons should be enabled.
    /// </summary>
    public event EventHandler EnableNavigation;

    /// <summary>
    /// Each event is raised only when it has subscribers.
    /// </summary>
    private void OnDisableNavigation(object sender, EventArgs e)
    {
      if (DisableNavigation != null)
      {
        DisableNavigation(sender, e);
      }
    }

    private void OnEnableNavigation(object sender, EventArgs e)
    {
      if (EnableNavigation != null)
      {
        EnableNavigation(sender, e);
      }
    }

    #endregion
  }
}
