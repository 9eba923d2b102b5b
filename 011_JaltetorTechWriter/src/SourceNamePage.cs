using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Source wizard's last steps: the name of the new source and of each included dependency.
    /// A name must be unique among the project's sources and the sources named before it.
    /// </summary>
    public class SourceNamePage : WizardPageBase
    {
        private Project mProject;
        private Source mSource;
        private List<Source> mNewSources;
        private TextBox mName = new TextBox();
        private Label mLocation = new Label();

        public SourceNamePage()
        {
            Heading = "Name the Source";
            Summary = "Enter the name used for this source in the documentation.";
            Label label = new Label();
            label.Text = "&Name:";
            label.SetBounds(8, 11, 60, 20);
            mName.SetBounds(70, 8, 260, 20);
            mName.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            mLocation.SetBounds(8, 40, 320, 60);
            Controls.AddRange(new Control[] { label, mName, mLocation });
            // Edits go to the bound source only; a cleared data binding still writes back under Mono.
            mName.TextChanged += delegate { if (mSource != null) mSource.Name = mName.Text; };
        }

        public void Bind(Project project, Source source, List<Source> newSources)
        {
            mProject = project;
            mSource = null;
            mName.Text = source.Name;
            mSource = source;
            mNewSources = newSources;
            mLocation.Text = source.Location;
        }

        public override bool IsValid(bool suppressMessages)
        {
            string name = mName.Text.Trim();
            string message = name.Length == 0 ? "Source name must be specified." : null;
            string original = (ParentWizard as SourceWizard).OriginalName;
            foreach (Source other in mProject.Sources)
                if (other.Name == name && name != original) message = "A source with this name already exists in the project.";
            foreach (Source other in mNewSources)
                if (other != mSource && other.Name == name) message = "A source with this name has already been added.";
            if (message != null && !suppressMessages)
                MessageBox.Show(message, "Invalid Source Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return message == null;
        }
    }
}
