using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Activation;
using System.Security.Cryptography;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public partial class ActivationOnlineProcessPage
    {
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationOnlineProcessPage));
            this.mReadyLabel = new System.Windows.Forms.Label();
            this.mProgress = new Jaltetor.TechWriter.Common.LoadingCircle();
            this.mResultLabel = new System.Windows.Forms.Label();
            this.mErrorIcon = new System.Windows.Forms.PictureBox();
            this.mSuccessIcon = new System.Windows.Forms.PictureBox();
            this.mWorker = new Jaltetor.TechWriter.Common.ExtendedBackgroundWorker();
            this.mReadyDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mReadyLabel
            // 
            this.mReadyLabel.AutoSize = true;
            this.mReadyLabel.Location = new System.Drawing.Point(17, 15);
            this.mReadyLabel.Name = "mReadyLabel";
            this.mReadyLabel.Size = new System.Drawing.Size(92, 13);
            this.mReadyLabel.TabIndex = 0;
            this.mReadyLabel.Text = "Ready to Activate";
            // 
            // mProgress
            // 
            this.mProgress.Active = false;
            this.mProgress.Color = System.Drawing.Color.CornflowerBlue;
            this.mProgress.InnerCircleRadius = 5;
            this.mProgress.Location = new System.Drawing.Point(20, 135);
            this.mProgress.Name = "mProgress";
            this.mProgress.NumberSpoke = 12;
            this.mProgress.OuterCircleRadius = 11;
            this.mProgress.RotationSpeed = 100;
            this.mProgress.Size = new System.Drawing.Size(32, 32);
            this.mProgress.SpokeThickness = 2;
            this.mProgress.StylePreset = Jaltetor.TechWriter.Common.LoadingCircle.StylePresets.MacOSX;
            this.mProgress.TabIndex = 11;
            this.mProgress.Visible = false;
            // 
            // mResultLabel
            // 
            this.mResultLabel.AutoSize = true;
            this.mResultLabel.Location = new System.Drawing.Point(58, 146);
            this.mResultLabel.Name = "mResultLabel";
            this.mResultLabel.Size = new System.Drawing.Size(0, 13);
            this.mResultLabel.TabIndex = 8;
            // 
            // mErrorIcon
            // 
            this.mErrorIcon.Image = ((System.Drawing.Image)(resources.GetObject("mErrorIcon.Image")));
            this.mErrorIcon.Location = new System.Drawing.Point(20, 135);
            this.mErrorIcon.Name = "mErrorIcon";
            this.mErrorIcon.Size = new System.Drawing.Size(32, 32);
            this.mErrorIcon.TabIndex = 10;
            this.mErrorIcon.TabStop = false;
            this.mErrorIcon.Visible = false;
            // 
            // mSuccessIcon
            // 
            this.mSuccessIcon.Image = ((System.Drawing.Image)(resources.GetObject("mSuccessIcon.Image")));
            this.mSuccessIcon.Location = new System.Drawing.Point(20, 135);
            this.mSuccessIcon.Name = "mSuccessIcon";
            this.mSuccessIcon.Size = new System.Drawing.Size(32, 32);
            this.mSuccessIcon.TabIndex = 9;
            this.mSuccessIcon.TabStop = false;
            this.mSuccessIcon.Visible = false;
            // 
            // mWorker
            // 
            this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
            // 
            // mReadyDescription
            // 
            this.mReadyDescription.AutoSize = true;
            this.mReadyDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.mReadyDescription.Location = new System.Drawing.Point(17, 33);
            this.mReadyDescription.Name = "mReadyDescription";
            this.mReadyDescription.Size = new System.Drawing.Size(243, 13);
            this.mReadyDescription.TabIndex = 12;
            this.mReadyDescription.Text = "Click the \'Finish\' button to complete the activation.";
            // 
            // ActivationOnlineProcessPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mReadyDescription);
            this.Controls.Add(this.mProgress);
            this.Controls.Add(this.mResultLabel);
            this.Controls.Add(this.mErrorIcon);
            this.Controls.Add(this.mSuccessIcon);
            this.Controls.Add(this.mReadyLabel);
            this.Heading = "Online Activation";
            this.Name = "ActivationOnlineProcessPage";
            this.Size = new System.Drawing.Size(350, 220);
            this.Summary = "Click the \'Finish\' button to complete the activation.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ActivationOnlinePage_Layout);
            this.Resize += new System.EventHandler(this.ActivationOnlinePage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label mReadyLabel;
        private Jaltetor.TechWriter.Common.LoadingCircle mProgress;
        private System.Windows.Forms.Label mResultLabel;
        private System.Windows.Forms.PictureBox mErrorIcon;
        private System.Windows.Forms.PictureBox mSuccessIcon;
        private Jaltetor.TechWriter.Common.ExtendedBackgroundWorker mWorker;
        private System.Windows.Forms.Label mReadyDescription;
    }
}
