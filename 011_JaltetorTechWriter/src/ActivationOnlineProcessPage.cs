/*
 * Runs the online activation step of a wizard. Bind stores the account details and serial number,
 * and IsValid, called when the page is validated, starts the background worker and keeps
 * processing window messages until it finishes. The worker's DoWork handler calls ActivateProduct,
 * which builds the request and sends it through the web service proxy. On success it fills the
 * license key, support expiry and feature codes that the read-only properties expose. The outcome
 * comes back through the shared mResult field, so those properties mean something only after
 * IsValid has returned true.
 */
using Jaltetor.TechWriter.Activation;
using Jaltetor.TechWriter.Common;
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
    public partial class ActivationOnlineProcessPage : WizardPageBase
	{
        /// <summary>
        /// Page size recorded on the first layout; zero means nothing has been recorded yet.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private string mSerialNumber;
        /// <summary>
        /// Written by mWorker_DoWork on the worker thread and read by IsValid once the worker is no
        /// longer busy.
        /// </summary>
        private bool mResult;
        /// <summary>
        /// The key, support expiry and feature codes are filled only when the service reports
        /// success, so after a failure they still hold null or the values from an earlier success.
        /// </summary>
        private string mLicenseKey;
        private string mProductCode;
        private string mSupportExpires;
        private string mEmailAddress;
        private string mPassword;
        private string mFeatureCodes;

        public string SupportExpires
        {
            get { return mSupportExpires; }
        }
        public string LicenseKey
        {
            get { return mLicenseKey; }
        }
        public string ProductCode
        {
            get { return mProductCode; }
        }
        public string FeatureCodes
        {
            get { return mFeatureCodes; }
        }

        public ActivationOnlineProcessPage()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Must run before IsValid, because the worker reads these fields. It also hides the
        /// spinner and result label left over from an earlier attempt.
        /// </summary>
        public void Bind(string serialNumber, string emailAddress, string password)
        {
            mSerialNumber = serialNumber;
            mEmailAddress = emailAddress;
            mPassword = password;

            mProgress.Active = mProgress.Visible = mResultLabel.Visible = false;
        }

        /// <summary>
        /// Blocks the caller until activation ends, but sleeps in 200 ms steps and calls DoEvents
        /// between them, so the spinner keeps animating and the page still repaints. The finally
        /// block hides the progress display whether the wait ends normally or by an exception.
        /// </summary>
        public override bool IsValid(bool suppressMessages)
        {
            mProgress.Active = mProgress.Visible = mResultLabel.Visible = true;
            mResultLabel.Text = "Activating license ...";
            try
            {
                mWorker.RunWorkerAsync();
                while (mWorker.IsBusy)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                }

                return mResult;
            }
            finally
            {
                mProgress.Active = mProgress.Visible = mResultLabel.Visible = false;
            }
        }

        /// <summary>
        /// Runs on the worker thread. When the proxy has none set, it uses the system default
        /// proxy, and it gives the proxy the logged-on user's credentials. Returns the service's
        /// success flag. Web and SOAP exceptions become a warning box and false; any other
        /// exception propagates out of the worker.
        /// </summary>
        private bool ActivateProduct(string emailAddress, string password, string serialNumber)
        {
            Jaltetor.TechWriter.Activation.Activation activation = new Jaltetor.TechWriter.Activation.Activation();
            if (activation.Proxy == null)
                activation.Proxy = WebRequest.DefaultWebProxy;

            if (activation.Proxy != null)
                activation.Proxy.Credentials = CredentialCache.DefaultCredentials;

            activation.UserAgent = "TECHWRITER";

            try
            {
                ActivateRequestType request = new ActivateRequestType();
                // Lower-cased with the invariant culture, so the same address gives the same
                // string whatever the machine's locale.
                request.ActivateRegisteredEmailAddress = emailAddress.ToLowerInvariant();
                request.ActivateRegisteredPassword = password;
                request.ActivateMachineID = MachineFingerPrint.Value(2);
                request.ActivateSerialNumber = serialNumber;
                // Identifies the installation as user@machine, for example "jdoe@PC01".
                request.ActivateInstallName = Environment.UserName + "@" + Environment.MachineName;
                // The product code comes from validating the serial number locally, and it stays
                // set even if the activation then fails.
                mProductCode = request.ActivateProductCode = TechWriterLicenseManager.ValidateSerialNumber(serialNumber);

                ActivateResponseType response = activation.Activate(request);

                if (!response.ActivateSuccessful)
                {
                    MessageBox.Show(response.ActivateMessage, "Unable to activate your license", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    mLicenseKey = response.ActivateLicenseKey;
                    mSupportExpires = response.ActivateSupportExpires;
                    mFeatureCodes = response.ActivateFeatureCodes;
                }

                return response.ActivateSuccessful;
            }
            catch(System.Net.WebException)
            {
                MessageBox.Show("An unexpected error occurred trying to activate your license.  Please verify your license information and try again. If the problem persists, please contact Jaltetor Support (support@vendor.example).", "Unable to verify account", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            catch(SoapException)
            {
                MessageBox.Show("An unexpected error occurred trying to activate your license.  Please verify your license information and try again. If the problem persists, please contact Jaltetor Support (support@vendor.example).", "Unable to verify account", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

        }

        private void ActivationOnlinePage_Resize(object sender, EventArgs e)
        {   
            if ( mOriginalHeight != 0 )
            {
                int currentHeight = Height;
                int currentWidth = Width;
            }
        }

        /// <summary>
        /// Records the size only on the first layout event, because mOriginalHeight is zero only
        /// until then.
        /// </summary>
        private void ActivationOnlinePage_Layout(object sender, LayoutEventArgs e)
        {
            if ( mOriginalHeight == 0 )
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;

            }
        }
        /// <summary>
        /// Its only output is mResult, which IsValid returns after the worker stops.
        /// </summary>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            mResult = ActivateProduct(mEmailAddress, mPassword, mSerialNumber);
        }
    }
}
