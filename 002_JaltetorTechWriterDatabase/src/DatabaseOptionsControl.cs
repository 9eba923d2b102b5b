/*
 * Options page that edits a project's DatabaseReferenceSettings. Bind finds that settings object
 * among the project's output settings, passes its layout settings to the layout control, and
 * data-binds the checkbox to ApplyDefinitionStyles. Clicking the checkbox raises OptionChanged.
 * Unbind drops the settings reference, so Bind must run again before the page is used.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database {
	public partial class DatabaseOptionsControl : UserControl, IOptionsControl {

		#region Declarations

		private DatabaseReferenceSettings mSettings;

		#endregion

		#region Construction

		public DatabaseOptionsControl() {
			InitializeComponent();
		}
		#endregion

		#region IOptionsControl Members

		public event EventHandler<EventArgs> OptionChanged;

		public string Heading {
			get { return "Database"; }
		}

		public int Level {
			get { return 0; }
		}

		public void Bind(Project project) {
			foreach (object obj in project.GetOutputSettings()) {
				// Each non-matching object sets mSettings to null, so the loop ends holding the
				// first DatabaseReferenceSettings found. The project must contain one, or the next
				// lines dereference null.
				if ((mSettings = obj as DatabaseReferenceSettings) != null)
					break;
			}

			// layout control
			OrderedDictionary<string, LayoutProperty> pairs = DatabaseLayoutFactory.GetDatabaseLayoutProperties();
			mDatabaseLayout.Bind(mSettings.DatabaseLayoutSettings, pairs, DatabaseLayoutFactory.GetDefaultDatabaseSettings(), false, false);

			BindField(mApplyDefinitionStyles, "Checked", mSettings, "ApplyDefinitionStyles");
		}

		public void Unbind() {
			mSettings = null;
		}

		/// <summary>
		/// Existing bindings are cleared first, because WinForms rejects a second binding to the
		/// same property when Bind runs again. OnPropertyChanged writes each change to the settings
		/// immediately.
		/// </summary>
		private void BindField(Control control, string property, object source, string member) {
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void OnOptionClick(object sender, EventArgs e) {
			OnOptionChanged(sender);
		}

		/// <summary>
		/// The clicked control is passed on as the sender, not this page.
		/// </summary>
		private void OnOptionChanged(object sender) {
			if (OptionChanged != null)
				OptionChanged(sender, new EventArgs());
		}

		#endregion
	}
}
