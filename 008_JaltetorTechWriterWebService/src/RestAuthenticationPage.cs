using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
	public partial class RestAuthenticationPage : WizardPageBase
	{
		#region Fields
		/// <summary>
		/// Wizard page for Basic sign-in details and custom HTTP headers of a sample request.
		/// </summary>
		private RestSourceMethod mMethod;
		private int mOriginalHeight;
		private int mOriginalWidth;

		#endregion

		#region Constructors

		public RestAuthenticationPage(RestSourceMethod method)
		{
			InitializeComponent();
			this.Heading = "Additional Sample Request Information";
			this.Summary = "Specify additional information for sample requests that require Basic Authentication or custom HTTP header values.";
			Bind(method);
		}
		#endregion
		#region Properties

		public bool Skip
		{
			get { return false; }
		}
		#endregion
		#region Operations


		/// <summary>
		/// Any AuthenticationMode other than null or "None" checks the box. Setting Checked fires
		/// CheckedChanged, which rewrites AuthenticationMode to "None" or "Basic" and enables or
		/// disables the panel. The grid is bound to the method's header list directly, so header
		/// edits go to that list.
		/// </summary>
		public void Bind(RestSourceMethod method)
		{
			if (method == null)
			{
				throw new ArgumentNullException("method");
			}
			this.mMethod = method;
			BindField(mUsername, "Text", method, "LoginUsername");
			BindField(mPassword, "Text", method, "LoginPassword");
			if ((method.AuthenticationMode != null) && (method.AuthenticationMode != "None"))
			{
				mRequiresAuthentication.Checked = true;
			}
			else
			{
				mRequiresAuthentication.Checked = false;
			}
			// Use the generic NameValue class for headers 
			mHttpHeadersGrid.AutoGenerateColumns = false;
			mHttpHeadersGrid.DataSource = method.HttpHeaders;
		}

		private void BindField(Control control,
			string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// Credentials are checked only when authentication is required; a whitespace-only username
		/// or password counts as missing.
		/// </summary>
		public override bool IsValid(bool suppressMessages)
		{
			if (mRequiresAuthentication.Checked)
			{
				if (mUsername.Text.Trim().Length == 0)
				{
					if (!suppressMessages)
					{
						MessageBox.Show(
							"Username must be specified.",
							"Missing Username",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					return false;
				}

				if (mPassword.Text.Trim().Length == 0)
				{
					if (!suppressMessages)
					{
						MessageBox.Show(
							"Password must be specified",
							"Missing Password",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					return false;
				}
			}
			// success
			return true;
		}
		#endregion

		#region Events
		/// <summary>
		/// Only computes the size change; no control is moved yet.
		/// </summary>
		private void RestAuthenticationPage_Resize(object sender, EventArgs e)
		{
			if (mOriginalHeight != 0)
			{
				Int32 heightDelta = this.Height - mOriginalHeight;
				Int32 widthDelta = this.Width - mOriginalWidth;
			}
		}

		private void RestAuthenticationPage_Load(object sender, EventArgs e)
		{
			mRequiresAuthentication.Focus();
		}

		private void RestAuthenticationPage_Layout(object sender, LayoutEventArgs e)
		{
			// save original sizes so that relayout on resize event is correct
			if (mOriginalHeight == 0)
			{
				mOriginalHeight = this.Height;
				mOriginalWidth = this.Width;
			}
		}

		/// <summary>
		/// Keeps AuthenticationMode in step with the box, so the stored mode is only ever "None" or
		/// "Basic" once the user toggles it.
		/// </summary>
		private void mRequiresAuthentication_CheckedChanged(object sender, EventArgs e)
		{
			mAuthenticationPanel.Enabled = mRequiresAuthentication.Checked;
			if (!mRequiresAuthentication.Checked)
			{
				mMethod.AuthenticationMode = "None";
			}
			else
			{
				mMethod.AuthenticationMode = "Basic";
			}
		}
		#endregion

		/// <summary>
		/// Add a new HTTP header to the service method.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mAddButton_Click(object sender, EventArgs e)
		{
			// Use the constructor to add new empty header name and value to the list
			mMethod.HttpHeaders.Add(new NameValue());
		}


		/// <summary>
		/// Remove the selected HTTP header from the service method.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mRemoveButton_Click(object sender, EventArgs e)
		{
			// Just use the grid current cell to remove the selected row from the list
			if (mHttpHeadersGrid.CurrentCell != null)
			{
				// The grid row index matches the list index because the grid is bound to this list
				// and cannot sort.
				mMethod.HttpHeaders.RemoveAt(mHttpHeadersGrid.CurrentCell.RowIndex);
			}
		}
	}
}
