#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

using Jaltetor.TechWriter.Schema;

#endregion

namespace Jaltetor.TechWriter.WebService
{
  /// <summary>
  /// Implements the OptionsControl for the WebServiceReferenceSettings.
  /// </summary>
  public class MethodOptionsControl : UserControl, IOptionsControl
  {
    #region Member Variables
    
    private System.ComponentModel.IContainer components;
    
    private CheckBox mMergeMethodTopics;
    private Panel mOtherOptions;
    private OptionGroupControl mOtherHeading;
    private LayoutControl mSummaryLayout;
    private OptionGroupControl mSummaryHeading;
    private LayoutControl mTopicLayout;
    private OptionGroupControl mTopicHeading;
    private CheckBox mOmitContentModelCompositor;
    private CheckBox mIncludeNestedElements;

    private WebServiceReferenceSettings mSettings = null;
    
    #endregion
    #region Constructors and Destructors

    /// <summary>
    /// Cleans up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      // Components are released only on an explicit Dispose; the finalizer path must not touch
      // other managed objects.
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      
      base.Dispose( disposing );
    }
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      mMergeMethodTopics = new System.Windows.Forms.CheckBox();
      mOtherOptions = new System.Windows.Forms.Panel();
      mIncludeNestedElements = new System.Windows.Forms.CheckBox();
      mOmitContentModelCompositor = new System.Windows.Forms.CheckBox();
      mOtherHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
      mSummaryLayout = new Jaltetor.TechWriter.Common.LayoutControl();
      mSummaryHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
      mTopicLayout = new Jaltetor.TechWriter.Common.LayoutControl();
      mTopicHeading = new Jaltetor.TechWriter.Common.OptionGroupControl();
      mOtherOptions.SuspendLayout();
      this.SuspendLayout();
            
      // mMergeMethodTopics
      this.mMergeMethodTopics.AutoSize = true;
      this.mMergeMethodTopics.Location = new System.Drawing.Point( 7, 7 );
      this.mMergeMethodTopics.Name = "mMergeMethodTopics";
      this.mMergeMethodTopics.Size = new System.Drawing.Size( 287, 17 );
      this.mMergeMethodTopics.TabIndex = 8;
      this.mMergeMethodTopics.Text = "Merge all methods into a single topic (omit page breaks)";
      this.mMergeMethodTopics.UseVisualStyleBackColor = true;
      this.mMergeMethodTopics.Click += new System.EventHandler(this.OnOptionClick);

      // mOtherOptions
      mOtherOptions.Controls.Add(mIncludeNestedElements);
      mOtherOptions.Controls.Add(mOmitContentModelCompositor);
      mOtherOptions.Controls.Add(mMergeMethodTopics);
      mOtherOptions.Dock = DockStyle.Top;
      mOtherOptions.Location = new System.Drawing.Point(0, 241);
      mOtherOptions.Name = "mOtherOptions";
      mOtherOptions.Padding = new System.Windows.Forms.Padding(4);
      mOtherOptions.Size = new System.Drawing.Size(630, 101);
      mOtherOptions.TabIndex = 50;

      // mIncludeNestedElements
      this.mIncludeNestedElements.AutoSize = true;
      this.mIncludeNestedElements.Location = new System.Drawing.Point(7, 53);
      this.mIncludeNestedElements.Name = "mIncludeNestedElements";
      this.mIncludeNestedElements.Size = new System.Drawing.Size(306, 17);
      this.mIncludeNestedElements.TabIndex = 51;
      this.mIncludeNestedElements.Text = "Include local sub-elements within parameter content models";
      this.mIncludeNestedElements.UseVisualStyleBackColor = true;
      this.mIncludeNestedElements.Click += new System.EventHandler(this.OnOptionClick);

      // mOmitContentModelCompositor
      this.mOmitContentModelCompositor.AutoSize = true;
      this.mOmitContentModelCompositor.Location = new System.Drawing.Point(7, 30);
      this.mOmitContentModelCompositor.Name = "mOmitContentModelCompositor";
      this.mOmitContentModelCompositor.Size = new System.Drawing.Size(254, 17);
      this.mOmitContentModelCompositor.TabIndex = 50;
      this.mOmitContentModelCompositor.Text = "Omit compositors from parameter content models";
      this.mOmitContentModelCompositor.UseVisualStyleBackColor = true;
      this.mOmitContentModelCompositor.Click += new System.EventHandler(this.OnOptionClick);

