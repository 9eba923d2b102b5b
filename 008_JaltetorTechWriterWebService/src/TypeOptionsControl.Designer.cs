namespace Jaltetor.TechWriter.WebService
{
	partial class TypeOptionsControl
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
			this.mMergeSimpleTypeTopics = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeRemarks = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeReferences = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeRestrictions = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeEnumerations = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeBaseType = new System.Windows.Forms.CheckBox();
			this.mIncludeSimpleTypeComments = new System.Windows.Forms.CheckBox();
			this.mMergeComplexTypeTopics = new System.Windows.Forms.CheckBox();
			this.mIncludeComplexTypeRemarks = new System.Windows.Forms.CheckBox();
			this.mIncludeComplexTypeReferences = new System.Windows.Forms.CheckBox();
			this.mIncludeComplexTypeBaseType = new System.Windows.Forms.CheckBox();
			this.mIncludeComplexTypeComments = new System.Windows.Forms.CheckBox();
			this.mClearAllButton = new System.Windows.Forms.Button();
			this.mSelectAllButton = new System.Windows.Forms.Button();
			this.mComplexIncludeLabel = new System.Windows.Forms.Label();
			this.mFormattingLabel = new System.Windows.Forms.Label();
			this.mIncludeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mMergeSimpleTypeTopics
			// 
			this.mMergeSimpleTypeTopics.AutoSize = true;
			this.mMergeSimpleTypeTopics.Location = new System.Drawing.Point(20, 229);
			this.mMergeSimpleTypeTopics.Name = "mMergeSimpleTypeTopics";
			this.mMergeSimpleTypeTopics.Size = new System.Drawing.Size(304, 17);
			this.mMergeSimpleTypeTopics.TabIndex = 8;
			this.mMergeSimpleTypeTopics.Text = "Merge all simple types into a single topic (omit page breaks)";
			this.mMergeSimpleTypeTopics.UseVisualStyleBackColor = true;
			this.mMergeSimpleTypeTopics.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeRemarks
			// 
			this.mIncludeSimpleTypeRemarks.AutoSize = true;
			this.mIncludeSimpleTypeRemarks.Location = new System.Drawing.Point(178, 57);
			this.mIncludeSimpleTypeRemarks.Name = "mIncludeSimpleTypeRemarks";
			this.mIncludeSimpleTypeRemarks.Size = new System.Drawing.Size(68, 17);
			this.mIncludeSimpleTypeRemarks.TabIndex = 3;
			this.mIncludeSimpleTypeRemarks.Text = "Remarks";
			this.mIncludeSimpleTypeRemarks.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeRemarks.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeReferences
			// 
			this.mIncludeSimpleTypeReferences.AutoSize = true;
			this.mIncludeSimpleTypeReferences.Location = new System.Drawing.Point(178, 34);
			this.mIncludeSimpleTypeReferences.Name = "mIncludeSimpleTypeReferences";
			this.mIncludeSimpleTypeReferences.Size = new System.Drawing.Size(81, 17);
			this.mIncludeSimpleTypeReferences.TabIndex = 2;
			this.mIncludeSimpleTypeReferences.Text = "References";
			this.mIncludeSimpleTypeReferences.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeReferences.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeRestrictions
			// 
			this.mIncludeSimpleTypeRestrictions.AutoSize = true;
			this.mIncludeSimpleTypeRestrictions.Location = new System.Drawing.Point(178, 80);
			this.mIncludeSimpleTypeRestrictions.Name = "mIncludeSimpleTypeRestrictions";
			this.mIncludeSimpleTypeRestrictions.Size = new System.Drawing.Size(81, 17);
			this.mIncludeSimpleTypeRestrictions.TabIndex = 5;
			this.mIncludeSimpleTypeRestrictions.Text = "Restrictions";
			this.mIncludeSimpleTypeRestrictions.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeRestrictions.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeEnumerations
			// 
			this.mIncludeSimpleTypeEnumerations.AutoSize = true;
			this.mIncludeSimpleTypeEnumerations.Location = new System.Drawing.Point(20, 80);
			this.mIncludeSimpleTypeEnumerations.Name = "mIncludeSimpleTypeEnumerations";
			this.mIncludeSimpleTypeEnumerations.Size = new System.Drawing.Size(90, 17);
			this.mIncludeSimpleTypeEnumerations.TabIndex = 4;
			this.mIncludeSimpleTypeEnumerations.Text = "Enumerations";
			this.mIncludeSimpleTypeEnumerations.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeEnumerations.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeBaseType
			// 
			this.mIncludeSimpleTypeBaseType.AutoSize = true;
			this.mIncludeSimpleTypeBaseType.Location = new System.Drawing.Point(20, 34);
			this.mIncludeSimpleTypeBaseType.Name = "mIncludeSimpleTypeBaseType";
			this.mIncludeSimpleTypeBaseType.Size = new System.Drawing.Size(73, 17);
			this.mIncludeSimpleTypeBaseType.TabIndex = 1;
			this.mIncludeSimpleTypeBaseType.Text = "Base type";
			this.mIncludeSimpleTypeBaseType.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeBaseType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeSimpleTypeComments
			// 
			this.mIncludeSimpleTypeComments.AutoSize = true;
			this.mIncludeSimpleTypeComments.Location = new System.Drawing.Point(20, 57);
			this.mIncludeSimpleTypeComments.Name = "mIncludeSimpleTypeComments";
			this.mIncludeSimpleTypeComments.Size = new System.Drawing.Size(79, 17);
			this.mIncludeSimpleTypeComments.TabIndex = 0;
			this.mIncludeSimpleTypeComments.Text = "Description";
			this.mIncludeSimpleTypeComments.UseVisualStyleBackColor = true;
			this.mIncludeSimpleTypeComments.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mMergeComplexTypeTopics
			// 
			this.mMergeComplexTypeTopics.AutoSize = true;
			this.mMergeComplexTypeTopics.Location = new System.Drawing.Point(20, 252);
			this.mMergeComplexTypeTopics.Name = "mMergeComplexTypeTopics";
			this.mMergeComplexTypeTopics.Size = new System.Drawing.Size(314, 17);
			this.mMergeComplexTypeTopics.TabIndex = 8;
			this.mMergeComplexTypeTopics.Text = "Merge all complex types into a single topic (omit page breaks)";
			this.mMergeComplexTypeTopics.UseVisualStyleBackColor = true;
			this.mMergeComplexTypeTopics.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeComplexTypeRemarks
			// 
			this.mIncludeComplexTypeRemarks.AutoSize = true;
			this.mIncludeComplexTypeRemarks.Location = new System.Drawing.Point(178, 166);
			this.mIncludeComplexTypeRemarks.Name = "mIncludeComplexTypeRemarks";
			this.mIncludeComplexTypeRemarks.Size = new System.Drawing.Size(68, 17);
			this.mIncludeComplexTypeRemarks.TabIndex = 2;
			this.mIncludeComplexTypeRemarks.Text = "Remarks";
			this.mIncludeComplexTypeRemarks.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeRemarks.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeComplexTypeReferences
			// 
			this.mIncludeComplexTypeReferences.AutoSize = true;
			this.mIncludeComplexTypeReferences.Location = new System.Drawing.Point(178, 143);
			this.mIncludeComplexTypeReferences.Name = "mIncludeComplexTypeReferences";
			this.mIncludeComplexTypeReferences.Size = new System.Drawing.Size(81, 17);
			this.mIncludeComplexTypeReferences.TabIndex = 3;
			this.mIncludeComplexTypeReferences.Text = "References";
			this.mIncludeComplexTypeReferences.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeReferences.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeComplexTypeBaseType
			// 
			this.mIncludeComplexTypeBaseType.AutoSize = true;
			this.mIncludeComplexTypeBaseType.Location = new System.Drawing.Point(20, 143);
			this.mIncludeComplexTypeBaseType.Name = "mIncludeComplexTypeBaseType";
			this.mIncludeComplexTypeBaseType.Size = new System.Drawing.Size(73, 17);
			this.mIncludeComplexTypeBaseType.TabIndex = 1;
			this.mIncludeComplexTypeBaseType.Text = "Base type";
			this.mIncludeComplexTypeBaseType.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeBaseType.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mIncludeComplexTypeComments
			// 
			this.mIncludeComplexTypeComments.AutoSize = true;
			this.mIncludeComplexTypeComments.Location = new System.Drawing.Point(20, 166);
			this.mIncludeComplexTypeComments.Name = "mIncludeComplexTypeComments";
			this.mIncludeComplexTypeComments.Size = new System.Drawing.Size(79, 17);
			this.mIncludeComplexTypeComments.TabIndex = 0;
			this.mIncludeComplexTypeComments.Text = "Description";
			this.mIncludeComplexTypeComments.UseVisualStyleBackColor = true;
			this.mIncludeComplexTypeComments.Click += new System.EventHandler(this.OnOptionClick);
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
			// mComplexIncludeLabel
			// 
			this.mComplexIncludeLabel.AutoSize = true;
			this.mComplexIncludeLabel.Location = new System.Drawing.Point(3, 118);
			this.mComplexIncludeLabel.Name = "mComplexIncludeLabel";
			this.mComplexIncludeLabel.Size = new System.Drawing.Size(236, 13);
			this.mComplexIncludeLabel.TabIndex = 21;
			this.mComplexIncludeLabel.Text = "Include the following on all Complex Type topics:";
			// 
			// mFormattingLabel
			// 
			this.mFormattingLabel.AutoSize = true;
			this.mFormattingLabel.Location = new System.Drawing.Point(3, 204);
			this.mFormattingLabel.Name = "mFormattingLabel";
			this.mFormattingLabel.Size = new System.Drawing.Size(184, 13);
			this.mFormattingLabel.TabIndex = 20;
			this.mFormattingLabel.Text = "Apply the following formatting options:";
			// 
			// mIncludeLabel
			// 
			this.mIncludeLabel.AutoSize = true;
			this.mIncludeLabel.Location = new System.Drawing.Point(5, 9);
			this.mIncludeLabel.Name = "mIncludeLabel";
			this.mIncludeLabel.Size = new System.Drawing.Size(227, 13);
			this.mIncludeLabel.TabIndex = 19;
			this.mIncludeLabel.Text = "Include the following on all Simple Type topics:";
			// 
			// TypeOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mComplexIncludeLabel);
			this.Controls.Add(this.mFormattingLabel);
			this.Controls.Add(this.mIncludeLabel);
			this.Controls.Add(this.mMergeSimpleTypeTopics);
			this.Controls.Add(this.mMergeComplexTypeTopics);
			this.Controls.Add(this.mIncludeSimpleTypeRemarks);
			this.Controls.Add(this.mSelectAllButton);
			this.Controls.Add(this.mIncludeSimpleTypeReferences);
			this.Controls.Add(this.mIncludeComplexTypeRemarks);
			this.Controls.Add(this.mIncludeSimpleTypeRestrictions);
			this.Controls.Add(this.mClearAllButton);
			this.Controls.Add(this.mIncludeSimpleTypeEnumerations);
			this.Controls.Add(this.mIncludeComplexTypeReferences);
			this.Controls.Add(this.mIncludeSimpleTypeBaseType);
			this.Controls.Add(this.mIncludeSimpleTypeComments);
			this.Controls.Add(this.mIncludeComplexTypeBaseType);
			this.Controls.Add(this.mIncludeComplexTypeComments);
			this.Name = "TypeOptionsControl";
			this.Size = new System.Drawing.Size(630, 476);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
			this.Resize += new System.EventHandler(this.OptionsTab_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox mIncludeSimpleTypeComments;
		private System.Windows.Forms.CheckBox mIncludeComplexTypeComments;
		private System.Windows.Forms.CheckBox mIncludeSimpleTypeBaseType;
		private System.Windows.Forms.CheckBox mIncludeComplexTypeBaseType;
		private System.Windows.Forms.CheckBox mIncludeSimpleTypeRestrictions;
		private System.Windows.Forms.CheckBox mIncludeSimpleTypeEnumerations;
		private System.Windows.Forms.CheckBox mIncludeSimpleTypeReferences;
		private System.Windows.Forms.CheckBox mIncludeComplexTypeReferences;
		private System.Windows.Forms.CheckBox mIncludeSimpleTypeRemarks;
		private System.Windows.Forms.CheckBox mIncludeComplexTypeRemarks;
		private System.Windows.Forms.CheckBox mMergeSimpleTypeTopics;
		private System.Windows.Forms.CheckBox mMergeComplexTypeTopics;
		private System.Windows.Forms.Button mClearAllButton;
		private System.Windows.Forms.Button mSelectAllButton;
		private System.Windows.Forms.Label mComplexIncludeLabel;
		private System.Windows.Forms.Label mFormattingLabel;
		private System.Windows.Forms.Label mIncludeLabel;
	}
}
