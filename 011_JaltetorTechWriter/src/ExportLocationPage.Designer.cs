namespace Jaltetor.TechWriter
{
    partial class ExportLocationPage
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
            this.mLocationLabel = new System.Windows.Forms.Label();
            this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mLocationBox = new System.Windows.Forms.TextBox();
            this.mSelectButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLocationLabel
            // 
            this.mLocationLabel.AutoSize = true;
            this.mLocationLabel.Location = new System.Drawing.Point(3, 11);
            this.mLocationLabel.Name = "mLocationLabel";
            this.mLocationLabel.Size = new System.Drawing.Size(110, 13);
            this.mLocationLabel.TabIndex = 0;
            this.mLocationLabel.Text = "Export annotations to:";
            // 
            // mLocationBox
            // 
            this.mLocationBox.Location = new System.Drawing.Point(6, 28);
            this.mLocationBox.Name = "mLocationBox";
            this.mLocationBox.Size = new System.Drawing.Size(270, 20);
            this.mLocationBox.TabIndex = 1;
            // 
            // mSelectButton
            // 
            this.mSelectButton.Location = new System.Drawing.Point(282, 26);
            this.mSelectButton.Name = "mSelectButton";
            this.mSelectButton.Size = new System.Drawing.Size(64, 23);
            this.mSelectButton.TabIndex = 2;
            this.mSelectButton.Text = "Select...";
            this.mSelectButton.UseVisualStyleBackColor = true;
            this.mSelectButton.Click += new System.EventHandler(this.mSelectButton_Click);
            // 
            // ExportLocationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSelectButton);
            this.Controls.Add(this.mLocationBox);
            this.Controls.Add(this.mLocationLabel);
            this.Heading = "Export Location";
            this.Name = "ExportLocationPage";
            this.Size = new System.Drawing.Size(350, 220);
            this.Summary = "Select the location where the annotations should be exported.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ExportLocationPage_Layout);
            this.Resize += new System.EventHandler(this.ExportLocationPage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mLocationLabel;
        private System.Windows.Forms.SaveFileDialog mSaveFileDialog;
        private System.Windows.Forms.TextBox mLocationBox;
        private System.Windows.Forms.Button mSelectButton;
    }
}