      // mOtherHeading
      mOtherHeading.Dock = DockStyle.Top;
      mOtherHeading.Heading = "Other Options";
      mOtherHeading.Location = new Point(0, 217);
      mOtherHeading.Name = "mOtherHeading";
      mOtherHeading.Size = new Size(630, 24);
      mOtherHeading.TabIndex = 49;

      // mSummaryLayout
      mSummaryLayout.AdvancedDialogCaption = "Advanced Summary Options";
      mSummaryLayout.BackColor = Color.Transparent;
      mSummaryLayout.Dock = DockStyle.Top;
      mSummaryLayout.IncludeLabel = "Include the following:";
      mSummaryLayout.IsGrid = false;
      mSummaryLayout.Location = new Point(0, 125);
      mSummaryLayout.Margin = new Padding(0);
      mSummaryLayout.MaximumSize = new Size(500, 200);
      mSummaryLayout.Name = "mSummaryLayout";
      mSummaryLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
      mSummaryLayout.Size = new System.Drawing.Size(500, 92);
      mSummaryLayout.TabIndex = 48;

      // mSummaryHeading
      mSummaryHeading.Dock = DockStyle.Top;
      mSummaryHeading.Heading = "Options for Summary of Methods";
      mSummaryHeading.Location = new Point(0, 101);
      mSummaryHeading.Name = "mSummaryHeading";
      mSummaryHeading.Size = new Size(630, 24);
      mSummaryHeading.TabIndex = 52;

      // mTopicLayout
      mTopicLayout.AdvancedDialogCaption = "Advanced Method Options";
      mTopicLayout.BackColor = Color.Transparent;
      mTopicLayout.Dock = DockStyle.Top;
      mTopicLayout.IncludeLabel = "Include the following:";
      mTopicLayout.IsGrid = false;
      mTopicLayout.Location = new Point(0, 24);
      mTopicLayout.Margin = new Padding(0);
      mTopicLayout.MaximumSize = new Size(500, 200);
      mTopicLayout.Name = "mTopicLayout";
      mTopicLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
      mTopicLayout.Size = new System.Drawing.Size(500, 77);
      mTopicLayout.TabIndex = 51;

      // mTopicHeading
      mTopicHeading.Dock = DockStyle.Top;
      mTopicHeading.Heading = "Options for each Method";
      mTopicHeading.Location = new Point(0, 0);
      mTopicHeading.Name = "mTopicHeading";
      mTopicHeading.Size = new Size(630, 24);
      mTopicHeading.TabIndex = 53;

