// Stand-in for ComponentOne C1Editor's selection model (C1.Win.C1Editor: Selection, C1TextRange, the Table and List
// helpers): positions are (node, offset) pairs in the editor's XmlDocument, and every call edits that document.
using System;
using System.Collections.Generic;
using System.Xml;

namespace C1.Win.C1Editor
{
    /// <summary>A place in the document: a text node and a character offset, or an element (offset 0 = its start, else its end).</summary>
    public class TextPointer
    {
        internal TextPointer(XmlNode node, int offset, int position)
        {
            Node = node;
            Offset = offset;
            Position = position;
        }

        public XmlNode Node { get; private set; }
        public int Offset { get; private set; }
        /// <summary>The text position when the pointer was made; used once its node has left the document.</summary>
        internal int Position { get; private set; }

        /// <summary>The node to the left of the caret: the node itself inside its text, else the previous sibling.</summary>
        public XmlNode LeftNode
        {
            get { return Offset > 0 && Node is XmlCharacterData ? Node : Node.PreviousSibling; }
        }
    }

    public class C1TextRange
    {
        protected readonly C1Editor mEditor;

        internal C1TextRange(C1Editor editor, TextPointer start, TextPointer end)
        {
            mEditor = editor;
            Start = start;
            End = end;
        }

        public TextPointer Start { get; protected set; }
        public TextPointer End { get; protected set; }

        /// <summary>The node both ends share: the node itself, or their nearest common ancestor.</summary>
        public XmlNode Node
        {
            get
            {
                for (XmlNode node = Start.Node; node != null; node = node.ParentNode)
                    if (C1Editor.IsInside(End.Node, node))
                        return node;
                return null;
            }
        }

        public void MoveTo(XmlNode node)
        {
            Start = new TextPointer(node, 0, mEditor.Position(new TextPointer(node, 0, 0)));
            End = node is XmlCharacterData ? new TextPointer(node, node.Value.Length, Start.Position + node.Value.Length) : new TextPointer(node, 1, mEditor.Position(new TextPointer(node, 1, 0)));
        }

        /// <summary>Moves the range to start characters after its start, length characters long.</summary>
        public void Move(int start, int length)
        {
            if (Start.Node is XmlCharacterData && Start.Offset + start + length <= Start.Node.Value.Length)
            {
                Start = new TextPointer(Start.Node, Start.Offset + start, Start.Position + start);
                End = new TextPointer(Start.Node, Start.Offset + length, Start.Position + length);
            }
            else if (start != 0 || length != 0)
            {
                int a = mEditor.Position(Start) + start;
                Start = mEditor.PointerAt(a);
                End = mEditor.PointerAt(a + length);
            }
            else
            {
                End = Start;
            }
        }

        public void Select()
        {
            mEditor.SetSelection(Start, End);
        }

