// Stand-in for ComponentOne C1Editor (C1.Win.C1Editor), a commercial XHTML editing control on Internet Explorer's
// editing engine. This one keeps the document as an XmlDocument and shows its text in a plain multi-line TextBox: typing
// is applied to the document's text nodes (a line break becomes <br/>), and the selection, range, tag, style, list and
// table calls edit the document. It renders no HTML and applies no CSS.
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
        private readonly Stack<string> mUndo = new Stack<string>(), mRedo = new Stack<string>();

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
            mBox.KeyDown += delegate (object s, KeyEventArgs e) { OnKeyDown(e); if (e.Handled) e.SuppressKeyPress = true; };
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

        public void SelectAll()
        {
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
            Restore(xml);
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
                mRedo.Push(mDocument.OuterXml);
                Restore(mUndo.Pop());
            }
        }

        public void Redo()
        {
            if (mRedo.Count > 0)
            {
                mUndo.Push(mDocument.OuterXml);
                Restore(mRedo.Pop());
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

        private void Restore(string xml)
        {
            int a = Position(mStart);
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
                mUndo.Push(mDocument.OuterXml);
                mRedo.Clear();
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
                    // An empty editable region or table row keeps a line of its own (the design stylesheet gives them a height).
                    if (sb.Length == length && (name == "tr" || name != "td" && name != "th" && ((XmlElement)child).GetAttribute("contenteditable") == "true"))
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
        /// <summary>Removes the text between two positions from the text nodes.</summary>
        internal void DeleteText(int from, int to)
        {
            if (to <= from)
                return;
            List<KeyValuePair<XmlNode, int>> segments = new List<KeyValuePair<XmlNode, int>>();
            Layout(segments);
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
        }

        /// <summary>Inserts text at a position; each line break becomes a br element.</summary>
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
                    XmlNode br = mDocument.CreateElement("br", mDocument.DocumentElement.NamespaceURI);
                    XmlNode rest = node is XmlText ? ((XmlText)node).SplitText(offset) : null;
                    if (rest != null)
                        rest.ParentNode.InsertBefore(br, rest);
                    else
                        node.AppendChild(br);
                    node = rest ?? node.AppendChild(mDocument.CreateTextNode(""));
                    offset = 0;
                }
                if (node is XmlCharacterData)
                    node.Value = node.Value.Insert(offset, lines[i]);
                else
                    node = node.AppendChild(mDocument.CreateTextNode(lines[i]));
                offset += lines[i].Length;
            }
            return new TextPointer(node, offset, position + text.Length);
        }

        private void ApplyTyping()
        {
            string text = mBox.Text.Replace("\r\n", "\n");
            int p = 0, oldEnd = mShown.Length, newEnd = text.Length;
            while (p < oldEnd && p < newEnd && mShown[p] == text[p])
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
            int a = FromBox(mBox.SelectionStart), b = FromBox(mBox.SelectionStart + mBox.SelectionLength);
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
