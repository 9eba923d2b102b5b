/*
 * Edits the embedded-media parts of the first WebsiteReferenceSettings in a project. Bind picks
 * that object, passes its per-media and summary layout settings to the two layout controls with
 * their allowed properties and defaults, and binds the merge check box to MergeMediaTopics, whose
 * clicks raise OptionChanged. The control's size right after construction is recorded once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website {
    public partial class MediaOptionsControl : UserControl, IOptionsControl {
        int mOriginalTabWidth;
        int mOriginalTabHeight;

        WebsiteReferenceSettings mSettings;

        /// <summary>
        /// Records 656 by 335 from InitializeComponent before any Layout event fires; later Layout
        /// events keep those values because the width is then nonzero.
        /// </summary>
        public MediaOptionsControl() {
            InitializeComponent();

            if (mOriginalTabWidth == 0) {
                this.WebServiceOptionsTab_Layout(this, null);
            }
        }

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading {
            get { return "Embedded Media"; }
        }

        public int Level {
            get { return 1; }
        }

        void OptionsTab_Resize(object sender, EventArgs e) {
            if (mOriginalTabWidth != 0) {
                int width = this.Width;
                int height = this.Height;
            }
        }

        public void Bind(Project project) {
            object[] outputSettings = project.GetOutputSettings();
            // Leaves mSettings as the first match, or null if none matches; an empty array keeps
            // any earlier value, and a null result makes the Bind calls below throw.
            foreach (object settings in outputSettings) {
                mSettings = settings as WebsiteReferenceSettings;
                if (mSettings!=null) {
                    break;
                }
            }
            OrderedDictionary<string, LayoutProperty> allowedProperties = WebsiteLayoutFactory.GetEmbeddedMediaLayoutProperties();
            mTopicLayout.Bind(mSettings.EmbeddedMediaLayoutSettings, allowedProperties, WebsiteLayoutFactory.GetDefaultEmbeddedMediaSettings(), false, false);

            OrderedDictionary<string, LayoutProperty> summaryAllowedProperties = WebsiteLayoutFactory.GetEmbeddedMediaSummaryLayoutProperties();
            mSummaryLayout.Bind(mSettings.EmbeddedMediaSummaryLayoutSettings, summaryAllowedProperties, WebsiteLayoutFactory.GetDefaultEmbeddedMediaSummarySettings(), false, false);

            this.BindField(mMergeMediaTopics, "Checked", mSettings, "MergeMediaTopics");
        }

        public void Unbind() {
            mSettings = null;
        }

        void BindField(Control control, string property, object source, string member) {
            // Clearing first lets Bind run again without a duplicate binding on Checked;
            // OnPropertyChanged writes each change to the settings at once.
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        void OnOptionClick(object sender, EventArgs e) {
            this.UpdateProject(sender);
        }

        void UpdateProject(object sender) {
            if (OptionChanged != null) {
                OptionChanged(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Ignores e, so the constructor can pass null.
        /// </summary>
        void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e) {
            if (mOriginalTabWidth == 0) {
                mOriginalTabWidth = this.Width;
                mOriginalTabHeight = this.Height;
            }
        }
    }
}
