// Stand-in for ComponentOne C1Editor (C1.Win.C1Editor), a commercial XHTML editing control on Internet Explorer's
// editing engine. This one keeps the document as an XmlDocument and shows its text in a plain multi-line TextBox: typing
// is applied to the document's text nodes (Return starts a new paragraph or list item), and the selection, range, tag,
// style, list and table calls edit the document. It renders no HTML and applies no CSS.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace C1.Win.C1Editor
{
    public delegate void HtmlEventEventHandler(object sender, HtmlEventEventArgs e);

    public enum HtmlEventTypes { Click }

    public enum C1StyleType { Paragraph, Character, List }

    public class C1Editor : UserControl, ISupportInitialize, IMessageFilter
    {
        internal const string XhtmlNs = "http://www.w3.org/1999/xhtml";
        internal static readonly string[] Blocks = { "p", "h1", "h2", "h3", "h4", "h5", "h6", "pre", "div", "li", "td", "th", "blockquote", "ul", "ol", "table", "tr", "title" };
        private readonly TextBox mBox = new TextBox();
        private XmlDocument mDocument;
        private TextPointer mStart, mEnd;
        private XmlNode mRemovedFrom;
        private string mShown = "";
        private bool mRendering, mDirty, mPosted;
        private int mLock;
        private string mTransaction;
        private TextPointer mTyped;
        /// <summary>Undo and redo points: the document and the caret position.</summary>
        private readonly Stack<(string, int)> mUndo = new Stack<(string, int)>(), mRedo = new Stack<(string, int)>();

        public event EventHandler DocumentChanged;
        public event EventHandler SelectionChanged;
        public event HtmlEventEventHandler HtmlEvent;

        public C1Editor()
        {
            mBox.Multiline = true;
            mBox.ScrollBars = ScrollBars.Vertical;
            mBox.ShortcutsEnabled = false;
            mBox.Dock = DockStyle.Fill;
            mBox.TextChanged += delegate { if (!mRendering) ApplyTyping(); };
            mBox.KeyDown += delegate (object s, KeyEventArgs e)
            {
                OnKeyDown(e);
                // Ctrl+Z undoes and Ctrl+Y redoes, where the host leaves them.
                if (!e.Handled && (e.KeyData == (Keys.Control | Keys.Z) || e.KeyData == (Keys.Control | Keys.Y)))
                {
                    if (e.KeyCode == Keys.Z)
                        Undo();
                    else
                        Redo();
                    e.Handled = true;
                }
                if (e.Handled)
                    e.SuppressKeyPress = true;
            };
            mBox.KeyUp += delegate { SyncFromBox(); };
            mBox.MouseUp += delegate
            {
                SyncFromBox();
                if (HtmlEvent != null)
                    HtmlEvent(this, new HtmlEventEventArgs(HtmlEventTypes.Click, new HtmlEventObject(mStart.Node as XmlElement ?? mStart.Node.ParentNode as XmlElement)));
            };
            Controls.Add(mBox);
            Application.AddMessageFilter(this);
            LoadXml("<html xmlns=\"http://www.w3.org/1999/xhtml\"><body></body></html>", null);
        }

        public bool KeyboardShortcutsEnabled { get; set; }
        public string XmlExtensions { get; set; }
        /// <summary>The design-view stylesheet; kept, not applied.</summary>
        private string mDesignCss;
        public XmlDocument Document { get { return mDocument; } }

        public string Xml
        {
            get { return mDocument.OuterXml; }
            set { LoadXml(value, null); }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; mBox.ContextMenuStrip = value; }
        }

        /// <summary>The document's text: block elements on lines of their own, table cells split by tabs.</summary>
        public override string Text
        {
            get { return Layout(null); }
            set { }
        }

        public void LoadXml(string xml, Uri baseUri)
        {
            XmlDocument doc = new EditorDocument();
            doc.PreserveWhitespace = true;
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            Attach(doc);
            mUndo.Clear();
            mRedo.Clear();
        }

        public void LoadDesignCSS(Stream stream)
        {
            mDesignCss = new StreamReader(stream).ReadToEnd();
        }

        public int SelectionStart { get { return Position(mStart); } }
        public int SelectionLength { get { return Position(mEnd) - Position(mStart); } }

        public Selection Selection { get { return new Selection(this, mStart, mEnd); } }

        public void Select(int start, int length)
        {
            SetSelection(PointerAt(start), PointerAt(start + length));
        }

        /// <summary>With the caret in an editable region (contenteditable="true"), selects that region's content, as the
        /// editing engine does; else the whole document.</summary>
        public void SelectAll()
        {
            for (XmlNode node = mStart.Node; node != null; node = node.ParentNode)
                if (node is XmlElement && ((XmlElement)node).GetAttribute("contenteditable") == "true")
                {
                    SetSelection(new TextPointer(node, 0, Position(new TextPointer(node, 0, 0))), new TextPointer(node, 1, Position(new TextPointer(node, 1, 0))));
                    return;
                }
            Select(0, Text.Length);
        }

        public C1TextRange CreateRange()
        {
            return new C1TextRange(this, mStart, mStart);
        }

        public C1TextRange CreateRange(TextPointer start, TextPointer end)
        {
            return new C1TextRange(this, start, end);
        }

        public void BeginTransaction(string name)
        {
            SaveUndo();
            mTransaction = mDocument.OuterXml;
            mLock++;
        }

        public void CommitTransaction()
        {
            mTransaction = null;
            mLock--;
            Flush();
        }

        public void RollbackTransaction()
        {
            string xml = mTransaction;
            mTransaction = null;
            mLock--;
            Restore(xml, Position(mStart));
        }

        public void Copy()
        {
            int a = Position(mStart), b = Position(mEnd);
            if (b > a)
                Clipboard.SetText(Text.Substring(a, b - a));
        }

        public void Cut()
        {
            Copy();
            int a = Position(mStart);
            Edit(delegate { DeleteText(a, Position(mEnd)); mStart = mEnd = PointerAt(a); });
        }

        public void Undo()
        {
            if (mUndo.Count > 0)
            {
                mRedo.Push((mDocument.OuterXml, Position(mStart)));
                (string xml, int at) = mUndo.Pop();
                Restore(xml, at);
            }
        }

        public void Redo()
        {
            if (mRedo.Count > 0)
            {
                mUndo.Push((mDocument.OuterXml, Position(mStart)));
                (string xml, int at) = mRedo.Pop();
                Restore(xml, at);
            }
        }

        /// <summary>
        /// Delete and Ctrl+A (KeyDown, where the host selects all) are the editing engine's own keys: while the editor has
        /// the focus they reach it before any menu shortcut, also when sent (Mono's SendKeys posts them to the form's
        /// active container). Delete not handled there removes the selection, or the character after the caret.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (m.Msg != 0x100 || !mBox.Focused)
                return false;
            Keys key = (Keys)(int)m.WParam | ModifierKeys;
            if (key != Keys.Delete && key != (Keys.Control | Keys.A))
                return false;
            KeyEventArgs e = new KeyEventArgs(key);
            OnKeyDown(e);
            int a = Position(mStart), b = Math.Max(Position(mEnd), Math.Min(a + 1, Text.Length));
            if (!e.Handled && key == Keys.Delete)
                Edit(delegate { DeleteText(a, b); mStart = mEnd = PointerAt(a); });
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        #region Document model
        private void Attach(XmlDocument doc)
        {
            mDocument = doc;
            doc.NodeInserted += OnNodeChanged;
            doc.NodeRemoved += OnNodeChanged;
            doc.NodeChanged += OnNodeChanged;
            mStart = mEnd = PointerAt(0);
            mDirty = false;
            Render();
        }

        /// <summary>Loads an earlier state of the document, the caret at the given position.</summary>
        private void Restore(string xml, int a)
        {
            XmlDocument doc = new EditorDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(xml);
            Attach(doc);
            mStart = mEnd = PointerAt(Math.Min(a, Text.Length));
            mDirty = true;
            Flush();
        }

        private void OnNodeChanged(object sender, XmlNodeChangedEventArgs e)
        {
            mDirty = true;
            // A caret whose node leaves the document goes to where that node was, as in the browser.
            if (e.Action == XmlNodeChangedAction.Remove && IsInside(mStart.Node, e.Node))
                mRemovedFrom = e.OldParent;
            // A change made to the document from outside is reported after the current message.
            if (!mPosted && mLock == 0 && IsHandleCreated)
            {
                mPosted = true;
                BeginInvoke(new MethodInvoker(Flush));
            }
        }

        /// <summary>Raises DocumentChanged once for the changes made so far and shows the new text.</summary>
        private void Flush()
        {
            mPosted = false;
            if (mDirty && mLock == 0)
            {
                mDirty = false;
                if (!IsInside(mStart.Node, mDocument))
                    mStart = mEnd = IsInside(mRemovedFrom, mDocument) ? new TextPointer(mRemovedFrom, 0, 0) : PointerAt(Position(mStart));
                Render();
                if (DocumentChanged != null)
                    DocumentChanged(this, EventArgs.Empty);
            }
        }

        internal void SaveUndo()
        {
            if (mTransaction == null)
            {
                mUndo.Push((mDocument.OuterXml, Position(mStart)));
                mRedo.Clear();
                mTyped = null;
            }
        }

        /// <summary>Runs one editing step: undo point, then DocumentChanged once at the end.</summary>
        internal void Edit(MethodInvoker step)
        {
            SaveUndo();
            mLock++;
            try
            {
                step();
            }
            finally
            {
                mLock--;
            }
            Flush();
        }

        internal void SetSelection(TextPointer start, TextPointer end)
        {
            mStart = start;
            mEnd = end;
            Render();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lays out the body's text. Every text node (and every empty block, as an empty entry)
        /// is recorded with its start position.
        /// </summary>
        private string Layout(List<KeyValuePair<XmlNode, int>> segments)
        {
            StringBuilder sb = new StringBuilder();
            XmlNode body = mDocument.SelectSingleNode("//*[local-name()='body']") ?? mDocument.DocumentElement;
            if (body != null)
                Layout(body, sb, segments ?? new List<KeyValuePair<XmlNode, int>>());
            return sb.ToString();
        }

        private static void Layout(XmlNode node, StringBuilder sb, List<KeyValuePair<XmlNode, int>> segments)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.Whitespace || child.NodeType == XmlNodeType.SignificantWhitespace)
                {
                    segments.Add(new KeyValuePair<XmlNode, int>(child, sb.Length));
                    sb.Append(child.Value);
                }
                else if (child is XmlElement)
                {
                    string name = child.LocalName;
                    bool block = IsBlock(name);
                    if (name == "br")
                    {
                        sb.Append('\n');
                        continue;
                    }
                    if ((name == "td" || name == "th") && child.PreviousSibling is XmlElement)
                        sb.Append('\t');
                    else if (block && sb.Length > 0 && sb[sb.Length - 1] != '\n')
                        sb.Append('\n');
                    int count = segments.Count, length = sb.Length;
                    Layout(child, sb, segments);
                    if (segments.Count == count && (block || child.LocalName == "img"))
                        segments.Add(new KeyValuePair<XmlNode, int>(child, sb.Length));
                    // An empty editable region, table row, paragraph or list item keeps a line of its own (the design stylesheet,
                    // or the editing engine that made the paragraph, gives them a height).
                    if (sb.Length == length && (name == "tr" || name == "p" || name == "li" || name != "td" && name != "th" && ((XmlElement)child).GetAttribute("contenteditable") == "true"))
                        sb.Append('\n');
                    if (block && name != "td" && name != "th" && sb.Length > 0 && sb[sb.Length - 1] != '\n')
                        sb.Append('\n');
                }
            }
        }

        internal static bool IsBlock(string name)
        {
            return Array.IndexOf(Blocks, name) >= 0;
        }

        private static int Length(XmlNode node)
        {
            return node is XmlCharacterData ? node.Value.Length : 0;
        }

        internal int Position(TextPointer pointer)
        {
            List<KeyValuePair<XmlNode, int>> segments = new List<KeyValuePair<XmlNode, int>>();
            string text = Layout(segments);
            XmlNode node = pointer.Node;
            int last = -1;
            foreach (KeyValuePair<XmlNode, int> s in segments)
            {
                if (s.Key == node)
                    return s.Value + Math.Min(pointer.Offset, Length(node));
                if (IsInside(s.Key, node))
                {
                    if (pointer.Offset == 0)
                        return s.Value;
                    last = s.Value + Length(s.Key);
                }
            }
            return last >= 0 ? last : Math.Min(pointer.Position, text.Length);
        }

        internal static bool IsInside(XmlNode node, XmlNode ancestor)
        {
            for (; node != null; node = node.ParentNode)
                if (node == ancestor)
                    return true;
            return false;
        }

        /// <summary>The pointer at a text position; a text node starting there wins over one ending there.</summary>
        internal TextPointer PointerAt(int position)
        {
            List<KeyValuePair<XmlNode, int>> segments = new List<KeyValuePair<XmlNode, int>>();
            Layout(segments);
            KeyValuePair<XmlNode, int> found = new KeyValuePair<XmlNode, int>();
            foreach (KeyValuePair<XmlNode, int> s in segments)
            {
                int end = s.Value + Length(s.Key);
                if (s.Value <= position && position < end)
                    return new TextPointer(s.Key, position - s.Value, position);
                if (found.Key == null && position <= end || found.Key != null && s.Value == position && found.Value + Length(found.Key) < position)
                    found = s;
            }
            if (found.Key == null && segments.Count > 0)
                found = segments[segments.Count - 1];
            if (found.Key == null)
                return new TextPointer(mDocument.DocumentElement, 0, 0);
            int offset = Math.Max(0, Math.Min(position - found.Value, Length(found.Key)));
            return new TextPointer(found.Key, offset, found.Value + offset);
        }

        /// <summary>
        /// Where text or markup goes in at a position: never inside a field (an element marked contenteditable="false"),
        /// which the caret cannot enter; a text beside the field is made for it.
        /// </summary>
        internal TextPointer InsertionPoint(int position)
        {
            TextPointer at = PointerAt(position);
            for (XmlNode node = at.Node; node != null; node = node.ParentNode)
                if (node is XmlElement && ((XmlElement)node).GetAttribute("contenteditable") == "false")
                    return new TextPointer(node.ParentNode.InsertBefore(mDocument.CreateTextNode(""), at.Offset == 0 ? node : node.NextSibling), 0, position);
            return at;
        }
        #endregion

        #region Text editing
        /// <summary>Removes the text between two positions from the text nodes, and the elements of an editable region
        /// that lie wholly between them (the parts of a table go only with their table).</summary>
        internal void DeleteText(int from, int to)
        {
            if (to <= from)
                return;
            List<KeyValuePair<XmlNode, int>> segments = new List<KeyValuePair<XmlNode, int>>();
            Layout(segments);
            Dictionary<XmlNode, int[]> spans = new Dictionary<XmlNode, int[]>();
            foreach (KeyValuePair<XmlNode, int> s in segments)
                for (XmlNode node = s.Key; node is XmlElement || node is XmlCharacterData; node = node.ParentNode)
                {
                    if (!spans.ContainsKey(node))
                        spans[node] = new[] { s.Value, 0 };
                    spans[node][1] = s.Value + Length(s.Key);
                }
            List<XmlNode> gone = new List<XmlNode>();
            foreach (KeyValuePair<XmlNode, int[]> span in spans)
            {
                XmlElement element = span.Key as XmlElement;
                if (element != null && span.Value[0] >= from && span.Value[1] <= to && span.Value[0] < to && Array.IndexOf(new[] { "td", "th", "tr", "thead", "tbody" }, element.LocalName) < 0
                    && element.GetAttribute("contenteditable") != "true" && element.SelectSingleNode("ancestor::*[@contenteditable='true']") != null)
                    gone.Add(element);
            }
            for (int i = segments.Count - 1; i >= 0; i--)
            {
                XmlNode node = segments[i].Key;
                int a = Math.Max(from, segments[i].Value) - segments[i].Value, b = Math.Min(to, segments[i].Value + Length(node)) - segments[i].Value;
                if (b > a)
                    node.Value = node.Value.Remove(a, b - a);
            }
            // Line breaks inside the range go too.
            foreach (XmlNode br in mDocument.SelectNodes("//*[local-name()='br']"))
            {
                int p = Position(new TextPointer(br, 0, 0));
                if (p >= from && p < to && br.ParentNode != null)
                    br.ParentNode.RemoveChild(br);
            }
            foreach (XmlNode element in gone)
                if (element.ParentNode != null)
                    element.ParentNode.RemoveChild(element);
        }

        /// <summary>Inserts text at a position; each line break (Return) starts a new paragraph or list item.</summary>
        internal TextPointer InsertText(int position, string text)
        {
            TextPointer at = InsertionPoint(position);
            XmlNode node = at.Node;
            int offset = at.Offset;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    XmlNode split = SplitBlock(node, offset);
                    if (split != null)
                    {
                        node = split;
                        offset = 0;
                    }
                }
                if (node is XmlCharacterData)
                    node.Value = node.Value.Insert(offset, lines[i]);
                else
                    node = node.AppendChild(mDocument.CreateTextNode(lines[i]));
                offset += lines[i].Length;
            }
            return new TextPointer(node, offset, position + text.Length);
        }

        /// <summary>
        /// Splits the paragraph or list item holding a place in an editable region there, as Return does; text straight in
        /// the region (or a table cell) becomes a paragraph first. Returns the new block's first text, where typing goes on.
        /// Outside a region, or in one that is no div or cell (a title), nothing is split and null is returned.
        /// </summary>
        private XmlNode SplitBlock(XmlNode node, int offset)
        {
            XmlNode block = C1TextRange.FindBlock(node), region = node;
            while (region != null && !(region is XmlElement && ((XmlElement)region).GetAttribute("contenteditable") == "true"))
                region = region.ParentNode;
            if (region == null)
                return null;
            if (block == null || block.LocalName == "td" || block.LocalName == "th")
            {
                XmlNode holder = block ?? region;
                if (Array.IndexOf(new[] { "div", "td", "th" }, holder.LocalName) < 0)
                    return null;
                block = mDocument.CreateElement("p", mDocument.DocumentElement.NamespaceURI);
                while (holder.HasChildNodes)
                    block.AppendChild(holder.FirstChild);
                holder.AppendChild(block);
                if (node == holder)
                    node = block;
            }
            // The content after the place moves, level by level up to the block, into copies of its elements.
            XmlNode container = node, next;
            if (node is XmlText)
            {
                container = node.ParentNode;
                next = ((XmlText)node).SplitText(offset);
            }
            else if (node.LocalName == "img")
            {
                container = node.ParentNode;
                next = offset == 0 ? node : node.NextSibling;
            }
            else
            {
                next = offset == 0 ? node.FirstChild : null;
            }
            XmlNode moved = null;
            while (true)
            {
                XmlNode copy = container.CloneNode(false);
                if (moved != null)
                    copy.AppendChild(moved);
                while (next != null)
                {
                    XmlNode after = next.NextSibling;
                    copy.AppendChild(next);
                    next = after;
                }
                if (container == block)
                {
                    block.ParentNode.InsertBefore(copy, block.NextSibling);
                    for (node = copy; node.FirstChild != null; node = node.FirstChild)
                        ;
                    return node is XmlText ? node : copy.InsertBefore(mDocument.CreateTextNode(""), copy.FirstChild);
                }
                next = container.NextSibling;
                moved = copy;
                container = container.ParentNode;
            }
        }

        /// <summary>Applies what was typed at the caret; typing on where it stopped, up to a line break, is one undo step.</summary>
        private void ApplyTyping()
        {
            string text = mBox.Text.Replace("\r\n", "\n");
            int p = 0, oldEnd = mShown.Length, newEnd = text.Length, caret = Position(mStart);
            bool more = mTyped != null && mTyped == mStart;
            while (p < oldEnd && p < newEnd && p < caret && mShown[p] == text[p])
                p++;
            while (oldEnd > p && newEnd > p && mShown[oldEnd - 1] == text[newEnd - 1])
            {
                oldEnd--;
                newEnd--;
            }
            Edit(delegate
            {
                DeleteText(p, oldEnd);
                mStart = mEnd = newEnd > p ? InsertText(p, text.Substring(p, newEnd - p)) : PointerAt(p);
                mDirty = true;
            });
            if (more)
                mUndo.Pop();
            mTyped = text.IndexOf('\n', p, newEnd - p) < 0 ? mStart : null;
        }

        /// <summary>Shows the document's text and the selection in the text box.</summary>
        private void Render()
        {
            int a = Position(mStart), b = Position(mEnd);
            mRendering = true;
            mShown = Text;
            mBox.Text = mShown.Replace("\n", Environment.NewLine);
            mBox.Select(ToBox(a), ToBox(b) - ToBox(a));
            mRendering = false;
        }

        private int ToBox(int position)
        {
            string box = mBox.Text;
            int i = 0;
            for (int n = 0; i < box.Length && n < position; i++)
                if (box[i] != '\r')
                    n++;
            return i;
        }

        private int FromBox(int index)
        {
            string box = mBox.Text;
            int n = 0;
            for (int i = 0; i < index && i < box.Length; i++)
                if (box[i] != '\r')
                    n++;
            return n;
        }

        private void SyncFromBox()
        {
            // The selected text's length: Mono's SelectionLength counts a line break inside the selection more than once.
            int a = FromBox(mBox.SelectionStart), b = FromBox(mBox.SelectionStart + mBox.SelectedText.Length);
            if (a != Position(mStart) || b != Position(mEnd))
            {
                mStart = PointerAt(a);
                mEnd = PointerAt(b);
                if (SelectionChanged != null)
                    SelectionChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }

    /// <summary>The editor's document: GetElementById finds an element by its id attribute, as the browser's DOM does.</summary>
    internal class EditorDocument : XmlDocument
    {
        public override XmlElement GetElementById(string elementId)
        {
            foreach (XmlElement element in GetElementsByTagName("*"))
                if (element.GetAttribute("id") == elementId)
                    return element;
            return null;
        }
    }

    /// <summary>Stands in for the Internet Explorer event data of an HtmlEvent.</summary>
    public class HtmlEventEventArgs : EventArgs
    {
        public HtmlEventEventArgs(HtmlEventTypes type, HtmlEventObject obj)
        {
            Type = type;
            HTMLEventObj = obj;
        }

        public HtmlEventTypes Type { get; private set; }
        public HtmlEventObject HTMLEventObj { get; private set; }
    }

    public class HtmlEventObject
    {
        public HtmlEventObject(XmlElement source)
        {
            SrcElement = source == null ? null : new HtmlSourceElement(source);
        }

        public HtmlSourceElement SrcElement { get; private set; }
    }

    public class HtmlSourceElement
    {
        private readonly XmlElement mElement;

        public HtmlSourceElement(XmlElement element)
        {
            mElement = element;
        }

        /// <summary>The attribute's value, or null when the element has none.</summary>
        public object getAttribute(string name, int flags)
        {
            return mElement.HasAttribute(name) ? mElement.GetAttribute(name) : null;
        }
    }
}
