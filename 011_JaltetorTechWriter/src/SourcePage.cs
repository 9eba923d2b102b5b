using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Source wizard page 2: hosts the source's own property controls (source.GetPropertyControls())
    /// one at a time. Next and Back step through them before leaving the page.
    /// </summary>
    public class SourcePage : WizardPageBase
    {
        private Control[] mControls = new Control[0];
        private int mIndex;

        public void Bind(Project project, Source source)
        {
            Controls.Clear();
            mControls = source.GetPropertyControls();
            foreach (Control control in mControls)
            {
                (control as IPropertyControl).Bind(project, source);
                INavigationControl navigation = control as INavigationControl;
                if (navigation != null)
                {
                    navigation.DisableNavigation += delegate { NextPageReady = false; };
                    navigation.EnableNavigation += delegate { NextPageReady = true; };
                }
                control.Dock = DockStyle.Fill;
            }
            Show(0, 1);
        }

        /// <summary>
        /// Ends the controls' data bindings to the source.
        /// </summary>
        public void Unbind(Source source)
        {
            foreach (Control control in mControls) Unbind(control);
        }

        private static void Unbind(Control control)
        {
            control.DataBindings.Clear();
            foreach (Control child in control.Controls) Unbind(child);
        }

        /// <summary>
        /// Moves to the next property control; false when the last one is showing.
        /// </summary>
        public bool NextControl()
        {
            return Show(mIndex + 1, 1);
        }

        public bool PreviousControl()
        {
            return Show(mIndex - 1, -1);
        }

        public void LastControl()
        {
            Show(mControls.Length - 1, -1);
        }

        public override bool IsValid(bool suppressMessages)
        {
            return mControls.Length == 0 || (mControls[mIndex] as IPropertyControl).IsValid(suppressMessages);
        }

        // Shows the control at index, skipping in the given direction those that ask to be
        // skipped. Returns false, changing nothing, when no such control is left.
        private bool Show(int index, int step)
        {
            while (index >= 0 && index < mControls.Length && (mControls[index] as IPropertyControl).Skip)
                index += step;
            if (index < 0 || index >= mControls.Length) return false;
            mIndex = index;
            Controls.Clear();
            Controls.Add(mControls[index]);
            Heading = (mControls[index] as IPropertyControl).Heading;
            Summary = (mControls[index] as IPropertyControl).Summary;
            return true;
        }
    }
}
