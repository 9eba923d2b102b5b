namespace Jaltetor.TechWriter.Common
{
	partial class LayoutUserDefinedDialog
	{
		private System.ComponentModel.IContainer components = null;
		private LayoutUserDefinedControl mLayoutControl;
		private System.Windows.Forms.Panel mHeadingPanel;
		private System.Windows.Forms.Label mSummary;
		private System.Windows.Forms.Label mHeading;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button mCancelButton;
		private System.Windows.Forms.Button mOkayButton;

		private void InitializeComponent()
		{
			this.mHeadingPanel = new System.Windows.Forms.Panel();
			this.mSummary = new System.Windows.Forms.Label();
			this.mHeading = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mOkayButton = new System.Windows.Forms.Button();
			this.mLayoutControl = new LayoutUserDefinedControl();
			this.mHeadingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHeadingPanel
			// 
			this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.mHeadingPanel.Controls.Add(this.mSummary);
			this.mHeadingPanel.Controls.Add(this.mHeading);
			this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
			this.mHeadingPanel.Name = "mHeadingPanel";
			this.mHeadingPanel.Size = new System.Drawing.Size(348, 58);
			this.mHeadingPanel.TabIndex = 116;
			// 
			// mSummary
			// 
			this.mSummary.Location = new System.Drawing.Point(29, 26);
			this.mSummary.Name = "mSummary";
			this.mSummary.Size = new System.Drawing.Size(307, 27);
			this.mSummary.TabIndex = 1;
			this.mSummary.Text = "Add a user-defined section for capturing custom information.";
			// 
			// mHeading
			// 
			this.mHeading.AutoSize = true;
			this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mHeading.Location = new System.Drawing.Point(14, 9);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new System.Drawing.Size(154, 13);
			this.mHeading.TabIndex = 0;
			this.mHeading.Text = "Add User-Defined Section";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(0, 237);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(589, 2);
			this.groupBox1.TabIndex = 117;
			this.groupBox1.TabStop = false;
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Location = new System.Drawing.Point(261, 251);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size(75, 23);
			this.mCancelButton.TabIndex = 118;
			this.mCancelButton.Text = "Cancel";
			this.mCancelButton.UseVisualStyleBackColor = true;
			this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
			// 
			// mOkayButton
			// 
			this.mOkayButton.Location = new System.Drawing.Point(180, 251);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new System.Drawing.Size(75, 23);
			this.mOkayButton.TabIndex = 119;
			this.mOkayButton.Text = "OK";
			this.mOkayButton.UseVisualStyleBackColor = true;
			this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
			// 
			// mLayoutControl
			// 
			this.mLayoutControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.mLayoutControl.Location = new System.Drawing.Point(0, 58);
			this.mLayoutControl.Name = "mLayoutControl";
			this.mLayoutControl.SectionHeading = "User-Defined Section Options";
			this.mLayoutControl.Size = new System.Drawing.Size(348, 181);
			this.mLayoutControl.TabIndex = 0;
			// 
			// LayoutUserDefinedDialog
			// 
			this.AcceptButton = this.mOkayButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(348, 286);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.mLayoutControl);
			this.Controls.Add(this.mHeadingPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LayoutUserDefinedDialog";
			this.ShowIcon = false;
			this.Text = "User-Defined Section";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LayoutUserDefinedDialog_FormClosing);
			this.mHeadingPanel.ResumeLayout(false);
			this.mHeadingPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
