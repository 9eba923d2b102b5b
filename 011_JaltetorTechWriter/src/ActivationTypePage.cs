using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Allows the user to specify the type of activation to use.
    /// </summary>
    public class ActivationTypePage : WizardPageBase
    {
        #region Data Members

        private IContainer components;
        private Label mActivationTypeLabel;
        private SaveFileDialog mSaveFileDialog;
        private RadioButton mOnlineActivation;
        private RadioButton mManualActivation;
        private Label mOnlineDescription;
        private Label mManualDescription;
        /// <summary>
        /// Zero means the size has not been recorded yet. The first Layout event fills both fields.
        /// </summary>
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Handles the Resize event of the ActivationTypePage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ActivationTypePage_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Layout event of the ActivationTypePage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LayoutEventArgs"/> instance containing the event data.</param>
        private void ActivationTypePage_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            // Only the first layout records the size, so later resizes leave the stored values
            // unchanged. A height of zero at that point would be recorded again on the next
            // layout.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
            }
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mActivationTypeLabel = new System.Windows.Forms.Label();
            this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mOnlineActivation = new System.Windows.Forms.RadioButton();
            this.mManualActivation = new System.Windows.Forms.RadioButton();
            this.mOnlineDescription = new System.Windows.Forms.Label();
            this.mManualDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mActivationTypeLabel
            // 
            this.mActivationTypeLabel.AutoSize = true;
            this.mActivationTypeLabel.Location = new System.Drawing.Point(12, 11);
            this.mActivationTypeLabel.Name = "mActivationTypeLabel";
            this.mActivationTypeLabel.Size = new System.Drawing.Size(81, 13);
            this.mActivationTypeLabel.TabIndex = 0;
            this.mActivationTypeLabel.Text = "Activation Type";
            // 
            // mOnlineActivation
            // 
            this.mOnlineActivation.AutoSize = true;
            this.mOnlineActivation.Location = new System.Drawing.Point(15, 37);
            this.mOnlineActivation.Name = "mOnlineActivation";
            this.mOnlineActivation.Size = new System.Drawing.Size(153, 17);
            this.mOnlineActivation.TabIndex = 1;
            this.mOnlineActivation.TabStop = true;
            this.mOnlineActivation.Text = "Automatic (Recommended)";
            this.mOnlineActivation.UseVisualStyleBackColor = true;
            // 
            // mManualActivation
            // 
            this.mManualActivation.AutoSize = true;
            this.mManualActivation.Location = new System.Drawing.Point(15, 81);
            this.mManualActivation.Name = "mManualActivation";
            this.mManualActivation.Size = new System.Drawing.Size(60, 17);
            this.mManualActivation.TabIndex = 2;
            this.mManualActivation.TabStop = true;
            this.mManualActivation.Text = "Manual";
            this.mManualActivation.UseVisualStyleBackColor = true;
            // 
            // mOnlineDescription
            // 
            this.mOnlineDescription.AutoSize = true;
            this.mOnlineDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.mOnlineDescription.Location = new System.Drawing.Point(31, 57);
            this.mOnlineDescription.Name = "mOnlineDescription";
            this.mOnlineDescription.Size = new System.Drawing.Size(282, 13);
            this.mOnlineDescription.TabIndex = 3;
            this.mOnlineDescription.Text = "Activate TechWriter online using your Internet connection.";
            // 
            // mManualDescription
            // 
            this.mManualDescription.AutoSize = true;
            this.mManualDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.mManualDescription.Location = new System.Drawing.Point(31, 101);
            this.mManualDescription.Name = "mManualDescription";
            this.mManualDescription.Size = new System.Drawing.Size(198, 13);
            this.mManualDescription.TabIndex = 4;
            this.mManualDescription.Text = "Activate TechWriter using a license key.";
            // 
            // ActivationTypePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mManualDescription);
            this.Controls.Add(this.mOnlineDescription);
            this.Controls.Add(this.mManualActivation);
            this.Controls.Add(this.mOnlineActivation);
            this.Controls.Add(this.mActivationTypeLabel);
            this.Heading = "Activation Type";
            this.Name = "ActivationTypePage";
            this.Size = new System.Drawing.Size(350, 220);
            this.Summary = "Choose the type of activation you wish to use.  ";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ActivationTypePage_Layout);
            this.Resize += new System.EventHandler(this.ActivationTypePage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets whether the manual activation option was selected.
        /// </summary>
        public bool IsManual
        {
            // Returns false both when Automatic is chosen and when nothing is chosen. IsValid
            // tells these two apart.
            get { return mManualActivation.Checked; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new instance of the ActivationTypePage class.
        /// </summary>
        public ActivationTypePage()
        {
            this.InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Overriden message from WizardPageBase class.  Checks that a type of activation
        /// is selected.
        /// </summary>
        /// <param name="suppressMessages">if true the page should not display any validation messages (e.g. from a message box), but should still do the validation.
        /// Use this option when you need to simply check if the page is valid.</param>
        public override bool IsValid(bool suppressMessages)
        {
            // Validate
            if (!mOnlineActivation.Checked && !mManualActivation.Checked)
            {
                // The designer checks neither option, so the page stays invalid until the user
                // picks one.
                if (!suppressMessages)
                {
                    MessageBox.Show("Please select the type of activation you wish to use.", "Missing Activation Type Selection", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                // The result is the same whether or not messages are suppressed, so callers can
                // test validity silently.
                return false;
            }

            return true;
        }
    }
}
