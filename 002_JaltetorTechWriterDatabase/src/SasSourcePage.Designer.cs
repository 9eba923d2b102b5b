namespace Jaltetor.TechWriter.Database
{
    partial class SasSourcePage
    {
        private System.ComponentModel.IContainer components = null;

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
            this.mDataSourceLabel = new System.Windows.Forms.Label();
            this.mDataSource = new System.Windows.Forms.TextBox();
            this.mFolderBrowseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mDataSourceLabel
            // 
            this.mDataSourceLabel.AutoSize = true;
            this.mDataSourceLabel.Location = new System.Drawing.Point(12, 13);
            this.mDataSourceLabel.Name = "mDataSourceLabel";
            this.mDataSourceLabel.Size = new System.Drawing.Size(84, 13);
            this.mDataSourceLabel.TabIndex = 1;
            this.mDataSourceLabel.Text = "Data Set Folder:";
            // 
            // mDataSource
            // 
            this.mDataSource.Location = new System.Drawing.Point(15, 30);
            this.mDataSource.Name = "mDataSource";
            this.mDataSource.Size = new System.Drawing.Size(292, 20);
            this.mDataSource.TabIndex = 0;
            this.mDataSource.TextChanged += new System.EventHandler(this.mServerName_TextChanged);
            this.mDataSource.Leave += new System.EventHandler(this.mDataSource_Leave);
            // 
            // mFolderBrowseButton
            // 
            this.mFolderBrowseButton.Location = new System.Drawing.Point(313, 27);
            this.mFolderBrowseButton.Name = "mFolderBrowseButton";
            this.mFolderBrowseButton.Size = new System.Drawing.Size(76, 24);
            this.mFolderBrowseButton.TabIndex = 2;
            this.mFolderBrowseButton.Text = "Select...";
            this.mFolderBrowseButton.UseVisualStyleBackColor = true;
            this.mFolderBrowseButton.Click += new System.EventHandler(this.mFolderBrowseButton_Click);
            // 
            // SasSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mFolderBrowseButton);
            this.Controls.Add(this.mDataSource);
            this.Controls.Add(this.mDataSourceLabel);
            this.Name = "SasSourcePage";
            this.Size = new System.Drawing.Size(400, 314);
            this.Load += new System.EventHandler(this.SasSourcePage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SasSourcePage_Layout);
            this.Resize += new System.EventHandler(this.SasSourcePage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label mDataSourceLabel;
        private System.Windows.Forms.TextBox mDataSource;
        private System.Windows.Forms.Button mFolderBrowseButton;
    }
}
