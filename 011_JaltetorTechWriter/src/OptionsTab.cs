/*
 * Options tab built from the project's options controls. Bind binds each control to the project
 * and makes its OptionChanged event call MainForm.UpdateProject. It then builds an AdvTree
 * hierarchy from each control's Level, tagging each node with its control. Clicking a node docks
 * that node's control into the splitter's right panel, and Bind does the same for the first
 * control. The designer's placeholder nodes are cleared by Bind.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter 
{
	public class OptionsTabBase : UserControl 
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

		public OptionsTabBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Both methods do nothing here; subclasses override them to attach to or detach from a
		/// project.
		/// </summary>
		public virtual void Bind(Project project) { }

        public virtual void Unbind() { }
    }

	public class OptionsTab : OptionsTabBase
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer mSplitter;
        private DevComponents.AdvTree.AdvTree mOptionTree;
        private System.Windows.Forms.GroupBox mTreeGroup;
        private DevComponents.AdvTree.Node Node3;
        private DevComponents.AdvTree.Node Node0;
        private DevComponents.AdvTree.Node Node1;
        private DevComponents.AdvTree.Node Node2;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
		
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Node3 = new DevComponents.AdvTree.Node();
            this.Node0 = new DevComponents.AdvTree.Node();
            this.Node1 = new DevComponents.AdvTree.Node();
            this.Node2 = new DevComponents.AdvTree.Node();
            this.mSplitter = new System.Windows.Forms.SplitContainer();
            this.mTreeGroup = new System.Windows.Forms.GroupBox();
            this.mOptionTree = new DevComponents.AdvTree.AdvTree();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            ((System.ComponentModel.ISupportInitialize)(this.mSplitter)).BeginInit();
            this.mSplitter.Panel1.SuspendLayout();
            this.mSplitter.SuspendLayout();
            this.mTreeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mOptionTree)).BeginInit();
            this.SuspendLayout();
            // 
            // Node3
            // 
            this.Node3.Name = "Node3";
            this.Node3.Text = "Database Options";
            // 
            // Node0
            // 
            this.Node0.Name = "Node0";
            this.Node0.Text = "Table Options";
            // 
            // Node1
            // 
            this.Node1.Name = "Node1";
            this.Node1.Text = "View Options";
            // 
            // Node2
            // 
            this.Node2.Name = "Node2";
            this.Node2.Text = "Function Options";
            // 
            // mSplitter
            // 
            this.mSplitter.BackColor = System.Drawing.Color.Transparent;
            this.mSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSplitter.Location = new System.Drawing.Point(0, 0);
            this.mSplitter.Name = "mSplitter";
            // 
            // mSplitter.Panel1
            // 
            this.mSplitter.Panel1.Controls.Add(this.mTreeGroup);
            this.mSplitter.Panel1.Padding = new System.Windows.Forms.Padding(4);
            this.mSplitter.Size = new System.Drawing.Size(520, 412);
            this.mSplitter.SplitterDistance = 173;
            this.mSplitter.TabIndex = 0;
            // 
            // mTreeGroup
            // 
            this.mTreeGroup.Controls.Add(this.mOptionTree);
            this.mTreeGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTreeGroup.Location = new System.Drawing.Point(4, 4);
            this.mTreeGroup.Name = "mTreeGroup";
            this.mTreeGroup.Padding = new System.Windows.Forms.Padding(5);
            this.mTreeGroup.Size = new System.Drawing.Size(165, 404);
            this.mTreeGroup.TabIndex = 1;
            this.mTreeGroup.TabStop = false;
            this.mTreeGroup.Text = "Show options for";
            // 
            // mOptionTree
            // 
            this.mOptionTree.AllowDrop = true;
            this.mOptionTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
            // 
            // 
            // 
            this.mOptionTree.BackgroundStyle.Class = "";
            this.mOptionTree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.mOptionTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mOptionTree.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.mOptionTree.Location = new System.Drawing.Point(5, 18);
            this.mOptionTree.Name = "mOptionTree";
            this.mOptionTree.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.Node3,
            this.Node0,
            this.Node1,
            this.Node2});
            this.mOptionTree.NodesConnector = this.nodeConnector1;
            this.mOptionTree.NodeStyle = this.elementStyle1;
            this.mOptionTree.PathSeparator = ";";
            this.mOptionTree.Size = new System.Drawing.Size(155, 381);
            this.mOptionTree.Styles.Add(this.elementStyle1);
            this.mOptionTree.TabIndex = 0;
            this.mOptionTree.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.mOptionTree_NodeClick);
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
            // OptionsTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSplitter);
            this.Name = "OptionsTab";
            this.Size = new System.Drawing.Size(520, 412);
            this.mSplitter.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mSplitter)).EndInit();
            this.mSplitter.ResumeLayout(false);
            this.mTreeGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mOptionTree)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		public OptionsTab()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        public override void Bind(Project project)
        {
            IOptionsControl[] optionsArray = project.GetOptionsControls();

            // Preload the controls with the data.  Does't matter if they are
            // associated yet.
            foreach (IOptionsControl control in optionsArray)
            {
                control.Bind(project);
                // The handler casts FindForm() to MainForm when an option changes, so this tab
                // must be hosted on a MainForm by then.
                control.OptionChanged += delegate { ((MainForm)FindForm()).UpdateProject(); };
            }

            // Add the controls to the collection
            mOptionTree.Nodes.Clear();

            // Keep track of the levels
            int level = 0;
            // currentParent is the collection that receives the next node, and level is its depth,
            // with 0 meaning the tree root.
            DevComponents.AdvTree.NodeCollection currentParent = mOptionTree.Nodes;
            DevComponents.AdvTree.Node lastNode = null;

            // Iterate through the options controls and add them to the list
            for(int index = 0; index < optionsArray.Length; index++)
            {
                // If there is a last node, it needs to be added to the proper 
                // place in the heirarchy
                if (lastNode != null)
                {
                    // Moving down one level
                    if (optionsArray[index].Level > level)
                    {
                        // Depth rises by at most one per item, so a jump from Level 0 to Level 2
                        // still nests only one level under the previous node.
                        currentParent = lastNode.Nodes;
                        level++;
                    }
                    else
                    {
                        // Move up until the correct level is found
                        while (optionsArray[index].Level < level)
                        {
                            // Each step climbs from lastNode to its parent and makes currentParent
                            // that parent's sibling collection. Example: with levels 0,1,2,0, the
                            // last item takes two steps, leaving lastNode at the first top node
                            // and currentParent at mOptionTree.Nodes.
                            lastNode = lastNode.Parent;
                            currentParent = lastNode.Parent != null ? lastNode.Parent.Nodes : mOptionTree.Nodes;
                            level--;
                        }

                        // Reset to the base in the hierarchy
                        if (level == 0)
                            currentParent = mOptionTree.Nodes;
                    }
                }

                // Add the node
                lastNode = new DevComponents.AdvTree.Node(optionsArray[index].Heading);
                currentParent.Add(lastNode);
                // The tag carries the options control so a later node click can show it.
                lastNode.Tag = optionsArray[index];
            }

            // Show everything
            mOptionTree.ExpandAll();

            // By default show the first option control if it's a Windows control
            if (optionsArray.Length > 0)
                ShowControl(optionsArray[0] as UserControl);
        }

        /// <summary>
        /// A null control, such as an options control that is not a UserControl, leaves the panel
        /// unchanged.
        /// </summary>
        private void ShowControl(UserControl control)
        {
            // Invalid node
            if (control == null)
                return;

            // Only one control is shown at a time; Clear detaches the previous one, and the new
            // control fills the panel.
            mSplitter.Panel2.Controls.Clear();
            mSplitter.Panel2.Controls.Add(control);
            control.Dock = DockStyle.Fill;
        }

        private void mOptionTree_NodeClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            // Invalid node
            if (e.Node == null)
                return;

            ShowControl(e.Node.Tag as UserControl);
        }
	} 
}
