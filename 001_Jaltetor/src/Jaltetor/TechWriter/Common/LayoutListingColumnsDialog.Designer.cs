namespace Jaltetor.TechWriter.Common
{
    partial class LayoutListingColumnsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.mColumnWidths = new System.Windows.Forms.DataGridView();
            this.mHeadingPanel = new System.Windows.Forms.Panel();
            this.mSeparator2 = new System.Windows.Forms.GroupBox();
            this.mSummary = new System.Windows.Forms.Label();
            this.mHeading = new System.Windows.Forms.Label();
            this.mOkayButton = new System.Windows.Forms.Button();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mColumnWidthsLabel = new System.Windows.Forms.Label();
            this.Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mColumnWidths)).BeginInit();
            this.mHeadingPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // mColumnWidths
            //
            this.mColumnWidths.AllowUserToAddRows = false;
            this.mColumnWidths.AllowUserToDeleteRows = false;
            this.mColumnWidths.AllowUserToResizeColumns = false;
            this.mColumnWidths.AllowUserToResizeRows = false;
            this.mColumnWidths.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mColumnWidths.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column,
            this.ColumnWidth});
            this.mColumnWidths.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mColumnWidths.Location = new System.Drawing.Point(12, 91);
            this.mColumnWidths.MultiSelect = false;
            this.mColumnWidths.Name = "mColumnWidths";
            this.mColumnWidths.RowHeadersVisible = false;
            this.mColumnWidths.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.mColumnWidths.Size = new System.Drawing.Size(326, 166);
            this.mColumnWidths.TabIndex = 0;
            //
            // mHeadingPanel
            //
            this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mHeadingPanel.Controls.Add(this.mSeparator2);
            this.mHeadingPanel.Controls.Add(this.mSummary);
            this.mHeadingPanel.Controls.Add(this.mHeading);
            this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
            this.mHeadingPanel.Name = "mHeadingPanel";
            this.mHeadingPanel.Size = new System.Drawing.Size(350, 58);
            this.mHeadingPanel.TabIndex = 105;
            //
            // mSeparator2
            //
            this.mSeparator2.Location = new System.Drawing.Point(0, 56);
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(434, 2);
            this.mSeparator2.TabIndex = 9;
            this.mSeparator2.TabStop = false;
            //
            // mSummary
            //
            this.mSummary.Location = new System.Drawing.Point(29, 26);
            this.mSummary.Name = "mSummary";
            this.mSummary.Size = new System.Drawing.Size(310, 27);
            this.mSummary.TabIndex = 1;
            this.mSummary.Text = "Adjust columns widths as a percentage of the width of the listing table.";
            //
            // mHeading
            //
            this.mHeading.AutoSize = true;
            this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mHeading.Location = new System.Drawing.Point(14, 9);
            this.mHeading.Name = "mHeading";
            this.mHeading.Size = new System.Drawing.Size(134, 13);
            this.mHeading.TabIndex = 0;
            this.mHeading.Text = "Adjust Listing Columns";
            //
            // mOkayButton
            //
            this.mOkayButton.Location = new System.Drawing.Point(179, 265);
            this.mOkayButton.Name = "mOkayButton";
            this.mOkayButton.Size = new System.Drawing.Size(77, 23);
            this.mOkayButton.TabIndex = 106;
            this.mOkayButton.Text = "OK";
            this.mOkayButton.UseVisualStyleBackColor = true;
            this.mOkayButton.Click += new System.EventHandler(this.mOkayButton_Click);
            //
            // mCancelButton
            //
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(262, 265);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(77, 23);
            this.mCancelButton.TabIndex = 107;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            //
            // mColumnWidthsLabel
            //
            this.mColumnWidthsLabel.AutoSize = true;
            this.mColumnWidthsLabel.Location = new System.Drawing.Point(9, 72);
            this.mColumnWidthsLabel.Name = "mColumnWidthsLabel";
            this.mColumnWidthsLabel.Size = new System.Drawing.Size(78, 13);
            this.mColumnWidthsLabel.TabIndex = 115;
            this.mColumnWidthsLabel.Text = "Column Widths";
            //
            // Column
            //
            this.Column.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column.FillWeight = 200F;
            this.Column.HeaderText = "Column";
            this.Column.Name = "Column";
            this.Column.ReadOnly = true;
            //
            // ColumnWidth
            //
            this.ColumnWidth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnWidth.HeaderText = "Width";
            this.ColumnWidth.Name = "Width";
            this.ColumnWidth.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            //
            // LayoutListingColumnsDialog
            //
            this.AcceptButton = this.mOkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new System.Drawing.Size(350, 300);
            this.Controls.Add(this.mColumnWidthsLabel);
            this.Controls.Add(this.mOkayButton);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mHeadingPanel);
            this.Controls.Add(this.mColumnWidths);
            this.Name = "LayoutListingColumnsDialog";
            this.ShowIcon = false;
            this.Text = "Topic Layout";
            ((System.ComponentModel.ISupportInitialize)(this.mColumnWidths)).EndInit();
            this.mHeadingPanel.ResumeLayout(false);
            this.mHeadingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView mColumnWidths;
        private System.Windows.Forms.Panel mHeadingPanel;
        private System.Windows.Forms.GroupBox mSeparator2;
        private System.Windows.Forms.Label mSummary;
        private System.Windows.Forms.Label mHeading;
        private System.Windows.Forms.Button mOkayButton;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.Label mColumnWidthsLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnWidth;
    }
}
