/*
 * Lists the describable items that the annotation row offers and hands back the selected one
 * through CorrectItem. OK is enabled only once an item is selected, and double-clicking an item
 * also closes with OK, so an OK result always comes with a selection. CorrectItem reads the
 * selection directly, so its value is only meaningful after OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Picks the item a mismatched annotation is reassigned to.
    /// </summary>
    public class RemapAnnotationDialog : Form
    {
        private ListBox mItems = new ListBox();

        public RemapAnnotationDialog(AnnotationGridItem item)
        {
            Text = "Reassign Annotation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 280);
            Label label = new Label();
            label.Text = string.Format("Reassign the annotation of {0} {1} to:", item.Type, item.Item);
            label.SetBounds(12, 9, 336, 20);
            mItems.SetBounds(12, 32, 336, 200);
            // Each entry is shown by its Name property rather than by its ToString text.
            mItems.DisplayMember = "Name";
            foreach (IDescribable describable in item.GetDescribableItems())
                mItems.Items.Add(describable);
            // OK follows the selection, so it is off until the user picks an item.
            mItems.SelectedIndexChanged += delegate { mOk.Enabled = mItems.SelectedItem != null; };
            mItems.DoubleClick += delegate { if (mItems.SelectedItem != null) DialogResult = DialogResult.OK; };
            mOk.Text = "OK";
            mOk.Enabled = false;
            mOk.DialogResult = DialogResult.OK;
            mOk.Location = new Point(192, 245);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(273, 245);
            Controls.AddRange(new Control[] { label, mItems, mOk, cancel });
            // Enter presses OK, which does nothing while OK is disabled.
            AcceptButton = mOk;
            CancelButton = cancel;
        }

        /// <summary>
        /// Declared after the constructor, but field initializers run before any constructor body,
        /// so the button exists when the constructor and its handlers use it.
        /// </summary>
        private Button mOk = new Button();

        public IDescribable CorrectItem { get { return mItems.SelectedItem as IDescribable; } }
    }
}
