namespace Jaltetor.TechWriter.Document {

	partial class UserDefinedSourcePage {

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefinedSourcePage));
			this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.mTopicTree = new DevComponents.AdvTree.AdvTree();
			this.mContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mInsertTopicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mDeleteTopicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mImageList = new System.Windows.Forms.ImageList(this.components);
			this.node1 = new DevComponents.AdvTree.Node();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.mPropertiesGroup = new System.Windows.Forms.GroupBox();
			this.mTitleBox = new System.Windows.Forms.TextBox();
			this.mTitleLabel = new System.Windows.Forms.Label();
			this.mNameBox = new System.Windows.Forms.TextBox();
			this.mNameLabel = new System.Windows.Forms.Label();
			this.mToolbar = new DevComponents.DotNetBar.Bar();
			this.mAddButton = new DevComponents.DotNetBar.ButtonItem();
			this.mDeleteButton = new DevComponents.DotNetBar.ButtonItem();
			this.mPromoteButton = new DevComponents.DotNetBar.ButtonItem();
			this.mDemoteButton = new DevComponents.DotNetBar.ButtonItem();
			this.mMoveUpButton = new DevComponents.DotNetBar.ButtonItem();
			this.mMoveDownButton = new DevComponents.DotNetBar.ButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mTopicTree)).BeginInit();
			this.mContextMenu.SuspendLayout();
			this.mPropertiesGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mToolbar)).BeginInit();
			this.SuspendLayout();
			// 
			// mOpenFileDialog
			// 
			this.mOpenFileDialog.Filter = "Document Type Definition files (*.dtd)|*.dtd";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.mTopicTree);
			this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(0, 24, 0, 0);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.mPropertiesGroup);
			this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(4, 28, 4, 4);
			this.splitContainer1.Size = new System.Drawing.Size(500, 338);
			this.splitContainer1.SplitterDistance = 182;
			this.splitContainer1.TabIndex = 0;
			// 
			// mTopicTree
			// 
			this.mTopicTree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
			this.mTopicTree.AllowDrop = true;
			this.mTopicTree.BackColor = System.Drawing.SystemColors.Window;
			this.mTopicTree.BackgroundStyle.Class = "TreeBorderKey";
			this.mTopicTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.mTopicTree.ContextMenuStrip = this.mContextMenu;
			this.mTopicTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mTopicTree.ImageList = this.mImageList;
			this.mTopicTree.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.mTopicTree.Location = new System.Drawing.Point(0, 24);
			this.mTopicTree.Name = "mTopicTree";
			this.mTopicTree.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
			this.node1});
			this.mTopicTree.NodesConnector = this.nodeConnector1;
			this.mTopicTree.NodeStyle = this.elementStyle1;
			this.mTopicTree.PathSeparator = ";";
			this.mTopicTree.Size = new System.Drawing.Size(182, 314);
			this.mTopicTree.Styles.Add(this.elementStyle1);
			this.mTopicTree.TabIndex = 2;
			this.mTopicTree.Text = "advTree1";
			this.mTopicTree.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.mTopicTree_AfterNodeSelect);
			this.mTopicTree.AfterNodeDrop += new DevComponents.AdvTree.TreeDragDropEventHandler(this.mTopicTree_AfterNodeDrop);
			// 
			// mContextMenu
			// 
			this.mContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mInsertTopicMenuItem,
			this.mDeleteTopicMenuItem});
			this.mContextMenu.Name = "mContextMenu";
			this.mContextMenu.Size = new System.Drawing.Size(141, 48);
			// 
			// mInsertTopicMenuItem
			// 
			this.mInsertTopicMenuItem.Name = "mInsertTopicMenuItem";
			this.mInsertTopicMenuItem.Size = new System.Drawing.Size(152, 22);
			this.mInsertTopicMenuItem.Text = "Insert Topic";
			this.mInsertTopicMenuItem.Click += new System.EventHandler(this.mInsertTopicMenuItem_Click);
			// 
			// mDeleteTopicMenuItem
			// 
			this.mDeleteTopicMenuItem.Name = "mDeleteTopicMenuItem";
			this.mDeleteTopicMenuItem.Size = new System.Drawing.Size(152, 22);
			this.mDeleteTopicMenuItem.Text = "Delete Topic";
			this.mDeleteTopicMenuItem.Click += new System.EventHandler(this.mDeleteTopicMenuItem_Click);
			// 
			// mImageList
			// 
			this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
			this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mImageList.Images.SetKeyName(0, "Topic");
			this.mImageList.Images.SetKeyName(1, "Closed");
			this.mImageList.Images.SetKeyName(2, "Open");
			// 
			// node1
			// 
			this.node1.Expanded = true;
			this.node1.Name = "node1";
			this.node1.Text = "node1";
			// 
			// nodeConnector1
			// 
			this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
			// 
			// elementStyle1
			// 
			this.elementStyle1.Class = "";
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// mPropertiesGroup
			// 
			this.mPropertiesGroup.Controls.Add(this.mTitleBox);
			this.mPropertiesGroup.Controls.Add(this.mTitleLabel);
			this.mPropertiesGroup.Controls.Add(this.mNameBox);
			this.mPropertiesGroup.Controls.Add(this.mNameLabel);
			this.mPropertiesGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mPropertiesGroup.Location = new System.Drawing.Point(4, 28);
			this.mPropertiesGroup.Name = "mPropertiesGroup";
			this.mPropertiesGroup.Padding = new System.Windows.Forms.Padding(6);
			this.mPropertiesGroup.Size = new System.Drawing.Size(306, 306);
			this.mPropertiesGroup.TabIndex = 0;
			this.mPropertiesGroup.TabStop = false;
			this.mPropertiesGroup.Text = "Topic Properties";
			// 
			// mTitleBox
			// 
			this.mTitleBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTitleBox.Location = new System.Drawing.Point(6, 85);
			this.mTitleBox.Name = "mTitleBox";
			this.mTitleBox.Size = new System.Drawing.Size(294, 20);
			this.mTitleBox.TabIndex = 3;
			this.mTitleBox.TextChanged += new System.EventHandler(this.mTitleBox_TextChanged);
			// 
			// mTitleLabel
			// 
			this.mTitleLabel.AutoSize = true;
			this.mTitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTitleLabel.Location = new System.Drawing.Point(6, 62);
			this.mTitleLabel.Name = "mTitleLabel";
			this.mTitleLabel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.mTitleLabel.Size = new System.Drawing.Size(27, 23);
			this.mTitleLabel.TabIndex = 2;
			this.mTitleLabel.Text = "Title";
			// 
			// mNameBox
			// 
			this.mNameBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.mNameBox.Location = new System.Drawing.Point(6, 42);
			this.mNameBox.Name = "mNameBox";
			this.mNameBox.Size = new System.Drawing.Size(294, 20);
			this.mNameBox.TabIndex = 1;
			this.mNameBox.Leave += new System.EventHandler(this.mNameBox_Leave);
			// 
			// mNameLabel
			// 
			this.mNameLabel.AutoSize = true;
			this.mNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mNameLabel.Location = new System.Drawing.Point(6, 19);
			this.mNameLabel.Name = "mNameLabel";
			this.mNameLabel.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.mNameLabel.Size = new System.Drawing.Size(35, 23);
			this.mNameLabel.TabIndex = 0;
			this.mNameLabel.Text = "Name";
			// 
			// mToolbar
			// 
			this.mToolbar.AntiAlias = true;
			this.mToolbar.Dock = System.Windows.Forms.DockStyle.Top;
			this.mToolbar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.mAddButton,
			this.mDeleteButton,
			this.mPromoteButton,
			this.mDemoteButton,
			this.mMoveUpButton,
			this.mMoveDownButton});
			this.mToolbar.Location = new System.Drawing.Point(0, 0);
			this.mToolbar.Name = "mToolbar";
			this.mToolbar.Size = new System.Drawing.Size(500, 25);
			this.mToolbar.Stretch = true;
			this.mToolbar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.mToolbar.TabIndex = 1;
			this.mToolbar.TabStop = false;
			this.mToolbar.Text = "Topic Toolbar";
			// 
			// mAddButton
			// 
			this.mAddButton.Icon = ((System.Drawing.Icon)(resources.GetObject("mAddButton.Icon")));
			this.mAddButton.Name = "mAddButton";
			this.mAddButton.Text = "Add";
			this.mAddButton.Tooltip = "Add a new topic";
			this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
			// 
			// mDeleteButton
			// 
			this.mDeleteButton.Icon = ((System.Drawing.Icon)(resources.GetObject("mDeleteButton.Icon")));
			this.mDeleteButton.Name = "mDeleteButton";
			this.mDeleteButton.Text = "Delete";
			this.mDeleteButton.Tooltip = "Delete selected topic";
			this.mDeleteButton.Click += new System.EventHandler(this.mDeleteButton_Click);
			// 
			// mPromoteButton
			// 
			this.mPromoteButton.BeginGroup = true;
			this.mPromoteButton.Icon = ((System.Drawing.Icon)(resources.GetObject("mPromoteButton.Icon")));
			this.mPromoteButton.Name = "mPromoteButton";
			this.mPromoteButton.Text = "Promote";
			this.mPromoteButton.Tooltip = "Promote this topic to a higher level";
			this.mPromoteButton.Click += new System.EventHandler(this.mPromoteButton_Click);
			// 
			// mDemoteButton
			// 
			this.mDemoteButton.Icon = ((System.Drawing.Icon)(resources.GetObject("mDemoteButton.Icon")));
			this.mDemoteButton.Name = "mDemoteButton";
			this.mDemoteButton.Text = "Demote";
			this.mDemoteButton.Tooltip = "Demote this topic to a lower level";
			this.mDemoteButton.Click += new System.EventHandler(this.mDemoteButton_Click);
			// 
			// mMoveUpButton
			// 
			this.mMoveUpButton.BeginGroup = true;
			this.mMoveUpButton.Icon = ((System.Drawing.Icon)(resources.GetObject("mMoveUpButton.Icon")));
			this.mMoveUpButton.Name = "mMoveUpButton";
			this.mMoveUpButton.Text = "Move Up";
			this.mMoveUpButton.Tooltip = "Move the topic up";
			this.mMoveUpButton.Click += new System.EventHandler(this.mMoveUpButton_Click);
			// 
			// mMoveDownButton
			// 
			this.mMoveDownButton.Icon = ((System.Drawing.Icon)(resources.GetObject("mMoveDownButton.Icon")));
			this.mMoveDownButton.Name = "mMoveDownButton";
			this.mMoveDownButton.Text = "Move Down";
			this.mMoveDownButton.Tooltip = "Move the topic down";
			this.mMoveDownButton.Click += new System.EventHandler(this.mMoveDownButton_Click);
			// 
			// UserDefinedSourcePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mToolbar);
			this.Controls.Add(this.splitContainer1);
			this.Name = "UserDefinedSourcePage";
			this.Size = new System.Drawing.Size(500, 338);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mTopicTree)).EndInit();
			this.mContextMenu.ResumeLayout(false);
			this.mPropertiesGroup.ResumeLayout(false);
			this.mPropertiesGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mToolbar)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.GroupBox mPropertiesGroup;
		private System.Windows.Forms.TextBox mTitleBox;
		private System.Windows.Forms.Label mTitleLabel;
		private System.Windows.Forms.TextBox mNameBox;
		private System.Windows.Forms.Label mNameLabel;
		private DevComponents.AdvTree.AdvTree mTopicTree;
		private DevComponents.AdvTree.Node node1;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private DevComponents.DotNetBar.Bar mToolbar;
		private DevComponents.DotNetBar.ButtonItem mAddButton;
		private DevComponents.DotNetBar.ButtonItem mDeleteButton;
		private DevComponents.DotNetBar.ButtonItem mPromoteButton;
		private DevComponents.DotNetBar.ButtonItem mDemoteButton;
		private DevComponents.DotNetBar.ButtonItem mMoveUpButton;
		private DevComponents.DotNetBar.ButtonItem mMoveDownButton;
		private System.Windows.Forms.ImageList mImageList;
		private System.Windows.Forms.ContextMenuStrip mContextMenu;
		private System.Windows.Forms.ToolStripMenuItem mInsertTopicMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mDeleteTopicMenuItem;
	}
}
