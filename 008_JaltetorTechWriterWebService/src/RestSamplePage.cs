/*
 * Edits a REST method's sample request as a wizard page. The request URL, content path and content
 * type boxes are two-way bound to RestSourceMethod properties, and each edit is written back as it
 * happens. Bind turns the content fields on only for POST or PUT, and IsValid checks the URL and,
 * when enabled, the content path. The first Layout event records the starting sizes, and Resize
 * later uses them to widen the text boxes and hint and to move the Select button by the change in
 * page width.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
	public partial class RestSamplePage : WizardPageBase
	{
		#region Fields
		/// <summary>
		/// Method whose properties the bound controls edit; set by Bind, and also written through
		/// directly when a file is picked.
		/// </summary>
		private RestSourceMethod mMethod;

		/// <summary>
		/// The mOriginal fields are captured once on the first Layout; a zero height means they are
		/// not captured yet, and Resize skips its work until then.
		/// </summary>
		private int mOriginalHeight;
		private int mOriginalWidth;
		private int mOriginalFileWidth;
		private int mOriginalHintWidth;
		private int mOriginalSampleContentWidth;
		private int mOriginalContentPathSelectButtonLeft;
		#endregion

		#region Constructors

		public RestSamplePage(RestSourceMethod method)
		{
			// Must run before Bind, because Bind attaches data bindings to the controls this
			// creates.
			InitializeComponent();
			this.Heading = "Test Request and Response";
			this.Summary = "Specify a test request that can be used to retrieve a response from your method.";
			Bind(method);
		}
		#endregion
		#region Properties
		public bool Skip
		{
			get { return false; }
		}
		#endregion
		#region Methods
		/// <summary>
		/// A null method throws. Calling Bind again rebinds every field to the new method, because
		/// BindField clears old bindings first. The HttpMethod comparison is case-sensitive, so
		/// "post" leaves the content fields disabled. Both branches set Enabled explicitly, so
		/// rebinding from a POST to a GET method disables them again.
		/// </summary>
		public void Bind(RestSourceMethod method)
		{
			if (method == null)
			{
				throw new ArgumentNullException("method");
			}
			this.mMethod = method;
			BindField(mSampleContentPath, "Text", mMethod, "SampleContentPath");
			BindField(mSampleUrl, "Text", mMethod, "SampleUrl");
			BindField(mContentType, "Text", mMethod, "SampleContentType");
			// test request content is only applicable for POST and PUT methods
			if ((mMethod.HttpMethod == "POST") || (mMethod.HttpMethod == "PUT"))
			{
				mSampleContentPath.Enabled = true;
				mSampleContentPathLabel.Enabled = true;
				mContentPathSelectButton.Enabled = true;
				mContentType.Enabled = true;
				mContentTypeLabel.Enabled = true;
			}
			else
			{
				mSampleContentPath.Enabled = false;
				mSampleContentPathLabel.Enabled = false;
				mContentPathSelectButton.Enabled = false;
				mContentType.Enabled = false;
				mContentTypeLabel.Enabled = false;
			}
		}

		/// <summary>
		/// Clearing first keeps a repeated Bind from adding a second binding to the same property,
		/// which DataBindings.Add rejects. OnPropertyChanged pushes each keystroke into the source
		/// instead of waiting for validation.
		/// </summary>
		private void BindField(Control control,
			string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}
		#endregion
		#region Events
		private void RestSamplePage_Resize(object sender, EventArgs e)
		{
			if (mOriginalHeight != 0)
			{
				Int32 heightDelta = this.Height - mOriginalHeight;
				Int32 widthDelta = this.Width - mOriginalWidth;
				// Example: the page grows from 451 to 551 wide, so widthDelta is 100; the URL box
				// goes from 427 to 527 and the Select button's left edge from 380 to 480.
				mSampleContentPath.Width = mOriginalSampleContentWidth + widthDelta;
				mContentPathSelectButton.Left = mOriginalContentPathSelectButtonLeft + widthDelta;
				mSampleUrl.Width = mOriginalFileWidth + widthDelta;
				mSampleHint.Width = mOriginalHintWidth + widthDelta;
			}
		}

		private void RestSamplePage_Load(object sender, EventArgs e)
		{
			mSampleUrl.Focus();
		}

		private void RestSamplePage_Layout(object sender, LayoutEventArgs e)
		{
			// save original sizes so that relayout on resize event is correct
			if (mOriginalHeight == 0)
			{
				mOriginalHeight = this.Height;
				mOriginalWidth = this.Width;
				mOriginalFileWidth = mSampleUrl.Width;
				mOriginalHintWidth = mSampleHint.Width;
				mOriginalSampleContentWidth = mSampleContentPath.Width;
				mOriginalContentPathSelectButtonLeft = mContentPathSelectButton.Left;
			}
		}
		#endregion

		#region Operations
		/// <summary>
		/// Checks run in order and stop at the first failure, so at most one message is shown.
		/// Whitespace-only text counts as empty. The content check follows Enabled, which Bind sets
		/// only for POST and PUT.
		/// </summary>
		public override bool IsValid(bool suppressMessages)
		{
			if (mSampleUrl.Text.Trim().Length == 0)
			{
				if (!suppressMessages)
				{
					MessageBox.Show(
						"Request URL must be specified.",
						"Missing Request URL",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}
			if ((mSampleContentPath.Enabled) && (mSampleContentPath.Text.Trim().Length == 0))
			{
				if (!suppressMessages)
				{
					MessageBox.Show(
						"POST and PUT methods must include request content.",
						"Missing Request Content",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return false;
			}
			// success
			return true;
		}

		private void mContentPathSelectButton_Click(object sender, EventArgs e)
		{
			DialogResult result = mOpenFileDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				// Assigning Text sends the path to mMethod through the binding; OnTextChanged then
				// raises this page's own TextChanged event.
				mSampleContentPath.Text = mOpenFileDialog.FileName;
				this.OnTextChanged(new EventArgs());
			}
		}
		#endregion
	}
}
