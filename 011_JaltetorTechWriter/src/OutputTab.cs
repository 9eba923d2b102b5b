/*
 * A user control that lists a project's outputs in a grid, edits the output folder and style sheet
 * path through data binding, and shows the selected output's own settings control in a side panel.
 * Bind fills the grid from project.Outputs in list order, so grid row N always stands for
 * mProject.Outputs[N], and every handler that reads the list uses the current row's index. Adding
 * and removing change the grid and the list together, then UpdateProject climbs the parent chain
 * to MainForm to mark the project changed. mIsInitializing keeps text box events raised during
 * binding from counting as edits, and resizing works from sizes captured at the first layout pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Web.Services.Description;

namespace Jaltetor.TechWriter
{
    public partial class OutputTab : UserControl
    {
        /// <summary>
        /// True from construction until Bind finishes and again after Unbind; while it is true,
        /// OnTextChanged skips UpdateProject, so text written by binding does not mark the project
        /// changed.
        /// </summary>
        bool mIsInitializing = true;
        /// <summary>
        /// These sizes and positions are captured once in OutputTab_Layout; mOriginalTabHeight
        /// being zero means they are not captured yet, and OutputTab_Resize does nothing until
        /// then.
        /// </summary>
        int mOriginalTabHeight;
        int mOriginalTabWidth;
        int mOriginalButtonTop;
        int mOriginalBuildOptionsBoxHeight;
        int mOriginalOutputBoxHeight;
        int mOriginalOutputGridHeight;
        int mOriginalBuildOptionsBoxLeft;
        int mOriginalOutputGridWidth;
        int mOriginalOptionsBoxWidth;
        int mOriginalFolderBrowseButtonLeft;
        int mOriginalFolderTextBoxWidth;
        int mOriginalOutputStylesTextBoxWidth;
        int mOriginalOutputStylesButtonLeft;
        int mOriginalOutputBoxWidth;
        int mOriginalBuildOptionsBoxWidth;
        Common.Project mProject;
        Common.OpenFolderDialog openFolderDialog;

        public OutputTab()
        {
            InitializeComponent();
            openFolderDialog = new Common.OpenFolderDialog();
            openFolderDialog.InitialFolder = Environment.SpecialFolder.Desktop.ToString();
        }

        public void Bind(Common.Project project)
        {
            mIsInitializing = true;
            mProject = project;

            // Both the grid and the panel are cleared so that binding another project leaves no
            // rows or settings control from the previous one.
            mOutputGrid.Rows.Clear();
            mBuildOptionsPanel.Controls.Clear();

            Dictionary<string, Common.OutputType> types = Common.OutputFactory.GetOutputTypes();

            //Add output formats into the output format list
            foreach (Common.Output x in project.Outputs)
            {
                // The type's display name is found by the output's runtime class name, so an
                // output whose class is not a key in the dictionary throws KeyNotFoundException
                // here.
                mOutputGrid.Rows.Add(x.Name, types[x.GetType().Name].Name);
            }

            // OnPropertyChanged pushes every keystroke into the project rather than waiting for
            // the box to lose focus.
            BindField(mFolderTextBox, "Text", mProject, "OutputPath");
            BindField(mOutputStylesBox, "Text", mProject, "OutputStyles");
            this.BindingContext = new BindingContext();
            mIsInitializing = false;
        }

        /// <summary>
        /// Only the folder box's bindings are removed here, and mIsInitializing stays true until
        /// the next Bind.
        /// </summary>
        public void Unbind()
        {
            mIsInitializing = true;
            mOutputGrid.Rows.Clear();
            mFolderTextBox.DataBindings.Clear();
            mProject = null;
        }

        private void BindField(Control control, string property, object source, string member)
        {
            // Clearing first lets Bind run again for another project, since adding a second
            // binding to the same property throws.
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Displays the property control of the selected output in the output settings panel.
        /// </summary>
        /// <param name="output">The output whose settings are shown.</param>
        private void SelectOutputFormat(Common.Output output)
        {
            //clear output option controls
            mBuildOptionsPanel.Controls.Clear();

            Control control = output.PropertyControl;
            // The settings control reports its edits through TextChanged, which group_TextChanged
            // turns into a refreshed grid name and a project change.
            control.TextChanged+=new EventHandler(group_TextChanged);
            mBuildOptionsPanel.Controls.Add(control);

            //Check to see if control height is greater than panel height
            if (control.Height > mBuildOptionsPanel.Height)
            {
                //Set to control size and turn AutoScroll on
                mBuildOptionsPanel.AutoScrollMinSize = control.Size;
                // Example: the panel is 308 high; a 400-high control keeps its size and the panel
                // scrolls, while a 200-high control goes to the else branch and is docked to fill
                // it.
                mBuildOptionsPanel.AutoScroll = true;
            }
            else
            {
                mBuildOptionsPanel.AutoScroll = false;

                control.Dock = DockStyle.Fill;
            }

        }

        /// <summary>
        /// Called when a value changes in the selected output's property control: the list shows
        /// the output's name as it now is, and the project is marked changed.
        /// </summary>
        void group_TextChanged(object sender, EventArgs e)
        {
            if (mOutputGrid.CurrentRow != null)
            {
                // The name is read again from the list by row index, so renaming an output in its
                // settings control updates the grid row.
                mOutputGrid.CurrentRow.Cells[0].Value = mProject.Outputs[mOutputGrid.CurrentRow.Index].Name;
            }
            UpdateProject();
        }

        private void OutputTab_Resize(object sender, EventArgs e)
        {
            if (mOriginalTabHeight != 0)
            {
                // Example: a tab laid out at 447 high and grown to 547 gives heightDiff 100,
                // moving the buttons from 321 to 421 and growing the grid from 280 to 380.
                int heightDiff = Height - mOriginalTabHeight;
                mAddButton.Top = mOriginalButtonTop + heightDiff;
                mRemoveButton.Top = mOriginalButtonTop + heightDiff;
                mBuildOptionsBox.Height = mOriginalBuildOptionsBoxHeight + heightDiff;
                mOutputBox.Height = mOriginalOutputBoxHeight + heightDiff;
                mOutputGrid.Height = mOriginalOutputGridHeight + heightDiff;
                // Width growth is split in half between the grid and the settings box; with
                // widthDiff 101 each gets 50 by integer division and the odd pixel is dropped.
                int widthDiff = Width - mOriginalTabWidth;
                mBuildOptionsBox.Left = mOriginalBuildOptionsBoxLeft + widthDiff / 2;
                mBuildOptionsBox.Width = mOriginalBuildOptionsBoxWidth + widthDiff / 2;
                mOutputGrid.Width = mOriginalOutputGridWidth + widthDiff / 2;
                mOptionsBox.Width = mOriginalOptionsBoxWidth + widthDiff;
                mFolderBrowseButton.Left = mOriginalFolderBrowseButtonLeft + widthDiff;
                mFolderTextBox.Width = mOriginalFolderTextBoxWidth + widthDiff;
                mOutputBox.Width = mOriginalOutputBoxWidth + widthDiff;
                mOutputStylesBox.Width = mOriginalOutputStylesTextBoxWidth + widthDiff;
                mOutputStylesButton.Left = mOriginalOutputStylesButtonLeft + widthDiff;
            }
        }

        private void mAddButton_Click(object sender, EventArgs e)
        {
            AddOutput();
        }

        private void AddOutput()
        {
            OutputWizard wizard = new OutputWizard(mProject);
            // The result is kept in a local before Dispose so the OK check still works afterward.
            DialogResult dialogResult = wizard.ShowDialog();
            wizard.Dispose();
            if (dialogResult == DialogResult.OK)
            {
                Dictionary<string, Common.OutputType> types = Common.OutputFactory.GetOutputTypes();
                // The output is added to the list before the grid row, because adding or selecting
                // a row can raise CurrentCellChanged, whose handler indexes mProject.Outputs by
                // row.
                mProject.Outputs.Add(wizard.Output);
                mOutputGrid.Rows.Add(wizard.Output.Name, types[wizard.Output.GetType().Name].Name);
                // Selecting the new row raises CurrentCellChanged, which shows the new output's
                // settings.
                mOutputGrid.CurrentCell = mOutputGrid.Rows[mOutputGrid.Rows.Count - 1].Cells[0];
                UpdateProject();
            }
        }

        private void RemoveOutput(int index)
        {
            mOutputGrid.Rows.RemoveAt(index);
            mProject.Outputs.RemoveAt(index);
            // The selection moves to the row before when the last one was removed: removing index
            // 2 of 3 leaves 2 rows, so index becomes 1; removing the only row gives -1 and the
            // panel is emptied.
            if (index == mOutputGrid.Rows.Count)
            {
                index--;
            }

            if (index >= 0)
            {
                SelectOutputFormat(mProject.Outputs[index]);
            }
            else
            {
                mBuildOptionsPanel.Controls.Clear();
            }
            UpdateProject();
        }

        private void mRemoveButton_Click(object sender, EventArgs e)
        {
            if (mOutputGrid.CurrentRow != null)
            {
                RemoveOutput(mOutputGrid.CurrentRow.Index);
            }
        }

        private void mFolderBrowseButton_Click(object sender, EventArgs e)
        {
            // The dialog starts at the current path only when it is non-blank, and the path is
            // trimmed first.
            if (mProject.OutputPath != null && mProject.OutputPath.Trim().Length > 0)
            {
                openFolderDialog.SelectedPath = mProject.OutputPath.Trim();
            }

            DialogResult dialogResult = openFolderDialog.ShowDialog(this);
            if (dialogResult == DialogResult.OK)
            {
                // Writing the box pushes the path into the project through its binding and raises
                // TextChanged, which marks the project changed.
                mFolderTextBox.Text = openFolderDialog.SelectedPath;
            }
        }

        private void mOutputGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty, such as while Bind or Unbind clears the
            // rows.
            if (mOutputGrid.CurrentRow != null)
            {
                SelectOutputFormat(mProject.Outputs[mOutputGrid.CurrentRow.Index]);
            }
        }

        /// <summary>
        /// Called when one of the properties of the project changes.
        /// </summary>
        private void UpdateProject()
        {
            // The control must sit somewhere under a MainForm; otherwise the climb reaches a null
            // parent and throws.
            Control parentControl = this.Parent;

            while (parentControl.GetType() != typeof(MainForm))
            {
                parentControl = parentControl.Parent;
            }
            ((MainForm)parentControl).UpdateProject();
        }

        /// <summary>
        /// Marks the project as changed when an option is clicked.
        /// </summary>
        private void OnOptionClick(object sender, EventArgs e)
        {
            UpdateProject();
        }

        /// <summary>
        /// Called when a property in one of the text boxes changes.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (!mIsInitializing)
            {
                UpdateProject();
            }
        }

        private void OutputTab_Load(object sender, EventArgs e)
        {
        }

        private void OutputTab_Layout(object sender, LayoutEventArgs e)
        {
            // Values are captured only while mOriginalTabHeight is still zero, normally the first
            // layout pass, before any resize changes the sizes.
            if (mOriginalTabHeight == 0)
            {
                mOriginalTabHeight = Height;
                mOriginalTabWidth = Width;
                mOriginalButtonTop = mAddButton.Top;
                mOriginalBuildOptionsBoxHeight = mBuildOptionsBox.Height;
                mOriginalBuildOptionsBoxLeft = mBuildOptionsBox.Left;
                mOriginalOutputBoxHeight = mOutputBox.Height;
                mOriginalOutputGridHeight = mOutputGrid.Height;
                mOriginalOutputGridWidth = mOutputGrid.Width;
                mOriginalOptionsBoxWidth = mOptionsBox.Width;
                mOriginalFolderBrowseButtonLeft = mFolderBrowseButton.Left;
                mOriginalFolderTextBoxWidth = mFolderTextBox.Width;
                mOriginalOutputBoxWidth = mOutputBox.Width;
                mOriginalBuildOptionsBoxWidth = mBuildOptionsBox.Width;
                mOriginalOutputStylesTextBoxWidth = mOutputStylesBox.Width;
                mOriginalOutputStylesButtonLeft = mOutputStylesButton.Left;
            }
        }

        private void mOutputStylesButton_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = mOpenOutputStylesDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    // The path is set first so its binding writes it into the project before
                    // GetOutputStyles reads it; when the file is invalid, the path stays and only
                    // ApplicationException is caught and shown.
                    mOutputStylesBox.Text = mOpenOutputStylesDialog.FileName;
                    //This will throw an exception if the styles file is invalid.
                    mProject.GetOutputStyles();
                }
                catch (ApplicationException ex)
                {
                    MessageBox.Show(ex.Message, "Invalid Style Sheet File", 
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }
}
