/*
 * Wizard page that shows the installation ID and activation URL for manual activation. When the
 * current license is Full, it also shows the registered user name as the e-mail address to use.
 * The Layout handler records the starting size once, and after that Resize widens both read-only
 * boxes by the change in the page's width.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	public partial class ActivationManualPage : WizardPageBase
	{
		private int mOriginalHeight;
		private int mOriginalWidth;
		private int mOriginalBoxWidth;

		public ActivationManualPage()
		{
			InitializeComponent();

			mMachineIdBox.Text = MachineFingerPrint.Value(2);

			// If registering an evaluation license to full
			if (MainForm.License.LicenseType == LicenseType.Full)
			{
				mInstructions3.Visible = true;
				mEmailBox.Visible = true;

				// Set default values for the registered user
				mEmailBox.Text = MainForm.License.UserName;
			}
			else
			{
				mInstructions3.Visible = false;
				mEmailBox.Visible = false;
			}
		}

		#region Event Handlers

		private void ActivationOnlinePage_Resize(object sender, EventArgs e)
		{
			if (mOriginalHeight != 0)
			{
				int heightDelta = Height - mOriginalHeight;
				int widthDelta = Width - mOriginalWidth;
				// For example, a page 50 pixels wider than at its first layout makes both boxes 50
				// pixels wider than their designed width.
				mUrlBox.Width = mMachineIdBox.Width = mOriginalBoxWidth + widthDelta;
			}
		}

		private void ActivationOnlinePage_Layout(object sender, LayoutEventArgs e)
		{
			if (mOriginalHeight == 0)
			{
				// Set original height & width for resizing
				mOriginalHeight = Height;
				mOriginalWidth = Width;
				mOriginalBoxWidth = mUrlBox.Width;
			}
		}

		#endregion		
	}
}
