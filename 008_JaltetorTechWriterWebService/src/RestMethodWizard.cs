/*
 * Runs a four-page dialog that defines one REST method, with every page working on the same
 * RestSourceMethod and two of them also on the RestSource. The order of the page list sets the
 * navigation, and moving forward rebinds the sample and authentication pages to the shared method
 * when they are entered. The dialog title comes from the parameterless constructor, which the main
 * constructor calls first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService {
    public class RestMethodWizard : WizardDialog {
        private System.ComponentModel.IContainer components = null;

        // declare the wizard pages
        private RestAuthenticationPage mAuthenticationPage;
        private RestSamplePage mSamplePage;
        private RestMethodPage mSourcePage;
        private VerifyRestMethodPage mVerifyPage;      
      
        // declare output object
        Output mOutput;

        // method object
        RestSourceMethod mMethod = null;
        RestSource mSource = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // RestMethodWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 388);
            this.FinishEnabled = true;
            this.Name = "RestMethodWizard";
            this.Text = "AddDatabaseWizard";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent and sets the title before any page is built.
        /// Because every page is given the same method object, changes made on one page are visible
        /// to the pages after it.
        /// </summary>
        public RestMethodWizard(RestSource source, RestSourceMethod method) : this() {
            // get our wizard data
            this.mSource = source;
            this.mMethod = method;

            // create the wizard pages
            this.mAuthenticationPage = new RestAuthenticationPage(method);
            this.mSourcePage = new RestMethodPage(source, method);
            this.mSamplePage = new RestSamplePage(method);
            this.mVerifyPage = new VerifyRestMethodPage(source, method);

            // wire up pages with next pointers
            this.Pages = new List<WizardPageBase>();
            // The order of this list, not the order of the field declarations, sets the page
            // sequence: source, sample, authentication, verify.
            this.Pages.Add(mSourcePage);
            this.Pages.Add(mSamplePage);
            this.Pages.Add(mAuthenticationPage);           
            this.Pages.Add(mVerifyPage);

            // start the wizard
            this.CurrentPageIndex = 0;
        }

        public RestMethodWizard() {
            InitializeComponent();
            this.FinishEnabled = true;
            // This title replaces the Text that InitializeComponent assigned.
            this.Text = "Define REST Method";
        }

        public override void OnPageNext() {
            base.OnPageNext();

            // now see if we are at the method page
            if (((this.CurrentPageIndex == this.Pages.IndexOf(this.mSamplePage)))) {
                this.mSamplePage.Bind(this.mMethod);
            }
            // see if we are at the authentication page
            else if (((this.CurrentPageIndex == this.Pages.IndexOf(this.mAuthenticationPage)))) {
                this.mAuthenticationPage.Bind(this.mMethod);
            }     
        }

        public override void OnFinish() {
            base.OnFinish();
        }

#region Properties
        public Output Output {
            get { return mOutput; }
            set { mOutput = value; }
        }
        #endregion
    }
}
