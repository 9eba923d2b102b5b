namespace Jaltetor.TechWriter.WebService {
    partial class ContentModelOptionsControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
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
            this.mIncludeNestedElements = new System.Windows.Forms.CheckBox();
            this.mIncludeElementNillable = new System.Windows.Forms.CheckBox();
            this.mIncludeContentModelCompositor = new System.Windows.Forms.CheckBox();
            this.mIncludeContentModelOccurs = new System.Windows.Forms.CheckBox();
            this.mIncludeContentModelType = new System.Windows.Forms.CheckBox();
            this.mIncludeContentModelComments = new System.Windows.Forms.CheckBox();
            this.mClearAllButton = new System.Windows.Forms.Button();
            this.mSelectAllButton = new System.Windows.Forms.Button();
            this.mIncludeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mIncludeNestedElements
            // 
            this.mIncludeNestedElements.AutoSize = true;
            this.mIncludeNestedElements.Location = new System.Drawing.Point(178, 34);
            this.mIncludeNestedElements.Name = "mIncludeNestedElements";
            this.mIncludeNestedElements.Size = new System.Drawing.Size(117, 17);
            this.mIncludeNestedElements.TabIndex = 11;
            this.mIncludeNestedElements.Text = "Local sub-elements";
            this.mIncludeNestedElements.UseVisualStyleBackColor = true;
            // 
            // mIncludeElementNillable
            // 
            this.mIncludeElementNillable.AutoSize = true;
            this.mIncludeElementNillable.Location = new System.Drawing.Point(178, 57);
            this.mIncludeElementNillable.Name = "mIncludeElementNillable";
            this.mIncludeElementNillable.Size = new System.Drawing.Size(103, 17);
            this.mIncludeElementNillable.TabIndex = 10;
            this.mIncludeElementNillable.Text = "Nillable indicator";
            this.mIncludeElementNillable.UseVisualStyleBackColor = true;
            // 
            // mIncludeContentModelCompositor
            // 
            this.mIncludeContentModelCompositor.AutoSize = true;
            this.mIncludeContentModelCompositor.Location = new System.Drawing.Point(20, 34);
            this.mIncludeContentModelCompositor.Name = "mIncludeContentModelCompositor";
            this.mIncludeContentModelCompositor.Size = new System.Drawing.Size(83, 17);
            this.mIncludeContentModelCompositor.TabIndex = 3;
            this.mIncludeContentModelCompositor.Text = "Compositors";
            this.mIncludeContentModelCompositor.UseVisualStyleBackColor = true;
            this.mIncludeContentModelCompositor.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeContentModelOccurs
            // 
            this.mIncludeContentModelOccurs.AutoSize = true;
            this.mIncludeContentModelOccurs.Location = new System.Drawing.Point(178, 80);
            this.mIncludeContentModelOccurs.Name = "mIncludeContentModelOccurs";
            this.mIncludeContentModelOccurs.Size = new System.Drawing.Size(87, 17);
            this.mIncludeContentModelOccurs.TabIndex = 2;
            this.mIncludeContentModelOccurs.Text = "Occurrences";
            this.mIncludeContentModelOccurs.UseVisualStyleBackColor = true;
            this.mIncludeContentModelOccurs.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeContentModelType
            // 
            this.mIncludeContentModelType.AutoSize = true;
            this.mIncludeContentModelType.Location = new System.Drawing.Point(20, 57);
            this.mIncludeContentModelType.Name = "mIncludeContentModelType";
            this.mIncludeContentModelType.Size = new System.Drawing.Size(86, 17);
            this.mIncludeContentModelType.TabIndex = 1;
            this.mIncludeContentModelType.Text = "Content type";
            this.mIncludeContentModelType.UseVisualStyleBackColor = true;
            this.mIncludeContentModelType.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mIncludeContentModelComments
            // 
            this.mIncludeContentModelComments.AutoSize = true;
            this.mIncludeContentModelComments.Location = new System.Drawing.Point(20, 80);
            this.mIncludeContentModelComments.Name = "mIncludeContentModelComments";
            this.mIncludeContentModelComments.Size = new System.Drawing.Size(79, 17);
            this.mIncludeContentModelComments.TabIndex = 0;
            this.mIncludeContentModelComments.Text = "Description";
            this.mIncludeContentModelComments.UseVisualStyleBackColor = true;
            this.mIncludeContentModelComments.Click += new System.EventHandler(this.OnOptionClick);
            // 
            // mClearAllButton
            // 
            this.mClearAllButton.Location = new System.Drawing.Point(9, 444);
            this.mClearAllButton.Name = "mClearAllButton";
            this.mClearAllButton.Size = new System.Drawing.Size(75, 23);
            this.mClearAllButton.TabIndex = 7;
            this.mClearAllButton.Text = "Clear All";
            this.mClearAllButton.UseVisualStyleBackColor = true;
            this.mClearAllButton.Click += new System.EventHandler(this.mClearAllButton_Click);
            // 
            // mSelectAllButton
            // 
            this.mSelectAllButton.Location = new System.Drawing.Point(90, 444);
            this.mSelectAllButton.Name = "mSelectAllButton";
            this.mSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.mSelectAllButton.TabIndex = 8;
            this.mSelectAllButton.Text = "Select All";
            this.mSelectAllButton.UseVisualStyleBackColor = true;
            this.mSelectAllButton.Click += new System.EventHandler(this.mSelectAllButton_Click);
            // 
            // mIncludeLabel
            // 
            this.mIncludeLabel.AutoSize = true;
            this.mIncludeLabel.Location = new System.Drawing.Point(5, 9);
            this.mIncludeLabel.Name = "mIncludeLabel";
            this.mIncludeLabel.Size = new System.Drawing.Size(208, 13);
            this.mIncludeLabel.TabIndex = 16;
            this.mIncludeLabel.Text = "Include the following on all Attribute topics:";
            // 
            // ContentModelOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mIncludeLabel);
            this.Controls.Add(this.mIncludeNestedElements);
            this.Controls.Add(this.mSelectAllButton);
            this.Controls.Add(this.mIncludeElementNillable);
            this.Controls.Add(this.mClearAllButton);
            this.Controls.Add(this.mIncludeContentModelCompositor);
            this.Controls.Add(this.mIncludeContentModelOccurs);
            this.Controls.Add(this.mIncludeContentModelType);
            this.Controls.Add(this.mIncludeContentModelComments);
            this.Name = "ContentModelOptionsControl";
            this.Size = new System.Drawing.Size(630, 476);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WebServiceOptionsTab_Layout);
            this.Resize += new System.EventHandler(this.OptionsTab_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox mIncludeContentModelOccurs;
        private System.Windows.Forms.CheckBox mIncludeContentModelType;
        private System.Windows.Forms.CheckBox mIncludeContentModelComments;
        private System.Windows.Forms.CheckBox mIncludeContentModelCompositor;
        private System.Windows.Forms.CheckBox mIncludeElementNillable;
        private System.Windows.Forms.CheckBox mIncludeNestedElements;
        private System.Windows.Forms.Button mClearAllButton;
        private System.Windows.Forms.Button mSelectAllButton;
        private System.Windows.Forms.Label mIncludeLabel;
    }
}
