/*
 * Shows a modal message with a heading and text, offering either Yes and No buttons or a single OK
 * button, and returns the user's choice through DialogResult. The CheckForUpdates property exposes
 * the checkbox, so a caller can set its starting state and read it back after the dialog closes.
 */
using System;
using System.Windows.Forms;

using Jaltetor.TechWriter;

namespace Jaltetor.TechWriter
{
    public partial class UpdateDialog : Form
    {
        public UpdateDialog(string heading, string message, bool isQuestion)
        {
            InitializeComponent();

            mHeading.Text = heading;
            mMessage.Text = message;

            // Only one button set is visible at a time, so a question returns Yes or No and a
            // notice returns OK.
            if (isQuestion)
            {
                mYesButton.Visible = true;
                mNoButton.Visible = true;
                mOkayButton.Visible = false;
            }
            else
            {
                mYesButton.Visible = false;
                mNoButton.Visible = false;
                mOkayButton.Visible = true;
            }
        }

        public bool CheckForUpdates
        {
            get
            {
                return mCheckForUpdates.Checked;
            }

            set
            {
                mCheckForUpdates.Checked = value;
            }
        }

        private void mOkayButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before closing makes ShowDialog return this value to the
            // caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void mNoButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        private void mYesButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}
