/*
 * Lets the user reorder layout settings in a grid and edit the selected one in an options control
 * on the right. Bind must run before the dialog is used: it keeps the caller's settings list and
 * reorders it in place, so grid row i always matches mSettings[i]. The constructor flag picks
 * listing mode, where a width column is shown and closing is blocked until the widths total 100.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
	public class LayoutDialog : Form
	{
		private IContainer components;
		private Panel mHeadingPanel;
		private Label mSummary;
		private Label mHeading;
		private SplitContainer mLayoutSplitter;
		private DevComponents.DotNetBar.Controls.DataGridViewX mLayoutGrid;
		private DataGridViewTextBoxColumn mCurrentName;
		private DataGridViewTextBoxColumn mCurrentWidth;
		private DataGridViewTextBoxColumn Property;
		private GroupBox mSeparator2;
		private Button mDownButton;
		private Button mOkayButton;
		private Button mUpButton;
		private Label mCurrentLabel;
		private GroupBox groupBox1;
		/// <summary>
		/// The caller's list, reordered in place; its order is the result of the dialog.
		/// </summary>
		private List<LayoutSetting> mSettings;
		/// <summary>
		/// Looked up by PropertyType; every setting's type must be a key, or BindGrid throws
		/// KeyNotFoundException.
		/// </summary>
		private Dictionary<string, LayoutProperty> mPropertyMap;
		private bool mIsListing;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mHeadingPanel = new System.Windows.Forms.Panel();
            this.mSummary = new System.Windows.Forms.Label();
            this.mHeading = new System.Windows.Forms.Label();
            this.mLayoutSplitter = new System.Windows.Forms.SplitContainer();
            this.mLayoutGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.mCurrentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mCurrentWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Property = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mSeparator2 = new System.Windows.Forms.GroupBox();
            this.mDownButton = new System.Windows.Forms.Button();
            this.mOkayButton = new System.Windows.Forms.Button();
            this.mUpButton = new System.Windows.Forms.Button();
            this.mCurrentLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.mHeadingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mLayoutSplitter)).BeginInit();
            this.mLayoutSplitter.Panel1.SuspendLayout();
            this.mLayoutSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mLayoutGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // mHeadingPanel
            // 
            this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mHeadingPanel.Controls.Add(this.mSummary);
            this.mHeadingPanel.Controls.Add(this.mHeading);
            this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
            this.mHeadingPanel.Name = "mHeadingPanel";
            this.mHeadingPanel.Size = new System.Drawing.Size(576, 58);
            this.mHeadingPanel.TabIndex = 115;
            // 
            // mSummary
            // 
            this.mSummary.Location = new System.Drawing.Point(29, 26);
            this.mSummary.Name = "mSummary";
            this.mSummary.Size = new System.Drawing.Size(500, 27);
            this.mSummary.TabIndex = 1;
            this.mSummary.Text = "Adjust the display order and other properties that control how the documentation " +
    "is generated.";
            // 
            // mHeading
            // 
            this.mHeading.AutoSize = true;
            this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mHeading.Location = new System.Drawing.Point(14, 9);
            this.mHeading.Name = "mHeading";
            this.mHeading.Size = new System.Drawing.Size(81, 13);
            this.mHeading.TabIndex = 0;
            this.mHeading.Text = "Topic Layout";
            // 
            // mLayoutSplitter
            // 
            this.mLayoutSplitter.Location = new System.Drawing.Point(8, 90);
            this.mLayoutSplitter.Name = "mLayoutSplitter";
            // 
            // mLayoutSplitter.Panel1
            // 
            this.mLayoutSplitter.Panel1.Controls.Add(this.mLayoutGrid);
            // 
            // mLayoutSplitter.Panel2
            // 
            this.mLayoutSplitter.Panel2.AutoScroll = true;
            this.mLayoutSplitter.Size = new System.Drawing.Size(556, 287);
            this.mLayoutSplitter.SplitterDistance = 187;
            this.mLayoutSplitter.TabIndex = 119;
            // 
            // mLayoutGrid
            // 
            this.mLayoutGrid.AllowUserToAddRows = false;
            this.mLayoutGrid.AllowUserToDeleteRows = false;
            this.mLayoutGrid.AllowUserToResizeColumns = false;
            this.mLayoutGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mLayoutGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mLayoutGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mLayoutGrid.ColumnHeadersVisible = false;
            this.mLayoutGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mCurrentName,
            this.mCurrentWidth,
            this.Property});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mLayoutGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.mLayoutGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLayoutGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mLayoutGrid.EnableHeadersVisualStyles = false;
            this.mLayoutGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.mLayoutGrid.HighlightSelectedColumnHeaders = false;
            this.mLayoutGrid.Location = new System.Drawing.Point(0, 0);
            this.mLayoutGrid.MultiSelect = false;
            this.mLayoutGrid.Name = "mLayoutGrid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mLayoutGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.mLayoutGrid.RowHeadersVisible = false;
            this.mLayoutGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mLayoutGrid.Size = new System.Drawing.Size(187, 287);
            this.mLayoutGrid.TabIndex = 37;
            this.mLayoutGrid.CurrentCellChanged += new System.EventHandler(this.mLayoutGrid_CurrentCellChanged);
            // 
            // mCurrentName
            // 
            this.mCurrentName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mCurrentName.DataPropertyName = "Caption";
            this.mCurrentName.HeaderText = "Name";
            this.mCurrentName.Name = "mCurrentName";
            this.mCurrentName.ReadOnly = true;
            // 
            // mCurrentWidth
            // 
            this.mCurrentWidth.DataPropertyName = "Width";
            this.mCurrentWidth.HeaderText = "Width";
            this.mCurrentWidth.Name = "mCurrentWidth";
            this.mCurrentWidth.Visible = false;
            this.mCurrentWidth.Width = 50;
            // 
            // Property
            // 
            this.Property.DataPropertyName = "PropertyType";
            this.Property.HeaderText = "Property";
            this.Property.Name = "Property";
            this.Property.Visible = false;
            // 
            // mSeparator2
            // 
            this.mSeparator2.Location = new System.Drawing.Point(-4, 58);
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(589, 2);
            this.mSeparator2.TabIndex = 111;
            this.mSeparator2.TabStop = false;
            // 
            // mDownButton
            // 
            this.mDownButton.Location = new System.Drawing.Point(91, 383);
            this.mDownButton.Name = "mDownButton";
            this.mDownButton.Size = new System.Drawing.Size(75, 23);
            this.mDownButton.TabIndex = 118;
            this.mDownButton.Text = "Move Down";
            this.mDownButton.UseVisualStyleBackColor = true;
            this.mDownButton.Click += new System.EventHandler(this.mDownButton_Click);
            // 
            // mOkayButton
            // 
            this.mOkayButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mOkayButton.Location = new System.Drawing.Point(491, 423);
            this.mOkayButton.Name = "mOkayButton";
            this.mOkayButton.Size = new System.Drawing.Size(75, 23);
            this.mOkayButton.TabIndex = 113;
            this.mOkayButton.Text = "Close";
            this.mOkayButton.UseVisualStyleBackColor = true;
            // 
            // mUpButton
            // 
            this.mUpButton.Location = new System.Drawing.Point(10, 383);
            this.mUpButton.Name = "mUpButton";
            this.mUpButton.Size = new System.Drawing.Size(75, 23);
            this.mUpButton.TabIndex = 117;
            this.mUpButton.Text = "Move Up";
            this.mUpButton.UseVisualStyleBackColor = true;
            this.mUpButton.Click += new System.EventHandler(this.mUpButton_Click);
            // 
            // mCurrentLabel
            // 
            this.mCurrentLabel.AutoSize = true;
            this.mCurrentLabel.Location = new System.Drawing.Point(5, 68);
            this.mCurrentLabel.Name = "mCurrentLabel";
            this.mCurrentLabel.Size = new System.Drawing.Size(115, 13);
            this.mCurrentLabel.TabIndex = 112;
            this.mCurrentLabel.Text = "Sections in each topic:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(-2, 412);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(589, 2);
            this.groupBox1.TabIndex = 116;
            this.groupBox1.TabStop = false;
            // 
            // LayoutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(576, 456);
            this.Controls.Add(this.mHeadingPanel);
            this.Controls.Add(this.mLayoutSplitter);
            this.Controls.Add(this.mSeparator2);
            this.Controls.Add(this.mDownButton);
            this.Controls.Add(this.mOkayButton);
            this.Controls.Add(this.mUpButton);
            this.Controls.Add(this.mCurrentLabel);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Advanced Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LayoutDialog_FormClosing);
            this.mHeadingPanel.ResumeLayout(false);
            this.mHeadingPanel.PerformLayout();
            this.mLayoutSplitter.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mLayoutSplitter)).EndInit();
            this.mLayoutSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mLayoutGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		public LayoutDialog()
		{
			InitializeComponent();
			// Only the three designer columns appear, each bound through its DataPropertyName.
			mLayoutGrid.AutoGenerateColumns = false;
		}

		public LayoutDialog(bool isListing) : this()
		{
			mIsListing = isListing;
			if (isListing)
			{
				mCurrentWidth.Visible = true;
				mLayoutGrid.ColumnHeadersVisible = true;
				mCurrentLabel.Text = "Columns in each listing:";
			}
			else
			{
				mCurrentWidth.Visible = false;
				mLayoutGrid.ColumnHeadersVisible = false;
				mCurrentLabel.Text = "Sections in each topic:";
			}
		}

		public void Bind(List<LayoutSetting> settings, Dictionary<string, LayoutProperty> propertyMap, string heading)
		{
			mHeading.Text = heading;
			mSettings = settings;
			mPropertyMap = propertyMap;
			BindGrid();
		}

		/// <summary>
		/// Each setting is wrapped with its property description; a UserDefined setting named
		/// "Notes" is captioned "Notes (User Defined)".
		/// </summary>
		private void BindGrid()
		{
			BindingList<LayoutGridItem> list = new BindingList<LayoutGridItem>();
			LayoutGridItem gridItem;
			foreach (LayoutSetting setting in mSettings)
			{
				gridItem = new LayoutGridItem(mPropertyMap[setting.PropertyType], setting);
				if (setting.PropertyType == "UserDefined")
				{
					gridItem.Caption = string.Format("{0} (User Defined)", setting.UserDefined);
				}
				list.Add(gridItem);
			}
			mLayoutGrid.DataSource = list;
		}

		private void mLayoutGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			if(mLayoutGrid.CurrentCell != null)
			{
				// Cells[2] is the hidden column bound to PropertyType, used to find the property
				// description for the selected row.
				string propertyType = mLayoutGrid.Rows[mLayoutGrid.CurrentCell.RowIndex].Cells[2].Value as string;
				LayoutProperty layoutProperty = mPropertyMap[propertyType];
				// The panel is cleared first so at most one options control is shown; the default
				// case leaves it empty.
				mLayoutSplitter.Panel2.Controls.Clear();
				switch (layoutProperty.Display)
				{
					default:
						{
							return;
						}
					case LayoutPropertyDisplay.List:
						{
							LayoutListControl control = new LayoutListControl();
							control.ListingHeading = layoutProperty.Caption + " Options";
							// The grid row index is used directly on mSettings, which relies on
							// SwapRows keeping both in the same order.
							control.Bind(mSettings[mLayoutGrid.CurrentCell.RowIndex], layoutProperty);
							mLayoutSplitter.Panel2.Controls.Add(control);
							control.Dock = DockStyle.Fill;
							break;
						}
					case LayoutPropertyDisplay.Grid:
						{
							LayoutGridControl control = new LayoutGridControl();
							control.ListingHeading = layoutProperty.Caption + " Options";
							control.Bind(mSettings[mLayoutGrid.CurrentCell.RowIndex], layoutProperty);
							mLayoutSplitter.Panel2.Controls.Add(control);
							control.Dock = DockStyle.Fill;
							break;
						}
					case LayoutPropertyDisplay.UserDefined:
						{
							LayoutUserDefinedControl control = new LayoutUserDefinedControl();
							LayoutSetting layoutSetting = mSettings[mLayoutGrid.CurrentCell.RowIndex];
							control.SectionHeading = string.IsNullOrEmpty(layoutSetting.UserDefined) ? layoutProperty.Caption + " Options" : layoutSetting.UserDefined + " Options";
							control.Bind(mSettings[mLayoutGrid.CurrentCell.RowIndex], layoutProperty, mIsListing, false);
							mLayoutSplitter.Panel2.Controls.Add(control);
							control.Dock = DockStyle.Fill;
							break;
						}
					case LayoutPropertyDisplay.Section:
						{
							LayoutSectionControl control = new LayoutSectionControl();
							control.SectionHeading = layoutProperty.Caption + " Options";
							control.Bind(mSettings[mLayoutGrid.CurrentCell.RowIndex], layoutProperty, mIsListing);
							mLayoutSplitter.Panel2.Controls.Add(control);
							control.Dock = DockStyle.Fill;
							break;
						}
				}

			}
		}

		private void mUpButton_Click(object sender, EventArgs e)
		{
			if (mLayoutGrid.SelectedRows.Count > 0)
			{
				List<int> selectedRows = new List<int>();
				int currIndex = 0;
				foreach (DataGridViewRow row in mLayoutGrid.SelectedRows)
				{
					currIndex = row.Index;
					// A row already at the top stops the move.
					if (currIndex == 0)
					{
						break;
					}
					SwapRows(currIndex - 1, currIndex);
					selectedRows.Add(currIndex - 1);
				}
				// Selection and the current cell are restored to the moved rows, so repeated clicks
				// keep moving the same item and the options shown are its own.
				mLayoutGrid.ClearSelection();
				foreach (int index in selectedRows)
				{
					mLayoutGrid.CurrentCell = mLayoutGrid.Rows[index].Cells[0];
				}
			}
		}

		/// <summary>
		/// Swaps two adjacent positions in both the bound list and mSettings, replacing each item in
		/// place: under Mono a removed row moves the current cell onto a row that is being removed.
		/// </summary>
		private void SwapRows(int first, int second)
		{
			BindingList<LayoutGridItem> bindingList = mLayoutGrid.DataSource as BindingList<LayoutGridItem>;
			LayoutGridItem firstItem = bindingList[first];
			LayoutGridItem secondItem = bindingList[second];
			bindingList[first] = secondItem;
			bindingList[second] = firstItem;

			LayoutSetting firstSetting = mSettings[first];
			LayoutSetting secondSetting = mSettings[second];
			mSettings[first] = secondSetting;
			mSettings[second] = firstSetting;
		}

		private void mDownButton_Click(object sender, EventArgs e)
		{
			if (mLayoutGrid.SelectedRows.Count > 0)
			{
				List<int> selectedRows = new List<int>();
				// The loop runs backwards over SelectedRows; a row already at the bottom stops the
				// move.
				for (int i = mLayoutGrid.SelectedRows.Count - 1; i >= 0; i--)
				{
					DataGridViewRow row = mLayoutGrid.SelectedRows[i];
					int rowIndex = row.Index;
					if (rowIndex+1 == mLayoutGrid.Rows.Count)
					{
						break;
					}
					SwapRows(rowIndex, rowIndex + 1);
					selectedRows.Add(rowIndex + 1);
				}
				mLayoutGrid.ClearSelection();
				foreach (int index in selectedRows)
				{
					mLayoutGrid.CurrentCell = mLayoutGrid.Rows[index].Cells[0];
				}
			}
		}

		private bool ValidateLayout()
		{
			if (mIsListing)
			{
				int width = 0;
				for (int i = 0; i < mLayoutGrid.Rows.Count; i++)
				{
					// Convert.ToInt32 treats a null cell as 0.
					width += Convert.ToInt32(mLayoutGrid.Rows[i].Cells[1].Value);
				}
				if (width != 100)
				{
					DialogResult result = MessageBox.Show(string.Format("Total of columns widths equals {0}.  Widths must add up to 100.\n\nClick 'OK' if want TechWriter to automatically adjust the widths.\nClick 'Cancel' to make your own adjustments.", width), "Total Width Not Equal to 100%", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
					if (result == DialogResult.OK)
					{
						// Example: widths 30, 30, 30 give 90, so totalAdd is 10 and add is 3; each
						// grows by 3 to 99, and the 1 left over goes to the last column for 100.
						// Integer division truncates toward zero, so a surplus of 10 over 4
						// columns removes 2 each and the remaining 2 from the last.
						int totalAdd = 100 - width;
						int add = totalAdd / mSettings.Count;
						foreach (LayoutSetting setting in mSettings)
						{
							setting.Width += add;
							totalAdd -= add;
						}
						mSettings[mSettings.Count - 1].Width += totalAdd;
						// A new BindingContext makes the grid read back the adjusted widths.
						mLayoutGrid.BindingContext = new BindingContext();
					}
					// False is returned even after adjusting, so the dialog stays open for the
					// user to check the new widths and close again.
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The Close button ends with DialogResult.Cancel, which still raises this event, so the
		/// width check runs on every close.
		/// </summary>
		private void LayoutDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!ValidateLayout())
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Sets every CheckBox found at any depth of the control tree to state; a CheckBox's own
		/// children are not visited.
		/// </summary>
		private void ProcessCheckboxes(Control.ControlCollection controls, bool state)
		{
			CheckBox box;
			foreach (Control control in controls)
			{
				box = control as CheckBox;
				if (box != null)
				{
					box.Checked = state;
				}
				else if (control.Controls != null && control.Controls.Count > 0)
				{
					ProcessCheckboxes(control.Controls, state);
				}
			}
		}
	}
}
