/*
 * Wizard page that collects a license serial number and checks it before the wizard moves on. The
 * constructor picks the heading and summary text from the current license type. IsValid rejects an
 * empty box. It accepts a "RESET:" code when the license is a trial and ValidateReset approves it.
 * Otherwise it requires TechWriterLicenseManager.ValidateSerialNumber to return non-null.
 * SerialNumber passes the raw text on to later wizard logic, and the Layout handler records the
 * page's size from its first layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using Jaltetor.TechWriter.Common;


namespace Jaltetor.TechWriter
{
	public class ActivationSerialNumberPage : WizardPageBase
	{
		private System.ComponentModel.IContainer components = null;
		private SaveFileDialog mSaveFileDialog;
		private Label mSerialLabel;
		private TextBox mSerialBox;
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;

        #region Dispose and InitializeComponent Methods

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mSerialLabel = new System.Windows.Forms.Label();
            this.mSerialBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mSerialLabel
            // 
            this.mSerialLabel.AutoSize = true;
            this.mSerialLabel.Location = new System.Drawing.Point(12, 19);
            this.mSerialLabel.Name = "mSerialLabel";
            this.mSerialLabel.Size = new System.Drawing.Size(73, 13);
            this.mSerialLabel.TabIndex = 5;
            this.mSerialLabel.Text = "Serial Number";
            // 
            // mSerialBox
            // 
            this.mSerialBox.Location = new System.Drawing.Point(15, 36);
            this.mSerialBox.Name = "mSerialBox";
            this.mSerialBox.Size = new System.Drawing.Size(361, 20);
            this.mSerialBox.TabIndex = 101;
            // 
            // ActivationSerialNumberPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSerialBox);
            this.Controls.Add(this.mSerialLabel);
            this.Heading = "License to Activate";
            this.Name = "ActivationSerialNumberPage";
            this.Size = new System.Drawing.Size(463, 220);
            this.Summary = "Enter the serial number provided on your purchase receipt..  ";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ActivationSerialNumberPage_Layout);
            this.Resize += new System.EventHandler(this.ActivationSerialNumberPage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public ActivationSerialNumberPage()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

            // Adjust the heading and summary depending on LicenseType
            if (MainForm.License.LicenseType == LicenseType.Starter) {
                this.Heading = "Upgrade Your TechWriter License";
                this.Summary = "Enter the serial number provided on your receipt for purchase of additional features and/or support upgrades.";
            }
            else {
                this.Heading = "Activate Your TechWriter License";
                this.Summary = "Enter the serial number provided on your purchase receipt.";
            }
		}

		public string SerialNumber
		{
			// Returns the text exactly as typed, with no trimming, so callers see the same string
			// that IsValid checked.
			get { return mSerialBox.Text; }
		}

        /// <summary>
        /// When suppressMessages is true, a failure returns false silently and leaves focus alone.
        /// Otherwise a warning is shown and the box is focused so the user can correct it.
        /// </summary>
        public override bool IsValid(bool suppressMessages)
        {
            if (mSerialBox.Text.Length == 0) {
                if (!suppressMessages) {
                    MessageBox.Show(
						"Please enter the serial number from your purchase receipt.", 
						"Missing Serial Number", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning
					);
                    mSerialBox.Focus();
                }
                return false;
            }

            // Support the serial number "RESET:*" if a new version reset code is supplied by the
            // server.
            if (MainForm.License.LicenseType == LicenseType.Trial && mSerialBox.Text.StartsWith("RESET:")) {
                // If ValidateReset rejects the code, control falls through to the ordinary serial
                // number check rather than failing at once. A non-trial license with a "RESET:"
                // text goes straight to that check.
                if (MainForm.License.ValidateReset(mSerialBox.Text)) {
                    return true;
                }
            }

            if (TechWriterLicenseManager.ValidateSerialNumber(mSerialBox.Text) == null) {
                if (!suppressMessages) {
                    MessageBox.Show(
						"Please verify the serial number has been entered exactly as it appears on your purchase receipt.", 
						"Invalid Serial Number", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning
					);
                    mSerialBox.Focus();
                }
                return false;
            }

            return true;
        }


        private void ActivationSerialNumberPage_Resize(object sender, EventArgs e) {
            if (mOriginalHeight != 0) {
                int height = this.Height;
                int width = this.Width;

            }

        }

        private void ActivationSerialNumberPage_Layout(object sender, LayoutEventArgs e) {
            // Zero means no size has been captured yet, so only the first Layout event stores the
            // height and width.
            if (mOriginalHeight == 0) {
                this.mOriginalHeight = this.Height;
                this.mOriginalWidth = this.Width;
            }
        }
    }
}
