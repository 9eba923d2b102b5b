using System.Windows.Forms;

namespace Jaltetor.TechWriter.Website {
	partial class CrawlOptionsPage {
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
            this.mLimitCrawlBreadth = new System.Windows.Forms.CheckBox();
            this.mCrawlBreadth = new System.Windows.Forms.NumericUpDown();
            this.mLimitCrawlDepth = new System.Windows.Forms.CheckBox();
            this.mCrawlDepth = new System.Windows.Forms.NumericUpDown();
            this.mEnablePageCrawling = new System.Windows.Forms.CheckBox();
            this.mIcon = new System.Windows.Forms.PictureBox();
            this.mHint = new System.Windows.Forms.Label();
            this.mCrawlDepthUnitLabel = new System.Windows.Forms.Label();
            this.mCrawlBreadthUnitLabel = new System.Windows.Forms.Label();
            this.mDynamicParameterLabel = new System.Windows.Forms.Label();
            this.mDynamicParameter = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mCrawlBreadth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCrawlDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // mLimitCrawlBreadth
            // 
            this.mLimitCrawlBreadth.AutoSize = true;
            this.mLimitCrawlBreadth.Enabled = false;
            this.mLimitCrawlBreadth.Location = new System.Drawing.Point(16, 74);
            this.mLimitCrawlBreadth.Name = "mLimitCrawlBreadth";
            this.mLimitCrawlBreadth.Size = new System.Drawing.Size(126, 17);
            this.mLimitCrawlBreadth.TabIndex = 4;
            this.mLimitCrawlBreadth.Text = "Limit crawl breadth to";
            this.mLimitCrawlBreadth.UseVisualStyleBackColor = true;
            this.mLimitCrawlBreadth.CheckedChanged += new System.EventHandler(this.mLimitCrawlBreadth_CheckedChanged);
            // 
            // mCrawlBreadth
            // 
            this.mCrawlBreadth.Enabled = false;
            this.mCrawlBreadth.Location = new System.Drawing.Point(142, 73);
            this.mCrawlBreadth.Name = "mCrawlBreadth";
            this.mCrawlBreadth.Size = new System.Drawing.Size(46, 20);
            this.mCrawlBreadth.TabIndex = 3;
            // 
            // mLimitCrawlDepth
            // 
            this.mLimitCrawlDepth.AutoSize = true;
            this.mLimitCrawlDepth.Enabled = false;
            this.mLimitCrawlDepth.Location = new System.Drawing.Point(16, 51);
            this.mLimitCrawlDepth.Name = "mLimitCrawlDepth";
            this.mLimitCrawlDepth.Size = new System.Drawing.Size(117, 17);
            this.mLimitCrawlDepth.TabIndex = 2;
            this.mLimitCrawlDepth.Text = "Limit crawl depth to";
            this.mLimitCrawlDepth.UseVisualStyleBackColor = true;
            this.mLimitCrawlDepth.CheckedChanged += new System.EventHandler(this.mLimitCrawlDepth_CheckedChanged);
            // 
            // mCrawlDepth
            // 
            this.mCrawlDepth.Enabled = false;
            this.mCrawlDepth.Location = new System.Drawing.Point(142, 50);
            this.mCrawlDepth.Name = "mCrawlDepth";
            this.mCrawlDepth.Size = new System.Drawing.Size(46, 20);
            this.mCrawlDepth.TabIndex = 1;
            // 
            // mEnablePageCrawling
            // 
            this.mEnablePageCrawling.AutoSize = true;
            this.mEnablePageCrawling.Location = new System.Drawing.Point(16, 28);
            this.mEnablePageCrawling.Name = "mEnablePageCrawling";
            this.mEnablePageCrawling.Size = new System.Drawing.Size(128, 17);
            this.mEnablePageCrawling.TabIndex = 0;
            this.mEnablePageCrawling.Text = "Enable page crawling";
            this.mEnablePageCrawling.UseVisualStyleBackColor = true;
            this.mEnablePageCrawling.CheckedChanged += new System.EventHandler(this.mEnablePageCrawling_CheckedChanged);
            // 
            // mIcon
            // 
            this.mIcon.Image = global::Jaltetor.TechWriter.Common.Properties.Resources.Hint;
            this.mIcon.Location = new System.Drawing.Point(16, 105);
            this.mIcon.Name = "mIcon";
            this.mIcon.Size = new System.Drawing.Size(25, 29);
            this.mIcon.TabIndex = 22;
            this.mIcon.TabStop = false;
            // 
            // mHint
            // 
            this.mHint.Location = new System.Drawing.Point(40, 105);
            this.mHint.Name = "mHint";
            this.mHint.Size = new System.Drawing.Size(440, 29);
            this.mHint.TabIndex = 21;
            this.mHint.Text = "Enabling page crawling will cause TechWriter to scan pages recursively looking fo" +
                "r links to other pages not explicitly listed using a technique similar to search" +
                " engine spiders.";
            // 
            // mCrawlDepthUnitLabel
            // 
            this.mCrawlDepthUnitLabel.AutoSize = true;
            this.mCrawlDepthUnitLabel.Location = new System.Drawing.Point(194, 52);
            this.mCrawlDepthUnitLabel.Name = "mCrawlDepthUnitLabel";
            this.mCrawlDepthUnitLabel.Size = new System.Drawing.Size(113, 13);
            this.mCrawlDepthUnitLabel.TabIndex = 23;
            this.mCrawlDepthUnitLabel.Text = "levels of nested pages";
            // 
            // mCrawlBreadthUnitLabel
            // 
            this.mCrawlBreadthUnitLabel.AutoSize = true;
            this.mCrawlBreadthUnitLabel.Location = new System.Drawing.Point(194, 75);
            this.mCrawlBreadthUnitLabel.Name = "mCrawlBreadthUnitLabel";
            this.mCrawlBreadthUnitLabel.Size = new System.Drawing.Size(73, 13);
            this.mCrawlBreadthUnitLabel.TabIndex = 24;
            this.mCrawlBreadthUnitLabel.Text = "links per page";
            // 
            // mDynamicParameterLabel
            // 
            this.mDynamicParameterLabel.AutoSize = true;
            this.mDynamicParameterLabel.Location = new System.Drawing.Point(10, 165);
            this.mDynamicParameterLabel.Name = "mDynamicParameterLabel";
            this.mDynamicParameterLabel.Size = new System.Drawing.Size(132, 13);
            this.mDynamicParameterLabel.TabIndex = 26;
            this.mDynamicParameterLabel.Text = "Dynamic URL Parameters:";
            // 
            // mDynamicParameter
            // 
            this.mDynamicParameter.Location = new System.Drawing.Point(13, 181);
            this.mDynamicParameter.Name = "mDynamicParameter";
            this.mDynamicParameter.Size = new System.Drawing.Size(455, 20);
            this.mDynamicParameter.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Page Crawling Options:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Jaltetor.TechWriter.Common.Properties.Resources.Hint;
            this.pictureBox1.Location = new System.Drawing.Point(16, 215);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 29);
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(40, 215);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(440, 47);
            this.label4.TabIndex = 28;
            this.label4.Text = "Enter any dynamic URL query parameters that are specific to this site.  TechWrite" +
    "r can then identify the intended content independent of how it is accessed.  Ex" +
    "ample: \"@viewpage&pageid\".";
            // 
            // CrawlOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mDynamicParameterLabel);
            this.Controls.Add(this.mDynamicParameter);
            this.Controls.Add(this.mCrawlBreadthUnitLabel);
            this.Controls.Add(this.mCrawlDepthUnitLabel);
            this.Controls.Add(this.mIcon);
            this.Controls.Add(this.mHint);
            this.Controls.Add(this.mLimitCrawlBreadth);
            this.Controls.Add(this.mCrawlBreadth);
            this.Controls.Add(this.mEnablePageCrawling);
            this.Controls.Add(this.mLimitCrawlDepth);
            this.Controls.Add(this.mCrawlDepth);
            this.Name = "CrawlOptionsPage";
            this.Size = new System.Drawing.Size(483, 262);
            this.Resize += new System.EventHandler(this.CrawlOptionsPage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mCrawlBreadth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCrawlDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		private CheckBox mLimitCrawlBreadth;
		private NumericUpDown mCrawlBreadth;
		private CheckBox mLimitCrawlDepth;
		private NumericUpDown mCrawlDepth;
		private CheckBox mEnablePageCrawling;
		private PictureBox mIcon;
		private Label mHint;
		private Label mCrawlDepthUnitLabel;
		private Label mCrawlBreadthUnitLabel;
        private Label mDynamicParameterLabel;
        private TextBox mDynamicParameter;
        private Label label3;
        private PictureBox pictureBox1;
        private Label label4;
	}
}
