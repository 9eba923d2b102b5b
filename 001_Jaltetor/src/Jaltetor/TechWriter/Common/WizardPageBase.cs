/*
 * Serves as the base control for wizard pages, carrying a heading and summary string and a
 * validation hook that subclasses override. NextPageReady keeps a local flag and also pushes each
 * new value to the nearest enclosing WizardDialog, which ParentWizard finds by walking up the
 * Parent chain.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    // Base page type for everything that uses a wizard.
    public class WizardPageBase : UserControl
    {
        private bool mNextPageReady;

        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // WizardPage
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WizardPage";
            this.Size = new System.Drawing.Size(270, 184);
            this.ResumeLayout(false);
        }
        public WizardPageBase()
        {
            InitializeComponent();
            // Pages start ready, so a page that never changes the flag never blocks moving on.
            mNextPageReady = true;
        }

        #region Properties
        public string Heading
        {
            get { return mHeading; }
            set { mHeading = value; }
        }
        public string Summary
        {
            get { return mSummary; }
            set { mSummary = value; }
        }
        #endregion

        /// <summary>
        /// The base page always passes; subclasses override this to check their input and report
        /// problems unless suppressMessages is true.
        /// </summary>
        public virtual bool IsValid(bool suppressMessages)
        {
            return true;
        }
        protected void UpdateUI()
        {
        }
        public bool NextPageReady
        {
            get { return mNextPageReady; }
            set
            {
                // The wizard is updated before the local field, so this setter needs the page to
                // already sit inside a WizardDialog; with no such ancestor ParentWizard is null
                // and the call throws before the field changes.
                ParentWizard.NextPageReady = value;
                mNextPageReady = value;
            }
        }
        public WizardDialog ParentWizard
        {
            get
            {
                // A page inside a panel inside a WizardDialog returns the dialog after two steps
                // up; null means the chain ended with no wizard.
                Control parent = Parent;
                while (parent != null)
                {
                    WizardDialog wizard = parent as WizardDialog;
                    if (wizard != null)
                    {
                        return wizard;
                    }
                    parent = parent.Parent;
                }
                return null;
            }
        }
        private string mHeading;
        private string mSummary;
    }
}
