using System.Windows.Forms;
namespace Jaltetor.TechWriter.Database {
    partial class DatabaseOptionsControl {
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
        private void InitializeComponent() {
			this.mApplyDefinitionStyles = new System.Windows.Forms.CheckBox();
			this.mDatabaseLayout = new Jaltetor.TechWriter.Common.LayoutControl();
			this.mOtherPanel = new System.Windows.Forms.Panel();
			this.mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
			this.mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
			this.mOtherPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mApplyDefinitionStyles
			// 
			this.mApplyDefinitionStyles.AutoSize = true;
			this.mApplyDefinitionStyles.Location = new System.Drawing.Point(7, 6);
			this.mApplyDefinitionStyles.Name = "mApplyDefinitionStyles";
			this.mApplyDefinitionStyles.Size = new System.Drawing.Size(238, 17);
			this.mApplyDefinitionStyles.TabIndex = 32;
			this.mApplyDefinitionStyles.Text = "Apply character styles to database definitions";
			this.mApplyDefinitionStyles.UseVisualStyleBackColor = true;
			this.mApplyDefinitionStyles.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mDatabaseLayout
			// 
			this.mDatabaseLayout.AdvancedDialogCaption = "Advanced Database Overview Options";
			this.mDatabaseLayout.BackColor = System.Drawing.Color.Transparent;
			this.mDatabaseLayout.Dock = System.Windows.Forms.DockStyle.Top;
			this.mDatabaseLayout.IncludeLabel = "Include the following:";
			this.mDatabaseLayout.IsGrid = false;
			this.mDatabaseLayout.Location = new System.Drawing.Point(3, 27);
			this.mDatabaseLayout.Margin = new System.Windows.Forms.Padding(0);
			this.mDatabaseLayout.MaximumSize = new System.Drawing.Size(500, 200);
			this.mDatabaseLayout.Name = "mDatabaseLayout";
			this.mDatabaseLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
			this.mDatabaseLayout.Size = new System.Drawing.Size(500, 72);
			this.mDatabaseLayout.TabIndex = 22;
			// 
			// mOtherPanel
			// 
			this.mOtherPanel.Controls.Add(this.mApplyDefinitionStyles);
			this.mOtherPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherPanel.Location = new System.Drawing.Point(3, 123);
			this.mOtherPanel.Name = "mOtherPanel";
			this.mOtherPanel.Size = new System.Drawing.Size(634, 27);
			this.mOtherPanel.TabIndex = 34;
			// 
			// mTopicHeading
			// 
			this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTopicHeading.Heading = "Database Overview Options";
			this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
			this.mTopicHeading.Name = "mTopicHeading";
			this.mTopicHeading.Size = new System.Drawing.Size(634, 24);
			this.mTopicHeading.TabIndex = 36;
			// 
			// mOtherHeading
			// 
			this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherHeading.Heading = "Other Options";
			this.mOtherHeading.Location = new System.Drawing.Point(3, 99);
			this.mOtherHeading.Name = "mOtherHeading";
			this.mOtherHeading.Size = new System.Drawing.Size(634, 24);
			this.mOtherHeading.TabIndex = 57;
			// 
			// DatabaseOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mOtherPanel);
			this.Controls.Add(this.mOtherHeading);
			this.Controls.Add(this.mDatabaseLayout);
			this.Controls.Add(this.mTopicHeading);
			this.Name = "DatabaseOptionsControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(640, 461);
			this.mOtherPanel.ResumeLayout(false);
			this.mOtherPanel.PerformLayout();
			this.ResumeLayout(false);

				}

				#endregion

		private CheckBox mApplyDefinitionStyles;
		private Common.LayoutControl mDatabaseLayout;
		private Panel mOtherPanel;
		private Common.OptionGroupControl mTopicHeading;
		private Common.OptionGroupControl mOtherHeading;
	}
}
