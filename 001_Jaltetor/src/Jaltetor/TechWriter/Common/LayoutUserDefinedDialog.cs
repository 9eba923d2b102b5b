using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Dialog for adding a user defined setting to the layout
	/// </summary>
	public partial class LayoutUserDefinedDialog : Form
	{
		private List<LayoutSetting> mSettings;
		private Dictionary<string, LayoutProperty> mPropertyMap;
		private LayoutSetting mOriginal;
		private LayoutSetting mCopy;

		/// <summary>
		/// Create an instance of the dialog
		/// </summary>
		public LayoutUserDefinedDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initialize the dialog for adding a new setting of the given property type
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="property"></param>
		public void Bind(LayoutSetting setting, LayoutProperty property, List<LayoutSetting> settings, Dictionary<string, LayoutProperty> propertyMap, bool isColumn, bool isDocumentOverview)
		{
			mOriginal = setting;
			mCopy = setting.Clone();
			mSettings = settings;
			mPropertyMap = propertyMap;

			mLayoutControl.Bind(mCopy, property, isColumn, isDocumentOverview);
		}

		/// <summary>
		/// Replace the original setting
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mOkayButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Validate the name defined for the user-supplied property
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LayoutUserDefinedDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// OK and closing the window both run these checks; only Cancel skips them, and each
			// failure sets e.Cancel to keep the dialog open.
			if (DialogResult != DialogResult.Cancel)
			{
				if (String.IsNullOrEmpty(mCopy.UserDefined))
				{
					MessageBox.Show("The name of your user-defined section cannot be blank.  Please specify a name.", "Invalid name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
					return;
				}
				if (mCopy.UserDefined.Contains(".")
					|| mCopy.UserDefined.Contains("+")
					|| mCopy.UserDefined.Contains(":"))
				{
					MessageBox.Show("The name of your user-defined section must not contain any of the following characters:  + . :", "Invalid name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
					return;
				}

				// A name equal to a built-in property key such as "Remarks" would clash with that
				// property, so it is refused.
				if (mPropertyMap.ContainsKey(mCopy.UserDefined))
				{
					MessageBox.Show("The name of your user-defined section is reserved.  Please choose a different name.", "Invalid name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
					return;
				}

				foreach (LayoutSetting setting in mSettings)
				{
					// The setting being edited is skipped by reference, so keeping its own name is
					// allowed.
					if (setting.PropertyType == "UserDefined" && setting != mOriginal && setting.UserDefined == mCopy.UserDefined)
					{
						MessageBox.Show("The name of your user-defined section is already in use.  Please choose a different name.", "Invalid name", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
						return;
					}
				}

				// Only these fields are copied back; any other change made on the clone is
				// discarded.
				mOriginal.UserDefined = mCopy.UserDefined;
				mOriginal.Heading = mCopy.Heading;
				mOriginal.OmitMissing = mCopy.OmitMissing;
				mOriginal.MakeSubtopic = mCopy.MakeSubtopic;
				mOriginal.BindToCommentTag = mCopy.BindToCommentTag;
				mOriginal.CommentTagName = mCopy.CommentTagName;
			}
		}

		/// <summary>
		/// Close the dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mCancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Custom dispose to cleanup resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}

}
