/*
 * Lets the user pick one of the output types supplied by OutputFactory and name the new output,
 * suggesting a name that no existing output already uses. The constructor fills a list view and
 * its image list from the type dictionary, and OutputType maps the selected item back through the
 * same dictionary key. Bind supplies the project's existing outputs, which both the name
 * suggestion and the duplicate check in IsValid consult; before Bind both skip that check.
 * Resizing stretches the list and text boxes by how far the page differs from its designer size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Properties;
using DevComponents.DotNetBar.Controls;

namespace Jaltetor.TechWriter
{
    public class AddOutputPage : WizardPageBase
    {
        public AddOutputPage()
        {
            // The designer sizes must be read after InitializeComponent and before any resize,
            // because AddOutputPage_Resize adds the page's change in size to them.
            InitializeComponent();
            mOriginalHeight = this.Height;
            mOriginalWidth = this.Width;
            mOriginalItemListHeight = mItemList.Height;
            mOriginalItemListWidth = mItemList.Width;
            mOriginalDescriptionWidth = mDescription.Width;
            mOriginalNameWidth = mName.Width;
            mOutputTypes = OutputFactory.GetOutputTypes();
            foreach (string lType in mOutputTypes.Keys)
            {
                // The item's Name and image key are both the dictionary key, so OutputType and the
                // icon lookup resolve to the same entry; the visible text is the type's display
                // name.
                mItemList.Items.Add(lType, mOutputTypes[lType].Name, lType);
                mImageList.Images.Add(lType, (Image)mOutputTypes[lType].Icon);
            }
            // Preselects the first type when at least one exists; with no types the list stays
            // empty and OutputType returns null.
            if (mItemList.Items.Count > 0)
            {
                mItemList.Items[0].Selected = true;
            }
        }

        public string ItemName
        {
            get
            {
                return mName.Text;
            }
        }

        public OutputType OutputType
        {
            get
            {
                // MultiSelect is off, so at most one item is selected, and its Name is the
                // dictionary key set in the constructor.
                if (mItemList.SelectedItems.Count > 0)
                {
                    return mOutputTypes[mItemList.SelectedItems[0].Name];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Binds the wizard page to the underlying data.
        /// </summary>
        /// <param name="outputs">The list of <see cref="Output"/> instances to bind the page to.</param>
        public void Bind(List<Output> outputs)
        {
            if (outputs == null)
            {
                throw new ArgumentNullException("outputs");
            }
            // The list is kept by reference, so outputs added to it later are seen by later name
            // checks.
            mOutputs = outputs;
        }

        /// <summary>
        /// Called to validate the current field values.
        /// </summary>
        /// <returns>True if the field values are valid; false otherwise.</returns>
        public override bool IsValid(bool suppressMessages)
        {
            if (OutputType == null)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show(
                        "Output type must be specified.",
                        "Missing Output Type",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                return false;
            }
            // Whitespace-only names fail here; the duplicate check below compares the text as
            // typed with ==, so names that differ only in case or surrounding spaces count as
            // distinct.
            if (ItemName == null || ItemName.Trim().Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show(
                        "Name must be specified.",
                        "Missing Output Name",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                return false;
            }
            if (mOutputs != null)
            {
                foreach (Output lOutput in mOutputs)
                {
                    if (lOutput.Name == mName.Text)
                    {
                        if (!suppressMessages)
                        {
                            MessageBox.Show(
                                string.Format(
                                    "The name '{0}' is already in use by another output definition.",
                                    mName.Text),
                                "Duplicate Output Name",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        private void AddOutputPage_Resize(object sender, EventArgs e)
        {
            // Example: a page grown from 221 to 321 pixels high makes the list 127 + 100 = 227
            // high; widths follow the same rule for the list and both text boxes.
            int lHeightDelta = this.Height - mOriginalHeight;
            mItemList.Height = mOriginalItemListHeight + lHeightDelta;

            int lWidthDelta = this.Width - mOriginalWidth;
            mItemList.Width = mOriginalItemListWidth + lWidthDelta;
            mDescription.Width = mOriginalDescriptionWidth + lWidthDelta;
            mName.Width = mOriginalNameWidth + lWidthDelta;
        }

        private void mItemList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mItemList.SelectedItems.Count > 0)
            {
                OutputType lType = mOutputTypes[mItemList.SelectedItems[0].Name];
                // Tries the type's plain name first, then appends " #2", " #3" and so on, clearing
                // the text whenever an existing output has that name so the loop runs again; with
                // "HTML" and "HTML #2" taken, the result is "HTML #3". Each assignment also raises
                // mName_TextChanged.
                mName.Text = string.Empty;
                int lCount = 0;
                while (mName.Text.Length == 0)
                {
                    lCount++;
                    if (lCount > 1)
                    {
                        mName.Text = string.Format("{0} #{1}", lType.Name, lCount);
                    }
                    else
                    {
                        mName.Text = lType.Name;
                    }
                    if (mOutputs != null)
                    {
                        foreach (Output lOutput in mOutputs)
                        {
                            if (lOutput.Name == mName.Text)
                            {
                                mName.Text = string.Empty;
                                break;
                            }
                        }
                    }
                }
                mDescription.Text = lType.Description;
            }
            else
            {
                // With no selection both fields are emptied, and IsValid then fails on the null
                // OutputType.
                mName.Text = string.Empty;
                mDescription.Text = string.Empty;
            }
            UpdateUI();
        }

        private void mName_TextChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        #region Windows Form Designer generated code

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mItemList = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mName = new System.Windows.Forms.TextBox();
            this.mNameLabel = new System.Windows.Forms.Label();
            this.ItemListLabel = new System.Windows.Forms.Label();
            this.mDescription = new System.Windows.Forms.TextBox();
            this.mBottomPanel = new System.Windows.Forms.Panel();
            this.mBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mItemList
            // 
            this.mItemList.LargeImageList = this.mImageList;
            this.mItemList.Location = new System.Drawing.Point(11, 31);
            this.mItemList.MultiSelect = false;
            this.mItemList.Name = "mItemList";
            this.mItemList.Size = new System.Drawing.Size(426, 127);
            this.mItemList.SmallImageList = this.mImageList;
            this.mItemList.TabIndex = 3;
            this.mItemList.UseCompatibleStateImageBehavior = false;
            this.mItemList.SelectedIndexChanged += new System.EventHandler(this.mItemList_SelectedIndexChanged);
            // 
            // mImageList
            // 
            this.mImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.mImageList.ImageSize = new System.Drawing.Size(32, 32);
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mName
            // 
            this.mName.Location = new System.Drawing.Point(80, 33);
            this.mName.Name = "mName";
            this.mName.Size = new System.Drawing.Size(357, 20);
            this.mName.TabIndex = 4;
            this.mName.TextChanged += new System.EventHandler(this.mName_TextChanged);
            // 
            // mNameLabel
            // 
            this.mNameLabel.AutoSize = true;
            this.mNameLabel.Location = new System.Drawing.Point(12, 36);
            this.mNameLabel.Name = "mNameLabel";
            this.mNameLabel.Size = new System.Drawing.Size(35, 13);
            this.mNameLabel.TabIndex = 5;
            this.mNameLabel.Text = "Name";
            // 
            // ItemListLabel
            // 
            this.ItemListLabel.AutoSize = true;
            this.ItemListLabel.Location = new System.Drawing.Point(12, 15);
            this.ItemListLabel.Name = "ItemListLabel";
            this.ItemListLabel.Size = new System.Drawing.Size(79, 13);
            this.ItemListLabel.TabIndex = 6;
            this.ItemListLabel.Text = "Output Formats";
            // 
            // mDescription
            // 
            this.mDescription.Location = new System.Drawing.Point(11, 4);
            this.mDescription.Name = "mDescription";
            this.mDescription.ReadOnly = true;
            this.mDescription.Size = new System.Drawing.Size(426, 20);
            this.mDescription.TabIndex = 8;
            // 
            // mBottomPanel
            // 
            this.mBottomPanel.Controls.Add(this.mDescription);
            this.mBottomPanel.Controls.Add(this.mName);
            this.mBottomPanel.Controls.Add(this.mNameLabel);
            this.mBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mBottomPanel.Location = new System.Drawing.Point(0, 157);
            this.mBottomPanel.Name = "mBottomPanel";
            this.mBottomPanel.Size = new System.Drawing.Size(446, 64);
            this.mBottomPanel.TabIndex = 9;
            // 
            // AddOutputPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mBottomPanel);
            this.Controls.Add(this.ItemListLabel);
            this.Controls.Add(this.mItemList);
            this.Heading = "Add an Output ";
            this.Name = "AddOutputPage";
            this.Size = new System.Drawing.Size(446, 221);
            this.Summary = "Select the type of output you wish to add from the list.";
            this.Resize += new System.EventHandler(this.AddOutputPage_Resize);
            this.mBottomPanel.ResumeLayout(false);
            this.mBottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        ListViewEx mItemList;
        TextBox mName;
        Label mNameLabel;
        Label ItemListLabel;
        TextBox mDescription;
        private IContainer components;
        ImageList mImageList;
        Panel mBottomPanel;
        /// <summary>
        /// Designer-time sizes captured in the constructor; the resize handler measures all growth
        /// from these.
        /// </summary>
        int mOriginalHeight;
        int mOriginalWidth;
        int mOriginalItemListHeight;
        int mOriginalItemListWidth;
        int mOriginalDescriptionWidth;
        int mOriginalNameWidth;
        /// <summary>
        /// Existing outputs from Bind; null until Bind is called.
        /// </summary>
        List<Output> mOutputs;
        Dictionary<string, OutputType> mOutputTypes;
    }
}
