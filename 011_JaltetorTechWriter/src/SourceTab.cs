/*
 * Lists a project's sources in a read-only grid and lets the user add, edit, remove and reorder
 * them, keeping each grid row at the same index as its entry in the project's Sources list so row
 * indexes double as list indexes. Adding and editing go through a modal SourceWizard; schema
 * sources that allow namespace references are checked against ListByTargetNamespace so a target
 * namespace is not claimed twice, and accepted sources and their dependencies are loaded through
 * the hosting MainForm. Bind must run before any add, edit, move or selection call, since these
 * read mProject. The host learns of changes through four events, while the mInitialized flag keeps
 * programmatic grid changes from raising CurrentSourceChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.WebService;
using Jaltetor.TechWriter.Website;

namespace Jaltetor.TechWriter
{
    public class SourceTab : UserControl
    {
        /// <summary>
        /// SourceChanged is raised after an edit or a move, SourceAdded after a successful add,
        /// SourceRemoved after a removal, and CurrentSourceChanged when the grid's current cell
        /// changes while mInitialized is true and once at the end of each Bind.
        /// </summary>
        public event EventHandler<EventArgs> SourceChanged;
        public event EventHandler<EventArgs> SourceAdded;
        public event EventHandler<EventArgs> SourceRemoved;
        public event EventHandler<EventArgs> CurrentSourceChanged;

        /// <summary>
        /// Sizes and positions captured on the first layout; SourceTab_Resize offsets the grid and
        /// buttons by how far the control has grown or shrunk from these values. A recorded tab
        /// height of zero means nothing has been captured yet.
        /// </summary>
        private int mOriginalTabHeight;
        private int mOriginalTabWidth;
        private int mOriginalGridHeight;
        private int mOriginalGridWidth;
        private int mOriginalButtonTop;
        private int mOriginalUpButtonLeft;
        private int mOriginalDownButtonLeft;
        private Project mProject;
        /// <summary>
        /// False while the grid is rebuilt or rows are added or removed in code, so
        /// mSourceGrid_CurrentCellChanged does not raise CurrentSourceChanged for those changes.
        /// </summary>
        private bool mInitialized;

        private IContainer components;
        private Button mAddButton;
        private Button mRemoveButton;
        private Button mEditButton;
        private GroupBox mSourcesBox;
        private DevComponents.DotNetBar.Controls.DataGridViewX mSourceGrid;
        private Button mUpButton;
        private Button mDownButton;
        private DataGridViewTextBoxColumn DatabaseName;
        private DataGridViewTextBoxColumn Type;
        private DataGridViewTextBoxColumn DatabaseLocation;
        private DataGridViewTextBoxColumn Status;

        public SourceTab()
        {
            InitializeComponent();
            mSourcesBox.Text = "Select the sources to document";
        }
                
        public void Bind(Project project)
        {
            // Grid calls must run on the thread that created the grid; from another thread Bind
            // re-invokes itself through BindCallback and waits for that call to finish.
            if (mSourceGrid.InvokeRequired)
            {
                BindCallback c = new BindCallback(Bind);
                Invoke(c, new object[] { project });
            }
            else
            {
                // Rows are rebuilt from project.Sources in order, which sets up the row-to-list
                // index match the other methods rely on; a single CurrentSourceChanged is raised
                // after the rebuild instead of one per row.
                mInitialized = false;
                mProject = project;
                mSourceGrid.Rows.Clear();
                foreach (Source s in project.Sources)
                {
                    GridAdd(s);
                }
                OnCurrentSourceChanged();
                mInitialized = true;
            }
        }

        /// <summary>
        /// Clears the grid with the flag off so no CurrentSourceChanged fires, and leaves the flag
        /// off until the next Bind or GridAdd.
        /// </summary>
        public void Unbind()
        {
            mInitialized = false;
            mSourceGrid.Rows.Clear();
            mProject = null;
        }

        public Source GetSelectedSource()
        {
            // The current row's index is also the index into mProject.Sources. With no current row
            // but exactly one row in the grid, that single source is returned; otherwise the
            // result is null.
            if (mSourceGrid.CurrentRow != null)
            {
                int index = mSourceGrid.CurrentRow.Index;
                if (index >= 0)
                {
                    return mProject.Sources[index];
                }
            }
            else if (mSourceGrid.Rows.Count == 1)
            {
                return mProject.Sources[0];
            }
            return null;
        }

        // Load the specified source in the source viewer

        private bool LoadSource(Source source)
        {
            // Locate the main form in the parent hierarchy

            Control parent = Parent;
            // Walks up the Parent chain until it reaches the MainForm, so this control must sit
            // somewhere inside a MainForm for loading to work.
            while (parent.GetType() != typeof(MainForm))
            {
                parent = parent.Parent;
            }

            // Ask the main form to load the source

            return ((MainForm)parent).LoadSource(source);
        }

        // Resize the controls in this user control when the tab resizes

        private void SourceTab_Resize(object sender, EventArgs e)
        {
            // Skipped until SourceTab_Layout has recorded the original sizes. For example, with a
            // recorded height of 400, grid height 338 and button top 367, growing to 500 gives a
            // delta of 100, so the grid becomes 438 high and the buttons move to 467; width
            // changes stretch the grid and shift only the two move buttons sideways.
            if (mOriginalTabHeight != 0)
            {
                int heightDelta = Height - mOriginalTabHeight;
                mSourceGrid.Height = mOriginalGridHeight + heightDelta;
				
                mAddButton.Top = mOriginalButtonTop + heightDelta;
                mRemoveButton.Top = mOriginalButtonTop + heightDelta;
                mEditButton.Top = mOriginalButtonTop + heightDelta;
                mUpButton.Top = mOriginalButtonTop + heightDelta;
                mDownButton.Top = mOriginalButtonTop + heightDelta;

                int widthDelta = Width - mOriginalTabWidth;
                mSourceGrid.Width = mOriginalGridWidth + widthDelta;

                mUpButton.Left = mOriginalUpButtonLeft + widthDelta;
                mDownButton.Left = mOriginalDownButtonLeft + widthDelta;
            }
        }

        // Add a source to the document set

        private void mAddButton_Click(object sender, EventArgs e)
        {
            AddSource();
        }

        // Summarize the existing sources by target namespace
        public static Dictionary<string, Source> ListByTargetNamespace(List<Source> sources)
        {
            // Only schema sources that allow namespace references are included; a missing target
            // namespace is keyed as the empty string, and when two sources share a namespace the
            // first one in list order is kept.
            Dictionary<string, Source> results = new Dictionary<string, Source>();
            foreach (Source source in sources)
            {
                SchemaSource schemaSource = source as SchemaSource;
                if (schemaSource != null && schemaSource.AllowNamespaceReferences)
                {
                    string targetnamespace = (schemaSource.TargetNamespace != null && schemaSource.TargetNamespace.Namespace != null ?
                        schemaSource.TargetNamespace.Namespace : String.Empty);
                    if (!results.ContainsKey(targetnamespace))
                    {
                        results.Add(targetnamespace, source);
                    }
                }
            }
            return results;
        }

        private void AddSource()
        {
            SourceWizard wizard = new SourceWizard(mProject, mProject.Sources);
            DialogResult result = wizard.ShowDialog();
            wizard.Dispose();

            if (result == DialogResult.OK)
            {
                // The check runs against the sources already in the project, before the new one is
                // added, so any existing source with the same target namespace blocks the add and
                // nothing is changed.
                SchemaSource schemaSource = wizard.Source as SchemaSource;
                if (schemaSource != null && schemaSource.AllowNamespaceReferences)
                {
                    Dictionary<string, Source> sourcesByTargetNamespace = ListByTargetNamespace(mProject.Sources);
                    string targetnamespace = (schemaSource.TargetNamespace != null && schemaSource.TargetNamespace.Namespace != null ?
                        schemaSource.TargetNamespace.Namespace : String.Empty);
                    if (sourcesByTargetNamespace.ContainsKey(targetnamespace))
                    {
                        MessageBox.Show(
                            "Source" + " with the same target namespace already exists in the project:" + "\n\n " +
                            targetnamespace + "\n\n" +
                            "A" + " " + "source" + " defining that namespace may only appear once in the project.",
                            
                            "Unable to add a new" + " " + "Source" + " " + "to the project",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The source is appended to both the list and the grid and loaded through the main
                // form, then Bind rebuilds the grid from the list so rows and list stay aligned.
                mProject.Sources.Add(wizard.Source);
                GridAdd(wizard.Source);
                bool loaded = LoadSource(wizard.Source);
                Bind(mProject);

                // Dependencies are added only when the main source loaded and its status is not
                // "Offline"; each one is loaded and appended, the grid is rebound after each, and
                // SourceAdded fires once after all of them.
                if (loaded && wizard.Source.Status != "Offline")
                {
                    // If there are any dependency documents, load each of them and add to the list

                    List<Source> dependencies = wizard.Dependencies;
                    if (dependencies != null)
                    {
                        foreach (Source dependency in dependencies)
                        {
                            LoadSource(dependency);
                            mProject.Sources.Add(dependency);
                            GridAdd(dependency);
                            Bind(mProject);
                        }
                    }
                    OnSourceAdded();
                }
                else
                {
                    // Cancel the add if the source could not be loaded or is offline

                    int index = mProject.Sources.IndexOf(wizard.Source);
                    // The rejected source is removed from grid and list at the same index; no
                    // event is raised in this case.
                    mSourceGrid.Rows.RemoveAt(index);
                    mProject.Sources.RemoveAt(index);
                }
            }
        }

        private void GridAdd(Source source)
        {
            // Setting CurrentCell to the new last row would otherwise raise CurrentSourceChanged;
            // the flag is turned off for the add and set to true afterwards, even if it was false
            // before the call.
            mInitialized = false;
            // Value order matches the column order Name, Type, Location, Status set up in
            // InitializeComponent; GridUpdate writes the same four cells by position.
            object[] values = new object[] { source.Name, source.SourceType, source.Location, source.Status };
            mSourceGrid.Rows.Add(values);
            mSourceGrid.CurrentCell = mSourceGrid.Rows[mSourceGrid.Rows.Count - 1].Cells[0];
            mInitialized = true;
        }

        private void GridUpdate(Source source, int index)
        {
            mSourceGrid.Rows[index].Cells[0].Value = source.Name;
            mSourceGrid.Rows[index].Cells[1].Value = source.SourceType;
            mSourceGrid.Rows[index].Cells[2].Value = source.Location;
            mSourceGrid.Rows[index].Cells[3].Value = source.Status;
        }

        private void EditSource(int index)
        {
            // Passing the index makes the wizard edit the source at that position; wizard.Source
            // becomes its replacement.
            SourceWizard wizard = new SourceWizard(mProject, mProject.Sources, index);
            DialogResult result = wizard.ShowDialog();
            wizard.Dispose();

            if (result == DialogResult.OK)
            {
                SchemaSource schemaSource = wizard.Source as SchemaSource;
                if (schemaSource != null && schemaSource.AllowNamespaceReferences)
                {
                    Dictionary<string, Source> sourcesByTargetNamespace = ListByTargetNamespace(mProject.Sources);
                    string targetnamespace = (schemaSource.TargetNamespace != null && schemaSource.TargetNamespace.Namespace != null ?
                        schemaSource.TargetNamespace.Namespace : String.Empty);
                    // Here a matching namespace only counts as a conflict when it belongs to a
                    // source at another index, so an edited source may keep its own namespace.
                    if (sourcesByTargetNamespace.ContainsKey(targetnamespace) &&
                        mProject.Sources.IndexOf(sourcesByTargetNamespace[targetnamespace]) != index)
                    {
                        MessageBox.Show(
                            "Source" + " with the same target namespace already exists in the project:" + "\n\n " +
                            targetnamespace + "\n\n" +
                            "Only one" + " " + "source" + " " + "in the project may allow external references to a given target namespace.",
                            
                            "Unable to add a new" + " " + "Source" + " " + "to the project",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // The old name is read before the replacement so a rename can be detected below.
                string oldname = mProject.Sources[index].Name;
                mProject.Sources[index] = wizard.Source;

                // Flush pending annotation changes and rebuild the annotation cache after changing name of project source

                if (oldname != wizard.Source.Name)
                {
                    mProject.AnnotationManager.FlushPendingChanges();
                    mProject.BuildAnnotationCache();
                }

                GridUpdate(wizard.Source, index);
                LoadSource(wizard.Source);

                Source.ListToDictionary(mProject.Sources);

                // If there are any dependency documents, load each of them and add to the list

                List<Source> dependencies = wizard.Dependencies;
                if (dependencies != null)
                {
                    foreach (Source dependency in dependencies)
                    {
                        // A dependency is appended only if no project source has the same
                        // Location, but every dependency is loaded either way; new ones get a grid
                        // row through GridAdd without a rebind.
                        bool match = false;
                        foreach (Source source in mProject.Sources)
                        {
                            if (source.Location == dependency.Location)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (!match)
                        {
                            mProject.Sources.Add(dependency);
                            GridAdd(dependency);
                        }
                        LoadSource(dependency);
                    }
                }

                // Rename annotations when an element has been renamed in the source file

                foreach (string key in wizard.Source.RenamedItems.Keys)
                {
                    // Each RenamedItems entry passes its value as the first argument and its key
                    // as the third, after the dependencies have been handled.
                    mProject.AnnotationManager.RenameAnnotations(wizard.Source.RenamedItems[key], wizard.Source, key);
                }
                OnSourceChanged();

                // Refreshes the edited row from the list after the annotation renames and the
                // SourceChanged handlers have run.
                GridUpdate(mProject.Sources[index], index);
            }
        }

        private void RemoveSource(int index)
        {
            // Grid row and list entry are removed at the same index to keep them aligned, with the
            // flag off so the row removal does not raise CurrentSourceChanged; SourceRemoved fires
            // afterwards.
            mInitialized = false;
            mSourceGrid.Rows.RemoveAt(index);
            mProject.Sources.RemoveAt(index);
            if (index == mSourceGrid.Rows.Count)
            {
                index--;
            }
            mInitialized = true;
            OnSourceRemoved();
        }

        // Remove a source from the document set

        private void mRemoveButton_Click(object sender, EventArgs e)
        {
            // Nothing happens without a current row; the Edit button and double-click use the same
            // guard.
            if (mSourceGrid.CurrentRow != null)
            {
                RemoveSource(mSourceGrid.CurrentRow.Index);
            }
        }

        // Edit a project source

        private void mEditButton_Click(object sender, EventArgs e)
        {
            if (mSourceGrid.CurrentRow != null)
            {
                EditSource(mSourceGrid.CurrentRow.Index);
            }
        }

        private void mSourceGrid_DoubleClick(object sender, EventArgs e)
        {
            if (mSourceGrid.CurrentRow != null)
            {
                EditSource(mSourceGrid.CurrentRow.Index);
            }
        }

        private void mUpButton_Click(object sender, EventArgs e)
        {
            // Selected indexes are collected top to bottom, and if the first row is among them the
            // whole move is cancelled. Moving in ascending order keeps each move from shifting
            // rows not yet moved: with rows 2 and 3 selected, row 2 goes to 1, then row 3 goes to
            // 2, and rows 1 and 2 are reselected.
            if (mSourceGrid.SelectedRows.Count > 0)
            {
                List<int> moved = new List<int>();

                for (int i = 0; i < mSourceGrid.Rows.Count; i++)
                {
                    if (mSourceGrid.Rows[i].Selected)
                    {
                        if (i == 0)
                        {
                            return;
                        }
                        moved.Add(i);
                    }
                }

                foreach (int i in moved)
                {
                    MoveSourceUp(i);
                }

                mSourceGrid.ClearSelection();
                // Clearing the current cell while mInitialized is true can raise
                // CurrentSourceChanged through mSourceGrid_CurrentCellChanged before the moved
                // rows are reselected.
                mSourceGrid.CurrentCell = null;

                foreach (int i in moved)
                {
                    mSourceGrid.Rows[i - 1].Selected = true;
                }

                OnSourceChanged();
            }
        }

        private void MoveSourceUp(int index)
        {
            // The same DataGridViewRow object is removed and reinserted one place higher,
            // alongside the matching move in the Sources list, so its cell values travel with it.
            // Requires index of at least 1, which mUpButton_Click ensures.
            Source source = mProject.Sources[index];
            DataGridViewRow row = mSourceGrid.Rows[index];
            mProject.Sources.RemoveAt(index);
            mSourceGrid.Rows.RemoveAt(index);
            index--;
            mProject.Sources.Insert(index, source);
            mSourceGrid.Rows.Insert(index, row);
        }

        private void mDownButton_Click(object sender, EventArgs e)
        {
            if (mSourceGrid.SelectedRows.Count > 0)
            {
                List<int> moved = new List<int>();

                // Mirror of the upward move: indexes are gathered bottom to top and the move is
                // cancelled if the last row is selected. With rows 1 and 2 of 4 selected, row 2
                // moves to 3 first, then row 1 to 2, so neither move disturbs the other.
                for (int i = mSourceGrid.Rows.Count - 1; i >= 0; i--)
                {
                    if (mSourceGrid.Rows[i].Selected)
                    {
                        if (i == mSourceGrid.Rows.Count - 1)
                        {
                            return;
                        }
                        moved.Add(i);
                    }
                }

                foreach (int i in moved)
                {
                    MoveSourceDown(i);
                }

                mSourceGrid.ClearSelection();
                mSourceGrid.CurrentCell = null;

                foreach (int i in moved)
                {
                    mSourceGrid.Rows[i + 1].Selected = true;
                }

                OnSourceChanged();
            }
        }

        private void MoveSourceDown(int index)
        {
            Source source = mProject.Sources[index];
            DataGridViewRow row = mSourceGrid.Rows[index];
            mProject.Sources.RemoveAt(index);
            mSourceGrid.Rows.RemoveAt(index);
            index++;
            mProject.Sources.Insert(index, source);
            mSourceGrid.Rows.Insert(index, row);
            // These selection changes are cleared again by ClearSelection in mDownButton_Click,
            // which then reselects the moved rows itself.
            mSourceGrid.Rows[index].Selected = true;
            mSourceGrid.Rows[index - 1].Selected = false;
        }

        // Record the original layout the first time the control is laid out

        private void SourceTab_Layout(object sender, LayoutEventArgs e)
        {
            // Runs once, on the first layout, and supplies the baseline that SourceTab_Resize
            // measures its deltas from.
            if (mOriginalTabHeight == 0)
            {
                mOriginalTabHeight = Height;
                mOriginalTabWidth = Width;
                mOriginalGridHeight = mSourceGrid.Height;
                mOriginalGridWidth = mSourceGrid.Width;
                mOriginalButtonTop = mAddButton.Top;
                mOriginalUpButtonLeft = mUpButton.Left;
                mOriginalDownButtonLeft = mDownButton.Left;
            }
        }

        // Trigger events when current source selection changes

        private void mSourceGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Ignored while mInitialized is false, which covers Bind, Unbind, GridAdd and
            // RemoveSource.
            if (mInitialized)
            {
                OnCurrentSourceChanged();
            }
        }

        // Event raisers

        private void OnCurrentSourceChanged()
        {
            // Each raiser checks for subscribers before invoking and passes this control as sender
            // with a new empty EventArgs.
            if (CurrentSourceChanged != null)
            {
                CurrentSourceChanged(this, new EventArgs());
            }
        }

        private void OnSourceChanged()
        {
            if (SourceChanged != null)
            {
                SourceChanged(this, new EventArgs());
            }
        }

        private void OnSourceAdded()
        {
            if (SourceAdded != null)
            {
                SourceAdded(this, new EventArgs());
            }
        }

        private void OnSourceRemoved()
        {
            if (SourceRemoved != null)
            {
                SourceRemoved(this, new EventArgs());
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when called from
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid read-only with full-row selection, no user-added or user-deleted rows
        /// and no column sorting, so row order changes only through this control's own methods; all
        /// five buttons share one top edge, which SourceTab_Resize later shifts.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.mSourceGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.DatabaseName = new DataGridViewTextBoxColumn();
            this.Type = new DataGridViewTextBoxColumn();
            this.DatabaseLocation = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.mAddButton = new Button();
            this.mRemoveButton = new Button();
            this.mEditButton = new Button();
            this.mSourcesBox = new GroupBox();
            this.mUpButton = new Button();
            this.mDownButton = new Button();
            ((ISupportInitialize)(this.mSourceGrid)).BeginInit();
            this.mSourcesBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mSourceGrid
            // 
            this.mSourceGrid.AllowUserToAddRows = false;
            this.mSourceGrid.AllowUserToDeleteRows = false;
            this.mSourceGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new Padding(0, 1, 0, 2);
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.mSourceGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mSourceGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mSourceGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.DatabaseName,
            this.Type,
            this.DatabaseLocation,
            this.Status});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.mSourceGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.mSourceGrid.EnableHeadersVisualStyles = false;
            this.mSourceGrid.GridColor = Color.FromArgb(170, 170, 170);
            this.mSourceGrid.HighlightSelectedColumnHeaders = false;
            this.mSourceGrid.Location = new Point(11, 19);
            this.mSourceGrid.Name = "mSourceGrid";
            this.mSourceGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.mSourceGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.mSourceGrid.RowHeadersVisible = false;
            this.mSourceGrid.ScrollBars = ScrollBars.Vertical;
            this.mSourceGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.mSourceGrid.Size = new Size(620, 338);
            this.mSourceGrid.TabIndex = 0;
            this.mSourceGrid.CurrentCellChanged += new EventHandler(this.mSourceGrid_CurrentCellChanged);
            this.mSourceGrid.DoubleClick += new EventHandler(this.mSourceGrid_DoubleClick);
            // 
            // DatabaseName
            // 
            this.DatabaseName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.DatabaseName.FillWeight = 50F;
            this.DatabaseName.HeaderText = "Name";
            this.DatabaseName.Name = "DatabaseName";
            this.DatabaseName.ReadOnly = true;
            this.DatabaseName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Type
            // 
            this.Type.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Type.FillWeight = 50F;
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // DatabaseLocation
            // 
            this.DatabaseLocation.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.DatabaseLocation.HeaderText = "Location";
            this.DatabaseLocation.Name = "DatabaseLocation";
            this.DatabaseLocation.ReadOnly = true;
            this.DatabaseLocation.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // mAddButton
            // 
            this.mAddButton.AccessibleRole = AccessibleRole.PushButton;
            this.mAddButton.Location = new Point(11, 367);
            this.mAddButton.Name = "mAddButton";
            this.mAddButton.Size = new Size(89, 22);
            this.mAddButton.TabIndex = 2;
            this.mAddButton.Text = "&Add...";
            this.mAddButton.Click += new EventHandler(this.mAddButton_Click);
            // 
            // mRemoveButton
            // 
            this.mRemoveButton.AccessibleRole = AccessibleRole.PushButton;
            this.mRemoveButton.Location = new Point(201, 367);
            this.mRemoveButton.Name = "mRemoveButton";
            this.mRemoveButton.Size = new Size(95, 22);
            this.mRemoveButton.TabIndex = 3;
            this.mRemoveButton.Text = "Remove";
            this.mRemoveButton.Click += new EventHandler(this.mRemoveButton_Click);
            // 
            // mEditButton
            // 
            this.mEditButton.AccessibleRole = AccessibleRole.PushButton;
            this.mEditButton.Location = new Point(106, 367);
            this.mEditButton.Name = "mEditButton";
            this.mEditButton.Size = new Size(89, 22);
            this.mEditButton.TabIndex = 15;
            this.mEditButton.Text = "&Edit...";
            this.mEditButton.Click += new EventHandler(this.mEditButton_Click);
            // 
            // mSourcesBox
            // 
            this.mSourcesBox.Controls.Add(this.mUpButton);
            this.mSourcesBox.Controls.Add(this.mDownButton);
            this.mSourcesBox.Controls.Add(this.mEditButton);
            this.mSourcesBox.Controls.Add(this.mRemoveButton);
            this.mSourcesBox.Controls.Add(this.mAddButton);
            this.mSourcesBox.Controls.Add(this.mSourceGrid);
            this.mSourcesBox.Dock = DockStyle.Fill;
            this.mSourcesBox.Location = new Point(0, 0);
            this.mSourcesBox.Name = "mSourcesBox";
            this.mSourcesBox.Size = new Size(640, 400);
            this.mSourcesBox.TabIndex = 1;
            this.mSourcesBox.TabStop = false;
            this.mSourcesBox.Text = "Select the sources to document";
            // 
            // mUpButton
            // 
            this.mUpButton.AccessibleRole = AccessibleRole.PushButton;
            this.mUpButton.Location = new Point(447, 367);
            this.mUpButton.Name = "mUpButton";
            this.mUpButton.Size = new Size(89, 22);
            this.mUpButton.TabIndex = 17;
            this.mUpButton.Text = "Move &Up";
            this.mUpButton.Click += new EventHandler(this.mUpButton_Click);
            // 
            // mDownButton
            // 
            this.mDownButton.AccessibleRole = AccessibleRole.PushButton;
            this.mDownButton.Location = new Point(542, 367);
            this.mDownButton.Name = "mDownButton";
            this.mDownButton.Size = new Size(89, 22);
            this.mDownButton.TabIndex = 16;
            this.mDownButton.Text = "Move &Down";
            this.mDownButton.Click += new EventHandler(this.mDownButton_Click);
            // 
            // SourceTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mSourcesBox);
            this.Name = "SourceTab";
            this.Size = new Size(640, 400);
            this.Layout += new LayoutEventHandler(this.SourceTab_Layout);
            this.Resize += new EventHandler(this.SourceTab_Resize);
            ((ISupportInitialize)(this.mSourceGrid)).EndInit();
            this.mSourcesBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature matches Bind so Invoke can marshal the call onto the grid's thread.
        /// </summary>
        private delegate void BindCallback(Project project);
    }
}
