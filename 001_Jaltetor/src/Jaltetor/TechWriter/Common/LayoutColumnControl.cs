/*
 * Lays out a "Column Options" group with a width entry marked as a percentage and a check box
 * beside a text box for overriding a column's default heading.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Jaltetor.TechWriter.Common
{
  public class LayoutColumnControl : UserControl
  {
    public LayoutColumnControl()
    {
      InitializeComponent();
    }

    public void Bind(LayoutSetting setting, LayoutProperty property)
    {

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Only mOtherOptions is added to the control itself; the width and heading controls sit inside
    /// that group box, which is docked to the top.
    /// </summary>
    private void InitializeComponent()
    {
      this.mHeading = new System.Windows.Forms.TextBox();
      this.mOverrideHeading = new System.Windows.Forms.CheckBox();
      this.mOtherOptions = new System.Windows.Forms.GroupBox();
      this.mWidthLabel = new System.Windows.Forms.Label();
      this.mWidthBox = new System.Windows.Forms.TextBox();
      this.mPercentageLabel = new System.Windows.Forms.Label();
      this.mOtherOptions.SuspendLayout();
      this.SuspendLayout();
      // 
      // mHeading
      // 
      this.mHeading.Location = new System.Drawing.Point(174, 66);
      this.mHeading.Name = "mHeading";
      this.mHeading.Size = new System.Drawing.Size(172, 20);
      this.mHeading.TabIndex = 1;
      // 
      // mOverrideHeading
      // 
      this.mOverrideHeading.AutoSize = true;
      this.mOverrideHeading.Location = new System.Drawing.Point(9, 69);
      this.mOverrideHeading.Name = "mOverrideHeading";
      this.mOverrideHeading.Size = new System.Drawing.Size(164, 17);
      this.mOverrideHeading.TabIndex = 4;
      this.mOverrideHeading.Text = "Override default heading with";
      this.mOverrideHeading.UseVisualStyleBackColor = true;
      // 
      // mOtherOptions
      // 
      this.mOtherOptions.Controls.Add(this.mPercentageLabel);
      this.mOtherOptions.Controls.Add(this.mWidthBox);
      this.mOtherOptions.Controls.Add(this.mWidthLabel);
      this.mOtherOptions.Controls.Add(this.mOverrideHeading);
      this.mOtherOptions.Controls.Add(this.mHeading);
      this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
      this.mOtherOptions.Location = new System.Drawing.Point(0, 0);
      this.mOtherOptions.Name = "mOtherOptions";
      this.mOtherOptions.Size = new System.Drawing.Size(353, 95);
      this.mOtherOptions.TabIndex = 6;
      this.mOtherOptions.TabStop = false;
      this.mOtherOptions.Text = "Column Options";
      // 
      // mWidthLabel
      // 
      this.mWidthLabel.AutoSize = true;
      this.mWidthLabel.Location = new System.Drawing.Point(6, 16);
      this.mWidthLabel.Name = "mWidthLabel";
      this.mWidthLabel.Size = new System.Drawing.Size(35, 13);
      this.mWidthLabel.TabIndex = 5;
      this.mWidthLabel.Text = "Width";
      // 
      // mWidthBox
      // 
      this.mWidthBox.Location = new System.Drawing.Point(9, 32);
      this.mWidthBox.Name = "mWidthBox";
      this.mWidthBox.Size = new System.Drawing.Size(46, 20);
      this.mWidthBox.TabIndex = 6;
      // 
      // mPercentageLabel
      // 
      this.mPercentageLabel.AutoSize = true;
      this.mPercentageLabel.Location = new System.Drawing.Point(61, 35);
      this.mPercentageLabel.Name = "mPercentageLabel";
      this.mPercentageLabel.Size = new System.Drawing.Size(15, 13);
      this.mPercentageLabel.TabIndex = 7;
      this.mPercentageLabel.Text = "%";
      // 
      // LayoutColumnControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mOtherOptions);
      this.Name = "LayoutColumnControl";
      this.Size = new System.Drawing.Size(353, 166);
      this.mOtherOptions.ResumeLayout(false);
      this.mOtherOptions.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox mHeading;
    private System.Windows.Forms.CheckBox mOverrideHeading;
    private System.Windows.Forms.GroupBox mOtherOptions;
    private System.Windows.Forms.Label mPercentageLabel;
    private System.Windows.Forms.TextBox mWidthBox;
    private System.Windows.Forms.Label mWidthLabel;
  }
}
