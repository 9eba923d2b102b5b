namespace Jaltetor.TechWriter.Common
{
	partial class LayoutSectionControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox mHeaderBox;
		private System.Windows.Forms.CheckBox mOverrideHeader;
		private System.Windows.Forms.CheckBox mOmitIfEmpty;
		private System.Windows.Forms.Panel mOtherOptions;
		private OptionGroupControl mSectionHeading;

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mHeaderBox = new System.Windows.Forms.TextBox();
			this.mOverrideHeader = new System.Windows.Forms.CheckBox();
			this.mOmitIfEmpty = new System.Windows.Forms.CheckBox();
			this.mOtherOptions = new System.Windows.Forms.Panel();
			this.mSectionHeading = new OptionGroupControl();
			this.mOtherOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHeaderBox
			// 
			this.mHeaderBox.Location = new System.Drawing.Point(168, 4);
			this.mHeaderBox.Name = "mHeaderBox";
			this.mHeaderBox.Size = new System.Drawing.Size(172, 20);
			this.mHeaderBox.TabIndex = 1;
			// 
			// mOverrideHeader
			// 
			this.mOverrideHeader.AutoSize = true;
			this.mOverrideHeader.Location = new System.Drawing.Point(3, 6);
			this.mOverrideHeader.Name = "mOverrideHeader";
			this.mOverrideHeader.Size = new System.Drawing.Size(164, 17);
			this.mOverrideHeader.TabIndex = 4;
			this.mOverrideHeader.Text = "Override default heading with";
			this.mOverrideHeader.UseVisualStyleBackColor = true;
			this.mOverrideHeader.CheckedChanged += new System.EventHandler(this.mOverrideHeader_CheckedChanged);
			// 
			// mOmitIfEmpty
			// 
			this.mOmitIfEmpty.AutoSize = true;
			this.mOmitIfEmpty.Location = new System.Drawing.Point(3, 29);
			this.mOmitIfEmpty.Name = "mOmitIfEmpty";
			this.mOmitIfEmpty.Size = new System.Drawing.Size(160, 17);
			this.mOmitIfEmpty.TabIndex = 5;
			this.mOmitIfEmpty.Text = "Omit this section if it is empty";
			this.mOmitIfEmpty.UseVisualStyleBackColor = true;
			// 
			// mOtherOptions
			// 
			this.mOtherOptions.Controls.Add(this.mOmitIfEmpty);
			this.mOtherOptions.Controls.Add(this.mOverrideHeader);
			this.mOtherOptions.Controls.Add(this.mHeaderBox);
			this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.mOtherOptions.Location = new System.Drawing.Point(0, 24);
			this.mOtherOptions.Name = "mOtherOptions";
			this.mOtherOptions.Size = new System.Drawing.Size(353, 57);
			this.mOtherOptions.TabIndex = 6;
			this.mOtherOptions.Text = "Section Options";
			// 
			// mSectionHeading
			// 
			this.mSectionHeading.Dock = System.Windows.Forms.DockStyle.Top;
			this.mSectionHeading.Heading = "Section Options";
			this.mSectionHeading.Location = new System.Drawing.Point(0, 0);
			this.mSectionHeading.Name = "mSectionHeading";
			this.mSectionHeading.Size = new System.Drawing.Size(353, 24);
			this.mSectionHeading.TabIndex = 11;
			// 
			// LayoutSectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mOtherOptions);
			this.Controls.Add(this.mSectionHeading);
			this.Name = "LayoutSectionControl";
			this.Size = new System.Drawing.Size(353, 82);
			this.mOtherOptions.ResumeLayout(false);
			this.mOtherOptions.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
