/*
 * Lets the user pick a hyperlink target, either by selecting a topic in a tree built from a
 * project's sources or by typing an address. Bind must be called with a project before the tree
 * has any topics. Selecting a node writes display text into the address box and stores an internal
 * reference, which HyperLink returns instead of the typed text. Focusing the address box discards
 * that reference, so typing switches back to an external address. When the dialog closes with OK,
 * a typed address must start with http:, https: or a period, or the close is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public class HyperlinkDialog : Form
    {
        #region Private Data Members

        private IContainer components;
        private Label mUrlLabel;
        private TextBox mUrl;
        private Button mOK;
        private Button mCancel;
        private ImageList mImageList;
        private AdvTree mContentsTree;
        private Label mTopicsLabel;
        private Panel mHeadingPanel;
        private GroupBox mSeparator2;
        private Label mSummary;
        private Label mHeading;
        /// <summary>
        /// Set only by Bind; BuildContentTree dereferences it, so building the tree before Bind
        /// would fail.
        /// </summary>
        private Project mProject = null;
        /// <summary>
        /// Non-null means the current choice is a tree topic; null means the address box text is
        /// the link.
        /// </summary>
        private string mReference = null;
        /// <summary>
        /// True from construction until Bind finishes, so selection events raised while the tree is
        /// filled are ignored.
        /// </summary>
        private bool mIsInitializing = true;
        /// <summary>
        /// Placeholder node from InitializeComponent; BuildContentTree clears it along with
        /// everything else in the tree.
        /// </summary>
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of HyperlinkDialog.
        /// </summary>
        public HyperlinkDialog()
        {
            this.InitializeComponent();

            // OK is enabled later only by a tree selection or by non-blank address text.
            mOK.Enabled = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the hyperlink as a URL or an internal reference.
        /// </summary>
        public string HyperLink
        {
            get
            {
                // A selected topic takes precedence over whatever text the address box shows.
                if (mReference != null)
                {
                    return mReference;
                }
                else
                {
                    return mUrl.Text;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the content tree.
        /// </summary>
        private void BuildContentTree()
        {
            // contentNodes is the collection that the next node is added to, and previousLevel is
            // the depth of the last node added.
            NodeCollection contentNodes = mContentsTree.Nodes;
            contentNodes.Clear();
            Node node = null;
            int previousLevel = 0;

            foreach (Source source in mProject.Sources)
            {
                // Reset for each source so that its first topic starts at the root of the tree.
                previousLevel = 0;
                node = null;
                contentNodes = mContentsTree.Nodes;

                Content referenceContent = source.CreateReferenceContent(mProject);
                source.ApplyFilters();
                mProject.LinkManager.Clear();
                List<Topic> topics = referenceContent.GetTopics(source, false);

                foreach (Topic topic in topics)
                {
                    // The first topic of a source has no previous node and is added straight to
                    // the current root collection.
                    if (node != null)
                    {
                        // Depth grows by at most one per topic: after a level 1 node, a level 3
                        // topic becomes a child of that node, and previousLevel becomes 2.
                        if (topic.Level > previousLevel)
                        {
                            // If the current topic is on a higher level than the previous
                            // create a new level.
                            node.ImageIndex = 0;            // Closed book
                            contentNodes = node.Nodes;
                            previousLevel++;
                        }
                        else
                        {
                            // Move back up the stack to the right level.
                            while (topic.Level < previousLevel)
                            {
                                // Walks up one parent per level. Example: the previous node at
                                // level 2 and a topic at level 0 give two steps up, previousLevel
                                // 0, and the topic goes into the tree's root collection.
                                node = node.Parent;
                                previousLevel--;
                            }

                            // Proper level is found now.
                            if (previousLevel == 0)
                            {
                                contentNodes = mContentsTree.Nodes;
                            }
                            else
                            {
                                // Reached also when the levels are equal and the loop does not
                                // run, so the new node becomes a sibling of the previous node.
                                contentNodes = node.Parent.Nodes;
                            }
                        }
                    }

                    node = new Node(topic.Title);
                    node.Name = topic.Id;
                    // AfterNodeSelect reads this Tag back as a Topic. The page icon set on the
                    // next line is switched to the closed book once the node gets a child.
                    node.Tag = topic;       // Assign topic to help when handling the selection event.
                    node.ImageIndex = 4;    // Page icon
                    contentNodes.Add(node);
                }

                // Expand the root node.
                if (mContentsTree.Nodes.Count > 0)
                {
                    // Runs after each source, expanding whichever top-level node was added most
                    // recently at that point.
                    mContentsTree.Nodes[mContentsTree.Nodes.Count - 1].Expand();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Binds the specified project.
        /// </summary>
        /// <param name="project">The project.</param>
        public void Bind(Project project)
        {
			// Selection changes raised while the tree is rebuilt are ignored until the flag is
			// cleared.
			mIsInitializing = true;
			mProject = project;
            this.BuildContentTree();
			mIsInitializing = false;
        }

        #endregion

        #region Control Event Handlers

        #region Content Tree

        /// <summary>
        /// Handles the AfterNodeSelect event of the mContentsTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevComponents.AdvTree.AdvTreeNodeEventArgs"/> instance containing the event data.</param>
        private void mContentsTree_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (!mIsInitializing)
            {
                // Every node added by BuildContentTree carries a Topic in its Tag.
                Topic topic = e.Node.Tag as Topic;
                Source source = topic.Source;
                // Context holds either a describable item or a plain topic name; each case below
                // uses only the form that matches its topic type.
                IDescribable describable = topic.Context as IDescribable;
                string topicName = topic.Context as string;

                // Each case sets both the readable text shown in the box and the reference that
                // HyperLink returns. A topic type not listed here leaves both unchanged.
                switch (topic.TopicType)
                {
                    case TopicType.StaticSubtopic:
                        mUrl.Text = source.Name + " " + topic.SubtopicId;
                        mReference = source.GenerateSubtopicReference(topic.SubtopicId);
                        break;
                    case TopicType.StaticText:
                        mUrl.Text = source.Name;
                        mReference = source.GenerateTopicReference();
                        break;
                    case TopicType.Subtopic:
                        mUrl.Text = source.Name + " " + describable.Title + ": " + topic.SubtopicId;
                        mReference = source.GenerateSubtopicReference(describable, topic.SubtopicId);
                        break;
                    case TopicType.Item:
                        mUrl.Text = source.Name + " " + describable.Title;
                        mReference = source.GenerateTopicReference(describable);
                        break;
                    case TopicType.Summary:
                        mUrl.Text = source.Name + " " + topicName;
                        mReference = source.GenerateTopicReference(topicName);
                        break;
                    case TopicType.SummarySubtopic:
                        mUrl.Text = source.Name + " " + topicName + ": " + topic.SubtopicId;
                        mReference = source.GenerateSubtopicReference(topicName, topic.SubtopicId);
                        break;
                }

                // Setting mUrl.Text above also raises TextChanged, but OK is enabled here
                // regardless of the text.
                mOK.Enabled = true;
            }
        }

        #endregion

        #region mUrl

        /// <summary>
        /// Handles the Enter event of the mUrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mUrl_Enter(object sender, EventArgs e)
        {
            // Focusing the box after choosing a topic discards that choice. Clearing the text
            // raises TextChanged, which disables OK until something is typed.
            if (mReference != null)
            {
                mUrl.Text = String.Empty;
                mReference = null;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the mUrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mUrl_TextChanged(object sender, EventArgs e)
        {
            // Text made only of whitespace counts as empty and keeps OK disabled.
            if (mUrl.Text.Trim().Length > 0)
            {
                mOK.Enabled = true;
            }
            else
            {
                mOK.Enabled = false;
            }
        }

        #endregion

        #region Other Controls

        /// <summary>
        /// Handles the DoubleClick event of the mContentsTree control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mContentsTree_DoubleClick(object sender, EventArgs e)
        {
            // Accepts the current choice. FormClosing still checks a typed address, so an empty or
            // invalid one shows the message and keeps the dialog open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Other

        /// <summary>
        /// Handles the FormClosing event of the HyperlinkDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void HyperlinkDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the URL was entered, make sure it's valid.  I'm assuming the http
            // can be https too.
            if (mReference == null && DialogResult == DialogResult.OK &&
                !mUrl.Text.StartsWith("http:") && !mUrl.Text.StartsWith("https:") && !mUrl.Text.StartsWith("."))
            {
                // The prefix test is case-sensitive, so "HTTP:" is rejected. Only typed addresses
                // are checked; a topic reference always passes.
                MessageBox.Show("URL address must be absolute starting with http: or https: or relative starting with a . (period)", 
                    "Invalid Address", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Cancelling the close keeps the dialog open so the user can correct the address.
                e.Cancel = true;
            }
        }

        #endregion

        #endregion

        #region Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // components owns the image list that InitializeComponent creates with it.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperlinkDialog));
            this.mUrlLabel = new System.Windows.Forms.Label();
            this.mUrl = new System.Windows.Forms.TextBox();
            this.mOK = new System.Windows.Forms.Button();
            this.mCancel = new System.Windows.Forms.Button();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mContentsTree = new DevComponents.AdvTree.AdvTree();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.mTopicsLabel = new System.Windows.Forms.Label();
            this.mHeadingPanel = new System.Windows.Forms.Panel();
            this.mSeparator2 = new System.Windows.Forms.GroupBox();
            this.mSummary = new System.Windows.Forms.Label();
            this.mHeading = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.mContentsTree)).BeginInit();
            this.mHeadingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mUrlLabel
            // 
            this.mUrlLabel.AutoSize = true;
            this.mUrlLabel.Location = new System.Drawing.Point(15, 268);
            this.mUrlLabel.Name = "mUrlLabel";
            this.mUrlLabel.Size = new System.Drawing.Size(48, 13);
            this.mUrlLabel.TabIndex = 2;
            this.mUrlLabel.Text = "Address:";
            // 
            // mUrl
            // 
            this.mUrl.Location = new System.Drawing.Point(18, 285);
            this.mUrl.Name = "mUrl";
            this.mUrl.Size = new System.Drawing.Size(428, 20);
            this.mUrl.TabIndex = 3;
            this.mUrl.TextChanged += new System.EventHandler(this.mUrl_TextChanged);
            this.mUrl.Enter += new System.EventHandler(this.mUrl_Enter);
            // 
            // mOK
            // 
            this.mOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOK.Location = new System.Drawing.Point(286, 321);
            this.mOK.Name = "mOK";
            this.mOK.Size = new System.Drawing.Size(75, 23);
            this.mOK.TabIndex = 103;
            this.mOK.Text = "OK";
            this.mOK.UseVisualStyleBackColor = true;
            // 
            // mCancel
            // 
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point(369, 321);
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size(77, 23);
            this.mCancel.TabIndex = 104;
            this.mCancel.Text = "Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "");
            this.mImageList.Images.SetKeyName(1, "");
            this.mImageList.Images.SetKeyName(2, "");
            this.mImageList.Images.SetKeyName(3, "");
            this.mImageList.Images.SetKeyName(4, "");
            this.mImageList.Images.SetKeyName(5, "");
            this.mImageList.Images.SetKeyName(6, "");
            this.mImageList.Images.SetKeyName(7, "WebServiceSource.png");
            // 
            // mContentsTree
            // 
            this.mContentsTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            // 
            // 
            // 
            this.mContentsTree.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mContentsTree.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mContentsTree.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mContentsTree.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mContentsTree.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mContentsTree.BackgroundStyle.Class = "";
            this.mContentsTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.mContentsTree.Dock = System.Windows.Forms.DockStyle.Top;
            this.mContentsTree.DragDropEnabled = false;
            this.mContentsTree.DragDropNodeCopyEnabled = false;
            this.mContentsTree.ImageIndex = 0;
            this.mContentsTree.ImageList = this.mImageList;
            this.mContentsTree.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.mContentsTree.Location = new System.Drawing.Point(0, 58);
            this.mContentsTree.Name = "mContentsTree";
            this.mContentsTree.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.mContentsTree.NodesConnector = this.nodeConnector1;
            this.mContentsTree.NodeStyle = this.elementStyle1;
            this.mContentsTree.PathSeparator = ";";
            this.mContentsTree.Size = new System.Drawing.Size(458, 177);
            this.mContentsTree.Styles.Add(this.elementStyle1);
            this.mContentsTree.TabIndex = 105;
            this.mContentsTree.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.mContentsTree_AfterNodeSelect);
            this.mContentsTree.DoubleClick += new System.EventHandler(this.mContentsTree_DoubleClick);
            // 
            // node1
            // 
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // 
            // elementStyle1
            // 
            this.elementStyle1.BackColor = System.Drawing.Color.Transparent;
            this.elementStyle1.BackColor2 = System.Drawing.Color.Transparent;
            this.elementStyle1.BackColorGradientAngle = 90;
            this.elementStyle1.BorderBottomWidth = 1;
            this.elementStyle1.BorderColor = System.Drawing.Color.DarkGray;
            this.elementStyle1.BorderLeftWidth = 1;
            this.elementStyle1.BorderRightWidth = 1;
            this.elementStyle1.BorderTopWidth = 1;
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerDiameter = 4;
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Description = "Gray";
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.PaddingBottom = 1;
            this.elementStyle1.PaddingLeft = 1;
            this.elementStyle1.PaddingRight = 1;
            this.elementStyle1.PaddingTop = 1;
            this.elementStyle1.TextColor = System.Drawing.Color.Black;
            // 
            // mTopicsLabel
            // 
            this.mTopicsLabel.AutoSize = true;
            this.mTopicsLabel.Location = new System.Drawing.Point(15, 63);
            this.mTopicsLabel.Name = "mTopicsLabel";
            this.mTopicsLabel.Size = new System.Drawing.Size(42, 13);
            this.mTopicsLabel.TabIndex = 106;
            this.mTopicsLabel.Text = "Topics:";
            // 
            // mHeadingPanel
            // 
            this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mHeadingPanel.Controls.Add(this.mSeparator2);
            this.mHeadingPanel.Controls.Add(this.mSummary);
            this.mHeadingPanel.Controls.Add(this.mHeading);
            this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
            this.mHeadingPanel.Name = "mHeadingPanel";
            this.mHeadingPanel.Size = new System.Drawing.Size(458, 58);
            this.mHeadingPanel.TabIndex = 107;
            // 
            // mSeparator2
            // 
            this.mSeparator2.Location = new System.Drawing.Point(0, 56);
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(458, 2);
            this.mSeparator2.TabIndex = 9;
            this.mSeparator2.TabStop = false;
            // 
            // mSummary
            // 
            this.mSummary.AutoSize = true;
            this.mSummary.Location = new System.Drawing.Point(29, 26);
            this.mSummary.Name = "mSummary";
            this.mSummary.Size = new System.Drawing.Size(343, 13);
            this.mSummary.TabIndex = 1;
            this.mSummary.Text = "Select a topic to link to or specify the URL address to an external page.";
            // 
            // mHeading
            // 
            this.mHeading.AutoSize = true;
            this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mHeading.Location = new System.Drawing.Point(14, 9);
            this.mHeading.Name = "mHeading";
            this.mHeading.Size = new System.Drawing.Size(107, 13);
            this.mHeading.TabIndex = 0;
            this.mHeading.Text = "Insert a Hyperlink";
            // 
            // HyperlinkDialog
            // 
            this.AcceptButton = this.mOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size(458, 352);
            this.Controls.Add(this.mContentsTree);
            this.Controls.Add(this.mHeadingPanel);
            this.Controls.Add(this.mTopicsLabel);
            this.Controls.Add(this.mOK);
            this.Controls.Add(this.mCancel);
            this.Controls.Add(this.mUrl);
            this.Controls.Add(this.mUrlLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "HyperlinkDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Hyperlink";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HyperlinkDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.mContentsTree)).EndInit();
            this.mHeadingPanel.ResumeLayout(false);
            this.mHeadingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
