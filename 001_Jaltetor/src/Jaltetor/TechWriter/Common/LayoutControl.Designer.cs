namespace Jaltetor.TechWriter.Common
{
	partial class LayoutControl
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
			components = new System.ComponentModel.Container();
			mPropertyList = new System.Windows.Forms.FlowLayoutPanel();
			mAdvancedButton = new System.Windows.Forms.Button();
			mIncludeLabel = new System.Windows.Forms.Label();
			mAdvancedPanel = new System.Windows.Forms.FlowLayoutPanel();
			mClearAllButton = new System.Windows.Forms.Button();
			mSelectAllButton = new System.Windows.Forms.Button();
			mToolTip = new System.Windows.Forms.ToolTip(components);
			mAdvancedPanel.SuspendLayout();
			SuspendLayout();
			// 
			// mPropertyList
			// 
			mPropertyList.Dock = System.Windows.Forms.DockStyle.Fill;
			mPropertyList.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			mPropertyList.Location = new System.Drawing.Point(0, 18);
			mPropertyList.Margin = new System.Windows.Forms.Padding(0);
			mPropertyList.Name = "mPropertyList";
			mPropertyList.Size = new System.Drawing.Size(500, 144);
			mPropertyList.TabIndex = 0;
			// 
			// mAdvancedButton
			// 
			mAdvancedButton.Location = new System.Drawing.Point(168, 6);
			mAdvancedButton.Name = "mAdvancedButton";
			mAdvancedButton.Size = new System.Drawing.Size(113, 23);
			mAdvancedButton.TabIndex = 2;
			mAdvancedButton.Text = "Advanced Options...";
			mAdvancedButton.UseVisualStyleBackColor = true;
			mAdvancedButton.Click += new System.EventHandler(mAdvancedButton_Click);
			// 
			// mIncludeLabel
			// 
			mIncludeLabel.AutoSize = true;
			mIncludeLabel.Location = new System.Drawing.Point(4, 5);
			mIncludeLabel.Margin = new System.Windows.Forms.Padding(0);
			mIncludeLabel.Name = "mIncludeLabel";
			mIncludeLabel.Size = new System.Drawing.Size(107, 13);
			mIncludeLabel.TabIndex = 3;
			mIncludeLabel.Text = "Include the following:";
			// 
			// mAdvancedPanel
			// 
			mAdvancedPanel.Controls.Add(mClearAllButton);
			mAdvancedPanel.Controls.Add(mSelectAllButton);
			mAdvancedPanel.Controls.Add(mAdvancedButton);
			mAdvancedPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			mAdvancedPanel.Location = new System.Drawing.Point(0, 162);
			mAdvancedPanel.Name = "mAdvancedPanel";
			mAdvancedPanel.Padding = new System.Windows.Forms.Padding(3);
			mAdvancedPanel.Size = new System.Drawing.Size(500, 38);
			mAdvancedPanel.TabIndex = 4;
			// 
			// mClearAllButton
			// 
			mClearAllButton.Location = new System.Drawing.Point(6, 6);
			mClearAllButton.Name = "mClearAllButton";
			mClearAllButton.Size = new System.Drawing.Size(75, 23);
			mClearAllButton.TabIndex = 19;
			mClearAllButton.Text = "Clear All";
			mClearAllButton.UseVisualStyleBackColor = true;
			mClearAllButton.Click += new System.EventHandler(mClearAllButton_Click);
			// 
			// mSelectAllButton
			// 
			mSelectAllButton.Location = new System.Drawing.Point(87, 6);
			mSelectAllButton.Name = "mSelectAllButton";
			mSelectAllButton.Size = new System.Drawing.Size(75, 23);
			mSelectAllButton.TabIndex = 20;
			mSelectAllButton.Text = "Select All";
			mSelectAllButton.UseVisualStyleBackColor = true;
			mSelectAllButton.Click += new System.EventHandler(mSelectAllButton_Click);
			// 
			// LayoutControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.Transparent;
			Controls.Add(mPropertyList);
			Controls.Add(mAdvancedPanel);
			Controls.Add(mIncludeLabel);
			Margin = new System.Windows.Forms.Padding(0);
			MaximumSize = new System.Drawing.Size(500, 200);
			Name = "LayoutControl";
			Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
			Size = new System.Drawing.Size(500, 200);
			mAdvancedPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion

		private System.Windows.Forms.FlowLayoutPanel mPropertyList;
		private System.Windows.Forms.Button mAdvancedButton;
		private System.Windows.Forms.Label mIncludeLabel;
		private System.Windows.Forms.FlowLayoutPanel mAdvancedPanel;
		private System.Windows.Forms.ToolTip mToolTip;
		private System.Windows.Forms.Button mClearAllButton;
		private System.Windows.Forms.Button mSelectAllButton;
	}
}
