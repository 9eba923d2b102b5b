/*
 * Bind stores the project and source. The Test Settings click runs Verify on the worker and pumps
 * messages in a 200 ms sleep loop until IsBusy is false. It then moves the fields the worker set
 * (mItems, mVerified, mResult) onto the grid, icons and labels. The first Layout records the
 * designer sizes, Resize stretches the grid and message label and shifts the button by the change
 * from them, and ParentChanged hides the result and clears mVerified. IsValid returns mVerified,
 * so the page passes only after Verify returned on the latest test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

// Verifies a WSDL, WADL or REST source and previews its methods (or elements, for common types).

namespace Jaltetor.TechWriter.WebService
{
    public class VerifyWebServicePage : UserControl, IPropertyControl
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
        /// <summary>
        /// Null until Bind runs; the click handler and the worker both do nothing while it is null.
        /// </summary>
        private Source mSource;
        private string mResult;
        private List<IDescribable> mItems;
        /// <summary>
        /// Only the worker sets this to true; the click handler clears it before each run, and
        /// IsValid returns it.
        /// </summary>
        private bool mVerified;
        /// <summary>
        /// Zero until the first Layout stores the designer sizes; Resize adds the size change to
        /// these values.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalButtonLeft;
        private int mOriginalTableGridWidth;
        private int mOriginalTableGridHeight;
        private int mOriginalMessageLabelWidth;
        private Project mProject;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VerifyWebServicePage));
            this.mVerifyButton = new Button();
            this.mWorker = new ExtendedBackgroundWorker();
            this.mResultLabel = new Label();
            this.mTableGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.mItemName = new DataGridViewTextBoxColumn();
            this.mMessageLabel = new Label();
            this.mSuccessIcon = new PictureBox();
            this.mErrorIcon = new PictureBox();
            this.mVerifyProgress = new LoadingCircle();
            ((System.ComponentModel.ISupportInitialize)(this.mTableGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
            this.SuspendLayout();
            this.mVerifyButton.Location = new System.Drawing.Point(321, 16);
            this.mVerifyButton.Name = "mVerifyButton";
            this.mVerifyButton.Size = new System.Drawing.Size(97, 23);
            this.mVerifyButton.TabIndex = 0;
            this.mVerifyButton.Text = "Test Settings";
            this.mVerifyButton.UseVisualStyleBackColor = true;
            this.mVerifyButton.Click += this.mVerifyButton_Click;
            this.mWorker.DoWork += this.mWorker_DoWork;
            this.mWorker.RunWorkerCompleted += this.mWorker_RunWorkerCompleted;
            this.mResultLabel.AutoSize = true;
            this.mResultLabel.Location = new System.Drawing.Point(50, 21);
            this.mResultLabel.Name = "mResultLabel";
            this.mResultLabel.Size = new System.Drawing.Size(0, 13);
            this.mResultLabel.TabIndex = 2;
            this.mTableGrid.AllowUserToAddRows = false;
            this.mTableGrid.AllowUserToDeleteRows = false;
            this.mTableGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mTableGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mTableGrid.Columns.AddRange(new DataGridViewColumn[] { this.mItemName });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, byte.Parse("0"));
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.mTableGrid.DefaultCellStyle = cellStyle;
            this.mTableGrid.EnableHeadersVisualStyles = false;
            this.mTableGrid.GridColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32(System.Convert.ToByte(208)), System.Convert.ToInt32(System.Convert.ToByte(215)), System.Convert.ToInt32(System.Convert.ToByte(229)));
            this.mTableGrid.HighlightSelectedColumnHeaders = false;
            this.mTableGrid.Location = new System.Drawing.Point(14, 87);
            this.mTableGrid.Name = "mTableGrid";
            this.mTableGrid.ReadOnly = true;
            this.mTableGrid.RowHeadersVisible = false;
            this.mTableGrid.Size = new System.Drawing.Size(404, 158);
            this.mTableGrid.TabIndex = 3;
            this.mTableGrid.Visible = false;
            this.mTableGrid.SelectionChanged += this.mTableGrid_SelectionChanged;
            this.mItemName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.mItemName.DataPropertyName = "Name";
            this.mItemName.HeaderText = "Table";
            this.mItemName.Name = "mItemName";
            this.mItemName.ReadOnly = true;
            this.mMessageLabel.Location = new System.Drawing.Point(50, 54);
            this.mMessageLabel.Name = "mMessageLabel";
            this.mMessageLabel.Size = new System.Drawing.Size(368, 30);
            this.mMessageLabel.TabIndex = 4;
            this.mSuccessIcon.Image = (System.Drawing.Image)resources.GetObject("mSuccessIcon.Image");
            this.mSuccessIcon.Location = new System.Drawing.Point(12, 10);
            this.mSuccessIcon.Name = "mSuccessIcon";
            this.mSuccessIcon.Size = new System.Drawing.Size(32, 32);
            this.mSuccessIcon.TabIndex = 5;
            this.mSuccessIcon.TabStop = false;
            this.mSuccessIcon.Visible = false;
            this.mErrorIcon.Image = (System.Drawing.Image)resources.GetObject("mErrorIcon.Image");
            this.mErrorIcon.Location = new System.Drawing.Point(12, 10);
            this.mErrorIcon.Name = "mErrorIcon";
            this.mErrorIcon.Size = new System.Drawing.Size(32, 32);
            this.mErrorIcon.TabIndex = 6;
            this.mErrorIcon.TabStop = false;
            this.mErrorIcon.Visible = false;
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
            this.mVerifyProgress.StylePreset = LoadingCircle.StylePresets.MacOSX;
            this.mVerifyProgress.TabIndex = 7;
            this.mVerifyProgress.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mTableGrid);
            this.Controls.Add(this.mVerifyProgress);
            this.Controls.Add(this.mMessageLabel);
            this.Controls.Add(this.mResultLabel);
            this.Controls.Add(this.mVerifyButton);
            this.Controls.Add(this.mErrorIcon);
            this.Controls.Add(this.mSuccessIcon);
            this.Name = "VerifyWebServicePage";
            this.Size = new System.Drawing.Size(429, 258);
            this.Layout += VerifyConnectionPage_Layout;
            this.Resize += VerifyConnectionPage_Resize;
            this.ParentChanged += VerifyConnectionPage_ParentChanged;
            ((System.ComponentModel.ISupportInitialize)(this.mTableGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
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

        public bool Skip
        {
            get { return false; }
        }

        public VerifyWebServicePage(WebServiceSource source)
        {
            this.InitializeComponent();
            this.mWorker.WorkerSupportsCancellation = true;
            // Without generated columns only mItemName shows, taking each item's Name property.
            this.mTableGrid.AutoGenerateColumns = false;
            this.Heading = "Verify Web Service Settings";
            this.Summary = "Use the 'Test Settings' button to verify your web service settings.";
            // After every test the click handler sets this header again from
            // IncludeCommonTypesOnly.
            this.mItemName.HeaderText = "Method";
        }

        #region IPropertyControl Members

        public void Bind(Project project, Source source)
        {
            mProject = project;
            mSource = source;
        }

        public void Unbind(Source source)
        {
        }
        #endregion

        private void mVerifyButton_Click(object sender, EventArgs e)
        {
            if (mSource != null)
            {
                mVerified = false;
                mResultLabel.Text = "Testing web service settings and retrieving web service information...";
                // The button is disabled first because Application.DoEvents in the loop below lets
                // further clicks be processed while waiting.
                mVerifyButton.Enabled = false;
                mVerifyProgress.Active = true;
                mVerifyProgress.Visible = true;
                mWorker.RunWorkerAsync();
                // Sleeping 200 ms and then pumping messages holds the click handler here until the
                // worker ends, while the progress circle can still repaint.
                while (mWorker.IsBusy)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }
                // Read after the worker ends, so the header follows the source as tested:
                // 'Element' when IncludeCommonTypesOnly is true, otherwise 'Method'.
                mItemName.HeaderText = mSource.IncludeCommonTypesOnly ? "Element" : "Method";
                mTableGrid.DataSource = mItems;
                mTableGrid.Visible = mVerified;
                mResultLabel.Text = mResult;
                mErrorIcon.Visible = !mVerified;
                mSuccessIcon.Visible = mVerified;
                mMessageLabel.Visible = true;
                mMessageLabel.Text = mResult;
                mResultLabel.Text = mVerified ? "Testing succeeded." : "Testing failed.";
                // After a failure the label reaches the grid's bottom edge, which is 158 + (87 -
                // 54) = 191 pixels with the designer layout; after success it stays 30.
                mMessageLabel.Height = mVerified ? 30 : mTableGrid.Height + (mTableGrid.Top - mMessageLabel.Top);
                mVerifyProgress.Active = false;
                mVerifyProgress.Visible = false;
                mVerifyButton.Enabled = true;
            }

        }

        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (mSource != null)
            {
                try
                {
                    // Only DataException is caught; other exceptions leave mVerified false and
                    // arrive in RunWorkerCompleted as e.Error.
                    mItems = mSource.Verify(mProject);
                    mVerified = true;
                    mResult = "A preview of the items found in this web service are shown below.";
                }
                catch (DataException ex)
                {
                    mResult = ex.Message;
                    // An inner exception's message, when present, replaces the outer message.
                    if (ex.InnerException != null)
                        mResult = ex.InnerException.Message;
                }
            }
        }

        private void VerifyConnectionPage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                // Example: widening from 429 to 529 moves the button from 321 to 421 and the grid
                // from 404 to 504 wide; a page 50 pixels taller makes the grid 208 tall.
                int heightDelta = Height - mOriginalHeight;
                this.mTableGrid.Height = this.mOriginalTableGridHeight + heightDelta;
                this.mMessageLabel.Height = mVerified ? 30 : mTableGrid.Height + (mTableGrid.Top - mMessageLabel.Top);
                int widthDelta = Width - mOriginalWidth;
                mVerifyButton.Left = mOriginalButtonLeft + widthDelta;
                this.mTableGrid.Width = this.mOriginalTableGridWidth + widthDelta;
                this.mMessageLabel.Width = this.mOriginalMessageLabelWidth + widthDelta;
            }
        }

        private void VerifyConnectionPage_ParentChanged(object sender, EventArgs e)
        {
            // Clearing mVerified makes IsValid fail until the test is run again after the page
            // moves to a new parent.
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
            // Clearing on every selection change keeps any grid row from staying highlighted.
            mTableGrid.ClearSelection();
        }

        private void VerifyConnectionPage_Layout(object sender, LayoutEventArgs e)
        {
            // PerformLayout at the end of InitializeComponent raises Layout after this handler is
            // attached, so the designer sizes are the ones stored.
            if (mOriginalHeight == 0)
            {
                this.mOriginalHeight = Height;
                this.mOriginalWidth = Width;
                this.mOriginalButtonLeft = mVerifyButton.Left;
                this.mOriginalTableGridWidth = mTableGrid.Width;
                this.mOriginalTableGridHeight = mTableGrid.Height;
                this.mOriginalMessageLabelWidth = mMessageLabel.Width;
            }
        }

        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The worker's exception is wrapped in BackgroundException and thrown again; mVerified
            // stays false.
            if (e.Error != null)
                throw new BackgroundException(e.Error);
        }

        public bool IsValid(bool suppressMessages)
        {
            // The summary is shown as a warning only when messages are not suppressed; the return
            // value is the same either way.
            if ((!this.mVerified) && (!suppressMessages))
                MessageBox.Show(this.Summary, "Testing not completed.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return mVerified;
        }
    }
}
