/*
 * Shows and edits the style-sheet part of a project's website reference settings. Bind takes the
 * first WebsiteReferenceSettings among the project's output settings. It hands that object's
 * style-sheet topic and summary layout lists to the two layout controls and data-binds the merge
 * checkbox to MergeStyleSheetTopics. A click on that checkbox then raises OptionChanged. The
 * control's first measured size is kept in two fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
    public partial class StyleSheetOptionsControl : UserControl, IOptionsControl
    {
        #region -- Fields --

        /// <summary>
        /// Zero means the size hasn't been recorded yet; the layout and resize handlers both test
        /// the width for that.
        /// </summary>
        private int mOriginalTabWidth;
        private int mOriginalTabHeight;

        private WebsiteReferenceSettings mSettings;

        #endregion
        #region -- Constructors --

        public StyleSheetOptionsControl()
            : base()
        {
            InitializeComponent();
            // After InitializeComponent the control has its designed 656 x 334 size, so this
            // records those values if no Layout event has already done so.
            if ( mOriginalTabWidth == 0 )
            {
                WebServiceOptionsTab_Layout( this, null );
            }
        }

        #endregion
        #region -- Properties --

        public event EventHandler<EventArgs> OptionChanged;

        public string Heading
        {
            get { return "Style Sheets"; }
        }

        public int Level
        {
            get { return 1; }
        }

        #endregion
        #region -- Private Methods --

        private void OptionsTab_Resize( object sender, EventArgs e )
        {
            if ( mOriginalTabWidth == 0 )
                return;

            int currentTabWidth = this.Width;
            int currentTabHeight = this.Height;
        }

        public void Bind( Project project )
        {
            foreach ( object o in project.GetOutputSettings() )
            {
                // The as cast yields null for other settings types, so the loop stops at the first
                // match. mSettings is dereferenced just below, so the project needs one such
                // entry.
                mSettings = o as WebsiteReferenceSettings;
                if ( mSettings != null )
                    break;
            }

            OrderedDictionary<string, LayoutProperty> properties = WebsiteLayoutFactory.GetStyleSheetLayoutProperties();
            mTopicLayout.Bind( mSettings.StyleSheetLayoutSettings, properties, WebsiteLayoutFactory.GetDefaultStyleSheetSettings(), false, false );
            mSummaryLayout.Bind( mSettings.StyleSheetSummaryLayoutSettings, WebsiteLayoutFactory.GetStyleSheetSummaryLayoutProperties(), WebsiteLayoutFactory.GetDefaultStyleSheetSummarySettings(), false, false );

            BindField( mMergeStyleSheetTopics, "Checked", mSettings, "MergeStyleSheetTopics" );
        }

        public void Unbind()
        {
            mSettings = null;
        }

        private void BindField( Control control, string property, object source, string member )
        {
            // Clearing first lets Bind run again for another project without adding a second
            // binding on Checked, which DataBindings.Add would reject.
            control.DataBindings.Clear();
            // OnPropertyChanged writes the checkbox value into the settings object as soon as it
            // changes, not when the control validates.
            control.DataBindings.Add( property, source, member, false, DataSourceUpdateMode.OnPropertyChanged );
        }

        private void OnOptionClick( object sender, EventArgs e )
        {
            UpdateProject( sender );
        }

        private void UpdateProject( object sender )
        {
            if ( this.OptionChanged != null )
            {
                OptionChanged( sender, new EventArgs() );
            }
        }

        private void WebServiceOptionsTab_Layout( object sender, LayoutEventArgs e )
        {
            if ( mOriginalTabWidth == 0 )
            {
                mOriginalTabWidth = this.Width;
                mOriginalTabHeight = this.Height;
            }
        }

        #endregion
    }
}
