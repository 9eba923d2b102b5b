/*
 * Lets the user maintain the list of REST methods on a RestSource through a read-only grid and an
 * Add, Edit and Delete toolbar. Bind keeps the source and points the grid at its RestMethods list.
 * Add and Edit open a RestMethodWizard modally and change the list only when it returns OK, and
 * Edit works on a clone. After each change the grid gets a new BindingContext so it shows the list
 * again. IsValid rejects a source with no methods.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

#endregion

namespace Jaltetor.TechWriter.WebService
{
  /// <summary>
  /// Property page for defining the methods of a REST source.
  /// </summary>
  public class RestSourcePage : UserControl, IPropertyControl
  {
    /// <summary>
    /// Member variables.
    /// </summary>
    private RestSource mSource = null;
    /// <summary>
    /// Set only by the two-argument Bind; a page built through the constructor alone leaves it
    /// null.
    /// </summary>
    private Project mProject = null;
    private String mHeading = null;
    private string mSummary = null;
    private System.ComponentModel.IContainer components;
    private OpenFileDialog mOpenFileDialog;
    private ImageList mImageList;
    private ContextMenuStrip mContextMenu;
    private ToolStripMenuItem mInsertTopicMenuItem;
    private ToolStripMenuItem mDeleteTopicMenuItem;
    private DataGridViewX mRestMethods;
    private DataGridViewTextBoxColumn MethodName;
    private DataGridViewTextBoxColumn HttpMethod;
    private Bar mToolbar;
    private ButtonItem mAddButton;
    private ButtonItem mDeleteButton;
    private ButtonItem mEditButton;

    /// <summary>
    /// Gets the heading of this page.
    /// </summary>
    public string Heading
    {
      get
      {
        return mHeading;
      }
      set
      {
        mHeading = value;
      }
    }

    /// <summary>
    /// Gets the summary of this page.
    /// </summary>
    public string Summary
    {
      get { return mSummary; }
      set { mSummary = value; }
    }

    /// <summary>
    /// This page should not be skipped.
    /// </summary>
    public bool Skip
    {
      get { return false; }
    }

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public RestSourcePage(RestSource source)
    {
      InitializeComponent();

      // The heading and summary are fixed here and can be replaced later through the public
      // setters.
      Heading = "Define REST Methods";
      Summary = "Define the methods that you wish to document.";

      // Binding in the constructor means mSource is never null afterwards, because Bind throws on
      // a null source.
      Bind(source);
    }

    /// <summary>
    /// Binds the options control to the specified project.
    /// </summary>
    /// <param name="project">The project to which the options control is bound.</param>
    public void Bind(Project project, Source source)
    {
      mProject = project;

      // The as cast yields null for any Source that is not a RestSource, so a wrong type also ends
      // in ArgumentNullException.
      Bind(source as RestSource);
    }

    public void Bind(RestSource source)
    {
      if (source == null)
        throw new ArgumentNullException("source");

      mSource = source;
 
      // Bind to the REST methods.
      mRestMethods.AutoGenerateColumns = false;
      // With column generation off, only the two designer columns show, and they read MethodName
      // and HttpMethod through their DataPropertyName.
      mRestMethods.DataSource = source.RestMethods;
    }

    /// <summary>
    /// Binds the control to the specified properties.
    /// </summary>
    /// <param name="control">The control to bind.</param>
    /// <param name="property">The property of the member to read or write.</param>
    /// <param name="source">An IList, IListSource, or IBindingList object that the control should bind to.</param>
    /// <param name="member">The data member (that is, column name, query field, property, or method) of data source from which to source data.</param>
    private void BindField(Control control, String property, Object source, String member)
    {
      // Add new option bindings.
      control.DataBindings.Clear();
      control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    /// <summary>
    /// Gets a value that indicates whether the control contains valid data.
    /// </summary>
    /// <param name="suppressMessages">A value indicating whether the
    /// control should display validation messages.</param>
    public bool IsValid(bool suppressMessages)
    {
      // An empty list fails; for example, zero methods returns false, and the message appears only
      // when suppressMessages is false.
      if (mSource.RestMethods.Count == 0)
      {
        // No methods defined.
        if (!suppressMessages)
          MessageBox.Show("At least one method must be defined.", "No methods found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        return false;
      }
      else
      {
        return true;
      }
    }
    #region Solution Controls

    /// <summary>
    /// Adds a new method to the source.
    /// </summary>
    private void AddMethod()
    {
      var method = new RestSourceMethod();
      // The wizard fills the new object directly; it joins the list only on OK, so a cancelled add
      // leaves nothing behind.
      RestMethodWizard wizard = new RestMethodWizard(mSource, method);
      DialogResult result = wizard.ShowDialog();
      // A form shown with ShowDialog is not disposed when it closes, so it is disposed here once
      // the result is read.
      wizard.Dispose();

      if (result == DialogResult.OK)
      {
        mSource.RestMethods.Add(method);

        // Giving the grid a new BindingContext makes it bind to RestMethods again so the added row
        // appears.
        mRestMethods.BindingContext = new BindingContext();
      }
    }

    /// <summary>
    /// Edits the specified method.
    /// </summary>
    private void EditMethod(RestSourceMethod method)
    {
      // Clone the existing reference.
      var clone = method.Clone();

      // Edit the cloned reference.
      RestMethodWizard wizard = new RestMethodWizard(mSource, clone);
      DialogResult result = wizard.ShowDialog();
      wizard.Dispose();

      // Edits live only on the clone until OK, so cancelling leaves the stored method unchanged.
      if (result == DialogResult.OK)
      {
        // Replace the previous reference with the modified reference.
        int index = mSource.RestMethods.IndexOf(method);
        // The clone takes the original's slot, which keeps the method's position in the list and
        // in the grid.
        mSource.RestMethods[index] = clone;

        mRestMethods.BindingContext = new BindingContext();
      }
    }

    /// <summary>
    /// Deletes the specified method.
    /// </summary>
    private void DeleteMethod(RestSourceMethod method)
    {
      mSource.RestMethods.Remove(method);

      mRestMethods.BindingContext = new BindingContext();
    }
    #endregion

    private void mAddButton_Click(object sender, EventArgs e)
    {
      AddMethod();
    }

    private void mDeleteButton_Click(object sender, EventArgs e)
    {
      // Nothing happens when no row is selected.
      if (mRestMethods.SelectedRows.Count > 0)
      {
        // Only the first selected row is used, and its grid index is taken as the list index
        // because the grid is bound straight to RestMethods.
        DeleteMethod(mSource.RestMethods[mRestMethods.SelectedRows[0].Index]);
      }
    }

    private void mEditButton_Click(object sender, EventArgs e)
    {
      if (mRestMethods.SelectedRows.Count > 0)
      {
        EditMethod(mSource.RestMethods[mRestMethods.SelectedRows[0].Index]);
      }
    }

    /// <summary>
    /// The components container owns the context menu and image list created in
    /// InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// The toolbar is docked at the top and the grid fills the rest. Only the three toolbar buttons
    /// get click handlers, and full-row selection means a selection always stands for a whole
    /// method.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mInsertTopicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mDeleteTopicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mRestMethods = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.MethodName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HttpMethod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mToolbar = new DevComponents.DotNetBar.Bar();
            this.mAddButton = new DevComponents.DotNetBar.ButtonItem();
            this.mEditButton = new DevComponents.DotNetBar.ButtonItem();
            this.mDeleteButton = new DevComponents.DotNetBar.ButtonItem();
            this.mContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mRestMethods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbar)).BeginInit();
            this.SuspendLayout();
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "Document Type Definition files (*.dtd)|*.dtd";
            // 
            // mContextMenu
            // 
            this.mContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInsertTopicMenuItem,
            this.mDeleteTopicMenuItem});
            this.mContextMenu.Name = "mContextMenu";
            this.mContextMenu.Size = new System.Drawing.Size(141, 48);
            // 
            // mInsertTopicMenuItem
            // 
            this.mInsertTopicMenuItem.Name = "mInsertTopicMenuItem";
            this.mInsertTopicMenuItem.Size = new System.Drawing.Size(140, 22);
            this.mInsertTopicMenuItem.Text = "Insert Topic";
            // 
            // mDeleteTopicMenuItem
            // 
            this.mDeleteTopicMenuItem.Name = "mDeleteTopicMenuItem";
            this.mDeleteTopicMenuItem.Size = new System.Drawing.Size(140, 22);
            this.mDeleteTopicMenuItem.Text = "Delete Topic";
            // 
            // mImageList
            // 
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mRestMethods
            // 
            this.mRestMethods.AllowUserToAddRows = false;
            this.mRestMethods.AllowUserToDeleteRows = false;
            this.mRestMethods.AllowUserToResizeRows = false;
            this.mRestMethods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mRestMethods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MethodName,
            this.HttpMethod});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mRestMethods.DefaultCellStyle = dataGridViewCellStyle1;
            this.mRestMethods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mRestMethods.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.mRestMethods.HighlightSelectedColumnHeaders = false;
            this.mRestMethods.Location = new System.Drawing.Point(0, 25);
            this.mRestMethods.Name = "mRestMethods";
            this.mRestMethods.ReadOnly = true;
            this.mRestMethods.RowHeadersVisible = false;
            this.mRestMethods.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mRestMethods.Size = new System.Drawing.Size(500, 313);
            this.mRestMethods.TabIndex = 2;
            // 
            // MethodName
            // 
            this.MethodName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MethodName.DataPropertyName = "MethodName";
            this.MethodName.FillWeight = 70F;
            this.MethodName.HeaderText = "Name";
            this.MethodName.Name = "MethodName";
            this.MethodName.ReadOnly = true;
            // 
            // HttpMethod
            // 
            this.HttpMethod.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.HttpMethod.DataPropertyName = "HttpMethod";
            this.HttpMethod.FillWeight = 30F;
            this.HttpMethod.HeaderText = "HTTP Method";
            this.HttpMethod.Name = "HttpMethod";
            this.HttpMethod.ReadOnly = true;
            // 
            // mToolbar
            // 
            this.mToolbar.AntiAlias = true;
            this.mToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.mToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mAddButton,
            this.mEditButton,
            this.mDeleteButton});
            this.mToolbar.Location = new System.Drawing.Point(0, 0);
            this.mToolbar.Name = "mToolbar";
            this.mToolbar.Size = new System.Drawing.Size(500, 25);
            this.mToolbar.Stretch = true;
            this.mToolbar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.mToolbar.TabIndex = 1;
            this.mToolbar.TabStop = false;
            this.mToolbar.Text = "Topic Toolbar";
            // 
            // mAddButton
            // 
            this.mAddButton.Name = "mAddButton";
            this.mAddButton.Text = "Add...";
            this.mAddButton.Tooltip = "Add a new method";
            this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
            // 
            // mEditButton
            // 
            this.mEditButton.BeginGroup = true;
            this.mEditButton.Name = "mEditButton";
            this.mEditButton.Text = "Edit...";
            this.mEditButton.Tooltip = "Edit selected method";
            this.mEditButton.Click += new System.EventHandler(this.mEditButton_Click);
            // 
            // mDeleteButton
            // 
            this.mDeleteButton.BeginGroup = true;
            this.mDeleteButton.Name = "mDeleteButton";
            this.mDeleteButton.Text = "Delete";
            this.mDeleteButton.Tooltip = "Delete selected method";
            this.mDeleteButton.Click += new System.EventHandler(this.mDeleteButton_Click);
            // 
            // RestSourcePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mRestMethods);
            this.Controls.Add(this.mToolbar);
            this.Name = "RestSourcePage";
            this.Size = new System.Drawing.Size(500, 338);
            this.mContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mRestMethods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbar)).EndInit();
            this.ResumeLayout(false);

    }
  }
}
