/*
 * Parses documentation comments written as HTML, HTML-encoded text, JavaDoc, encoded JavaDoc,
 * plain text or XML doc comments into one shared model, and writes that model back out in any of
 * those forms. The model is a set of DocBook fragments: summary, remarks, example and returns,
 * four name-keyed maps (parameters, columns, enums, exceptions) and a list of user-defined
 * sections. The parsers turn their input into DocBook XML, either through HtmlUtility, an embedded
 * XSLT stylesheet or an XmlTextWriter. They then either pick out sections by their role attribute
 * or split the leading content into summary and remarks. On output, WriteContentTo serializes the
 * block as a DocBook 5 article string, and Format or FormatToXml read that string back through one
 * of the stylesheets held in static fields. One static namespace manager maps the prefix "d" to
 * the DocBook namespace for every prefixed XPath query.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Class CommentBlock.
    /// </summary>
    public class CommentBlock
    {
        /// <summary>
        /// Content that SplitSummaryAndRemarks takes from the first para, or from the nodes before
        /// the first para; stays null when the parsed document has no content.
        /// </summary>
        private DocBookFragment mSummary;
        private DocBookFragment mRemarks;
        private DocBookFragment mExample;
        /// <summary>
        /// Keyed by the name from a section title or a JavaDoc tag, compared case-sensitively;
        /// every parser keeps the first entry for a name and drops later ones.
        /// </summary>
        private Dictionary<string, DocBookFragment> mParameters;
        private Dictionary<string, DocBookFragment> mColumns;
        private Dictionary<string, DocBookFragment> mEnums;
        private Dictionary<string, DocBookFragment> mExceptions;
        /// <summary>
        /// The parsers lowercase these keys, so user-defined tags that differ only in case collapse
        /// into the first one seen.
        /// </summary>
        private DocBookFragmentMap mUserDefined;
        /// <summary>
        /// Unlike the keyed maps, a later returns part can replace an earlier one, depending on the
        /// parser (see FromHtml and FromJavaDoc).
        /// </summary>
        private DocBookFragment mReturns;

        /// <summary>
        /// Every "d:" prefix in this class's XPath expressions resolves through this manager;
        /// queries passed without it, such as the "node()[local-name() != 'title']" selections,
        /// match on local name only.
        /// </summary>
        private static XmlNamespaceManager mNsMgr = InitializeNamespaceManager();

        /// <summary>
        /// Each stylesheet is loaded and compiled once, during static initialization; any exception
        /// LoadTransform throws here surfaces as a TypeInitializationException on the first use of
        /// the class.
        /// </summary>
        private static XslCompiledTransform mConvertXmlTransform = LoadTransform("XmlCommentsToDocBook.xslt");
        private static XslCompiledTransform mConvertToHtmlTransform = LoadTransform("DocBookFragmentToHtml.xslt");
        private static XslCompiledTransform mConvertToJavaDocTransform = LoadTransform("DocBookFragmentToJavaDoc.xslt");
        private static XslCompiledTransform mConvertToXmlTransform = LoadTransform("DocBookFragmentToXmlComments.xslt");
        private static XslCompiledTransform mConvertToTextTransform = LoadTransform("DocBookFragmentToPlainText.xslt");

        /// <summary>
        /// Construct a new comment block.
        /// </summary>
        public CommentBlock()
        {
            // The four keyed maps and the user-defined list start empty rather than null, so
            // parsers and WriteContentTo can add and count without checks; Summary, Remarks,
            // Example and Returns stay null until set.
            mParameters = new Dictionary<string, DocBookFragment>();
            mColumns = new Dictionary<string, DocBookFragment>();
            mExceptions = new Dictionary<string, DocBookFragment>();
            mEnums = new Dictionary<string, DocBookFragment>();
            mUserDefined = new DocBookFragmentMap();
        }

        /// <summary>
        /// Create a namespace manager with the DocBook namespace defined as "d".
        /// </summary>
        /// <returns>The DocBook namespace manager.</returns>
        private static XmlNamespaceManager InitializeNamespaceManager()
        {
            // Queries with the "d:" prefix match only elements in this URI, so a normalized
            // document that uses any other namespace yields no nodes and an empty block.
            XmlNamespaceManager xnm = new XmlNamespaceManager(new NameTable());
            xnm.AddNamespace("d", "http://docbook.org/ns/docbook");
            return xnm;
        }

        /// <summary>
        /// Summary text.
        /// </summary>
        public DocBookFragment Summary
        {
            // Null until a parser or caller sets it; WriteContentTo writes no Description section
            // while it is null.
            get { return mSummary; }
            set { mSummary = value; }
        }

        /// <summary>
        /// Remarks.
        /// </summary>
        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

        /// <summary>
        /// Example.
        /// </summary>
        public DocBookFragment Example
        {
            get { return mExample; }
            set { mExample = value; }
        }

        /// <summary>
        /// Set of parameter documentation.
        /// </summary>
        public Dictionary<string, DocBookFragment> Parameters
        {
            // Returns the live dictionary, so callers add or remove entries directly; with no
            // setter, the same dictionary instance stays with the block for its whole life.
            get { return mParameters; }
        }


        /// <summary>
        /// Set of column documentation.
        /// </summary>
        public Dictionary<string, DocBookFragment> Columns
        {
            // Live dictionary, filled from "column" sections or @column tags.
            get { return mColumns; }
        }

        /// <summary>
        /// Set of enumerator documentation.
        /// </summary>
        public Dictionary<string, DocBookFragment> Enums
        {
            // Live dictionary, filled from "enum" sections or @enum tags.
            get { return mEnums; }
        }

        /// <summary>
        /// Set of Exception documentation.
        /// </summary>
        public Dictionary<string, DocBookFragment> Exceptions
        {
            // Live dictionary, filled from "exception" sections, or from both @throws and
            // @exception tags.
            get { return mExceptions; }
        }

        /// <summary>
        /// User defined section.
        /// </summary>
        public DocBookFragmentMap UserDefined
        {
            get { return mUserDefined; }
            // The setter accepts null; WriteContentTo then writes no user-defined sections.
            set { mUserDefined = value; }
        }

        /// <summary>
        /// Returns for this member.
        /// </summary>
        public DocBookFragment Returns
        {
            get { return mReturns; }
            set { mReturns = value; }
        }

        /// <summary>
        /// Parse a comment in the specified model.
        /// </summary>
        /// <param name="comments">The comments.</param>
        /// <param name="model">The comment model to use.</param>
        /// <returns>A CommentsBlock.</returns>
        /// <exception cref="System.InvalidOperationException">Invalid comment model.</exception>
        public static CommentBlock Parse(string comments, CommentModel model)
        {
            // The encoded models undo the five XML entities first and then reuse the parser for
            // their unencoded counterpart.
            switch (model)
            {
                // LocationNotes, which the source wizard gives every new source, takes the notes
                // as written at their location in the source (documentation markup or plain text),
                // which the HTML parser reads.
                case CommentModel.Html:
                case CommentModel.XHTML:
                case CommentModel.LocationNotes:
                    return FromHtml(comments);

                case CommentModel.HtmlEncoded:
                    return FromHtmlEncoded(comments);

                case CommentModel.JavaDoc:
                    return FromJavaDoc(comments);

                case CommentModel.JavaDocEncoded:
                    return FromJavaDocEncoded(comments);

                case CommentModel.PlainText:
                    return FromPlainText(comments);

                case CommentModel.XmlComments:
                    return FromXmlComments(comments);

                default:
                    // Any value not listed above lands here, including an integer cast to
                    // CommentModel that names no member.
                    throw new InvalidOperationException("Invalid comment model.");
            }
        }

        /// <summary>
        /// Parse HTML encoded comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromHtmlEncoded(string comments)
        {
            // "&amp;" is decoded last so that an escaped entity decodes only one level. For
            // example, "&amp;lt;" becomes "&lt;" and not "<".
            return FromHtml(comments.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&"));
        }

        /// <summary>
        /// Parse HTML comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromHtml(string comments)
        {
            // Returned as is for null, empty or whitespace-only input: empty maps, with summary,
            // remarks, example and returns all null.
            CommentBlock block = new CommentBlock();
            if (comments == null || comments.Trim().Length == 0)
            {
                return block;
            }
            comments = comments.Trim();

            // Parse failures inside NormalizeHtmlComments give an empty document, so the queries
            // below find nothing and the block comes back empty.
            XmlDocument doc = NormalizeHtmlComments(comments);

            // Every section that has a role, at any depth, in document order; each one is removed
            // once its content is captured, so SplitSummaryAndRemarks later sees only the content
            // no role claimed.
            XmlNodeList coll = doc.SelectNodes("//d:section[@role]", mNsMgr);
            foreach (XmlNode n in coll)
            {
                switch (n.Attributes["role"].Value)
                {
                    case "user-defined":
                        // The lowercased title text is the key; a later section whose title
                        // matches case-insensitively is not added, but it is still removed from
                        // the document.
                        string key = n.SelectSingleNode("d:title", mNsMgr).InnerText.ToLowerInvariant();

                        if (!block.UserDefined.Contains(key))
                        {
                            // The fragment holds everything in the section except its title; this
                            // query is given no namespace manager and tests only the local name.
                            DocBookFragment udfrag = new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']"));
                            udfrag.Key = key;
                            block.UserDefined.Add(udfrag);
                        }
                        // Removed so that its text does not end up in the summary or remarks.
                        n.ParentNode.RemoveChild(n);
                        break;

                    case "param":
                        // Keys are compared case-sensitively here, unlike user-defined ones, so
                        // "Id" and "id" become two separate parameters.
                        if (!block.Parameters.ContainsKey(n.SelectSingleNode("d:title", mNsMgr).InnerText))
                        {
                            block.Parameters.Add(n.SelectSingleNode("d:title", mNsMgr).InnerText, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']")));
                        }
                        n.ParentNode.RemoveChild(n);
                        break;

                    case "enum":
                        if (!block.Enums.ContainsKey(n.SelectSingleNode("d:title", mNsMgr).InnerText))
                        {
                            block.Enums.Add(n.SelectSingleNode("d:title", mNsMgr).InnerText, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']")));
                        }
                        n.ParentNode.RemoveChild(n);
                        break;

                    case "column":
                        if (!block.Columns.ContainsKey(n.SelectSingleNode("d:title", mNsMgr).InnerText))
                        {
                            block.Columns.Add(n.SelectSingleNode("d:title", mNsMgr).InnerText, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']")));
                        }
                        n.ParentNode.RemoveChild(n);
                        break;

                    case "exception":
                        if (!block.Exceptions.ContainsKey(n.SelectSingleNode("d:title", mNsMgr).InnerText))
                        {
                            block.Exceptions.Add(n.SelectSingleNode("d:title", mNsMgr).InnerText, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']")));
                        }
                        n.ParentNode.RemoveChild(n);
                        break;

                    case "returns":
                        // Takes all of the section's children, a title included; a later returns
                        // section replaces an earlier one instead of being ignored.
                        block.Returns = new DocBookFragment(n.SelectNodes("node()"));
                        n.ParentNode.RemoveChild(n);
                        break;

                    case "example":
                        // As with returns, the last example section wins.
                        block.Example = new DocBookFragment(n.SelectNodes("node()"));
                        n.ParentNode.RemoveChild(n);
                        break;

                    // Group sections for params, columns, enums and exceptions stay in place
                    // during this loop, which also visits and removes their role-tagged children;
                    // the second pass below removes the groups themselves.
                    case "params":
                        break;

                    case "columns":
                        break;

                    case "enums":
                        break;

                    case "exceptions":
                        break;

                    // A "comments" section is never removed, so its content stays in the document
                    // for the summary and remarks split.
                    case "comments":
                        break;

                    default:
                        // A section with any other role is dropped along with all its content.
                        n.ParentNode.RemoveChild(n);
                        break;
                }
            }

            // Removes the group sections, so neither they nor anything left inside them become
            // part of the summary or remarks.
            coll = doc.SelectNodes("//d:section[@role = 'params' or @role = 'columns' or @role = 'enums' or @role = 'exceptions']", mNsMgr);
            foreach (XmlNode n in coll)
            {
                n.ParentNode.RemoveChild(n);
            }

            // Whatever is left under the root section is now divided into summary and remarks.
            SplitSummaryAndRemarks(doc, block);
            return block;
        }

        /// <summary>
        /// Normalize HTML comments to an XML document.
        /// </summary>
        /// <param name="comments">The comments.</param>
        /// <returns>An XML document.</returns>
        public static XmlDocument NormalizeHtmlComments(string comments)
        {
            // CR to LF
            comments = comments.Replace("\r\n", "\n").Replace("\r", "\n");

            XmlDocument doc = new XmlDocument();
            try
            {
                // Wrapping the text in one body element gives the converter a single root, even
                // for bare text or several sibling tags.
                string dbfrag = HtmlUtility.ConvertHtmlToDocBookFragment("<body>" + comments + "</body>");
                // Only an XmlException is caught, and it leaves the document empty; any other
                // exception from the converter reaches the caller.
                doc.LoadXml(dbfrag);
            }
            catch (XmlException)
            {
            }

            // Either the loaded DocBook, or an empty document with no root element when loading
            // failed.
            return doc;
        }

        /// <summary>
        /// Separate the document into a summary and remarks.
        /// </summary>
        /// <param name="doc">The document to split.</param>
        /// <param name="block">Document will be split into this CommentBlock, summary and remarks are reset to null in this block.</param>
        private static void SplitSummaryAndRemarks(XmlDocument doc, CommentBlock block)
        {
            // Cleared first, so that when the document has no content both parts end up null even
            // if the block held values before.
            block.Summary = null;
            block.Remarks = null;

            // Get the node collection.
            XmlNodeList nodes = doc.SelectNodes("/d:section/node()", mNsMgr);
            Collection<XmlNode> summaryNodes = new Collection<XmlNode>();
            Collection<XmlNode> remarksNodes = new Collection<XmlNode>();

            // An empty or failed document has no "/d:section" children, so both parts stay null.
            if (nodes.Count > 0)
            {
                int currNode = 0;

                // Use first para for summary.
                if ("para" == nodes[0].LocalName)
                {
                    // Only the children of the para go into the summary, without the para element
                    // itself. For example, nodes [para, para, list] give a summary holding the
                    // first para's content, and remarks holding the second para and the list.
                    foreach (XmlNode n in nodes[0].ChildNodes)
                    {
                        summaryNodes.Add(n);
                    }
                    currNode++;
                }
                else
                {
                    // Get tags until the first para is summary.
                    while (currNode < nodes.Count && nodes[currNode].LocalName != "para")
                    {
                        // When content starts with something other than a para, everything before
                        // the first para is the summary. For example, [text, emphasis, para, para]
                        // puts the text and emphasis in the summary and both paras in the remarks.
                        // With no para at all, everything is summary and remarks stays null.
                        summaryNodes.Add(nodes[currNode]);
                        currNode++;
                    }
                }

                // Set whenever at least one node exists, even if that node is an empty para and
                // the fragment has no content.
                block.Summary = new DocBookFragment(summaryNodes);

                // Put the remainder in remarks.
                if (currNode < nodes.Count)
                {
                    // Remarks keep their nodes whole, paras included, unlike the summary, whose
                    // first para is unwrapped.
                    for (; currNode < nodes.Count; currNode++)
                    {
                        remarksNodes.Add(nodes[currNode]);
                    }
                    block.Remarks = new DocBookFragment(remarksNodes);
                }
            }
        }

        /// <summary>
        /// Parse JavaDoc encoded comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromJavaDocEncoded(string comments)
        {
            // Same decoding as FromHtmlEncoded, with "&amp;" last, so only one level of escaping
            // is undone.
            return FromJavaDoc(comments.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&"));
        }

        /// <summary>
        /// Parse JavaDoc comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromJavaDoc(string comments)
        {
            // Null, empty or whitespace-only input returns this empty block.
            CommentBlock block = new CommentBlock();
            if (comments == null || comments.Trim().Length == 0)
            {
                return block;
            }
            comments = comments.Trim();

            XmlDocument doc;

            // Finds the first block tag: an '@' at the start or after whitespace, as in the split
            // below. An '@' after '{' (an inline tag such as {@link}) or inside a word (an e-mail
            // address) belongs to the text and is skipped.
            int i = comments.IndexOf('@');
            // The test i > 0 lets an '@' at index 0 stand. For example, in "Mail x@y.\n@param a
            // text" the first '@' follows 'x', so the search moves on to the '@' after the
            // newline. When no '@' qualifies, IndexOf gives -1 and the loop ends.
            while (i > 0 && !char.IsWhiteSpace(comments[i - 1]))
            {
                // Get next match past an inner '@'
                i = comments.IndexOf('@', i + 1);
            }

            // With no block tag at all, the whole text goes to summary and remarks in the else
            // branch below.
            if (i != -1)
            {
                string tagText = comments.Substring(i);

                // The text before the first block tag is the description and is split before any
                // tag is read, so tag text never ends up in the summary or remarks.
                doc = NormalizeJavaDocComments(comments.Substring(0, i));
                SplitSummaryAndRemarks(doc, block);

                // tagText begins with '@', so the first split item is empty. Its normalized form
                // contains no space, so it yields a null itemkey and is skipped.
                string[] items = Regex.Split(tagText, @"(?<![^\s])@");
                foreach (string item in items)
                {
                    // Tabs and line breaks become spaces only in this copy, which is used for
                    // matching and splitting words. The text for return, example and unknown tags
                    // is cut from the original item, so it keeps its line breaks. Param-style tags
                    // rebuild their text from the flattened words.
                    string flattened = item.Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' ');

                    string itemkey = null;
                    string itemtext = null;

                    // The match needs a space after the tag name. A bare "return" with nothing
                    // after it can only be the last item, because the input was trimmed; it
                    // reaches the generic branch, finds no space there, and is dropped.
                    if (flattened.StartsWith("return "))
                    {
                        itemkey = "@return";
                        // Substring(6) drops the six letters of "return", and Trim removes the
                        // whitespace that follows.
                        itemtext = item.Substring(6).Trim();
                    }
                    else if (flattened.StartsWith("example "))
                    {
                        itemkey = "@example";
                        // Substring(7) drops the seven letters of "example".
                        itemtext = item.Substring(7).Trim();
                    }
                    else if (flattened.StartsWith("param ") || flattened.StartsWith("column ")
                        || flattened.StartsWith("enum ") || flattened.StartsWith("throws ")
                        || flattened.StartsWith("exception "))
                    {
                        // Word 0 is the tag name, so the key starts at word 1.
                        int nx = 1;
                        // Split does not merge separators, so a run of spaces leaves empty words.
                        // words[1] always exists because the match above needed a space after the
                        // tag name, but it may be empty.
                        string[] words = flattened.Split(' ');

                        // A key in square brackets may span several words. For example, "param
                        // [first name] The name" splits into [param, [first, name], The, name];
                        // the key becomes "first name", nx ends at 3, and the text becomes "The
                        // name".
                        if (words[1].StartsWith("["))
                        {
                            StringBuilder sb = new StringBuilder();
                            // A one-word key such as "[id]" loses both brackets here, and the loop
                            // below does not run because words[1] already ends with ']'.
                            sb.Append(words[1].Length > 1 && words[1].EndsWith("]") ? words[1].Substring(1, words[1].Length - 2) : words[1].Substring(1));
                            // Stops at the first word that ends with ']', or at the last word. An
                            // unclosed bracket such as "param [a b c" therefore takes every
                            // remaining word into the key "a b c" and leaves the text empty.
                            while (nx < words.Length - 1 && !words[nx].EndsWith("]"))
                            {
                                nx++;
                                sb.Append(' ');
                                if (words[nx].EndsWith("]"))
                                {
                                    sb.Append(words[nx].Substring(0, words[nx].Length - 1));
                                }
                                else
                                {
                                    sb.Append(words[nx]);
                                }
                            }

                            itemkey = sb.ToString();
                            nx++;
                        }
                        else if (words[1].StartsWith("\""))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(words[1].Length > 1 && words[1].EndsWith("\"") ? words[1].Substring(1, words[1].Length - 2) : words[1].Substring(1));
                            while (nx < words.Length - 1 && !words[nx].EndsWith("\""))
                            {
                                nx++;
                                sb.Append(' ');
                                if (words[nx].EndsWith("\""))
                                {
                                    sb.Append(words[nx].Substring(0, words[nx].Length - 1));
                                }
                                else
                                {
                                    sb.Append(words[nx]);
                                }
                            }

                            itemkey = sb.ToString();
                            nx++;
                        }
                        else
                        {
                            // A plain key is the single word after the tag. For example, "param
                            // count Number of rows" gives the key "count" and the text "Number of
                            // rows".
                            itemkey = words[nx];
                            nx++;
                        }

                        // The remaining words are joined with single spaces, so line breaks inside
                        // a param, column, enum or exception description are lost, unlike in
                        // return and example text.
                        StringBuilder sb2 = new StringBuilder();
                        while (nx < words.Length)
                        {
                            sb2.Append(words[nx++]);
                            sb2.Append(' ');
                        }
                        itemtext = sb2.ToString().Trim();
                    }
                    else
                    {
                        // Any other tag: the first word is the key, for example "see Widget.Draw"
                        // gives the key "see". An item with no space at all leaves itemkey null
                        // and is skipped. The variable i is reused here because the tag search is
                        // finished.
                        i = flattened.IndexOf(' ');
                        if (i > 0)
                        {
                            itemkey = flattened.Substring(0, i);
                            itemtext = item.Substring(itemkey.Length).Trim();
                        }
                    }

                    if (itemkey != null)
                    {
                        // A repeated @return or @example replaces the earlier one, so the last one
                        // wins.
                        if (itemkey == "@return")
                        {
                            // Each tag's text is normalized on its own, and the children of its
                            // root section become the fragment; if normalization fails, the empty
                            // document gives an empty fragment.
                            block.Returns = new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr));
                        }
                        else if (itemkey == "@example")
                        {
                            block.Example = new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr));
                        }
                        else if (flattened.StartsWith("param "))
                        {
                            if (!block.Parameters.ContainsKey(itemkey))
                            {
                                block.Parameters.Add(itemkey, new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr)));
                            }
                        }
                        else if (flattened.StartsWith("throws ") || flattened.StartsWith("exception "))
                        {
                            if (!block.Exceptions.ContainsKey(itemkey))
                            {
                                block.Exceptions.Add(itemkey, new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr)));
                            }
                        }
                        else if (flattened.StartsWith("enum "))
                        {
                            if (!block.Enums.ContainsKey(itemkey))
                            {
                                block.Enums.Add(itemkey, new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr)));
                            }
                        }
                        else if (flattened.StartsWith("column "))
                        {
                            if (!block.Columns.ContainsKey(itemkey))
                            {
                                block.Columns.Add(itemkey, new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr)));
                            }
                        }
                        else
                        {
                            // Any tag not handled above becomes a user-defined section keyed by
                            // the lowercased tag name. The first one for each key wins, so "@Note
                            // a" followed by "@note b" keeps only "a".
                            DocBookFragment udfrag = new DocBookFragment(NormalizeJavaDocComments(itemtext).SelectNodes("/d:section/node()", mNsMgr));
                            udfrag.Key = itemkey.ToLowerInvariant();
                            if (!block.UserDefined.Contains(udfrag.Key))
                            {
                                block.UserDefined.Add(udfrag);
                            }
                        }
                    }
                }
            }
            else
            {
                // No block tags, so the whole comment is description.
                doc = NormalizeJavaDocComments(comments);
                SplitSummaryAndRemarks(doc, block);
            }

            return block;
        }

        /// <summary>
        /// Normalize JavaDoc comments to an XML document.
        /// </summary>
        /// <param name="comments">The comments.</param>
        /// <returns>An XML document.</returns>
        public static XmlDocument NormalizeJavaDocComments(string comments)
        {
            // CR to LF
            comments = comments.Replace("\r\n", "\n").Replace("\r", "\n");

            XmlDocument doc = new XmlDocument();

            // Replace links ({@link Package#Path showthis} and {@linkplain Package#Path showthis}) with XHTML anchors (<a href='Package#Path'>showthis</a>). Best we can do...
            comments = Regex.Replace(comments, @"({@link\s+([^\s]*)\s+([^}]*)})", "<a href='$2'>$3</a>");
            // The first rule needs whitespace right after "link", so "linkplain" tags are left for
            // this rule.
            comments = Regex.Replace(comments, @"({@linkplain\s+([^\s]*)\s+([^}]*)})", "<a href='$2'>$3</a>");

            // Replace all other tags we annot recognize tags inside the braces.
            comments = Regex.Replace(comments, @"({@[^\s]*\s+([^}]*)})", "$2");

            try
            {
                // Same wrapping and conversion as NormalizeHtmlComments; a malformed result leaves
                // the document empty.
                string dbfrag = HtmlUtility.ConvertHtmlToDocBookFragment("<body>" + comments + "</body>");
                doc.LoadXml(dbfrag);
            }
            catch (XmlException)
            {
            }

            return doc;
        }

        /// <summary>
        /// Parse plain text comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromPlainText(string comments)
        {
            // Passing true trims each line and collapses runs of spaces.
            return FromPlainText(comments, true);
        }

        /// <summary>
        /// Parse plain text comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <param name="trimLines">Should lines be trimmed.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromPlainText(string comments, bool trimLines)
        {
            CommentBlock block = new CommentBlock();

            // Looked up before the empty-input check, and then used for every element written
            // below.
            string ns = mNsMgr.LookupNamespace("d");

            // Unlike FromHtml, the text is not trimmed here; NormalizePlainTextComments does the
            // trimming.
            if (comments == null || comments.Trim().Length == 0)
            {
                return block;
            }

            StringWriter w = new StringWriter();
            // The markup is built with a writer, so the writer escapes the comment text instead of
            // parsing it as markup; a '<' in plain text stays literal.
            XmlTextWriter writer = new XmlTextWriter(w);
            writer.WriteStartElement("d", "section", ns);
            // The DocBook URI is also declared as the default namespace on the root, alongside the
            // "d" prefix that the elements use.
            writer.WriteAttributeString("xmlns", ns);
            writer.WriteAttributeString("role", "comments");

            // Splits on LF only, since the normalizer has already turned CRLF and CR into LF.
            string[] lines = NormalizePlainTextComments(comments, trimLines).Split('\n');

            if (lines.Length > 0)
            {
                // A blank line closes the current para and opens a new one, and consecutive
                // non-blank lines share a para. For example, lines [A, B, "", C] give para(A, lb,
                // B) and para(C).
                writer.WriteStartElement("d", "para", ns);
                bool first = true;

                for (int i = 0; i < lines.Length; i++)
                {
                    // With trimLines false, a line holding only spaces has length above zero, so
                    // it counts as text rather than as a para break.
                    string line = trimLines ? lines[i].Trim() : lines[i];

                    if (line.Length > 0)
                    {
                        if (!first)
                        {
                            // The lb instruction marks a line break inside a para; it is written
                            // only between lines, never before the first line of a para.
                            writer.WriteProcessingInstruction("lb", null);
                        }

                        writer.WriteString(line);
                        first = false;
                    }
                    else
                    {
                        // Two blank lines in a row leave an empty para between them, for example
                        // [A, "", "", C] gives three paras with the middle one empty.
                        writer.WriteEndElement();
                        writer.WriteStartElement("d", "para", ns);
                        first = true;
                    }
                }
                // Closes the last para, then the root section.
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.Close();
                w.Close();

                XmlDocument doc = new XmlDocument();
                // Read back into a document so the fragments can be selected with XPath, the same
                // way the other parsers do.
                doc.LoadXml(w.ToString());

                // The summary is the content of the first para, without the para element.
                block.Summary = new DocBookFragment(doc.SelectNodes("/d:section/d:para[1]/node()", mNsMgr));
                // The root's only children are paras, because every string and lb is written
                // inside one. With exactly two, the remarks are the second para's content without
                // its element. With three or more, the remarks are the para elements from the
                // second on.
                if (doc.DocumentElement.ChildNodes.Count > 1)
                {
                    if (doc.DocumentElement.ChildNodes.Count == 2)
                    {
                        block.Remarks = new DocBookFragment(doc.SelectNodes("/d:section/d:para[2]/node()", mNsMgr));
                    }
                    else
                    {
                        block.Remarks = new DocBookFragment(doc.SelectNodes("/d:section/d:para[position() > 1]", mNsMgr));
                    }
                }
            }

            return block;
        }

        /// <summary>
        /// Normalize plain text comments to a string of plain text comments.
        /// </summary>
        /// <param name="comments">The comments.</param>
        /// <param name="trimLines">Should lines be trimmed.</param>
        /// <returns>A normalized plain text comment.</returns>
        private static string NormalizePlainTextComments(string comments, bool trimLines)
        {
            // FromPlainText has already returned for null input; this check guards other callers.
            if (comments == null)
            {
                return String.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // CR to LF
            string[] lines = comments.Trim().Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                // The whole text was trimmed once above; trimLines also trims each line here.
                string line = trimLines ? lines[i].Trim() : lines[i];

                char[] chars = line.ToCharArray();
                for (int j = 0; j < chars.Length; j++)
                {
                    // With trimLines set, a space is dropped when another space follows it, so a
                    // run keeps only its last space; for example "a   b" becomes "a b". With
                    // trimLines false, every character passes this test.
                    char ch = chars[j];
                    // 8 is BACKSPACE, it's not allowed in XML.
                    if (!trimLines || ch != ' ' || j >= chars.Length - 1 || chars[j + 1] != ' ')
                    {
                        // Codes 0 through 8 are dropped; tab (code 9) and every character above it
                        // are kept.
                        if (ch > 8)
                        {
                            sb.Append(ch);
                        }
                    }
                }

                // LF goes only between lines, so the result has as many lines as the input and no
                // trailing newline.
                if (i + 1 < lines.Length)
                {
                    sb.Append("\n");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parse XML comments.
        /// </summary>
        /// <param name="comments">The comments to parse.</param>
        /// <returns>A CommentBlock.</returns>
        public static CommentBlock FromXmlComments(string comments)
        {
            // Null or whitespace-only input returns this empty block.
            CommentBlock block = new CommentBlock();

            if (comments == null || comments.Trim().Length == 0)
            {
                return block;
            }

            // Malformed input gives an empty document, so every query below finds nothing and the
            // block stays empty.
            XmlDocument doc = NormalizeXmlComments(comments);

            XmlNode node;
            XmlNodeList nodes;

            // Each single-valued part takes the first matching section anywhere in the document
            // and ignores any later ones; in FromHtml, by contrast, the last returns or example
            // wins. The summary here is the whole section content, with no split into summary and
            // remarks.
            node = doc.SelectSingleNode("//d:section[@role = 'summary']", mNsMgr);
            if (node != null)
            {
                block.Summary = new DocBookFragment(node.ChildNodes);
            }
            node = doc.SelectSingleNode("//d:section[@role = 'remarks']", mNsMgr);
            if (node != null)
            {
                block.Remarks = new DocBookFragment(node.ChildNodes);
            }
            node = doc.SelectSingleNode("//d:section[@role = 'returns']", mNsMgr);
            if (node != null)
            {
                block.Returns = new DocBookFragment(node.ChildNodes);
            }
            node = doc.SelectSingleNode("//d:section[@role = 'example']", mNsMgr);
            if (node != null)
            {
                block.Example = new DocBookFragment(node.ChildNodes);
            }

            nodes = doc.SelectNodes("//d:section[@role = 'param']", mNsMgr);
            if (nodes != null)
            {
                foreach (XmlNode n in nodes)
                {
                    XmlNodeList tmp;

                    // A section without a title has no key and is skipped; for duplicate titles,
                    // the exact-case first one is kept.
                    tmp = n.SelectNodes("d:title", mNsMgr);
                    if (tmp != null && tmp.Count > 0)
                    {                        
                        string key = tmp[0].InnerText;
                        if (!block.Parameters.ContainsKey(key))
                        {
                            // The fragment is the section content minus its title; the query has
                            // no "d" prefix and so tests only the local name.
                            block.Parameters.Add(key, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']", mNsMgr)));
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("//d:section[@role = 'enum']", mNsMgr);
            if (nodes != null)
            {
                foreach (XmlNode n in nodes)
                {
                    XmlNodeList tmp;

                    tmp = n.SelectNodes("d:title", mNsMgr);
                    if (tmp != null && tmp.Count > 0)
                    {
                        string key = tmp[0].InnerText;
                        if (!block.Enums.ContainsKey(key))
                        {
                            block.Enums.Add(key, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']", mNsMgr)));
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("//d:section[@role = 'column']", mNsMgr);
            if (nodes != null)
            {
                foreach (XmlNode n in nodes)
                {
                    XmlNodeList tmp;

                    tmp = n.SelectNodes("d:title", mNsMgr);
                    if (tmp != null && tmp.Count > 0)
                    {
                        string key = tmp[0].InnerText;
                        if (!block.Columns.ContainsKey(key))
                        {
                            block.Columns.Add(key, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']", mNsMgr)));
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("//d:section[@role = 'exception']", mNsMgr);
            if (nodes != null)
            {
                foreach (XmlNode n in nodes)
                {
                    XmlNodeList tmp;

                    tmp = n.SelectNodes("d:title", mNsMgr);
                    if (tmp != null && tmp.Count > 0)
                    {
                        string key = tmp[0].InnerText;
                        if (!block.Exceptions.ContainsKey(key))
                        {
                            block.Exceptions.Add(key, new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']", mNsMgr)));
                        }
                    }
                }
            }

            nodes = doc.SelectNodes("//d:section[@role = 'user-defined']", mNsMgr);
            if (nodes != null)
            {
                foreach (XmlNode n in nodes)
                {
                    XmlNodeList tmp;

                    tmp = n.SelectNodes("d:title", mNsMgr);
                    if (tmp != null && tmp.Count > 0)
                    {
                        // User-defined keys are lowercased, as in the other parsers, so titles
                        // that differ only in case keep the first section.
                        string key = tmp[0].InnerText.ToLowerInvariant();

                        if (!block.UserDefined.Contains(key))
                        {
                            DocBookFragment udfrag = new DocBookFragment(n.SelectNodes("node()[local-name() != 'title']", mNsMgr));
                            udfrag.Key = key;
                            block.UserDefined.Add(udfrag);
                        }
                    }
                }
            }

            return block;
        }

        /// <summary>
        /// Convert a XML document comments to XML.
        /// </summary>
        /// <param name="comments">The comments to convert.</param>
        /// <returns>XML comments as an XML document.</returns>
        public static XmlDocument NormalizeXmlComments(string comments)
        {
            // Line endings are made uniform before the text is parsed.
            comments = comments.Replace("\r\n", "\n").Replace("\r", "\n");
            // Entities are decoded only when the trimmed text starts with an escaped '<', as in
            // "&lt;summary&gt;Hi&lt;/summary&gt;". Otherwise they stay as written and the XML
            // parser resolves them.
            if (comments.Trim().StartsWith("&lt;"))
            {
                comments = comments.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
            }

            StringWriter w = new StringWriter();
            // Wrapping in an xml element gives one root, so several top-level tags, such as a
            // summary followed by params, form one document.
            StringReader r = new StringReader("<xml>" + comments + "</xml>");
            XmlTextReader reader;
            XmlTextWriter writer;
            try
            {
                reader = new XmlTextReader(r);
                writer = new XmlTextWriter(w);

                // FromXmlComments expects this output to hold DocBook sections whose role
                // attribute names each part, such as "summary", "param" or "user-defined".
                mConvertXmlTransform.Transform(reader, writer);

                writer.Close();
                reader.Close();
            }
            catch (XmlException)
            {                
                // A malformed input gives an empty document, and the finally block still closes
                // the string reader and writer.
                return new XmlDocument();
            }
            finally
            {
                w.Close();
                r.Close();
            }

            // StringWriter keeps its buffer after Close, so the transform output can still be read
            // here.
            string s = w.ToString();

            XmlDocument doc = new XmlDocument();
            // LoadXml is outside the try, so an XmlException from parsing the transform output
            // reaches the caller.
            doc.LoadXml(s);

            return doc;
        }

        /// <summary>
        /// Load an XML Transform
        /// </summary>
        /// <param name="stylesheet">Name of the stylesheet.</param>
        /// <returns>An XML transform.</returns>
        private static XslCompiledTransform LoadTransform(string stylesheet)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            Assembly asm = Assembly.GetExecutingAssembly();

            // The stylesheets are embedded resources named under the "Jaltetor.TechWriter.Common."
            // prefix. Renaming a file or its namespace changes the name that must be matched here.
            Stream s = asm.GetManifestResourceStream("Jaltetor.TechWriter.Common." + stylesheet);
            // The first argument disables the XSLT document() function, and the second enables
            // embedded script blocks.
            XsltSettings settings = new XsltSettings(false, true);
            // With a null resolver, the stylesheet's imports and includes of external files are
            // not resolved.
            transform.Load(new XmlTextReader(s), settings, null);
            s.Close();

            return transform;
        }

        /// <summary>
        /// Write this comment block to a writer as XML.
        /// </summary>
        /// <param name="model">The model of the XML we are formatting to.</param>
        /// <param name="summaryOnly">Only write the summary.</param>
        /// <param name="writer">The writer.</param>
        public void FormatToXml(CommentModel model, bool summaryOnly, XmlWriter writer)
        {
            // The block is written to a DocBook article string first, then read back so the chosen
            // stylesheet can transform it into the caller's writer.
            StringWriter w = new StringWriter();
            XmlWriter dbw = new XmlTextWriter(w);
            // summaryOnly takes effect here, because everything but the Description section is
            // left out of the article; the conversion methods below ignore the flag.
            WriteContentTo(dbw, summaryOnly);
            dbw.Close();
            w.Close();

            StringReader r = new StringReader(w.ToString());
            XmlTextReader reader = new XmlTextReader(r);

            switch (model)
            {
                case CommentModel.Html:
                case CommentModel.XHTML:
                case CommentModel.HtmlEncoded:
                case CommentModel.LocationNotes:
                    ToHtml(summaryOnly, reader, writer);
                    break;

                case CommentModel.JavaDoc:
                case CommentModel.JavaDocEncoded:
                    ToJavaDoc(summaryOnly, reader, writer);
                    break;

                case CommentModel.XmlComments:
                    ToXmlComments(summaryOnly, reader, writer);
                    break;

                case CommentModel.PlainText:
                    // Plain text comes back as a string and is written as escaped character data,
                    // not as markup.
                    writer.WriteString(ToPlainText(summaryOnly, reader));
                    break;

                default:
                    throw new InvalidOperationException("Invalid comment model.");
            }
        }

        /// <summary>
        /// Format this comment block.
        /// </summary>
        /// <param name="model">The model to format as.</param>
        /// <param name="summaryOnly">Only write the summary.</param>
        /// <returns>The formatted comment block.</returns>
        public string Format(CommentModel model, bool summaryOnly)
        {
            // Same first stage as FormatToXml: serialize to DocBook, then read the result back.
            StringWriter w = new StringWriter();
            XmlWriter writer = new XmlTextWriter(w);
            WriteContentTo(writer, summaryOnly);
            writer.Close();
            w.Close();

            StringReader r = new StringReader(w.ToString());
            XmlTextReader reader = new XmlTextReader(r);

            // Plain text needs no XmlWriter, so it returns straight away; the other models get a
            // new writer that builds a string.
            if (CommentModel.PlainText == model)
            {
                return ToPlainText(summaryOnly, reader);
            }
            else
            {
                w = new StringWriter();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.IndentChars = " ";
                settings.Indent = true;
                // Output uses CRLF line breaks and one-space indentation, with no XML declaration.
                settings.NewLineChars = "\r\n";
                settings.OmitXmlDeclaration = true;
                // Fragment conformance lets a stylesheet write several top-level nodes, or bare
                // text, without one root element.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                writer = XmlWriter.Create(w, settings);

                switch (model)
                {
                    case CommentModel.Html:
                    case CommentModel.XHTML:
                    case CommentModel.HtmlEncoded:
                    case CommentModel.LocationNotes:
                        ToHtml(summaryOnly, reader, writer);
                        break;

                    case CommentModel.JavaDoc:
                    case CommentModel.JavaDocEncoded:
                        ToJavaDoc(summaryOnly, reader, writer);
                        break;

                    case CommentModel.XmlComments:
                        ToXmlComments(summaryOnly, reader, writer);
                        break;

                    // PlainText was handled above, so only models this method does not list reach
                    // this branch.
                    default:
                        throw new InvalidOperationException("Invalid comment model.");
                }

                writer.Close();
                w.Close();

                // Closing the StringWriter keeps its contents, so ToString returns the formatted
                // text.
                return w.ToString();
            }
        }

        /// <summary>
        /// Convert XML to HTML.
        /// </summary>
        /// <param name="summaryOnly">Only write the summary.</param>
        /// <param name="reader">The XML reader.</param>
        /// <param name="writer">The XML writer.</param>
        public static void ToHtml(bool summaryOnly, XmlTextReader reader, XmlWriter writer)
        {
            // Applies the shared compiled stylesheet that turns the DocBook article into HTML.
            mConvertToHtmlTransform.Transform(reader, writer);
        }

        /// <summary>
        /// Convert XML to Java Doc.
        /// </summary>
        /// <param name="summaryOnly">Only write the summary.</param>
        /// <param name="reader">The XML reader.</param>
        /// <param name="writer">The XML writer.</param>        
        public void ToJavaDoc(bool summaryOnly, XmlTextReader reader, XmlWriter writer)
        {
            mConvertToJavaDocTransform.Transform(reader, writer);
        }

        /// <summary>
        /// Convert XML to XML Comments.
        /// </summary>
        /// <param name="summaryOnly">Only write the summary.</param>
        /// <param name="reader">The XML reader.</param>
        /// <param name="writer">The XML writer.</param>        
        public void ToXmlComments(bool summaryOnly, XmlTextReader reader, XmlWriter writer)
        {
            mConvertToXmlTransform.Transform(reader, writer);
        }

        /// <summary>
        /// Convert XML to Plain Text.
        /// </summary>
        /// <param name="summaryOnly">Only write the summary.</param>
        /// <param name="reader">The XML reader.</param>
        /// <returns>Plain text.</returns>        
        public string ToPlainText(bool summaryOnly, XmlTextReader reader)
        {
            StringWriter w = new StringWriter();
            // With a null argument list the transform writes its text output directly to the
            // StringWriter, and the result is returned as one string.
            mConvertToTextTransform.Transform(reader, null, w);
            w.Close();
            return w.ToString();
        }

        /// <summary>
        /// Write this comment block to a writer as DocBook.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="summaryOnly">Only write the summary.</param>
        public void WriteContentTo(XmlWriter writer, bool summaryOnly)
        {
            string ns = mNsMgr.LookupNamespace("d");

            // The root is a DocBook 5 article. Each part becomes a section whose role names it, in
            // a fixed order: Description, Remarks, Example, one section for each parameter,
            // enumeration, column and fault, then ReturnValue and the user-defined sections.
            writer.WriteStartElement("article", ns);
            writer.WriteAttributeString("xmlns", ns);
            writer.WriteAttributeString("version", "5.0");
            if (mSummary != null)
            {
                writer.WriteStartElement("section", ns);
                // Output roles ("Description", "Remarks" and so on) differ from the roles the
                // parsers read, such as "summary", "param" and "returns".
                writer.WriteAttributeString("role", "Description");
                mSummary.WriteContentTo(writer);
                writer.WriteEndElement();
            }

            // With summaryOnly set, the article ends after the Description section.
            if (!summaryOnly)
            {
                if (mRemarks != null)
                {
                    writer.WriteStartElement("section", ns);
                    writer.WriteAttributeString("role", "Remarks");
                    mRemarks.WriteContentTo(writer);
                    writer.WriteEndElement();
                }

                // An example with no nodes is left out, while a summary or remarks fragment is
                // written even if it is empty.
                if (mExample != null && mExample.Nodes.Count > 0)
                {
                    writer.WriteStartElement("section", ns);
                    writer.WriteAttributeString("role", "Example");
                    mExample.WriteContentTo(writer);
                    writer.WriteEndElement();
                }

                if (mParameters.Count > 0)
                {
                    // Each parameter gets its own "Parameters" section, with the name as its title
                    // and a nested Description section, in the dictionary's enumeration order; for
                    // example, parameters a and b produce two sibling sections with that role.
                    foreach (string param in mParameters.Keys)
                    {
                        writer.WriteStartElement("section", ns);
                        writer.WriteAttributeString("role", "Parameters");
                        writer.WriteElementString("title", ns, param);

                        // The parsers never store null, so a null fragment here comes only from a
                        // caller's own entry, and its section then holds just the title.
                        if (mParameters[param] != null)
                        {
                            writer.WriteStartElement("section", ns);
                            writer.WriteAttributeString("role", "Description");
                            mParameters[param].WriteContentTo(writer);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                if (mEnums.Count > 0)
                {
                    foreach (string eenum in mEnums.Keys)
                    {
                        writer.WriteStartElement("section", ns);
                        writer.WriteAttributeString("role", "Enumerations");
                        writer.WriteElementString("title", ns, eenum);

                        if (mEnums[eenum] != null)
                        {
                            writer.WriteStartElement("section", ns);
                            writer.WriteAttributeString("role", "Description");
                            mEnums[eenum].WriteContentTo(writer);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                if (mColumns.Count > 0)
                {
                    foreach (string col in mColumns.Keys)
                    {
                        writer.WriteStartElement("section", ns);
                        writer.WriteAttributeString("role", "Columns");
                        writer.WriteElementString("title", ns, col);

                        if (mColumns[col] != null)
                        {
                            writer.WriteStartElement("section", ns);
                            writer.WriteAttributeString("role", "Description");
                            mColumns[col].WriteContentTo(writer);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }

                if (mExceptions.Count > 0)
                {
                    foreach (string ex in mExceptions.Keys)
                    {
                        writer.WriteStartElement("section", ns);
                        // Exceptions are written under the role "Faults", with the exception name
                        // as the title.
                        writer.WriteAttributeString("role", "Faults");
                        writer.WriteElementString("title", ns, ex);

                        if (mExceptions[ex] != null)
                        {
                            writer.WriteStartElement("section", ns);
                            writer.WriteAttributeString("role", "Description");
                            mExceptions[ex].WriteContentTo(writer);
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();
                    }
                }
                if (mReturns != null)
                {
                    writer.WriteStartElement("section", ns);
                    writer.WriteAttributeString("role", "ReturnValue");
                    mReturns.WriteContentTo(writer);
                    writer.WriteEndElement();
                }                

                if (mUserDefined != null)
                {
                    // Each user-defined fragment's key becomes the section's role; when the
                    // parsers filled it, that key is the lowercased tag or title, so a "@note" tag
                    // gives the role "note".
                    for (int i = 0; i < mUserDefined.Count; i++)
                    {
                        writer.WriteStartElement("section", ns);
                        writer.WriteAttributeString("role", mUserDefined[i].Key);
                        mUserDefined[i].WriteContentTo(writer);
                        writer.WriteEndElement();
                    }
                }
            }

            // Closes the article element; the caller closes or flushes the writer.
            writer.WriteEndElement();
        }
    }
}
