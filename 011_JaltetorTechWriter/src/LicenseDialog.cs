/*
 * Modal dialog that collects a name and a serial number without validating them. Its buttons set
 * DialogResult and close the form, and the caller then reads UserName and LicenseKey from the text
 * boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	public class LicenseDialog : Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label mNameLabel;
		private System.Windows.Forms.TextBox mName;
		private System.Windows.Forms.TextBox mSerial;
		private System.Windows.Forms.Label mSerialLabel;
		private System.Windows.Forms.Button mOkayButton;
		private System.Windows.Forms.Button mCancelButton;
		private System.Windows.Forms.Panel mTopPanel;
		private System.Windows.Forms.Label mIntroLabel;

		public LicenseDialog()
		{
			InitializeComponent();
		}

		public string UserName
		{
			get {return mName.Text;}
		}

		public string LicenseKey
		{
			get {return mSerial.Text;}
		}

		private void mOkayButton_Click(object sender, System.EventArgs e)
		{
			// AcceptButton points at this button, so pressing Enter also ends up here.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void mCancelButton_Click(object sender, System.EventArgs e)
		{
			// CancelButton points at this button, so Escape also closes the dialog with Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.mNameLabel = new System.Windows.Forms.Label();
			this.mName = new System.Windows.Forms.TextBox();
			this.mSerial = new System.Windows.Forms.TextBox();
			this.mSerialLabel = new System.Windows.Forms.Label();
			this.mOkayButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mTopPanel = new System.Windows.Forms.Panel();
			this.mIntroLabel = new System.Windows.Forms.Label();
			this.mTopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mNameLabel
			// 
			this.mNameLabel.AutoSize = true;
			this.mNameLabel.Location = new System.Drawing.Point(12, 63);
			this.mNameLabel.Name = "mNameLabel";
			this.mNameLabel.Size = new System.Drawing.Size(38, 13);
			this.mNameLabel.TabIndex = 0;
			this.mNameLabel.Text = "Name:";
			// 
			// mName
			// 
			this.mName.Location = new System.Drawing.Point(94, 60);
			this.mName.Name = "mName";
			this.mName.Size = new System.Drawing.Size(222, 20);
			this.mName.TabIndex = 1;
			// 
			// mSerial
			// 
			this.mSerial.Location = new System.Drawing.Point(94, 86);
			this.mSerial.Name = "mSerial";
			this.mSerial.Size = new System.Drawing.Size(222, 20);
			this.mSerial.TabIndex = 3;
			// 
			// mSerialLabel
			// 
			this.mSerialLabel.AutoSize = true;
			this.mSerialLabel.Location = new System.Drawing.Point(12, 89);
			this.mSerialLabel.Name = "mSerialLabel";
			this.mSerialLabel.Size = new System.Drawing.Size(76, 13);
			this.mSerialLabel.TabIndex = 2;
			this.mSerialLabel.Text = "Serial Number:";
			// 
			// mOkayButton
			// 
			this.mOkayButton.Location = new System.Drawing.Point(241, 121);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new System.Drawing.Size(75, 23);
			this.mOkayButton.TabIndex = 4;
			this.mOkayButton.Text = "OK";
			this.mOkayButton.UseVisualStyleBackColor = true;
			this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
			// 
			// mCancelButton
			// 
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Location = new System.Drawing.Point(160, 121);
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Size = new System.Drawing.Size(75, 23);
			this.mCancelButton.TabIndex = 5;
			this.mCancelButton.Text = "Cancel";
			this.mCancelButton.UseVisualStyleBackColor = true;
			this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
			// 
			// mTopPanel
			// 
			this.mTopPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.mTopPanel.Controls.Add(this.mIntroLabel);
			this.mTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTopPanel.Location = new System.Drawing.Point(0, 0);
			this.mTopPanel.Name = "mTopPanel";
			this.mTopPanel.Size = new System.Drawing.Size(328, 50);
			this.mTopPanel.TabIndex = 6;
			// 
			// mIntroLabel
			// 
			this.mIntroLabel.Location = new System.Drawing.Point(6, 7);
			this.mIntroLabel.Name = "mIntroLabel";
			this.mIntroLabel.Size = new System.Drawing.Size(309, 36);
			this.mIntroLabel.TabIndex = 0;
			this.mIntroLabel.Text = "Enter your registration information below and press \'OK\' to validate the license" +
				".";
			// 
			// LicenseDialog
			// 
			this.AcceptButton = this.mOkayButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mCancelButton;
			this.ClientSize = new System.Drawing.Size(328, 158);
			this.Controls.Add(this.mTopPanel);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mSerial);
			this.Controls.Add(this.mSerialLabel);
			this.Controls.Add(this.mName);
			this.Controls.Add(this.mNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter license registration";
			this.mTopPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
