/*
 * Lets a user pick a topic from a table of contents and edit its annotations in an XML editor,
 * with the tree on the left and the editor on the right. Bind fills the tree from the project: a
 * Document Overview node holding the cover page and header/footer, one subtree per source built
 * from topic levels, and a Mismatched Annotations node when any exist. Selecting a node first
 * flushes pending annotation changes and clears the two bound-annotation maps. It then has the
 * project or the source's content generator write the topic as XML, which refills those maps, and
 * imports that XML into the editor. Later editor changes come back by annotation id and are looked
 * up in mBoundAnnotations and queued. The find dialog searches one topic at a time, and each time
 * the editor runs out of matches the handler steps through the tree to the next or previous topic.
 * mIsInitializing keeps selection handling and change notification quiet while the tree is being
 * rebuilt.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.XmlEditor;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Most public members forward a host menu or toolbar command to the embedded editor. The
    /// remaining ones bind the tab to a project, drive the find dialog across topics, or open
    /// dialogs whose results are passed to the editor.
    /// </summary>
    public class AnnotateTab : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Zero means the first layout has not yet recorded sizes. AnnotateTab_Layout fills this
        /// and the other mOriginal fields once, and AnnotateTab_Resize does nothing until it is
        /// set.
        /// </summary>
        private int mOriginalTabHeight = 0;
        private int mOriginalTabWidth = 0;
        private int mOriginalContentOptionsBoxHeight = 0;
        private int mOriginalContentOptionsBoxWidth = 0;
        private int mOriginalContentsTreeHeight = 0;
        private int mOriginalContentsTreeWidth = 0;
        private int mOriginalContentsBoxHeight = 0;
        /// <summary>
        /// The check box tops are stored so that resizing can move both check boxes down by the
        /// same amount the tree grows.
        /// </summary>
        private int mOriginalShowFilteredTopicsTop = 0;
        private int mOriginalAllowSummaryEditingTop = 0;
        private TechWriterProject mProject;
        /// <summary>
        /// Holds the Tag of the selected tree node. It is null while the mismatched-annotations
        /// grid is shown, and RemoveAnnotation does nothing in that state.
        /// </summary>
        private object mItem = null;
        /// <summary>
        /// Set to "Sources" for the overview and source static pages, to the item type from
        /// GetTypeOfItem for item topics, to the listing type for summaries, and to null for the
        /// cover page and header/footer.
        /// </summary>
        private string mItemType = null;
        /// <summary>
        /// The source of the topic in the editor, or null for project-level pages. It is passed to
        /// the AnnotationManager when an edited annotation is registered, and it controls whether
        /// the find dialog offers Source scope.
        /// </summary>
        private Source mSource = null;
        private AnnotationGrid mListingGrid = null;
        /// <summary>
        /// Holds one list per source, at the same index as mProject.Sources. The array object
        /// itself is also stored as the Tag of the Mismatched Annotations node, and the code
        /// recognises that node by comparing references to it.
        /// </summary>
        private List<Annotation>[] mMismatchedAnnotations = null;
        private FindDialog mFindDialog = null;
        /// <summary>
        /// The node that was selected when the current search started. If stepping through the tree
        /// comes back to it and the dialog has counted no matches, the search ends with a warning.
        /// </summary>
        private Node mFirstFindNode = null;
        /// <summary>
        /// Filled by the topic generators while they write a topic, and cleared by FlushAnnotations
        /// before every regeneration, so it only describes the topic currently in the editor.
        /// </summary>
        private Dictionary<string, int> mBoundAnnotationIds;
        /// <summary>
        /// Maps the numeric annotation id to the Annotation object. The editor reports ids as
        /// strings, and those strings are converted with Convert.ToInt32 before the lookup.
        /// </summary>
        private Dictionary<int, Annotation> mBoundAnnotations;
        /// <summary>
        /// Starts true and is set true again by Bind and Unbind(). It stays true until
        /// BuildContentTree finishes, so the node selections made while the tree is being filled
        /// neither load topics nor raise AnnotationChanged.
        /// </summary>
        private bool mIsInitializing = true;
        /// <summary>
        /// The Name of the last selected node. Bind reselects that node after rebinding the same
        /// project, and clears the name when a different project is bound.
        /// </summary>
        private string mLastNodeName;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox mAnnotationsBox;
        private System.Windows.Forms.GroupBox mContextBox;
        private DevComponents.AdvTree.AdvTree mContentsTree;
        private System.Windows.Forms.Label mContentsLabel;
        private System.Windows.Forms.ImageList mImageList;
        private System.Windows.Forms.SplitContainer mAnnotationSplitContainer;
        private System.Windows.Forms.ContextMenuStrip mEditorContextMenu;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem insertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem insertColumnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertColumnsToTheRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowsAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowsBelowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem columnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tablePropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imagePropertiesToolStripMenuItem;
        private System.Windows.Forms.CheckBox mShowFilteredTopics;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private Jaltetor.TechWriter.XmlEditor.XmlEditorControl mXmlEditor;
        private System.Windows.Forms.CheckBox mAllowSummaryEditing;

        public AnnotateTab()
        {
            InitializeComponent();

            // The grid is created once but not added to any control here. It is put into
            // mAnnotationsBox only when the mismatched node is selected.
            mListingGrid = new AnnotationGrid();
            mListingGrid.Dock = DockStyle.Fill;

            mXmlEditor.ContextMenuStrip = mEditorContextMenu;

            // Both maps exist before any selection, so FlushAnnotations and the editor callbacks
            // can clear them or read from them without null checks.
            mBoundAnnotationIds = new Dictionary<string, int>();
            mBoundAnnotations = new Dictionary<int, Annotation>();
        }

        /// <summary>
        /// Climbs the parent chain until it finds the MainForm and asks it to save the project.
        /// This requires some ancestor to be a MainForm; otherwise the loop reaches a null Parent
        /// and GetType throws.
        /// </summary>
        private void mXmlEditor_SaveFileEvent(object sender, EventArgs e)
        {
            MainForm mainForm;

            Control control = Parent;
            while (control.GetType() != typeof(MainForm))
            {
                control = control.Parent;
            }
            mainForm = (MainForm)control;
            mainForm.SaveProject();
        }

        /// <summary>
        /// Raised by the editor, so the link dialog opens the same way as from the host's Link
        /// command.
        /// </summary>
        private void mXmlEditor_InsertLink(object sender, EventArgs e)
        {
            Link();
        }

        /// <summary>
        /// Raised after an editor change has been queued on its annotation, and not while
        /// mIsInitializing is set.
        /// </summary>
        public event EventHandler AnnotationChanged;
        /// <summary>
        /// Raised after every topic load so the host can read GetSelectedSource.
        /// </summary>
        public event EventHandler<EventArgs> SourceChanged;
        /// <summary>
        /// The sender passed to handlers is the element name string reported by the editor, not
        /// this control.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary>
        /// Grows the tree and moves both check boxes by the change in tab height since the first
        /// layout. For example, with an original tab height of 400, a tree height of 314 and the
        /// filter box top at 355, a height of 500 gives a delta of 100, so the tree becomes 414
        /// tall and the box moves to 455. Widths are left to docking.
        /// </summary>
        private void AnnotateTab_Resize(object sender, System.EventArgs e)
        {
            if (mOriginalTabHeight > 0)
            {
                int verticalDelta = Height - mOriginalTabHeight;
                mContentsTree.Height = mOriginalContentsTreeHeight + verticalDelta;
                mShowFilteredTopics.Top = mOriginalShowFilteredTopicsTop + verticalDelta;
                mAllowSummaryEditing.Top = mOriginalAllowSummaryEditingTop + verticalDelta;
            }
        }
        
        public void Cut()
        {
            mXmlEditor.CutSelection();
        }

        /// <summary>
        /// File > Print Topic: prints the text of the topic in the editor, page after page until all
        /// of it is out, through the print dialog; with no printer installed, the print preview is
        /// shown instead.
        /// </summary>
        public void Print()
        {
            string text = mXmlEditor.Controls[0].Text;   // the editor's document, as the editor shows it
            // The offset of the first character not yet printed, shared by both handlers.
            // BeginPrint sets it back to zero, so a second print, or a print after a preview,
            // starts again at the top.
            int printed = 0;
            PrintDocument document = new PrintDocument();
            // The document name is the selected node's text, or "Topic" when nothing is selected.
            document.DocumentName = mContentsTree.SelectedNode == null ? "Topic" : mContentsTree.SelectedNode.Text;
            document.BeginPrint += delegate { printed = 0; };
            document.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                // Laid out in points, the margins given in hundredths of an inch: Mono's printer graphics
                // puts text where it is asked only in points. Each page takes the whole lines that fit in
                // its margins, and the rest goes on the next.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                // MarginBounds is given in hundredths of an inch and a point is 1/72 inch, so each
                // value is multiplied by 0.72. A 100-unit margin (one inch) becomes 72 points.
                RectangleF area = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
                // LineLimit makes MeasureString and DrawString count and draw only lines that fit
                // completely inside the area.
                StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
                int characters, lines;
                // characters receives how many of the remaining characters fit on this page, and
                // exactly that many are drawn next.
                e.Graphics.MeasureString(text.Substring(printed), Font, area.Size, format, out characters, out lines);
                e.Graphics.DrawString(text.Substring(printed, characters), Font, Brushes.Black, area, format);
                printed += characters;
                // For example, 5000 characters with about 1800 fitting per page print at offsets
                // 0, 1800 and 3600, and the third page ends with printed at 5000, which stops
                // paging. Empty text gives a single blank page.
                e.HasMorePages = printed < text.Length;
            };
            // With no installed printers, the print dialog is skipped and the pages are shown in a
            // preview instead.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                PrintPreviewDialog preview = new PrintPreviewDialog();
                preview.Document = document;
                preview.ShowDialog(this);
                preview.Dispose();
                return;
            }
            PrintDialog dialog = new PrintDialog();
            dialog.Document = document;
            // Printing happens only when the user confirms with OK.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                document.Print();
            }
            dialog.Dispose();
        }
        
        public void Copy()
        {
            mXmlEditor.CopySelection();
        }
        
        public void Paste()
        {
            mXmlEditor.Paste();
        }
        
        public void Delete()
        {
            mXmlEditor.DeleteSelection();
        }

        public void SelectAll()
        {
            mXmlEditor.SelectAll();
        }
        
        public void Undo()
        {
            mXmlEditor.Undo();
        }
        
        public void Redo()
        {
            mXmlEditor.Redo();
        }
        
        public void Find()
        {
            // Reuses the open dialog. A new dialog, with its two handlers attached once, is
            // created only when none exists or the previous one was closed and disposed.
            if (mFindDialog == null || mFindDialog.IsDisposed)
            {
                mFindDialog = new FindDialog(mXmlEditor);
                mFindDialog.NoMoreMatches += new EventHandler<EventArgs>(mFindDialog_NoMoreMatches);
                mFindDialog.NewFind += new EventHandler<EventArgs>(mFindDialog_NewFind);
                // Set only when the dialog is created. OnSourceChanged keeps this value current on
                // later topic changes.
                mFindDialog.AllowSourceScope = (mSource != null);
            }
            // The dialog is shown modeless, owned by this control's window.
            mFindDialog.Show((IWin32Window)Control.FromHandle(Handle));
        }

        /// <summary>
        /// Records where the search starts, then clears and sets the same selection so
        /// AfterNodeSelect runs again and reloads the topic before the editor restarts its search.
        /// </summary>
        void mFindDialog_NewFind(object sender, EventArgs e)
        {
            mFirstFindNode = mContentsTree.SelectedNode;
            mContentsTree.SelectedNode = null;
            mContentsTree.SelectedNode = mFirstFindNode;
            mXmlEditor.StartFind(mFindDialog.SearchUp);
        }

        /// <summary>
        /// Called when the editor has no more matches in the current topic. It moves the tree
        /// selection to the neighbouring topic in pre-order, loads it, and continues the search
        /// there, or stops with a warning once it has come back to mFirstFindNode without any
        /// matches.
        /// </summary>
        private void mFindDialog_NoMoreMatches(object sender, EventArgs e)
        {
            Node node;

            // In Design scope the search stays inside one topic. If anything matched, the topic is
            // reloaded and searched again from its start; otherwise the search ends.
            if (mFindDialog.Scope == FindDialog.SearchScope.Design)
            {
                if (mFindDialog.MatchCount > 0)
                {
                    node = mContentsTree.SelectedNode;
                    mContentsTree.SelectedNode = null;
                    mContentsTree.SelectedNode = node;
                    // Pumps pending window messages after the reselection and before the search
                    // restarts on the reloaded topic. The other branches follow the same pattern.
                    Application.DoEvents();
                    mXmlEditor.StartFind(mFindDialog.SearchUp);
                    mFindDialog.FindNext();
                }
                else
                {
                    mFindDialog.ShowWarning("No matches found.");
                }
                return;
            }

            if (mFindDialog.SearchUp)
            {
                node = mContentsTree.SelectedNode;
                Topic topic = node.Tag as Topic;

                // In Source scope, stepping up from the source's root topic (the one whose Context
                // is the Source) wraps to that source's last, deepest descendant, so the search
                // never leaves the source.
                if (mFindDialog.Scope == FindDialog.SearchScope.Source && topic != null && topic.Context is Source)
                {
                    while (node.Nodes.Count > 0)
                    {
                        node = node.Nodes[node.Nodes.Count - 1];
                    }
                    mContentsTree.SelectedNode = node;
                    Application.DoEvents();
                    // Continues unless the search has arrived back where it began with no matches
                    // found. The same test appears in every branch below.
                    if (mContentsTree.SelectedNode != mFirstFindNode || mFindDialog.MatchCount > 0)
                    {
                        mXmlEditor.StartFind(mFindDialog.SearchUp);
                        mFindDialog.FindNext();
                    }
                    else
                    {
                        mFindDialog.ShowWarning("No matches found.");
                    }
                }
                else if (node.PrevNode == null)
                {
                    if (node.Parent != null)
                    {
                        node = node.Parent;
                    }
                    else
                    {
                        while (node.NextNode != null)
                        {
                            node = node.NextNode;
                        }
                        while (node.Nodes.Count > 0)
                        {
                            node = node.Nodes[node.Nodes.Count - 1];
                        }
                    }
                    mContentsTree.SelectedNode = node;
                    Application.DoEvents();
                    if (mContentsTree.SelectedNode != mFirstFindNode || mFindDialog.MatchCount > 0)
                    {
                        mXmlEditor.StartFind(mFindDialog.SearchUp);
                        mFindDialog.FindNext();
                    }
                    else
                    {
                        mFindDialog.ShowWarning("No matches found.");
                    }
                }
                else
                {
                    // The pre-order predecessor is the deepest last descendant of the previous
                    // sibling. For example, stepping up from C, where B has children B1 and B2 and
                    // B2 has child X, selects X.
                    node = node.PrevNode;
                    while (node.Nodes.Count > 0)
                    {
                        node = node.Nodes[node.Nodes.Count - 1];
                    }
                    mContentsTree.SelectedNode = node;
                    Application.DoEvents();
                    if (mContentsTree.SelectedNode != mFirstFindNode || mFindDialog.MatchCount > 0)
                    {
                        mXmlEditor.StartFind(mFindDialog.SearchUp);
                        mFindDialog.FindNext();
                    }
                    else
                    {
                        mFindDialog.ShowWarning("No matches found.");
                    }
                }
            }
            else // Search Down
            {
                Node nextNode;

                node = mContentsTree.SelectedNode;
                // Going down, a node's first child comes next in pre-order.
                if (node.Nodes.Count > 0)
                {
                    mContentsTree.SelectedNode = node.Nodes[0];
                    Application.DoEvents();
                    if (mContentsTree.SelectedNode != mFirstFindNode || mFindDialog.MatchCount > 0)
                    {
                        mXmlEditor.StartFind(mFindDialog.SearchUp);
                        mFindDialog.FindNext();
                    }
                    else
                    {
                        mFindDialog.ShowWarning("No matches found.");
                    }
                }
                else
                {
                    // With no children, the search goes to the next sibling, or climbs to the
                    // nearest ancestor that has a next sibling. In Source scope, reaching the
                    // source's root topic while climbing selects that root instead, wrapping
                    // inside the source.
                    nextNode = node.NextNode;
                    for (Node parent = node.Parent; nextNode == null && parent != null; parent = parent.Parent)
                    {
                        nextNode = parent.NextNode;

                        Topic parentTopic = parent.Tag as Topic;
                        if (mFindDialog.Scope == FindDialog.SearchScope.Source && parentTopic != null && parentTopic.Context is Source)
                        {
                            nextNode = parent;
                            break;
                        }
                    }
                    if (nextNode != null)
                    {
                        mContentsTree.SelectedNode = nextNode;
                        Application.DoEvents();
                        if (nextNode != mFirstFindNode || mFindDialog.MatchCount > 0)
                        {
                            mXmlEditor.StartFind(mFindDialog.SearchUp);
                            mFindDialog.FindNext();
                        }
                        else
                        {
                            mFindDialog.ShowWarning("No matches found.");
                        }
                    }
                    else
                    {
                        // Wrap to the beginning.
                        mContentsTree.SelectedNode = mContentsTree.Nodes[0];
                        Application.DoEvents();
                        if (mContentsTree.Nodes[0] != mFirstFindNode || mFindDialog.MatchCount > 0)
                        {
                            mXmlEditor.StartFind(mFindDialog.SearchUp);
                            mFindDialog.FindNext();
                        }
                        else
                        {
                            mFindDialog.ShowWarning("No matches found.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the image picker over the project's image cache. A null SelectedImage after OK
        /// means nothing was picked. Otherwise the image's cached path and stored width and height
        /// are passed so the editor can size the image.
        /// </summary>
        public void InsertImage()
        {
            InsertImageDialog imageDialog;
            DialogResult result;
            string imageRef;
            ImageFile imageFile;

            imageDialog = new InsertImageDialog(mProject);
            result = imageDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                imageRef = imageDialog.SelectedImage;
                if (imageRef != null)
                {
                    imageFile = mProject.ImageCache.GetImageFile(imageRef);
                    mXmlEditor.InsertImage(mProject.ImageCache.GetImagePath(imageRef), imageFile.Height, imageFile.Width);
                }
            }
            imageDialog.Dispose();
        }

        /// <summary>
        /// Resets the annotation under the caret using its bound Annotation. If the editor reports
        /// no current annotation, or its id is not numeric (FormatException), nothing happens.
        /// </summary>
        public void RemoveAnnotation()
        {
            if (mItem != null)
            {
                string currentId = mXmlEditor.FindCurrentAnnotation();
                if (currentId != null)
                {
                    try
                    {
                        mXmlEditor.Reset(mBoundAnnotations[Convert.ToInt32(currentId)], currentId);                        
                    }
                    catch (FormatException) { }
                }
            }
        }

        public void AlignLeft()
        {
            mXmlEditor.SetAlignment(HorizontalAlignment.Left);
        }

        public void AlignRight()
        {
            mXmlEditor.SetAlignment(HorizontalAlignment.Right);
        }

        public void Center()
        {
            mXmlEditor.SetAlignment(HorizontalAlignment.Center);
        }

        public void Superscript()
        {
            mXmlEditor.SetSelectionSuperscript();
        }

        public void Subscript()
        {
            mXmlEditor.SetSelectionSubscript();
        }

        public void Bold()
        {
            mXmlEditor.SetSelectionBold();
        }

        public void Italics()
        {
            mXmlEditor.SetSelectionItalic();
        }

        public void ClearFormatting()
        {
            mXmlEditor.ClearSelectionFormatting();
        }

        /// <summary>
        /// Toggles bullets on the current selection, based on the editor's present state.
        /// </summary>
        public void BulletedList()
        {
            mXmlEditor.SetBullets(!mXmlEditor.GetBullets());
        }

        /// <summary>
        /// With a style, numbering is switched on and the style applied, whatever the current
        /// state. For example, NumberedList("a") calls SetNumbering(true) and then
        /// SetNumberingStyle("a"). With null, numbering is toggled.
        /// </summary>
        public void NumberedList(string style)
        {
            mXmlEditor.SetNumbering(style != null || !mXmlEditor.GetNumbering());
            if (style != null)
            {
                mXmlEditor.SetNumberingStyle(style);
            }
        }

        /// <summary>
        /// Chooses sample text for the editor to display in place of the field. Dates and times use
        /// the current culture's format, page fields show "#" or "N", and the title is looked up.
        /// Names not listed pass null.
        /// </summary>
        public void InsertField(string name, string description)
        {
            string sampleContent = null;

            switch (name)
            {
                case "short-date":
                    sampleContent = DateTime.Now.ToShortDateString();
                    break;
                case "long-date":
                    sampleContent = DateTime.Now.ToLongDateString();
                    break;
                case "short-time":
                    sampleContent = DateTime.Now.ToShortTimeString();
                    break;
                case "long-time":
                    sampleContent = DateTime.Now.ToLongTimeString();
                    break;
                case "page-number":
                    sampleContent = "#";
                    break;
                case "page-count":
                    sampleContent = "N";
                    break;
                case "document-title":
                    sampleContent = GetDocumentTitle();
                    break;
            }
            mXmlEditor.InsertField(name, description, sampleContent);
        }

        /// <summary>
        /// Looks up the DocumentOverview Title annotation among the project's annotations.
        /// Annotation.GetText also receives the project's DocumentTitle text-map entry formatted
        /// with the project name.
        /// </summary>
        private string GetDocumentTitle()
        {
            Annotation annotation = null;
            Dictionary<string, Annotation> hash = null;

            annotation = new Annotation("DocumentOverview", string.Empty, "Title");
            hash = Annotation.ListToDictionary(mProject.Annotations);

            return Annotation.GetText(hash, annotation, string.Format(mProject.TextMap["DocumentTitle"], mProject.Name));
        }

        /// <summary>
        /// Works only on an editable selection. The selection is saved before the modal dialog
        /// takes focus and restored just before inserting, so the link goes where the user had
        /// selected. The LinkManager supplies the mapped file name for the chosen reference.
        /// </summary>
        public void Link()
        {
            HyperlinkDialog link;
            DialogResult result;
            string mappedFileName;

            if (mXmlEditor.IsSelectionEditable())
            {
                mXmlEditor.SaveSelection();

                link = new HyperlinkDialog();
                link.Bind(mProject);
                result = link.ShowDialog();
                if (result == DialogResult.OK)
                {
                    mXmlEditor.RestoreSelection();
                    mappedFileName = mProject.LinkManager.MapLinkReference(link.HyperLink);
                    mXmlEditor.InsertLink(link.HyperLink, mappedFileName);
                }
                link.Dispose();
            }
        }

        public void Indent()
        {
            mXmlEditor.Indent();
        }

        public void Outdent()
        {
            mXmlEditor.Outdent();
        }

        public void EditorFocus()
        {
            mXmlEditor.Focus();
        }

        public void SetStyleTag(string styleTag)
        {
            mXmlEditor.SetStyle(styleTag);
        }

        public void SetHeadingTag(string headTag)
        {
            mXmlEditor.SetHeading(headTag);
        }

        /// <summary>
        /// Inserts a table with the row and column counts chosen in the dialog, and only if the
        /// dialog returns OK.
        /// </summary>
        public void InsertTable()
        {
            Jaltetor.TechWriter.XmlEditor.InsertTableDialog dialog;
            DialogResult result;

            dialog = new XmlEditor.InsertTableDialog();
            result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                mXmlEditor.InsertTable(dialog.Rows, dialog.Columns, true);
            }
            dialog.Dispose();
        }

        public void InsertColumnsLeft()
        {
            mXmlEditor.InsertColumnsLeft();
        }

        public void InsertColumnsRight()
        {
            mXmlEditor.InsertColumnsRight();
        }

        public void InsertRowsAbove()
        {
            mXmlEditor.InsertRowsAbove();
        }

        public void InsertRowsBelow()
        {
            mXmlEditor.InsertRowsBelow();
        }

        public void DeleteTable()
        {
            mXmlEditor.DeleteTable();
        }

        public void DeleteColumns()
        {
            mXmlEditor.DeleteColumns();
        }

        public void DeleteRows()
        {
            mXmlEditor.DeleteRows();
        }
        
        private static string GetItemName(IDescribable item)
        {
            return item.Name;
        }

        /// <summary>
        /// Returns true when mismatched annotations exist. The find dialog is closed first because
        /// its topic position belongs to the old tree. mLastNodeName survives only when the same
        /// project object is bound again.
        /// </summary>
        public bool Bind(Project project)
        {
            CloseFindDialog();
            mIsInitializing = true;
            if (mProject != (project as TechWriterProject))
            {
                mLastNodeName = null;
            }

            mProject = project as TechWriterProject;
            // The bindings use OnPropertyChanged, so toggling a check box writes to the project at
            // once. If the project's value differs from the box when it is bound, CheckedChanged
            // fires and its handler runs, either rebuilding the tree or reloading the selection.
            BindField(mShowFilteredTopics, "Checked", mProject, "ShowFilteredTopics");
            BindField(mAllowSummaryEditing, "Checked", mProject, "AllowSummaryEditing");

            // BuildContentTree clears mIsInitializing, so the selections made below go through
            // AfterNodeSelect and load a topic into the editor.
            bool hasMismatches = BuildContentTree();

            bool selectionFound = false;
            if (mLastNodeName != null)
            {
                Node lastNode = mContentsTree.FindNodeByName(mLastNodeName);
                if (lastNode != null)
                {
                    mContentsTree.SelectedNode = lastNode;
                    selectionFound = true;
                }
            }
            // If the remembered node no longer exists, the first node, Document Overview, is
            // selected instead.
            if (!selectionFound && mContentsTree.Nodes.Count > 0)
            {
                mContentsTree.SelectedNode = mContentsTree.Nodes[0];
            }

            return hasMismatches;
        }

        /// <summary>
        /// Rebuilds every node from scratch and returns whether any mismatched annotations exist.
        /// Image index 0 marks nodes with children, 4 marks leaves and 3 marks the mismatched node.
        /// </summary>
        private bool BuildContentTree()
        {
            int count = 0;
            int level;
            Node parent;
            Node node;
            Content content;
            List<Topic> topics;
            NodeCollection nodes = mContentsTree.Nodes;
            Node overviewNode;
            
            nodes.Clear();
            overviewNode = new Node("Document Overview");
            overviewNode.Tag = mProject;
            overviewNode.Name = "Summary";
            overviewNode.ImageIndex = overviewNode.ImageIndex = 0;
            nodes.Add(overviewNode);
            // The cover page and header/footer nodes go under the overview node rather than at the
            // top level.
            nodes = overviewNode.Nodes;
            parent = overviewNode;

            node = new Node("Cover Page");
            nodes.Add(node);
            node.Tag = mProject.CoverPage;
            node.Name = "CoverPage";
            node.ImageIndex = node.ImageIndex = 4;

            node = new Node("Header and Footer");
            nodes.Add(node);
            node.Tag = mProject.HeaderFooter;
            node.Name = "HeaderFooter";
            node.ImageIndex = node.ImageIndex = 4;

            // Each source starts again at the root collection, so its first topic becomes a
            // top-level node and its later topics nest beneath according to their Level.
            foreach (Source source in mProject.Sources)
            {
                level = 0;
                node = null;
                nodes = mContentsTree.Nodes;
                content = source.CreateReferenceContent(mProject);
                source.ApplyFilters();
                mProject.LinkManager.Clear();
                topics = content.GetTopics(source, mShowFilteredTopics.Checked);
                // Turns the flat, ordered topic list into a tree. A deeper level nests under the
                // previous node, and a shallower level climbs one parent per level. For example,
                // levels 0, 1, 1, 2, 0 for A to E put B and C under A, D under C, and E back at
                // the top level.
                foreach (Topic topic in topics)
                {
                    if (node != null)
                    {
                        // Nests only one level per topic. If a level jumps from 1 to 3, that topic
                        // is still placed one level below the previous node.
                        if (topic.Level > level)
                        {
                            node.ImageIndex = 0;
                            nodes = node.Nodes;
                            ++level;
                        }
                        else
                        {
                            while (topic.Level < level)
                            {
                                node = node.Parent;
                                --level;
                            }
                            // At level 0, siblings go in the root collection; otherwise they go in
                            // the collection of the current node's parent.
                            if (level == 0)
                            {
                                nodes = mContentsTree.Nodes;
                            }
                            else
                            {
                                nodes = node.Parent.Nodes;
                            }
                        }
                    }
                    node = new Node(topic.Title);
                    node.Name = topic.Id;
                    node.Tag = topic;
                    node.ImageIndex = node.ImageIndex = 4;
                    nodes.Add(node);
                }

                // Expand source source nodes.
                mContentsTree.Nodes[mContentsTree.Nodes.Count - 1].Expand();
            }
            overviewNode.Expand();

            // The mismatch lists are gathered again on every rebuild, one per source and in source
            // order.
            mMismatchedAnnotations = new List<Annotation>[mProject.Sources.Count];
            for (int i = 0; i < mProject.Sources.Count; i++)
            {
                mMismatchedAnnotations[i] = mProject.Sources[i].GetMismatchedAnnotations();
                count += mMismatchedAnnotations[i].Count;
            }
            if (count > 0)
            {
                node = new Node("Mismatched Annotations");
                mContentsTree.Nodes.Add(node);
                node.ImageIndex = node.ImageIndex = 3;
                // DataKey and Tag both hold the list array. ShowMismatches and AfterNodeSelect
                // recognise this node by comparing references to it.
                node.DataKey = node.Tag = mMismatchedAnnotations;
            }
            // Also cleared when the rebuild comes from the filter check box, not only from Bind.
            mIsInitializing = false;
            return count > 0;
        }

        /// <summary>
        /// Selects the Mismatched Annotations node, which loads the grid. If no such node exists,
        /// nothing happens.
        /// </summary>
        public void ShowMismatches()
        {
            foreach (Node node in mContentsTree.Nodes)
            {
                if (node.Tag == mMismatchedAnnotations)
                {
                    mContentsTree.SelectedNode = node;
                    break;
                }
            }
        }

        /// <summary>
        /// Loads the selected node into the editor, or the mismatch grid into the topic box. Every
        /// branch that loads a topic follows the same order: flush and clear the bound maps,
        /// generate XML into a string, import it with the static text the generator returns, set
        /// mItemType and raise SourceChanged. A node whose conditions match no branch leaves the
        /// editor showing its previous content.
        /// </summary>
        private void mContentsTree_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            int count;
            Jaltetor.TechWriter.XmlEditor.XmlEditorControl editor;
            XmlTextWriter xw;
            StringWriter sw;
            string staticText;
            Topic topic;
            CoverPage coverPage;
            XmlTextWriter cw;
            StringWriter cs;
            string coverText;
            HeaderFooter headerFooter;
            XmlTextWriter hw;
            StringWriter hs;
            string hfText;
            Source source;
            IDescribable item;
            Content content;
            string itemType;
            string listingType;

            if (mIsInitializing)
            {
                return;
            }
            if (e.Node == null)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            // The lock is taken on the editor object for the duration of the load.
            lock (editor = mXmlEditor)
            {
                try
                {
                    mLastNodeName = e.Node.Name;
                    // Counts the remaining mismatches. Once every list is empty, the Mismatched
                    // Annotations node is removed from the tree.
                    count = 0;
                    for (int i = 0; i < mMismatchedAnnotations.Length; i++)
                    {
                        count += mMismatchedAnnotations[i].Count;
                    }
                    if (count <= 0)
                    {
                        foreach (Node node in mContentsTree.Nodes)
                        {
                            if (node.Tag == mMismatchedAnnotations)
                            {
                                mContentsTree.Nodes.Remove(node);
                                break;
                            }
                        }
                    }
                    // For the mismatch node, the editor is hidden and the grid shown. The grid is
                    // removed before being added so that only one copy is ever in the box.
                    if (e.Node.Tag == mMismatchedAnnotations)
                    {
                        mXmlEditor.Visible = false;
                        mAnnotationsBox.Text = "Mismatched Annotations";

                        if (mAnnotationsBox.Controls.Contains(mListingGrid))
                        {
                            mAnnotationsBox.Controls.Remove(mListingGrid);
                        }

                        mAnnotationsBox.Controls.Add(mListingGrid);
                        mListingGrid.Bind(mProject, this.mMismatchedAnnotations);
                        mItem = null;
                    }
                    else
                    {
                        mItem = e.Node.Tag;
                        mXmlEditor.Visible = true;
                        mAnnotationsBox.Text = "Topic";
                    }

                    // The overview, cover page and header/footer pages belong to no source, so
                    // mSource is cleared and the find dialog loses Source scope.
                    if (e.Node.Tag is Project)
                    {
                        mSource = null;
                        FlushAnnotations();
                        sw = new StringWriter();
                        xw = new XmlTextWriter(sw);
                        staticText = mProject.GenerateOverviewTopic(xw, true, mBoundAnnotationIds, this.mBoundAnnotations);
                        // Closing the writer flushes it, so sw.ToString() holds the complete XML.
                        xw.Close();
                        mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                        mItemType = "Sources";
                        OnSourceChanged();
                        return;
                    }
                    else if ((coverPage = e.Node.Tag as CoverPage) != null)
                    {
                        mSource = null;
                        FlushAnnotations();
                        cs = new StringWriter();
                        cw = new XmlTextWriter(cs);
                        coverText = mProject.GenerateCoverPage(cw, true, mBoundAnnotationIds, this.mBoundAnnotations);
                        cw.Close();
                        mXmlEditor.ImportXml(cs.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), coverText);
                        mItemType = null;
                        OnSourceChanged();
                        return;
                    }
                    else if ((headerFooter = e.Node.Tag as HeaderFooter) != null)
                    {
                        mSource = null;
                        FlushAnnotations();
                        hs = new StringWriter();
                        hw = new XmlTextWriter(hs);
                        hfText = mProject.GenerateHeaderFooter(hw, true, mBoundAnnotationIds, this.mBoundAnnotations);
                        hw.Close();
                        mXmlEditor.ImportXml(hs.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), hfText);
                        mItemType = null;
                        OnSourceChanged();
                        return;
                    }
                    else if ((topic = e.Node.Tag as Topic) != null)
                    {
                        // A topic's Context can be a describable item, a listing-type string or a
                        // Source. Each as-cast yields null for the other kinds, and each case
                        // below tests the one it needs.
                        item = topic.Context as IDescribable;
                        listingType = topic.Context as string;
                        source = topic.Context as Source;
                        switch (topic.TopicType)
                        {
                            case TopicType.StaticText:
                                // Static pages are shown only for a source that has an overview.
                                // Their content is generated for the source itself, which is
                                // passed both as the source and as the item.
                                if (source != null && source.HasOverview())
                                {
                                    FlushAnnotations();
                                    mSource = source;
                                    content = mSource.CreateReferenceContent(mProject);
                                    sw = new StringWriter();
                                    xw = new XmlTextWriter(sw);
                                    staticText = content.GenerateItemTopic(xw, mSource, mSource, true, mBoundAnnotationIds, this.mBoundAnnotations);
                                    xw.Close();
                                    mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                                    mItemType = "Sources";
                                    OnSourceChanged();
                                    return;
                                }
                                break;

                            case TopicType.StaticSubtopic:
                                if (source != null && source.HasOverview())
                                {
                                    FlushAnnotations();
                                    mSource = source;
                                    content = mSource.CreateReferenceContent(mProject);
                                    sw = new StringWriter();
                                    xw = new XmlTextWriter(sw);
                                    // A subtopic is written by subtopic id within the same
                                    // generated page.
                                    staticText = content.GenerateItemSubtopic(xw, mSource, mSource, topic.SubtopicId, true, mBoundAnnotationIds, this.mBoundAnnotations);
                                    xw.Close();
                                    mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                                    mItemType = "Sources";
                                    OnSourceChanged();
                                    return;
                                }
                                break;

                            case TopicType.Item:
                                if (item != null)
                                {
                                    FlushAnnotations();
                                    // Item topics take their source from topic.Source, not from
                                    // the Context.
                                    mSource = topic.Source;
                                    content = mSource.CreateReferenceContent(mProject);
                                    sw = new StringWriter();
                                    xw = new XmlTextWriter(sw);
                                    staticText = content.GenerateItemTopic(xw, mSource, item, true, mBoundAnnotationIds, this.mBoundAnnotations);
                                    xw.Close();
                                    itemType = mSource.GetTypeOfItem(item);
                                    mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                                    mItemType = itemType;
                                    OnSourceChanged();
                                    return;
                                }
                                break;

                            case TopicType.Subtopic:
                                if (item != null)
                                {
                                    FlushAnnotations();
                                    mSource = topic.Source;
                                    content = mSource.CreateReferenceContent(mProject);
                                    sw = new StringWriter();
                                    xw = new XmlTextWriter(sw);
                                    staticText = content.GenerateItemSubtopic(xw, mSource, item, topic.SubtopicId, true, mBoundAnnotationIds, this.mBoundAnnotations);
                                    xw.Close();
                                    itemType = mSource.GetTypeOfItem(item);
                                    mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                                    mItemType = itemType;
                                    OnSourceChanged();
                                    return;
                                }
                                break;

                            case TopicType.Summary:
                                // Summaries are shown only when the topic's source has a summary
                                // for this listing type.
                                if (listingType != null && topic.Source.HasSummary(listingType))
                                {
                                    FlushAnnotations();
                                    mSource = topic.Source;
                                    content = mSource.CreateReferenceContent(mProject);
                                    sw = new StringWriter();
                                    xw = new XmlTextWriter(sw);
                                    staticText = content.GenerateSummaryTopic(xw, mSource, listingType, true, mBoundAnnotationIds, this.mBoundAnnotations);
                                    xw.Close();
                                    mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                                    mItemType = listingType;
                                    OnSourceChanged();
                                    return;
                                }
                                break;

                            case TopicType.SummarySubtopic:
                                if (listingType != null && topic.Source.HasSummary(listingType))
                                {
                                    FlushAnnotations();
                                    mSource = topic.Source;
                                    content = mSource.CreateReferenceContent(mProject);
                                    sw = new StringWriter();
                                    xw = new XmlTextWriter(sw);
                                    staticText = content.GenerateSummarySubtopic(xw, mSource, listingType, topic.SubtopicId, true, mBoundAnnotationIds, this.mBoundAnnotations);
                                    xw.Close();
                                    mXmlEditor.ImportXml(sw.ToString(), mProject.ImageCache, mProject.LinkManager, GetDocumentTitle(), staticText);
                                    mItemType = listingType;
                                    OnSourceChanged();
                                    return;
                                }
                                break;
                        }
                    }

                    // Reached only when nothing was loaded, as for the mismatch node or a topic
                    // that failed its case's condition. The finally block still restores the
                    // cursor on every return above.
                    Application.DoEvents();
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Pending changes are flushed before the maps are cleared, while they still describe the
        /// topic being left. The generator that runs next refills the maps for the new topic.
        /// </summary>
        private void FlushAnnotations()
        {
            mProject.AnnotationManager.FlushPendingChanges();
            mBoundAnnotationIds.Clear();
            mBoundAnnotations.Clear();
        }

        /// <summary>
        /// Updates the dialog's Source scope from mSource whenever a topic loads, then notifies the
        /// host.
        /// </summary>
        private void OnSourceChanged()
        {
            if (mFindDialog != null && !mFindDialog.IsDisposed)
            {
                if (mSource != null)
                {
                    mFindDialog.AllowSourceScope = true;
                }
                else
                {
                    mFindDialog.AllowSourceScope = false;
                }
            }

            if (SourceChanged != null)
            {
                SourceChanged(this, new EventArgs());
            }
        }

        private void OnSelectionChanged(string elementName)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(elementName, new EventArgs());
            }
        }

        /// <summary>
        /// Drops the current item and closes the find dialog, but keeps the tree and the project.
        /// </summary>
        public void Unbind(Project project)
        {
            if (mItem != null)
            {
                mItem = null;
            }
            CloseFindDialog();
        }

        /// <summary>
        /// Setting mIsInitializing first means clearing the tree does not trigger any topic load.
        /// </summary>
        public void Unbind()
        {
            mIsInitializing = true;
            mContentsTree.Nodes.Clear();
            mProject = null;
            CloseFindDialog();
        }

        /// <summary>
        /// The reference is cleared even when the dialog was already disposed, so the next Find
        /// creates a new one.
        /// </summary>
        private void CloseFindDialog()
        {
            if (mFindDialog != null)
            {
                if (!mFindDialog.IsDisposed)
                {
                    mFindDialog.Close();
                }
                mFindDialog = null;
            }
        }

        public void UnbindAndContinue(Project project)
        {
        }

        /// <summary>
        /// Clears existing bindings before adding the new one, so rebinding to another project does
        /// not stack two bindings on the same property.
        /// </summary>
        private void BindField(Control control, string property, object source, string member)
        {
            control.DataBindings.Clear();
            control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void UpdateProject()
        {
            MainForm mainForm;

            Control control = Parent;
            while (control.GetType() != typeof(MainForm))
            {
                control = control.Parent;
            }
            mainForm = (MainForm)control;
            mainForm.UpdateProject();
        }

        /// <summary>
        /// Passes edits on to the host as AnnotationChanged, except while the tree is being built.
        /// </summary>
        private void OnTextChanged(object sender, System.EventArgs e)
        {
            if (!mIsInitializing && AnnotationChanged != null)
            {
                AnnotationChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Records the designed sizes on the first layout at which Height is nonzero. If the first
        /// layout reports zero height, the values are recorded on a later layout.
        /// </summary>
        private void AnnotateTab_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalTabHeight == 0)
            {
                mOriginalTabHeight = Height;
                mOriginalTabWidth = Width;
                mOriginalContentOptionsBoxHeight = mAnnotationsBox.Height;
                mOriginalContentOptionsBoxWidth = mAnnotationsBox.Width;
                mOriginalContentsTreeHeight = mContentsTree.Height;
                mOriginalContentsTreeWidth = mContentsTree.Width;
                mOriginalContentsBoxHeight = mContextBox.Height;
                mOriginalShowFilteredTopicsTop = mShowFilteredTopics.Top;
                mOriginalAllowSummaryEditingTop = mAllowSummaryEditing.Top;
            }
        }

        /// <summary>
        /// Finds the bound annotation for the edited element and queues the editor's change on it.
        /// If the AnnotationManager does not yet hold it for the current source, it is added. Ids
        /// that are not numeric are ignored.
        /// </summary>
        private void mXmlEditor_AnnotationChanged(object sender, Jaltetor.TechWriter.XmlEditor.AnnotationChangedEventArgs e)
        {
            Annotation annotation;

            try
            {
                annotation = mBoundAnnotations[Convert.ToInt32(e.Id)];
                annotation.QueueChange(e.EditorChange);
                if (mProject.AnnotationManager.GetAnnotationByReference(annotation, mSource) == null)
                {
                    mProject.AnnotationManager.AddAnnotation(annotation, mSource);
                }
                OnTextChanged(sender, e);
            }
            catch (FormatException) { }
        }

        /// <summary>
        /// Returns null while a project-level page or the mismatch grid is shown.
        /// </summary>
        public Source GetSelectedSource()
        {
            return mSource;
        }

        /// <summary>
        /// Cancels the menu when the selection cannot be edited. The table submenus and their
        /// separators appear only inside a table, and Image Properties only when an image is
        /// selected. Cut, Copy and Paste always stay visible.
        /// </summary>
        private void mEditorContextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (mXmlEditor.IsSelectionEditable())
            {
                if (mXmlEditor.IsInsideTable())
                {
                    insertToolStripMenuItem.Visible = true;
                    deleteToolStripMenuItem.Visible = true;
                    tablePropertiesToolStripMenuItem.Visible = true;
                    toolStripMenuItem1.Visible = true;
                    toolStripMenuItem2.Visible = true;
                }
                else
                {
                    insertToolStripMenuItem.Visible = false;
                    deleteToolStripMenuItem.Visible = false;
                    tablePropertiesToolStripMenuItem.Visible = false;
                    toolStripMenuItem1.Visible = false;
                    toolStripMenuItem2.Visible = false;
                }

                if (mXmlEditor.IsImageSelected())
                {
                    imagePropertiesToolStripMenuItem.Visible = true;
                }
                else
                {
                    imagePropertiesToolStripMenuItem.Visible = false;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cut();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Paste();
        }

        private void insertColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnsLeft();
        }

        private void insertColumnsToTheRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertColumnsRight();
        }

        private void insertRowsAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowsAbove();
        }

        private void insertRowsBelowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertRowsBelow();
        }

        private void tableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteTable();
        }

        private void columnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteColumns();
        }

        private void rowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteRows();
        }

        private void tablePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TableProperties();
        }

        public void TableProperties()
        {
            mXmlEditor.TableProperties();
        }

        /// <summary>
        /// The image cache is passed so the editor can find the selected image's file.
        /// </summary>
        private void imagePropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mXmlEditor.ImageProperties(mProject.ImageCache);
        }

        private void mXmlEditor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnSelectionChanged(e.ElementName);
        }

        /// <summary>
        /// Rebuilding the tree makes GetTopics include or exclude filtered topics according to the
        /// new check state.
        /// </summary>
        private void mShowFilteredTopics_CheckedChanged(object sender, EventArgs e)
        {
            BuildContentTree();
        }

        /// <summary>
        /// Opens the URL with the shell's default handler. If that fails with a Win32Exception, it
        /// tries iexplore.exe, and a second failure is ignored.
        /// </summary>
        private void ShowWebPage(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Win32Exception)
            {
                try
                {
                    System.Diagnostics.Process.Start("iexplore.exe", url);
                }
                catch (Win32Exception) { }
            }
        }

        /// <summary>
        /// e.Uri must be absolute, because new Uri(string) throws UriFormatException for a relative
        /// string. http and https links open externally. For any other scheme, the path plus
        /// fragment is compared with node Names (topic ids, or Summary, CoverPage and
        /// HeaderFooter), and a match selects and loads that node; no match does nothing.
        /// </summary>
        private void mXmlEditor_Navigating(object sender, Jaltetor.TechWriter.XmlEditor.NavigatingEventArgs e)
        {
            Uri uri = new Uri(e.Uri);

            if (uri.Scheme == "http" || uri.Scheme == "https")
            {
                ShowWebPage(uri.AbsoluteUri);
            }
            else
            {
                Node node = mContentsTree.FindNodeByName(uri.AbsolutePath + uri.Fragment);
                if (node != null)
                {
                    mContentsTree.SelectedNode = node;
                }
            }
        }

        private void mXmlEditor_FindEvent(object sender, EventArgs e)
        {
            Find();
        }

        /// <summary>
        /// Writes the flag to the project, then reruns the selection handler on the current node so
        /// the topic is regenerated under the new setting. With nothing selected, the handler
        /// returns without loading.
        /// </summary>
        private void mAllowSummaryEditing_CheckedChanged(object sender, EventArgs e)
        {
            mProject.AllowSummaryEditing = mAllowSummaryEditing.Checked;
            mContentsTree_AfterNodeSelect(sender, new AdvTreeNodeEventArgs(eTreeAction.Code, mContentsTree.SelectedNode));
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu and the image
        /// list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a split container with the table of contents on the left (label,
        /// tree, and the two check boxes near the bottom) and the Topic box holding the editor on
        /// the right. It also attaches every editor, menu, tree, check box and layout handler used
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnnotateTab));
            this.mAnnotationsBox = new System.Windows.Forms.GroupBox();
            this.mXmlEditor = new Jaltetor.TechWriter.XmlEditor.XmlEditorControl();
            this.mEditorContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertColumnsToTheRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertRowsAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertRowsBelowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tablePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imagePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mContextBox = new System.Windows.Forms.GroupBox();
            this.mAllowSummaryEditing = new System.Windows.Forms.CheckBox();
            this.mShowFilteredTopics = new System.Windows.Forms.CheckBox();
            this.mContentsTree = new DevComponents.AdvTree.AdvTree();
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.mContentsLabel = new System.Windows.Forms.Label();
            this.mAnnotationSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mAnnotationsBox.SuspendLayout();
            this.mEditorContextMenu.SuspendLayout();
            this.mContextBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mContentsTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mAnnotationSplitContainer)).BeginInit();
            this.mAnnotationSplitContainer.Panel1.SuspendLayout();
            this.mAnnotationSplitContainer.Panel2.SuspendLayout();
            this.mAnnotationSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // mAnnotationsBox
            // 
            this.mAnnotationsBox.Controls.Add(this.mXmlEditor);
            this.mAnnotationsBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mAnnotationsBox.Location = new System.Drawing.Point(0, 0);
            this.mAnnotationsBox.Name = "mAnnotationsBox";
            this.mAnnotationsBox.Size = new System.Drawing.Size(396, 400);
            this.mAnnotationsBox.TabIndex = 24;
            this.mAnnotationsBox.TabStop = false;
            this.mAnnotationsBox.Text = "Topic";
            // 
            // mXmlEditor
            // 
            this.mXmlEditor.ContextMenuStrip = this.mEditorContextMenu;
            this.mXmlEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this.mXmlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mXmlEditor.LastRangeStart = 0;
            this.mXmlEditor.LastRangeXPath = null;
            this.mXmlEditor.Location = new System.Drawing.Point(3, 16);
            this.mXmlEditor.Name = "mXmlEditor";
            this.mXmlEditor.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.mXmlEditor.Size = new System.Drawing.Size(390, 381);
            this.mXmlEditor.TabIndex = 16;
            this.mXmlEditor.InsertLinkEvent += new System.EventHandler(this.mXmlEditor_InsertLink);
            this.mXmlEditor.SaveFileEvent += new System.EventHandler(this.mXmlEditor_SaveFileEvent);
            this.mXmlEditor.SelectionChanged += new Jaltetor.TechWriter.XmlEditor.SelectionChangedHandler(this.mXmlEditor_SelectionChanged);
            this.mXmlEditor.AnnotationChanged += new Jaltetor.TechWriter.XmlEditor.AnnotationChangedHandler(this.mXmlEditor_AnnotationChanged);
            this.mXmlEditor.Navigating += new System.EventHandler<Jaltetor.TechWriter.XmlEditor.NavigatingEventArgs>(this.mXmlEditor_Navigating);
            this.mXmlEditor.FindEvent += new System.EventHandler(this.mXmlEditor_FindEvent);
            // 
            // mEditorContextMenu
            // 
            this.mEditorContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.insertToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem2,
            this.tablePropertiesToolStripMenuItem,
            this.imagePropertiesToolStripMenuItem});
            this.mEditorContextMenu.Name = "mEditorContextMenu";
            this.mEditorContextMenu.Size = new System.Drawing.Size(173, 170);
            this.mEditorContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.mEditorContextMenu_Opening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = Properties.Resources.cut;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = Properties.Resources.copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = Properties.Resources.paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(169, 6);
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertColumnsToolStripMenuItem,
            this.insertColumnsToTheRightToolStripMenuItem,
            this.insertRowsAboveToolStripMenuItem,
            this.insertRowsBelowToolStripMenuItem});
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.insertToolStripMenuItem.Text = "Insert";
            // 
            // insertColumnsToolStripMenuItem
            // 
            this.insertColumnsToolStripMenuItem.Image = Properties.Resources.column_add_before;
            this.insertColumnsToolStripMenuItem.Name = "insertColumnsToolStripMenuItem";
            this.insertColumnsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.insertColumnsToolStripMenuItem.Text = "Insert Columns to the Left";
            this.insertColumnsToolStripMenuItem.Click += new System.EventHandler(this.insertColumnsToolStripMenuItem_Click);
            // 
            // insertColumnsToTheRightToolStripMenuItem
            // 
            this.insertColumnsToTheRightToolStripMenuItem.Image = Properties.Resources.column_add_after;
            this.insertColumnsToTheRightToolStripMenuItem.Name = "insertColumnsToTheRightToolStripMenuItem";
            this.insertColumnsToTheRightToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.insertColumnsToTheRightToolStripMenuItem.Text = "Insert Columns to the Right";
            this.insertColumnsToTheRightToolStripMenuItem.Click += new System.EventHandler(this.insertColumnsToTheRightToolStripMenuItem_Click);
            // 
            // insertRowsAboveToolStripMenuItem
            // 
            this.insertRowsAboveToolStripMenuItem.Image = Properties.Resources.row_add_before;
            this.insertRowsAboveToolStripMenuItem.Name = "insertRowsAboveToolStripMenuItem";
            this.insertRowsAboveToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.insertRowsAboveToolStripMenuItem.Text = "Insert Rows Above";
            this.insertRowsAboveToolStripMenuItem.Click += new System.EventHandler(this.insertRowsAboveToolStripMenuItem_Click);
            // 
            // insertRowsBelowToolStripMenuItem
            // 
            this.insertRowsBelowToolStripMenuItem.Image = Properties.Resources.row_add_after;
            this.insertRowsBelowToolStripMenuItem.Name = "insertRowsBelowToolStripMenuItem";
            this.insertRowsBelowToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            this.insertRowsBelowToolStripMenuItem.Text = "Insert Rows Below";
            this.insertRowsBelowToolStripMenuItem.Click += new System.EventHandler(this.insertRowsBelowToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tableToolStripMenuItem,
            this.columnToolStripMenuItem,
            this.rowsToolStripMenuItem});
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            // 
            // tableToolStripMenuItem
            // 
            this.tableToolStripMenuItem.Name = "tableToolStripMenuItem";
            this.tableToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.tableToolStripMenuItem.Text = "Table";
            this.tableToolStripMenuItem.Click += new System.EventHandler(this.tableToolStripMenuItem_Click);
            // 
            // columnToolStripMenuItem
            // 
            this.columnToolStripMenuItem.Image = Properties.Resources.column_delete;
            this.columnToolStripMenuItem.Name = "columnToolStripMenuItem";
            this.columnToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.columnToolStripMenuItem.Text = "Columns";
            this.columnToolStripMenuItem.Click += new System.EventHandler(this.columnToolStripMenuItem_Click);
            // 
            // rowsToolStripMenuItem
            // 
            this.rowsToolStripMenuItem.Image = Properties.Resources.row_delete;
            this.rowsToolStripMenuItem.Name = "rowsToolStripMenuItem";
            this.rowsToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.rowsToolStripMenuItem.Text = "Rows";
            this.rowsToolStripMenuItem.Click += new System.EventHandler(this.rowsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(169, 6);
            // 
            // tablePropertiesToolStripMenuItem
            // 
            this.tablePropertiesToolStripMenuItem.Image = Properties.Resources.table_edit;
            this.tablePropertiesToolStripMenuItem.Name = "tablePropertiesToolStripMenuItem";
            this.tablePropertiesToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.tablePropertiesToolStripMenuItem.Text = "Table Properties...";
            this.tablePropertiesToolStripMenuItem.Click += new System.EventHandler(this.tablePropertiesToolStripMenuItem_Click);
            // 
            // imagePropertiesToolStripMenuItem
            // 
            this.imagePropertiesToolStripMenuItem.Name = "imagePropertiesToolStripMenuItem";
            this.imagePropertiesToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.imagePropertiesToolStripMenuItem.Text = "Image Properties...";
            this.imagePropertiesToolStripMenuItem.Click += new System.EventHandler(this.imagePropertiesToolStripMenuItem_Click);
            // 
            // mContextBox
            // 
            this.mContextBox.Controls.Add(this.mAllowSummaryEditing);
            this.mContextBox.Controls.Add(this.mShowFilteredTopics);
            this.mContextBox.Controls.Add(this.mContentsTree);
            this.mContextBox.Controls.Add(this.mContentsLabel);
            this.mContextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mContextBox.Location = new System.Drawing.Point(0, 0);
            this.mContextBox.Name = "mContextBox";
            this.mContextBox.Padding = new System.Windows.Forms.Padding(6);
            this.mContextBox.Size = new System.Drawing.Size(240, 400);
            this.mContextBox.TabIndex = 23;
            this.mContextBox.TabStop = false;
            this.mContextBox.Text = "Table of Contents";
            // 
            // mAllowSummaryEditing
            // 
            this.mAllowSummaryEditing.AutoSize = true;
            this.mAllowSummaryEditing.Location = new System.Drawing.Point(9, 378);
            this.mAllowSummaryEditing.Name = "mAllowSummaryEditing";
            this.mAllowSummaryEditing.Size = new System.Drawing.Size(244, 17);
            this.mAllowSummaryEditing.TabIndex = 3;
            this.mAllowSummaryEditing.Text = "Allow editing of item listings on summary pages";
            this.mAllowSummaryEditing.UseVisualStyleBackColor = true;
            this.mAllowSummaryEditing.CheckedChanged += new System.EventHandler(this.mAllowSummaryEditing_CheckedChanged);
            // 
            // mShowFilteredTopics
            // 
            this.mShowFilteredTopics.AutoSize = true;
            this.mShowFilteredTopics.Location = new System.Drawing.Point(9, 355);
            this.mShowFilteredTopics.Name = "mShowFilteredTopics";
            this.mShowFilteredTopics.Size = new System.Drawing.Size(118, 17);
            this.mShowFilteredTopics.TabIndex = 2;
            this.mShowFilteredTopics.Text = "Show filtered topics";
            this.mShowFilteredTopics.UseVisualStyleBackColor = true;
            this.mShowFilteredTopics.CheckedChanged += new System.EventHandler(this.mShowFilteredTopics_CheckedChanged);
            // 
            // mContentsTree
            // 
            this.mContentsTree.AllowDrop = true;
            this.mContentsTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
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
            this.mContentsTree.LicenseKey = "YOUR-LICENSE-KEY";
            this.mContentsTree.Location = new System.Drawing.Point(6, 35);
            this.mContentsTree.Name = "mContentsTree";
            this.mContentsTree.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.mContentsTree.NodesConnector = this.nodeConnector1;
            this.mContentsTree.NodeStyle = this.elementStyle1;
            this.mContentsTree.PathSeparator = ";";
            this.mContentsTree.Size = new System.Drawing.Size(228, 314);
            this.mContentsTree.Styles.Add(this.elementStyle1);
            this.mContentsTree.TabIndex = 1;
            this.mContentsTree.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.mContentsTree_AfterNodeSelect);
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
            this.mImageList.Images.SetKeyName(8, "WebsiteSources.png");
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
            // mContentsLabel
            // 
            this.mContentsLabel.AutoSize = true;
            this.mContentsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mContentsLabel.Location = new System.Drawing.Point(6, 19);
            this.mContentsLabel.Name = "mContentsLabel";
            this.mContentsLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.mContentsLabel.Size = new System.Drawing.Size(172, 16);
            this.mContentsLabel.TabIndex = 0;
            this.mContentsLabel.Text = "Select the topic to annotate below:";
            // 
            // mAnnotationSplitContainer
            // 
            this.mAnnotationSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mAnnotationSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.mAnnotationSplitContainer.Name = "mAnnotationSplitContainer";
            this.mAnnotationSplitContainer.Panel1.Controls.Add(this.mContextBox);
            this.mAnnotationSplitContainer.Panel2.Controls.Add(this.mAnnotationsBox);
            this.mAnnotationSplitContainer.Size = new System.Drawing.Size(640, 400);
            this.mAnnotationSplitContainer.SplitterDistance = 240;
            this.mAnnotationSplitContainer.TabIndex = 25;
            // 
            // AnnotateTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mAnnotationSplitContainer);
            this.Name = "AnnotateTab";
            this.Size = new System.Drawing.Size(640, 400);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.AnnotateTab_Layout);
            this.Resize += new System.EventHandler(this.AnnotateTab_Resize);
            this.mAnnotationsBox.ResumeLayout(false);
            this.mEditorContextMenu.ResumeLayout(false);
            this.mContextBox.ResumeLayout(false);
            this.mContextBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mContentsTree)).EndInit();
            this.mAnnotationSplitContainer.Panel1.ResumeLayout(false);
            this.mAnnotationSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mAnnotationSplitContainer)).EndInit();
            this.mAnnotationSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
