/*
 * An import wizard page with two check boxes whose states are read back through DiscardExisting
 * and IgnoreBlanks; the page stores nothing else.
 */
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Import wizard page: whether existing annotations are discarded first and whether blank
    /// imported annotations are skipped.
    /// </summary>
    public class ImportOptionsPage : WizardPageBase
    {
        private CheckBox mDiscardExisting = new CheckBox();
        private CheckBox mIgnoreBlanks = new CheckBox();

        public ImportOptionsPage()
        {
            Heading = "Import Options";
            Summary = "Select how the imported annotations are merged with the project's annotations.";
            mDiscardExisting.Text = "Discard all existing annotations before importing";
            mIgnoreBlanks.Text = "Ignore blank annotations in the import file";
            // By default blank annotations are skipped and existing annotations are kept, unless
            // the user changes either box.
            mIgnoreBlanks.Checked = true;
            mDiscardExisting.AutoSize = mIgnoreBlanks.AutoSize = true;
            mDiscardExisting.Location = new Point(8, 8);
            mIgnoreBlanks.Location = new Point(8, 34);
            Controls.Add(mDiscardExisting);
            Controls.Add(mIgnoreBlanks);
        }

        /// <summary>
        /// Read live from the check boxes, so the wizard gets their state at the moment it asks
        /// rather than a copy taken when the page was left.
        /// </summary>
        public bool DiscardExisting { get { return mDiscardExisting.Checked; } }
        public bool IgnoreBlanks { get { return mIgnoreBlanks.Checked; } }
    }
}
