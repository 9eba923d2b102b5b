/*
 * Edits a WebsiteSource's login settings as a wizard or property page. Bind wires six text boxes
 * to the source through two-way data bindings and sets the check box and radio buttons from its
 * AuthenticationMode string. The CheckedChanged handlers then write "None", "Basic" or "Form" back
 * to that source and enable or disable the matching panels. IsValid checks the login URL and, for
 * form login, opens the source's browser. The Layout handler records the first size, and Resize
 * uses it to stretch the URL boxes.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
	public partial class AuthenticationOptionsPage : UserControl, IPropertyControl
	{
		private WebsiteSource mSource = null;

		/// <summary>
		/// Zero means the first layout has not been seen yet, so Resize does nothing until Layout
		/// has filled these in.
		/// </summary>
		private int mOriginalHeight = 0;
		private int mOriginalWidth = 0;
		private int mOriginalLoginPageWidth = 0;

		private string mHeading;
		private string mSummary = null;

		// Wizard Page Properties
		public string Heading
		{
			get { return mHeading; }
			set { mHeading = value; }
		}

		public string Summary
		{
			get { return mSummary; }
			set { mSummary = value; }
		}

		public bool Skip
		{
			get { return false; }
		}

		/// <summary>
		/// The call to Bind resolves to the WebsiteSource overload, so a null source throws here.
		/// </summary>
		public AuthenticationOptionsPage(GenericSource source)
		{
			this.InitializeComponent();
			this.Heading = "Setup Authentication";
			this.Summary = "Specify login information for authenticated websites.";
			this.Bind(source);
		}

		public void Bind(Project project, Source source)
		{
			// A source that is not a WebsiteSource becomes null and makes the overload throw
			// ArgumentNullException.
			this.Bind(source as WebsiteSource);
		}

		public void Bind(WebsiteSource source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			mSource = source;

			this.BindField(mUsername, "Text", mSource, "LoginUsername");
			this.BindField(mPassword, "Text", mSource, "LoginPassword");
			this.BindField(mLoginPage, "Text", mSource, "LoginPage");
			this.BindField(mLogoutPage, "Text", mSource, "LogoutPage");
			this.BindField(mUsernameElement, "Text", mSource, "LoginUsernameElement");
			this.BindField(mPasswordElement, "Text", mSource, "LoginPasswordElement");

			// A null mode is treated like "None". Any other value checks the box but leaves the
			// radio buttons in their current state.
			if (source.AuthenticationMode != null && source.AuthenticationMode != "None")
			{
				// Because the mode is already set, the handler this fires does not overwrite it.
				mRequiresAuthentication.Checked = true;

				if (source.AuthenticationMode == "Basic")
				{
					mUseBasicAuthentication.Checked = true;
				}
				else if (source.AuthenticationMode == "Form")
				{
					mUseFormAuthentication.Checked = true;
				}
			}
			else
			{
				mRequiresAuthentication.Checked = false;
			}
		}

		private void BindField(Control control, string property, object source, string member)
		{
			// Clearing first lets Bind run again on the same control, because adding a second
			// binding for the same property throws.
			control.DataBindings.Clear();
			// OnPropertyChanged pushes each keystroke into the source, without waiting for
			// validation or focus loss.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		public bool IsValid(bool suppressMessages)
		{
			if (mRequiresAuthentication.Checked)
			{
				if (mLoginPage.Text.Trim().Length == 0)
				{
					if (!suppressMessages)
					{
						MessageBox.Show("Login Page URL must be specified.", "Missing Login Page", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					return false;
				}

				// The check is on the untrimmed text and is case-sensitive, so "HTTP:" fails.
				if (!mLoginPage.Text.StartsWith("http:") && !mLoginPage.Text.StartsWith("https:"))
				{
					if (!suppressMessages)
					{
						MessageBox.Show("Login Page URL must start with either http: or https:.", "Invalid LoginPage URL",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					return false;
				}

				if (mRequiresAuthentication.Checked && mUseFormAuthentication.Checked)
				{
					try
					{
						GenericSource source = mSource as GenericSource;

						if (source != null)
						{
							// For form login, a DataException from opening the browser fails
							// validation with its message. With suppressMessages set, the result
							// is the same but no dialog is shown.
							source.OpenBrowser(false);
						}
					}
					catch (DataException ex)
					{
						if (!suppressMessages)
						{
							MessageBox.Show(ex.Message, "Invalid Login Page", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						return false;
					}
				}
			}

			return true;
		}

		private void AuthenticationOptionsPage_Resize(object sender, EventArgs e)
		{
			if (mOriginalHeight != 0)
			{
				int newHeight = this.Height;
				int newWidth = this.Width;

				// For example, if the control was laid out at width 521 and is resized to 621,
				// extra is 100, and both URL boxes become their recorded width plus 100.
				int extra = newWidth - mOriginalWidth;

				mLoginPage.Width = mOriginalLoginPageWidth + extra;
				// The logout box is also sized from the login box's recorded width.
				mLogoutPage.Width = mOriginalLoginPageWidth + extra;
			}
		}

		private void AuthenticationOptionsPage_Load(object sender, EventArgs e)
		{
		}

		private void AuthenticationOptionsPage_Layout(object sender, LayoutEventArgs e)
		{
			if (mOriginalHeight == 0)
			{
				mOriginalHeight = this.Height;
				mOriginalWidth = this.Width;
				mOriginalLoginPageWidth = mLoginPage.Width;
			}
		}


		private void mLoginPage_Leave(object sender, EventArgs e)
		{
			mLoginPage.Text = mLoginPage.Text.Trim();
		}

		private void mUseBasicAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			if (mUseBasicAuthentication.Checked)
			{
				mSource.AuthenticationMode = "Basic";
			}
		}

		private void mRequiresAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			// Turning authentication off writes "None". Turning it back on from "None" writes
			// the mode of the selected radio button.
			mAuthenticationPanel.Enabled = mRequiresAuthentication.Checked;
			if (!mRequiresAuthentication.Checked)
			{
				mSource.AuthenticationMode = "None";
			}
			else if (mSource.AuthenticationMode == null || mSource.AuthenticationMode == "None")
			{
				// Only the handler whose radio button is checked writes a mode. Calling both also
				// syncs the form panel's Enabled state.
				mUseBasicAuthentication_CheckedChanged(sender, e);
				mUseFormAuthentication_CheckedChanged(sender, e);
			}
		}

		private void mUseFormAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			mFormAuthenticationPanel.Enabled = mUseFormAuthentication.Checked;
			if (mUseFormAuthentication.Checked)
			{
				mSource.AuthenticationMode = "Form";
			}
		}
	}
}
