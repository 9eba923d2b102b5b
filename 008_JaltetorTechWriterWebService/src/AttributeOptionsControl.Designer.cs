namespace Jaltetor.TechWriter.WebService
{
    partial class AttributeOptionsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mMergeAttributeTopics = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeRequired = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeDefault = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeRestrictions = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeReferences = new System.Windows.Forms.CheckBox();
            this.mOmitAttributeTopics = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeRemarks = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeEnumerations = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeType = new System.Windows.Forms.CheckBox();
            this.mIncludeAttributeComments = new System.Windows.Forms.CheckBox();
            this.mClearAllButton = new System.Windows.Forms.Button();
            this.mSelectAllButton = new System.Windows.Forms.Button();
            this.mFormattingLabel = new System.Windows.Forms.Label();
            this.mIncludeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mMergeAttributeTopics
            // 
            this.mMergeAttributeTopics.AutoSize = true;
            this.mMergeAttributeTopics.Location = new System.Drawing.Point(20, 190);
            this.mMergeAttributeTopics.Name = "mMergeAttributeTopics";
            this.mMergeAttributeTopics.Size = new System.Drawing.Size(290, 17);
            this.mMergeAttributeTopics.TabIndex = 9;
            this.mMergeAttributeTopics.Text = "Merge all attributes into a single topic (omit page breaks)";
            this.mMergeAttributeTopics.UseVisualStyleBackColor = true;
            this.mMergeAttributeTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeRequired
            // 
            this.mIncludeAttributeRequired.AutoSize = true;
            this.mIncludeAttributeRequired.Location = new System.Drawing.Point(195, 80);
            this.mIncludeAttributeRequired.Name = "mIncludeAttributeRequired";
            this.mIncludeAttributeRequired.Size = new System.Drawing.Size(112, 17);
            this.mIncludeAttributeRequired.TabIndex = 2;
            this.mIncludeAttributeRequired.Text = "Required indicator";
            this.mIncludeAttributeRequired.UseVisualStyleBackColor = true;
            this.mIncludeAttributeRequired.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeDefault
            // 
            this.mIncludeAttributeDefault.AutoSize = true;
            this.mIncludeAttributeDefault.Location = new System.Drawing.Point(20, 57);
            this.mIncludeAttributeDefault.Name = "mIncludeAttributeDefault";
            this.mIncludeAttributeDefault.Size = new System.Drawing.Size(89, 17);
            this.mIncludeAttributeDefault.TabIndex = 7;
            this.mIncludeAttributeDefault.Text = "Default value";
            this.mIncludeAttributeDefault.UseVisualStyleBackColor = true;
            this.mIncludeAttributeDefault.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeRestrictions
            // 
            this.mIncludeAttributeRestrictions.AutoSize = true;
            this.mIncludeAttributeRestrictions.Location = new System.Drawing.Point(195, 103);
            this.mIncludeAttributeRestrictions.Name = "mIncludeAttributeRestrictions";
            this.mIncludeAttributeRestrictions.Size = new System.Drawing.Size(81, 17);
            this.mIncludeAttributeRestrictions.TabIndex = 8;
            this.mIncludeAttributeRestrictions.Text = "Restrictions";
            this.mIncludeAttributeRestrictions.UseVisualStyleBackColor = true;
            this.mIncludeAttributeRestrictions.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeReferences
            // 
            this.mIncludeAttributeReferences.AutoSize = true;
            this.mIncludeAttributeReferences.Location = new System.Drawing.Point(195, 34);
            this.mIncludeAttributeReferences.Name = "mIncludeAttributeReferences";
            this.mIncludeAttributeReferences.Size = new System.Drawing.Size(81, 17);
            this.mIncludeAttributeReferences.TabIndex = 3;
            this.mIncludeAttributeReferences.Text = "References";
            this.mIncludeAttributeReferences.UseVisualStyleBackColor = true;
            this.mIncludeAttributeReferences.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mOmitAttributeTopics
            // 
            this.mOmitAttributeTopics.AutoSize = true;
            this.mOmitAttributeTopics.Location = new System.Drawing.Point(20, 167);
            this.mOmitAttributeTopics.Name = "mOmitAttributeTopics";
            this.mOmitAttributeTopics.Size = new System.Drawing.Size(298, 17);
            this.mOmitAttributeTopics.TabIndex = 4;
            this.mOmitAttributeTopics.Text = "Omit all attribute topics and references to filtered attributes";
            this.mOmitAttributeTopics.UseVisualStyleBackColor = true;
            this.mOmitAttributeTopics.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeRemarks
            // 
            this.mIncludeAttributeRemarks.AutoSize = true;
            this.mIncludeAttributeRemarks.Location = new System.Drawing.Point(195, 57);
            this.mIncludeAttributeRemarks.Name = "mIncludeAttributeRemarks";
            this.mIncludeAttributeRemarks.Size = new System.Drawing.Size(68, 17);
            this.mIncludeAttributeRemarks.TabIndex = 5;
            this.mIncludeAttributeRemarks.Text = "Remarks";
            this.mIncludeAttributeRemarks.UseVisualStyleBackColor = true;
            this.mIncludeAttributeRemarks.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeEnumerations
            // 
            this.mIncludeAttributeEnumerations.AutoSize = true;
            this.mIncludeAttributeEnumerations.Location = new System.Drawing.Point(20, 103);
            this.mIncludeAttributeEnumerations.Name = "mIncludeAttributeEnumerations";
            this.mIncludeAttributeEnumerations.Size = new System.Drawing.Size(90, 17);
            this.mIncludeAttributeEnumerations.TabIndex = 6;
            this.mIncludeAttributeEnumerations.Text = "Enumerations";
            this.mIncludeAttributeEnumerations.UseVisualStyleBackColor = true;
            this.mIncludeAttributeEnumerations.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeType
            // 
            this.mIncludeAttributeType.AutoSize = true;
            this.mIncludeAttributeType.Location = new System.Drawing.Point(20, 34);
            this.mIncludeAttributeType.Name = "mIncludeAttributeType";
            this.mIncludeAttributeType.Size = new System.Drawing.Size(88, 17);
            this.mIncludeAttributeType.TabIndex = 1;
            this.mIncludeAttributeType.Text = "Attribute type";
            this.mIncludeAttributeType.UseVisualStyleBackColor = true;
            this.mIncludeAttributeType.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeAttributeComments
            // 
            this.mIncludeAttributeComments.AutoSize = true;
            this.mIncludeAttributeComments.Location = new System.Drawing.Point(20, 80);
            this.mIncludeAttributeComments.Name = "mIncludeAttributeComments";
            this.mIncludeAttributeComments.Size = new System.Drawing.Size(79, 17);
            this.mIncludeAttributeComments.TabIndex = 0;
            this.mIncludeAttributeComments.Text = "Description";
            this.mIncludeAttributeComments.UseVisualStyleBackColor = true;
            this.mIncludeAttributeComments.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mClearAllButton
            // 
            this.mClearAllButton.Location = new System.Drawing.Point(9, 444);
            this.mClearAllButton.Name = "mClearAllButton";
            this.mClearAllButton.Size = new System.Drawing.Size(75, 23);
            this.mClearAllButton.TabIndex = 7;
            this.mClearAllButton.Text = "Clear All";
            this.mClearAllButton.UseVisualStyleBackColor = true;
            this.mClearAllButton.Click += new System.EventHandler(this.mClearAllButton_Click);
            // 
            // mSelectAllButton
            // 
            this.mSelectAllButton.Location = new System.Drawing.Point(90, 444);
            this.mSelectAllButton.Name = "mSelectAllButton";
            this.mSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.mSelectAllButton.TabIndex = 8;
            this.mSelectAllButton.Text = "Select All";
            this.mSelectAllButton.UseVisualStyleBackColor = true;
            this.mSelectAllButton.Click += new System.EventHandler(this.mSelectAllButton_Click);
            // 
            // mFormattingLabel
            // 
            this.mFormattingLabel.AutoSize = true;
            this.mFormattingLabel.Location = new System.Drawing.Point(5, 142);
            this.mFormattingLabel.Name = "mFormattingLabel";
            this.mFormattingLabel.Size = new System.Drawing.Size(199, 13);
            this.mFormattingLabel.TabIndex = 17;
            this.mFormattingLabel.Text = "Other documentation generation options:";
            // 
            // mIncludeLabel
            // 
            this.mIncludeLabel.AutoSize = true;
            this.mIncludeLabel.Location = new System.Drawing.Point(5, 9);
            this.mIncludeLabel.Name = "mIncludeLabel";
            this.mIncludeLabel.Size = new System.Drawing.Size(208, 13);
            this.mIncludeLabel.TabIndex = 16;
            this.mIncludeLabel.Text = "Include the following on all Attribute topics:";
            // 
            // AttributeOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mFormattingLabel);
            this.Controls.Add(this.mIncludeLabel);
            this.Controls.Add(this.mMergeAttributeTopics);
            this.Controls.Add(this.mIncludeAttributeRemarks);
            this.Controls.Add(this.mOmitAttributeTopics);
            this.Controls.Add(this.mIncludeAttributeEnumerations);
            this.Controls.Add(this.mIncludeAttributeType);
            this.Controls.Add(this.mSelectAllButton);
            this.Controls.Add(this.mIncludeAttributeComments);
            this.Controls.Add(this.mIncludeAttributeRequired);
            this.Controls.Add(this.mClearAllButton);
            this.Controls.Add(this.mIncludeAttributeDefault);
            this.Controls.Add(this.mIncludeAttributeRestrictions);
            this.Controls.Add(this.mIncludeAttributeReferences);
            this.Name = "AttributeOptionsControl";
            this.Size = new System.Drawing.Size(630, 476);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
            this.Resize += new System.EventHandler(this.OptionsTab_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox mIncludeAttributeComments;
        private System.Windows.Forms.CheckBox mIncludeAttributeType;
        private System.Windows.Forms.CheckBox mIncludeAttributeDefault;
        private System.Windows.Forms.CheckBox mIncludeAttributeRequired;
        private System.Windows.Forms.CheckBox mIncludeAttributeRestrictions;
        private System.Windows.Forms.CheckBox mIncludeAttributeEnumerations;
        private System.Windows.Forms.CheckBox mIncludeAttributeReferences;
        private System.Windows.Forms.CheckBox mIncludeAttributeRemarks;
        private System.Windows.Forms.CheckBox mOmitAttributeTopics;
        private System.Windows.Forms.CheckBox mMergeAttributeTopics;
        private System.Windows.Forms.Button mClearAllButton;
        private System.Windows.Forms.Button mSelectAllButton;
        private System.Windows.Forms.Label mFormattingLabel;
        private System.Windows.Forms.Label mIncludeLabel;
    }
}
