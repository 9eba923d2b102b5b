/*
 * Edits one listing section's settings: a nested layout editor for its entries, an omit-if-empty
 * flag and an optional custom header. The header is kept as Heading, where null means the default.
 * Bind sets up the bindings first and the override check box last, and the box's handler keeps the
 * text box enabled and blanked to match it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
  public class LayoutListControl : UserControl
  {
    public LayoutListControl()
    {
      InitializeComponent();
    }

    public string ListingHeading
    {
      get
      {
        return mListingHeading.Heading;
      }
      set
      {
        // The advanced dialog caption follows the heading, so "Listing Options" becomes "Advanced
        // Listing Options".
        mListingHeading.Heading = value;
        mListingLayout.AdvancedDialogCaption = "Advanced " + value;
      }
    }

    public string ListingIncludeLabel
    {
      get
      {
        return mListingLayout.IncludeLabel;
      }
      set
      {
        mListingLayout.IncludeLabel = value;
      }
    }

    public void Bind(LayoutSetting setting, LayoutProperty property)
    {
      OrderedDictionary<string, LayoutProperty> properties = property.Properties;
      // The nested editor gets the child settings and their property descriptions, with no
      // defaults.
      mListingLayout.Bind(setting.Settings, properties, null, false, false);
      BindField(mOmitIfEmpty, "Checked", setting, "OmitMissing");
      // BindField clears the text box's bindings first, so DataBindings[0] below is this Heading
      // binding, and the Parse handler from an earlier Bind goes away with the old binding.
      BindField(mHeaderBox, "Text", setting, "Heading");
      // Unticked, the cleared box writes null back: the default header.
      mHeaderBox.DataBindings[0].Parse += delegate(object sender, ConvertEventArgs e) { if (!mOverrideHeader.Checked) e.Value = null; };
      // A null Heading means the default header is used. The checkbox is set after the text
      // binding, so clearing the box clears this setting's Heading and no other's, and the box
      // is enabled to match even when the checkbox does not change.
      mOverrideHeader.Checked = (setting.Heading != null);
      mHeaderBox.Enabled = mOverrideHeader.Checked;
    }

    private void BindField(Control control, string property, object source, string member)
    {
      // A null value shows as "" and stays null: Mono's text box raises TextChanged when its
      // handle is created, which would write "" back.
      control.DataBindings.Clear();
      control.DataBindings.Add(property, source, member, true, DataSourceUpdateMode.OnPropertyChanged, "");
    }

    private void mOverrideHeader_CheckedChanged(object sender, EventArgs e)
    {
      mHeaderBox.Enabled = mOverrideHeader.Checked;
      // Unchecking blanks the box, which the binding writes back to Heading as null.
      if (!mHeaderBox.Enabled)
        mHeaderBox.Text = string.Empty;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Top-docked, the sections read from the top as mListingHeading, mListingLayout,
    /// mOtherHeading, mOtherOptions; AutoScroll lets a tall layout editor scroll.
    /// </summary>
    private void InitializeComponent()
    {
      this.mOmitIfEmpty = new System.Windows.Forms.CheckBox();
      this.mOtherOptions = new System.Windows.Forms.Panel();
      this.mOverrideHeader = new System.Windows.Forms.CheckBox();
      this.mHeaderBox = new System.Windows.Forms.TextBox();
      this.mOtherHeading = new OptionGroupControl();
      this.mListingLayout = new LayoutControl();
      this.mListingHeading = new OptionGroupControl();
      this.mOtherOptions.SuspendLayout();
      this.SuspendLayout();
      // 
      // mOmitIfEmpty
      // 
      this.mOmitIfEmpty.AutoSize = true;
      this.mOmitIfEmpty.Location = new System.Drawing.Point(4, 6);
      this.mOmitIfEmpty.Name = "mOmitIfEmpty";
      this.mOmitIfEmpty.Size = new System.Drawing.Size(189, 17);
      this.mOmitIfEmpty.TabIndex = 5;
      this.mOmitIfEmpty.Text = "Omit this listing section if it is empty";
      this.mOmitIfEmpty.UseVisualStyleBackColor = true;
      // 
      // mOtherOptions
      // 
      this.mOtherOptions.Controls.Add(this.mOverrideHeader);
      this.mOtherOptions.Controls.Add(this.mHeaderBox);
      this.mOtherOptions.Controls.Add(this.mOmitIfEmpty);
      this.mOtherOptions.Dock = System.Windows.Forms.DockStyle.Top;
      this.mOtherOptions.Location = new System.Drawing.Point(0, 90);
      this.mOtherOptions.Name = "mOtherOptions";
      this.mOtherOptions.Size = new System.Drawing.Size(432, 62);
      this.mOtherOptions.TabIndex = 6;
      this.mOtherOptions.Text = "Listing Section Options";
      // 
      // mOverrideHeader
      // 
      this.mOverrideHeader.AutoSize = true;
      this.mOverrideHeader.Location = new System.Drawing.Point(4, 29);
      this.mOverrideHeader.Name = "mOverrideHeader";
      this.mOverrideHeader.Size = new System.Drawing.Size(159, 17);
      this.mOverrideHeader.TabIndex = 7;
      this.mOverrideHeader.Text = "Override default header with";
      this.mOverrideHeader.UseVisualStyleBackColor = true;
      this.mOverrideHeader.CheckedChanged += new System.EventHandler(this.mOverrideHeader_CheckedChanged);
      // 
      // mHeaderBox
      // 
      this.mHeaderBox.Location = new System.Drawing.Point(169, 27);
      this.mHeaderBox.Name = "mHeaderBox";
      this.mHeaderBox.Size = new System.Drawing.Size(172, 20);
      this.mHeaderBox.TabIndex = 6;
      // 
      // mOtherHeading
      // 
      this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
      this.mOtherHeading.Heading = "Other Options";
      this.mOtherHeading.Location = new System.Drawing.Point(0, 66);
      this.mOtherHeading.Name = "mOtherHeading";
      this.mOtherHeading.Size = new System.Drawing.Size(432, 24);
      this.mOtherHeading.TabIndex = 9;
      // 
      // mListingLayout
      // 
      this.mListingLayout.AdvancedDialogCaption = null;
      this.mListingLayout.BackColor = System.Drawing.Color.Transparent;
      this.mListingLayout.Dock = System.Windows.Forms.DockStyle.Top;
      this.mListingLayout.IncludeLabel = "Include the following";
      this.mListingLayout.IsGrid = false;
      this.mListingLayout.Location = new System.Drawing.Point(0, 24);
      this.mListingLayout.Margin = new System.Windows.Forms.Padding(0);
      this.mListingLayout.MaximumSize = new System.Drawing.Size(350, 200);
      this.mListingLayout.Name = "mListingLayout";
      this.mListingLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
      this.mListingLayout.Size = new System.Drawing.Size(350, 42);
      this.mListingLayout.TabIndex = 0;
      // 
      // mListingHeading
      // 
      this.mListingHeading.Dock = System.Windows.Forms.DockStyle.Top;
      this.mListingHeading.Heading = "Listing Options";
      this.mListingHeading.Location = new System.Drawing.Point(0, 0);
      this.mListingHeading.Name = "mListingHeading";
      this.mListingHeading.Size = new System.Drawing.Size(432, 24);
      this.mListingHeading.TabIndex = 10;
      // 
      // LayoutListControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.mOtherOptions);
      this.Controls.Add(this.mOtherHeading);
      this.Controls.Add(this.mListingLayout);
      this.Controls.Add(this.mListingHeading);
      this.Name = "LayoutListControl";
      this.Size = new System.Drawing.Size(432, 185);
      this.mOtherOptions.ResumeLayout(false);
      this.mOtherOptions.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.CheckBox mOmitIfEmpty;
    private System.Windows.Forms.Panel mOtherOptions;
    private LayoutControl mListingLayout;
    private OptionGroupControl mOtherHeading;
    private OptionGroupControl mListingHeading;
    private System.Windows.Forms.CheckBox mOverrideHeader;
    private System.Windows.Forms.TextBox mHeaderBox;
  }
}
