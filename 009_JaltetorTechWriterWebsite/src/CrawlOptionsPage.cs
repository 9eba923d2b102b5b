/*
 * Edits a website source's page-crawling settings as a property page. Bind ties each control
 * two-way to a property of the source, and the three CheckedChanged handlers keep the depth and
 * breadth spinners and their unit labels enabled only when they apply. The constructor sets the
 * heading and summary, records the starting size, then binds the given source straight away.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar;
using System.Web;
using DevComponents.AdvTree;

namespace Jaltetor.TechWriter.Website
{
    public partial class CrawlOptionsPage : UserControl, IPropertyControl
    {
        private int mOriginalHeight;
        private int mOriginalWidth;
        private WebsiteSource mSource;

        private string mHeading;
        public string Heading
        {
            get { return mHeading; }
            set { mHeading = value; }
        }


        private string mSummary;

        public string Summary
        {
            get { return mSummary; }
            set { mSummary = value; }
        }

        public bool Skip
        {
            get { return false; }
        }

        public CrawlOptionsPage(GenericSource source)
        {
            InitializeComponent();

            Heading = "Page Discovery Options";
            Summary = "Select the options for discovery of new pages.";

            // Keeps the size set in the designer (483 by 262) as the page's original dimensions.
            mOriginalHeight = Height;
            mOriginalWidth = Width;

            Bind(source);
        }

        private void CrawlOptionsPage_Resize(object sender, EventArgs e)
        {
            int _Height = Height;
            int _Width = Width;
        }

        /// <summary>
        /// The project argument is not used; only the source is bound.
        /// </summary>
        public void Bind(Project project, Source source)
        {
            Bind(source);
        }

        public void Bind(Source source)
        {
            // The cast yields null for any source that is not a WebsiteSource.
            mSource = source as WebsiteSource;

            BindField(mEnablePageCrawling, "Checked", mSource, "EnablePageCrawling");
            BindField(mCrawlDepth, "Value", mSource, "PageCrawlDepth");
            BindField(mCrawlBreadth, "Value", mSource, "PageCrawlBreadth");
            BindField(mLimitCrawlDepth, "Checked", mSource, "LimitCrawlDepth");
            BindField(mLimitCrawlBreadth, "Checked", mSource, "LimitCrawlBreadth");
            BindField(mDynamicParameter, "Text", mSource, "DynamicParameter");
        }

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run again with another source, because adding a second
            // binding for the same control property throws.
            control.DataBindings.Clear();
            // OnPropertyChanged writes each edit back to the source as soon as the control's value
            // changes, without waiting for validation; formatting is off.
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        public bool IsValid(bool suppressMessages)
        {
            // No field on this page is checked, so it reports valid whatever suppressMessages
            // says.
            return true;
        }

        private void mEnablePageCrawling_CheckedChanged(object sender, EventArgs e)
        {
            // For example, with crawling on, the depth limit checked and the breadth limit
            // unchecked, the depth spinner and its label end up enabled and the breadth pair
            // disabled. Turning crawling off disables all four, whatever the limit boxes hold.
            mLimitCrawlBreadth.Enabled = mEnablePageCrawling.Checked;
            mLimitCrawlDepth.Enabled = mEnablePageCrawling.Checked;
            if (!mEnablePageCrawling.Checked)
            {
                mCrawlDepth.Enabled = false;
                mCrawlBreadth.Enabled = false;
                mCrawlDepthUnitLabel.Enabled = false;
                mCrawlBreadthUnitLabel.Enabled = false;
            }
            else
            {
                mCrawlDepth.Enabled = mLimitCrawlDepth.Checked;
                mCrawlBreadth.Enabled = mLimitCrawlBreadth.Checked;
                mCrawlDepthUnitLabel.Enabled = mLimitCrawlDepth.Checked;
                mCrawlBreadthUnitLabel.Enabled = mLimitCrawlBreadth.Checked;
            }
        }

        private void mLimitCrawlDepth_CheckedChanged(object sender, EventArgs e)
        {
            mCrawlDepth.Enabled = mLimitCrawlDepth.Checked;
            mCrawlDepthUnitLabel.Enabled = mLimitCrawlDepth.Checked;
        }

        private void mLimitCrawlBreadth_CheckedChanged(object sender, EventArgs e)
        {
            mCrawlBreadth.Enabled = mLimitCrawlBreadth.Checked;
            mCrawlBreadthUnitLabel.Enabled = mLimitCrawlBreadth.Checked;
        }
    }
}
