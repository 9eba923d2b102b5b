using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Panel that allows settings to be changed for a Section-type property in the layout
	/// </summary>
	public partial class LayoutSectionControl : UserControl
	{
		/// <summary>
		/// The heading to be displayed for the layout control
		/// </summary>
		public string SectionHeading
		{
			get { return mSectionHeading.Heading; }
			set { mSectionHeading.Heading = value; }
		}

		/// <summary>
		/// Create an instance of the control
		/// </summary>
		public LayoutSectionControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Bind settings for for the given property to the controls on the dialog
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="property"></param>
		/// <param name="isColumn">Adjust the display suitable for column options</param>
		public void Bind(LayoutSetting setting, LayoutProperty property, bool isColumn)
		{
			BindField(mOmitIfEmpty, "Checked", setting, "OmitMissing");
			BindField(mHeaderBox, "Text", setting, "Heading");
			// A null Heading means the default heading is used; any non-null value, even empty,
			// ticks the override box. Unticked, the cleared box writes null back.
			mHeaderBox.DataBindings[0].Parse += delegate(object sender, ConvertEventArgs e) { if (!mOverrideHeader.Checked) e.Value = null; };
			mOverrideHeader.Checked = setting.Heading != null;
			// Set here too, since an unchanged checkbox raises no CheckedChanged.
			mHeaderBox.Enabled = mOverrideHeader.Checked;

			// Column settings have no omit-if-empty option, so that checkbox is hidden.
			if (isColumn)
			{
				mOmitIfEmpty.Visible = false;
			}
		}

		/// <summary>
		/// Helper bind the control to the member using the specified data binding property
		/// </summary>
		/// <param name="control"></param>
		/// <param name="property"></param>
		/// <param name="source"></param>
		/// <param name="member"></param>
		private void BindField(Control control, string property, object source, string member)
		{
			// Clears existing bindings first, since adding a second binding for the same property
			// on a control throws. A null Heading shows as "" and stays null: Mono's text box raises
			// TextChanged when its handle is created, which would write "" back as an override.
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, true, DataSourceUpdateMode.OnPropertyChanged, "");
		}

		/// <summary>
		/// Enabled/disable the text box that holds the custom heading
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mOverrideHeader_CheckedChanged(object sender, EventArgs e)
		{
			mHeaderBox.Enabled = mOverrideHeader.Checked;
			// Clearing the text also clears the bound Heading (to null, through the binding's Parse
			// handler), so an unticked override leaves no custom heading text.
			if (!mHeaderBox.Enabled) mHeaderBox.Text = string.Empty;
		}
	}
}
