namespace Jaltetor.TechWriter.WebService
{
    partial class RestAuthenticationPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevComponents.DotNetBar.Controls.DataGridViewX mHttpHeadersGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn mNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mValueColumn;
        private System.Windows.Forms.Label mHttpHeadersLabel;
        private System.Windows.Forms.Button mAddButton;
        private System.Windows.Forms.Button mRemoveButton;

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
            this.mUsernameLabel = new System.Windows.Forms.Label();
            this.mUsername = new System.Windows.Forms.TextBox();
            this.mPasswordLabel = new System.Windows.Forms.Label();
            this.mPassword = new System.Windows.Forms.TextBox();
            this.mRequiresAuthentication = new System.Windows.Forms.CheckBox();
            this.mAuthenticationPanel = new System.Windows.Forms.Panel();
            this.mHttpHeadersGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.mNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mHttpHeadersLabel = new System.Windows.Forms.Label();
            this.mAddButton = new System.Windows.Forms.Button();
            this.mRemoveButton = new System.Windows.Forms.Button();
            this.mAuthenticationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mHttpHeadersGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mUsernameLabel
            // 
            this.mUsernameLabel.AutoSize = true;
            this.mUsernameLabel.Location = new System.Drawing.Point(3, 10);
            this.mUsernameLabel.Name = "mUsernameLabel";
            this.mUsernameLabel.Size = new System.Drawing.Size(58, 13);
            this.mUsernameLabel.TabIndex = 11;
            this.mUsernameLabel.Text = "Username:";
            // 
            // mUsername
            // 
            this.mUsername.Location = new System.Drawing.Point(6, 26);
            this.mUsername.Name = "mUsername";
            this.mUsername.Size = new System.Drawing.Size(178, 20);
            this.mUsername.TabIndex = 10;
            // 
            // mPasswordLabel
            // 
            this.mPasswordLabel.AutoSize = true;
            this.mPasswordLabel.Location = new System.Drawing.Point(2, 59);
            this.mPasswordLabel.Name = "mPasswordLabel";
            this.mPasswordLabel.Size = new System.Drawing.Size(56, 13);
            this.mPasswordLabel.TabIndex = 13;
            this.mPasswordLabel.Text = "Password:";
            // 
            // mPassword
            // 
            this.mPassword.Location = new System.Drawing.Point(5, 75);
            this.mPassword.Name = "mPassword";
            this.mPassword.PasswordChar = '*';
            this.mPassword.Size = new System.Drawing.Size(179, 20);
            this.mPassword.TabIndex = 12;
            // 
            // mRequiresAuthentication
            // 
            this.mRequiresAuthentication.AutoSize = true;
            this.mRequiresAuthentication.Location = new System.Drawing.Point(6, 12);
            this.mRequiresAuthentication.Name = "mRequiresAuthentication";
            this.mRequiresAuthentication.Size = new System.Drawing.Size(307, 17);
            this.mRequiresAuthentication.TabIndex = 1;
            this.mRequiresAuthentication.Text = "Requests must be authenticated using Basic Authentication";
            this.mRequiresAuthentication.UseVisualStyleBackColor = true;
            this.mRequiresAuthentication.CheckedChanged += new System.EventHandler(this.mRequiresAuthentication_CheckedChanged);
            // 
            // mAuthenticationPanel
            // 
            this.mAuthenticationPanel.Controls.Add(this.mUsername);
            this.mAuthenticationPanel.Controls.Add(this.mUsernameLabel);
            this.mAuthenticationPanel.Controls.Add(this.mPassword);
            this.mAuthenticationPanel.Controls.Add(this.mPasswordLabel);
            this.mAuthenticationPanel.Enabled = false;
            this.mAuthenticationPanel.Location = new System.Drawing.Point(1, 32);
            this.mAuthenticationPanel.Name = "mAuthenticationPanel";
            this.mAuthenticationPanel.Size = new System.Drawing.Size(432, 102);
            this.mAuthenticationPanel.TabIndex = 24;
            // 
            // mHttpHeadersGrid
            // 
            this.mHttpHeadersGrid.AllowUserToAddRows = false;
            this.mHttpHeadersGrid.AllowUserToDeleteRows = false;
            this.mHttpHeadersGrid.AllowUserToResizeRows = false;
            this.mHttpHeadersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mHttpHeadersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mNameColumn,
            this.mValueColumn});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mHttpHeadersGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.mHttpHeadersGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mHttpHeadersGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.mHttpHeadersGrid.HighlightSelectedColumnHeaders = false;
            this.mHttpHeadersGrid.Location = new System.Drawing.Point(6, 172);
            this.mHttpHeadersGrid.Name = "mHttpHeadersGrid";
            this.mHttpHeadersGrid.RowHeadersVisible = false;
            this.mHttpHeadersGrid.Size = new System.Drawing.Size(427, 65);
            this.mHttpHeadersGrid.TabIndex = 29;
            // 
            // mNameColumn
            // 
            this.mNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mNameColumn.DataPropertyName = "Name";
            this.mNameColumn.FillWeight = 35F;
            this.mNameColumn.HeaderText = "Name";
            this.mNameColumn.Name = "mNameColumn";
            this.mNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mValueColumn
            // 
            this.mValueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mValueColumn.DataPropertyName = "Value";
            this.mValueColumn.FillWeight = 65F;
            this.mValueColumn.HeaderText = "Value";
            this.mValueColumn.Name = "mValueColumn";
            this.mValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mHttpHeadersLabel
            // 
            this.mHttpHeadersLabel.AutoSize = true;
            this.mHttpHeadersLabel.Location = new System.Drawing.Point(3, 155);
            this.mHttpHeadersLabel.Name = "mHttpHeadersLabel";
            this.mHttpHeadersLabel.Size = new System.Drawing.Size(125, 13);
            this.mHttpHeadersLabel.TabIndex = 28;
            this.mHttpHeadersLabel.Text = "HTTP Request Headers:";
            // 
            // mAddButton
            // 
            this.mAddButton.Location = new System.Drawing.Point(7, 243);
            this.mAddButton.Name = "mAddButton";
            this.mAddButton.Size = new System.Drawing.Size(75, 23);
            this.mAddButton.TabIndex = 30;
            this.mAddButton.Text = "Add";
            this.mAddButton.UseVisualStyleBackColor = true;
            this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
            // 
            // mRemoveButton
            // 
            this.mRemoveButton.Location = new System.Drawing.Point(88, 243);
            this.mRemoveButton.Name = "mRemoveButton";
            this.mRemoveButton.Size = new System.Drawing.Size(75, 23);
            this.mRemoveButton.TabIndex = 31;
            this.mRemoveButton.Text = "Remove";
            this.mRemoveButton.UseVisualStyleBackColor = true;
            this.mRemoveButton.Click += new System.EventHandler(this.mRemoveButton_Click);
            // 
            // RestAuthenticationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mRemoveButton);
            this.Controls.Add(this.mAddButton);
            this.Controls.Add(this.mHttpHeadersGrid);
            this.Controls.Add(this.mHttpHeadersLabel);
            this.Controls.Add(this.mAuthenticationPanel);
            this.Controls.Add(this.mRequiresAuthentication);
            this.Name = "RestAuthenticationPage";
            this.Size = new System.Drawing.Size(441, 269);
            this.Load += new System.EventHandler(this.RestAuthenticationPage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.RestAuthenticationPage_Layout);
            this.Resize += new System.EventHandler(this.RestAuthenticationPage_Resize);
            this.mAuthenticationPanel.ResumeLayout(false);
            this.mAuthenticationPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mHttpHeadersGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mUsernameLabel;
        private System.Windows.Forms.TextBox mUsername;
        private System.Windows.Forms.Label mPasswordLabel;
        private System.Windows.Forms.TextBox mPassword;
        private System.Windows.Forms.CheckBox mRequiresAuthentication;
        private System.Windows.Forms.Panel mAuthenticationPanel;
    }
}
