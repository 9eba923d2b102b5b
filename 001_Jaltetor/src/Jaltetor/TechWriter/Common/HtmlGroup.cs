using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Edits an HtmlOutput's options: the page template file (empty for the built-in one), the
    /// number of table of contents levels and whether links are generated.
    /// </summary>
    public class HtmlGroup : UserControl
    {
        private OptionGroupControl mHeading;
        private Label mTemplateLabel;
        private TextBox mTemplateBox;
        private Button mBrowseButton;
        private Label mTocLevelsLabel;
        private NumericUpDown mTocLevels;
        private CheckBox mIncludeLinks;

        public HtmlGroup(HtmlOutput output)
        {
            mHeading = new OptionGroupControl { Dock = DockStyle.Top, Heading = "HTML Options" };
            mTemplateLabel = new Label { AutoSize = true, Location = new Point(6, 36), Text = "Page template (empty for the default):" };
            mTemplateBox = new TextBox { Location = new Point(9, 54), Width = 300 };
            mBrowseButton = new Button { Location = new Point(315, 52), Size = new Size(27, 23), Text = "..." };
            mBrowseButton.Click += mBrowseButton_Click;
            mTocLevelsLabel = new Label { AutoSize = true, Location = new Point(6, 86), Text = "Table of contents levels:" };
            mTocLevels = new NumericUpDown { Location = new Point(150, 84), Width = 50, Minimum = 1, Maximum = 9 };
            mIncludeLinks = new CheckBox { AutoSize = true, Location = new Point(9, 114), Text = "Include links" };
            Controls.AddRange(new Control[] { mTemplateLabel, mTemplateBox, mBrowseButton, mTocLevelsLabel, mTocLevels, mIncludeLinks, mHeading });
            Size = new Size(360, 140);
            mTemplateBox.DataBindings.Add("Text", output, "Template", false, DataSourceUpdateMode.OnPropertyChanged);
            mTocLevels.DataBindings.Add("Value", output, "TocLevels", true, DataSourceUpdateMode.OnPropertyChanged);
            mIncludeLinks.DataBindings.Add("Checked", output, "IncludeLinks", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void mBrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "HTML files (*.html;*.htm)|*.html;*.htm|All files (*.*)|*.*";
                dialog.FileName = mTemplateBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    mTemplateBox.Text = dialog.FileName;
                }
            }
        }
    }
}