        /// <summary>Replaces the range with XHTML markup; the range then covers the new nodes, or is empty at its start when
        /// there are none.</summary>
        public string XmlText
        {
            set
            {
                XmlDocument doc = mEditor.Document;
                List<XmlNode> added = new List<XmlNode>();
                mEditor.Edit(delegate
                {
                    int a = mEditor.Position(Start);
                    mEditor.DeleteText(a, mEditor.Position(End));
                    XmlDocument fragment = new XmlDocument();
                    fragment.LoadXml("<x xmlns=\"" + doc.DocumentElement.NamespaceURI + "\">" + value + "</x>");
                    foreach (XmlNode n in fragment.DocumentElement.ChildNodes)
                        added.Add(doc.ImportNode(n, true));
                    if (added.Count == 0)
                        return;
                    TextPointer at = mEditor.InsertionPoint(a);
                    XmlNode parent, before;
                    XmlNode block = FindBlock(at.Node);
                    if (added.Count > 0 && C1Editor.IsBlock(added[0].LocalName) && block != null && Array.IndexOf(new[] { "p", "h1", "h2", "h3", "h4", "h5", "h6", "pre" }, block.LocalName) >= 0)
                    {
                        // Blocks go after the paragraph holding the caret.
                        parent = block.ParentNode;
                        before = block.NextSibling;
                    }
                    else if (at.Node is XmlText)
                    {
                        parent = at.Node.ParentNode;
                        before = at.Offset == 0 ? at.Node : at.Offset >= at.Node.Value.Length ? at.Node.NextSibling : ((XmlText)at.Node).SplitText(at.Offset);
                    }
                    else if (at.Node is XmlElement && at.Node != doc.DocumentElement)
                    {
                        parent = at.Node;
                        before = at.Offset == 0 ? at.Node.FirstChild : null;
                    }
                    else
                    {
                        parent = doc.SelectSingleNode("//*[local-name()='body']");
                        before = null;
                    }
                    foreach (XmlNode n in added)
                    {
                        parent.InsertBefore(n, before);
                        // An empty list gets its first item, as the editing engine does.
                        if ((n.LocalName == "ul" || n.LocalName == "ol") && !n.HasChildNodes)
                            n.AppendChild(doc.CreateElement("li", n.NamespaceURI));
                    }
                });
                if (added.Count > 0)
                {
                    Start = new TextPointer(added[0], 0, mEditor.Position(new TextPointer(added[0], 0, 0)));
                    XmlNode last = added[added.Count - 1];
                    End = new TextPointer(last, Math.Max(1, last is XmlCharacterData ? last.Value.Length : 1), mEditor.Position(new TextPointer(last, 1, 0)));
                }
                else
                {
                    End = Start;
                }
            }
        }

        /// <summary>The nearest block element holding the node, inside its editable region.</summary>
        internal static XmlElement FindBlock(XmlNode node)
        {
            for (; node != null; node = node.ParentNode)
            {
                XmlElement e = node as XmlElement;
                if (e != null && (e.GetAttribute("contenteditable") == "true" || e.LocalName == "body"))
                    return null;
                if (e != null && C1Editor.IsBlock(e.LocalName))
                    return e;
            }
            return null;
        }
    }

    public class Selection : C1TextRange
    {
        private static readonly string[] Inline = { "strong", "b", "em", "i", "u", "sup", "sub", "code", "font", "topiclink", "a" };

        internal Selection(C1Editor editor, TextPointer start, TextPointer end)
            : base(editor, start, end)
        {
        }

        public Table Table
        {
            get
            {
                XmlElement cell = Find(Start.Node, "td", "th");
                return cell == null ? null : new Table(mEditor, cell);
            }
        }

        public List List
        {
            get
            {
                XmlElement item = Find(Start.Node, "li");
                return item == null ? null : new List(mEditor, item);
            }
        }

        internal static XmlElement Find(XmlNode node, params string[] names)
        {
            for (; node != null; node = node.ParentNode)
                if (node is XmlElement && Array.IndexOf(names, node.LocalName) >= 0)
                    return (XmlElement)node;
            return null;
        }

        /// <summary>The text nodes of the selection, split so that each lies wholly inside it.</summary>
        private List<XmlNode> SplitRuns()
        {
            List<XmlNode> runs = new List<XmlNode>();
            int a = mEditor.Position(Start), b = mEditor.Position(End);
            foreach (XmlNode node in mEditor.Document.SelectNodes("//text()"))
            {
                int p = mEditor.Position(new TextPointer(node, 0, 0)), q = p + node.Value.Length;
                if (q > a && p < b && node.ParentNode != null && !(node.ParentNode.LocalName == "span" && ((XmlElement)node.ParentNode).GetAttribute("class") == "field"))
                {
                    XmlText text = (XmlText)node;
                    if (q > b)
                        text.SplitText(b - p);
                    if (p < a)
                        text = text.SplitText(a - p);
                    runs.Add(text);
                }
            }
            return runs;
        }

