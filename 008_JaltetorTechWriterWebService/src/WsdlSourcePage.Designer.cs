namespace Jaltetor.TechWriter.WebService
{
    partial class WsdlSourcePage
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
            this.mWsdlFileLabel = new System.Windows.Forms.Label();
            this.mWsdlFile = new System.Windows.Forms.TextBox();
            this.mXsdSelectButton = new System.Windows.Forms.Button();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mCommonTypes = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mWsdlFileLabel
            // 
            this.mWsdlFileLabel.AutoSize = true;
            this.mWsdlFileLabel.Location = new System.Drawing.Point(12, 13);
            this.mWsdlFileLabel.Name = "mWsdlFileLabel";
            this.mWsdlFileLabel.Size = new System.Drawing.Size(123, 13);
            this.mWsdlFileLabel.TabIndex = 0;
            this.mWsdlFileLabel.Text = "WSDL File Path or URL:";
            // 
            // mWsdlFile
            // 
            this.mWsdlFile.Location = new System.Drawing.Point(15, 29);
            this.mWsdlFile.Name = "mWsdlFile";
            this.mWsdlFile.Size = new System.Drawing.Size(334, 20);
            this.mWsdlFile.TabIndex = 1;
            this.mWsdlFile.TextChanged += new System.EventHandler(this.mXsdFile_TextChanged);
            this.mWsdlFile.Leave += new System.EventHandler(this.mWsdlFile_Leave);
            // 
            // mXsdSelectButton
            // 
            this.mXsdSelectButton.Location = new System.Drawing.Point(354, 26);
            this.mXsdSelectButton.Name = "mXsdSelectButton";
            this.mXsdSelectButton.Size = new System.Drawing.Size(61, 24);
            this.mXsdSelectButton.TabIndex = 2;
            this.mXsdSelectButton.Text = "Select...";
            this.mXsdSelectButton.UseVisualStyleBackColor = true;
            this.mXsdSelectButton.Click += new System.EventHandler(this.mXsdSelectButton_Click);
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "Web Service Definition files (*.wsdl)|*.wsdl|All files (*.*)|*.*";
            // 
            // mCommonTypes
            // 
            this.mCommonTypes.AutoSize = true;
            this.mCommonTypes.Location = new System.Drawing.Point(15, 64);
            this.mCommonTypes.Name = "mCommonTypes";
            this.mCommonTypes.Size = new System.Drawing.Size(418, 17);
            this.mCommonTypes.TabIndex = 3;
            this.mCommonTypes.Text = "Use this WSDL as a single common source for schema types (methods are ignored)";
            this.mCommonTypes.UseVisualStyleBackColor = true;
            // 
            // WsdlSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mCommonTypes);
            this.Controls.Add(this.mWsdlFileLabel);
            this.Controls.Add(this.mWsdlFile);
            this.Controls.Add(this.mXsdSelectButton);
            this.Name = "WsdlSourcePage";
            this.Size = new System.Drawing.Size(424, 246);
            this.Load += new System.EventHandler(this.WsdlSourcePage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WsdlSourcePage_Layout);
            this.Resize += new System.EventHandler(this.WsdlSourcePage_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mWsdlFileLabel;
        private System.Windows.Forms.TextBox mWsdlFile;
        private System.Windows.Forms.Button mXsdSelectButton;
        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
        private System.Windows.Forms.CheckBox mCommonTypes;
    }
}
