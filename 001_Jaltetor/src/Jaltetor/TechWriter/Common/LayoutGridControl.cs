using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Options of a grid section (a listing with columns): which columns it shows and their
    /// widths, omit-if-empty and a heading override. Built like LayoutListControl, but its layout
    /// is bound as a listing, so column widths are kept adding up to 100.
    /// </summary>
    public class LayoutGridControl : UserControl
    {
        private OptionGroupControl mGridHeading;
        private LayoutControl mGridLayout;
        private OptionGroupControl mOtherHeading;
        private Panel mOtherOptions;
        private CheckBox mOmitIfEmpty;
        private CheckBox mOverrideHeader;
        private TextBox mHeaderBox;

        public LayoutGridControl()
        {
            mGridHeading = new OptionGroupControl { Dock = DockStyle.Top, Heading = "Grid Options" };
            mGridLayout = new LayoutControl { Dock = DockStyle.Top, BackColor = System.Drawing.Color.Transparent, IncludeLabel = "Include the following columns",
                Margin = new Padding(0), MaximumSize = new System.Drawing.Size(350, 200), Padding = new Padding(0, 18, 0, 0), Size = new System.Drawing.Size(350, 42) };
            mOtherHeading = new OptionGroupControl { Dock = DockStyle.Top, Heading = "Other Options" };
            mOmitIfEmpty = new CheckBox { AutoSize = true, Location = new System.Drawing.Point(4, 6), Text = "Omit this grid section if it is empty" };
            mOverrideHeader = new CheckBox { Location = new System.Drawing.Point(4, 29), Size = new System.Drawing.Size(164, 17), Text = "Override default header with" };
            mHeaderBox = new TextBox { Location = new System.Drawing.Point(169, 27), Size = new System.Drawing.Size(172, 20) };
            mOverrideHeader.CheckedChanged += mOverrideHeader_CheckedChanged;
            mOtherOptions = new Panel { Dock = DockStyle.Top, Height = 62 };
            mOtherOptions.Controls.AddRange(new Control[] { mOverrideHeader, mHeaderBox, mOmitIfEmpty });
            AutoScroll = true;
            Controls.AddRange(new Control[] { mOtherOptions, mOtherHeading, mGridLayout, mGridHeading });
            Size = new System.Drawing.Size(432, 185);
            // Set once the children are in, so that Mono scales them with the font as it does the designer-built controls.
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
        }

        public string ListingHeading
        {
            get { return mGridHeading.Heading; }
            set
            {
                mGridHeading.Heading = value;
                mGridLayout.AdvancedDialogCaption = "Advanced " + value;
            }
        }

        public void Bind(LayoutSetting setting, LayoutProperty property)
        {
            mGridLayout.Bind(setting.Settings, property.Properties, null, true, false);
            BindField(mOmitIfEmpty, "Checked", setting, "OmitMissing");
            BindField(mHeaderBox, "Text", setting, "Heading");
            // Unticked, the cleared box writes null back: the default header.
            mHeaderBox.DataBindings[0].Parse += delegate(object sender, ConvertEventArgs e) { if (!mOverrideHeader.Checked) e.Value = null; };
            // A null Heading means the default header is used; set after the binding, as in the list control.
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

        private void mOverrideHeader_CheckedChanged(object sender, System.EventArgs e)
        {
            mHeaderBox.Enabled = mOverrideHeader.Checked;
            if (!mHeaderBox.Enabled)
                mHeaderBox.Text = string.Empty;
        }
    }
}
