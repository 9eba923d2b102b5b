using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1Editor;
using Jaltetor.TechWriter.Common;
using System.Reflection;
using System.Web;

namespace Jaltetor.TechWriter.XmlEditor {
  /// <summary>
  /// Represents a control for editing XML.
  /// </summary>
  public class XmlEditorControl : UserControl {
    private System.ComponentModel.IContainer components;
    private C1Editor mEditor;
    private ImageCache mImageCache;

    private string mLastTopicId;
    private string mLastRangeXPath;
    private int mLastRangeStart;

    private XmlNamespaceManager mNsMgr;

    private string mEditorText;
    private int mFindStartPosition;
    private int mSelectionStart;
    private int mSelectionLength;

    private bool mIgnoreAnnotationChanges;

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlEditorControl"/> class.
    /// </summary>
    public XmlEditorControl() {
      InitializeComponent();
      mNsMgr = new XmlNamespaceManager(new NameTable());
      mNsMgr.AddNamespace("h", "http://www.w3.org/1999/xhtml");
      mEditor.KeyboardShortcutsEnabled = false;
      mEditor.XmlExtensions = "<customization><elements><inline><element name=\"topiclink\"><attribute name=\"href\"/><attribute name=\"linkend\"/></element></inline></elements><attributes><attribute name=\"contenteditable\" /><attribute name=\"fieldtype\" /></attributes></customization>";
    }

    private EventHandler InsertLinkEventObj;
    /// <summary>
    /// Occurs when the user requests the Insert Link dialog.
    /// </summary>
    public event EventHandler InsertLinkEvent {
      add { InsertLinkEventObj += value; }
      remove { InsertLinkEventObj -= value; }
    }

    private EventHandler SaveFileEventObj;
    /// <summary>
    /// Occurs when the user requests to save the file.
    /// </summary>
    public event EventHandler SaveFileEvent {
      add { SaveFileEventObj += value; }
      remove { SaveFileEventObj -= value; }
    }

    private SelectionChangedHandler SelectionChangedObj;
    /// <summary>
    /// Occurs when the selection has changed.
    /// </summary>
    public event SelectionChangedHandler SelectionChanged {
      add { SelectionChangedObj += value; }
      remove { SelectionChangedObj -= value; }
    }

    private AnnotationChangedHandler AnnotationChangedObj;
    /// <summary>
    /// Occurs when a DocBook annotation has changed.
    /// </summary>
    public event AnnotationChangedHandler AnnotationChanged {
      add { AnnotationChangedObj += value; }
      remove { AnnotationChangedObj -= value; }
    }

    private EventHandler<NavigatingEventArgs> NavigatingObj;
    /// <summary>
    /// Occurs when the user is attempting to navigate to a link.
    /// </summary>
    public event EventHandler<NavigatingEventArgs> Navigating {
      add { NavigatingObj += value; }
      remove { NavigatingObj -= value; }
    }

    private EventHandler FindEventObj;
    /// <summary>
    /// Occurs when the user is requests to find or replace text.
    /// </summary>
    public event EventHandler FindEvent {
      add { FindEventObj += value; }
      remove { FindEventObj -= value; }
    }


    #region Event Handlers
    private void mEditor_DocumentChanged(object sender, EventArgs e) {
      OnAnnotationChanged();
    }

    private void mEditor_SelectionChanged(object sender, EventArgs e) {
      OnSelectionChanged();
    }
   #endregion

    #region Event Raisers
    /// <summary>
    /// Raises the <see cref="AnnotationChanged"/> event.
    /// </summary>
    public void OnAnnotationChanged() {
      // Only changes inside an element marked contenteditable="true" are reported; changes
      // elsewhere raise nothing.
      XmlElement target = FindEditable();
      if (target != null) {
        OnAnnotationChanged(target);
      }
    }

    /// <summary>
    /// Raises the <see cref="AnnotationChanged"/> event.
    /// </summary>
    /// <param name="target"></param>
    public void OnAnnotationChanged(XmlElement target) {
      // The flag stops re-entry: setting the class attribute below edits the document, which
      // raises DocumentChanged and calls back into this method; while the flag is set those nested
      // calls do nothing.
      if (AnnotationChangedObj != null && !mIgnoreAnnotationChanges) {
        mIgnoreAnnotationChanges = true;
        target.SetAttribute("class", "bind-editable-annotated");
        // Processes the queued messages, including the DocumentChanged raised by the attribute
        // change, while the flag is still set, so that change is not reported as a second
        // annotation edit.
        Application.DoEvents();
        mIgnoreAnnotationChanges = false;
        // Subscribers are notified only after the flag is cleared, so edits they make to the
        // document are reported normally.
        AnnotationChangedEventArgs args = new AnnotationChangedEventArgs(target, this);
        AnnotationChangedObj(this, args);
      }
    }

    /// <summary>
    /// Raises the <see cref="Navigating"/> event.
    /// </summary>
    /// <param name="e"></param>
    public void OnNavigating(NavigatingEventArgs e) {
      if (NavigatingObj != null) {
        NavigatingObj(this, e);
      }
    }

    /// <summary>
    /// Raises the <see cref="SelectionChanged"/> event.
    /// </summary>
    public void OnSelectionChanged() {
      if (SelectionChangedObj != null) {
        SelectionChangedEventArgs args = new SelectionChangedEventArgs();
        // Walks up from the selected node to the first element that maps to a DocBook name; a
        // selection that spans nodes gives null, which is reported as "para".
        args.ElementName = GetParagraphStyle();
        if (args.ElementName == null) {
          args.ElementName = "para"; // default
        }
        SelectionChangedObj(this, args);
      }
    }
    
    /// <summary>
    /// Raises the <see cref="FindEvent"/> event
    /// </summary>
    /// <param name="e"></param>
    public void OnFindEvent(EventArgs e) {
      if (FindEventObj != null) {
        FindEventObj(this, e);
      }
    }

    /// <summary>
    /// Raises the <see cref="InsertLinkEvent"/> event.
    /// </summary>
    /// <param name="e"></param>
    public void OnInsertLinkEvent(EventArgs e) {
      if (InsertLinkEventObj != null) {
        InsertLinkEventObj(this, e);
      }
    }

    /// <summary>
    /// Raises the <see cref="SaveFileEvent"/> event.
    /// </summary>
    /// <param name="e"></param>
    public void OnSaveFileEvent(EventArgs e) {
      if (SaveFileEventObj != null) {
        SaveFileEventObj(this, e);
      }
    }
   #endregion

