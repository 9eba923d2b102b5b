using System;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    public partial class LayoutUserDefinedControl : UserControl
    {
        public LayoutUserDefinedControl()
        {
            InitializeComponent();
        }

        #region Properties
        public string SectionHeading
        {
            get { return mSectionHeading.Heading; }
            set { mSectionHeading.Heading = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Binds six controls to the setting so edits write back on every change. Calling it again
        /// clears the old bindings first, so a control is never bound twice.
        /// </summary>
        public void Bind(LayoutSetting setting, LayoutProperty property, bool isColumn, bool isDocumentOverview)
        {
            BindField(mOmitIfEmpty, "Checked", setting, "OmitMissing");
            BindField(mHeaderBox, "Text", setting, "Heading");
            BindField(mNameBox, "Text", setting, "UserDefined");
            BindField(mMakeSubtopic, "Checked", setting, "MakeSubtopic");
            BindField(mBindToCommentTag, "Checked", setting, "BindToCommentTag");
            BindField(mCommentTag, "Text", setting, "CommentTagName");

            // If this the standard user-defined section don't let them change the name.
            if (String.IsNullOrEmpty(setting.UserDefined))
            {
                mNameBox.Enabled = true;
            }
            else
            {
                mNameBox.Enabled = false;
            }

            // Columns of a table can't be omitted if empty.
            if (isColumn)
            {
                mOmitIfEmpty.Visible = false;
            }

            // Columns of a table and sections of a document overview can't be nested.
            if (isColumn || isDocumentOverview)
            {
                mMakeSubtopic.Visible = false;
            }
        }
        /// <summary>
        /// DataBindings.Add throws when a binding for the same property already exists, so the old
        /// bindings are cleared first. A null value shows as "" and stays null: Mono's text box
        /// raises TextChanged when its handle is created, which would write "" back.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, true, DataSourceUpdateMode.OnPropertyChanged, "");
        }
        #endregion

        #region Control Events
        /// <summary>
        /// When the heading is empty, it defaults to the section name as the user enters the
        /// heading box or leaves the name box.
        /// </summary>
        private void mHeaderBox_Enter(object sender, EventArgs e)
        {
            if (mHeaderBox.Text.Length == 0)
            {
                mHeaderBox.Text = mNameBox.Text;
            }
        }

        private void mNameBox_Leave(object sender, EventArgs e)
        {
            if (mHeaderBox.Text.Length == 0)
            {
                mHeaderBox.Text = mNameBox.Text;
            }
        }
        private void mBindToCommentTag_CheckedChanged(object sender, EventArgs e)
        {
            if (mBindToCommentTag.Checked)
            {
                mCommentTag.Enabled = true;
                mCommentTag.Focus();
            }
            else
            {
                // Clearing the text while unchecking means a binding that is switched off leaves
                // no stale tag name behind.
                mCommentTag.Text = "";
                mCommentTag.Enabled = false;
            }
        }

        private void mCommentTag_Leave(object sender, EventArgs e)
        {
            // Leaving the tag box empty unchecks the binding, so a bound section always has a tag
            // name.
            if (mBindToCommentTag.Checked && mCommentTag.Text.Length == 0)
            {
                mBindToCommentTag.Checked = false;
            }
        }
        #endregion
    }
}
