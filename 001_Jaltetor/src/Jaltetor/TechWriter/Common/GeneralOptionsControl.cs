/*
 * Shows the "General" options page: an overview layout editor bound to the project's first
 * ReferenceSettings, plus two check boxes and a language file path bound to Project properties.
 * Bindings write each edit into the project as it happens. User clicks on the check boxes and real
 * edits of the path raise OptionChanged for the host. A language file is kept only if
 * Project.GetLanguageText loads it without an ApplicationException. The language handlers read
 * mProject, so they depend on Bind having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
  public class GeneralOptionsControl : UserControl, IOptionsControl
  {
    public GeneralOptionsControl()
    {
      InitializeComponent();
    }

    public event EventHandler<EventArgs> OptionChanged;

    public string Heading
    {
      get { return "General"; }
    }

    public int Level
    {
      get { return 0; }
    }

    public void Bind(Project project)
    {
      mProject = project;

      // Only the first ReferenceSettings is used; if none matches, the last cast leaves mSettings
      // null and the next call on mSettings throws.
      foreach (object setting in project.GetOutputSettings())
      {
        mSettings = setting as ReferenceSettings;

        if (mSettings != null)
          break;
      }

      OrderedDictionary<string, LayoutProperty> properties = LayoutFactory.GetOverviewLayoutProperties();
      mDatabaseLayout.Bind(mSettings.OverviewLayoutSettings, properties, LayoutFactory.GetDefaultOverviewSettings(), false, true);

      // OnPropertyChanged pushes every change into the project at once, not when the control loses
      // focus.
      BindField(mOmitDocumentSummary, "Checked", project, "OmitDocumentSummary");
      BindField(mMarkMissingDescriptions, "Checked", project, "MarkMissingDescriptions");
      BindField(mLanguageFileBox, "Text", project, "Language");
    }

    public void Unbind()
    {
      mSettings = null;
    }

    private void BindField(Control control, string property, object source, string member)
    {
      // Clearing first lets Bind run again on the same control without adding a second binding to
      // the same property.
      control.DataBindings.Clear();
      control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    /// <summary>
    /// Wired to Click rather than CheckedChanged, so Checked values set in code, by the bindings or
    /// by ProcessCheckboxes, raise no OptionChanged.
    /// </summary>
    private void OnOptionClick(object sender, EventArgs e)
    {
      OnOptionChanged(sender);
    }

    private void OnOptionChanged(object sender)
    {
      if (OptionChanged != null)
        OptionChanged(sender, new EventArgs());
    }

    private void mClearAllButton_Click(object sender, EventArgs e)
    {
      // Walks the whole control tree, so it reaches the two check boxes in mOtherPanel and any
      // CheckBox inside mDatabaseLayout.
      ProcessCheckboxes(this.Controls, false);
    }

    private void mSelectAllButton_Click(object sender, EventArgs e)
    {
      ProcessCheckboxes(this.Controls, true);
    }

    private void mLanguageFileButton_Click(object sender, EventArgs e)
    {
      // The path goes into the text box only after it loads; setting Text then raises TextChanged,
      // which reports the change and lets the binding write Language.
      DialogResult result = mOpenLanguageFileDialog.ShowDialog();
      if (result == DialogResult.OK)
      {
        try
        {
          mProject.GetLanguageText(mOpenLanguageFileDialog.FileName); // test that the language file is acceptable
          mLanguageFileBox.Text = mOpenLanguageFileDialog.FileName;
        }
        catch (ApplicationException ex)
        {
          MessageBox.Show(ex.Message, "Invalid Language File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
    }

    private void mLanguageFileBox_TextChanged(object sender, EventArgs e)
    {
      // The binding's own push of the project's value (null shown as "") is not a change.
      if (mProject != null && mLanguageFileBox.Text != (mProject.Language ?? string.Empty))
        OnOptionChanged(sender);
    }

    private void mLanguageFileBox_Leave(object sender, EventArgs e)
    {
      // An empty or all-blank path is trimmed to "" and kept without a check; a bad path is
      // cleared, and the binding writes "" to Language.
      mLanguageFileBox.Text = mLanguageFileBox.Text.Trim();

      if (mLanguageFileBox.Text.Length > 0)
      {
        try
        {
          mProject.GetLanguageText(mLanguageFileBox.Text); // test that the language file is acceptable
        }
        catch (ApplicationException ex)
        {
          mLanguageFileBox.Text = string.Empty;
          MessageBox.Show(ex.Message, "Invalid Language File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
    }

    private void ProcessCheckboxes(Control.ControlCollection controls, bool state)
    {
      // The loop runs over a copy, so a Checked handler that adds or removes controls cannot break
      // the enumeration.
      Control[] snapshot = new Control[controls.Count];
      controls.CopyTo(snapshot, 0);
      foreach (Control control in snapshot)
      {
        CheckBox box = control as CheckBox;

        if (box != null)
          box.Checked = state;
        else if (control.Controls != null && control.Controls.Count > 0)
          ProcessCheckboxes(control.Controls, state);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Top-docked controls stack in reverse order of adding, so from the top the page reads
    /// mTopicHeading, mDatabaseLayout, mOtherHeading, mOtherPanel, mButtonPanel.
    /// </summary>
    private void InitializeComponent()
    {
      this.mSelectAllButton = new System.Windows.Forms.Button();
      this.mClearAllButton = new System.Windows.Forms.Button();
      this.mDatabaseLayout = new LayoutControl();
      this.mOtherPanel = new System.Windows.Forms.Panel();
      this.mLanguageFileBox = new System.Windows.Forms.TextBox();
      this.mLanguageFileButton = new System.Windows.Forms.Button();
      this.mLanguageFileLabel = new System.Windows.Forms.Label();
      this.mMarkMissingDescriptions = new System.Windows.Forms.CheckBox();
      this.mOmitDocumentSummary = new System.Windows.Forms.CheckBox();
      this.mButtonPanel = new System.Windows.Forms.Panel();
      this.mTopicHeading = new OptionGroupControl();
      this.mOtherHeading = new OptionGroupControl();
      this.mOpenLanguageFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.mOtherPanel.SuspendLayout();
      this.mButtonPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // mSelectAllButton
      // 
      this.mSelectAllButton.Location = new System.Drawing.Point(84, 10);
      this.mSelectAllButton.Name = "mSelectAllButton";
      this.mSelectAllButton.Size = new System.Drawing.Size(75, 23);
      this.mSelectAllButton.TabIndex = 18;
      this.mSelectAllButton.Text = "Select All";
      this.mSelectAllButton.UseVisualStyleBackColor = true;
      this.mSelectAllButton.Click += new System.EventHandler(this.mSelectAllButton_Click);
      // 
      // mClearAllButton
      // 
      this.mClearAllButton.Location = new System.Drawing.Point(3, 10);
      this.mClearAllButton.Name = "mClearAllButton";
      this.mClearAllButton.Size = new System.Drawing.Size(75, 23);
      this.mClearAllButton.TabIndex = 17;
      this.mClearAllButton.Text = "Clear All";
      this.mClearAllButton.UseVisualStyleBackColor = true;
      this.mClearAllButton.Click += new System.EventHandler(this.mClearAllButton_Click);
      // 
      // mDatabaseLayout
      // 
      this.mDatabaseLayout.AdvancedDialogCaption = "Advanced Database Overview Options";
      this.mDatabaseLayout.BackColor = System.Drawing.Color.Transparent;
      this.mDatabaseLayout.Dock = System.Windows.Forms.DockStyle.Top;
      this.mDatabaseLayout.IncludeLabel = "Include the following:";
      this.mDatabaseLayout.IsGrid = false;
      this.mDatabaseLayout.Location = new System.Drawing.Point(3, 27);
      this.mDatabaseLayout.Margin = new System.Windows.Forms.Padding(0);
      this.mDatabaseLayout.MaximumSize = new System.Drawing.Size(500, 200);
      this.mDatabaseLayout.Name = "mDatabaseLayout";
      this.mDatabaseLayout.Padding = new System.Windows.Forms.Padding(0, 18, 0, 0);
      this.mDatabaseLayout.Size = new System.Drawing.Size(500, 72);
      this.mDatabaseLayout.TabIndex = 22;
      // 
      // mOtherPanel
      // 
      this.mOtherPanel.Controls.Add(this.mLanguageFileBox);
      this.mOtherPanel.Controls.Add(this.mLanguageFileButton);
      this.mOtherPanel.Controls.Add(this.mLanguageFileLabel);
      this.mOtherPanel.Controls.Add(this.mMarkMissingDescriptions);
      this.mOtherPanel.Controls.Add(this.mOmitDocumentSummary);
      this.mOtherPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.mOtherPanel.Location = new System.Drawing.Point(3, 123);
      this.mOtherPanel.Name = "mOtherPanel";
      this.mOtherPanel.Size = new System.Drawing.Size(518, 82);
      this.mOtherPanel.TabIndex = 34;
      // 
      // mLanguageFileBox
      // 
      this.mLanguageFileBox.Location = new System.Drawing.Point(88, 8);
      this.mLanguageFileBox.Name = "mLanguageFileBox";
      this.mLanguageFileBox.Size = new System.Drawing.Size(334, 20);
      this.mLanguageFileBox.TabIndex = 10;
      this.mLanguageFileBox.Leave += new System.EventHandler(this.mLanguageFileBox_Leave);
      this.mLanguageFileBox.TextChanged += new System.EventHandler(this.mLanguageFileBox_TextChanged);
      // 
      // mLanguageFileButton
      // 
      this.mLanguageFileButton.Location = new System.Drawing.Point(428, 6);
      this.mLanguageFileButton.Name = "mLanguageFileButton";
      this.mLanguageFileButton.Size = new System.Drawing.Size(76, 23);
      this.mLanguageFileButton.TabIndex = 11;
      this.mLanguageFileButton.Text = "Select...";
      this.mLanguageFileButton.UseVisualStyleBackColor = true;
      this.mLanguageFileButton.Click += new System.EventHandler(this.mLanguageFileButton_Click);
      // 
      // mLanguageFileLabel
      // 
      this.mLanguageFileLabel.AutoSize = true;
      this.mLanguageFileLabel.Location = new System.Drawing.Point(5, 11);
      this.mLanguageFileLabel.Name = "mLanguageFileLabel";
      this.mLanguageFileLabel.Size = new System.Drawing.Size(77, 13);
      this.mLanguageFileLabel.TabIndex = 9;
      this.mLanguageFileLabel.Text = "Language File:";
      // 
      // mMarkMissingDescriptions
      // 
      this.mMarkMissingDescriptions.AutoSize = true;
      this.mMarkMissingDescriptions.Location = new System.Drawing.Point(8, 57);
      this.mMarkMissingDescriptions.Name = "mMarkMissingDescriptions";
      this.mMarkMissingDescriptions.Size = new System.Drawing.Size(252, 17);
      this.mMarkMissingDescriptions.TabIndex = 8;
      this.mMarkMissingDescriptions.Text = "Mark missing descriptions with an error message";
      this.mMarkMissingDescriptions.UseVisualStyleBackColor = true;
      this.mMarkMissingDescriptions.Click += new System.EventHandler(this.OnOptionClick);
      // 
      // mOmitDocumentSummary
      // 
      this.mOmitDocumentSummary.AutoSize = true;
      this.mOmitDocumentSummary.Location = new System.Drawing.Point(8, 34);
      this.mOmitDocumentSummary.Name = "mOmitDocumentSummary";
      this.mOmitDocumentSummary.Size = new System.Drawing.Size(169, 17);
      this.mOmitDocumentSummary.TabIndex = 7;
      this.mOmitDocumentSummary.Text = "Omit document overview topic";
      this.mOmitDocumentSummary.UseVisualStyleBackColor = true;
      this.mOmitDocumentSummary.Click += new System.EventHandler(this.OnOptionClick);
      // 
      // mButtonPanel
      // 
      this.mButtonPanel.Controls.Add(this.mClearAllButton);
      this.mButtonPanel.Controls.Add(this.mSelectAllButton);
      this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.mButtonPanel.Location = new System.Drawing.Point(3, 205);
      this.mButtonPanel.Name = "mButtonPanel";
      this.mButtonPanel.Size = new System.Drawing.Size(518, 37);
      this.mButtonPanel.TabIndex = 35;
      // 
      // mTopicHeading
      // 
      this.mTopicHeading.Dock = System.Windows.Forms.DockStyle.Top;
      this.mTopicHeading.Heading = "Overview Options";
      this.mTopicHeading.Location = new System.Drawing.Point(3, 3);
      this.mTopicHeading.Name = "mTopicHeading";
      this.mTopicHeading.Size = new System.Drawing.Size(518, 24);
      this.mTopicHeading.TabIndex = 36;
      // 
      // mOtherHeading
      // 
      this.mOtherHeading.Dock = System.Windows.Forms.DockStyle.Top;
      this.mOtherHeading.Heading = "Other Options";
      this.mOtherHeading.Location = new System.Drawing.Point(3, 99);
      this.mOtherHeading.Name = "mOtherHeading";
      this.mOtherHeading.Size = new System.Drawing.Size(518, 24);
      this.mOtherHeading.TabIndex = 57;
      // 
      // mOpenLanguageFileDialog
      // 
      this.mOpenLanguageFileDialog.Filter = "XML files|*.xml|All files|*.*";
      this.mOpenLanguageFileDialog.Title = "Select a custom language file";
      // 
      // GeneralOptionsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mButtonPanel);
      this.Controls.Add(this.mOtherPanel);
      this.Controls.Add(this.mOtherHeading);
      this.Controls.Add(this.mDatabaseLayout);
      this.Controls.Add(this.mTopicHeading);
      this.Name = "GeneralOptionsControl";
      this.Padding = new System.Windows.Forms.Padding(3);
      this.Size = new System.Drawing.Size(524, 461);
      this.mOtherPanel.ResumeLayout(false);
      this.mOtherPanel.PerformLayout();
      this.mButtonPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// mSettings holds the ReferenceSettings chosen by Bind; mProject is read by the language
    /// checks and by the TextChanged comparison.
    /// </summary>
    ReferenceSettings mSettings = null;
    Project mProject;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button mSelectAllButton;
    private System.Windows.Forms.Button mClearAllButton;
    private LayoutControl mDatabaseLayout;
    private System.Windows.Forms.Panel mOtherPanel;
    private System.Windows.Forms.Panel mButtonPanel;
    private OptionGroupControl mTopicHeading;
    private OptionGroupControl mOtherHeading;
    private System.Windows.Forms.CheckBox mMarkMissingDescriptions;
    private System.Windows.Forms.CheckBox mOmitDocumentSummary;
    private System.Windows.Forms.TextBox mLanguageFileBox;
    private System.Windows.Forms.Button mLanguageFileButton;
    private System.Windows.Forms.Label mLanguageFileLabel;
    private System.Windows.Forms.OpenFileDialog mOpenLanguageFileDialog;
  }
}
