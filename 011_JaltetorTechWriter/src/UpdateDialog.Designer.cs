namespace Jaltetor.TechWriter
{
    partial class UpdateDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mOkayButton = new System.Windows.Forms.Button();
            this.mMessage = new System.Windows.Forms.Label();
            this.mNoButton = new System.Windows.Forms.Button();
            this.mYesButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mSeparator2 = new System.Windows.Forms.GroupBox();
            this.mHeading = new System.Windows.Forms.Label();
            this.mCheckForUpdates = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mOkayButton
            // 
            this.mOkayButton.Location = new System.Drawing.Point(263, 107);
            this.mOkayButton.Name = "mOkayButton";
            this.mOkayButton.Size = new System.Drawing.Size(75, 23);
            this.mOkayButton.TabIndex = 0;
            this.mOkayButton.Text = "OK";
            this.mOkayButton.UseVisualStyleBackColor = true;
            this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
            // 
            // mMessage
            // 
            this.mMessage.Location = new System.Drawing.Point(12, 60);
            this.mMessage.Name = "mMessage";
            this.mMessage.Size = new System.Drawing.Size(326, 39);
            this.mMessage.TabIndex = 1;
            this.mMessage.Text = "label1";
            // 
            // mNoButton
            // 
            this.mNoButton.Location = new System.Drawing.Point(172, 107);
            this.mNoButton.Name = "mNoButton";
            this.mNoButton.Size = new System.Drawing.Size(75, 23);
            this.mNoButton.TabIndex = 2;
            this.mNoButton.Text = "No";
            this.mNoButton.UseVisualStyleBackColor = true;
            this.mNoButton.Click += new System.EventHandler(this.mNoButton_Click);
            // 
            // mYesButton
            // 
            this.mYesButton.Location = new System.Drawing.Point(91, 107);
            this.mYesButton.Name = "mYesButton";
            this.mYesButton.Size = new System.Drawing.Size(75, 23);
            this.mYesButton.TabIndex = 3;
            this.mYesButton.Text = "Yes";
            this.mYesButton.UseVisualStyleBackColor = true;
            this.mYesButton.Click += new System.EventHandler(this.mYesButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(this.mSeparator2);
            this.panel1.Controls.Add(this.mHeading);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(350, 51);
            this.panel1.TabIndex = 4;
            // 
            // mSeparator2
            // 
            this.mSeparator2.Location = new System.Drawing.Point(0, 49);
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(434, 2);
            this.mSeparator2.TabIndex = 11;
            this.mSeparator2.TabStop = false;
            // 
            // mHeading
            // 
            this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mHeading.Location = new System.Drawing.Point(12, 9);
            this.mHeading.Name = "mHeading";
            this.mHeading.Size = new System.Drawing.Size(326, 37);
            this.mHeading.TabIndex = 0;
            this.mHeading.Text = "label1";
            // 
            // mCheckForUpdates
            // 
            this.mCheckForUpdates.AutoSize = true;
            this.mCheckForUpdates.Location = new System.Drawing.Point(12, 160);
            this.mCheckForUpdates.Name = "mCheckForUpdates";
            this.mCheckForUpdates.Size = new System.Drawing.Size(250, 17);
            this.mCheckForUpdates.TabIndex = 5;
            this.mCheckForUpdates.Text = "Check for updates each time I start TechWriter.";
            this.mCheckForUpdates.UseVisualStyleBackColor = true;
            // 
            // UpdateDialog
            // 
            this.AcceptButton = this.mOkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 187);
            this.Controls.Add(this.mCheckForUpdates);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.mYesButton);
            this.Controls.Add(this.mNoButton);
            this.Controls.Add(this.mMessage);
            this.Controls.Add(this.mOkayButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TechWriter";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button mOkayButton;
        private System.Windows.Forms.Label mMessage;
        private System.Windows.Forms.Button mNoButton;
        private System.Windows.Forms.Button mYesButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label mHeading;
        private System.Windows.Forms.GroupBox mSeparator2;
        private System.Windows.Forms.CheckBox mCheckForUpdates;
    }
}
