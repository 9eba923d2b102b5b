/*
 * A wizard page on which the user picks the sources, and any of three project components, whose
 * annotations are exported. Bind fills the checked list from a source list and ticks every entry.
 * IncludedSources maps checked positions back into that same list, so the item order must match
 * the bound list. The first Layout event records the starting size and control positions, and each
 * later Resize moves or stretches controls by the difference from those values. IsValid rejects
 * the page when nothing at all is ticked.
 */
using Jaltetor.TechWriter.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
  public class ExportSourcesPage: WizardPageBase
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label mSourcesLabel;
    private System.Windows.Forms.CheckedListBox mSourceList;
    private System.Windows.Forms.Button mSelectButton;
    private System.Windows.Forms.Button mClearButton;
    private System.Windows.Forms.Label mOtherLabel;
    private System.Windows.Forms.CheckBox mExportCoverPage;
    private System.Windows.Forms.CheckBox mExportDocumentOverview;
    private System.Windows.Forms.CheckBox mExportHeaderFooter;
    /// <summary>
    /// Zero means the starting geometry is not recorded yet; the Resize handler does nothing until
    /// the Layout handler sets it.
    /// </summary>
    private int mOriginalHeight;
    private int mOriginalWidth;
    private int mOriginalSourceListWidth;
    private int mOriginalSourceListHeight;
    private int mOriginalButtonTop;
    private int mOriginalOtherLabelTop;
    private int mOriginalCoverPageTop;
    private int mOriginalDocumentOverviewTop;
    private int mOriginalHeaderFooterTop;
    /// <summary>
    /// The list given to Bind; its indices line up with the items of the checked list box.
    /// </summary>
    private List<Source> mSources;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.mSourcesLabel = new System.Windows.Forms.Label();
      this.mSourceList = new System.Windows.Forms.CheckedListBox();
      this.mSelectButton = new System.Windows.Forms.Button();
      this.mClearButton = new System.Windows.Forms.Button();
      this.mOtherLabel = new System.Windows.Forms.Label();
      this.mExportCoverPage = new System.Windows.Forms.CheckBox();
      this.mExportDocumentOverview = new System.Windows.Forms.CheckBox();
      this.mExportHeaderFooter = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // mSourcesLabel
      // 
      this.mSourcesLabel.AutoSize = true;
      this.mSourcesLabel.Location = new System.Drawing.Point(3,11);
      this.mSourcesLabel.Name = "mSourcesLabel";
      this.mSourcesLabel.Size = new System.Drawing.Size(215,13);
      this.mSourcesLabel.TabIndex = 0;
      this.mSourcesLabel.Text = "Export annotations for the following sources:";
      // 
      // mSourceList
      // 
      this.mSourceList.FormattingEnabled = true;
      this.mSourceList.Location = new System.Drawing.Point(6,27);
      this.mSourceList.Name = "mSourceList";
      this.mSourceList.Size = new System.Drawing.Size(328,154);
      this.mSourceList.TabIndex = 1;
      // 
      // mSelectButton
      // 
      this.mSelectButton.Location = new System.Drawing.Point(6,289);
      this.mSelectButton.Name = "mSelectButton";
      this.mSelectButton.Size = new System.Drawing.Size(75,23);
      this.mSelectButton.TabIndex = 2;
      this.mSelectButton.Text = "Select All";
      this.mSelectButton.UseVisualStyleBackColor = true;
      this.mSelectButton.Click += new System.EventHandler(this.mSelectButton_Click);
      // 
      // mClearButton
      // 
      this.mClearButton.Location = new System.Drawing.Point(87,289);
      this.mClearButton.Name = "mClearButton";
      this.mClearButton.Size = new System.Drawing.Size(75,23);
      this.mClearButton.TabIndex = 3;
      this.mClearButton.Text = "Clear All";
      this.mClearButton.UseVisualStyleBackColor = true;
      this.mClearButton.Click += new System.EventHandler(this.mClearButton_Click);
      // 
      // mOtherLabel
      // 
      this.mOtherLabel.AutoSize = true;
      this.mOtherLabel.Location = new System.Drawing.Point(3,194);
      this.mOtherLabel.Name = "mOtherLabel";
      this.mOtherLabel.Size = new System.Drawing.Size(260,13);
      this.mOtherLabel.TabIndex = 4;
      this.mOtherLabel.Text = "Also export annotations for these project components:";
      // 
      // mExportCoverPage
      // 
      this.mExportCoverPage.AutoSize = true;
      this.mExportCoverPage.Location = new System.Drawing.Point(6,210);
      this.mExportCoverPage.Name = "mExportCoverPage";
      this.mExportCoverPage.Size = new System.Drawing.Size(82,17);
      this.mExportCoverPage.TabIndex = 5;
      this.mExportCoverPage.Text = "Cover Page";
      this.mExportCoverPage.UseVisualStyleBackColor = true;
      // 
      // mExportDocumentOverview
      // 
      this.mExportDocumentOverview.AutoSize = true;
      this.mExportDocumentOverview.Location = new System.Drawing.Point(6,233);
      this.mExportDocumentOverview.Name = "mExportDocumentOverview";
      this.mExportDocumentOverview.Size = new System.Drawing.Size(123,17);
      this.mExportDocumentOverview.TabIndex = 6;
      this.mExportDocumentOverview.Text = "Document Overview";
      this.mExportDocumentOverview.UseVisualStyleBackColor = true;
      // 
      // mExportHeaderFooter
      // 
      this.mExportHeaderFooter.AutoSize = true;
      this.mExportHeaderFooter.Location = new System.Drawing.Point(6,256);
      this.mExportHeaderFooter.Name = "mExportHeaderFooter";
      this.mExportHeaderFooter.Size = new System.Drawing.Size(115,17);
      this.mExportHeaderFooter.TabIndex = 7;
      this.mExportHeaderFooter.Text = "Header and Footer";
      this.mExportHeaderFooter.UseVisualStyleBackColor = true;
      // 
      // ExportSourcesPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F,13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mExportHeaderFooter);
      this.Controls.Add(this.mExportDocumentOverview);
      this.Controls.Add(this.mExportCoverPage);
      this.Controls.Add(this.mOtherLabel);
      this.Controls.Add(this.mClearButton);
      this.Controls.Add(this.mSelectButton);
      this.Controls.Add(this.mSourceList);
      this.Controls.Add(this.mSourcesLabel);
      this.Heading = "Select Annotations to Export";
      this.Name = "ExportSourcesPage";
      this.Size = new System.Drawing.Size(350,326);
      this.Summary = "Select which annotations that you want to include in the export.";
      this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ExportSourcesPage_Layout);
      this.Resize += new System.EventHandler(this.ExportSourcesPage_Resize);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public ExportSourcesPage()
    {
      InitializeComponent();
    }

    private void ExportSourcesPage_Resize(object sender, EventArgs e)
    {
      // Resize controls like the RTF editor when the wizard changes size.
      if (mOriginalHeight != 0) {
        // The height change goes to the source list and to every control below it. For example, if
        // the recorded height is 326 and the page becomes 426, hd is 100: the list grows 100
        // taller, and the buttons, the component boxes and the second label move down by 100.
        int hd = Height - mOriginalHeight;
        mSourceList.Height = mOriginalSourceListHeight + hd;
        mClearButton.Top = mOriginalButtonTop + hd;
        mSelectButton.Top = mOriginalButtonTop + hd;
        mExportCoverPage.Top = mOriginalCoverPageTop + hd;
        mExportDocumentOverview.Top = mOriginalDocumentOverviewTop + hd;
        mExportHeaderFooter.Top = mOriginalHeaderFooterTop + hd;
        mOtherLabel.Top = mOriginalOtherLabelTop + hd;

        // Only the list widens with the page; the other controls keep their widths.
        int wd = Width - mOriginalWidth;
        mSourceList.Width = mOriginalSourceListWidth + wd;
      }
    }

    /// <summary>
    /// Replaces any earlier items. Each source is shown by its Name and starts checked, so by
    /// default everything bound is exported.
    /// </summary>
    public void Bind(List<Source> sources)
    {
      mSources = sources;
      mSourceList.Items.Clear();
      foreach (Source s in sources) {
        mSourceList.Items.Add(s.Name, CheckState.Checked);
      }
    }

    public bool IncludeDocumentOverview
    {
      get
      {
        return mExportDocumentOverview.Checked;
      }
    }

    public bool IncludeCoverPage
    {
      get
      {
        return mExportCoverPage.Checked;
      }
    }

    public bool IncludeHeaderFooter
    {
      get
      {
        return mExportHeaderFooter.Checked;
      }
    }

    /// <summary>
    /// Builds a new list on each read, in checked-index order. It relies on Bind having filled both
    /// the items and mSources from the same list.
    /// </summary>
    public List<Source> IncludedSources
    {
      get
      {
        List<Source> sources = new List<Source>();
        foreach (int index in mSourceList.CheckedIndices) {
          sources.Add(mSources[index]);
        }
        return sources;
      }
    }

    /// <summary>
    /// The page is valid when at least one source or one component box is ticked. suppressMessages
    /// lets a caller test this without a message box.
    /// </summary>
    public override bool IsValid(bool suppressMessages)
    {
      if ((IncludedSources.Count == 0)
        && !mExportCoverPage.Checked
        && !mExportDocumentOverview.Checked
        && !mExportHeaderFooter.Checked) {
        if (!suppressMessages) {
          MessageBox.Show(
            "At least one item must be selected.",
            "No Items Selected",
            MessageBoxButtons.OK,
            MessageBoxIcon.Asterisk);
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Records the geometry only once; mOriginalHeight stays non-zero afterwards, so later layouts
    /// do not overwrite it.
    /// </summary>
    private void ExportSourcesPage_Layout(object sender, LayoutEventArgs e)
    {
      // In the next call to resize the controls will be resized
      // relative to the first size.
      if (mOriginalHeight == 0) {
        mOriginalHeight = Height;
        mOriginalWidth = Width;
        mOriginalSourceListWidth = mSourceList.Width;
        mOriginalSourceListHeight = mSourceList.Height;
        mOriginalButtonTop = mSelectButton.Top;
        mOriginalCoverPageTop = mExportCoverPage.Top;
        mOriginalDocumentOverviewTop = mExportDocumentOverview.Top;
        mOriginalHeaderFooterTop = mExportHeaderFooter.Top;
        mOriginalOtherLabelTop = mOtherLabel.Top;
      }
    }

    /// <summary>
    /// Select All and Clear All also set the three component boxes, not only the source list.
    /// </summary>
    private void mSelectButton_Click(object sender, EventArgs e)
    {
      for (int index = 0; index < mSourceList.Items.Count; index++) {
        mSourceList.SetItemChecked(index, true);
      }
      mExportCoverPage.Checked = true;
      mExportDocumentOverview.Checked = true;
      mExportHeaderFooter.Checked = true;
    }

    private void mClearButton_Click(object sender, EventArgs e)
    {
      for (int index = 0; index < mSourceList.Items.Count; index++) {
        mSourceList.SetItemChecked(index, false);
      }
      mExportCoverPage.Checked = false;
      mExportDocumentOverview.Checked = false;
      mExportHeaderFooter.Checked = false;
    }
  }
}
