namespace Jaltetor.TechWriter.Common
{
    partial class LayoutUserDefinedControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.mHeaderBox = new System.Windows.Forms.TextBox();
            this.mOmitIfEmpty = new System.Windows.Forms.CheckBox();
            this.mOtherOptions = new System.Windows.Forms.Panel();
            this.mCommentTag = new System.Windows.Forms.TextBox();
            this.mBindToCommentTag = new System.Windows.Forms.CheckBox();
            this.mMakeSubtopic = new System.Windows.Forms.CheckBox();
            this.mNameLabel = new System.Windows.Forms.Label();
            this.mNameBox = new System.Windows.Forms.TextBox();
            this.mHeaderLabel = new System.Windows.Forms.Label();
            this.mSectionHeading = new OptionGroupControl();
            this.mOtherOptions.SuspendLayout();
            this.SuspendLayout();
            //
            // mHeaderBox
            //
            this.mHeaderBox.Location = new System.Drawing.Point(59, 31);
            this.mHeaderBox.Name = "mHeaderBox";
            this.mHeaderBox.Size = new System.Drawing.Size(281, 20);
            this.mHeaderBox.TabIndex = 2;
            this.mHeaderBox.Enter += new System.EventHandler(this.mHeaderBox_Enter);
            //
            // mOmitIfEmpty
            //
            this.mOmitIfEmpty.AutoSize = true;
            this.mOmitIfEmpty.Location = new System.Drawing.Point(6, 59);
            this.mOmitIfEmpty.Name = "mOmitIfEmpty";
            this.mOmitIfEmpty.Size = new System.Drawing.Size(160, 17);
            this.mOmitIfEmpty.TabIndex = 3;
            this.mOmitIfEmpty.Text = "Omit this section if it is empty";
            this.mOmitIfEmpty.UseVisualStyleBackColor = true;
            //
            // mOtherOptions
            //
            this.mOtherOptions.Controls.Add(this.mCommentTag);
            this.mOtherOptions.Controls.Add(this.mBindToCommentTag);
            this.mOtherOptions.Controls.Add(this.mMakeSubtopic);
            this.mOtherOptions.Controls.Add(this.mNameLabel);
            this.mOtherOptions.Controls.Add(this.mNameBox);
            this.mOtherOptions.Controls.Add(this.mHeaderLabel);
            this.mOtherOptions.Controls.Add(this.mOmitIfEmpty);
            this.mOtherOptions.Controls.Add(this.mHeaderBox);
            this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mOtherOptions.Location = new System.Drawing.Point(0, 24);
            this.mOtherOptions.Name = "mOtherOptions";
            this.mOtherOptions.Size = new System.Drawing.Size(353, 161);
            this.mOtherOptions.TabIndex = 6;
            this.mOtherOptions.Text = "Section Options";
            //
            // mCommentTag
            //
            this.mCommentTag.Enabled = false;
            this.mCommentTag.Location = new System.Drawing.Point(25, 128);
            this.mCommentTag.MaxLength = 20;
            this.mCommentTag.Name = "mCommentTag";
            this.mCommentTag.Size = new System.Drawing.Size(159, 20);
            this.mCommentTag.TabIndex = 11;
            this.mCommentTag.Leave += new System.EventHandler(this.mCommentTag_Leave);
            //
            // mBindToCommentTag
            //
            this.mBindToCommentTag.AutoSize = true;
            this.mBindToCommentTag.Location = new System.Drawing.Point(6, 105);
            this.mBindToCommentTag.Name = "mBindToCommentTag";
            this.mBindToCommentTag.Size = new System.Drawing.Size(244, 17);
            this.mBindToCommentTag.TabIndex = 10;
            this.mBindToCommentTag.Text = "Bind this section to the following comment tag:";
            this.mBindToCommentTag.UseVisualStyleBackColor = true;
            this.mBindToCommentTag.CheckedChanged += new System.EventHandler(this.mBindToCommentTag_CheckedChanged);
            //
            // mMakeSubtopic
            //
            this.mMakeSubtopic.AutoSize = true;
            this.mMakeSubtopic.Location = new System.Drawing.Point(6, 82);
            this.mMakeSubtopic.Name = "mMakeSubtopic";
            this.mMakeSubtopic.Size = new System.Drawing.Size(215, 17);
            this.mMakeSubtopic.TabIndex = 9;
            this.mMakeSubtopic.Text = "Create a nested subtopic for this section";
            this.mMakeSubtopic.UseVisualStyleBackColor = true;
            //
            // mNameLabel
            //
            this.mNameLabel.AutoSize = true;
            this.mNameLabel.Location = new System.Drawing.Point(3, 9);
            this.mNameLabel.Name = "mNameLabel";
            this.mNameLabel.Size = new System.Drawing.Size(38, 13);
            this.mNameLabel.TabIndex = 8;
            this.mNameLabel.Text = "Name:";
            //
            // mNameBox
            //
            this.mNameBox.Location = new System.Drawing.Point(59, 6);
            this.mNameBox.MaxLength = 20;
            this.mNameBox.Name = "mNameBox";
            this.mNameBox.Size = new System.Drawing.Size(125, 20);
            this.mNameBox.TabIndex = 1;
            this.mNameBox.Leave += new System.EventHandler(this.mNameBox_Leave);
            //
            // mHeaderLabel
            //
            this.mHeaderLabel.AutoSize = true;
            this.mHeaderLabel.Location = new System.Drawing.Point(3, 34);
            this.mHeaderLabel.Name = "mHeaderLabel";
            this.mHeaderLabel.Size = new System.Drawing.Size(50, 13);
            this.mHeaderLabel.TabIndex = 6;
            this.mHeaderLabel.Text = "Heading:";
            //
            // mSectionHeading
            //
            this.mSectionHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.mSectionHeading.Heading = "User-Defined Section Options";
            this.mSectionHeading.Location = new System.Drawing.Point(0, 0);
            this.mSectionHeading.Name = "mSectionHeading";
            this.mSectionHeading.Size = new System.Drawing.Size(353, 24);
            this.mSectionHeading.TabIndex = 11;
            //
            // LayoutUserDefinedControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mOtherOptions);
            this.Controls.Add(this.mSectionHeading);
            this.Name = "LayoutUserDefinedControl";
            this.Size = new System.Drawing.Size(353, 185);
            this.mOtherOptions.ResumeLayout(false);
            this.mOtherOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox mHeaderBox;
        private System.Windows.Forms.CheckBox mOmitIfEmpty;
        private System.Windows.Forms.Panel mOtherOptions;
        private OptionGroupControl mSectionHeading;
        private System.Windows.Forms.Label mHeaderLabel;
        private System.Windows.Forms.Label mNameLabel;
        private System.Windows.Forms.TextBox mNameBox;
        private System.Windows.Forms.CheckBox mMakeSubtopic;
        private System.Windows.Forms.TextBox mCommentTag;
        private System.Windows.Forms.CheckBox mBindToCommentTag;
    }
}
