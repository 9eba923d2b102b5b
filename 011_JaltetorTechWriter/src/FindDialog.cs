/*
 * Find box that drives XmlEditorControl.FindNext with the typed text and the match-case and
 * search-up options. mMatchCount counts hits since the last reset. Loading the form, editing the
 * text or changing the scope sets it to zero, and the next Find Next click with a zero count
 * raises NewFind before searching. A failed search raises NoMoreMatches, and owners can report
 * through ShowWarning and HideWarning. The scope list gains a third entry while AllowSourceScope
 * is true, and Scope maps the selected index onto SearchScope.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jaltetor.TechWriter.XmlEditor;
using Jaltetor.TechWriter.Properties;

namespace Jaltetor.TechWriter
{
  public class FindDialog : Form
  {
    XmlEditorControl mXmlEditor = null;
    /// <summary>
    /// Zero means the next Find Next click starts a new search and raises NewFind.
    /// </summary>
    int mMatchCount = 0;
    bool mAllowSourceScope = false;

    public bool AllowSourceScope
    {
      get { return mAllowSourceScope; }
      // Acts only on a change, so setting the same value twice cannot add a duplicate entry or
      // remove an absent one.
      set {
        if (mAllowSourceScope != value) {
          if (value) {
            mScopeList.Items.Add("Current Source");
          }
          else {
            int index = mScopeList.SelectedIndex;
            // With a selected index of 0, 1 or -1 the selection is unaffected, so only the third
            // entry is dropped.
            if (index < 2) {
              mScopeList.Items.RemoveAt(2);
            }
            else {
              // Reached when "Current Source" (index 2) is selected. The list is rebuilt with its
              // two fixed entries, and because index is at least 2 here, the selection falls back
              // to 0, "Current Topic".
              mScopeList.Items.Clear();
              mScopeList.Items.Add("Current Topic");
              mScopeList.Items.Add("Entire Project");
              mScopeList.SelectedIndex = (index < 2 ? index : 0);
            }
          }

          mAllowSourceScope = value;
        }
      }
    }

    public event EventHandler<EventArgs> NoMoreMatches;
    public event EventHandler<EventArgs> NewFind;

    private System.ComponentModel.IContainer components = null;
    private Label mTextLabel;
    private TextBox mTextBox;
    private Label mScopeLabel;
    private ComboBox mScopeList;
    private GroupBox mOptionsGroup;
    private CheckBox mSearchUpOption;
    private CheckBox mMatchCaseOption;
    private Button mFindButton;
    private PictureBox mWarningIcon;
    private Label mWarningMessage;
    private Button mCancelButton;

    public int MatchCount
    {
      get { return mMatchCount; }
      set { mMatchCount = value; }
    }

    public bool SearchUp
    {
      get { return mSearchUpOption.Checked; }
      set { mSearchUpOption.Checked = value; }
    }

    /// <summary>
    /// The scope list's entries in order: "Current Topic" (Design), "Entire Project", and
    /// "Current Source" while AllowSourceScope is true.
    /// </summary>
    public enum SearchScope { Design, Project, Source }

    public SearchScope Scope
    {
      // The cast relies on the list order matching SearchScope; for example, index 1 gives
      // Project.
      get { return (SearchScope)mScopeList.SelectedIndex; }
    }

    public FindDialog(XmlEditorControl editor)
    {
      this.InitializeComponent();
      mScopeList.SelectedIndex = 0;

      mXmlEditor = editor;
    }

    private void mFindButton_Click(object sender, EventArgs e)
    {
      // Disabled until the search ends, so a click processed during the DoEvents call below cannot
      // start a second search.
      mFindButton.Enabled = false;

      if (mXmlEditor != null) {
        // If this is the first match, show a please wait message
        // and perform the first search through the document.
        if (mMatchCount == 0 && NewFind != null) {
          this.HideWarning();
          NewFind(this, new EventArgs());
          // Lets pending messages run so that anything NewFind handlers display is painted before
          // FindNext runs.
          Application.DoEvents();
        }

        // Perform the search
        bool found = mXmlEditor.FindNext(
          mSearchUpOption.Checked, mMatchCaseOption.Checked, false, mTextBox.Text
        );

        // Keep track of successful matches
        if (found) {
          ++mMatchCount;
        }
        // If no match is found,
        // broadcast a NoMoreMatches event
        else if (NoMoreMatches != null) {
          NoMoreMatches(this, new EventArgs());
        }
      }

      mFindButton.Enabled = true;
    }

    /// <summary>
    /// Callable from outside the dialog. It focuses the text box and searches with the current
    /// options, but unlike the button it never raises NewFind.
    /// </summary>
    public void FindNext()
    {
      this.Focus();
      mTextBox.Focus();

      bool found = mXmlEditor.FindNext(
        mSearchUpOption.Checked, mMatchCaseOption.Checked, false, mTextBox.Text
      );

      if (found) {
        ++mMatchCount;
      }
      else if (NoMoreMatches != null) {
        NoMoreMatches(this, new EventArgs());
      }
    }

    public void ShowWarning(string message)
    {
      mWarningMessage.Text = message;
      mWarningIcon.Visible = true;
      mWarningMessage.Visible = true;
    }

    public void HideWarning()
    {
      mWarningIcon.Visible = false;
      mWarningMessage.Visible = false;
    }

    private void FindDialog_Load(object sender, EventArgs e)
    {
      // Each time the form loads, a fresh search starts and any old warning is hidden.
      mMatchCount = 0;
      this.HideWarning();
    }

    private void mTextBox_TextChanged(object sender, EventArgs e)
    {
      // Text or scope changes invalidate earlier matches, so the next search counts from zero and
      // raises NewFind again.
      mMatchCount = 0;
    }

    private void mScopeList_SelectedIndexChanged(object sender, EventArgs e)
    {
      mMatchCount = 0;
    }

    private void mCancelButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.mTextLabel = new System.Windows.Forms.Label();
      this.mTextBox = new System.Windows.Forms.TextBox();
      this.mScopeLabel = new System.Windows.Forms.Label();
      this.mScopeList = new System.Windows.Forms.ComboBox();
      this.mOptionsGroup = new System.Windows.Forms.GroupBox();
      this.mSearchUpOption = new System.Windows.Forms.CheckBox();
      this.mMatchCaseOption = new System.Windows.Forms.CheckBox();
      this.mFindButton = new System.Windows.Forms.Button();
      this.mWarningIcon = new System.Windows.Forms.PictureBox();
      this.mWarningMessage = new System.Windows.Forms.Label();
      this.mCancelButton = new System.Windows.Forms.Button();
      this.mOptionsGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mWarningIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // mTextLabel
      // 
      this.mTextLabel.AutoSize = true;
      this.mTextLabel.Location = new System.Drawing.Point(8, 9);
      this.mTextLabel.Name = "mTextLabel";
      this.mTextLabel.Size = new System.Drawing.Size(56, 13);
      this.mTextLabel.TabIndex = 0;
      this.mTextLabel.Text = "Fi&nd what:";
      // 
      // mTextBox
      // 
      this.mTextBox.Location = new System.Drawing.Point(7, 27);
      this.mTextBox.Name = "mTextBox";
      this.mTextBox.Size = new System.Drawing.Size(305, 20);
      this.mTextBox.TabIndex = 1;
      this.mTextBox.TextChanged += new System.EventHandler(this.mTextBox_TextChanged);
      // 
      // mScopeLabel
      // 
      this.mScopeLabel.AutoSize = true;
      this.mScopeLabel.Location = new System.Drawing.Point(8, 59);
      this.mScopeLabel.Name = "mScopeLabel";
      this.mScopeLabel.Size = new System.Drawing.Size(45, 13);
      this.mScopeLabel.TabIndex = 2;
      this.mScopeLabel.Text = "&Look in:";
      // 
      // mScopeList
      // 
      this.mScopeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mScopeList.FormattingEnabled = true;
      this.mScopeList.Items.AddRange(new object[] {
            "Current Topic",
            "Entire Project"});
      this.mScopeList.Location = new System.Drawing.Point(7, 76);
      this.mScopeList.Name = "mScopeList";
      this.mScopeList.Size = new System.Drawing.Size(305, 21);
      this.mScopeList.TabIndex = 3;
      this.mScopeList.SelectedIndexChanged += new System.EventHandler(this.mScopeList_SelectedIndexChanged);
      // 
      // mOptionsGroup
      // 
      this.mOptionsGroup.Controls.Add(this.mSearchUpOption);
      this.mOptionsGroup.Controls.Add(this.mMatchCaseOption);
      this.mOptionsGroup.Location = new System.Drawing.Point(7, 113);
      this.mOptionsGroup.Name = "mOptionsGroup";
      this.mOptionsGroup.Size = new System.Drawing.Size(305, 69);
      this.mOptionsGroup.TabIndex = 4;
      this.mOptionsGroup.TabStop = false;
      this.mOptionsGroup.Text = "Find &options";
      // 
      // mSearchUpOption
      // 
      this.mSearchUpOption.AutoSize = true;
      this.mSearchUpOption.Location = new System.Drawing.Point(7, 43);
      this.mSearchUpOption.Name = "mSearchUpOption";
      this.mSearchUpOption.Size = new System.Drawing.Size(75, 17);
      this.mSearchUpOption.TabIndex = 2;
      this.mSearchUpOption.Text = "Search &up";
      this.mSearchUpOption.UseVisualStyleBackColor = true;
      // 
      // mMatchCaseOption
      // 
      this.mMatchCaseOption.AutoSize = true;
      this.mMatchCaseOption.Location = new System.Drawing.Point(7, 20);
      this.mMatchCaseOption.Name = "mMatchCaseOption";
      this.mMatchCaseOption.Size = new System.Drawing.Size(82, 17);
      this.mMatchCaseOption.TabIndex = 0;
      this.mMatchCaseOption.Text = "Match &case";
      this.mMatchCaseOption.UseVisualStyleBackColor = true;
      // 
      // mFindButton
      // 
      this.mFindButton.Location = new System.Drawing.Point(211, 190);
      this.mFindButton.Name = "mFindButton";
      this.mFindButton.Size = new System.Drawing.Size(101, 23);
      this.mFindButton.TabIndex = 5;
      this.mFindButton.Text = "&Find Next";
      this.mFindButton.UseVisualStyleBackColor = true;
      this.mFindButton.Click += new System.EventHandler(this.mFindButton_Click);
      // 
      // mWarningIcon
      // 
      this.mWarningIcon.Image = global::Jaltetor.TechWriter.Properties.Resources.Warning;
      this.mWarningIcon.Location = new System.Drawing.Point(11, 186);
      this.mWarningIcon.Name = "mWarningIcon";
      this.mWarningIcon.Size = new System.Drawing.Size(33, 32);
      this.mWarningIcon.TabIndex = 6;
      this.mWarningIcon.TabStop = false;
      // 
      // mWarningMessage
      // 
      this.mWarningMessage.AutoSize = true;
      this.mWarningMessage.Location = new System.Drawing.Point(50, 195);
      this.mWarningMessage.Name = "mWarningMessage";
      this.mWarningMessage.Size = new System.Drawing.Size(97, 13);
      this.mWarningMessage.TabIndex = 7;
      this.mWarningMessage.Text = "No matches found.";
      // 
      // mCancelButton
      // 
      this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancelButton.Location = new System.Drawing.Point(222, 190);
      this.mCancelButton.Name = "mCancelButton";
      this.mCancelButton.Size = new System.Drawing.Size(73, 23);
      this.mCancelButton.TabIndex = 8;
      this.mCancelButton.Text = "Esc";
      this.mCancelButton.UseVisualStyleBackColor = true;
      this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
      // 
      // FindDialog
      // 
      this.AcceptButton = this.mFindButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.mCancelButton;
      this.ClientSize = new System.Drawing.Size(319, 220);
      this.Controls.Add(this.mWarningMessage);
      this.Controls.Add(this.mWarningIcon);
      this.Controls.Add(this.mFindButton);
      this.Controls.Add(this.mOptionsGroup);
      this.Controls.Add(this.mScopeList);
      this.Controls.Add(this.mScopeLabel);
      this.Controls.Add(this.mTextBox);
      this.Controls.Add(this.mTextLabel);
      this.Controls.Add(this.mCancelButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "FindDialog";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Find";
      this.Load += new System.EventHandler(this.FindDialog_Load);
      this.mOptionsGroup.ResumeLayout(false);
      this.mOptionsGroup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mWarningIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
