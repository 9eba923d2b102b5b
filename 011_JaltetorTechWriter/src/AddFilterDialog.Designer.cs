namespace Jaltetor.TechWriter {
    partial class AddFilterDialog {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mHeading = new System.Windows.Forms.Label();
            this.mSummary = new System.Windows.Forms.Label();
            this.mSeparator2 = new System.Windows.Forms.GroupBox();
            this.mHeadingPanel = new System.Windows.Forms.Panel();
            this.mOkayButton = new System.Windows.Forms.Button();
            this.mFilterTypeLabel = new System.Windows.Forms.Label();
            this.mItemTypeLabel = new System.Windows.Forms.Label();
            this.mItemType = new System.Windows.Forms.ComboBox();
            this.mPatternLabel = new System.Windows.Forms.Label();
            this.mPattern = new System.Windows.Forms.TextBox();
            this.mFilterTypeInclude = new System.Windows.Forms.RadioButton();
            this.mFilterTypeExclude = new System.Windows.Forms.RadioButton();
            this.mHeadingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(284, 214);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(77, 23);
            this.mCancelButton.TabIndex = 6;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mHeading
            // 
            this.mHeading.AutoSize = true;
            this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mHeading.Location = new System.Drawing.Point(14, 9);
            this.mHeading.Name = "mHeading";
            this.mHeading.Size = new System.Drawing.Size(101, 13);
            this.mHeading.TabIndex = 0;
            this.mHeading.Text = "Add a New Filter";
            // 
            // mSummary
            // 
            this.mSummary.AutoSize = true;
            this.mSummary.Location = new System.Drawing.Point(29, 26);
            this.mSummary.Name = "mSummary";
            this.mSummary.Size = new System.Drawing.Size(106, 13);
            this.mSummary.TabIndex = 1;
            this.mSummary.Text = "Define a custom filter";
            // 
            // mSeparator2
            // 
            this.mSeparator2.Location = new System.Drawing.Point(0, 56);
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(434, 2);
            this.mSeparator2.TabIndex = 9;
            this.mSeparator2.TabStop = false;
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
            this.mHeadingPanel.Size = new System.Drawing.Size(373, 58);
            this.mHeadingPanel.TabIndex = 104;
            // 
            // mOkayButton
            // 
            this.mOkayButton.Location = new System.Drawing.Point(201, 214);
            this.mOkayButton.Name = "mOkayButton";
            this.mOkayButton.Size = new System.Drawing.Size(77, 23);
            this.mOkayButton.TabIndex = 5;
            this.mOkayButton.Text = "OK";
            this.mOkayButton.UseVisualStyleBackColor = true;
            this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
            // 
            // mFilterTypeLabel
            // 
            this.mFilterTypeLabel.AutoSize = true;
            this.mFilterTypeLabel.Location = new System.Drawing.Point(12, 173);
            this.mFilterTypeLabel.Name = "mFilterTypeLabel";
            this.mFilterTypeLabel.Size = new System.Drawing.Size(56, 13);
            this.mFilterTypeLabel.TabIndex = 112;
            this.mFilterTypeLabel.Text = "Filter Type";
            // 
            // mItemTypeLabel
            // 
            this.mItemTypeLabel.AutoSize = true;
            this.mItemTypeLabel.Location = new System.Drawing.Point(9, 70);
            this.mItemTypeLabel.Name = "mItemTypeLabel";
            this.mItemTypeLabel.Size = new System.Drawing.Size(54, 13);
            this.mItemTypeLabel.TabIndex = 114;
            this.mItemTypeLabel.Text = "Item Type";
            // 
            // mItemType
            // 
            this.mItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mItemType.FormattingEnabled = true;
            this.mItemType.Items.AddRange(new object[] {
            "Tables",
            "Views",
            "Procedures"});
            this.mItemType.Location = new System.Drawing.Point(12, 86);
            this.mItemType.Name = "mItemType";
            this.mItemType.Size = new System.Drawing.Size(177, 21);
            this.mItemType.TabIndex = 1;
            this.mItemType.SelectedIndexChanged += new System.EventHandler(this.mItemType_SelectedIndexChanged);
            // 
            // mPatternLabel
            // 
            this.mPatternLabel.AutoSize = true;
            this.mPatternLabel.Location = new System.Drawing.Point(9, 121);
            this.mPatternLabel.Name = "mPatternLabel";
            this.mPatternLabel.Size = new System.Drawing.Size(139, 13);
            this.mPatternLabel.TabIndex = 115;
            this.mPatternLabel.Text = "Pattern (use * as a wildcard)";
            // 
            // mPattern
            // 
            this.mPattern.Location = new System.Drawing.Point(12, 137);
            this.mPattern.Name = "mPattern";
            this.mPattern.Size = new System.Drawing.Size(177, 20);
            this.mPattern.TabIndex = 2;
            this.mPattern.TextChanged += new System.EventHandler(this.mPattern_TextChanged);
            // 
            // mFilterTypeInclude
            // 
            this.mFilterTypeInclude.AutoSize = true;
            this.mFilterTypeInclude.Location = new System.Drawing.Point(15, 190);
            this.mFilterTypeInclude.Name = "mFilterTypeInclude";
            this.mFilterTypeInclude.Size = new System.Drawing.Size(60, 17);
            this.mFilterTypeInclude.TabIndex = 3;
            this.mFilterTypeInclude.TabStop = true;
            this.mFilterTypeInclude.Text = "Include";
            this.mFilterTypeInclude.UseVisualStyleBackColor = true;
            this.mFilterTypeInclude.CheckedChanged += new System.EventHandler(this.mFilterTypeInclude_CheckedChanged);
            // 
            // mFilterTypeExclude
            // 
            this.mFilterTypeExclude.AutoSize = true;
            this.mFilterTypeExclude.Location = new System.Drawing.Point(15, 213);
            this.mFilterTypeExclude.Name = "mFilterTypeExclude";
            this.mFilterTypeExclude.Size = new System.Drawing.Size(63, 17);
            this.mFilterTypeExclude.TabIndex = 4;
            this.mFilterTypeExclude.TabStop = true;
            this.mFilterTypeExclude.Text = "Exclude";
            this.mFilterTypeExclude.UseVisualStyleBackColor = true;
            this.mFilterTypeExclude.CheckedChanged += new System.EventHandler(this.mFilterTypeExclude_CheckedChanged);
            // 
            // AddFilterDialog
            // 
            this.AcceptButton = this.mOkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(373, 249);
            this.Controls.Add(this.mFilterTypeExclude);
            this.Controls.Add(this.mFilterTypeInclude);
            this.Controls.Add(this.mPattern);
            this.Controls.Add(this.mPatternLabel);
            this.Controls.Add(this.mItemTypeLabel);
            this.Controls.Add(this.mItemType);
            this.Controls.Add(this.mFilterTypeLabel);
            this.Controls.Add(this.mOkayButton);
            this.Controls.Add(this.mHeadingPanel);
            this.Controls.Add(this.mCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddFilterDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add a New Filter";
            this.mHeadingPanel.ResumeLayout(false);
            this.mHeadingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Label mHeading;
        private System.Windows.Forms.Label mSummary;
        private System.Windows.Forms.GroupBox mSeparator2;
        private System.Windows.Forms.Panel mHeadingPanel;
        private System.Windows.Forms.Button mOkayButton;
        private System.Windows.Forms.Label mFilterTypeLabel;
        private System.Windows.Forms.Label mItemTypeLabel;
        private System.Windows.Forms.ComboBox mItemType;
        private System.Windows.Forms.Label mPatternLabel;
        private System.Windows.Forms.TextBox mPattern;
        private System.Windows.Forms.RadioButton mFilterTypeInclude;
        private System.Windows.Forms.RadioButton mFilterTypeExclude;
    }
}
