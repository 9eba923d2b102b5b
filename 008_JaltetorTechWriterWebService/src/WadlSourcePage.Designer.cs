namespace Jaltetor.TechWriter.WebService
{
  partial class WadlSourcePage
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
      this.mWadlFile = new System.Windows.Forms.TextBox();
      this.mXsdSelectButton = new System.Windows.Forms.Button();
      this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.SuspendLayout();
      // 
      // mWsdlFileLabel
      // 
      this.mWsdlFileLabel.AutoSize = true;
      this.mWsdlFileLabel.Location = new System.Drawing.Point(12, 13);
      this.mWsdlFileLabel.Name = "mWsdlFileLabel";
      this.mWsdlFileLabel.Size = new System.Drawing.Size(123, 13);
      this.mWsdlFileLabel.TabIndex = 0;
      this.mWsdlFileLabel.Text = "WADL File Path or URL:";
      // 
      // mWadlFile
      // 
      this.mWadlFile.Location = new System.Drawing.Point(15, 29);
      this.mWadlFile.Name = "mWadlFile";
      this.mWadlFile.Size = new System.Drawing.Size(334, 20);
      this.mWadlFile.TabIndex = 1;
      this.mWadlFile.TextChanged += new System.EventHandler(this.mXsdFile_TextChanged);
      this.mWadlFile.Leave += new System.EventHandler(this.mWsdlFile_Leave);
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
      this.mOpenFileDialog.Filter = "WADL files (*.wadl)|*.wadl|All files (*.*)|*.*";
      // 
      // WadlSourcePage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mWsdlFileLabel);
      this.Controls.Add(this.mWadlFile);
      this.Controls.Add(this.mXsdSelectButton);
      this.Name = "WadlSourcePage";
      this.Size = new System.Drawing.Size(424, 246);
      this.Load += new System.EventHandler(this.WadlSourcePage_Load);
      this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WadlSourcePage_Layout);
      this.Resize += new System.EventHandler(this.WadlSourcePage_Resize);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label mWsdlFileLabel;
    private System.Windows.Forms.TextBox mWadlFile;
    private System.Windows.Forms.Button mXsdSelectButton;
    private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
  }
}