      // Form
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(mOtherOptions);
      this.Controls.Add(mOtherHeading);
      this.Controls.Add(mSummaryLayout);
      this.Controls.Add(mSummaryHeading);
      this.Controls.Add(mTopicLayout);
      this.Controls.Add(mTopicHeading);
      this.Name = "MethodOptionsControl";
      this.Size = new System.Drawing.Size( 630, 476 );
      mOtherOptions.ResumeLayout(false);
      mOtherOptions.PerformLayout();
      this.ResumeLayout( false );
    }
    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public MethodOptionsControl()
    {
      // Every section docks to the top, and Windows Forms docks the control added last first. The
      // reverse Controls.Add order in InitializeComponent therefore puts mTopicHeading at the top
      // and mOtherOptions at the bottom, and reordering those calls reorders the page.
      InitializeComponent();
    }


    #endregion

    #region IOptionsControl Members

    /// <summary>
    /// Raised when an option is changed.
    /// </summary>
    public event EventHandler<EventArgs> OptionChanged;

    /// <summary>
    /// Gets the heading used to identify this options control.
    /// </summary>
    public string Heading
    {
      get { return "Methods"; }
    }

    /// <summary>
    /// Gets the hierarchical depth of the page.
    /// </summary>
    public int Level
    {
      get { return 1; }
    }

    /// <summary>
    /// Binds the options control to the specified project.
    /// </summary>
    /// <param name="project">The project to which the options control is bound.</param>
    public void Bind(Project project)
    {
      // The first WebServiceReferenceSettings among the output settings is kept. An entry of any
      // other type makes the as-cast yield null, so mSettings holds a value only once a match is
      // found.
      foreach (object setting in project.GetOutputSettings())
      {
        mSettings = setting as WebServiceReferenceSettings;

        if (mSettings != null)
          break;
      }

      // Bind to method layout properties.
      var layout = WebServiceLayoutFactory.GetMethodLayoutProperties();
      // Each layout control takes the current settings, the list of properties it may show, and
      // the factory defaults.
      mTopicLayout.Bind(mSettings.MethodLayoutSettings, layout, WebServiceLayoutFactory.GetDefaultMethodSettings(), false, false);
      mSummaryLayout.Bind(mSettings.MethodSummaryLayoutSettings, WebServiceLayoutFactory.GetMethodSummaryLayoutProperties(), WebServiceLayoutFactory.GetDefaultMethodSummarySettings(), false, false);

      // The member names are resolved by name when the binding is made, so renaming a settings
      // property requires changing these strings. OnPropertyChanged writes each toggle straight
      // into mSettings.
      BindField(mMergeMethodTopics, "Checked", mSettings, "MergeMethodTopics");
      BindField(mOmitContentModelCompositor, "Checked", mSettings, "OmitContentModelCompositor");
      BindField(mIncludeNestedElements, "Checked", mSettings, "IncludeNestedElements");
    }

    /// <summary>
    /// Binds the control to the specified properties.
    /// </summary>
    /// <param name="control">The control to bind.</param>
    /// <param name="property">The property of the member to read or write.</param>
    /// <param name="source">An IList, IListSource, or IBindingList object that the control should bind to.</param>
    /// <param name="member">The data member (that is, column name, query field, property, or method) of data source from which to source data.</param>
    private void BindField(Control control, string property, object source, string member)
    {
      // Add new option bindings.
      control.DataBindings.Clear();
      // Clearing first lets Bind run again on the same control. Windows Forms rejects a second
      // binding to the same control property with an ArgumentException.
      control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    /// <summary>
    /// Unbinds the data sources associated with the options control.
    /// </summary>
    public void Unbind()
    {
      // Only the reference is dropped; the existing data bindings on the checkboxes and layouts
      // stay until the next Bind replaces them.
      mSettings = null;
    }
    #endregion

    /// <summary>
    /// Called when an option is changed.
    /// </summary>
    private void OnOptionClick(object sender, EventArgs e)
    {
      // Forward the event to the event delegates.
      OnOptionChanged(sender);
    }

    /// <summary>
    /// Notifies listeners that an option was changed.
    /// </summary>
    private void OnOptionChanged(object sender)
    {
      // Forward the event to the event delegates.
      if (OptionChanged != null)
        OptionChanged(sender, new EventArgs());
    }

    /// <summary>
    /// Deselects all options.
    /// </summary>
    private void mClearAllButton_Click(object sender, EventArgs e)
    {
      // Recursively find controls and uncheck each option.
      ProcessCheckboxes(this.Controls, false);
    }

    /// <summary>
    /// Selects all options.
    /// </summary>
    private void mSelectAllButton_Click(object sender, EventArgs e)
    {
      // Recursively find controls check each option.
      ProcessCheckboxes(this.Controls, true);
    }

    /// <summary>
    /// Recursively finds checkbox controls on the given control collection 
    /// and sets the state provided.
    /// </summary>
    private void ProcessCheckboxes(Control.ControlCollection controls, bool state)
    {
      // A checkbox is set and not searched further. Any other control with children is descended
      // into, so options nested in panels are reached.
      Control[] snapshot = new Control[controls.Count];
      controls.CopyTo(snapshot, 0);
      foreach (Control control in snapshot)
      {
        // If a checkbox was found then set its checked property.
        CheckBox cbox = control as CheckBox;

        if (cbox != null)
        {
          // Set the state of the control.
          cbox.Checked = state;
        }
        else
        {
          // If the control has child controls then process them separately.
          if ((control.Controls != null) && (control.Controls.Count > 0))
            ProcessCheckboxes(control.Controls, state);
        }
      }
    }
  }
}
