namespace Jaltetor.TechWriter {
    partial class ImportMappingPage {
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
            if (disposing && (components != null)) {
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mMappingGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.mImportSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mProjectSource = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mSourcesLabel = new System.Windows.Forms.Label();
            this.mImportHeaderFooter = new System.Windows.Forms.CheckBox();
            this.mImportDocumentOverview = new System.Windows.Forms.CheckBox();
            this.mImportCoverPage = new System.Windows.Forms.CheckBox();
            this.mOtherLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mMappingGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mMappingGrid
            // 
            this.mMappingGrid.AllowUserToAddRows = false;
            this.mMappingGrid.AllowUserToDeleteRows = false;
            this.mMappingGrid.AllowUserToOrderColumns = true;
            this.mMappingGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mMappingGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.mMappingGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mMappingGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mImportSource,
            this.mProjectSource});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mMappingGrid.DefaultCellStyle = dataGridViewCellStyle6;
            this.mMappingGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mMappingGrid.EnableHeadersVisualStyles = false;
            this.mMappingGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.mMappingGrid.Location = new System.Drawing.Point(6, 28);
            this.mMappingGrid.Name = "mMappingGrid";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mMappingGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.mMappingGrid.RowHeadersVisible = false;
            this.mMappingGrid.Size = new System.Drawing.Size(341, 189);
            this.mMappingGrid.TabIndex = 1;
            // 
            // mImportSource
            // 
            this.mImportSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mImportSource.DataPropertyName = "ImportSource";
            this.mImportSource.HeaderText = "Import Source";
            this.mImportSource.Name = "mImportSource";
            // 
            // mProjectSource
            // 
            this.mProjectSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mProjectSource.DataPropertyName = "ProjectSource";
            this.mProjectSource.HeaderText = "Mapped to Project Source";
            this.mProjectSource.Items.AddRange(new object[] {
            "One",
            "Two",
            "Three"});
            this.mProjectSource.Name = "mProjectSource";
            // 
            // mSourcesLabel
            // 
            this.mSourcesLabel.AutoSize = true;
            this.mSourcesLabel.Location = new System.Drawing.Point(3, 11);
            this.mSourcesLabel.Name = "mSourcesLabel";
            this.mSourcesLabel.Size = new System.Drawing.Size(193, 13);
            this.mSourcesLabel.TabIndex = 0;
            this.mSourcesLabel.Text = "Source annotations available for import:";
            // 
            // mImportHeaderFooter
            // 
            this.mImportHeaderFooter.AutoSize = true;
            this.mImportHeaderFooter.Location = new System.Drawing.Point(6, 292);
            this.mImportHeaderFooter.Name = "mExportHeaderFooter";
            this.mImportHeaderFooter.Size = new System.Drawing.Size(115, 17);
            this.mImportHeaderFooter.TabIndex = 11;
            this.mImportHeaderFooter.Text = "Header and Footer";
            this.mImportHeaderFooter.UseVisualStyleBackColor = true;
            // 
            // mImportDocumentOverview
            // 
            this.mImportDocumentOverview.AutoSize = true;
            this.mImportDocumentOverview.Location = new System.Drawing.Point(6, 269);
            this.mImportDocumentOverview.Name = "mExportDocumentOverview";
            this.mImportDocumentOverview.Size = new System.Drawing.Size(123, 17);
            this.mImportDocumentOverview.TabIndex = 10;
            this.mImportDocumentOverview.Text = "Document Overview";
            this.mImportDocumentOverview.UseVisualStyleBackColor = true;
            // 
            // mImportCoverPage
            // 
            this.mImportCoverPage.AutoSize = true;
            this.mImportCoverPage.Location = new System.Drawing.Point(6, 246);
            this.mImportCoverPage.Name = "mExportCoverPage";
            this.mImportCoverPage.Size = new System.Drawing.Size(82, 17);
            this.mImportCoverPage.TabIndex = 9;
            this.mImportCoverPage.Text = "Cover Page";
            this.mImportCoverPage.UseVisualStyleBackColor = true;
            // 
            // mOtherLabel
            // 
            this.mOtherLabel.AutoSize = true;
            this.mOtherLabel.Location = new System.Drawing.Point(3, 230);
            this.mOtherLabel.Name = "mOtherLabel";
            this.mOtherLabel.Size = new System.Drawing.Size(192, 13);
            this.mOtherLabel.TabIndex = 8;
            this.mOtherLabel.Text = "Project annotations available for import:";
            // 
            // ImportMappingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mImportHeaderFooter);
            this.Controls.Add(this.mImportDocumentOverview);
            this.Controls.Add(this.mImportCoverPage);
            this.Controls.Add(this.mOtherLabel);
            this.Controls.Add(this.mMappingGrid);
            this.Controls.Add(this.mSourcesLabel);
            this.Heading = "Import Mapping";
            this.Name = "ImportMappingPage";
            this.Size = new System.Drawing.Size(355, 325);
            this.Summary = "Map the annotations below that you would like to import to your project.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ImportMappingPage_Layout);
            this.Resize += new System.EventHandler(this.ImportMappingPage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mMappingGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mSourcesLabel;
        private System.Windows.Forms.CheckBox mImportHeaderFooter;
        private System.Windows.Forms.CheckBox mImportDocumentOverview;
        private System.Windows.Forms.CheckBox mImportCoverPage;
        private System.Windows.Forms.Label mOtherLabel;
        private DevComponents.DotNetBar.Controls.DataGridViewX mMappingGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn mImportSource;
        private System.Windows.Forms.DataGridViewComboBoxColumn mProjectSource;



    }
}
