/*
 * Tests a database source's settings and shows a grid of the tables it found. A click disables
 * navigation and runs the source's Verify on a background worker, while the UI thread waits in a
 * polling loop. When the worker is done, the click handler reads the fields mItems, mVerified and
 * mResult, which the worker set, and shows success or failure. Bind must supply a source first, or
 * the button does nothing. The first Layout records the starting sizes, and Resize stretches the
 * grid, preview and message from them. IsValid reports the last outcome, and a parent change
 * clears it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Jaltetor.TechWriter.Common;
using DevComponents.DotNetBar.Controls;

namespace Jaltetor.TechWriter.Database
{
    public class VerifyDatabasePage : UserControl, IPropertyControl, INavigationControl
    {
        private IContainer components;
        private Button mVerifyButton;
        private ExtendedBackgroundWorker mWorker;
        private Label mResultLabel;
        private Label mMessageLabel;
        private PictureBox mSuccessIcon;
        private PictureBox mErrorIcon;
        private DevComponents.DotNetBar.Controls.DataGridViewX mTableGrid;
        private DataGridViewTextBoxColumn mItemName;
        private LoadingCircle mVerifyProgress;
        private PictureBox mPreviewImage;

        private Source mSource;

        /// <summary>
        /// Written by the worker thread and read by the click handler only after the worker has
        /// stopped.
        /// </summary>
        private string mResult;
        private List<IDescribable> mItems;

        /// <summary>
        /// Set true only by a successful Verify, and it gates IsValid.
        /// </summary>
        private bool mVerified;
        /// <summary>
        /// The size fields below are captured on the first Layout, and a zero height means they are
        /// not captured yet.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalButtonLeft;
        private int mOriginalTableGridWidth;
        private int mOriginalTableGridHeight;
        private int mOriginalMessageLabelWidth;

        private Project mProject;
        private string mHeading;
        private string mSummary;

        /// <summary>
        /// Backing delegates for the explicit DisableNavigation and EnableNavigation events.
        /// </summary>
        private EventHandler disableNavigation;
        private EventHandler enableNavigation;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle DataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerifyDatabasePage));
            this.mVerifyButton = new System.Windows.Forms.Button();
            this.mWorker = new Jaltetor.TechWriter.Common.ExtendedBackgroundWorker();
            this.mResultLabel = new System.Windows.Forms.Label();
            this.mTableGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.mItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mMessageLabel = new System.Windows.Forms.Label();
            this.mSuccessIcon = new System.Windows.Forms.PictureBox();
            this.mErrorIcon = new System.Windows.Forms.PictureBox();
            this.mVerifyProgress = new Jaltetor.TechWriter.Common.LoadingCircle();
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
            DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            DataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mTableGrid.DefaultCellStyle = DataGridViewCellStyle1;
            this.mTableGrid.EnableHeadersVisualStyles = false;
            this.mTableGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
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
            this.mVerifyProgress.StylePreset = Jaltetor.TechWriter.Common.LoadingCircle.StylePresets.MacOSX;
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
            // VerifyDatabasePage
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
            this.Name = "VerifyDatabasePage";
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

        #region IPropertyControl Members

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
        #endregion

        #region Constructor
        /// <summary>
        /// The source argument is not stored, because Bind provides the source. Heading and Summary
        /// are assigned twice, and the second pair is the one that remains.
        /// </summary>
        public VerifyDatabasePage(DatabaseSource source)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            Heading = "Verify Database Connection";
            Summary = "Use the 'Test Connection' button to verify your connection settings.";

            mWorker.WorkerSupportsCancellation = true;
            // Turning off auto-generation keeps the grid to the single column bound to each item's
            // Name.
            mTableGrid.AutoGenerateColumns = false;
            Heading = "Verify Database";
            Summary = "Use the 'Test Settings' button to verify your database settings.";

            mItemName.HeaderText = "Table";
        }
        #endregion

        #region IPropertyControl Members
        /// <summary>
        /// The project and source kept here are what the worker passes to Verify.
        /// </summary>
        public void Bind(Project project, Source source)
        {
            mProject = project;
            mSource = source;
        }

        public void Unbind(Source source)
        {
        }
        #endregion

        #region Events
        private void mVerifyButton_Click(object sender, EventArgs e)
        {
            if (mSource != null)
            {
                OnDisableNavigation(this, new EventArgs());
                // Cleared before the run, because the worker only ever sets it to true.
                mVerified = false;
                mResultLabel.Text = "Testing database settings and retrieving database information...";
                mVerifyButton.Enabled = false;
                mVerifyProgress.Active = true;
                mVerifyProgress.Visible = true;

                mWorker.RunWorkerAsync();

                // Waits for the worker in 200 ms steps, and Application.DoEvents keeps the window
                // painting and the spinner turning. The button is disabled, so a second click
                // cannot start another run during the wait.
                while (mWorker.IsBusy)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }

                OnEnableNavigation(this, new EventArgs());

                mTableGrid.DataSource = mItems;
                mTableGrid.Visible = mVerified;
                mResultLabel.Text = mResult;
                mErrorIcon.Visible = !mVerified;
                mSuccessIcon.Visible = mVerified;
                mMessageLabel.Visible = true;
                mMessageLabel.Text = mResult;
                mResultLabel.Text = mVerified ? "Testing succeeded." : "Testing failed.";
                // On failure the label grows down to the bottom edge of the hidden grid to hold
                // the longer error text. With the designer sizes this gives 158 + (87 − 54) = 191.
                mMessageLabel.Height = mVerified ? 30 : mTableGrid.Height + (mTableGrid.Top - mMessageLabel.Top);
                mVerifyProgress.Active = false;
                mVerifyProgress.Visible = false; 
                mVerifyButton.Enabled = true;
                    
            }
        }

        /// <summary>
        /// Runs on the worker thread. FileNotFoundException and DataException become a failure
        /// message in mResult, and mVerified stays false. Any other exception reaches
        /// RunWorkerCompleted through e.Error.
        /// </summary>
        void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (mSource != null)
            {
                DatabaseSource ds = mSource as DatabaseSource;

                try
                {
                    // mItems changes only on success.
                    mItems = mSource.Verify(mProject);
                    mVerified = true;
                    mResult = "A preview of the tables found in this database are shown below.";
                    if (ds.Warning != null)
                    {
                        MessageBox.Show(ds.Warning, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    mResult = String.Format("TechWriter was unable to connect to your database because a required database component is not installed.  The following component must be installed before TechWriter can access your database:\n\n{0}\n\nPlease visit your database vendor's website for download and installation information.", ds.RequiredComponent);
                }
                catch (DataException ex)
                {
                    mResult = ex.Message;  
                    // When an inner exception exists, its message replaces the outer one.
                    if(ex.InnerException!=null)
                        mResult = ex.InnerException.Message;
                }
            }
        }

        /// <summary>
        /// Adds the change since the first layout to the stretchable controls. For example, a width
        /// of 529 against 429 gives a delta of 100, so the button moves from 321 to 421 and the
        /// grid widens from 404 to 504.
        /// </summary>
        private void VerifyConnectionPage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                int deltaHeight = this.Height - mOriginalHeight;
                mTableGrid.Height = mOriginalTableGridHeight + deltaHeight;
                mPreviewImage.Height = mOriginalTableGridHeight + deltaHeight;
                // Uses the same height rule as the click handler, so the failure message keeps
                // reaching the grid's bottom edge.
                mMessageLabel.Height = mVerified ? 30 : mTableGrid.Height + (mTableGrid.Top - mMessageLabel.Top);

                int deltaWidth = this.Width - mOriginalWidth;
                mVerifyButton.Left = mOriginalButtonLeft + deltaWidth;
                mTableGrid.Width = mOriginalTableGridWidth + deltaWidth;
                mPreviewImage.Width = mOriginalTableGridWidth + deltaWidth;
                mMessageLabel.Width = mOriginalMessageLabelWidth + deltaWidth;
            }
        }

        /// <summary>
        /// Moving the page to another parent clears the last result and stops the worker, so a new
        /// test is needed before IsValid passes.
        /// </summary>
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

            mWorker.StopImmediately();
        }

        private void mTableGrid_SelectionChanged(object sender, EventArgs e)
        {
            mTableGrid.ClearSelection();  // prevent the blue highlight on the first row
        }

        /// <summary>
        /// The zero check lets only the first layout record the designer sizes.
        /// </summary>
        private void VerifyConnectionPage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
                mOriginalButtonLeft = mVerifyButton.Left;
                mOriginalTableGridWidth = mTableGrid.Width;
                mOriginalTableGridHeight = mTableGrid.Height;
                mOriginalMessageLabelWidth = mMessageLabel.Width;
            }
        }

        /// <summary>
        /// Raises a worker exception again on the UI thread, wrapped in BackgroundException.
        /// </summary>
        void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw new BackgroundException(e.Error);
            }
        }
        #endregion
 
        #region INavigationControl Members

        /// <summary>
        /// Blocks progress until a test has succeeded, and warns with the Summary text unless
        /// messages are suppressed.
        /// </summary>
        public bool IsValid(bool suppressMessages)
        {
            if (!mVerified && !suppressMessages)
            {
                MessageBox.Show(Summary, "Testing not completed.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return mVerified;
        }

        public event EventHandler DisableNavigation
        {
            add { disableNavigation += value; }
            remove { disableNavigation -= value; }
        }

        public event EventHandler EnableNavigation
        {
            add { enableNavigation += value; }
            remove { enableNavigation -= value; }
        }
        #endregion
        #region Event Invocators
        private void OnDisableNavigation(object sender, EventArgs e)
        {
            // Copied to a local first, so an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            EventHandler handler = disableNavigation;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void OnEnableNavigation(object sender, EventArgs e)
        {
            EventHandler handler = enableNavigation;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion
    }
}
