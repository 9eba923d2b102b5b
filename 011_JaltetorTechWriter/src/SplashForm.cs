/*
 * Shows the startup splash screen and sets its labels and buttons from the product and license
 * passed to the constructor. The constructor loads the embedded background image, fills the trial,
 * release and feature labels, and chooses which of the Try, Buy, Exit and Activate buttons appear.
 * The click handlers then act on the same product and license kept in fields. Buy can pass control
 * on to the activation handler, and a successful license update or an accepted choice closes the
 * form, while Cancel and Exit also end the application.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public partial class SplashForm : Form
    {
        private bool mExpired;
        private IProductLicense mLicense;
        private ILicensedProduct mProduct;

        public SplashForm(ILicensedProduct product, IProductLicense license, bool preview)
        {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();

            Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Icons.TechWriterStudioSplash.png");
            Bitmap background = new Bitmap(stream);

            this.mSplashPanel.BackgroundImage = background;
            // Any part of the form painted in its own BackColor becomes see-through, so only the
            // panel's image shows and the window looks borderless.
            TransparencyKey = BackColor;

            // Setup the license

            mProduct = product;
            mLicense = license;

            // This text comes from the license provider, and the Registered branch below replaces
            // it with the user name.
            mTrialLabel.Text = TechWriterLicenseProvider.EnforceTrialPeriod(license);

            Version version = assembly.GetName().Version;
            mReleaseLabel.Text = string.Format("Release {0}.{1} Build {2}", version.Minor, version.Revision, version.Build);

            // The Evaluation and BetaTest branches run only when not previewing. In preview the
            // buttons keep their designer state, which is hidden. The Registered branch runs
            // whether or not this is a preview.
            if ((license.LicenseType == LicenseType.Evaluation) &&
                (!preview == true))
            {
                if (license.Cancelled)
                {
                    mTryButton.Text = "Cancel";
                }

                mTryButton.Visible = true;
                mBuyButton.Visible = true;
                mExitButton.Visible = true;
                mActivateButton.Visible = true;

            }
            else if ((license.LicenseType == LicenseType.BetaTest) &&
                (!preview == true))
            {
                if (license.Cancelled)
                {
                    mTryButton.Text = "Cancel";
                }
                else
                {
                    mTryButton.Text = "Continue";
                    // The extra 30 pixels make room for the longer "Continue" text.
                    mTryButton.Width += 30;
                }

                mTryButton.Visible = true;
                mBuyButton.Visible = false;
                mExitButton.Visible = true;
                mActivateButton.Visible = false;
            }
            else if (license.LicenseType == LicenseType.Registered)
            {
                mTrialLabel.Text = "Licensed to " + license.UserName;
                mSupportExpires.Text = "Support expires on " + mProduct.Settings["SupportExpires"];
                mSupportExpires.Visible = true;
            }

            // This is a substring test on the whole code string, so "STE" anywhere in it selects
            // "Complete".
            if (mLicense.FeatureCodes.Contains("STE"))
            {
                mFeatureLabel.Text = "Complete";
            }
            else
            {
                StringBuilder builder = new StringBuilder();

                // Codes are separated by spaces. For example, "DBE WSE" gives "TechWriter for
                // Databases and Web Services". An unrecognised code still adds the prefix or " and
                // " but no name, and an empty string gives just "TechWriter for ".
                string[] featureCodes = mLicense.FeatureCodes.Split(' ');

                foreach (string featureCode in featureCodes)
                {
                    if (builder.Length == 0)
                    {
                        builder.Append("TechWriter for ");
                    }
                    else
                    {
                        builder.Append(" and ");
                    }

                    switch (featureCode)
                    {
                        case "DBE":
                            builder.Append("Databases");
                            break;

                        case "XSE":
                            builder.Append("XML Schemas");
                            break;

                        case "WSE":
                            builder.Append("Web Services");
                            break;
                    }
                }

                mFeatureLabel.Text = builder.ToString();
            }
        }

        public string Status
        {
            get
            {
                return mTrialLabel.Text;
            }

            set
            {
                mTrialLabel.Text = value;
            }
        }

        private void mTryButton_Click(object sender, EventArgs e)
        {
            // The button's text picks the action. The constructor sets "Cancel" when the license
            // is cancelled.
            if (mTryButton.Text == "Cancel")
            {
                Close();

                Application.Exit();
            }
            else
            {
                // When mExpired is set, a message naming either the beta test or the trial period
                // is shown before the form closes.
                if (mExpired)
                {
                    if (mLicense.LicenseType == LicenseType.BetaTest)
                    {
                        MessageBox.Show("The beta test period for this product has expired.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Your trial period for this product has expired.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                Close();
            }
        }

        private void mBuyButton_Click(object sender, EventArgs e)
        {
            // A result of 0 closes the splash. 1928 hands over to the activation handler with the
            // same sender and arguments. Any other value tells the user to order through the
            // website instead.
            int error = TechWriterLicenseProvider.Buy(mProduct, "Standard", mLicense);

            if (error == 0)
            {
                Close();
            }
            else if (error == 1928)
            {
                mActivate_Click(sender, e);
            }
            else
            {
                MessageBox.Show("Unable to launch web browser.\n\nPlease visit www.vendor.example and click on the Buy Now link to start the order process.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void mExit_Click(object sender, EventArgs e)
        {
            Close();

            Application.Exit();
        }

        private void mActivate_Click(object sender, EventArgs e)
        {
            // The license is updated only when the wizard returns OK. If saving fails, the splash
            // stays open with a message, and on success it closes.
            ActivationWizard wizard = new ActivationWizard();
            DialogResult result = wizard.ShowDialog();

            if (result == DialogResult.OK)
            {
                if (!mLicense.Update(mProduct, wizard.LicenseKey, TechWriterLicenseManager.CurrentVersion, wizard.EmailAddress, wizard.ProductCode, wizard.FeatureCodes, wizard.SupportExpires))
                {
                    MessageBox.Show("Failed to save license.");
                }
                else
                {
                    Close();
                }
            }
            wizard.Dispose();
        }
    }
}
