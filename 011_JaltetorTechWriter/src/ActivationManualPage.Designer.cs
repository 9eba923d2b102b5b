namespace Jaltetor.TechWriter
{
	partial class ActivationManualPage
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
			this.mMachineIdLabel = new System.Windows.Forms.Label();
			this.mInstructions1 = new System.Windows.Forms.Label();
			this.mInstructions2 = new System.Windows.Forms.Label();
			this.mUrlLabel = new System.Windows.Forms.Label();
			this.mMachineIdBox = new System.Windows.Forms.TextBox();
			this.mUrlBox = new System.Windows.Forms.TextBox();
			this.mInstructions3 = new System.Windows.Forms.Label();
			this.mEmailBox = new System.Windows.Forms.TextBox();
			this.mEmailLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mMachineIdLabel
			// 
			this.mMachineIdLabel.AutoSize = true;
			this.mMachineIdLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mMachineIdLabel.Location = new System.Drawing.Point(17, 131);
			this.mMachineIdLabel.Name = "mMachineIdLabel";
			this.mMachineIdLabel.Size = new System.Drawing.Size(90, 13);
			this.mMachineIdLabel.TabIndex = 12;
			this.mMachineIdLabel.Text = "Installation ID:";
			// 
			// mInstructions1
			// 
			this.mInstructions1.Location = new System.Drawing.Point(17, 15);
			this.mInstructions1.Name = "mInstructions1";
			this.mInstructions1.Size = new System.Drawing.Size(404, 48);
			this.mInstructions1.TabIndex = 13;
			this.mInstructions1.Text = "To proceed with manual activation, you will need to use the installation ID below on a computer with web access and go to the manual activation web page (http://www.vendor.example/activate.aspx).  ";
			// 
			// mInstructions2
			// 
			this.mInstructions2.Location = new System.Drawing.Point(17, 63);
			this.mInstructions2.Name = "mInstructions2";
			this.mInstructions2.Size = new System.Drawing.Size(404, 32);
			this.mInstructions2.TabIndex = 14;
			this.mInstructions2.Text = "Once you've activated your license and created a license key, return to this screen and click the Next button.";
			// 
			// mUrlLabel
			// 
			this.mUrlLabel.AutoSize = true;
			this.mUrlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mUrlLabel.Location = new System.Drawing.Point(17, 106);
			this.mUrlLabel.Name = "mUrlLabel";
			this.mUrlLabel.Size = new System.Drawing.Size(97, 13);
			this.mUrlLabel.TabIndex = 15;
			this.mUrlLabel.Text = "Activation URL:";
			// 
			// mMachineIdBox
			// 
			this.mMachineIdBox.Location = new System.Drawing.Point(120, 128);
			this.mMachineIdBox.Name = "mMachineIdBox";
			this.mMachineIdBox.ReadOnly = true;
			this.mMachineIdBox.Size = new System.Drawing.Size(301, 20);
			this.mMachineIdBox.TabIndex = 16;
			// 
			// mUrlBox
			// 
			this.mUrlBox.Location = new System.Drawing.Point(120, 103);
			this.mUrlBox.Name = "mUrlBox";
			this.mUrlBox.ReadOnly = true;
			this.mUrlBox.Size = new System.Drawing.Size(301, 20);
			this.mUrlBox.TabIndex = 17;
			this.mUrlBox.Text = "http://www.vendor.example/activate.aspx";
			// 
			// mInstructions3
			// 
			this.mInstructions3.Location = new System.Drawing.Point(17, 161);
			this.mInstructions3.Name = "mInstructions3";
			this.mInstructions3.Size = new System.Drawing.Size(404, 32);
			this.mInstructions3.TabIndex = 18;
			this.mInstructions3.Text = "In order to upgrade your current license, you must use the same e-mail address as shown below when you log on to access the manual activation page.";
			// 
			// mEmailBox
			// 
			this.mEmailBox.Location = new System.Drawing.Point(120, 196);
			this.mEmailBox.Name = "mEmailBox";
			this.mEmailBox.ReadOnly = true;
			this.mEmailBox.Size = new System.Drawing.Size(301, 20);
			this.mEmailBox.TabIndex = 20;
			// 
			// mEmailLabel
			// 
			this.mEmailLabel.AutoSize = true;
			this.mEmailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mEmailLabel.Location = new System.Drawing.Point(17, 199);
			this.mEmailLabel.Name = "mEmailLabel";
			this.mEmailLabel.Size = new System.Drawing.Size(94, 13);
			this.mEmailLabel.TabIndex = 19;
			this.mEmailLabel.Text = "E-mail Address:";
			// 
			// ActivationManualPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mEmailBox);
			this.Controls.Add(this.mEmailLabel);
			this.Controls.Add(this.mInstructions3);
			this.Controls.Add(this.mUrlBox);
			this.Controls.Add(this.mMachineIdBox);
			this.Controls.Add(this.mUrlLabel);
			this.Controls.Add(this.mInstructions2);
			this.Controls.Add(this.mInstructions1);
			this.Controls.Add(this.mMachineIdLabel);
			this.Heading = "Manual Activation Instructions";
			this.Name = "ActivationManualPage";
			this.Size = new System.Drawing.Size(439, 242);
			this.Summary = "Follow the instructions below to begin the manual activation process.";
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ActivationOnlinePage_Layout);
			this.Resize += new System.EventHandler(this.ActivationOnlinePage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label mMachineIdLabel;
		private System.Windows.Forms.Label mInstructions1;
		private System.Windows.Forms.Label mInstructions2;
		private System.Windows.Forms.Label mUrlLabel;
		private System.Windows.Forms.TextBox mMachineIdBox;
		private System.Windows.Forms.TextBox mUrlBox;
		private System.Windows.Forms.Label mInstructions3;
		private System.Windows.Forms.TextBox mEmailBox;
		private System.Windows.Forms.Label mEmailLabel;
	}
}
