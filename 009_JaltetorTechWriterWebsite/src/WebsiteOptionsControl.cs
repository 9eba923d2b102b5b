/*
 * Provides the top-level options page that edits the website layout of the first
 * WebsiteReferenceSettings found in a project. Bind hands its WebsiteLayoutSettings, the allowed
 * properties and the defaults to a single layout control. The control's size right after
 * construction is recorded once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website {
    public partial class WebsiteOptionsControl : UserControl, IOptionsControl {
        int mOriginalTabWidth;
        int mOriginalTabHeight;

        WebsiteReferenceSettings mSettings;

        public WebsiteOptionsControl() {
            InitializeComponent();

            // The direct call records 656 by 221 from InitializeComponent; later Layout events
            // leave these values alone because the width is no longer zero.
            if (mOriginalTabWidth == 0) {
                this.WebServiceOptionsTab_Layout(this, null);
            }
        }

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading {
            get { return "Website"; }
        }

        public int Level {
            get { return 0; }
        }

        void OptionsTab_Resize(object sender, EventArgs e) {
            if (mOriginalTabWidth != 0) {
                int width = this.Width;
                int height = this.Height;
            }
        }

        public void Bind(Project project) {
            object[] outputSettings = project.GetOutputSettings();
            // Keeps the first match, or null if none matches; an empty array leaves any earlier
            // value in place, and a null result makes the Bind call below throw.
            foreach (object settings in outputSettings) {
                mSettings = settings as WebsiteReferenceSettings;
                if (mSettings!=null) {
                    break;
                }
            }
            OrderedDictionary<string, LayoutProperty> allowedProperties = WebsiteLayoutFactory.GetWebsiteLayoutProperties();
            mTopicLayout.Bind(mSettings.WebsiteLayoutSettings, allowedProperties, WebsiteLayoutFactory.GetDefaultWebsiteSettings(), false, false);
        }

        public void Unbind() {
            mSettings = null;
        }

        void BindField(Control control, string property, object source, string member) {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        void OnOptionClick(object sender, EventArgs e) {
            this.UpdateProject(sender);
        }

        /// <summary>
        /// Passes the original sender on, so listeners see which control changed.
        /// </summary>
        void UpdateProject(object sender) {
            if (OptionChanged != null) {
                OptionChanged(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Ignores e, which lets the constructor pass null.
        /// </summary>
        void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e) {
            if (mOriginalTabWidth == 0) {
                mOriginalTabWidth = this.Width;
                mOriginalTabHeight = this.Height;
            }
        }
    }
}
