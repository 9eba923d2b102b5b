namespace Jaltetor.TechWriter.Schema
{
    partial class XsdSourcePage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mSchemaFileLabel = new System.Windows.Forms.Label();
            this.mSchemaFile = new System.Windows.Forms.TextBox();
            this.mSelectButton = new System.Windows.Forms.Button();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // mSchemaFileLabel
            // 
            this.mSchemaFileLabel.AutoSize = true;
            this.mSchemaFileLabel.Location = new System.Drawing.Point(12, 13);
            this.mSchemaFileLabel.Name = "mSchemaFileLabel";
            this.mSchemaFileLabel.TabIndex = 0;
            // 
            // mSchemaFile
            // 
            this.mSchemaFile.Location = new System.Drawing.Point(15, 29);
            this.mSchemaFile.Name = "mSchemaFile";
            this.mSchemaFile.Size = new System.Drawing.Size(334, 20);
            this.mSchemaFile.TabIndex = 1;
            this.mSchemaFile.TextChanged += new System.EventHandler(this.mSchemaFile_TextChanged);
            this.mSchemaFile.Leave += new System.EventHandler(this.mSchemaFile_Leave);
            // 
            // mSelectButton
            // 
            this.mSelectButton.Location = new System.Drawing.Point(354, 26);
            this.mSelectButton.Name = "mSelectButton";
            this.mSelectButton.Size = new System.Drawing.Size(61, 24);
            this.mSelectButton.TabIndex = 2;
            this.mSelectButton.Text = "Select...";
            this.mSelectButton.UseVisualStyleBackColor = true;
            this.mSelectButton.Click += new System.EventHandler(this.mSelectButton_Click);
            // 
            // XsdSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSchemaFileLabel);
            this.Controls.Add(this.mSchemaFile);
            this.Controls.Add(this.mSelectButton);
            this.Name = "XsdSourcePage";
            this.Size = new System.Drawing.Size(424, 246);
            this.Load += new System.EventHandler(this.XsdSourcePage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.XsdSourcePage_Layout);
            this.Resize += new System.EventHandler(this.XsdSourcePage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label mSchemaFileLabel;
        private System.Windows.Forms.TextBox mSchemaFile;
        private System.Windows.Forms.Button mSelectButton;
        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
    }
}
