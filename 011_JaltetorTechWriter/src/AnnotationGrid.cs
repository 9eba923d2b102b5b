/*
 * A user control that lists annotations in a sortable grid, in one of two modes. The first Bind
 * overload shows annotations whose items could not be found, one list per source, and enables the
 * Reassign and Remove buttons. Those buttons change each selected annotation and then ask the
 * hosting MainForm to refresh the project. The second overload lists every annotation in the
 * project with its Text column editable, and each committed cell edit triggers the same refresh.
 * Layout records the original sizes once and Resize applies any change in control size to the grid
 * and buttons, so Bind also corrects the recorded grid height to match the height it sets.
 */
using Jaltetor.TechWriter.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
    public partial class AnnotationGrid : UserControl
    {
        /// <summary>
        /// Sizes and positions captured on the first layout. While mOriginalHeight is zero nothing
        /// has been captured, and Resize does nothing.
        /// </summary>
        int mOriginalHeight = 0;
        int mOriginalWidth = 0;
        int mOriginalGridHeight = 0;
        int mOriginalGridWidth = 0;
        int mOriginalRemoveButtonTop = 0;
        int mOriginalRemoveButtonLeft = 0;
        int mOriginalEditButtonTop = 0;
        int mOriginalEditButtonLeft = 0;
        /// <summary>
        /// True while a Bind is filling the grid, so the CellValueChanged events raised by data
        /// binding do not push updates to the project. It starts out true, so no update is pushed
        /// before the first Bind.
        /// </summary>
        private bool mIsInitializing = true;

        public AnnotationGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry i of annotationsBySource is paired with project.Sources[i], so the array must not
        /// be longer than the source list. Each grid item also receives its source's whole list.
        /// </summary>
        public void Bind(Project project, List<Annotation>[] annotationsBySource)
        {
            mIsInitializing = true;

            SortableBindingList<AnnotationGridItem> gridItems = new SortableBindingList<AnnotationGridItem>();
            for(int index = 0; index < annotationsBySource.Length; index++)
            {
                List<Annotation> sourceAnnotations = annotationsBySource[index];
                Source source = project.Sources[index];

                foreach (Annotation annotation in sourceAnnotations)
                {
                    gridItems.Add(new AnnotationGridItem(project, source, annotation, sourceAnnotations));
                }
            }
            mGrid.DataSource = gridItems;

            // The Source column is shown only when there is more than one source to tell apart.
            mGrid.Columns[mSource.Name].Visible = project.Sources.Count > 1;
            mGrid.Columns[mText.Name].ReadOnly = true;


            mGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect; //Required so RowEnter can be detected.
            mGrid.Rows[0].Selected = true;

            mRemoveButton.Visible = true;
            mEditButton.Visible = true;

            // The grid starts at y = 25, and subtracting 60 leaves room for the buttons. At the
            // designer height of 267 the grid is 207 tall and ends at 232, just above the buttons
            // at 239. The recorded original grid height is shifted the same way, so Resize scales
            // from this layout.
            mGrid.Height = Height - 60;
            mOriginalGridHeight = mOriginalHeight - 60;

            mGridHeading.Text = "Items for the annotations listed below could not be found.";

            mIsInitializing = false;
        }

        /// <summary>
        /// Project-level annotations come first, with a null source, followed by each source's
        /// annotations in source order.
        /// </summary>
        public void Bind(Project project)
        {
            mIsInitializing = true;

            SortableBindingList<AnnotationGridItem> gridItems = new SortableBindingList<AnnotationGridItem>();
            
            foreach (Annotation annotation in project.Annotations)
            {
                gridItems.Add(new AnnotationGridItem(project, null, annotation));
            }

            foreach (Source source in project.Sources)
            {
                foreach (Annotation annotation in source.Annotations)
                {
                    gridItems.Add(new AnnotationGridItem(project, source, annotation));
                }
            }

            mGrid.DataSource = gridItems;
            mGrid.Columns[mSource.Name].Visible = project.Sources.Count > 1;
            // Text can be edited only in this mode; the edits reach the project through
            // mGrid_CellValueChanged.
            mGrid.Columns[mText.Name].ReadOnly = false;

            mGrid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect; //Required so RowEnter can be detected.
            mRemoveButton.Visible = false;
            mEditButton.Visible = false;

            // No buttons are shown in this mode, so the grid runs from y = 25 down to the bottom
            // edge.
            mGrid.Height = Height - 25;
            mOriginalGridHeight = mOriginalHeight - 25;

            mGridHeading.Text = "The table below contains a complete listing of all annotation overrides.";
            
            mIsInitializing = false;
        }

        /// <summary>
        /// Each selected item removes itself and is dropped from the bound list. The project is
        /// refreshed once for each removed row.
        /// </summary>
        private void mRemoveButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in mGrid.SelectedRows)
            {
                AnnotationGridItem item = row.DataBoundItem as AnnotationGridItem;
                if (item != null) 
                {
                    item.Remove();
                    ((SortableBindingList<AnnotationGridItem>)mGrid.DataSource).Remove(item);

                    UpdateProject();
                }
            }
        }

        /// <summary>
        /// Stretches the grid and moves the buttons by the change from the recorded size, so the
        /// buttons keep their distance from the bottom-right corner. Example: going from 393×267 to
        /// 493×317 gives changes of 100 and 50. The grid grows by those amounts, and the Remove
        /// button moves from (297, 239) to (397, 289).
        /// </summary>
        private void AnnotationGrid_Resize(object sender, EventArgs e)
        {
            if ( mOriginalHeight != 0 )
            {
                int currentHeight = Height;
                int heightChange = currentHeight - mOriginalHeight;

                mGrid.Height = mOriginalGridHeight + heightChange;
                mRemoveButton.Top = mOriginalRemoveButtonTop + heightChange;
                mEditButton.Top = mOriginalEditButtonTop + heightChange;

                int currentWidth = Width;
                int widthChange = currentWidth - mOriginalWidth;

                mGrid.Width = mOriginalGridWidth + widthChange;
                mRemoveButton.Left = mOriginalRemoveButtonLeft + widthChange;
                mEditButton.Left = mOriginalEditButtonLeft + widthChange;
            }
        }

        /// <summary>
        /// Double-clicking a row does the same as the Reassign button.
        /// </summary>
        private void mGrid_DoubleClick(object sender, EventArgs e)
        {
            mEditButton_Click(sender, e);
        }

        /// <summary>
        /// Reassigning needs at least one candidate item; without one, an information box explains
        /// why. An item leaves the grid only when the dialog returns OK and RemapTo reports
        /// success.
        /// </summary>
        private void mEditButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in mGrid.SelectedRows)
            {
                AnnotationGridItem item = row.DataBoundItem as AnnotationGridItem;
                if (item != null) 
                {
                    if (item.GetDescribableItems().Count > 0)
                    {
                        RemapAnnotationDialog dialog = new RemapAnnotationDialog(item);
                        DialogResult result = dialog.ShowDialog();
                        if(result == DialogResult.OK)
                        {
                            if (item.RemapTo(dialog.CorrectItem))
                            {
                                ((SortableBindingList<AnnotationGridItem>)mGrid.DataSource).Remove(item);

                                UpdateProject();
                            }
                        }
                        dialog.Dispose();
                    }
                    else
                    {
                        MessageBox.Show("Annotation can not be reassigned.  No items could be found that match the item type of the annotation.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
        
        /// <summary>
        /// Walks up the parent chain until it reaches the MainForm, so this control must be hosted
        /// somewhere inside one.
        /// </summary>
        private void UpdateProject()
        {
            Control parent = Parent;
            while (parent.GetType() != typeof(MainForm))
                parent = parent.Parent;

            MainForm main = (MainForm)parent;
            main.UpdateProject();
        }

        private void mGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if(!mIsInitializing)
                UpdateProject();
        }

        /// <summary>
        /// Runs on every layout, but records values only the first time, while mOriginalHeight is
        /// still zero.
        /// </summary>
        private void AnnotationGrid_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;

                mOriginalGridHeight = mGrid.Height;
                mOriginalGridWidth = mGrid.Width;
                mOriginalRemoveButtonTop = mRemoveButton.Top;
                mOriginalRemoveButtonLeft = mRemoveButton.Left;
                mOriginalEditButtonTop = mEditButton.Top;
                mOriginalEditButtonLeft = mEditButton.Left;
            }
        }
    }
}