        /// <summary>The nodes the selection touches: the caret's node, or the text nodes inside it.</summary>
        private List<XmlNode> Touched()
        {
            List<XmlNode> nodes = new List<XmlNode>();
            int a = mEditor.Position(Start), b = mEditor.Position(End);
            if (b > a)
                foreach (XmlNode node in mEditor.Document.SelectNodes("//text()"))
                {
                    int p = mEditor.Position(new TextPointer(node, 0, 0));
                    if (p + node.Value.Length > a && p < b)
                        nodes.Add(node);
                }
            if (nodes.Count == 0)
                nodes.Add(Start.Node);
            return nodes;
        }

        public bool IsTagApplied(string tag)
        {
            return Find(Start.Node, tag) != null;
        }

        public void ApplyTag(string tag)
        {
            mEditor.Edit(delegate
            {
                if (C1Editor.IsBlock(tag))
                {
                    ApplyBlockTag(tag);
                    return;
                }
                List<XmlNode> runs = SplitRuns();
                foreach (XmlNode run in runs)
                {
                    XmlElement element = mEditor.Document.CreateElement(tag, mEditor.Document.DocumentElement.NamespaceURI);
                    run.ParentNode.ReplaceChild(element, run);
                    element.AppendChild(run);
                }
                if (runs.Count > 0)
                {
                    XmlNode last = runs[runs.Count - 1];
                    Start = new TextPointer(runs[0], 0, 0);
                    End = new TextPointer(last, last.Value.Length, 0);
                }
            });
            mEditor.SetSelection(Start, End);
        }

        private void ApplyBlockTag(string tag)
        {
            XmlDocument doc = mEditor.Document;
            string ns = doc.DocumentElement.NamespaceURI;
            List<XmlNode> blocks = GetTags(C1StyleType.Paragraph, true);
            if (blocks.Count == 0)
            {
                // Text straight inside the editable region: all of it goes into the new block.
                XmlElement editable = Find(Start.Node, "div", "h1", "p");
                while (editable != null && editable.GetAttribute("contenteditable") != "true")
                    editable = Find(editable.ParentNode, "div", "h1", "p");
                if (editable == null)
                    return;
                XmlElement wrapper = doc.CreateElement(tag, ns);
                while (editable.HasChildNodes)
                    wrapper.AppendChild(editable.FirstChild);
                editable.AppendChild(wrapper);
                blocks.Add(wrapper);
                if (tag != "ul" && tag != "ol")
                    return;
                wrapper = doc.CreateElement("li", ns);
                while (blocks[0].HasChildNodes)
                    wrapper.AppendChild(blocks[0].FirstChild);
                blocks[0].AppendChild(wrapper);
                return;
            }
            foreach (XmlNode block in blocks)
            {
                if (tag == "ul" || tag == "ol")
                {
                    XmlNode list = block.LocalName == "li" ? block.ParentNode : null;
                    if (list != null)
                    {
                        Rename(list, tag);
                        continue;
                    }
                    XmlElement item = Rename(block, "li");
                    XmlElement newList = doc.CreateElement(tag, ns);
                    item.ParentNode.ReplaceChild(newList, item);
                    newList.AppendChild(item);
                    // Neighbouring paragraphs join one list.
                    XmlNode previous = newList.PreviousSibling;
                    if (previous != null && previous.LocalName == tag)
                    {
                        previous.AppendChild(item);
                        newList.ParentNode.RemoveChild(newList);
                    }
                }
                else if (block.LocalName != tag && block.LocalName != "li" && block.LocalName != "td" && block.LocalName != "th")
                {
                    Rename(block, tag);
                }
            }
        }

