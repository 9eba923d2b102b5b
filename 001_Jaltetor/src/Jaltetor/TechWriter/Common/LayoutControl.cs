/*
 * Shows a checkbox list of layout properties and keeps a caller's list of LayoutSetting objects in
 * step with what is checked. Bind loads the properties into a map keyed by PropertyType and calls
 * BindList, which builds the boxes, ties each checked box to its setting through Tag and sizes the
 * control to fit. Checking a box creates a setting from the defaults and inserts it by
 * DefaultOrder; unchecking removes it. The advanced dialog, Select All and Clear All also act on
 * that same shared list, and Bind must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Jaltetor.TechWriter.Common
{
	public partial class LayoutControl : UserControl
	{
		List<LayoutSetting> mSettings;
		List<LayoutSetting> mDefaultSettings;
		Dictionary<string, LayoutProperty> mPropertyMap;
		bool mIsListing;
		bool mIsDocumentOverview;
		string mAdvancedDialogCaption;

		/// <summary>
		/// Width of each checkbox; BindList also uses it to work out how many columns fit.
		/// </summary>
		int mItemWidth = 160;

		public string AdvancedDialogCaption
		{
			get
			{
				return mAdvancedDialogCaption;
			}
			set
			{
				mAdvancedDialogCaption = value;
			}
		}

		public LayoutControl()
		{
			InitializeComponent();
            mPropertyMap = new Dictionary<string,LayoutProperty>();
		}

		/// <summary>
		/// The settings list is kept by reference, not copied, so the caller sees every change.
		/// Dictionary.Add throws if two properties share a PropertyType.
		/// </summary>
		public void Bind(List<LayoutSetting> settings, OrderedDictionary<string, LayoutProperty> properties, List<LayoutSetting> defaultSettings, bool isListing = false, bool isDocumentOverview = false)
		{
			mSettings = settings;
			mDefaultSettings = defaultSettings;
			mIsListing = isListing;
			mIsDocumentOverview = isDocumentOverview;
			mPropertyMap.Clear();
			foreach(LayoutProperty property in properties.Values)
				mPropertyMap.Add(property.PropertyType, property);
			BindList();
		}

		public string IncludeLabel
		{
			get
			{
				return mIncludeLabel.Text;
			}
			set
			{
				mIncludeLabel.Text = value;
			}
		}

		/// <summary>
		/// Always reports false; the setter ignores its value.
		/// </summary>
		public bool IsGrid
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// Rebuilds every box from mSettings: standard properties first, then one checked box per
		/// user-defined setting, then the UserDefined entry last in italics.
		/// </summary>
		private void BindList()
		{
			mToolTip.RemoveAll();
			mPropertyList.Controls.Clear();
			CheckBox item;
			foreach (LayoutProperty property in mPropertyMap.Values)
			{
				if (property.PropertyType != "UserDefined")
				{
					item = CreatePropertyItem(property.PropertyType, property.Caption);
					mPropertyList.Controls.Add(item);
				}
			}

			CheckBox checkBox;
			foreach (LayoutSetting setting in mSettings)
			{
				if (!String.IsNullOrEmpty(setting.UserDefined))
				{
					checkBox = CreatePropertyItem(setting.UserDefined, setting.UserDefined);
					checkBox.Tag = setting;
					checkBox.Checked = true;
					mPropertyList.Controls.Add(checkBox);
					mToolTip.SetToolTip(checkBox, checkBox.Text + " (User Defined)");
				}
				else
				{
					// Find searches only direct children, and a setting is bound only when exactly
					// one box has its name.
					Control[] matchedControls = mPropertyList.Controls.Find(setting.PropertyType, false);
					checkBox = (matchedControls.Length == 1)? matchedControls[0] as CheckBox: null;
					if (checkBox != null)
					{
						checkBox.Tag = setting;
						checkBox.Checked = true;
					}
				}
			}

			CheckBox userCheck;
			foreach (LayoutProperty property in mPropertyMap.Values)
			{
				if (property.PropertyType == "UserDefined")
				{
					userCheck = CreatePropertyItem(property.PropertyType, property.Caption + " ...");
					userCheck.Font = new Font(userCheck.Font, FontStyle.Italic);
					mPropertyList.Controls.Add(userCheck);
				}
			}
			// Handlers are attached only after the initial Checked values are set, so building the
			// list does not add or remove settings.
			foreach(CheckBox check in mPropertyList.Controls)
			{
				check.CheckedChanged += new EventHandler(item_CheckedChanged);
			}
			{
				// Columns that fit: 500 / 164 gives 3.04, floored to 3; ten boxes then need
				// ceil(10 / 3) = 4 rows of 25 pixels plus the label and button panel.
				double width = Math.Floor(MaximumSize.Width/(mItemWidth + 4f /*margins and paddings*/));
				MaximumSize = new Size(Width, Convert.ToInt32(Math.Ceiling(mPropertyList.Controls.Count/width))*25 + mIncludeLabel.Height + mAdvancedPanel.Height + 4 /*borders*/);
				Height = MaximumSize.Height;
			}
		}

		private CheckBox CreatePropertyItem(string name, string text)
		{
			return new CheckBox()
			{
				Padding = new System.Windows.Forms.Padding(4, 0, 0, 0),
				Margin = new System.Windows.Forms.Padding(4, 0, 0, 0),
				Width = mItemWidth,
				Text = text,
				Name = name
			};
		}

		/// <summary>
		/// Spreads the gap from 100 evenly: widths 30, 30, 30 get 3 each, and the last takes the
		/// leftover 1, giving 33, 33, 34. A total of 120 yields shares of -6 and the last column
		/// absorbs the remaining -2.
		/// </summary>
		public static void AdjustColumnWidths(List<LayoutSetting> columns)
		{
            if (columns.Count == 0)
			{
				return;
			}
			int totalWidth = 0;
			foreach (LayoutSetting layoutSetting in columns)
			{
				totalWidth = totalWidth + layoutSetting.Width;
			}
			if (totalWidth != 100)
			{
				int width = 100 - totalWidth;
				int share = width / columns.Count;
				foreach (LayoutSetting layoutSetting in columns)
				{
					layoutSetting.Width += share;
					width -= share;
				}
				columns[columns.Count - 1].Width += width;
			}
		}

		private void item_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox item = sender as CheckBox;
			if (item != null)
			{
				LayoutSetting baseSetting = item.Tag as LayoutSetting;
				// A box holding a setting in Tag was checked before, so this change is an uncheck.
				if (baseSetting != null)
				{
					mSettings.Remove(baseSetting);
					if (!String.IsNullOrEmpty(baseSetting.UserDefined))
					{
						// Rebinding drops the box of a removed user-defined setting.
						BindList();
					}
					item.Tag = null;
				}
				else
				{
					//check if this is a user defined column
					LayoutProperty property = mPropertyMap[item.Name];
					// Each setting in mSettings must have a PropertyType that is a key of
					// mPropertyMap, or the lookups below throw.
					item.Tag = baseSetting = property.CreateSetting(mDefaultSettings);
					if (property.PropertyType == "UserDefined")
					{
						LayoutUserDefinedDialog dialog = new LayoutUserDefinedDialog();
						dialog.Bind(baseSetting, property, mSettings, mPropertyMap, mIsListing, mIsDocumentOverview);
						DialogResult result = dialog.ShowDialog();
						dialog.Dispose();
						if (result != System.Windows.Forms.DialogResult.OK)
						{
							// A cancelled dialog leaves nothing added; rebinding clears the check
							// from the UserDefined box.
							BindList();
							return;
						}
					}
					if (mIsListing)
					{
						//temporarly make it equal to even space grid until we get it back from the user
						baseSetting.Width = 100 / (mSettings.Count + 1);
					}
					for (int i = 0; i < mSettings.Count; i++)
					{
						LayoutSetting checkSetting = mSettings[i];
						LayoutProperty checkProperty = mPropertyMap[checkSetting.PropertyType];
						// Inserting before the first setting with a higher DefaultOrder keeps the
						// list ordered; with no such setting it is appended.
						if (checkProperty.DefaultOrder > property.DefaultOrder)
						{
							mSettings.Insert(i, baseSetting);
							baseSetting = null;
							break;
						}
					}
					if (baseSetting != null)
						mSettings.Add(baseSetting);
					if (property.PropertyType == "UserDefined")
					{
						BindList();
					}
				}
			}
			if (mIsListing)
			{
				AdjustColumnWidths(mSettings);
			}
		}

		private void mAdvancedButton_Click(object sender, EventArgs e)
		{
			LayoutDialog dialog = new LayoutDialog(mIsListing);
			dialog.Bind(mSettings, mPropertyMap, mAdvancedDialogCaption);
			dialog.ShowDialog();
			dialog.Dispose();
			// Rebuilds the boxes from mSettings as it stands after the dialog closes.
			BindList();
		}

		private void mClearAllButton_Click(object sender, EventArgs e)
		{
			ProcessCheckboxes(Controls, false);
		}

		private void mSelectAllButton_Click(object sender, EventArgs e)
		{
			ProcessCheckboxes(Controls, true);
		}

		void ProcessCheckboxes(Control.ControlCollection controls, bool state)
		{
			CheckBox item;
			// Setting Checked can run BindList, which clears and refills the child collection, so
			// the loop walks a copy.
			Control[] snapshot = new Control[controls.Count];
			controls.CopyTo(snapshot, 0);
			foreach (Control control in snapshot)
			{
				item = control as CheckBox;
				// The UserDefined box is skipped so Select All does not open its dialog;
				// containers are searched recursively.
				if (item != null && item.Name != "UserDefined")
				{
					item.Checked = state;
				}
				else if (control.Controls != null && control.Controls.Count > 0)
				{
					ProcessCheckboxes(control.Controls, state);
				}
			}
		}
	}
}
