/*
 * Lets the user type or browse for a WADL file path or URL and keeps it bound two-way to the
 * ServicePath of a WadlSource. The constructor and Bind attach the source. Edits and browse
 * selections are re-raised as the page's own TextChanged so a host can react. IsValid rejects
 * blank text and, unless the text starts with http: or https:, a file that does not exist. The
 * first Layout event records the original sizes, which Resize then uses to stretch the text box
 * and shift the button.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
  public partial class WadlSourcePage : UserControl, IPropertyControl
  {
    private WadlSource mSource;
    /// <summary>
    /// Zero means Layout has not yet recorded the original sizes, so Resize does nothing until
    /// then.
    /// </summary>
    private int mOriginalHeight;
    private int mOriginalWidth;
    private int mOriginalFileWidth;
    private int mOriginalSelectLeft;
    private string mHeading;
    private string mSummary;

    #region Properties

    public string Heading
    {
      get { return mHeading; }
      set { mHeading = value; }
    }

    public string Summary
    {
      get { return mSummary; }
      set { mSummary = value; }
    }

    public bool Skip
    {
      get { return false; }
    }

    #endregion

    #region Constructors

    public WadlSourcePage(WadlSource source)
    {
      InitializeComponent();
      Heading = "Setup WADL source";
      Summary = "Select the WADL file or URL containing the Web Service definition.";
      Bind(source);
    }

    #endregion

    #region Public Methods

    public void Bind(Project project, Source source)
    {
      Bind(source as WadlSource);
    }

    public void Bind(WadlSource source)
    {
      if (source == null)
        throw new ArgumentNullException("source");
      mSource = source;
      // OnPropertyChanged writes ServicePath on every keystroke rather than waiting for
      // validation, so the source always matches the text box.
      BindField(mWadlFile, "Text", mSource, "ServicePath");
    }

    private void BindField(Control control, string property, object source, string member)
    {
      // Clearing first lets Bind run again with another source; adding a second binding for the
      // same Text property would throw.
      control.DataBindings.Clear();
      control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    public bool IsValid(bool suppressMessages)
    {
      // Text made only of whitespace counts as missing.
      if (mWadlFile.Text.Trim().Length == 0)
      {
        if (suppressMessages == false)
          MessageBox.Show("WADL file must be selected.", "Missing WADL File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      // The prefix test is case-sensitive, so text starting with http: or https: passes without
      // any check, while HTTP: falls through to the file-exists test.
      if (mWadlFile.Text.StartsWith("http:") || mWadlFile.Text.StartsWith("https:"))
      {
      }
      else
      {
        if (System.IO.File.Exists(mWadlFile.Text) == false)
        {
          if (suppressMessages == false)
          {
            MessageBox.Show(string.Format("WADL file {0} does not exist.", mSource.ServicePath),
              "Invalid WSDL File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          return false;
        }
      }

      return true;
    }

    #endregion

    #region Control Events

    private void WadlSourcePage_Resize(object sender, EventArgs e)
    {
      if (mOriginalHeight == 0)
        return;

      // For example, with an original width of 424 and a new width of 524, delta is 100, so the
      // text box grows from 334 to 434 and the button moves from 354 to 454, keeping its right
      // margin.
      int delta = Width - mOriginalWidth;

      mWadlFile.Width = mOriginalFileWidth + delta;
      mXsdSelectButton.Left = mOriginalSelectLeft + delta;
    }

    private void WadlSourcePage_Load(object sender, EventArgs e)
    {
      mWadlFile.Focus();
    }

    private void mXsdSelectButton_Click(object sender, EventArgs e)
    {
      var result = mOpenFileDialog.ShowDialog();
      if (result == System.Windows.Forms.DialogResult.OK)
      {
        mWadlFile.Text = mOpenFileDialog.FileName;
        // Choosing the same file again leaves Text unchanged and raises no TextChanged from the
        // text box, so this explicit call still notifies the host.
        OnTextChanged(new EventArgs());
      }
    }

    private void mXsdFile_TextChanged(object sender, EventArgs e)
    {
      OnTextChanged(new EventArgs());
    }

    private void WadlSourcePage_Layout(object sender, LayoutEventArgs e)
    {
      // Only the first layout pass captures sizes, so later passes cannot overwrite the baseline
      // with already-resized values.
      if (mOriginalHeight == 0)
      {
        mOriginalHeight = Height;
        mOriginalWidth = Width;
        mOriginalFileWidth = mWadlFile.Width;
        mOriginalSelectLeft = mXsdSelectButton.Left;
      }
    }

    private void mWsdlFile_Leave(object sender, EventArgs e)
    {
      // The trimmed text flows back through the binding into ServicePath.
      mWadlFile.Text = mWadlFile.Text.Trim();
    }

    #endregion
  }
}
