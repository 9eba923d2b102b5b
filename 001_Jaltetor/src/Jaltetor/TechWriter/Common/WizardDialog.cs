using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Form that hosts WizardPageBase pages one at a time under a heading band, with Back, Next,
    /// Finish and Cancel buttons. Next and Finish move on only when the current page IsValid.
    /// Derived wizards fill Pages, set CurrentPageIndex and override the On* steps.
    /// </summary>
    public class WizardDialog : Form
    {
        private Panel mHeadingPanel;
        private Label mHeading;
        private Label mSummary;
        private Panel mPagePanel;
        private Panel mButtonPanel;
        private Button mBackButton;
        private Button mNextButton;
        private Button mFinishButton;
        private Button mCancelButton;
        private List<WizardPageBase> mPages = new List<WizardPageBase>();
        private int mCurrentPageIndex = -1;
        private int mFirstPageIndex;
        private bool mFinishEnabled;
        private bool mNextPageReady = true;
        private bool mLastPage;

        public WizardDialog()
        {
            mHeading = new Label { Dock = DockStyle.Top, Height = 20, Padding = new Padding(12, 6, 0, 0), Font = new Font(Font, FontStyle.Bold) };
            mSummary = new Label { Dock = DockStyle.Fill, Padding = new Padding(24, 2, 8, 0) };
            mHeadingPanel = new Panel { Dock = DockStyle.Top, Height = 58, BackColor = SystemColors.ControlLightLight };
            mHeadingPanel.Controls.Add(mSummary);
            mHeadingPanel.Controls.Add(mHeading);
            mPagePanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            mBackButton = NewButton("< &Back", (s, e) => OnPageBack());
            mNextButton = NewButton("&Next >", (s, e) => { if (Pages[CurrentPageIndex].IsValid(false)) OnPageNext(); });
            mFinishButton = NewButton("&Finish", (s, e) => { if (Pages[CurrentPageIndex].IsValid(false)) OnFinish(); });
            mCancelButton = NewButton("Cancel", (s, e) => OnCancel());
            mButtonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            mButtonPanel.Controls.AddRange(new Control[] { mCancelButton, mFinishButton, mNextButton, mBackButton });
            Controls.Add(mPagePanel);
            Controls.Add(mHeadingPanel);
            Controls.Add(mButtonPanel);
            CancelButton = mCancelButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            UpdateButtons();
        }

        private Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, Size = new Size(75, 23) };
            button.Click += click;
            return button;
        }

        #region Properties
        public List<WizardPageBase> Pages
        {
            get { return mPages; }
            set { mPages = value; }
        }

        /// <summary>
        /// Shows the page at this index, even when it is already shown (the page is laid out and its
        /// heading read again). Reaching the last page in Pages sets LastPage; any other clears it.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return mCurrentPageIndex; }
            set
            {
                mCurrentPageIndex = value;
                WizardPageBase page = mPages[value];
                mPagePanel.SuspendLayout();
                mPagePanel.Controls.Clear();
                page.Dock = DockStyle.Fill;
                mPagePanel.Controls.Add(page);
                mPagePanel.ResumeLayout();
                mHeading.Text = page.Heading;
                mSummary.Text = page.Summary;
                mNextPageReady = page.NextPageReady;
                mLastPage = value == mPages.Count - 1;
                UpdateButtons();
            }
        }

        /// <summary>The current page is where the wizard starts: Back is not offered on it or before it.</summary>
        public bool FirstPage
        {
            get { return mCurrentPageIndex == mFirstPageIndex; }
            set { mFirstPageIndex = value ? mCurrentPageIndex : 0; UpdateButtons(); }
        }

        public bool FinishEnabled
        {
            get { return mFinishEnabled; }
            set { mFinishEnabled = value; UpdateButtons(); }
        }

        public bool NextPageReady
        {
            get { return mNextPageReady; }
            set { mNextPageReady = value; UpdateButtons(); }
        }

        /// <summary>No page follows the current one, so Next is off.</summary>
        public bool LastPage
        {
            get { return mLastPage; }
            set { mLastPage = value; UpdateButtons(); }
        }
        #endregion

        private void UpdateButtons()
        {
            mBackButton.Enabled = mCurrentPageIndex > mFirstPageIndex;
            mNextButton.Enabled = mNextPageReady && !mLastPage && mCurrentPageIndex >= 0;
            mFinishButton.Enabled = mFinishEnabled;
            AcceptButton = mNextButton.Enabled ? mNextButton : mFinishButton;
        }

        #region Steps
        /// <summary>Moves to the next page; at the last page of Pages it stays.</summary>
        public virtual void OnPageNext()
        {
            if (mCurrentPageIndex < mPages.Count - 1)
            {
                CurrentPageIndex = mCurrentPageIndex + 1;
            }
        }

        public virtual void OnPageBack()
        {
            if (mCurrentPageIndex > 0)
            {
                CurrentPageIndex = mCurrentPageIndex - 1;
            }
        }

        public virtual void OnFinish()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        public virtual void OnCancel()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
