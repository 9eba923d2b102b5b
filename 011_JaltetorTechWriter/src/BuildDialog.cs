/*
 * Lets the user choose which of a project's outputs to build and which post-build actions to take,
 * then writes the choices back when the main button is clicked. The checked list holds one entry
 * per project output in the same order, and the click handler relies on that index match to copy
 * each check state into Output.Build, setting ProjectChanged when any flag differs. The three
 * action check boxes are loaded from and saved to application settings. Cancel closes with
 * DialogResult.Cancel and leaves the settings and Build flags untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Properties;

namespace Jaltetor.TechWriter
{
    public class BuildDialog : Form
    {
        public BuildDialog(Project project)
            : this(project, false)
        {
        }

        public BuildDialog(Project project, bool save)
        {
            InitializeComponent();
            // The save flag only relabels the button; the click handler does the same work either
            // way.
            if (save)
            {
                mOkayButton.Text = "Save";
            }
            mProject = project;
            mViewOutput.Checked = (bool)Settings.Default["ViewOutputAfterBuild"];
            mOpenFolder.Checked = (bool)Settings.Default["OpenOutputFolderAfterBuild"];
            mShowDialog.Checked = (bool)Settings.Default["ShowDialogBeforeBuild"];
            // Items are added in project order so list index lIndex matches
            // project.Outputs[lIndex]; mOkayButton_Click reads check states by that same index.
            for (int lIndex = 0; lIndex < project.Outputs.Count; lIndex++)
            {
                Output lOutput = project.Outputs[lIndex];
                mOutputList.Items.Add(lOutput.Name);
                if (lOutput.Build)
                {
                    mOutputList.SetItemChecked(lIndex, true);
                }
            }
        }

        public List<string> GetSelectedOutputs()
        {
            List<string> lList = new List<string>();
            // Returns the checked outputs' names in list order, or an empty list when none are
            // checked.
            for (int lIndex = 0; lIndex < mOutputList.CheckedItems.Count; lIndex++)
            {
                lList.Add(mOutputList.CheckedItems[lIndex] as string);
            }
            return lList;
        }

        private void mOkayButton_Click(object sender, EventArgs e)
        {
            Settings.Default["ViewOutputAfterBuild"] = mViewOutput.Checked;
            Settings.Default["OpenOutputFolderAfterBuild"] = mOpenFolder.Checked;
            Settings.Default["ShowDialogBeforeBuild"] = mShowDialog.Checked;
            // save outputs
            for (int lIndex = 0; lIndex < mProject.Outputs.Count; lIndex++)
            {
                Output lOutput = mProject.Outputs[lIndex];
                bool lSelected = mOutputList.GetItemChecked(lIndex);
                // This handler only sets ProjectChanged to true and never clears it, so one
                // differing flag is enough to report a change.
                if (lSelected != lOutput.Build)
                {
                    mProjectChanged = true;
                }
                lOutput.Build = lSelected;
            }
            // Settings are saved on every confirm, whether or not any of them changed.
            Settings.Default.Save();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void mSelectButton_Click(object sender, EventArgs e)
        {
            for (int lIndex = 0; lIndex < mOutputList.Items.Count; lIndex++)
            {
                mOutputList.SetItemChecked(lIndex, true);
            }
        }

        private void mClearButton_Click(object sender, EventArgs e)
        {
            for (int lIndex = 0; lIndex < mOutputList.Items.Count; lIndex++)
            {
                mOutputList.SetItemChecked(lIndex, false);
            }
        }

        private void mOutputList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so CheckedItems.Count still holds
            // the old count: unchecking the last checked item (1 to 0) disables the button, and
            // checking the first (0 to 1) enables it again.
            if ((mOutputList.CheckedItems.Count == 1) && (e.NewValue == CheckState.Unchecked))
            {
                mOkayButton.Enabled = false;
            }
            else if ((mOutputList.CheckedItems.Count == 0) && (e.NewValue == CheckState.Checked))
            {
                mOkayButton.Enabled = true;
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mClearButton = new System.Windows.Forms.Button();
            this.mSelectButton = new System.Windows.Forms.Button();
            this.mOutputList = new System.Windows.Forms.CheckedListBox();
            this.mOutputsLabel = new System.Windows.Forms.Label();
            this.mHeadingPanel = new System.Windows.Forms.Panel();
            this.mSeparator2 = new System.Windows.Forms.GroupBox();
            this.mSummary = new System.Windows.Forms.Label();
            this.mHeading = new System.Windows.Forms.Label();
            this.mOkayButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.mBuildActionsLabel = new System.Windows.Forms.Label();
            this.mViewOutput = new System.Windows.Forms.CheckBox();
            this.mOpenFolder = new System.Windows.Forms.CheckBox();
            this.mShowDialog = new System.Windows.Forms.CheckBox();
            this.mHeadingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mClearButton
            // 
            this.mClearButton.Location = new System.Drawing.Point(91, 243);
            this.mClearButton.Name = "mClearButton";
            this.mClearButton.Size = new System.Drawing.Size(75, 23);
            this.mClearButton.TabIndex = 7;
            this.mClearButton.Text = "Clear All";
            this.mClearButton.UseVisualStyleBackColor = true;
            this.mClearButton.Click += new System.EventHandler(this.mClearButton_Click);
            // 
            // mSelectButton
            // 
            this.mSelectButton.Location = new System.Drawing.Point(10, 243);
            this.mSelectButton.Name = "mSelectButton";
            this.mSelectButton.Size = new System.Drawing.Size(75, 23);
            this.mSelectButton.TabIndex = 6;
            this.mSelectButton.Text = "Select All";
            this.mSelectButton.UseVisualStyleBackColor = true;
            this.mSelectButton.Click += new System.EventHandler(this.mSelectButton_Click);
            // 
            // mOutputList
            // 
            this.mOutputList.FormattingEnabled = true;
            this.mOutputList.Location = new System.Drawing.Point(10, 82);
            this.mOutputList.Name = "mOutputList";
            this.mOutputList.Size = new System.Drawing.Size(328, 154);
            this.mOutputList.TabIndex = 5;
            this.mOutputList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.mOutputList_ItemCheck);
            // 
            // mOutputsLabel
            // 
            this.mOutputsLabel.AutoSize = true;
            this.mOutputsLabel.Location = new System.Drawing.Point(7, 66);
            this.mOutputsLabel.Name = "mOutputsLabel";
            this.mOutputsLabel.Size = new System.Drawing.Size(107, 13);
            this.mOutputsLabel.TabIndex = 4;
            this.mOutputsLabel.Text = "Output types to build:";
            // 
            // mHeadingPanel
            // 
            this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mHeadingPanel.Controls.Add(this.mSeparator2);
            this.mHeadingPanel.Controls.Add(this.mSummary);
            this.mHeadingPanel.Controls.Add(this.mHeading);
            this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
            this.mHeadingPanel.Name = "mHeadingPanel";
            this.mHeadingPanel.Size = new System.Drawing.Size(348, 58);
            this.mHeadingPanel.TabIndex = 13;
            // 
            // mSeparator2
            // 
            this.mSeparator2.Location = new System.Drawing.Point(0, 56);
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(434, 2);
            this.mSeparator2.TabIndex = 9;
            this.mSeparator2.TabStop = false;
            // 
            // mSummary
            // 
            this.mSummary.Location = new System.Drawing.Point(29, 26);
            this.mSummary.Name = "mSummary";
            this.mSummary.Size = new System.Drawing.Size(316, 27);
            this.mSummary.TabIndex = 1;
            this.mSummary.Text = "Select the output types and actions to include in the build process.";
            // 
            // mHeading
            // 
            this.mHeading.AutoSize = true;
            this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mHeading.Location = new System.Drawing.Point(14, 9);
            this.mHeading.Name = "mHeading";
            this.mHeading.Size = new System.Drawing.Size(107, 13);
            this.mHeading.TabIndex = 0;
            this.mHeading.Text = "Build Preferences";
            // 
            // mOkayButton
            // 
            this.mOkayButton.Location = new System.Drawing.Point(175, 390);
            this.mOkayButton.Name = "mOkayButton";
            this.mOkayButton.Size = new System.Drawing.Size(80, 23);
            this.mOkayButton.TabIndex = 103;
            this.mOkayButton.Text = "Start Build";
            this.mOkayButton.UseVisualStyleBackColor = true;
            this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(261, 390);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(80, 23);
            this.mCancelButton.TabIndex = 104;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(0, 378);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(434, 2);
            this.groupBox1.TabIndex = 105;
            this.groupBox1.TabStop = false;
            // 
            // mBuildActionsLabel
            // 
            this.mBuildActionsLabel.AutoSize = true;
            this.mBuildActionsLabel.Location = new System.Drawing.Point(7, 286);
            this.mBuildActionsLabel.Name = "mBuildActionsLabel";
            this.mBuildActionsLabel.Size = new System.Drawing.Size(70, 13);
            this.mBuildActionsLabel.TabIndex = 106;
            this.mBuildActionsLabel.Text = "Build actions:";
            // 
            // mViewOutput
            // 
            this.mViewOutput.AutoSize = true;
            this.mViewOutput.Location = new System.Drawing.Point(13, 303);
            this.mViewOutput.Name = "mViewOutput";
            this.mViewOutput.Size = new System.Drawing.Size(131, 17);
            this.mViewOutput.TabIndex = 107;
            this.mViewOutput.Text = "View output after build";
            this.mViewOutput.UseVisualStyleBackColor = true;
            // 
            // mOpenFolder
            // 
            this.mOpenFolder.AutoSize = true;
            this.mOpenFolder.Location = new System.Drawing.Point(13, 326);
            this.mOpenFolder.Name = "mOpenFolder";
            this.mOpenFolder.Size = new System.Drawing.Size(163, 17);
            this.mOpenFolder.TabIndex = 108;
            this.mOpenFolder.Text = "Open output folder after build";
            this.mOpenFolder.UseVisualStyleBackColor = true;
            // 
            // mShowDialog
            // 
            this.mShowDialog.AutoSize = true;
            this.mShowDialog.Location = new System.Drawing.Point(13, 349);
            this.mShowDialog.Name = "mShowDialog";
            this.mShowDialog.Size = new System.Drawing.Size(188, 17);
            this.mShowDialog.TabIndex = 109;
            this.mShowDialog.Text = "Show this dialog before each build";
            this.mShowDialog.UseVisualStyleBackColor = true;
            // 
            // BuildDialog
            // 
            this.AcceptButton = this.mOkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(348, 422);
            this.Controls.Add(this.mShowDialog);
            this.Controls.Add(this.mOpenFolder);
            this.Controls.Add(this.mViewOutput);
            this.Controls.Add(this.mBuildActionsLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.mOkayButton);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mHeadingPanel);
            this.Controls.Add(this.mClearButton);
            this.Controls.Add(this.mSelectButton);
            this.Controls.Add(this.mOutputList);
            this.Controls.Add(this.mOutputsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BuildDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Build";
            this.mHeadingPanel.ResumeLayout(false);
            this.mHeadingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        Button mClearButton;
        Button mSelectButton;
        CheckedListBox mOutputList;
        private IContainer components;
        Project mProject;
        bool mProjectChanged;
        Label mOutputsLabel;
        Panel mHeadingPanel;
        GroupBox mSeparator2;
        Label mSummary;
        Label mHeading;
        Button mOkayButton;
        Button mCancelButton;
        GroupBox groupBox1;
        Label mBuildActionsLabel;
        CheckBox mViewOutput;
        CheckBox mOpenFolder;
        CheckBox mShowDialog;

        /// <summary>
        /// Also settable by the caller; the dialog sets it to true when confirming changes any
        /// Build flag.
        /// </summary>
        public bool ProjectChanged
        {
            get
            {
                return mProjectChanged;
            }
            set
            {
                mProjectChanged = value;
            }
        }
    }
}
