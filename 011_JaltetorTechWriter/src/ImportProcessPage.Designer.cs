namespace Jaltetor.TechWriter
{
	partial class ImportProcessPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportProcessPage));
			this.mProcessButton = new System.Windows.Forms.Button();
			this.mWorker = new Jaltetor.TechWriter.Common.ExtendedBackgroundWorker();
			this.mResultLabel = new System.Windows.Forms.Label();
			this.mMessageLabel = new System.Windows.Forms.Label();
			this.mSuccessIcon = new System.Windows.Forms.PictureBox();
			this.mErrorIcon = new System.Windows.Forms.PictureBox();
			this.mProgress = new Jaltetor.TechWriter.Common.LoadingCircle();
			((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// mProcessButton
			// 
			this.mProcessButton.Location = new System.Drawing.Point(321, 16);
			this.mProcessButton.Name = "mProcessButton";
			this.mProcessButton.Size = new System.Drawing.Size(97, 23);
			this.mProcessButton.TabIndex = 0;
			this.mProcessButton.Text = "Start Import";
			this.mProcessButton.UseVisualStyleBackColor = true;
			this.mProcessButton.Click += new System.EventHandler(this.mProcessButton_Click);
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
			// mProgress
			// 
			this.mProgress.Active = false;
			this.mProgress.Color = System.Drawing.Color.CornflowerBlue;
			this.mProgress.InnerCircleRadius = 5;
			this.mProgress.Location = new System.Drawing.Point(12, 10);
			this.mProgress.Name = "mProgress";
			this.mProgress.NumberSpoke = 12;
			this.mProgress.OuterCircleRadius = 11;
			this.mProgress.RotationSpeed = 100;
			this.mProgress.Size = new System.Drawing.Size(32, 32);
			this.mProgress.SpokeThickness = 2;
			this.mProgress.StylePreset = Jaltetor.TechWriter.Common.LoadingCircle.StylePresets.MacOSX;
			this.mProgress.TabIndex = 7;
			this.mProgress.Visible = false;
			// 
			// ImportProcessPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mProgress);
			this.Controls.Add(this.mMessageLabel);
			this.Controls.Add(this.mResultLabel);
			this.Controls.Add(this.mProcessButton);
			this.Controls.Add(this.mErrorIcon);
			this.Controls.Add(this.mSuccessIcon);
			this.Heading = "Ready to Import";
			this.Name = "ImportProcessPage";
			this.Size = new System.Drawing.Size(429, 258);
			this.Summary = "TechWriter is now ready to import your annotations.  Press the 'Start Import' button to begin processing.";
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ImportProcessPage_Layout);
			this.Resize += new System.EventHandler(this.ImportProcessPage_Resize);
			this.ParentChanged += new System.EventHandler(this.ImportProcessPage_ParentChanged);
			((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button mProcessButton;
		private Jaltetor.TechWriter.Common.ExtendedBackgroundWorker mWorker;
		private System.Windows.Forms.Label mResultLabel;
		private System.Windows.Forms.Label mMessageLabel;
		private System.Windows.Forms.PictureBox mSuccessIcon;
		private System.Windows.Forms.PictureBox mErrorIcon;
		private Jaltetor.TechWriter.Common.LoadingCircle mProgress;
	}
}
