using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter {
    public partial class AddFilterDialog : Form {
        /// <summary>
        /// Create a new dialog instance.
        /// </summary>
        public AddFilterDialog(Source source) : this(source, null) {
        }

        /// <summary>
        /// Create a new dialog instance.
        /// </summary>
        public AddFilterDialog(Source source, Filter filter) {
            InitializeComponent();

            //
            // Populate the combo box -- for filters, we will only allow filters against
            // top-level items.
            //
            List<string> items = source.GetTopLevelItemTypes();
            // Drop the designer's placeholder entries so the list offers only the top-level types
            // this source reports.
            mItemType.Items.Clear();
            foreach (string item in items) {
                mItemType.Items.Add(item);
            }

            //
            // If we are editing an existing filter, populate the controls 
            // with the filter that was passed in.
            //
            if (filter != null) {
                // This must come after the list is filled: SelectedItem only selects a string
                // already in the list, so an unknown type leaves nothing selected and OK stays
                // disabled.
                ItemType = filter.ItemType.ToString();
                FilterType = filter.FilterType;
                Pattern = filter.Pattern;
                Text = "Edit a Filter";
                mHeading.Text = "Edit a Filter";
            }
            // Sets the initial OK state; a new filter fires no change events, so without this OK
            // would keep the designer's enabled default.
            UpdateUI();
        }

        /// <summary>
        /// Get the item type on this data.
        /// </summary>
        public string ItemType {
            // Null until the user picks an item.
            get { return mItemType.SelectedItem as string; }
            set { mItemType.SelectedItem = value; }
        }


        /// <summary>
        /// Get the filter type.
        /// </summary>
        public FilterType FilterType {
            get {
                // Exclude takes precedence; None means neither radio is checked yet, as for a
                // new filter.
                return mFilterTypeExclude.Checked
                    ? FilterType.Exclude 
                    : mFilterTypeInclude.Checked 
                        ? FilterType.Include
                        : FilterType.None;
            }
            // None leaves both radios unchanged.
            set {
                if (value == FilterType.Exclude) {
                    mFilterTypeExclude.Checked = true;
                }
                else if(value == FilterType.Include) {
                    mFilterTypeInclude.Checked = true;
                }
            }
        }

        /// <summary>
        /// Get the filter pattern
        /// </summary>
        public string Pattern {
            get { return mPattern.Text; }
            set { mPattern.Text = value; }
        }

        /// <summary>
        /// Okay clicked - save your selections:
        /// </summary>
        private void mOkayButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel clicked -- don't save anything.
        /// </summary>
        private void mCancelButton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Keep the UI current.
        /// </summary>
        private void mItemType_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateUI();
        }

        private void UpdateUI() {
            // A pattern of only spaces still counts as entered; only an empty string blocks OK.
            mOkayButton.Enabled = (
                mItemType.SelectedItem != null &&
                mPattern.Text.Length > 0 && 
                (mFilterTypeExclude.Checked || mFilterTypeInclude.Checked)
            );
        }

        /// <summary>
        /// Keep the UI current.
        /// </summary>
        private void mPattern_TextChanged(object sender, EventArgs e) {
            UpdateUI();
        }


        /// <summary>
        /// Keep the UI current.
        /// </summary>
        private void mFilterTypeInclude_CheckedChanged(object sender, EventArgs e) {
            UpdateUI();
        }

        /// <summary>
        /// Keep the UI current.
        /// </summary>
        private void mFilterTypeExclude_CheckedChanged(object sender, EventArgs e) {
            UpdateUI();
        }


    }
}
