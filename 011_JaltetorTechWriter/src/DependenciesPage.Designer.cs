namespace Jaltetor.TechWriter
{
    partial class DependenciesPage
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mMergeTogether = new System.Windows.Forms.RadioButton();
            this.mAddSeparately = new System.Windows.Forms.RadioButton();
            this.mAdvanced = new System.Windows.Forms.RadioButton();
            this.mHowLabel = new System.Windows.Forms.Label();
            this.mDependencies = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.mIgnoreAll = new System.Windows.Forms.RadioButton();
            this.mLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Action = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mDependencies)).BeginInit();
            this.SuspendLayout();
            // 
            // mMergeTogether
            // 
            this.mMergeTogether.AutoSize = true;
            this.mMergeTogether.BackColor = System.Drawing.SystemColors.Control;
            this.mMergeTogether.Location = new System.Drawing.Point(23, 73);
            this.mMergeTogether.Name = "mMergeTogether";
            this.mMergeTogether.Size = new System.Drawing.Size(196, 17);
            this.mMergeTogether.TabIndex = 4;
            this.mMergeTogether.Text = "Merge each schema into this source";
            this.mMergeTogether.UseVisualStyleBackColor = false;
            this.mMergeTogether.CheckedChanged += new System.EventHandler(this.mMergeTogether_CheckedChanged);
            // 
            // mAddSeparately
            // 
            this.mAddSeparately.AutoSize = true;
            this.mAddSeparately.BackColor = System.Drawing.SystemColors.Control;
            this.mAddSeparately.Location = new System.Drawing.Point(23, 27);
            this.mAddSeparately.Name = "mAddSeparately";
            this.mAddSeparately.Size = new System.Drawing.Size(213, 17);
            this.mAddSeparately.TabIndex = 5;
            this.mAddSeparately.Text = "Add each schema as a separate source";
            this.mAddSeparately.UseVisualStyleBackColor = false;
            this.mAddSeparately.CheckedChanged += new System.EventHandler(this.mAddSeparately_CheckedChanged);
            // 
            // mAdvanced
            // 
            this.mAdvanced.AutoSize = true;
            this.mAdvanced.BackColor = System.Drawing.SystemColors.Control;
            this.mAdvanced.Location = new System.Drawing.Point(23, 96);
            this.mAdvanced.Name = "mAdvanced";
            this.mAdvanced.Size = new System.Drawing.Size(182, 17);
            this.mAdvanced.TabIndex = 6;
            this.mAdvanced.Text = "Process each schema as follows:";
            this.mAdvanced.UseVisualStyleBackColor = false;
            this.mAdvanced.CheckedChanged += new System.EventHandler(this.mAdvanced_CheckedChanged);
            // 
            // mHowLabel
            // 
            this.mHowLabel.AutoSize = true;
            this.mHowLabel.Location = new System.Drawing.Point(4, 11);
            this.mHowLabel.Name = "mHowLabel";
            this.mHowLabel.Size = new System.Drawing.Size(328, 13);
            this.mHowLabel.TabIndex = 7;
            this.mHowLabel.Text = "How do you want to handle the schemas referenced by this source?";
            // 
            // mDependencies
            // 
            this.mDependencies.AllowUserToAddRows = false;
            this.mDependencies.AllowUserToDeleteRows = false;
            this.mDependencies.AllowUserToResizeRows = false;
            this.mDependencies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDependencies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mLocation,
            this.Action});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mDependencies.DefaultCellStyle = dataGridViewCellStyle1;
            this.mDependencies.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mDependencies.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.mDependencies.Location = new System.Drawing.Point(42, 119);
            this.mDependencies.Name = "mDependencies";
            this.mDependencies.RowHeadersVisible = false;
            this.mDependencies.Size = new System.Drawing.Size(349, 127);
            this.mDependencies.TabIndex = 8;
            this.mDependencies.Click += new System.EventHandler(this.mDependencies_Click);
            // 
            // mIgnoreAll
            // 
            this.mIgnoreAll.AutoSize = true;
            this.mIgnoreAll.BackColor = System.Drawing.SystemColors.Control;
            this.mIgnoreAll.Location = new System.Drawing.Point(23, 50);
            this.mIgnoreAll.Name = "mIgnoreAll";
            this.mIgnoreAll.Size = new System.Drawing.Size(122, 17);
            this.mIgnoreAll.TabIndex = 9;
            this.mIgnoreAll.Text = "Ignore each schema";
            this.mIgnoreAll.UseVisualStyleBackColor = false;
            this.mIgnoreAll.CheckedChanged += new System.EventHandler(this.mIgnoreAll_CheckedChanged);
            // 
            // mLocation
            // 
            this.mLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mLocation.DataPropertyName = "Location";
            this.mLocation.HeaderText = "Schema";
            this.mLocation.Name = "Location";
            this.mLocation.ReadOnly = true;
            // 
            // Action
            // 
            this.Action.DataPropertyName = "Action";
            this.Action.HeaderText = "Action";
            this.Action.Items.AddRange(new object[] {
            "Merge",
            "Add",
            "Ignore"});
            this.Action.Name = "Action";
            // 
            // DependenciesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mIgnoreAll);
            this.Controls.Add(this.mDependencies);
            this.Controls.Add(this.mHowLabel);
            this.Controls.Add(this.mAdvanced);
            this.Controls.Add(this.mAddSeparately);
            this.Controls.Add(this.mMergeTogether);
            this.Heading = "Source Dependencies";
            this.Name = "DependenciesPage";
            this.Size = new System.Drawing.Size(407, 261);
            this.Summary = "This source is dependent on one or more schemas.  Choose from the options below t" +
                "o control how they will be added to the project.";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.DependenciesPage_Layout);
            this.Resize += new System.EventHandler(this.DependenciesPage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mDependencies)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        private System.Windows.Forms.RadioButton mMergeTogether;
        private System.Windows.Forms.RadioButton mAddSeparately;
        private System.Windows.Forms.RadioButton mAdvanced;
        private System.Windows.Forms.Label mHowLabel;
        private DevComponents.DotNetBar.Controls.DataGridViewX mDependencies;
        private System.Windows.Forms.RadioButton mIgnoreAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn mLocation;
        private System.Windows.Forms.DataGridViewComboBoxColumn Action;
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;
        private int mOriginalDependenciesWidth = 0;
        private int mOriginalDependenciesHeight = 0;

	}
}
