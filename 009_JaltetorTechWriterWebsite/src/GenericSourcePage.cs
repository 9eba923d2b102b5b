/*
 * Edits a website source's root path, home page URL and list of additional URLs inside a property
 * page. Bind ties the two text boxes directly to the source's properties and wraps the URL list in
 * a StringListBinder for the grid. IsValid copies the edited list back into the source only after
 * every check passes. The Layout handler records the designed sizes once, and the Resize handler
 * stretches the controls by the change from those sizes.
 */
using System;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
   public partial class GenericSourcePage : UserControl, IPropertyControl
   {
      /// <summary>
      /// Page title text; the constructor sets it.
      /// </summary>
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

      /// <summary>
      /// This page is never skipped.
      /// </summary>
      public bool Skip
      {
         get { return false; }
      }

      public GenericSourcePage(GenericSource source)
      {
         InitializeComponent();

         Heading = "Setup Website source";
         Summary = "Select the URLs and page options for the website.";

         // Explicit cast, so a GenericSource that is not a WebsiteSource throws
         // InvalidCastException here.
         Bind((WebsiteSource)source);
      }

      public void Bind(Project project, Source source)
      {
         // The as-cast turns a source of another type into null, which the overload below rejects
         // with ArgumentNullException.
         Bind(source as WebsiteSource);
      }

      public void Bind(WebsiteSource source)
      {
         if (source == null)
         {
            throw new ArgumentNullException("source");
         }

         mSource = source;

         // With OnPropertyChanged, every keystroke in these boxes is written straight into the
         // source, with no waiting for validation.
         BindField(mHomePage, "Text", mSource, "HomePage");
         BindField(mRootPath, "Text", mSource, "RootPath");

         mOtherUrls.AutoGenerateColumns = false;
         // The grid edits a StringListBinder wrapper, not mSource.OtherUrls itself; IsValid copies
         // the edits back.
         mOtherUrls.DataSource = new StringListBinder(mSource.OtherUrls);
      }

      private void BindField(Control control, string property, object source, string member)
      {
         // Clearing first lets Bind run again on the same control without a duplicate binding on
         // the same property, which would throw.
         control.DataBindings.Clear();
         control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
      }

      /// <summary>
      /// Checks run in order and stop at the first failure, showing at most one message. With
      /// suppressMessages true, the result is returned without any dialog.
      /// </summary>
      public bool IsValid(bool suppressMessages)
      {
         if (mRootPath.Text.Trim().Length == 0)
         {
            if (suppressMessages == false)
            {
               MessageBox.Show("Root Path URL must be selected.", "Missing Root Path",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
         }

         if (!mRootPath.Text.StartsWith("http:") && !mRootPath.Text.StartsWith("https:"))
         {
            if (suppressMessages == false)
            {
               MessageBox.Show("Root Path URL must start with either http: or https:.", "Invalid Root Path URL",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
         }

         if (mHomePage.Text.Trim().Length == 0)
         {
            if (suppressMessages == false)
            {
               MessageBox.Show("Home Page URL must be selected.", "Missing Home Page",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
         }

         if (!mHomePage.Text.StartsWith(mRootPath.Text))
         {
            if (suppressMessages == false)
            {
               MessageBox.Show("Home Page URL must start with Root Path.", "Invalid Home Page URL",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
         }

         // Any additional URL that does not start with the root path rejects the whole page, even
         // if the other URLs are valid.
         foreach (StringBinder url in mOtherUrls.DataSource as StringListBinder)
         {
            if (!url.Text.StartsWith(mRootPath.Text))
            {
               if (suppressMessages == false)
               {
                  MessageBox.Show("Other URLs must start with Root Path.", "Invalid URL",
                      MessageBoxButtons.OK, MessageBoxIcon.Warning);
               }

               return false;
            }
         }

         ((StringListBinder)mOtherUrls.DataSource).Unbind(mSource.OtherUrls);

         // The grid's list is copied into mSource.OtherUrls only on this path, so a failed check
         // leaves the source's list unchanged.
         return true;
      }

      private void GenericSourcePage_Resize(object sender, EventArgs e)
      {
         // Zero means the Layout handler has not yet recorded the designed sizes, so there is
         // nothing to measure against.
         if (mOriginalHeight != 0)
         {
            int heightChange = Height - mOriginalHeight;
            mOtherUrls.Height = mOriginalOtherUrlsHeight + heightChange;

            int widthChange = Width - mOriginalWidth;
            // Both text boxes use the home page's original width, since the designer gives them
            // the same width (498). Widening from 521 to 621 gives both 598 and moves the buttons
            // from 427 to 527.
            mHomePage.Width = mOriginalHomePageWidth + widthChange;
            mRootPath.Width = mOriginalHomePageWidth + widthChange;
            mOtherUrls.Width = mOriginalOtherUrlsWidth + widthChange;
            mAddButton.Left = mOriginalButtonLeft + widthChange;
            mRemoveButton.Left = mOriginalButtonLeft + widthChange;
         }
      }

      private void GenericSourcePage_Load(object sender, EventArgs e)
      {
         mRootPath.Focus();
      }

      private void mHomePage_TextChanged(object sender, EventArgs e)
      {
         // Raises this control's own TextChanged, so a host listening on the page hears about home
         // page edits.
         OnTextChanged(new EventArgs());
      }

      private void GenericSourcePage_Layout(object sender, LayoutEventArgs e)
      {
         // Runs only on the first layout, when the controls still have their designer sizes.
         if (mOriginalHeight == 0)
         {
            mOriginalHeight = Height;
            mOriginalWidth = Width;
            mOriginalHomePageWidth = mHomePage.Width;
            mOriginalOtherUrlsHeight = mOtherUrls.Height;
            mOriginalOtherUrlsWidth = mOtherUrls.Width;
            mOriginalButtonLeft = mAddButton.Left;
         }
      }

      private void mHomePage_Leave(object sender, EventArgs e)
      {
         mHomePage.Text = mHomePage.Text.Trim();
      }

      private void mAddButton_Click(object sender, EventArgs e)
      {
         StringBinder first = (mOtherUrls.DataSource as StringListBinder).AddNew();
         first.Text = mRootPath.Text;

         // Assumes AddNew appends, so the new entry is the last grid row. That row is put straight
         // into edit mode.
         mOtherUrls.CurrentCell = mOtherUrls.Rows[mOtherUrls.Rows.Count - 1].Cells[0];
         mOtherUrls.BeginEdit(false);
      }

      private void mRemoveButton_Click(object sender, EventArgs e)
      {
         // CurrentRow is null when the grid has no rows or no selection.
         if ((mOtherUrls.CurrentRow != null) && (mOtherUrls.CurrentRow.Index >= 0))
         {
            (mOtherUrls.DataSource as StringListBinder).RemoveAt(mOtherUrls.CurrentRow.Index);
         }
      }

      private void mHomePage_Enter(object sender, EventArgs e)
      {
         // An empty home page box is prefilled with the root path, with the caret at the end so
         // the user can type the rest.
         if (mHomePage.Text.Length == 0)
         {
            mHomePage.Text = mRootPath.Text;
            mHomePage.SelectionStart = mHomePage.Text.Length;
            mHomePage.SelectionLength = 0;
         }
      }

      private WebsiteSource mSource;
      private int mOriginalHeight;
      private int mOriginalWidth;
      private int mOriginalHomePageWidth;
      private int mOriginalOtherUrlsHeight;
      private int mOriginalOtherUrlsWidth;
      private int mOriginalButtonLeft;

      private string mHeading;
      private string mSummary;

   }
}
