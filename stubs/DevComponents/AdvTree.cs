// Stand-in for DevComponents AdvTree (the tree control of the DotNetBar suite): AdvTree, Node and NodeCollection over
// the Windows Forms TreeView/TreeNode, with the events the code handles. A dropped node is moved by the tree itself,
// then AfterNodeDrop is raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node) { Action = action; Node = node; }
        public eTreeAction Action { get; }
        public Node Node { get; }
    }
    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button) { Node = node; Button = button; }
        public Node Node { get; }
        public MouseButtons Button { get; }
    }
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class TreeDragDropEventArgs : EventArgs
    {
        public TreeDragDropEventArgs(Node node, Node oldParent, Node newParent) { Node = node; OldParentNode = oldParent; NewParentNode = newParent; }
        public Node Node { get; }
        public Node OldParentNode { get; }
        public Node NewParentNode { get; }
    }
    public delegate void TreeDragDropEventHandler(object sender, TreeDragDropEventArgs e);

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    /// <summary>A typed view of a TreeNodeCollection.</summary>
    public class NodeCollection : IEnumerable<Node>
    {
        readonly TreeNodeCollection mNodes;
        internal NodeCollection(TreeNodeCollection nodes) { mNodes = nodes; }
        public int Count => mNodes.Count;
        public Node this[int index] => (Node)mNodes[index];
        public int Add(Node node) => mNodes.Add(node);
        public void AddRange(Node[] nodes) => mNodes.AddRange(nodes);
        public void Insert(int index, Node node) => mNodes.Insert(index, node);
        public void Remove(Node node) => mNodes.Remove(node);
        public void RemoveAt(int index) => mNodes.RemoveAt(index);
        public void Clear() => mNodes.Clear();
        public int IndexOf(Node node) => mNodes.IndexOf(node);
        public bool Contains(Node node) => mNodes.Contains(node);
        public IEnumerator<Node> GetEnumerator() { foreach (TreeNode n in mNodes) yield return (Node)n; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Node : TreeNode
    {
        string mImageKey, mImageExpandedKey;
        public Node() { }
        public Node(string text) : base(text) { }
        public new NodeCollection Nodes => new NodeCollection(base.Nodes);
        public new Node Parent => (Node)base.Parent;
        public new Node NextNode => (Node)base.NextNode;
        public new Node PrevNode => (Node)base.PrevNode;
        public object DataKey { get; set; }
        public new int ImageIndex { get => base.ImageIndex; set => base.ImageIndex = SelectedImageIndex = value; }
        public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
        public new string ImageKey { get => mImageKey; set { mImageKey = value; ShowImage(); } }
        public string ImageExpandedKey { get => mImageExpandedKey; set { mImageExpandedKey = value; ShowImage(); } }
        internal void ShowImage() => base.ImageKey = SelectedImageKey = IsExpanded && mImageExpandedKey != null ? mImageExpandedKey : mImageKey;
    }

    public class AdvTree : TreeView, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public string LicenseKey { get; set; }
        public bool DragDropEnabled { get; set; } = true;
        /// <summary>
        /// This flag is never read, and dragging offers only Move, so a dropped node is always
        /// moved. DotNetBar's AdvTree instead lets the user copy a node by dragging with Ctrl held
        /// when the flag is true.
        /// </summary>
        public bool DragDropNodeCopyEnabled { get; set; }
        /// <summary>
        /// These style and connector properties are only stored and never applied, so the tree
        /// draws as a plain TreeView. AdvTree, by contrast, paints its background, nodes and
        /// connector lines from them.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public NodeConnector NodesConnector { get; set; }
        public ElementStyle NodeStyle { get; set; }
        public List<ElementStyle> Styles { get; } = new List<ElementStyle>();
        public new NodeCollection Nodes => new NodeCollection(base.Nodes);
        public new Node SelectedNode { get => (Node)base.SelectedNode; set => base.SelectedNode = value; }

        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public event TreeNodeMouseEventHandler NodeClick;
        public event TreeDragDropEventHandler AfterNodeDrop;

        /// <summary>The first node, depth first, whose Name is name.</summary>
        public Node FindNodeByName(string name) => Find(base.Nodes, n => n.Name == name);
        public Node FindNodeByText(string text) => Find(base.Nodes, n => n.Text == text);
        /// <summary>The next node after start, depth first, whose Text is text.</summary>
        public Node FindNodeByText(string text, Node start, bool ignoreCase)
        {
            bool passed = start == null;
            return Find(base.Nodes, n =>
            {
                if (!passed) { passed = n == start; return false; }
                return string.Compare(n.Text, text, ignoreCase) == 0;
            });
        }
        static Node Find(TreeNodeCollection nodes, Func<Node, bool> match)
        {
            foreach (Node n in nodes)
            {
                if (match(n)) return n;
                Node found = Find(((TreeNode)n).Nodes, match);
                if (found != null) return found;
            }
            return null;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(e.Action == TreeViewAction.ByMouse ? eTreeAction.Mouse : e.Action == TreeViewAction.ByKeyboard ? eTreeAction.Keyboard : eTreeAction.Code, (Node)e.Node));
        }
        protected override void OnNodeMouseClick(System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            NodeClick?.Invoke(this, new TreeNodeMouseEventArgs((Node)e.Node, e.Button));
        }
        protected override void OnAfterExpand(TreeViewEventArgs e) { base.OnAfterExpand(e); ((Node)e.Node).ShowImage(); }
        protected override void OnAfterCollapse(TreeViewEventArgs e) { base.OnAfterCollapse(e); ((Node)e.Node).ShowImage(); }
        protected override void OnItemDrag(ItemDragEventArgs e) { base.OnItemDrag(e); if (AllowDrop && DragDropEnabled) DoDragDrop(e.Item, DragDropEffects.Move); }
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            Node node = e.Data.GetData(typeof(Node)) as Node;
            e.Effect = node != null && !Contains(node, TargetAt(e.X, e.Y)) ? DragDropEffects.Move : DragDropEffects.None;
        }
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            Node node = e.Data.GetData(typeof(Node)) as Node, target = TargetAt(e.X, e.Y);
            if (node != null && !Contains(node, target)) DropNode(node, target);
        }
        Node TargetAt(int x, int y) => (Node)GetNodeAt(PointToClient(new Point(x, y)));
        static bool Contains(Node node, Node target) { for (; target != null; target = target.Parent) if (target == node) return true; return false; }

        /// <summary>Moves node to the end of newParent's children (the top level when null), then raises AfterNodeDrop.</summary>
        void DropNode(Node node, Node newParent)
        {
            Node oldParent = node.Parent;
            node.Remove();
            if (newParent == null) base.Nodes.Add(node); else { ((TreeNode)newParent).Nodes.Add(node); newParent.Expand(); }
            SelectedNode = node;
            AfterNodeDrop?.Invoke(this, new TreeDragDropEventArgs(node, oldParent, newParent));
        }
    }
}
