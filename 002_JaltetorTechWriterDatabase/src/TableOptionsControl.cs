/*
 * Shows the table options of a project's database reference settings. Bind takes the first
 * DatabaseReferenceSettings found among the project's output settings and binds the topic and
 * summary layout editors to its table layouts, with factory defaults. It also ties two check boxes
 * to its flags. Clicking either check box raises OptionChanged.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public partial class TableOptionsControl : UserControl, IOptionsControl
	{
		private DatabaseReferenceSettings mSettings;

		public string Heading
		{
			get { return "Tables"; }
		}

		public int Level
		{
			get { return 1; }
		}

		public event EventHandler<EventArgs> OptionChanged;
		public TableOptionsControl()
		{
			InitializeComponent();
		}

		public void Bind(Project project)
		{
			foreach (object o in project.GetOutputSettings())
			{
				mSettings = o as DatabaseReferenceSettings;
				// Bind needs at least one such setting; if none is found, mSettings is null when
				// the layouts are bound below.
				if (mSettings != null) { break; }
			}

			OrderedDictionary<string, LayoutProperty> properties = DatabaseLayoutFactory.GetTableLayoutProperties();

			mTopicLayout.Bind(mSettings.TableLayoutSettings, properties, DatabaseLayoutFactory.GetDefaultTableSettings(), false, false);
			mSummaryLayout.Bind(mSettings.TableSummaryLayoutSettings, DatabaseLayoutFactory.GetTableSummaryLayoutProperties(), DatabaseLayoutFactory.GetDefaultTableSummarySettings(), false, false);
			BindField(mSortTableColumns, "Checked", mSettings, "SortTableColumns");
			BindField(mMergeTableTopics, "Checked", mSettings, "MergeTableTopics");
		}
		 
		public void Unbind()
		{
			// Only the reference is dropped; the check box data bindings added in Bind stay in
			// place.
			mSettings = null;
		}

		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void OnOptionClick(object sender, EventArgs e)
		{
			OnOptionChanged(sender);
		}

		private void OnOptionChanged(object sender)
		{
			// The sender is the clicked check box, passed through unchanged to listeners.
			if (OptionChanged != null) { OptionChanged.Invoke(sender, new EventArgs()); }
		}
	}
}
