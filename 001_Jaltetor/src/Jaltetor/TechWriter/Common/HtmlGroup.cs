/*
 * Builds a panel of labelled fields, binds each one two-way to a property of the given output
 * object, and only then hooks each field's change event to one handler that raises this control's
 * TextChanged. Every binding updates on each property change, so edits reach the output object as
 * the user types. The browse button writes only the template box, so its choice reaches the object
 * through that box's binding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Edits an HtmlOutput's options: its name, the page template file (empty for the built-in
    /// one), the number of table of contents levels and whether links are generated. A value
    /// changed here raises TextChanged.
    /// </summary>
    public class HtmlGroup : UserControl
    {
        private OptionGroupControl mHeading;
        private Label mNameLabel;
        private TextBox mNameBox;
        private Label mTemplateLabel;
        private TextBox mTemplateBox;
        private Button mBrowseButton;
        private Label mTocLevelsLabel;
        private NumericUpDown mTocLevels;
        private CheckBox mIncludeLinks;

        public HtmlGroup(HtmlOutput output)
        {
            mHeading = new OptionGroupControl { Dock = DockStyle.Top, Heading = "HTML Options" };
            mNameLabel = new Label { AutoSize = true, Location = new Point(6, 36), Text = "Name:" };
            mNameBox = new TextBox { Location = new Point(9, 54), Width = 300 };
            mTemplateLabel = new Label { AutoSize = true, Location = new Point(6, 84), Text = "Page template (empty for the default):" };
            mTemplateBox = new TextBox { Location = new Point(9, 102), Width = 300 };
            mBrowseButton = new Button { Location = new Point(315, 100), Size = new Size(27, 23), Text = "..." };
            mBrowseButton.Click += mBrowseButton_Click;
            mTocLevelsLabel = new Label { AutoSize = true, Location = new Point(6, 134), Text = "Table of contents levels:" };
            // The range 1 to 9 limits what the user can pick for TocLevels.
            mTocLevels = new NumericUpDown { Location = new Point(150, 132), Width = 50, Minimum = 1, Maximum = 9 };
            mIncludeLinks = new CheckBox { AutoSize = true, Location = new Point(9, 162), Text = "Include links" };
            Controls.AddRange(new Control[] { mNameLabel, mNameBox, mTemplateLabel, mTemplateBox, mBrowseButton, mTocLevelsLabel, mTocLevels, mIncludeLinks, mHeading });
            Size = new Size(360, 188);
            mNameBox.DataBindings.Add("Text", output, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
            mTemplateBox.DataBindings.Add("Text", output, "Template", false, DataSourceUpdateMode.OnPropertyChanged);
            // Formatting is turned on only for this binding, so it converts between the spinner's
            // decimal Value and the type of TocLevels.
            mTocLevels.DataBindings.Add("Value", output, "TocLevels", true, DataSourceUpdateMode.OnPropertyChanged);
            mIncludeLinks.DataBindings.Add("Checked", output, "IncludeLinks", false, DataSourceUpdateMode.OnPropertyChanged);
            // The bindings fill the boxes now; only later changes are reported.
            BindingContext = new BindingContext();
            mNameBox.TextChanged += OnValueChanged;
            mTemplateBox.TextChanged += OnValueChanged;
            mTocLevels.ValueChanged += OnValueChanged;
            mIncludeLinks.CheckedChanged += OnValueChanged;
        }

        /// <summary>
        /// All four fields lead to the same TextChanged, so a listener learns only that some value
        /// changed, not which one.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            OnTextChanged(e);
        }

        private void mBrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "HTML files (*.html;*.htm)|*.html;*.htm|All files (*.*)|*.*";
                dialog.FileName = mTemplateBox.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting the box's text raises its TextChanged, which pushes the path into
                    // the output through the binding and also raises this control's TextChanged.
                    mTemplateBox.Text = dialog.FileName;
                }
            }
        }
    }
}
