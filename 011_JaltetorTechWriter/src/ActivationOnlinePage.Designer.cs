using Jaltetor.TechWriter.Common;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
    partial class ActivationOnlinePage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label mEmailLabel;
        private TextBox mEmailBox;
        private TextBox mPasswordBox;
        private Label mPasswordLabel;
        private LinkLabel mForgotLoginLink;
        private LinkLabel mCreateAccountLink;
        private LoadingCircle mProgress;
        private Label mResultLabel;
        private PictureBox mErrorIcon;
        private PictureBox mSuccessIcon;
        private ExtendedBackgroundWorker mWorker;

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
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationOnlinePage));
          this.mEmailBox = new System.Windows.Forms.TextBox();
          this.mEmailLabel = new System.Windows.Forms.Label();
          this.mPasswordBox = new System.Windows.Forms.TextBox();
          this.mPasswordLabel = new System.Windows.Forms.Label();
          this.mForgotLoginLink = new System.Windows.Forms.LinkLabel();
          this.mCreateAccountLink = new System.Windows.Forms.LinkLabel();
          this.mProgress = new LoadingCircle();
          this.mResultLabel = new System.Windows.Forms.Label();
          this.mErrorIcon = new System.Windows.Forms.PictureBox();
          this.mSuccessIcon = new System.Windows.Forms.PictureBox();
          this.mWorker = new ExtendedBackgroundWorker();
          ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).BeginInit();
          this.SuspendLayout();
          // 
          // mEmailBox
          // 
          this.mEmailBox.Location = new System.Drawing.Point(20, 32);
          this.mEmailBox.Name = "mEmailBox";
          this.mEmailBox.Size = new System.Drawing.Size(313, 20);
          this.mEmailBox.TabIndex = 1;
          // 
          // mEmailLabel
          // 
          this.mEmailLabel.AutoSize = true;
          this.mEmailLabel.Location = new System.Drawing.Point(17, 15);
          this.mEmailLabel.Name = "mEmailLabel";
          this.mEmailLabel.Size = new System.Drawing.Size(79, 13);
          this.mEmailLabel.TabIndex = 0;
          this.mEmailLabel.Text = "E-mail Address:";
          // 
          // mPasswordBox
          // 
          this.mPasswordBox.Location = new System.Drawing.Point(20, 89);
          this.mPasswordBox.Name = "mPasswordBox";
          this.mPasswordBox.Size = new System.Drawing.Size(313, 20);
          this.mPasswordBox.TabIndex = 3;
          this.mPasswordBox.UseSystemPasswordChar = true;
          // 
          // mPasswordLabel
          // 
          this.mPasswordLabel.AutoSize = true;
          this.mPasswordLabel.Location = new System.Drawing.Point(17, 72);
          this.mPasswordLabel.Name = "mPasswordLabel";
          this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
          this.mPasswordLabel.TabIndex = 2;
          this.mPasswordLabel.Text = "Password:";
          // 
          // mForgotLoginLink
          // 
          this.mForgotLoginLink.AutoSize = true;
          this.mForgotLoginLink.Location = new System.Drawing.Point(20, 135);
          this.mForgotLoginLink.Name = "mForgotLoginLink";
          this.mForgotLoginLink.Size = new System.Drawing.Size(104, 13);
          this.mForgotLoginLink.TabIndex = 4;
          this.mForgotLoginLink.TabStop = true;
          this.mForgotLoginLink.Text = "I forgot my password";
          this.mForgotLoginLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mForgotLoginLink_LinkClicked);
          // 
          // mCreateAccountLink
          // 
          this.mCreateAccountLink.AutoSize = true;
          this.mCreateAccountLink.Location = new System.Drawing.Point(20, 164);
          this.mCreateAccountLink.Name = "mCreateAccountLink";
          this.mCreateAccountLink.Size = new System.Drawing.Size(95, 13);
          this.mCreateAccountLink.TabIndex = 5;
          this.mCreateAccountLink.TabStop = true;
          this.mCreateAccountLink.Text = "Create an account";
          this.mCreateAccountLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mCreateAccountLink_LinkClicked);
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
          this.mProgress.StylePreset = LoadingCircle.StylePresets.MacOSX;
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
          // ActivationOnlinePage
          //
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.mProgress);
          this.Controls.Add(this.mResultLabel);
          this.Controls.Add(this.mErrorIcon);
          this.Controls.Add(this.mSuccessIcon);
          this.Controls.Add(this.mCreateAccountLink);
          this.Controls.Add(this.mForgotLoginLink);
          this.Controls.Add(this.mPasswordBox);
          this.Controls.Add(this.mPasswordLabel);
          this.Controls.Add(this.mEmailBox);
          this.Controls.Add(this.mEmailLabel);
          this.Heading = "Online Activation";
          this.Name = "ActivationOnlinePage";
          this.Size = new System.Drawing.Size(350, 220);
          this.Summary = "To complete the activation please provide the email address and password you used" +
              " to download the product.";
          this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ActivationOnlinePage_Layout);
          this.Resize += new System.EventHandler(this.ActivationOnlinePage_Resize);
          ((System.ComponentModel.ISupportInitialize)(this.mErrorIcon)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.mSuccessIcon)).EndInit();
          this.ResumeLayout(false);
          this.PerformLayout();

       }

       
        #endregion
    }
}
