/*
 * Lets the user pick one of the project's sources and add, edit or remove its filters in a list
 * view. Every edit goes through Changed, which copies the dialog's values into the filter,
 * reapplies the source's filters, redraws the list and then walks up to the hosting MainForm to
 * call UpdateProject. Bind must come before use because the handlers read the selected source.
 * Unbind empties both lists and drops the project. List rows follow the order of
 * CurrentSource.Filters, so the selected row index doubles as the filter index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// The Filters tab: the include/exclude filters of each source. Every change reapplies the
    /// source's filters and marks the project changed.
    /// </summary>
    public class FilterTab : UserControl
    {
        private Project mProject;
        private ComboBox mSourceList = new ComboBox();
        private ListView mFilterList = new ListView();
        private Button mAddButton = new Button(), mEditButton = new Button(), mRemoveButton = new Button();

        public FilterTab()
        {
            Size = new Size(768, 493);
            mSourceList.DropDownStyle = ComboBoxStyle.DropDownList;
            mSourceList.SetBounds(8, 8, 300, 21);
            // Switching source redraws the list for the newly selected source.
            mSourceList.SelectedIndexChanged += delegate { ShowFilters(); };
            mFilterList.View = View.Details;
            mFilterList.FullRowSelect = true;
            mFilterList.MultiSelect = false;
            mFilterList.Columns.Add("Filter", 100);
            mFilterList.Columns.Add("Item Type", 160);
            mFilterList.Columns.Add("Pattern", 300);
            mFilterList.SetBounds(8, 36, 660, 300);
            mFilterList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mFilterList.DoubleClick += delegate { EditFilter(); };
            // The three buttons are stacked 30 pixels apart at the right edge, with tops at 36, 66
            // and 96.
            Button[] buttons = { mAddButton, mEditButton, mRemoveButton };
            string[] texts = { "&Add...", "&Edit...", "&Remove" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = texts[i];
                buttons[i].SetBounds(676, 36 + i * 30, 85, 23);
                buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
            }
            mAddButton.Click += delegate { AddFilter(); };
            mEditButton.Click += delegate { EditFilter(); };
            mRemoveButton.Click += delegate { RemoveFilter(); };
            Controls.AddRange(new Control[] { mSourceList, mFilterList, mAddButton, mEditButton, mRemoveButton });
        }

        /// <summary>
        /// Rebinding keeps the earlier source position when it still exists. For example, index 2
        /// survives if the project still has three or more sources; otherwise the first source is
        /// selected. With no sources nothing is selected.
        /// </summary>
        public void Bind(Project project)
        {
            mProject = project;
            int index = mSourceList.SelectedIndex;
            mSourceList.Items.Clear();
            foreach (Source source in project.Sources) mSourceList.Items.Add(source);
            if (mSourceList.Items.Count > 0)
                mSourceList.SelectedIndex = index >= 0 && index < mSourceList.Items.Count ? index : 0;
            // Called directly so the list is redrawn even when no source could be selected and no
            // change event fired.
            ShowFilters();
        }

        public void Unbind()
        {
            mSourceList.Items.Clear();
            mFilterList.Items.Clear();
            mProject = null;
        }

        /// <summary>
        /// Null when no source is selected, for example in an empty project or after Unbind.
        /// </summary>
        private Source CurrentSource { get { return mSourceList.SelectedItem as Source; } }

        private void ShowFilters()
        {
            mFilterList.Items.Clear();
            // Row i shows Filters[i]; EditFilter and RemoveFilter depend on this order.
            if (CurrentSource != null)
                foreach (Filter filter in CurrentSource.Filters)
                    mFilterList.Items.Add(new ListViewItem(new string[] { filter.FilterType.ToString(), filter.ItemType, filter.Pattern }));
            mAddButton.Enabled = CurrentSource != null;
            // Edit and Remove are enabled whenever rows exist, even with no row selected. Their
            // handlers then return early because SelectedIndex is -1.
            mEditButton.Enabled = mRemoveButton.Enabled = mFilterList.Items.Count > 0;
        }

        /// <summary>
        /// The selected row index, or -1 when none is selected; MultiSelect is off, so at most one
        /// row is selected.
        /// </summary>
        private int SelectedIndex { get { return mFilterList.SelectedIndices.Count > 0 ? mFilterList.SelectedIndices[0] : -1; } }

        private void AddFilter()
        {
            using (AddFilterDialog dialog = new AddFilterDialog(CurrentSource))
            {
                // On cancel the source is untouched, because the filter is only created and added
                // after OK.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                Filter filter = new Filter();
                // Added empty; Changed then fills its item type, filter type and pattern from the
                // dialog before the filters are reapplied.
                CurrentSource.Filters.Add(filter);
                Changed(dialog, filter);
            }
        }

        private void EditFilter()
        {
            if (SelectedIndex < 0) return;
            Filter filter = CurrentSource.Filters[SelectedIndex];
            using (AddFilterDialog dialog = new AddFilterDialog(CurrentSource, filter))
                if (dialog.ShowDialog(this) == DialogResult.OK) Changed(dialog, filter);
        }

        private void RemoveFilter()
        {
            if (SelectedIndex < 0) return;
            // The row index is the filter index. Changed(null, null) then only reapplies the
            // filters and redraws.
            CurrentSource.Filters.RemoveAt(SelectedIndex);
            Changed(null, null);
        }

        private void Changed(AddFilterDialog dialog, Filter filter)
        {
            // A null dialog means a removal, so there is nothing to copy.
            if (dialog != null)
            {
                filter.ItemType = dialog.ItemType;
                filter.FilterType = dialog.FilterType;
                filter.Pattern = dialog.Pattern;
            }
            // Reapplied before the redraw and the project update, so both see the new filter set.
            CurrentSource.ApplyFilters();
            ShowFilters();
            // Walks up the parent chain to the MainForm host. The tab must sit inside a MainForm,
            // or the loop reaches a null parent and throws.
            Control parent = Parent;
            while (!(parent is MainForm)) parent = parent.Parent;
            ((MainForm)parent).UpdateProject();
        }
    }
}
