using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.WebService
{
	/// <summary>
	/// Options user control for WSDL types
	/// </summary>
	public partial class TypeOptionsControl : UserControl, Common.IOptionsControl
	{
		int mOriginalTabWidth;
		int mOriginalTabHeight;
		int mOriginalButtonTop;
		IWebServiceReferenceSettings mSettings;

		/// <summary>
		/// Event raised when an option is changed. Used by the Options Editor to determine if any options have changed
		/// so that a prompt can be shown to save them.
		/// </summary>
		public event EventHandler<System.EventArgs> OptionChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="TypeOptionsControl"/> class.
		/// </summary>
		public TypeOptionsControl()
		{
			InitializeComponent();
			// The layout values must be stored before the first resize; once mOriginalTabWidth is
			// nonzero, the Layout handler records nothing more.
			if (mOriginalTabWidth == 0)
				WebServiceOptionsTab_Layout(this, null);	// Store original width and height data so we can change the link label positions later.
		}

		/// <summary>
		/// Returns the title of the option page.
		/// </summary>
		/// <returns>The title for the section.</returns>
		public string Heading
		{
			get { return "Types"; }
		}

		/// <summary>
		/// Returns the level (0, 1, 2, 3...) describing the option section to Options Editor UI.
		/// </summary>
		/// <returns>The level for the section.</returns>
		public int Level
		{
			get { return 1; }
		}

		/// <summary>
		/// Adjusts the position of the select/deselect controls when form is resized.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">Additional event data.</param>
		private void OptionsTab_Resize(object sender, System.EventArgs e)
		{
			// Before the original size is recorded, the difference would be taken from zero and
			// would push the buttons off the control.
			if (mOriginalTabWidth != 0)
			{
				// Compute change in height.
				int nYDiff = Height - mOriginalTabHeight;

				// Align select/deselect controls to bottom of existing border.
				mClearAllButton.Top = mOriginalButtonTop + nYDiff;
				// Both buttons share one stored top, so they move together and stay on the same
				// row as they were designed.
				mSelectAllButton.Top = mOriginalButtonTop + nYDiff;
			
			}
		}

		/// <summary>
		/// Bind all reference/documentation settings to their respective checkbox options so the user can choose which sections and ancillary information to display.
		/// </summary>
		/// <param name="project">Project object used to retrieve and bind output settings.</param>
		/// <returns>None</returns>
		public void Bind(Jaltetor.TechWriter.Common.Project project)
		{
			// Retrieve all type-specific properties.
			foreach (object oSettings in project.GetOutputSettings())
			{
				// Takes the first output settings object that implements
				// IWebServiceReferenceSettings; if none does, mSettings stays null and every
				// binding below binds to null.
				mSettings = oSettings as IWebServiceReferenceSettings;
				if (mSettings != null)
					break;
			}
			// Complex Types
			BindField(mIncludeComplexTypeComments,	"Checked", mSettings, "IncludeComplexTypeComments");
			BindField(mIncludeComplexTypeBaseType,	"Checked", mSettings, "IncludeComplexTypeBaseType");
			BindField(mIncludeComplexTypeReferences,"Checked", mSettings, "IncludeComplexTypeReferences");
			BindField(mIncludeComplexTypeRemarks,	"Checked", mSettings, "IncludeComplexTypeRemarks");
			BindField(mMergeComplexTypeTopics,		"Checked", mSettings, "MergeComplexTypeTopics");
			// Simple Types
			BindField(mIncludeSimpleTypeComments,	"Checked", mSettings, "IncludeSimpleTypeComments");
			BindField(mIncludeSimpleTypeBaseType,	"Checked", mSettings, "IncludeSimpleTypeBaseType");
			BindField(mIncludeSimpleTypeEnumerations,"Checked",mSettings, "IncludeSimpleTypeEnumerations");
			BindField(mIncludeSimpleTypeRestrictions,"Checked",mSettings, "IncludeSimpleTypeRestrictions");
			BindField(mIncludeSimpleTypeReferences, "Checked", mSettings, "IncludeSimpleTypeReferences");
			BindField(mIncludeSimpleTypeRemarks,	"Checked", mSettings, "IncludeSimpleTypeRemarks");
			BindField(mMergeSimpleTypeTopics,		"Checked", mSettings, "MergeSimpleTypeTopics");

		}

		/// <summary>
		/// Binds the controls in this control to their corresponding properties on the source object.
		/// </summary>
		/// <param name="control">The control to bind.</param>
		/// <param name="property">The property on the control to bind.</param>
		/// <param name="source">The source object to bind to.</param>
		/// <param name="member">The member on the source object to bind to.</param>
		void BindField(Control control, string property, object source, string member)
		{
			// Clearing first lets Bind run again for another project without adding a second
			// binding on the same Checked property, which would throw.
			control.DataBindings.Clear();
			// OnPropertyChanged writes each checkbox change to the settings object at once, so
			// Clear All and Select All update the settings too, not just the display.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// Unbinds the options from their corresponding controls and properties.
		/// </summary>
		/// <returns>None</returns>
		public void Unbind()
		{
			// Only the reference is dropped here; the DataBindings added in BindField stay on the
			// checkboxes.
			mSettings = null;
		}

		/// <summary>
		/// Raises the OptionChanged event in the Options Editor object.
		/// </summary>
		/// <param name="sender">The control that originated the event.</param>
		/// <returns>None</returns>
		private void OnOptionClick(object sender, System.EventArgs e)
		{
			OnOptionChanged(sender);
		}

		/// <summary>
		/// Raises the OptionChanged event in the Options Editor object.
		/// </summary>
		/// <param name="sender">The control that originated the event.</param>
		/// <returns>None</returns>
		void OnOptionChanged(object sender)
		{
			// The handler is checked first because no subscriber may be attached.
			if (OptionChanged != null)
				OptionChanged(sender, new EventArgs());
		}

		/// <summary>
		/// Stores original height/width for later layout changes.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">Additional event data.</param>
		private void WebServiceOptionsTab_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			// Only the first layout pass is stored; later passes happen at resized sizes and would
			// overwrite the baseline the resize math needs.
			if (mOriginalTabWidth == 0)
			{
				// Store original tab size, as well as location of controls we intend to change when the containing form is resized.
				mOriginalTabWidth = Width;
				mOriginalTabHeight = Height;
				// The stored top of Clear All also serves for Select All, since both start on the
				// same row.
				mOriginalButtonTop = mClearAllButton.Top;
			}

		}

		/// <summary>
		/// Deselects all checkboxes on the form.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">Additional event data.</param>
		private void mClearAllButton_Click(object sender, System.EventArgs e)
		{
			ProcessCheckboxes(Controls, false);
		}

		/// <summary>
		/// Selects all checkboxes on the form.
		/// </summary>
		/// <param name="sender">The object sending the event.</param>
		/// <param name="e">Additional event data.</param>
		private void mSelectAllButton_Click(object sender, System.EventArgs e)
		{
			ProcessCheckboxes(Controls, true);
		}

		/// <summary>
		/// Recurses through form controls and sets the Checked property of check boxes to the specified value.
		/// </summary>
		/// <param name="controls">The control collection to scan.</param>
		/// <param name="state">The value to apply to checkboxes.</param>
		/// <returns>None</returns>
		void ProcessCheckboxes(Control.ControlCollection controls, bool state)
		{
			// Walks nested containers, so checkboxes placed inside panels or group boxes are set
			// as well.
			foreach (Control c in controls)
			{
				CheckBox chk = c as CheckBox;
				// Setting Checked in code does not raise Click, so these bulk changes do not raise
				// OptionChanged.
				if (chk != null)
					chk.Checked = state;
				else if (c.Controls != null && c.Controls.Count > 0)
					ProcessCheckboxes(c.Controls, state);
			}
		}
	}
}
