/*
 * Lists the source types from the product configuration, shows the description of the selected one
 * underneath, and reports through IsValid whether a type is chosen. Bind preselects the type of
 * the project's last source.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Source wizard page 1: the kind of source to add, from the types the licence offers.
    /// </summary>
    public class AddSourcePage : WizardPageBase
    {
        /// <summary>
        /// Items are added to the list box in this list's order, so an index here is also a list
        /// box index; Bind relies on that.
        /// </summary>
        private List<SourceType> mSourceTypes = new List<SourceType>(ProductConfiguration.GetSourceItems().Values);
        private ListBox mTypeList = new ListBox();
        private Label mDescription = new Label();

        public AddSourcePage()
        {
            Heading = ProductConfiguration.AddSourceHeading;
            Summary = ProductConfiguration.AddSourceSummary;
            mTypeList.DisplayMember = "Name";
            mTypeList.Dock = DockStyle.Fill;
            mDescription.Dock = DockStyle.Bottom;
            mDescription.Height = 40;
            // The handler is attached before the first selection is made, so the description is
            // already filled in for the initial item.
            mTypeList.SelectedIndexChanged += delegate { mDescription.Text = SourceType == null ? "" : SourceType.Description; };
            foreach (SourceType type in mSourceTypes) mTypeList.Items.Add(type);
            Controls.Add(mTypeList);
            Controls.Add(mDescription);
            // With no types, nothing is selected, and IsValid fails.
            if (mSourceTypes.Count > 0) mTypeList.SelectedIndex = 0;
        }

        public List<SourceType> SourceTypes { get { return mSourceTypes; } }

        public SourceType SourceType { get { return mTypeList.SelectedItem as SourceType; } }

        /// <summary>
        /// Preselects the kind of the project's last source, the likeliest next one.
        /// </summary>
        public void Bind(List<Source> sources)
        {
            if (sources.Count == 0) return;
            string id = sources[sources.Count - 1].GetType().Name;
            // A source whose type name matches no Id gives -1, which Max turns into 0, the first
            // type.
            mTypeList.SelectedIndex = System.Math.Max(0, mSourceTypes.FindIndex(t => t.Id == id));
        }

        public override bool IsValid(bool suppressMessages)
        {
            // With suppressMessages set, a caller can test the page silently; the result is the
            // same either way.
            if (SourceType == null && !suppressMessages)
                MessageBox.Show("Select the type of source to add.", "Missing Source Type", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return SourceType != null;
        }
    }
}
