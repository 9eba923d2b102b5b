/*
 * Wizard page where the user pastes a manually issued license key. IsValid parses and checks that
 * key, and on success exposes its decoded parts through read-only properties. The key is five
 * dot-separated segments: four Base64 fields, then a final key.
 * TechWriterLicenseManager.ValidateLicense checks that final key against this machine's
 * fingerprint together with the four decoded fields. The Layout and Resize handlers share the
 * recorded original sizes so the key box widens and narrows with the page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Jaltetor.TechWriter.Common;


namespace Jaltetor.TechWriter 
{
    public class ActivationManualProcessPage : WizardPageBase
	{
        System.ComponentModel.IContainer components = null;
		private TextBox mKeyBox;
		private Label mKeyLabel;

        /// <summary>
        /// Recorded by the first Layout event; zero means nothing is recorded yet, and Resize does
        /// nothing until then.
        /// </summary>
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;
        private int mOriginalBoxWidth = 0;
		/// <summary>
		/// These fields are set by IsValid once ValidateLicense accepts the key, and stay null
		/// before that.
		/// </summary>
		private string mEmailAddress;
		private string mLicenseKey;
		private string mProductCode;
		private string mFeatureCodes;
		private string mSupportExpires;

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
			this.mKeyBox = new System.Windows.Forms.TextBox();
			this.mKeyLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mKeyBox
			// 
			this.mKeyBox.Location = new System.Drawing.Point(20, 40);
			this.mKeyBox.Multiline = true;
			this.mKeyBox.Name = "mKeyBox";
			this.mKeyBox.Size = new System.Drawing.Size(313, 135);
			this.mKeyBox.TabIndex = 3;
			this.mKeyBox.UseSystemPasswordChar = true;
			// 
			// mKeyLabel
			// 
			this.mKeyLabel.AutoSize = true;
			this.mKeyLabel.Location = new System.Drawing.Point(17, 24);
			this.mKeyLabel.Name = "mKeyLabel";
			this.mKeyLabel.Size = new System.Drawing.Size(65, 13);
			this.mKeyLabel.TabIndex = 2;
			this.mKeyLabel.Text = "License Key";
			// 
			// ActivationManualProcessPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mKeyBox);
			this.Controls.Add(this.mKeyLabel);
			this.Heading = "Manual Activation";
			this.Name = "ActivationManualProcessPage";
			this.Size = new System.Drawing.Size(350, 242);
			this.Summary = "To complete the activation please provide the license key that was issued by the" +
				" manual activation page.";
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ActivationManualProcessPage_Layout);
			this.Resize += new System.EventHandler(this.ActivationManualProcessPage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ActivationManualProcessPage()
            : base() 
        {
			InitializeComponent();
        }

		public string LicenseKey
		{
			get {return mLicenseKey;}
		}

		public string ProductCode
		{
			get {return mProductCode;}
		}

		public string FeatureCodes
		{
			get {return mFeatureCodes;}
		}

		public string EmailAddress
		{
			get {return mEmailAddress;}
		}

		public string SupportExpires
		{
			get {return mSupportExpires;}
		}

        /// <summary> 
        /// Determine if the user input is valid
        /// </summary>
        public override bool IsValid(bool suppressMessages)
        {
			// Empty input is the only failure that moves focus back to the key box.
			if(mKeyBox.Text.Length == 0)
			{
				if(!suppressMessages)
					MessageBox.Show("The license key provided is not valid.  " +
						"Please verify that the key matches the one provided during manual activation.",
						"Invalid License Key", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
				
				mKeyBox.Focus();
				return false;
			}

			// For example "a.b.c.d.key" gives parts 0-3 as Base64 fields and part 4 as the key; a
			// key with one extra dot splits into six parts and is rejected.
			string[] parts = mKeyBox.Text.Split('.');

			if(parts.Length != 5)
			{
				if(!suppressMessages)
					MessageBox.Show("The license key provided is not valid.  " +
						"Please verify that the key matches the one provided during manual activation.",
						"Invalid License Key", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

				return false;
			}


			// Index 0 holds the machine fingerprint value, so decoded part n lands at index n+1.
			// The assignments after the license check rely on this order.
			List<string> fingerPrint = new List<string>();
			fingerPrint.Add(MachineFingerPrint.Value(2));

			for(int index = 0; index < 4; index++)
			{
				try
				{
					// Convert.FromBase64String throws FormatException on malformed input, which is
					// caught here and reported as an invalid key.
					fingerPrint.Add(DecodeFrom64(parts[index]));
				}
				catch(FormatException)
				{
					if(!suppressMessages)
						MessageBox.Show("The license key provided is not valid.  " +
							"Please verify that the key matches the one provided during manual activation.",
							"Invalid License Key", 
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

					return false;
				}
			}

			string suppliedKey = parts[4];

			if(!TechWriterLicenseManager.ValidateLicense(suppliedKey, fingerPrint))
			{
				if(!suppressMessages)
					MessageBox.Show("The license key provided is not valid.  " +
						"Please verify that the key matches the one provided during manual activation.",
						"Invalid License Key", 
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

				return false;
			}

			// Store the results for the licenser class
			mProductCode		= fingerPrint[1];
			mFeatureCodes		= fingerPrint[2];
			mSupportExpires		= fingerPrint[3];
			// These fields are assigned before the e-mail check, so they keep the new values even
			// when that check returns false.
			mEmailAddress		= fingerPrint[4];
			mLicenseKey			= suppliedKey;

			// Verify that if this license is replacing an existing one that
			// the e-mail addresses match
			if(MainForm.License.LicenseType == LicenseType.Demo && MainForm.License.UserName != mEmailAddress)
			{
				if(!suppressMessages)
					MessageBox.Show("License upgraded with wrong e-mail address.  In order to upgrade your existing license, you must use the same email address: " + MainForm.License.UserName,
						"Upgrade E-mail Address Mismatch",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					
				return false;
			}

			return true;
        }

		/// <summary>
		/// Decodes Base64 to bytes and reads them as UTF-16 little-endian (Encoding.Unicode), so
		/// the encoded fields must use that same encoding.
		/// </summary>
		private static string DecodeFrom64(string encodedData) 
		{
			byte[] todecode_byte = Convert.FromBase64String(encodedData);
			string result = Encoding.Unicode.GetString(todecode_byte);
			return result;
		}

        private void ActivationManualProcessPage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight == 0)
                return;

            // Example: if the page grows from 350 to 450 wide and the box started at 313, the box
            // becomes 313 + 100 = 413; narrowing subtracts the same way. Height is never used
            // here.
            int widthDifference = this.Width - mOriginalWidth;
            mKeyBox.Width = mKeyBox.Width = mOriginalBoxWidth + widthDifference;
        }

        private void ActivationManualProcessPage_Layout(object sender, LayoutEventArgs e)
        {
            // Only the first layout is captured, so later layouts cannot overwrite the baseline
            // that Resize measures from.
            if (mOriginalHeight != 0)
                return;

            mOriginalHeight = this.Height;
            mOriginalWidth = this.Width;

            mOriginalBoxWidth = mKeyBox.Width;
		}
    }
}
