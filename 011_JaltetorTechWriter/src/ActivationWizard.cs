using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter {
    public class ActivationWizard : WizardDialog {
        ActivationSerialNumberPage mActivationSerialNumberPage;
        ActivationTypePage mActivationTypePage;
        ActivationOnlinePage mActivationOnlinePage;
        ActivationOnlineProcessPage mActivationOnlineProcessPage;
        ActivationManualPage mActivationManualPage;
        ActivationManualProcessPage mActivationManualProcessPage;
        Project mProject;

        private System.ComponentModel.IContainer components = null;

        public ActivationWizard(Project project)
            : this() {
            mProject = project;
        }

        /// <summary>
        /// Constructs a dialog for activating a license for the current project.
        /// </summary>
        public ActivationWizard() {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Define all pages of the activation wizard
            mActivationSerialNumberPage = new ActivationSerialNumberPage();
            mActivationTypePage = new ActivationTypePage();
            mActivationOnlinePage = new ActivationOnlinePage();
            mActivationOnlineProcessPage = new ActivationOnlineProcessPage();
            mActivationManualPage = new ActivationManualPage();
            mActivationManualProcessPage = new ActivationManualProcessPage();

            // Initialize wizard to first page of list of pages
            this.Pages = new List<WizardPageBase>();
            // The page order fixes the indices 0 to 5 that OnPageNext and OnPageBack test.
            // Reordering these lines breaks the branch skipping.
            this.Pages.Add(mActivationSerialNumberPage);
            this.Pages.Add(mActivationTypePage);
            this.Pages.Add(mActivationOnlinePage);
            this.Pages.Add(mActivationOnlineProcessPage);
            this.Pages.Add(mActivationManualPage);
            this.Pages.Add(mActivationManualProcessPage);
            // Finish stays off until the last page of either branch is reached, overriding the
            // designer's true.
            this.FinishEnabled = false;

            // Update name of wizard to fit the task and show first page
            this.CurrentPageIndex = 0;
            // The title is fixed when the wizard is built, from the licence type at that moment.
            if (MainForm.License.LicenseType == LicenseType.Starter) {
                this.Text = "Upgrade TechWriter License";
            }
            else {
                this.Text = "Activate TechWriter License";
            }
        }

        // The license key and product code properties enable the wizard to output
        // the user selections from side-effects of the wizard execution.  This
        // enables the ActivateDialog to execute the wizard without showing the wizard
        // but still display the right license key for replacement
        public String ProductCode {
            get {
                // A trial-extension code returns fixed values here and in the properties below,
                // because the later pages were never filled in.
                if (mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:"))
                    return "TECHWRITER";

                // The chosen activation type decides which process page holds the results.
                if (mActivationTypePage.IsManual) {
                    return mActivationManualProcessPage.ProductCode;
                }
                else {
                    return mActivationOnlineProcessPage.ProductCode;
                }
            }
        }

        // The license key and product code properties enable the wizard to output
        // the user selections from side-effects of the wizard execution.  This
        // enables the ActivateDialog to execute the wizard without showing the wizard
        // but still display the right license key for replacement
        public String LicenseKey {
            get {
                if (mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:"))
                    return mActivationSerialNumberPage.SerialNumber;

                if (mActivationTypePage.IsManual) {
                    return mActivationManualProcessPage.LicenseKey;
                }
                else {
                    return mActivationOnlineProcessPage.LicenseKey;
                }
            }

        }

        public string FeatureCodes {
            get {
                if (mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:"))
                    return "STE";

                if (mActivationTypePage.IsManual) {
                    return mActivationManualProcessPage.FeatureCodes;
                }
                else {
                    return mActivationOnlineProcessPage.FeatureCodes;
                }
            }
        }

        public string EmailAddress {
            get {
                if (mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:"))
                    return "Trial";

                if (mActivationTypePage.IsManual) {
                    return mActivationManualProcessPage.EmailAddress;
                }
                else {
                    // For online activation the address comes from what the user typed, not from
                    // the process page.
                    return mActivationOnlinePage.EmailAddress;
                }
            }
        }

        public string SupportExpires {
            get {
                if (mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:"))
                    return DateTime.Now.ToString("yyyy-MM-dd");

                if (mActivationTypePage.IsManual) {
                    return mActivationManualProcessPage.SupportExpires;
                }
                else {
                    return mActivationOnlineProcessPage.SupportExpires;
                }
            }
        }

        public override void OnFinish() {
            // The licence type is tested before the reset prefix, so a Starter licence always gets
            // the upgrade message.
            if (MainForm.License.LicenseType == LicenseType.Starter) {
                MessageBox.Show("Your TechWriter license has been successfully upgraded.", "Upgrade Complete",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else {
                if (mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:")) {
                    MessageBox.Show("Your TechWriter Trial Period has been successfully extended.", "Extension Complete",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else {
                    MessageBox.Show("Your TechWriter license has been successfully activated.", "Activation Complete",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            base.OnFinish();
        }

        public override void OnPageNext() {
            // If the trial extension code was entered, skip the other wizard pages and apply changes
            if (this.CurrentPageIndex == 0 && mActivationSerialNumberPage.SerialNumber.StartsWith("RESET:")) {
                this.LastPage = true;
                OnFinish();
            } else {

                // The base call moves one page forward, and the switch acts on the page just
                // reached, by its index.
                base.OnPageNext();

                // The ActivationType, ActivationOnline, or ActivationManual page was displayed
                switch (this.CurrentPageIndex) {
                    // After ActionType page
                    case 2:
                        // Arriving at the online page (2) with manual chosen, two more steps go
                        // past pages 2 and 3 to the manual page: 2 → 3 → 4.
                        if (mActivationTypePage.IsManual) {
                            // Skip the online pages if activation is manual
                            base.OnPageNext();
                            base.OnPageNext();
                        }
                        break;

                    // After ActivationOnline page
                    case 3:
                        // Online process page reached: it gets the serial and the credentials from
                        // the online page before it runs.
                        mActivationOnlineProcessPage.Bind(
                            mActivationSerialNumberPage.SerialNumber,
                            mActivationOnlinePage.EmailAddress,
                            mActivationOnlinePage.Password
                        );
                        this.FinishEnabled = true;
                        this.LastPage = true;
                        break;

                    // After ActivationManualProcess page
                    case 5:
                        this.FinishEnabled = true;
                        this.LastPage = true;
                        break;
                }
            }
        }


        public override void OnPageBack() {
            // Backing out of the manual page (4) lands on the online process page (3). Two more
            // steps return to the type page: 4 → 3 → 2 → 1. The online flow never reaches page 4.
            base.OnPageBack();

            // Skip the online pages if activation is manual
            if (this.CurrentPageIndex == 3) {
                base.OnPageBack();
                base.OnPageBack();
            }
        }


        #region WinForms Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize Component Method
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ActivationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 354);
            this.FinishEnabled = true;
            this.Name = "ActivationWizard";
            this.Text = "Activate TechWriter";
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
