namespace Jaltetor.TechWriter.WebService
{
	partial class VerifyRestMethodPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerifyRestMethodPage));
			this.mVerifyButton = new System.Windows.Forms.Button();
			this.mWorker = new Jaltetor.TechWriter.Common.ExtendedBackgroundWorker();
			this.mResultLabel = new System.Windows.Forms.Label();
			this.mMessageLabel = new System.Windows.Forms.Label();
			this.mSuccessIcon = new System.Windows.Forms.PictureBox();
			this.mErrorIcon = new System.Windows.Forms.PictureBox();
			this.mVerifyProgress = new Jaltetor.TechWriter.Common.LoadingCircle();
			this.mResponseBox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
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
			// mResponseBox
			// 
			this.mResponseBox.Location = new System.Drawing.Point(14, 87);
			this.mResponseBox.Multiline = true;
			this.mResponseBox.Name = "mResponseBox";
			this.mResponseBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.mResponseBox.Size = new System.Drawing.Size(404, 158);
			this.mResponseBox.TabIndex = 9;
			// 
			// VerifyRestMethodPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mResponseBox);
			this.Controls.Add(this.mVerifyProgress);
			this.Controls.Add(this.mMessageLabel);
			this.Controls.Add(this.mResultLabel);
			this.Controls.Add(this.mVerifyButton);
			this.Controls.Add(this.mErrorIcon);
			this.Controls.Add(this.mSuccessIcon);
			this.Name = "VerifyRestMethodPage";
			this.Size = new System.Drawing.Size(429, 258);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.VerifyConnectionPage_Layout);
			this.Resize += new System.EventHandler(this.VerifyConnectionPage_Resize);
			this.ParentChanged += new System.EventHandler(this.VerifyConnectionPage_ParentChanged);
			((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button mVerifyButton;
		private Jaltetor.TechWriter.Common.ExtendedBackgroundWorker mWorker;
		private System.Windows.Forms.Label mResultLabel;
		private System.Windows.Forms.Label mMessageLabel;
		private System.Windows.Forms.PictureBox mSuccessIcon;
		private System.Windows.Forms.PictureBox mErrorIcon;
		private Jaltetor.TechWriter.Common.LoadingCircle mVerifyProgress;
		private System.Windows.Forms.TextBox mResponseBox;
	}
}