        private static XmlElement Rename(XmlNode node, string name)
        {
            XmlElement element = node.OwnerDocument.CreateElement(name, node.NamespaceURI);
            foreach (XmlAttribute attribute in node.Attributes)
                element.SetAttribute(attribute.LocalName, attribute.Value);
            while (node.HasChildNodes)
                element.AppendChild(node.FirstChild);
            node.ParentNode.ReplaceChild(element, node);
            return element;
        }

        private static void Unwrap(XmlNode element)
        {
            while (element.HasChildNodes)
                element.ParentNode.InsertBefore(element.FirstChild, element);
            element.ParentNode.RemoveChild(element);
        }

        public void RemoveTag(string tag)
        {
            mEditor.Edit(delegate
            {
                if (tag == "ul" || tag == "ol")
                {
                    XmlElement list = Find(Start.Node, tag);
                    if (list != null)
                    {
                        // Each item becomes a paragraph.
                        foreach (XmlNode item in list.SelectNodes("*[local-name()='li']"))
                            list.ParentNode.InsertBefore(Rename(item, "p"), list);
                        list.ParentNode.RemoveChild(list);
                    }
                    return;
                }
                foreach (XmlNode node in GetTags(C1StyleType.Character, true))
                    if (node.LocalName == tag && node.ParentNode != null)
                        Unwrap(node);
            });
        }

        public void ClearFormatting()
        {
            mEditor.Edit(delegate
            {
                foreach (XmlNode node in GetTags(C1StyleType.Character, true))
                    if (node.LocalName != "topiclink" && node.LocalName != "a" && node.ParentNode != null)
                        Unwrap(node);
            });
        }

        /// <summary>The paragraphs, inline elements or lists around the selection, each once.</summary>
        public List<XmlNode> GetTags(C1StyleType type, bool all)
        {
            List<XmlNode> tags = new List<XmlNode>();
            foreach (XmlNode node in Touched())
            {
                XmlNode found = type == C1StyleType.List ? Find(node, "ul", "ol") : FindBlock(node);
                if (type == C1StyleType.Character)
                {
                    for (XmlNode n = node; n != null && n != found; n = n.ParentNode)
                        if (n is XmlElement && Array.IndexOf(Inline, n.LocalName) >= 0 && !tags.Contains(n))
                            tags.Add(n);
                }
                else if (found != null && !tags.Contains(found))
                {
                    tags.Add(found);
                }
            }
            return tags;
        }

        public string GetStyleValue(string name)
        {
            for (XmlNode node = Start.Node; node != null; node = node.ParentNode)
            {
                string value = node is XmlElement ? GetStyle((XmlElement)node, name) : null;
                if (value != null)
                    return value;
            }
            return null;
        }

        private static string GetStyle(XmlElement element, string name)
        {
            foreach (string part in element.GetAttribute("style").Split(';'))
            {
                string[] rule = part.Split(':');
                if (rule.Length == 2 && rule[0].Trim() == name)
                    return rule[1].Trim();
            }
            return null;
        }

        public void ApplyStyle(string name, string value)
        {
            ApplyStyle(name, value, C1StyleType.Paragraph);
        }

        public void ApplyStyle(string name, string value, C1StyleType type)
        {
            mEditor.Edit(delegate
            {
                foreach (XmlNode node in GetTags(type, true))
                {
                    XmlElement element = (XmlElement)node;
                    string style = "";
                    foreach (string part in element.GetAttribute("style").Split(';'))
                        if (part.Trim().Length > 0 && part.Split(':')[0].Trim() != name)
                            style += part.Trim() + "; ";
                    element.SetAttribute("style", style + name + ": " + value);
                }
            });
        }
    }

    /// <summary>The table holding the selection.</summary>
    public class Table
    {
        public enum Action { InsertColumnsLeft, InsertColumnsRight, InsertRowsAbove, InsertRowsBelow, DeleteTable, DeleteColumns, DeleteRows }

        private readonly C1Editor mEditor;
        private readonly XmlElement mCell;

