/*
 * Shows six checkboxes that control how content models are documented and data-binds each one to a
 * property of the project's web service reference settings. Bind must run before the boxes show
 * anything: it picks the first output setting of the right kind and binds with OnPropertyChanged,
 * so ticking a box writes straight to that settings object. Clicks on the checkboxes wired in
 * InitializeComponent are passed on as OptionChanged. The Select All and Clear All buttons stay
 * pinned to the bottom edge on resize and set every checkbox at once.
 */
using System;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService {
    public partial class ContentModelOptionsControl : UserControl, IOptionsControl {
        /// <summary>
        /// Size and button position captured once, right after construction, and used as the
        /// baseline for moving the buttons on resize; zero means not yet captured.
        /// </summary>
        private int mOriginalTabWidth = 0;
        private int mOriginalTabHeight = 0;
        private int mOriginalButtonTop = 0;
        private IWebServiceReferenceSettings mSettings = null;

        public ContentModelOptionsControl() {
            InitializeComponent();
            // The layout handler is called directly so the baseline comes from the designer size
            // (630 by 476, button top 444) before any resize can happen.
            if ((this.mOriginalTabWidth == 0)) {
                this.WebServiceOptionsTab_Layout(this, null);
            }
        }

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading {
            get {
                return "Content Model";
            }
        }

        public int Level {
            get {
                return 1;
            }
        }

        /// <summary>
        /// Keeps the buttons a fixed distance from the bottom edge: if the control grows from 476
        /// to 576 pixels high, both button tops move from 444 to 544.
        /// </summary>
        private void OptionsTab_Resize(object sender, EventArgs e) {
            if ((this.mOriginalTabWidth != 0)) {
                int heightDiff = (this.Height - this.mOriginalTabHeight);
                mClearAllButton.Top = (this.mOriginalButtonTop + heightDiff);
                mSelectAllButton.Top = (this.mOriginalButtonTop + heightDiff);
            }
        }

        public void Bind(Project project) {
            // Takes the first output setting that implements IWebServiceReferenceSettings; if none
            // does, mSettings is null after the loop, and if the list is empty it keeps whatever
            // value it had before.
            foreach (object o in project.GetOutputSettings()) {
                this.mSettings = (o as IWebServiceReferenceSettings);
                if ((this.mSettings != null)) {
                    break;
                }
            }
            this.BindField(this.mIncludeContentModelComments, "Checked", this.mSettings, "IncludeContentModelComments");
            this.BindField(this.mIncludeContentModelType, "Checked", this.mSettings, "IncludeContentModelType");
            this.BindField(this.mIncludeContentModelOccurs, "Checked", this.mSettings, "IncludeContentModelOccurs");
            this.BindField(this.mIncludeContentModelCompositor, "Checked", this.mSettings, "IncludeContentModelCompositor");
            this.BindField(this.mIncludeElementNillable, "Checked", this.mSettings, "IncludeElementNillable");
            this.BindField(this.mIncludeNestedElements, "Checked", this.mSettings, "IncludeNestedElements");
        }
        private void BindField(Control control, string property, object source, string member) {
            // clear first, otherwise we can accumulate a bunch of bindings
            control.DataBindings.Clear();
            // OnPropertyChanged pushes each change of Checked into the settings object at once,
            // not when the control is validated.
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }
        public void Unbind(){
            this.mSettings = null;
        }

        private void OnOptionClick(object sender, EventArgs e) {
            this.OnOptionChanged(sender);
        }
        private void OnOptionChanged(object sender) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot lead to invoking null.
            EventHandler<EventArgs> handler = this.OptionChanged;
            if ((handler != null)) {
                handler(sender, new EventArgs());
            }
        }

        private void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e) {
            // Only the first call records values, so later layout passes leave the baseline
            // unchanged.
            if ((this.mOriginalTabWidth == 0)) {
                this.mOriginalTabWidth = this.Width;
                this.mOriginalTabHeight = this.Height;
                this.mOriginalButtonTop = this.mClearAllButton.Top;
            }
        }

        private void mClearAllButton_Click(object sender, EventArgs e) {
            this.ProcessCheckboxes(this.Controls, false);
        }

        private void mSelectAllButton_Click(object sender, EventArgs e) {
            this.ProcessCheckboxes(this.Controls, true);
        }

        /// <summary>
        /// Recurses into any non-checkbox control that has children, so checkboxes inside panels or
        /// group boxes are set too.
        /// </summary>
        private void ProcessCheckboxes(Control.ControlCollection controls, bool state) {
            foreach (Control control in controls) {
                CheckBox checkbox = (control as CheckBox);
                if ((checkbox != null)) {
                    checkbox.Checked = state;
                }
                else if (((control.Controls != null) && (control.Controls.Count > 0))) {
                    this.ProcessCheckboxes(control.Controls, state);
                }
            }
        }

    }
}