    #region Find Functions
    /// <summary>
    /// StartFind must be called first; it fills mEditorText and the starting position that every
    /// call then moves forward or back.
    /// </summary>
    public bool FindNext(bool searchUp, bool matchCase, bool wholeWord, string pattern) {
      if(searchUp) {
        // Searching up looks only at the text before the current position, so a match cannot
        // overlap it. With "abcabc", position 5 and pattern "bc", the search covers "abcab" and
        // finds index 1.
        mFindStartPosition = mEditorText.Substring(0, mFindStartPosition).LastIndexOf(pattern, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
      }
      else {
        // Searching down starts at the current position and looks to the end of the text.
        mFindStartPosition = mEditorText.IndexOf(pattern, mFindStartPosition, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
      }
      // -1 means no further match; the position is left at -1, so StartFind must be called again
      // before another search.
      if(mFindStartPosition != -1) {
        // found it
        mEditor.Select(mFindStartPosition, pattern.Length);
        // Moves past the match so the next call finds the following one. A match at 10 with a
        // 3-character pattern gives 13 going down and stays at 10 going up.
        mFindStartPosition += searchUp ? 0 : pattern.Length;

        return true;
      }
      else {
        // didn't find it
        return false;
      }
    }

    /// <summary>
    /// The Windows line break "\r\n" becomes a single "\n" so that each line break counts as one
    /// character, as the positions passed to Select expect.
    /// </summary>
    public void StartFind(bool searchUp) {
      // get text in control, converting \r\n to \n
      mEditorText = mEditor.Text.Replace("\r\n", "\n");

      // set start of find index
      mFindStartPosition = searchUp ? mEditorText.Length - 1 : 0;
    }

    #endregion

    #region Selection Functions

    /// <summary>
    /// Returns null when there is no selection or when the selection starts and ends in different
    /// nodes.
    /// </summary>
    private XmlNode GetSelectedNode() {
      Selection currentSelection = mEditor.Selection;
      if (currentSelection != null) {
        XmlNode startNode = currentSelection.Start.Node;
        XmlNode endNode = currentSelection.End.Node;

        // only do the below if same node
        if (!object.Equals(startNode, endNode)) {
          return null;
        }

        return startNode;
      }

      return null;
    }

    /// <summary>
    /// Gets the name of the paragraph style for the text at the current caret.
    /// </summary>
    /// <returns></returns>
    public string GetParagraphStyle() {
      XmlNode startNode = GetSelectedNode();
      if (startNode == null) {
        return null;
      }

      // figure out what element style we should use (walk up nodes until we find something we can map)
      string elementStyle = null;
      // Climbs until an element maps to a DocBook style. Text nodes give null and are passed over.
      // An unmapped root ends the loop with null.
      while (startNode != null && elementStyle == null) {
        elementStyle = MapHtmlElementToDocBook(startNode as XmlElement);
        startNode = startNode.ParentNode;
      }

      // return it
      return elementStyle;
    }
    #endregion

    #region Edit Support
    public string FindCurrentAnnotation() {
      XmlElement result = FindEditable();
      if (result != null) {
        return result.GetAttribute("id");
      }
      return null;
    }

    /// <summary>
    /// Applies a change to the annotation with the given id.
    /// </summary>
    /// <param name="change"></param>
    /// <param name="annotationId"></param>
    public void ApplyChange(XmlEditorChange change, string annotationId) {
      // An unknown id is ignored, so the change is not applied.
      XmlElement annotation = mEditor.Document.GetElementById(annotationId);
      if (annotation != null) {
        change.Apply(annotation);
      }
    }

    /// <summary>
    /// Converts a DocBook topic to the editor's XHTML and loads it. If id matches the previous
    /// import and a position was saved, the caret goes back to that position; otherwise it goes to
    /// the first editable text.
    /// </summary>
    public void ImportXml(string docbook, ImageCache imageCache, LinkManager linkManager, string documentTitle, string id) {
      // dynamically load the design mode CSS from the current location of images on the book
      if (mImageCache == null || mImageCache.CacheFolder != imageCache.CacheFolder) {

        Assembly assembly = Assembly.GetExecutingAssembly();
        string css;
        using (Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.XmlEditor.XmlEditorDesign.css")) {
          using (StreamReader reader = new StreamReader(stream)) {
            css = reader.ReadToEnd();
            // Image URLs in the stylesheet are written relative to the {$imageFolder} placeholder,
            // which is replaced with the current cache folder.
            css = css.Replace("{$imageFolder}", imageCache.CacheFolder);
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(css))) {
              mEditor.LoadDesignCSS(memoryStream);
            }
          }
        }
      }

      // The cache is stored before the image references are rewritten, and the base URI is built
      // from this new cache.
      mImageCache = imageCache;
      // convert the DocBook into something the editor can consume (get rid
      // of the wrapper and convert to HTML)
      XmlDocument doc = new XmlDocument();
      // Whitespace is kept so the text of the topic reaches the editor as written.
      doc.PreserveWhitespace = true;
      doc.LoadXml(docbook);

		XmlNodeList links;

		// give every link that has a linkend but no xlink:href an xlink:href with the linkend value
		if (linkManager != null) {
		  // Matching on local-name() finds link elements whatever their namespace prefix.
		  links = doc.SelectNodes("self::*[local-name()='link']|//*[local-name()='link']");
		  foreach (XmlNode node in links) {
			XmlAttribute attrLinkEnd = node.Attributes.GetNamedItem("linkend") as XmlAttribute;
			if (attrLinkEnd != null)
			{
			  XmlAttribute attrHref =	node.Attributes.GetNamedItem("href", "http://www.w3.org/1999/xlink") as XmlAttribute;
			  if (attrHref == null) {	
				// The new href is created in the XLink namespace, so it is read like any
				// xlink:href that was already there. A link that already has one keeps it.
				attrHref = node.OwnerDocument.CreateAttribute("href", "http://www.w3.org/1999/xlink");
				attrHref.Value = attrLinkEnd.Value;
				node.Attributes.Append(attrHref);
			  }
			}
		  }
		}
      
      // find any references to images and make sure they are either local or in the cache
      links = doc.SelectNodes("//*[local-name() = 'imagedata']");
      foreach (XmlNode node in links.Cast<XmlNode>().ToList()) {
        XmlNode attr = node.Attributes.GetNamedItem("fileref");
        // A fileref that names an existing file in the cache folder is kept. Otherwise it is
        // looked up first as a file name and then as an image id.
        if (!File.Exists(imageCache.CacheFolder + "\\" + attr.Value)) {
          ImageFile imageFile = imageCache.GetImageFile(attr.Value);
          if (imageFile != null) {
            // Rewrites the reference from a file name to the image's id in the cache.
            attr.Value = imageCache.GetImageFile(attr.Value).Id;
          }
          else {
            // if the reference is not copied to the current library then
            // it's assumed to be by ID alone (eg, inserted in the editing
            // process from something that has been published to another library)
            imageFile = imageCache.GetImageFileById(attr.Value);
            if (imageFile == null) {
              // the image is unknown, so remove the element two levels above the image reference
              if (node.ParentNode != null && node.ParentNode.ParentNode != null && node.ParentNode.ParentNode.ParentNode != null)
              {
                node.ParentNode.ParentNode.ParentNode.RemoveChild(node.ParentNode.ParentNode);
              }
            }
          }
        }
      }

      // Turns the cache folder path into a file URI, which is used as the base for the image
      // references in the converted HTML.
      Uri u = new Uri(mImageCache.CacheFolder);
      string data = DocBookConvert.DocBookToHtml(doc.OuterXml, u.AbsoluteUri, documentTitle);

      // need this to process messages in the queue so that the new scripts (added when DocbookToHtml) are picked up by the editor; otherwise,
      // loading the XML can appear to hang unless another window is brought over
      if (mFirstImport) {
        // Processes pending messages before the load so the editor picks up the scripts added by
        // the conversion.
        mFirstImport = false;
        Application.DoEvents();
      }
      // focus on the editor before loading the DocBook, as focus is required when loading
      mEditor.Focus();

      // now load the XmlEditor  
      mEditor.LoadXml(data, u);

      // figure out where to place the cursor, which if this is the same topic with the same context, should we
      // reload that context
      if (mLastTopicId == id && mLastRangeXPath != null) {
        // set it back to the same spot
        SetSelectionRange(mLastRangeXPath, mLastRangeStart);
      }
      else {
        // reset the selection to placeholder for the first editable string that's not missing any children (we want the first text node, not the children)
        SetCaretPosition("//h:div[@class='topicsection']//h:div[@contenteditable='true']//text()[1]", 0, 0);
      }

      // save the last topic id
      mLastTopicId = id;
    }

    public void SaveSelection() {
      // The editor reports positions in a wider type; these casts assume they fit in an int.
      mSelectionStart = (int)mEditor.SelectionStart;
      mSelectionLength = (int)mEditor.SelectionLength;
    }

    public void RestoreSelection() {
      // Re-selects only when something changed, so an unchanged selection is left alone.
      if ( mEditor.SelectionStart != mSelectionStart || mEditor.SelectionLength != mSelectionLength ) {
        mEditor.Select(mSelectionStart, mSelectionLength);
      }
    }

    /// <summary>
    /// Gets an XPath that can be used to find the given node.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private static string FindXPath(XmlNode node) {
      // Builds the path from the node up to the document, adding each step in front. Elements are
      // written with the "h:" prefix that mNsMgr binds to XHTML, and positions start at 1 as XPath
      // requires. For example: /h:html[1]/h:body[1]/h:p[2]/text()[1].
      StringBuilder builder = new StringBuilder();
      while (node != null) {
        switch (node.NodeType) {
          case XmlNodeType.Attribute:
            builder.Insert(0, "/@" + node.Name);
            node = ((XmlAttribute)node).OwnerElement;
            break;
          case XmlNodeType.Element:
            int index = FindElementIndex((XmlElement)node);
            builder.Insert(0, "/h:" + node.Name + "[" + index + "]");
            node = node.ParentNode;
            break;
          case XmlNodeType.Text:
            int textIndex = FindTextIndex((XmlText)node);
            builder.Insert(0, "/text()[" + textIndex + "]");
            node = node.ParentNode;
            break;
          case XmlNodeType.Document:
            return builder.ToString();
          default:
            // Comments, whitespace nodes and other node types cannot be expressed, so they throw.
            throw new ArgumentException("Only elements and attributes are supported");
        }
      }
      // Reached when the parent chain ends without a document, for a node that is not attached.
      throw new ArgumentException("Node was not in a document");
    }