        internal Table(C1Editor editor, XmlElement cell)
        {
            mEditor = editor;
            mCell = cell;
        }

        public void Execute(Action action)
        {
            XmlNode row = mCell.ParentNode;
            XmlElement table = Selection.Find(mCell, "table");
            int index = mCell.SelectNodes("preceding-sibling::*").Count;
            mEditor.Edit(delegate
            {
                switch (action)
                {
                    case Action.DeleteTable:
                        table.ParentNode.RemoveChild(table);
                        break;
                    case Action.DeleteRows:
                        row.ParentNode.RemoveChild(row);
                        break;
                    case Action.InsertRowsAbove:
                    case Action.InsertRowsBelow:
                        XmlNode newRow = row.CloneNode(false);
                        foreach (XmlNode cell in row.SelectNodes("*"))
                            newRow.AppendChild(cell.CloneNode(false));
                        row.ParentNode.InsertBefore(newRow, action == Action.InsertRowsAbove ? row : row.NextSibling);
                        break;
                    default:
                        // Every row, and the colgroup's col list, gains or loses the cell at the column.
                        foreach (XmlNode r in table.SelectNodes(".//*[local-name()='tr' or local-name()='colgroup']"))
                        {
                            XmlNodeList cells = r.SelectNodes("*");
                            if (cells.Count == 0)
                                continue;
                            XmlNode cell = cells[Math.Min(index, cells.Count - 1)];
                            if (action == Action.DeleteColumns)
                                r.RemoveChild(cell);
                            else
                                r.InsertBefore(cell.CloneNode(false), action == Action.InsertColumnsLeft ? cell : cell.NextSibling);
                        }
                        break;
                }
            });
        }
    }

    /// <summary>The list holding the selection.</summary>
    public class List
    {
        public enum Action { Indent, Outdent }
        public enum ListType { Ordered, Unordered }

        private readonly C1Editor mEditor;
        private readonly XmlElement mItem;

        internal List(C1Editor editor, XmlElement item)
        {
            mEditor = editor;
            mItem = item;
        }

        public ListType Type
        {
            get { return mItem.ParentNode.LocalName == "ol" ? ListType.Ordered : ListType.Unordered; }
        }

        public void Execute(Action action)
        {
            XmlNode list = mItem.ParentNode;
            mEditor.Edit(delegate
            {
                if (action == Action.Indent)
                {
                    // The item moves into a list inside the item before it.
                    XmlNode previous = mItem.PreviousSibling;
                    while (previous != null && !(previous is XmlElement))
                        previous = previous.PreviousSibling;
                    if (previous == null)
                        return;
                    XmlNode inner = previous.LastChild;
                    if (inner == null || inner.LocalName != list.LocalName)
                        inner = previous.AppendChild(list.OwnerDocument.CreateElement(list.LocalName, list.NamespaceURI));
                    inner.AppendChild(mItem);
                }
                else if (list.ParentNode.LocalName == "li")
                {
                    list.ParentNode.ParentNode.InsertBefore(mItem, list.ParentNode.NextSibling);
                    if (!list.HasChildNodes)
                        list.ParentNode.RemoveChild(list);
                }
                else
                {
                    // A top-level item leaves the list as a paragraph; the items after it form a new list.
                    XmlNode rest = list.CloneNode(false);
                    while (mItem.NextSibling != null)
                        rest.AppendChild(mItem.NextSibling);
                    XmlElement p = list.OwnerDocument.CreateElement("p", list.NamespaceURI);
                    while (mItem.HasChildNodes)
                        p.AppendChild(mItem.FirstChild);
                    list.RemoveChild(mItem);
                    list.ParentNode.InsertBefore(p, list.NextSibling);
                    if (rest.HasChildNodes)
                        list.ParentNode.InsertBefore(rest, p.NextSibling);
                    if (!list.HasChildNodes)
                        list.ParentNode.RemoveChild(list);
                }
            });
        }
    }
}
