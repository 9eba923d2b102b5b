/*
 * Provides the options tab for image topics in website output. Bind finds the project's website
 * reference settings and gives their per-image and image-summary layout settings, with property
 * lists and defaults from WebsiteLayoutFactory, to the two layout controls. It also binds the
 * merge checkbox to MergeImageTopics, and clicking that checkbox raises OptionChanged. The
 * constructor and the Layout handler together record the control's first size in mOriginalTabWidth
 * and mOriginalTabHeight.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
    public partial class ImageOptionsControl : UserControl, IOptionsControl
    {
        int mOriginalTabWidth;
        int mOriginalTabHeight;
        WebsiteReferenceSettings mSettings;

        public ImageOptionsControl()
        {
            InitializeComponent();
            // The field is still 0 here, so the Layout handler is called directly with null
            // arguments to record the designer size, 656 by 337, before any real layout pass.
            if (mOriginalTabWidth == 0)
            {
                WebServiceOptionsTab_Layout(this, null);
            }
        }
        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "Images"; }
        }

        public int Level
        {
            get { return 1; }
        }

        private void OptionsTab_Resize(object sender, EventArgs e)
        {
            if (mOriginalTabWidth != 0)
            {
                int width = Width;
                int height = Height;
            }
        }

        public void Bind(Project project)
        {
            // Keeps the first output setting that is a WebsiteReferenceSettings; mSettings is
            // overwritten on each pass until a match ends the loop.
            foreach (object setting in project.GetOutputSettings())
            {
                mSettings = setting as WebsiteReferenceSettings;
                if (mSettings != null)
                    break;
            }

            OrderedDictionary<string, LayoutProperty> properties = WebsiteLayoutFactory.GetImageLayoutProperties();
            mTopicLayout.Bind(mSettings.ImageLayoutSettings, properties, WebsiteLayoutFactory.GetDefaultImageSettings(), false, false);
            mSummaryLayout.Bind(mSettings.ImageSummaryLayoutSettings, WebsiteLayoutFactory.GetImageSummaryLayoutProperties(), WebsiteLayoutFactory.GetDefaultImageSummarySettings(), false, false);
            BindField(mMergeImageTopics, "Checked", mSettings, "MergeImageTopics");
        }

        public void Unbind()
        {
            mSettings = null;
        }

        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void OnOptionClick(object sender, EventArgs e)
        {
            UpdateProject(sender);
        }

        private void UpdateProject(object sender)
        {
            // The null check covers the case where nothing has subscribed; the clicked control is
            // passed on as the sender.
            if (OptionChanged != null)
                OptionChanged(sender, new EventArgs());
        }

        private void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e)
        {
            // A width of 0 means no size has been recorded yet, so only the first call stores one.
            if (mOriginalTabWidth == 0)
            {
                mOriginalTabWidth = Width;
                mOriginalTabHeight = Height;
            }
       }
    }
}