    private static int FindElementIndex(XmlElement element) {
      XmlNode parentNode = element.ParentNode;
      if (parentNode is XmlDocument) {
        return 1;
      }
      XmlElement parent = (XmlElement)parentNode;
      int index = 1;
      foreach (XmlNode candidate in parent.ChildNodes) {
        // The position counts only sibling elements with the same name, which is what h:name[n]
        // selects.
        if (candidate is XmlElement && candidate.Name == element.Name) {
          if (candidate == element) {
            return index;
          }
          index++;
        }
      }
      throw new ArgumentException("Couldn't find element within parent");
    }

    private static int FindTextIndex(XmlText text) {
      XmlNode parentNode = text.ParentNode;
      if (parentNode is XmlDocument) {
        return 1;
      }
      XmlElement parent = (XmlElement)parentNode;
      int index = 1;
      foreach (XmlNode candidate in parent.ChildNodes) {
        // Every text sibling is counted, which matches text()[n].
        if (candidate is XmlText) {
          if (candidate == text) {
            return index;
          }
          index++;
        }
      }
      throw new ArgumentException("Couldn't find text within parent");
    }

    /// <summary>
    /// Gets the Nth XmlText node within the given nodes.
    /// </summary>
    /// <param name="nodes"></param>
    /// <param name="index"></param>
    /// <param name="traverse">If True, the function will look in children for the text node (this can lead to
    /// out-of-sequence selection ranges), if False, looks at child nodes only</param>
    /// <returns></returns>
    private static XmlText FindTextAtIndex(XmlNodeList nodes, int index, bool traverse) {
      // When traversing, each child element's search starts counting at 1 again, so index is
      // matched inside the first element that has enough text nodes, not across the whole subtree.
      int i = 1;
      foreach (XmlNode node in nodes) {
        XmlText text = node as XmlText;
        if (text != null) {
          if (i == index) {
            return text;
          }
          i++;
        }
        else if (traverse && node.NodeType == XmlNodeType.Element) {
          // search one deeper
          XmlText t = XmlEditorControl.FindTextAtIndex(node.ChildNodes, index, traverse);
          if (t != null) {
            return t;
          }
        }
      }
      return null;
    }


    public void Reset(Annotation annotation, string id) {
      XmlElement element = mEditor.Document.GetElementById(id);
      if (element != null) {
        // Marks the element as holding its default content again.
        element.SetAttribute("a-type", "default");
        element.SetAttribute("class", "bind-editable-default");
        if (annotation.IsXml) {
          // make an inline section to wrap around the default xml
          string inline = "<section role='edit' xmlns='http://docbook.org/ns/docbook'>" + annotation.DefaultXml.InnerXml + "</section>";
          string html = DocBookConvert.DocBookToHtml(inline, new Uri(mImageCache.CacheFolder).AbsoluteUri, string.Empty);
          // Drops everything before the first div, leaving only the converted section, which is
          // then parsed as XML.
          html = html.Substring(html.IndexOf("<div"));
          XmlDocument doc = LoadXHtml(html);
          // Only the children of the converted wrapper are copied, so the editable element itself
          // is kept.
          element.InnerXml = doc.SelectSingleNode("/*").InnerXml;
        }
        else {
          element.InnerXml = annotation.DefaultText;
        }
      }
    }

    private XmlDocument LoadXHtml(string xhtml) {
      XmlDocument doc = new XmlDocument();
      doc.PreserveWhitespace = true;
      // &nbsp; is an HTML entity that XML does not define, so it is replaced by its numeric form
      // &#160; before parsing.
      doc.LoadXml(xhtml.Replace("&nbsp;", "&#160;"));
      return doc;
    }

    /// <summary>
    /// Gets a value indicating whether [selection is editable].
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if [selection is editable]; otherwise, <c>false</c>.
    /// </returns>
    public bool IsSelectionEditable() {
      XmlElement selectedElement = FindEditable();
      return selectedElement != null;
    }

    /// <summary>
    /// Gets a value indicating whether the selection is at the beginning
    /// of the topic (ie, first text node or element before there's any text).
    /// </summary>
    /// <returns>
    ///     <c>true</c> if the selection is before any text; otherwise, <c>false</c>.
    /// </returns>
    public bool IsFirstTextNode() {
      // Starts from the node to the left of the caret when there is one, or from the caret's own
      // node otherwise.
      XmlNode node = mEditor.Selection.Start.LeftNode;
      if (node == null) {
        node = mEditor.Selection.Start.Node;
      }
      while (node != null) {
        XmlElement e = node as XmlElement;
        // Stops at the editable block. Spans are passed over because fields are spans that also
        // carry contenteditable. Any earlier sibling below the block means text comes before the
        // caret.
        if (e != null && e.GetAttribute("contenteditable") == "true" && e.LocalName != "span") {
          break;
        }
        else if (node.PreviousSibling != null) {
          return false;
        }
        node = node.ParentNode;
      }
      return true;
    }

    /// <summary>
    /// Finds the editable div containing the currently selected text.
    /// </summary>
    /// <returns></returns>
    public XmlElement FindEditable() {
      // find the element at the caret
      XmlNode node = mEditor.Selection.Start.Node;
      while (node != null && node.NodeType != XmlNodeType.Element) {
        node = node.ParentNode;
      }
      XmlElement element = node as XmlElement;

      // ascend until we find one that's marked as editable (must find that...
      // if we go to the topmost, just return null)
      while (element != null && (element.GetAttribute("contenteditable") == "inherit" || element.GetAttribute("contenteditable") == "" || element.LocalName == "span")) {
        element = element.ParentNode as XmlElement;
      }
      // no suitable node found
      if (element != null) {
        // The first element found with an explicit value counts only if that value is "true";
        // "false" gives null.
        if (element.GetAttribute("contenteditable") == "true") {
          return element;
        }
        else {
          return null;
        }
      }
      else {
        return null;
      } 
    }

    /// <summary>
    /// Finds the editable div containing the specified node.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public XmlElement FindEditable(XmlNode node) {
      while (node != null && node.NodeType != XmlNodeType.Element) {
        node = node.ParentNode;
      }

