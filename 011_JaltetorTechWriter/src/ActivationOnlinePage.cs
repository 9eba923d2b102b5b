/*
 * Gathers an e-mail address and password on a wizard page and checks them against an account web
 * service before the wizard may continue. IsValid rejects empty fields, then starts the background
 * worker, whose DoWork handler calls ValidateAccount and stores the outcome in mResult. IsValid
 * returns mResult once the worker is no longer busy. While the check runs, the spinner and status
 * label replace the two links, and the finally block swaps them back. Layout records the page and
 * box widths once, and Resize later widens both boxes by the amount the page has grown.
 */
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Account;
using System;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
    public partial class ActivationOnlinePage : WizardPageBase
    {
        /// <summary>
        /// Zero means the first Layout event has not run yet; Resize does nothing until then.
        /// </summary>
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;
        /// <summary>
        /// Width of the e-mail box at first layout; both boxes are sized from this base.
        /// </summary>
        private int mOriginalBoxWidth;
        /// <summary>
        /// Written by the worker thread in mWorker_DoWork and read by IsValid after IsBusy turns
        /// false.
        /// </summary>
        private bool mResult = false;

        public ActivationOnlinePage()
        {
            InitializeComponent();

            // For this license type the address comes from the license user name and is locked
            // against editing.
            if (MainForm.License.LicenseType == LicenseType.LimitedVolume)
            {
                mEmailBox.Text = MainForm.License.UserName;
                mEmailBox.ReadOnly = true;
            }
        }

        /// <summary>
        /// Returns true only when both fields are non-empty and the service authenticates them;
        /// because of the finally block, every return restores the links and hides the progress
        /// display.
        /// </summary>
        public override bool IsValid(bool suppressMessages)
        {
            mProgress.Active = mProgress.Visible = mResultLabel.Visible = true;
            mForgotLoginLink.Visible = mCreateAccountLink.Visible = false;
            mResultLabel.Text = "Validating account ...";

            try
            {
                if (mEmailBox.Text.Length == 0)
                {
                    if (!suppressMessages)
                    {
                        MessageBox.Show("Please enter the e-mail address for your Jaltetor account.", "Missing E-mail Address", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        mEmailBox.Focus();
                    }
                    return false;
                }
                if (mPasswordBox.Text.Length == 0)
                {
                    if (!suppressMessages)
                    {
                        MessageBox.Show("Please enter the password for your Jaltetor account.", "Missing Password", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        mPasswordBox.Focus();
                    }
                    return false;
                }
                // Polls every 200 ms while pumping messages with DoEvents, so the spinner keeps
                // animating, yet the caller does not get a result until the worker is done.
                mWorker.RunWorkerAsync();
                while (mWorker.IsBusy)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();
                }
                return mResult;
            }
            finally
            {
                mProgress.Active = mProgress.Visible = mResultLabel.Visible = false;
                mForgotLoginLink.Visible = mCreateAccountLink.Visible = true;
            }
        }

        public string EmailAddress
        {
            get { return mEmailBox.Text; }
        }

        public string Password
        {
            get { return mPasswordBox.Text; }
        }

        /// <summary>
        /// Sends the credentials to the account service through the system default proxy when the
        /// client has none, using the current user's credentials for the proxy. Returns false when
        /// the response reports failure or a WebException or SoapException is caught; other
        /// exceptions propagate to the caller.
        /// </summary>
        private bool ValidateAccount(string emailAddress, string password, bool suppressMessages)
        {
            Account.Account lAccount = new Account.Account();
            if (lAccount.Proxy == null)
            {
                lAccount.Proxy = System.Net.WebRequest.DefaultWebProxy;
            }
            if (lAccount.Proxy != null)
            {
                lAccount.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            }
            lAccount.UserAgent = "TECHWRITER";

            try
            {
                AuthenticateResponseType lResponse = lAccount.Authenticate(new AuthenticateRequestType()
                {
                    AuthenticateEmailAddress = emailAddress,
                    AuthenticatePassword = password
                });
                if (!lResponse.AuthenticateSuccessful)
                {
                    if (!suppressMessages)
                    {
                        MessageBox.Show(lResponse.AuthenticateMessage, "Unable to verify account", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // When called from the worker thread InvokeRequired is true, so focus is
                        // set only when running on the UI thread.
                        if (!mPasswordBox.InvokeRequired)
                        {
                            mPasswordBox.Focus();
                        }
                    }
                }

                return lResponse.AuthenticateSuccessful;
            }
            catch (System.Net.WebException)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("An unexpected error occurred trying to verify your account.  " +
                            "Please verify your account information and try again. If the problem persists, " +
                            "please contact Jaltetor Support (support@jaltetor.example).", "Unable to verify account", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    mPasswordBox.Focus();
                }
                return false;
            }
            catch (System.Web.Services.Protocols.SoapException)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("An unexpected error occurred trying to verify your account.  " +
                            "Please verify your account information and try again. If the problem persists, " +
                            "please contact Jaltetor Support (support@jaltetor.example).", "Unable to verify account", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    mPasswordBox.Focus();
                }
                return false;
            }
        }

        private void ActivationOnlinePage_Resize(object sender, EventArgs e)
        {
            // Example: with a page first laid out 350 wide and 313-wide boxes, resizing the page
            // to 400 makes both boxes 363 wide.
            if (mOriginalHeight != 0)
            {
                int lWidthDiff = Width - mOriginalWidth;

                mPasswordBox.Width = mEmailBox.Width = mOriginalBoxWidth + lWidthDiff;
            }
        }

        private void ActivationOnlinePage_Layout(object sender, LayoutEventArgs e)
        {
            // Only the first layout is captured, so later layouts leave the base sizes untouched.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;

                mOriginalBoxWidth = mEmailBox.Width;
            }
        }

        private void mForgotLoginLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainForm.ShowWebPage("https://www.jaltetor.example/account/forgot-password.aspx");
        }

        private void mCreateAccountLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainForm.ShowWebPage("https://www.jaltetor.example/account/create-login.aspx");
        }

        /// <summary>
        /// Runs on the worker thread and passes false, so failure messages are always shown during
        /// a check started by IsValid.
        /// </summary>
        private void mWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            mResult = ValidateAccount(mEmailBox.Text, mPasswordBox.Text, false);
        }
    }
}
