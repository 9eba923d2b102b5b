namespace Jaltetor.TechWriter {
    partial class OutputTab {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mOptionsBox = new System.Windows.Forms.GroupBox();
            this.mOutputStylesButton = new System.Windows.Forms.Button();
            this.mOutputStylesBox = new System.Windows.Forms.TextBox();
            this.mOutputStylesLabel = new System.Windows.Forms.Label();
            this.mFolderLabel = new System.Windows.Forms.Label();
            this.mFolderTextBox = new System.Windows.Forms.TextBox();
            this.mFolderBrowseButton = new System.Windows.Forms.Button();
            this.mOutputBox = new System.Windows.Forms.GroupBox();
            this.mBuildOptionsBox = new System.Windows.Forms.GroupBox();
            this.mBuildOptionsPanel = new System.Windows.Forms.Panel();
            this.mRemoveButton = new System.Windows.Forms.Button();
            this.mAddButton = new System.Windows.Forms.Button();
            this.mOutputLabel = new System.Windows.Forms.Label();
            this.mOutputGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.mOpenOutputStylesDialog = new System.Windows.Forms.OpenFileDialog();
            this.mOptionsBox.SuspendLayout();
            this.mOutputBox.SuspendLayout();
            this.mBuildOptionsBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mOutputGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mOptionsBox
            // 
            this.mOptionsBox.Controls.Add(this.mOutputStylesButton);
            this.mOptionsBox.Controls.Add(this.mOutputStylesBox);
            this.mOptionsBox.Controls.Add(this.mOutputStylesLabel);
            this.mOptionsBox.Controls.Add(this.mFolderLabel);
            this.mOptionsBox.Controls.Add(this.mFolderTextBox);
            this.mOptionsBox.Controls.Add(this.mFolderBrowseButton);
            this.mOptionsBox.Location = new System.Drawing.Point(4, 3);
            this.mOptionsBox.Name = "mOptionsBox";
            this.mOptionsBox.Size = new System.Drawing.Size(633, 79);
            this.mOptionsBox.TabIndex = 0;
            this.mOptionsBox.TabStop = false;
            this.mOptionsBox.Text = "Output Options";
            // 
            // mOutputStylesButton
            // 
            this.mOutputStylesButton.Location = new System.Drawing.Point(551, 44);
            this.mOutputStylesButton.Name = "mOutputStylesButton";
            this.mOutputStylesButton.Size = new System.Drawing.Size(76, 23);
            this.mOutputStylesButton.TabIndex = 9;
            this.mOutputStylesButton.Text = "Select...";
            this.mOutputStylesButton.UseVisualStyleBackColor = true;
            this.mOutputStylesButton.Click += new System.EventHandler(this.mOutputStylesButton_Click);
            // 
            // mOutputStylesBox
            // 
            this.mOutputStylesBox.Location = new System.Drawing.Point(99, 46);
            this.mOutputStylesBox.Name = "mOutputStylesBox";
            this.mOutputStylesBox.Size = new System.Drawing.Size(446, 20);
            this.mOutputStylesBox.TabIndex = 8;
            // 
            // mOutputStylesLabel
            // 
            this.mOutputStylesLabel.AutoSize = true;
            this.mOutputStylesLabel.Location = new System.Drawing.Point(10, 49);
            this.mOutputStylesLabel.Name = "mOutputStylesLabel";
            this.mOutputStylesLabel.Size = new System.Drawing.Size(83, 13);
            this.mOutputStylesLabel.TabIndex = 7;
            this.mOutputStylesLabel.Text = "Style Sheet File:";
            // 
            // mFolderLabel
            // 
            this.mFolderLabel.AutoSize = true;
            this.mFolderLabel.Location = new System.Drawing.Point(10, 22);
            this.mFolderLabel.Name = "mFolderLabel";
            this.mFolderLabel.Size = new System.Drawing.Size(74, 13);
            this.mFolderLabel.TabIndex = 1;
            this.mFolderLabel.Text = "Output Folder:";
            // 
            // mFolderTextBox
            // 
            this.mFolderTextBox.Location = new System.Drawing.Point(99, 20);
            this.mFolderTextBox.Name = "mFolderTextBox";
            this.mFolderTextBox.Size = new System.Drawing.Size(446, 20);
            this.mFolderTextBox.TabIndex = 2;
            this.mFolderTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // mFolderBrowseButton
            // 
            this.mFolderBrowseButton.Location = new System.Drawing.Point(551, 18);
            this.mFolderBrowseButton.Name = "mFolderBrowseButton";
            this.mFolderBrowseButton.Size = new System.Drawing.Size(76, 24);
            this.mFolderBrowseButton.TabIndex = 3;
            this.mFolderBrowseButton.Text = "Select...";
            this.mFolderBrowseButton.UseVisualStyleBackColor = true;
            this.mFolderBrowseButton.Click += new System.EventHandler(this.mFolderBrowseButton_Click);
            // 
            // mOutputBox
            // 
            this.mOutputBox.Controls.Add(this.mBuildOptionsBox);
            this.mOutputBox.Controls.Add(this.mRemoveButton);
            this.mOutputBox.Controls.Add(this.mAddButton);
            this.mOutputBox.Controls.Add(this.mOutputLabel);
            this.mOutputBox.Controls.Add(this.mOutputGrid);
            this.mOutputBox.Location = new System.Drawing.Point(4, 88);
            this.mOutputBox.Name = "mOutputBox";
            this.mOutputBox.Size = new System.Drawing.Size(633, 352);
            this.mOutputBox.TabIndex = 1;
            this.mOutputBox.TabStop = false;
            this.mOutputBox.Text = "Output Types";
            // 
            // mBuildOptionsBox
            // 
            this.mBuildOptionsBox.Controls.Add(this.mBuildOptionsPanel);
            this.mBuildOptionsBox.Location = new System.Drawing.Point(300, 19);
            this.mBuildOptionsBox.Name = "mBuildOptionsBox";
            this.mBuildOptionsBox.Size = new System.Drawing.Size(327, 327);
            this.mBuildOptionsBox.TabIndex = 3;
            this.mBuildOptionsBox.TabStop = false;
            this.mBuildOptionsBox.Text = "Output Settings";
            // 
            // mBuildOptionsPanel
            // 
            this.mBuildOptionsPanel.AutoScroll = true;
            this.mBuildOptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mBuildOptionsPanel.Location = new System.Drawing.Point(3, 16);
            this.mBuildOptionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mBuildOptionsPanel.Name = "mBuildOptionsPanel";
            this.mBuildOptionsPanel.Size = new System.Drawing.Size(321, 308);
            this.mBuildOptionsPanel.TabIndex = 0;
            // 
            // mRemoveButton
            // 
            this.mRemoveButton.Location = new System.Drawing.Point(106, 321);
            this.mRemoveButton.Name = "mRemoveButton";
            this.mRemoveButton.Size = new System.Drawing.Size(95, 22);
            this.mRemoveButton.TabIndex = 2;
            this.mRemoveButton.Text = "Remove";
            this.mRemoveButton.UseVisualStyleBackColor = true;
            this.mRemoveButton.Click += new System.EventHandler(this.mRemoveButton_Click);
            // 
            // mAddButton
            // 
            this.mAddButton.Location = new System.Drawing.Point(11, 321);
            this.mAddButton.Name = "mAddButton";
            this.mAddButton.Size = new System.Drawing.Size(89, 22);
            this.mAddButton.TabIndex = 1;
            this.mAddButton.Text = "&Add...";
            this.mAddButton.UseVisualStyleBackColor = true;
            this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
            // 
            // mOutputLabel
            // 
            this.mOutputLabel.AutoSize = true;
            this.mOutputLabel.Location = new System.Drawing.Point(10, 19);
            this.mOutputLabel.Name = "mOutputLabel";
            this.mOutputLabel.Size = new System.Drawing.Size(150, 13);
            this.mOutputLabel.TabIndex = 1;
            this.mOutputLabel.Text = "Select the output types below:";
            // 
            // mOutputGrid
            // 
            this.mOutputGrid.AllowUserToAddRows = false;
            this.mOutputGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mOutputGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.mOutputGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mOutputGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mOutputGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mOutputGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mOutputGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.mOutputGrid.EnableHeadersVisualStyles = false;
            this.mOutputGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            this.mOutputGrid.HighlightSelectedColumnHeaders = false;
            this.mOutputGrid.Location = new System.Drawing.Point(11, 35);
            this.mOutputGrid.Name = "mOutputGrid";
            this.mOutputGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mOutputGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.mOutputGrid.RowHeadersVisible = false;
            this.mOutputGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mOutputGrid.Size = new System.Drawing.Size(283, 280);
            this.mOutputGrid.TabIndex = 0;
            this.mOutputGrid.CurrentCellChanged += new System.EventHandler(this.mOutputGrid_CurrentCellChanged);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.HeaderText = "Name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.HeaderText = "Type";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mOpenOutputStylesDialog
            // 
            this.mOpenOutputStylesDialog.Filter = "Stylesheet files (*.xsl;*.xslt;*.xml)|*.xsl;*.xslt;*.xml|All files|*.*";
            this.mOpenOutputStylesDialog.Title = "Select a custom language file";
            // 
            // OutputTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOptionsBox);
            this.Controls.Add(this.mOutputBox);
            this.Name = "OutputTab";
            this.Size = new System.Drawing.Size(640, 447);
            this.Load += new System.EventHandler(this.OutputTab_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OutputTab_Layout);
            this.Resize += new System.EventHandler(this.OutputTab_Resize);
            this.mOptionsBox.ResumeLayout(false);
            this.mOptionsBox.PerformLayout();
            this.mOutputBox.ResumeLayout(false);
            this.mOutputBox.PerformLayout();
            this.mBuildOptionsBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mOutputGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox mOptionsBox;
        private System.Windows.Forms.Label mFolderLabel;
        private System.Windows.Forms.TextBox mFolderTextBox;
        private System.Windows.Forms.Button mFolderBrowseButton;
        private System.Windows.Forms.GroupBox mOutputBox;
        private System.Windows.Forms.GroupBox mBuildOptionsBox;
        private System.Windows.Forms.Button mRemoveButton;
        private System.Windows.Forms.Button mAddButton;
        private System.Windows.Forms.Label mOutputLabel;
        private DevComponents.DotNetBar.Controls.DataGridViewX mOutputGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label mOutputStylesLabel;
        private System.Windows.Forms.Button mOutputStylesButton;
        private System.Windows.Forms.TextBox mOutputStylesBox;
        private System.Windows.Forms.OpenFileDialog mOpenOutputStylesDialog;
        private System.Windows.Forms.Panel mBuildOptionsPanel;
    }
}