      return FindEditable(node as XmlElement);
    }

    /// <summary>
    /// Finds the editable div containing the specified element.
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public XmlElement FindEditable(XmlElement element) {
      // Unlike the no-argument overload, spans are not passed over here, so a field span marked
      // "false" gives null.
      while (element != null && (element.GetAttribute("contenteditable") == "inherit" || element.GetAttribute("contenteditable") == "")) {
        element = element.ParentNode as XmlElement;
      }
      // body is never returned, even when it is marked editable.
      if (element != null && element.LocalName != "body" && element.GetAttribute("contenteditable") == "true") {
        return element;
      }
      return null;
    }

    public void TableProperties() {
      if (IsSelectionEditable() && IsInsideTable()) {
        XmlElement table = FindElement("table");
        if (table != null) {

          List<int> columns = this.GetColumns(table);

          TablePropertiesDialog tableDialog = new TablePropertiesDialog(columns);

          DialogResult dialogResult = tableDialog.ShowDialog();
          if (dialogResult == DialogResult.OK) {
            this.SetColumns(table, tableDialog.GetColumns());
          }
          tableDialog.Dispose();
        }
      }
    }

    /// <summary>
    /// Returns one width per column. A percentage width gives its number, and any other width gives
    /// 1. The widths are taken from the first colgroup, then from col elements directly under the
    /// table, then from the cells of the first row.
    /// </summary>
    private List<int> GetColumns(XmlElement table) {
      List<int> columns = new List<int>();

      // if there are declared colgroup values, use them
      foreach (XmlNode node in table.ChildNodes) {
        XmlElement e = node as XmlElement;
        if (e != null) {
          if (e.LocalName == "colgroup") {
            foreach (XmlNode colNode in node.ChildNodes) {
              string width = (colNode as XmlElement).GetAttribute("width");
              if (width != null && width.EndsWith("%")) {
                try {
                  // Removes the "%" sign: "25%" gives 25. Text that is not a number falls back to
                  // 1.
                  columns.Add(Convert.ToInt32(width.Substring(0, width.Length - 1)));
                }
                catch (FormatException) {
                  columns.Add(1);
                }
              }
              else {
                columns.Add(1);
              }
            }
            // Only the first colgroup is read.
            break;
          }
        }
      }

      // otherwise use any col elements directly under the table
      if (columns.Count == 0) {
        foreach (XmlNode node in table.ChildNodes) {
          XmlElement e = node as XmlElement;
          if (e != null) {
            if (e.LocalName == "col") {
              string width = (node as XmlElement).GetAttribute("width");
              if (width != null && width.EndsWith("%")) {
                try {
                  columns.Add(Convert.ToInt32(width.Substring(0, width.Length - 1)));
                }
                catch (FormatException) {
                  columns.Add(1);
                }
              }
              else {
                columns.Add(1);
				      }
            }
          }
        }
      }

      // if the colgroup is not found, then count the number of columns from the first row to get the number of columns available
      if (columns.Count == 0)
      {
				// tr is matched by local name, whatever its namespace.
				XmlNodeList rows = table.SelectNodes(".//*[local-name()='tr']");
				if (rows.Count > 0)
				{
					XmlNodeList columnCols = rows[0].SelectNodes("./*[local-name()='td' or local-name()='th']");
					foreach (XmlNode node in columnCols)
					{
						XmlElement e = node as XmlElement;
						if (e.LocalName == "td" || e.LocalName == "th")
						{
							string width = e.GetAttribute("width");
							if (width != null && width.EndsWith("%"))
							{
								try
								{
									columns.Add(Convert.ToInt32(width.Substring(0, width.Length - 1)));
								}
								catch (FormatException)
								{
									columns.Add(1);
								}
							}
							else
							{
								columns.Add(1);
							}
						}
					}
				}
			}

      return columns;
    }

    private void SetColumns(XmlElement table, List<int> columns) {

      // remove col and colgroup
      for (int nodeCounter = table.ChildNodes.Count - 1; nodeCounter >= 0; nodeCounter--) {
        XmlNode node = table.ChildNodes[nodeCounter];
        XmlElement e = node as XmlElement;
        if (e != null && (e.LocalName == "colgroup" || e.LocalName == "col")) {
          table.RemoveChild(node);
        }
      }

      // create new colgroup
      XmlElement newColGroupElement = mEditor.Document.CreateElement("colgroup", table.NamespaceURI);
      for (int i = 0; i < columns.Count; i++) {
        XmlElement newColElement = mEditor.Document.CreateElement("col", table.NamespaceURI);
        newColElement.SetAttribute("width", string.Format("{0}%", columns[i]));
        newColGroupElement.AppendChild(newColElement);
      }

      // add column groups to the newly created table
      table.InsertBefore(newColGroupElement, table.FirstChild);
	}

    public void ImageProperties(ImageCache imageCache) {
      if (IsImageSelected()) {
        XmlElement image = FindElement("img");
        if (image != null) {

          // break apart the style components
          Dictionary<string, string> styles = ParseStyleAttribute(image.GetAttribute("style"));

          ImagePropertiesDialog imageDialog = new ImagePropertiesDialog();

          string source = image.GetAttribute("src");
          if (!string.IsNullOrEmpty(source)) {
            string imageFile = Path.GetFileName(source);
            // The image is looked up by the file name of its src, which import and paste set to
            // the image id.
            ImageFile imageCacheFile = imageCache.GetImageFileById(imageFile);

            if (imageCacheFile != null) {
              imageDialog.OriginalHeight = imageCacheFile.Height;
              imageDialog.OriginalWidth = imageCacheFile.Width;
              imageDialog.Align = mEditor.Selection.GetStyleValue("text-align");
              if (styles.ContainsKey("height")) {
                string heightValue = styles["height"];
                // A value with a px, in, cm or pt suffix gives its number. Any other value gives
                // the original height or width of the cached image.
                imageDialog.ScaledHeight = GetValueOfMeasure(heightValue, imageCacheFile.Height);
                imageDialog.HeightUnits = GetUnitsOfMeasure(heightValue, "px");
              }
              if (styles.ContainsKey("width")) {
                string widthValue = styles["width"];
                imageDialog.ScaledWidth = GetValueOfMeasure(widthValue, imageCacheFile.Width);
                imageDialog.WidthUnits = GetUnitsOfMeasure(widthValue, "px");
              }
            }
            imageDialog.Description = image.GetAttribute("alt");
          
            // show the image dialog
            DialogResult dialogResult = imageDialog.ShowDialog();

            if (dialogResult == DialogResult.OK) {
              image.SetAttribute("alt", imageDialog.Description);
              string heightAttributeValue = string.Format("{0}{1}", imageDialog.ScaledHeight, imageDialog.HeightUnits);
              string widthAttributeValue = string.Format("{0}{1}", imageDialog.ScaledWidth, imageDialog.WidthUnits);

              if (styles.ContainsKey("height")) {
                // The style dictionary keeps the other properties of the image and changes only
                // height and width.
                styles["height"] = heightAttributeValue;
              } else {
                styles.Add("height", heightAttributeValue);
              }
              if (styles.ContainsKey("width")) {
                styles["width"] = widthAttributeValue;
              }
              else {
                styles.Add("width", widthAttributeValue);
              }
              image.SetAttribute("style", FormatStyleAttribute(styles));

              // keep the selection while the alignment is applied and the annotation is raised
              SaveSelection();
              // The alignment is applied to the selection, not to the img element.
              mEditor.Selection.ApplyStyle("text-align", imageDialog.Align);
              OnAnnotationChanged();
              RestoreSelection();
            }
            imageDialog.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Method to parse the "style" attribute value into a dictionary of values keyed by the style attribute name
    /// </summary>
    /// <param name="attribute"></param>
    /// <returns></returns>
    private Dictionary<string, string> ParseStyleAttribute(string attribute) {
      // Splits "a: b; c: d" into pairs. If a name appears twice, the first value is kept. A name
      // with no colon gets an empty value. Empty parts are skipped.
      Dictionary<string, string> styles = new Dictionary<string, string>();
      if (attribute != null) {
        string[] styleParts = attribute.Split(';');
        foreach (string stylePart in styleParts) {
          string[] rule = stylePart.Split(':');
          string name = rule[0].Trim();
          if (name.Length > 0 && !styles.ContainsKey(name)) {
            string value = rule.Length > 1 ? rule[1].Trim() : string.Empty;
            styles.Add(name, value);
          }
        }
      }
      return styles;
    }
    
    private string FormatStyleAttribute(Dictionary<string, string> styles) {
      StringBuilder builder = new StringBuilder();
      // Writes the pairs in dictionary order: {height: 20px, width: 30px} gives "height: 20px;
      // width: 30px; ".
      foreach (string styleName in styles.Keys) {
        builder.Append(styleName);
        builder.Append(": ");
        builder.Append(styles[styleName]);
        builder.Append("; ");
      }
      return builder.ToString();
    }

    public bool IsImageSelected() {
      // True when the caret is in an img or inside one, stopping at the nearest edit box.
      return FindElement("img") != null;
    }

    public bool IsInsideTable() {
      return (mEditor.Selection.Table != null);
    }

    public bool IsSelectionSuperscript() {
      return mEditor.Selection.IsTagApplied("sup");
    }

    /// <summary>
    /// Toggles superscript on the selection and returns True if the selection is editable
    /// </summary>
    /// <returns></returns>
    public bool SetSelectionSuperscript() {
      if (IsSelectionEditable()) {
        if (IsSelectionSuperscript()) {
          // just remove it
          mEditor.Selection.RemoveTag("sup");
        }
        else {
          // remove any sub tags and add sup
          mEditor.Selection.RemoveTag("sub");
          mEditor.Selection.ApplyTag("sup");
        }
        return true;
      }
      return false;
    }

    public bool IsSelectionSubscript() {
      return mEditor.Selection.IsTagApplied("sub");
    }


    /// <summary>
    /// Toggles subscript on the selection and returns True if the selection is editable
    /// </summary>
    /// <returns></returns>
    public bool SetSelectionSubscript() {
      if (IsSelectionEditable()) {
        if (IsSelectionSubscript()) {
          // just remove it
          mEditor.Selection.RemoveTag("sub");
        }
        else {
          // remove superscript, apply subscript
          mEditor.Selection.RemoveTag("sup");
          mEditor.Selection.ApplyTag("sub");
        }
        return true;
      }
      return false;
    }

    public bool IsSelectionBold() {
      // Bold can come from either strong or b, so removal clears both, while applying always uses
      // strong.
      return mEditor.Selection.IsTagApplied("strong") || mEditor.Selection.IsTagApplied("b");
    }

    public bool SetSelectionBold() {
      if (IsSelectionEditable()) {
        if (IsSelectionBold()) {
          // just remove 'em
          mEditor.Selection.RemoveTag("strong");
          mEditor.Selection.RemoveTag("b");
        }
        else {
          mEditor.Selection.ApplyTag("strong");
        }
        return true;
      }
      return false;
    }

    public bool IsSelectionItalic() {
      // Italic can come from either em or i, so removal clears both, while applying always uses
      // em.
      return mEditor.Selection.IsTagApplied("em") || mEditor.Selection.IsTagApplied("i");
    }

    public bool SetSelectionItalic() {
      if (IsSelectionEditable()) {
        if (IsSelectionItalic()) {
          // just remove 'em
          mEditor.Selection.RemoveTag("em");
          mEditor.Selection.RemoveTag("i");
        }
        else {
          mEditor.Selection.ApplyTag("em");
        }
        return true;
      }
      return false;
    }

    public bool ClearSelectionFormatting() {
      if (IsSelectionEditable()) {
        mEditor.Selection.ClearFormatting();
        // The link tag is removed as well, because it is a custom element that ClearFormatting may
        // not cover.
        mEditor.Selection.RemoveTag("topiclink");
        return true;
      }
      return false;
    }

    /// <summary>
    /// Inside a list, indentation uses the editor's list action. Elsewhere each selected paragraph
    /// is wrapped in its own blockquote. All of this is one undoable transaction.
    /// </summary>
    public bool Indent() {
      if (IsSelectionEditable()) {
        mEditor.BeginTransaction("Apply style");
        try {
          if (IsSelectionInsideList()) {
            mEditor.Selection.List.Execute(List.Action.Indent);
          }
          else {
            // wrap the selected paragraphs in a blockquote tag
            List<XmlNode> nodes = mEditor.Selection.GetTags(C1StyleType.Paragraph, true);
            XmlDocument doc = mEditor.Document;
            foreach (XmlNode node in nodes) {
              // The blockquote is created in the document element's namespace. It is placed after
              // the paragraph first and the paragraph is then moved into it, so the paragraph
              // keeps its position.
              XmlNode newNode = doc.CreateElement("blockquote", doc.DocumentElement.NamespaceURI);
              node.ParentNode.InsertAfter(newNode, node);
              newNode.AppendChild(node);
            }
          }
          mEditor.CommitTransaction();
        }
        catch {
          mEditor.RollbackTransaction();
        }
        return true;
      }
      return false;
    }

    public bool Outdent() {
      if (IsSelectionEditable()) {
        mEditor.BeginTransaction("Remove style");
        try {
          if (IsSelectionInsideList()) {
            mEditor.Selection.List.Execute(List.Action.Outdent);
          }
          else {
            // find the blockquote tag
            List<XmlNode> nodes = mEditor.Selection.GetTags(C1StyleType.Paragraph, true);
            foreach (XmlNode node in nodes) {
              // work up the chain to find the blockquote
              XmlNode current = node;
              // Finds the nearest blockquote around each paragraph; a paragraph without one is
              // left as it is.
              while (current != null && !string.Equals(current.Name, "blockquote")) {
                current = current.ParentNode;
              }
              if (current != null && string.Equals(current.Name, "blockquote")) {
                // swap out the node with its children
                while (current.HasChildNodes) {
                  // Moves each child in front of the blockquote in turn, which keeps their order,
                  // and then removes the empty blockquote.
                  current.ParentNode.InsertBefore(current.FirstChild, current);
                }
                current.ParentNode.RemoveChild(current);
              }
            }
          }

          mEditor.CommitTransaction();
        }
        catch {
          mEditor.RollbackTransaction();
        }
        return true;
      }
      return false;
    }

    public bool InsertLink(string linkend, string href) {
      if (IsSelectionEditable()) {
        // The tag is applied first; the new topiclink elements are then found in the selection and
        // given their targets.
        mEditor.Selection.ApplyTag("topiclink");
        List<XmlNode> nodes = mEditor.Selection.GetTags(C1StyleType.Character, true);
        foreach (XmlNode node in nodes) {
          XmlElement element = node as XmlElement;
          if (element != null && element.Name == "topiclink") {
            element.SetAttribute("linkend", linkend);
            // The href is stored as "topic:" followed by the given value.
            element.SetAttribute("href", "topic:" + href);
          }
        }
      }
      return true;
    }

    public bool SetHeading(string headTag) {
      return SetStyle(headTag);
    }

    public bool SetStyle(string styleTag) {
      if (IsSelectionEditable()) {
        try {
          // A name that is not known falls back to "p".
          string nativeStyle = MapDocBookElementToHtml(styleTag);

          // save the current selection
          C1TextRange start = mEditor.CreateRange(mEditor.Selection.Start, mEditor.Selection.End);

          // apply the tag
          mEditor.Selection.ApplyTag(nativeStyle);
          // Processes the editor's update before the range is reused.
          Application.DoEvents();

          // set the selection back to the end
          start = mEditor.CreateRange(start.End, start.End);
          start.Select();
          return true;
        }
        catch (System.Runtime.InteropServices.COMException) {
          return false;
        }
      }
      return false;
    }

    public bool InsertImage(string imagePath, int height, int width) {
      // insert the URI to the XML document
      XmlElement p = mEditor.Document.CreateElement("p");

      XmlElement img = mEditor.Document.CreateElement("img");

      // convert the imagePath to a URI so the file gets referenced properly
      img.SetAttribute("src", new Uri(imagePath).ToString());
      // Height and width are always written in pixels, and display is block so the image sits on
      // its own line.
      img.SetAttribute("style", string.Format("display: block; height: {0}px; width: {1}px;", height, width));
      p.InsertBefore(img, null);
      p.SetAttribute("style", "text-align: left");

      InsertHtml(p.OuterXml);
      return true;
    }

    public bool InsertField(string name, string description, string value) {
      if (IsSelectionEditable()) {

        XmlElement field = mEditor.Document.CreateElement("span");
        field.SetAttribute("fieldtype", name);
        field.SetAttribute("class", "field");
        field.SetAttribute("contenteditable", "false");
        field.SetAttribute("title", description);
        // important - the value is stored as XML markup (InnerXml rather than InnerText),
        // so any XML in the field value is kept for publishing
        field.InnerXml = value;

        InsertHtml(field.OuterXml);
        return true;
      }
      return false;
    }


    public bool InsertTable(int rows, int columns, bool includeHeader) {
      if (IsSelectionEditable()) {

        // build out the ColGroup
        StringBuilder sb = new StringBuilder();
        sb.Append("<colgroup>");
        int columnCounter;
        for (columnCounter = 0; columnCounter < columns; columnCounter++) {
          sb.Append("<col width='");
          // Integer division, so the widths can add up to less than 100: 3 columns give 33% each,
          // 99% in total. With 0 columns this divides by zero.
          sb.Append((Convert.ToInt32((100 / columns))).ToString());
          sb.Append("%'/>");
        }
        sb.Append("</colgroup>");

        // insert header
        int columnCounter2;
        if (includeHeader) {
          sb.Append("<thead><tr>");
          for (columnCounter2 = 0; columnCounter2 < columns; columnCounter2++) {
            sb.Append("<th></th>");
          }
          sb.Append("</tr></thead>");
        }

        // The table is built as a string and parsed through InnerXml, then inserted as markup.
        XmlElement newTable = mEditor.Document.CreateElement("table");

        sb.Append("<tbody>");

        int dataColumnCounter;
        // insert data
        for (int rowCounter = 0; rowCounter < rows; rowCounter++) {
          sb.Append("<tr>");
          for (dataColumnCounter = 0; dataColumnCounter < columns; dataColumnCounter++) {
            sb.Append("<td></td>");
          }
          sb.Append("</tr>");
        }
        sb.Append("</tbody>");

        // set the contents of the table to what we built out in the string above
        newTable.InnerXml = sb.ToString();

        // insert it into the doc
        InsertHtml(newTable.OuterXml);
        return true;
      }
      return false;
    }

    public bool InsertColumnsLeft() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.InsertColumnsLeft);
        return true;
      }
      return false;
    }

    public bool InsertColumnsRight() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.InsertColumnsRight);
        return true;
      }
      return false;
    }

    public bool InsertRowsAbove() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.InsertRowsAbove);
        return true;
      }
      return false;
    }

    public bool InsertRowsBelow() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.InsertRowsBelow);
        return true;
      }
      return false;
    }

    public bool DeleteTable() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.DeleteTable);
        return true;
      }
      return false;
    }

    public bool DeleteColumns() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.DeleteColumns);
        return true;
      }
      return false;
    }

    public bool DeleteRows() {
      if (IsSelectionEditable() && IsInsideTable()) {
        mEditor.Selection.Table.Execute(Table.Action.DeleteRows);
        return true;
      }
      return false;
    }

    public void DeleteSelection() {
      if (IsSelectionEditable()) {
        // The selection is replaced with nothing: Mono's SendKeys sends "{DELETE}" as a period key
        // on X11.
        InsertHtml(string.Empty);
      }
    }

    public void CutSelection() {
      if (IsSelectionEditable()) {
        mEditor.Cut();
      }
    }

    public void CopySelection() {
      mEditor.Copy();
    }

    /// <summary>
    /// Edit > Select All: selects as Ctrl+A does (Mono's SendKeys never brings "^a" to the editor).
    /// </summary>
    public void SelectAll() {
      mEditor.SelectAll();
    }

    public void Undo() {
      mEditor.Undo();
    }

    public void Redo() {
      mEditor.Redo();
    }

    /// <summary>
    /// Pastes only when the caret is in editable content. The clipboard is read as DocBook, its
    /// image references are settled, and it is converted to HTML before insertion.
    /// </summary>
    public void Paste() {
      XmlElement editBoxNode = FindEditable();
      if (editBoxNode != null) {
        string xml = XmlClipboard.FromClipboard();

        XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
        ns.AddNamespace("a", "http://www.w3.org/1999/xlink");
        ns.AddNamespace("d", "http://docbook.org/ns/docbook");

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);

        // images already in the image cache are referenced by file name only
        string imageDir = new Uri(mImageCache.CacheFolder).AbsoluteUri;
        // Images whose URI already points into the cache folder are reduced to their file name,
        // which the cache resolves.
        XmlNodeList imageNodes = doc.SelectNodes("//d:imagedata[starts-with(@fileref,'" + imageDir + "')]", ns);
        if (imageNodes != null && imageNodes.Count > 0) {
          foreach (XmlNode child in imageNodes) {
            string path = new Uri(child.Attributes["fileref"].Value).LocalPath;
            child.Attributes["fileref"].Value = Path.GetFileName(path);
          }
        }

        // other local image files can be imported into the image library
        imageNodes = doc.SelectNodes("//d:imagedata[starts-with(@fileref,'file://')]", ns);
        if (imageNodes != null && imageNodes.Count > 0) {
          DialogResult dr = MessageBox.Show("The content you are pasting contains images.  Would you like to import those images into your project?", "TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
          // Cancel stops the whole paste, and nothing is inserted.
          if (dr == DialogResult.Cancel) {
            return;
          }
          else if (dr == DialogResult.No) {
            foreach (XmlNode node in imageNodes) {
              // No removes the image references and pastes the rest.
              node.ParentNode.RemoveChild(node);
            }
          }
          else {
            // convert each file path to a file and add it to the image library
            foreach (XmlNode child in imageNodes) {
              // LocalPath turns the file URI back into a path on disk.
              string path = new Uri(child.Attributes["fileref"].Value).LocalPath;
              string filename = Path.GetFileName(path);

              // load and add the image to our local library
              Bitmap image = Image.FromFile(path) as Bitmap;

              if (mImageCache.Contains(filename, "Imported Images")) {
                // If the name is already in use in "Imported Images", a GUID name with the same
                // extension is used, so existing images are not overwritten.
                filename = Guid.NewGuid().ToString() + Path.GetExtension(filename);
              }
              string imageId = mImageCache.PutImage(image, filename, "Imported Images");
              image.Dispose();

              // Replace the @fileref attribute with the ID of this image instead of the full path to the temporary image
              child.Attributes["fileref"].Value = mImageCache.GetImageFile(imageId).Id;
            }
          }
        }

        xml = doc.InnerXml;

        string html = DocBookConvert.DocBookToHtml(xml, new Uri(mImageCache.CacheFolder).AbsoluteUri, string.Empty);
        InsertHtml(html);
      }
    }

    /// <summary>
    /// Inserts markup at the selection and returns the node at the end of the inserted content,
    /// where the caret is moved.
    /// </summary>
    private XmlNode InsertHtml(string html) {
      C1TextRange tr2 = mEditor.CreateRange(mEditor.Selection.Start, mEditor.Selection.End);
      // If the selection is in the editable node proper then just use InsertHtml.
      //  - But if the selection node is a text node that is inside the "br" element, will not do proper insertion
      //    therefore we need to move it out of the "br" element and then insert.                
      if (tr2.Node != null && tr2.Node.ParentNode != null  && tr2.Node.ParentNode.LocalName=="br")
      {
        XmlNode tagnode = tr2.Node.ParentNode.ParentNode;
        if (tagnode != null)
        {
          // The br is removed and the range moved to the br's parent, because insertion into a
          // text node inside a br does not work.
          tagnode.RemoveChild(tr2.Node.ParentNode);
          tr2.MoveTo(tagnode);
        }
      }
		tr2.XmlText = html;

		// position the cursor at the end of the inserted content
		try {
			tr2 = mEditor.CreateRange(tr2.End, tr2.End);
			tr2.Select();
		}
		catch (Exception)
		{
			// caused when we try to set selection back to edit box, probably from larger content insertion (like a whole topic on Paste)
		}
      // If placing the caret fails, the node of the range covering the inserted content is
      // returned.
      return tr2.Node;
    }

    public void ShowFindDialog() {
    }

    /// <summary>
    /// Sets the list type for the current selection.
    /// </summary>
    /// <param name="style"></param>
    /// <returns></returns>
    public bool SetBulletStyle(string style) {
      if (IsSelectionEditable() && GetBullets()) {
        // go up the tree until we find either an OL or a UL
        List<XmlNode> tags = mEditor.Selection.GetTags(C1StyleType.List, true);
        foreach (XmlNode t in tags) {
          XmlElement element = t as XmlElement;
          // Only unordered lists get the bullet type; ordered lists in the selection are not
          // changed.
          if (element != null && element.LocalName == "ul") {
            element.SetAttribute("type", style);
          }
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Sets the list type for the current selection.
    /// </summary>
    /// <param name="style"></param>
    /// <returns></returns>
    public bool SetNumberingStyle(string style) {
      if (IsSelectionEditable() && GetNumbering()) {
        XmlElement list = FindElement("ol");
        if (list != null) {
          string type = null;
          // Maps DocBook numeration names to HTML ol type values. A name not in the list leaves
          // type as null.
          switch (style) {
            case "arabic":
              type = "1";
              break;
            case "upperroman":
              type = "I";
              break;
            case "lowerroman":
              type = "i";
              break;
            case "upperalpha":
              type = "A";
              break;
            case "loweralpha":
              type = "a";
              break;
          }
          list.SetAttribute("type", type);
        }
        return true;
      }
      return false;
    }

    public void SetSelectionRange(string xpath, int start) {
      // Passing end = start - 1 makes the length end - start + 1 equal to 0, which places a caret
      // at start.
      SetSelectionRange(xpath, start, start - 1);
    }

    public void SetSelectionRange(string xpath, int start, int end) {
      XmlNode node;
      int textFragmentPosition = xpath.IndexOf("/text()[");
      if (textFragmentPosition != -1 && xpath.EndsWith("]")) {
        // Skips the 8 characters of "/text()[" and the closing "]": "/h:p[1]/text()[3]" gives
        // index 3. The text node is then found among the element's children.
        int index = Convert.ToInt32(xpath.Substring(textFragmentPosition + 8, xpath.Length - textFragmentPosition - 9));
        xpath = xpath.Substring(0, textFragmentPosition);
        node = mEditor.Document.SelectSingleNode(xpath, mNsMgr);
        if (node != null && node.ChildNodes.Count > 0) {
          node = FindTextAtIndex(node.ChildNodes, index, false);
        }
      }
      else {
        node = mEditor.Document.SelectSingleNode(xpath, mNsMgr);
      }
      if (node != null) {
        C1TextRange range = mEditor.CreateRange();
        range.MoveTo(node);
        // end is inclusive here, so start 2 and end 4 select 3 characters.
        range.Move(start, end - start + 1);
        range.Select();
      }
    }

    /// <summary>
    /// Places the caret at the node found by the given XPath
    /// </summary>
    /// <param name="xpath"></param>
    /// <returns></returns>
    public void SetCaretPosition(string xpath, int start, int end) {
      XmlNode node;
      int textFragmentPosition = xpath.IndexOf("/text()[");
      if (textFragmentPosition != -1 && xpath.EndsWith("]")) {
        bool traverse = false;
        // "//text()[n]" searches inside descendant elements as well, while "/text()[n]" looks only
        // at direct children.
        if (xpath.IndexOf("//text()[") != -1) {
          traverse = true;   // full text XPath, like the validator uses - allow finding the text node inside destinations and not just the destination itself
        }
        int index = Convert.ToInt32(xpath.Substring(textFragmentPosition + 8, xpath.Length - textFragmentPosition - 9));
        if (traverse) {
          // Also removes the first slash of "//", so "…div//text()[1]" selects the div and not an
          // empty step.
          textFragmentPosition--;   // full text XPath - trim the other slash so we can select the text node not the element itself
        }
        xpath = xpath.Substring(0, textFragmentPosition);
        node = mEditor.Document.SelectSingleNode(xpath, mNsMgr);
        if (node != null) {
          if (node.ChildNodes.Count > 0) {
            node = FindTextAtIndex(node.ChildNodes, index, traverse);
          }
          else {
            // nothing in the node yet, so insert some text (without it, the cursor won't sit where you expect - it'll float off in a very counter-intuitive way)
            node = node.AppendChild(node.OwnerDocument.CreateTextNode(string.Empty));
          }
        }
      }
      else {
        node = mEditor.Document.SelectSingleNode(xpath, mNsMgr);
      }
      if (node != null) {
        C1TextRange range = mEditor.CreateRange();
        range.MoveTo(node);
        // end is exclusive here, unlike SetSelectionRange, so start 0 and end 0 give a caret.
        range.Move(start, end - start);
        range.Select();
      }
    }
 
    private static HashSet<string> LoadBlockElements() {
      HashSet<string> elements = new HashSet<string>();
      elements.Add("h1");
      elements.Add("h2");
      elements.Add("h3");
      elements.Add("h4");
      elements.Add("h5");
      elements.Add("p");
      elements.Add("div");
      elements.Add("ul");
      elements.Add("ol");
      elements.Add("pre");
      elements.Add("blockquote");
      return elements;
    }

    private double GetValueOfMeasure(string measure, int defaultValue) {
      if (measure.EndsWith("px")) {
        return Convert.ToDouble(measure.Substring(0, measure.Length - 2));
      }
      else if (measure.EndsWith("in")) {
        return Convert.ToDouble(measure.Substring(0, measure.Length - 2));
      }
      else if (measure.EndsWith("cm")) {
        return Convert.ToDouble(measure.Substring(0, measure.Length - 2));
      }
      else if (measure.EndsWith("pt")) {
        return Convert.ToDouble(measure.Substring(0, measure.Length - 2));
      }
      return Convert.ToDouble(defaultValue);
    }

    private string GetUnitsOfMeasure(string measure, string defaultUnits) {
      if (measure.EndsWith("px")) {
        return "px";
      }
      else if (measure.EndsWith("in")) {
        return "in";
      }
      else if (measure.EndsWith("cm")) {
        return "cm";
      }
      else if (measure.EndsWith("pt")) {
        return "pt";
      }
      return defaultUnits;
    }

    /// <summary>
    /// Finds the parent element.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private XmlElement FindParentElement(XmlNode node) {
      // Climbs from a text node to its element; null when there is none.
      while (node.NodeType != XmlNodeType.Element) {
        node = node.ParentNode;
        if (node == null) {
          return null;
        }
      }
      XmlElement element = node as XmlElement;
      // An edit box counts as no parent element.
      if (IsEditBox(element)) {
        return null;
      }
      return element;
    }

    private XmlElement FindElement(string tagName) {
      XmlNode node = mEditor.Selection.Node;
      return FindElement(tagName, node);
    }

    /// <summary>
    /// The search stops at the nearest edit box, so an element outside the editable region is not
    /// returned.
    /// </summary>
    private XmlElement FindElement(string tagName, XmlNode node) {
      while (node != null) {
        if (node.NodeType == XmlNodeType.Element) {
          XmlElement element = node as XmlElement;
          if (element.LocalName == tagName) {
            return element;
          }
          if (IsEditBox(element)) {
            return null;
          }
        }
        node = node.ParentNode;
      }
      return null;
    }

    private bool IsEditBox(XmlNode node) {
      XmlElement element = node as XmlElement;
      if (element != null) {
        return IsEditBox(element);
      }
      return false;
    }

    private bool IsInEditBox(XmlNode node) {
      XmlElement result = FindEditable(node);
      return result != null;
    }

    private bool IsEditBox(XmlElement element) {
      string value = element.GetAttribute("contenteditable");
      // Any value other than empty or "false" counts, including "inherit".
      return value != string.Empty && value != "false";
    }

    private string MapHtmlElementToDocBook(XmlElement element) {
      if (element != null) {
        switch (element.LocalName) {
          case "p":
          case "td":
          case "th":
          case "ol":
          case "ul":
          // List containers, table cells and blockquotes all count as ordinary paragraphs.
          case "blockquote":
            return "para";
          case "pre":
            return "programlisting";
          case "h1":
            return "bridgehead[@renderas='sect1']";
          case "h2":
            return "bridgehead[@renderas='sect2']";
          case "h3":
            return "bridgehead[@renderas='sect3']";
          case "h4":
            return "bridgehead[@renderas='sect4']";
          case "h5":
            return "bridgehead[@renderas='sect5']";
          case "div":
            string className = element.GetAttribute("class");
            // Only a div with class "othertitle" maps to a title bridgehead. Other divs give
            // "para", which ends the upward search in GetParagraphStyle.
            if (className != null && className == "othertitle") {
              return "bridgehead[@renderas='other' and @otherrenderas='title']";
            }
            break;
          default:
            return null;
        }
        return "para";
      }
      return null;
    }

    private string MapDocBookElementToHtml(string elementName) {
      switch (elementName) {
        case "para":
          return "p";
        case "programlisting":
          return "pre";
        case "sect1":
          return "h1";
        case "sect2":
          return "h2";
        case "sect3":
          return "h3";
        case "sect4":
          return "h4";
        case "sect5":
          return "h5";
        case "other":
          return "div";
      }
      return "p"; // this is what the HTML to DocBook support does ("default:")
    }

    #endregion

    #region Widget Integration
    public ContextMenuStrip ContextMenuStrip {
      get { return mEditor.ContextMenuStrip; }
      set { mEditor.ContextMenuStrip = value; }
    }

    public string LastRangeXPath {
      get { return mLastRangeXPath; }
      set { mLastRangeXPath = value; }
    }

    public int LastRangeStart {
      get { return mLastRangeStart; }
      set { mLastRangeStart = value; }
    }

    public HorizontalAlignment GetAlignment() {
      string style = mEditor.Selection.GetStyleValue("text-align");
      switch (style) {
        case "center":
          return HorizontalAlignment.Center;
        case "right":
          return HorizontalAlignment.Right;
        default:
          return HorizontalAlignment.Left;
      }
    }

    public void SetAlignment(HorizontalAlignment value) {
      if (IsSelectionEditable()) {
        this.SaveSelection();
        switch (value) {
          case HorizontalAlignment.Left:
            mEditor.Selection.ApplyStyle("text-align", "left", C1StyleType.Paragraph);
            break;
          case HorizontalAlignment.Center:
            mEditor.Selection.ApplyStyle("text-align", "center", C1StyleType.Paragraph);
            break;
          case HorizontalAlignment.Right:
            mEditor.Selection.ApplyStyle("text-align", "right", C1StyleType.Paragraph);
            break;
        }
        this.RestoreSelection();
      }
    }

    public bool GetNumbering() {
      return mEditor.Selection.List != null && mEditor.Selection.List.Type == List.ListType.Ordered;
    }

    public void SetNumbering(bool value) {
      if (IsSelectionEditable() && GetNumbering() != value) {
        if (value) {
          ApplyListTag("ol");
        }
        else {
          mEditor.Selection.RemoveTag("ol");
        }
      }
    }

    public bool GetBullets() {
      return mEditor.Selection.List != null && mEditor.Selection.List.Type == List.ListType.Unordered;
    }

    public void SetBullets(bool value) {
      if (IsSelectionEditable() && GetBullets() != value) {
        if (value) {
          ApplyListTag("ul");
        }
        else {
          mEditor.Selection.RemoveTag("ul");
        }
      }
    }

    private void ApplyListTag(string tag) {
      if (IsFirstTextNode()) {
        // move the selection to the start of the node
        C1TextRange range = mEditor.CreateRange(mEditor.Selection.Start, mEditor.Selection.End);
        // If the caret is not at the very start of its node, it is moved there before the list is
        // created.
        if (range.Start.Offset > 0 || range.End.Offset > 0) {
          range.MoveTo(range.Start.Node);
          range.Move(0, 0);
          range.Select();
        }
        if (mEditor.Selection.Start.Node.NodeType == XmlNodeType.Text && object.Equals(mEditor.Selection.Start.Node, mEditor.Selection.End.Node)) {
          // wrap entire element in a list
          range = mEditor.CreateRange(mEditor.Selection.Start, mEditor.Selection.End);
          // Takes only the text of the node; inline markup in it is not kept in the new list item.
          string inner = range.Start.Node.InnerText;
          range.MoveTo(range.Start.Node);
          range.Select();

          // The text is HTML-encoded so characters such as < and & stay as literal text in the
          // item.
          XmlNode node = InsertHtml(string.Format("<{0}><li>{1}</li></{0}>", tag, HttpUtility.HtmlEncode(inner)));
          range.MoveTo(node.FirstChild == null ? node : node.FirstChild);
          range.Move(0, 0);
          range.Select();
        }
        else {
          // insert one blank item
          XmlNode node = InsertHtml(string.Format("<{0}></{0}>", tag));
          // Adds an empty text node to the first child of the new list so the caret has a text
          // position inside it.
          node.FirstChild.AppendChild(node.OwnerDocument.CreateTextNode(""));
          range.MoveTo(node.FirstChild.FirstChild);
          range.Move(0, 0);
          range.Select();
        }
      }
      else {
        mEditor.Selection.ApplyTag(tag);
      }
    }

    private void mEditor_HtmlEvent(object sender, HtmlEventEventArgs e) {
      if (e.Type == HtmlEventTypes.Click) {
        NavigatingEventArgs args = new NavigatingEventArgs();
        if (e.HTMLEventObj != null && e.HTMLEventObj.SrcElement != null) {
          // Any clicked element with a non-empty href raises Navigating; the click itself is not
          // cancelled here.
          object href = e.HTMLEventObj.SrcElement.getAttribute("href", 0);
          if (href != null) {
            args.Uri = href.ToString();
            if (!string.IsNullOrEmpty(args.Uri)) {
              this.OnNavigating(args);
            }
          }
        }
      }
    }

    private void mEditor_KeyDown(object sender, KeyEventArgs e) {
      // Alt and Shift are tested as flags, so other keys held at the same time still match.
      // Control matches only when it is the only modifier.
      bool alt = ((int)e.Modifiers & (int)Keys.Alt) > 0;
      bool shift = ((int)e.Modifiers & (int)Keys.Shift) > 0;

      if (e.KeyCode == Keys.Delete) {
        // Delete is blocked outside editable content and passed on inside it.
        e.Handled = !this.IsSelectionEditable();
      }
      else {
        if (e.Modifiers == Keys.Control) {
          switch (e.KeyCode) {
            case Keys.A:
              mEditor.SelectAll();
              e.Handled = true;
              return;
            case Keys.B:
              this.SetSelectionBold();
              e.Handled = true;
              return;
            case Keys.D:
              this.ClearSelectionFormatting();
              e.Handled = true;
              return;
            case Keys.F:
              this.OnFindEvent(new EventArgs());
              break;   // not marked as handled
            case Keys.I:
              this.SetSelectionItalic();
              e.Handled = true;
              return;
            case Keys.J:
              this.Outdent();
              e.Handled = true;
              return;
            case Keys.K:
              this.OnInsertLinkEvent(new EventArgs());
              e.Handled = true;
              return;
            case Keys.M:
              this.Indent();
              e.Handled = true;
              return;
            case Keys.S:
              this.OnSaveFileEvent(new EventArgs());
              e.Handled = true;
              return;
            case Keys.V:
              this.Paste();
              e.Handled = true;
              return;
          }
        }
        else if (alt && shift) {
          switch (e.KeyCode) {
            case Keys.B:
              this.SetBullets(true);
              e.Handled = true;
              return;
            case Keys.N:
              this.SetNumbering(true);
              e.Handled = true;
              // Unlike the other shortcuts, the method continues past the switch here, which has
              // the same effect because nothing follows it.
              break;
          }
        }
      }
    }

    private void mEditor_Leave(object sender, EventArgs e) {
    }

    private void mEditor_Enter(object sender, EventArgs e) {
    }

    private bool IsSelectionInsideList() {
      bool result = false;
      XmlNode startElement = mEditor.Selection.Start.Node;
      XmlNode endElement = mEditor.Selection.End.Node;

      // find the first LI in both
      while (startElement != null && !string.Equals(startElement.Name, "li")) {
        startElement = startElement.ParentNode;
      }
      while (endElement != null && !string.Equals(endElement.Name, "li")) {
        endElement = endElement.ParentNode;
      }

      // Both ends must be inside an li. Either the same li, or lis that share an ol or ul as their
      // nearest common parent, count as inside a list.
      if (startElement != null && endElement != null) {
        // case 1: if it's the same guy, it's in a list
        if (object.Equals(startElement, endElement)) {
          result = true;
        }
        else {
          // case 2:  get the common parent
          XmlNode commonParent = GetCommonParent(startElement, endElement);
          // When one li contains the other, the common parent is that li, so its parent is checked
          // instead.
          if (object.Equals(startElement, commonParent) || object.Equals(endElement, commonParent)) {
            commonParent = commonParent.ParentNode;
          }
          result = commonParent != null && (string.Equals(commonParent.Name, "ol") || string.Equals(commonParent.Name, "ul"));
        }
      }
      return result;
    }

    /// <summary>
    /// Returns the deepest node shared by both ancestor chains. The document element is left out of
    /// the chains, so nodes that share only the root give null.
    /// </summary>
    private XmlNode GetCommonParent(XmlNode node1, XmlNode node2) {
      if (node1 == null) {
        return node2;
      }
      if (node2 == null) {
        return node1;
      }

      XmlNode result = null;
      if (!object.Equals(node1, node2)) {
        XmlNode root = node1.OwnerDocument.DocumentElement;
        XmlNode current = null;
        List<XmlNode> nodes1 = new List<XmlNode>();
        current = node1;
        while (current != null && !object.Equals(current, root)) {
          nodes1.Insert(0, current);
          current = current.ParentNode;
        }
        List<XmlNode> nodes2 = new List<XmlNode>();
        current = node2;
        while (current != null && !object.Equals(current, root)) {
          nodes2.Insert(0, current);
          current = current.ParentNode;
        }

        int count = Math.Min(nodes1.Count, nodes2.Count);
        for (int i = 0; i < count; i++) {
          if (!object.Equals(nodes1[i], nodes2[i])) {
            break;
          }
          else {
            result = nodes1[i];
          }
        }
      }
      else {
        result = node1;
      }
      return result;
    }

    #endregion
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlEditorControl));
			this.mEditor = new C1.Win.C1Editor.C1Editor();
			((System.ComponentModel.ISupportInitialize)(this.mEditor)).BeginInit();
			this.SuspendLayout();
			// 
			// mEditor
			// 
			this.mEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mEditor.Location = new System.Drawing.Point(0, 0);
			this.mEditor.Name = "mEditor";
			this.mEditor.Size = new System.Drawing.Size(514, 428);
			this.mEditor.TabIndex = 0;
			this.mEditor.Xml = resources.GetString("mEditor.Xml");
			this.mEditor.DocumentChanged += new System.EventHandler(this.mEditor_DocumentChanged);
			this.mEditor.SelectionChanged += new System.EventHandler(this.mEditor_SelectionChanged);
			this.mEditor.HtmlEvent += new C1.Win.C1Editor.HtmlEventEventHandler(this.mEditor_HtmlEvent);
			this.mEditor.Enter += new System.EventHandler(this.mEditor_Enter);
			this.mEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mEditor_KeyDown);
			this.mEditor.Leave += new System.EventHandler(this.mEditor_Leave);
			// 
			// XmlEditorControl
			// 
			this.Controls.Add(this.mEditor);
			this.Name = "XmlEditorControl";
			this.Size = new System.Drawing.Size(514, 428);
			this.Leave += new System.EventHandler(this.XmlEditorControl_Leave);
			((System.ComponentModel.ISupportInitialize)(this.mEditor)).EndInit();
			this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing)
      {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private static HashSet<string> mBlockElements = LoadBlockElements();
    private bool mFirstImport = true;
    private void XmlEditorControl_Leave(object sender, EventArgs e)
    {
      // When focus leaves, the XPath and offset of the caret are saved so ImportXml can restore
      // them for the same topic.
      if (IsSelectionEditable() && mEditor.Selection != null)
      {
        XmlNode start = mEditor.Selection.Start.Node;

        // figure out the XPath to the node in question
        string nodeXPath = FindXPath(start);

        // remember the position so we can restore it when the document is opened again
        mLastRangeXPath = nodeXPath;
        // The offset is counted within the start node that the XPath points to.
        mLastRangeStart = mEditor.Selection.Start.Offset;
      }
    }
  }
}
