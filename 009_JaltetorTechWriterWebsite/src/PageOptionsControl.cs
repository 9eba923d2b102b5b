/*
 * Shows the website's page options: per-page layout, page summary layout, and the merge-pages
 * checkbox. Bind finds the project's website output settings and binds all three parts to them.
 * The checkbox raises OptionChanged when clicked. The control size is recorded once, either from
 * the constructor or from the first layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
   public partial class PageOptionsControl : UserControl, IOptionsControl
   {
      public event EventHandler<EventArgs> OptionChanged;

      public string Heading
      {
         get { return "Pages"; }
      }

      /// <summary>
      /// Fixed at 1.
      /// </summary>
      public int Level
      {
         get { return 1; }
      }

      public PageOptionsControl()
      {
         InitializeComponent();

         if (mOriginalTabWidth == 0)
         {
            // Records the designed size right after construction, without waiting for a layout
            // pass; the handler ignores the null event args.
            WebServiceOptionsTab_Layout(this, null);
         }
      }

      private void OptionsTab_Resize(object sender, EventArgs e)
      {
      }

      public void Bind(Project project)
      {
         // Uses the first output setting that is a WebsiteReferenceSettings and ignores any later
         // ones.
         foreach (object setting in project.GetOutputSettings())
         {
            mSettings = setting as WebsiteReferenceSettings;

            if (mSettings != null)
            {
               break;
            }
         }

         OrderedDictionary<string, LayoutProperty> pageProperties = WebsiteLayoutFactory.GetPageLayoutProperties();
         List<LayoutSetting> defaultTopicLayout = WebsiteLayoutFactory.GetDefaultPageSettings();
         // The two false flags are passed unchanged to LayoutControl.Bind, along with the
         // available properties and the factory defaults.
         mTopicLayout.Bind(mSettings.PageLayoutSettings, pageProperties, defaultTopicLayout, false, false);

         OrderedDictionary<string, LayoutProperty> pageSummaryProperties = WebsiteLayoutFactory.GetPageSummaryLayoutProperties();
         List<LayoutSetting> defaultSummaryLayout = WebsiteLayoutFactory.GetDefaultPageSummarySettings();
         mSummaryLayout.Bind(mSettings.PageSummaryLayoutSettings, pageSummaryProperties, defaultSummaryLayout, false, false);

         // Writes straight into mSettings whenever the checkbox's Checked value changes.
         BindField(mMergePageTopics, "Checked", mSettings, "MergePageTopics");
      }

      public void Unbind()
      {
         // Drops only the settings reference; the bindings added in Bind stay on the controls.
         mSettings = null;
      }

      private void BindField(Control control, string property, object source, string member)
      {
         control.DataBindings.Clear();
         control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
      }

      private void OnOptionClick(object sender, EventArgs e)
      {
         UpdateProject(sender);
      }

      private void UpdateProject(object sender)
      {
         if (OptionChanged != null)
         {
            // The sender is the control that was clicked, passed through from OnOptionClick.
            OptionChanged(sender, new EventArgs());
         }
      }

      private void WebServiceOptionsTab_Layout(object sender, LayoutEventArgs e)
      {
         if (mOriginalTabWidth == 0)
         {
            mOriginalTabWidth = Width;
            mOriginalTabHeight = Height;
         }
      }

      int mOriginalTabWidth;
      int mOriginalTabHeight;

      WebsiteReferenceSettings mSettings;
   }
}
