namespace Jaltetor.TechWriter
{
    partial class ImportLocationPage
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
            this.mLocationBox = new System.Windows.Forms.TextBox();
            this.mSelectButton = new System.Windows.Forms.Button();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // mLocationLabel
            // 
            this.mLocationLabel.AutoSize = true;
            this.mLocationLabel.Location = new System.Drawing.Point(3, 11);
            this.mLocationLabel.Name = "mLocationLabel";
            this.mLocationLabel.Size = new System.Drawing.Size(120, 13);
            this.mLocationLabel.TabIndex = 0;
            this.mLocationLabel.Text = "Import annotations from:";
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
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "CSV (Comma delimited) (*.csv)|*.csv|XML file (*.xml)|*.xml";
            this.mOpenFileDialog.FilterIndex = 2;
            this.mOpenFileDialog.SupportMultiDottedExtensions = true;
            this.mOpenFileDialog.Title = "Import Annotations";
            // 
            // ImportLocationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSelectButton);
            this.Controls.Add(this.mLocationBox);
            this.Controls.Add(this.mLocationLabel);
            this.Heading = "Import File";
            this.Name = "ImportLocationPage";
            this.Size = new System.Drawing.Size(350, 220);
            this.Summary = "Select the location where the annotations should be imported.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ImportLocationPage_Layout);
            this.Resize += new System.EventHandler(this.ImportLocationPage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        private System.Windows.Forms.Label mLocationLabel;
        private System.Windows.Forms.TextBox mLocationBox;
        private System.Windows.Forms.Button mSelectButton;
        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;

	}
}
