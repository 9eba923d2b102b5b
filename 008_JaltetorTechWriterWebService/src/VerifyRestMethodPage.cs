using System;
using System.ComponentModel;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
	/// <summary>
	/// Wizard page for prompting for and testing a REST method's parameters prior to documenting.
	/// </summary>
	public partial class VerifyRestMethodPage : WizardPageBase
	{
		RestSource mSource;
		RestSourceMethod mMethod;
		string mResult;
		string mResponse;
		bool mVerified;
		int mOriginalHeight;
		int mOriginalWidth;
		int mOriginalButtonLeft;
		int mOriginalResponseBoxWidth;
		int mOriginalResponseBoxHeight;
		int mOriginalMessageLabelWidth;

		/// <summary>
		/// Gets a value indicating whether the wizard should skip this page; this page is never skipped.
		/// </summary>
		/// <value>Always <c>false</c>.</value>
		public bool Skip
		{
			get { return false; }
		}

		/// <summary>
		/// Initializes a new instance of the VerifyRestMethodPage class
		/// </summary>
		public VerifyRestMethodPage(RestSource source, RestSourceMethod method)
		{
			InitializeComponent();

			// Indicate background worker can be cancelled.
			mWorker.WorkerSupportsCancellation = true;
			Bind(source, method);
		}

		/// <summary>
		/// Binds the REST source object to the configuration controls on this page.
		/// </summary>
		/// <param name="source">The REST source information to bind.</param>
		/// <param name="method">The REST method information to bind.</param>
		/// <returns>None</returns>
		public void Bind(RestSource source, RestSourceMethod method)
		{
			mSource = source;
			mMethod = method;

			// Set wizard screen headings.
			Heading = "Verify REST Method";
			Summary = "Use the 'Test Settings' button to verify your REST method settings.";
		}

		/// <summary>
		/// Tests the REST method settings and displays the result along with a preview of the method's response.
		/// </summary>
		/// <param name="sender">The control that originated the event.</param>
		/// <returns>None</returns>
		private void mVerifyButton_Click(object sender, EventArgs e)
		{
			if (mSource != null)
			{
				// Cleared before the run so a failed test never leaves an earlier success in
				// place.
				mVerified = false;
				mResultLabel.Text = "Testing REST method settings and retrieving method information...";
				mVerifyButton.Enabled = false;
				mVerifyProgress.Active = true;
				mVerifyProgress.Visible = true;
				mWorker.RunWorkerAsync();
				// The click handler waits here for the worker, so it runs in order; DoEvents keeps
				// the page painting and the spinner turning in the meantime.
				while (mWorker.IsBusy)
				{
					System.Threading.Thread.Sleep(200);
					Application.DoEvents();
				}
				// Read only after the worker has stopped, so the fields it wrote are complete.
				mResponseBox.Text = mResponse;
				mResponseBox.Visible = mVerified;
				mResultLabel.Text = mResult;
				mErrorIcon.Visible = !mVerified;
				mSuccessIcon.Visible = mVerified;
				mMessageLabel.Visible = true;
				mMessageLabel.Text = mResult;
				mResultLabel.Text = mVerified ? "Testing succeeded." : "Testing failed.";
				// If we didn't succeed, extend height of textbox all the way to the bottom of the results window and allow multiple lines.
				// Otherwise give label some space to spill over.
				mMessageLabel.Height = mVerified ? 30 : mResponseBox.Height + (mResponseBox.Top - mMessageLabel.Top);
				mVerifyProgress.Active = false;
				mVerifyProgress.Visible = false;
				mVerifyButton.Enabled = true;
			}
		}


		/// <summary>
		///		Calls the REST method on the background thread and records the outcome of the test.
		/// </summary>
		private void mWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (mSource != null)
			{
				try
				{
					// Call the REST method and keep its response.
					string sError;
					// sError is not read; a failure is noticed only through a thrown
					// DataException.
					mResponse = mSource.Verify(mMethod, out sError);

					// Return success.
					mVerified = true;
					mResult = "A preview of the response from the method is shown below.";
				}
				catch (System.Data.DataException ex)
				{
					// Return an error.
					mResult = ex.Message;
					// The inner message, if there is one, replaces the outer one.
					if (ex.InnerException != null)
						mResult = ex.InnerException.Message;
				}
			}
		}

		/// <summary>
		/// Adjusts layout of response textbox, wizard button, and verification label based on change in form size.
		/// </summary>
		/// <param name="sender">The control that originated the event.</param>
		/// <returns>None</returns>
		private void VerifyConnectionPage_Resize(object sender, EventArgs e)
		{
			// Ensure size was already recorded for later computation.
			if (mOriginalHeight != 0)
			{
				// Compute change in height.
				int nXDiff, nYDiff;
				nYDiff = Height - mOriginalHeight;
				nXDiff = Width - mOriginalWidth;

				// Apply change to controls on form.
				mResponseBox.Height = mOriginalResponseBoxHeight + nYDiff;
				// Uses the same rule as the click handler so the label keeps its size relation to
				// the response box after a resize.
				mMessageLabel.Height = mVerified ? 30 : mResponseBox.Height + (mResponseBox.Top - mMessageLabel.Top);
				// The button moves with the width change so it stays at the right edge; the
				// response box and message label grow by the same amount.
				mVerifyButton.Left = mOriginalButtonLeft + nXDiff;
				mResponseBox.Width = mOriginalResponseBoxWidth + nXDiff;
				mMessageLabel.Width = mOriginalMessageLabelWidth + nXDiff;
			}
		}

		/// <summary>
		/// Resets visual settings when parent form changes.
		/// </summary>
		/// <param name="sender">The object that originated the event.</param>
		/// <param name="e">Additional event data.</param>
		private void VerifyConnectionPage_ParentChanged(object sender, EventArgs e)
		{
			// Ensure relevant boolean flags, labels, etc., are reset when parent page changes.
			mVerified = false;
			mResultLabel.Text = "";
			mErrorIcon.Visible = false;
			mSuccessIcon.Visible = false;
			mMessageLabel.Visible = false;
			mVerifyButton.Enabled = true;
			mVerifyProgress.Enabled = false;
			mVerifyProgress.Visible = false;
			mResponseBox.Visible = false;
			// Stops a test that may still be running so it cannot write results after the reset.
			mWorker.StopImmediately();
		}


		/// <summary>
		/// Stores form dimensions, position of buttons that should be dynamically updated upon form resizing.
		/// </summary>
		/// <param name="sender">The object that originated the event.</param>
		/// <param name="e">Additional event data.</param>
		private void VerifyConnectionPage_Layout(object sender, LayoutEventArgs e)
		{
			// Store original dimensions so we can dynamically resize as needed when form resizes.
			if (mOriginalHeight == 0)
			{
				mOriginalHeight = Height;
				mOriginalWidth = Width;
				mOriginalButtonLeft = mVerifyButton.Left;
				mOriginalResponseBoxWidth = mResponseBox.Width;
				mOriginalResponseBoxHeight = mResponseBox.Height;
				mOriginalMessageLabelWidth = mMessageLabel.Width;
			}
		}

		/// <summary>
		/// Called when the background worker thread completes; rethrows exception if one occurred.
		/// </summary>
		/// <param name="sender">The object originating the event.</param>
		/// <param name="e">Additional event data.</param>
		/// <returns>None</returns>
		private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Exceptions other than DataException reach this point in e.Error and are rethrown on
			// the UI thread wrapped in BackgroundException.
			if (e.Error != null)
				throw new BackgroundException(e.Error);
		}

		/// <summary>
		/// Called during page refresh; used to indicate whether or not the page contains valid data necessary for the wizard to continue.
		/// </summary>
		/// <returns><c>true</c> if contents are valid; otherwise, <c>false</c>.</returns>
		public override bool IsValid(bool suppressMessages)
		{
			// Ensure the user has tested the REST method settings.
			if (mVerified == false && suppressMessages == false)
				MessageBox.Show(Summary, "Testing not completed.", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return mVerified;
		}
	}
}
