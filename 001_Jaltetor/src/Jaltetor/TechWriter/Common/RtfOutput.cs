/*
 * Writes the project's DocBook article as an RTF document through the RtfDocument API. Publish
 * copies the key and diagram images to a temporary folder and stores the license, that folder and
 * the styles in fields that the render methods read. It then writes the footer, the header and a
 * centred title page, and walks the article's top-level sections. RenderTopic and RenderPart
 * recurse through topics, references, part intros and nested topics, raising depth one per level,
 * and each topic starts a new page. RenderSection, RenderBody, RenderList and RenderTable emit the
 * content, and every font change goes through SetStyle, which looks up the named style in the
 * styles document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.IO;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Renders a DocBook article as an RTF document saved with a .doc or .rtf extension. Trial
    /// licenses get a notice after every topic.
    /// </summary>
    public class RtfOutput : Output
    {
        private bool mIncludeIndex;
        private bool mIncludeToc;
        /// <summary>
        /// mLicense, mImagePath and mStyles are set by Publish and read during rendering, so the
        /// render methods work only inside a Publish call.
        /// </summary>
        private IProductLicense mLicense;
        private string mImagePath;
        /// <summary>
        /// Maps the prefix d to the DocBook namespace used by every XPath query in this class.
        /// </summary>
        private XmlNamespaceManager mNsMgr;
        private XmlDocument mStyles;

        public RtfOutput(string name, string fileName) : this()
        {
            // Check parameters
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            else if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            this.Name = name;
            // Only the bare file name is kept and its extension is replaced, so "Guide.xml"
            // becomes "Guide.doc".
            this.FileName = Path.GetFileNameWithoutExtension(fileName) + ".doc";
        }

        public RtfOutput()
        {
            this.mIncludeIndex = true;
            this.mIncludeToc = true;

            // Namespace manager to manage DocBook XML namespaces
            this.mNsMgr = new XmlNamespaceManager(new NameTable());
            this.mNsMgr.AddNamespace("d", "http://docbook.org/ns/docbook");
        }

        public bool IncludeIndex
        {
            get { return this.mIncludeIndex; }
            set { this.mIncludeIndex = value; }
        }

        public bool IncludeToc
        {
            get {return this.mIncludeToc; }
            set { this.mIncludeToc = value; }
        }

        public override string FileName
        {
            get
            {
                return base.FileName;
            }
            set
            {
                // Keeps ".doc" or ".rtf" in any case and otherwise appends ".doc": "Report"
                // becomes "Report.doc", while "Report.RTF" stays. The reassignment below re-runs
                // this setter, which then finds the extension and stops.
                base.FileName = value;
                if (this.FileName != null && this.FileName.Length > 0 && !this.FileName.ToLower().EndsWith(".doc") && !this.FileName.ToLower().EndsWith(".rtf"))
                {
                    this.FileName += ".doc";
                }
            }
        }

        /// <summary>
        /// Builds an RTF table with one header row plus one row per tbody row, and one column per
        /// d:col. Header cells are taken from the thead th elements by position, so the first th
        /// heads the first col.
        /// </summary>
        private void RenderTable(Jaltetor.TechWriter.Rtf.RtfDocument doc, XmlNode tableNode)
        {
            Color color;
            // The table text uses the Normal style at 9 points, with the colour that style
            // defines.
            Font boldFont = GetStyleFont("Normal", 9, FontStyle.Regular, out color);

            // Get the number of columns and their settings
            XmlNodeList columns = tableNode.SelectNodes("d:col", this.mNsMgr);
            XmlNodeList headers = tableNode.SelectNodes("d:thead/d:tr/d:th", this.mNsMgr);
            XmlNodeList rows = tableNode.SelectNodes("d:tbody/d:tr", this.mNsMgr);

            Jaltetor.TechWriter.Rtf.RtfTable table = doc.NewTable(boldFont, color, rows.Count + 1, columns.Count, 50);

            // Loop through defining table columns and writing headers
            for (int i = 0; i < columns.Count; i++)
            {
                XmlNode column = columns[i];
                XmlNode header = headers[i];

                table.Columns[i].SetContentAlignment(ContentAlignment.TopLeft);
                string width = column.Attributes["width"].Value;
                // The width attribute loses its last character before conversion, so "25%" gives
                // 25.
                table.Columns[i].Width = Convert.ToInt32(width.Substring(0, width.Length - 1));
                table.Rows[0][i].Write(header.InnerText);
            }

            // The header row is shaded light grey, and the same colour is also registered with the
            // document's colour table.
            TechWriter.Rtf.RtfCellRange headerRow = table.Rows[0];
            headerRow.SetBackgroundColor(Color.LightGray);

            doc.AddColorAndGetID(Color.LightGray);

            // Loop through rows
            for (int row = 0; row < rows.Count; row++)
            {
                XmlNode rowNode = rows[row];
                XmlNodeList dataItems = rowNode.SelectNodes("d:td", this.mNsMgr);

                for (int i = 0; i < dataItems.Count; i++)
                {
                    XmlNode dataItem = dataItems[i];

                    // If the column has an indent write it
                    if (dataItem.Attributes["indent"] != null)
                    {
                        int indentCount = Convert.ToInt32(dataItem.Attributes["indent"].Value);
                        for (int tab = 0; tab < indentCount; tab++)
                        {
                            table.Rows[row + 1][i].Write("  ");
                        }
                    }

                    // Look for Images
                    XmlNode media = dataItem.SelectSingleNode("d:mediaobject/d:imageobject/d:imagedata[@format = 'JPEG' and @role = 'print']", this.mNsMgr);
                    if (media != null)
                    {
                        table.Rows[row + 1][i].PutImage(Path.Combine(this.mImagePath, media.Attributes["fileref"].Value), 90);
                    }

                    // Cells with class keyIcon get the PrimaryKey.jpg resource that Publish
                    // copied. Any image comes first and the cell text is still written after it.
                    if (dataItem.Attributes["class"] != null && dataItem.Attributes["class"].Value == "keyIcon")
                    {
                        string path = Path.Combine(this.mImagePath, "PrimaryKey.jpg");
                        table.Rows[row + 1][i].PutImage(path, 90);
                    }


                    // Write value
                    table.Rows[row + 1][i].Write(dataItem.InnerText);
                }
            }

            // Draw borders
            table.SetBorders(Color.Black, 1, true, true, true, true);
 
            table.SaveToDocument(10000, 350 );
        }

        /// <summary>
        /// Starts in the Normal style and handles each node by its local name. Nodes of any other
        /// name, titles, sections and text nodes among them, are skipped. Paragraphs, links and
        /// program listings are written as their inner text, the listing in the CodeListing style
        /// before switching back to Normal.
        /// </summary>
        private void RenderBody(Jaltetor.TechWriter.Rtf.RtfDocument doc, XmlNodeList body)
        {
            SetStyle(doc, "Normal", 9, FontStyle.Regular);
            doc.WriteControlWord("s1");
            foreach (XmlNode node in body)
            {
                switch (node.LocalName)
                {
                    case "para":
                    case "link":
                        doc.WriteLine();
                        doc.SetParagraph( 350 );
                        doc.WriteLine(node.InnerText);
                        break;
                    case "informaltable":
                        doc.WriteLine();
                        RenderTable(doc, node);
                        break;
                    case "programlisting":
                        doc.WriteLine();
                        doc.SetParagraph(350);
                        SetStyle(doc, "CodeListing", 9, FontStyle.Regular);
                        doc.WriteLine(node.InnerText);
                        SetStyle(doc, "Normal", 9, FontStyle.Regular);
                        break;
                    case "itemizedlist":
                    case "orderedlist":
                        doc.WriteLine();
                        // Itemized and ordered lists read listitem/para and simple lists read
                        // member, so all three reach RenderList as plain lines of text with no
                        // bullets or numbers.
                        RenderList(doc, node.SelectNodes("d:listitem/d:para", this.mNsMgr));
                        break;
                    case "simplelist":
                        doc.WriteLine();
                        RenderList(doc, node.SelectNodes("d:member", this.mNsMgr));
                        break;
                }
            }
        }

        private void RenderList(Jaltetor.TechWriter.Rtf.RtfDocument doc, XmlNodeList items)
        {
            doc.SetParagraph( 350 );
            foreach (XmlNode item in items)
            {
                doc.WriteLine(item.InnerText);
            }
        }

        /// <summary>
        /// Writes the section title in the Subheading style and then the body; nested d:section
        /// children follow the body, each rendered by the same method.
        /// </summary>
        private void RenderSection(Jaltetor.TechWriter.Rtf.RtfDocument doc, XmlNode section)
        {
            doc.CurrentAlignment = TechWriter.Rtf.RtfTextAlignment.Left;
            doc.SetParagraph(0);
            doc.WriteLine();
            SetStyle(doc, "Subheading", 10, FontStyle.Bold);
            doc.WriteControlWord("s2");

            XmlNode title = section.SelectSingleNode("d:title", this.mNsMgr);
            if (title != null)
            {
                doc.WriteLine(title.InnerText);
                // The filter drops elements named heading, not title, so d:title also reaches
                // RenderBody, which has no case for it and skips it. Nested sections pass through
                // RenderBody the same way and are rendered by the loop below.
                XmlNodeList body = section.SelectNodes("*[local-name() != 'heading']", this.mNsMgr);
                RenderBody(doc, body);
            }
            else
            {
                // An untitled section, such as the comments of a description, renders its body
                // under the heading of the section that holds it.
                RenderBody(doc, section.ChildNodes);
            }

            foreach (XmlNode child in section.SelectNodes("d:section", this.mNsMgr))
            {
                RenderSection(doc, child);
            }

        }

        /// <summary>
        /// Each topic starts a new page, then writes its title and body, its inline sections, the
        /// trial notice, and finally child references and nested topics, which render one level
        /// deeper.
        /// </summary>
        private void RenderTopic(Jaltetor.TechWriter.Rtf.RtfDocument doc, XmlNode topic, int depth)
        {
	        XmlNode title = topic.SelectSingleNode("d:title", this.mNsMgr);

            doc.WriteControlWord( "s1" );
            doc.NewPage();
            if (title != null)
            {
                doc.SetParagraph(0);
                // A topic takes the heading style of its depth, as in the HTML output: Heading1 at
                // the top, Heading4 from the fourth level down. Without the style, the size shrinks
                // by one point per level; from depth 14 it is zero or less, which Font rejects.
                SetStyle(doc, "Heading" + Math.Min(depth + 1, 4), 14 - depth, FontStyle.Bold);
                // The style control word follows the depth: s3 at depth 0, s4 at depth 1.
                doc.WriteControlWord("s" + (depth + 3));
                doc.WriteLine(title.InnerText);
                // Inline and nested-topic sections are among these children too; RenderBody skips
                // them and the loops below render them.
                XmlNodeList body = topic.SelectNodes("*[local-name() != 'title']", this.mNsMgr);
                RenderBody(doc, body);
            }

            XmlNodeList sections = topic.SelectNodes("d:section[@role = 'inline']", this.mNsMgr);
            foreach (XmlNode section in sections)
            {
                RenderSection(doc,section);
            }

            // The notice is written before the child topics, so a parent's notice comes ahead of
            // the pages of its children.
            if (this.mLicense.LicenseType == LicenseType.Trial)
            {
                RenderTrialNotice(doc);
            }
            
		    XmlNodeList reference = topic.SelectNodes("d:reference", this.mNsMgr);
            foreach (XmlNode ref_ in reference)
            {
                RenderPart(doc, ref_, depth + 1);
            }

		    XmlNodeList refentries = topic.SelectNodes( "d:section[@role = 'topic' or @role = 'inline-topic']", this.mNsMgr);
            foreach (XmlNode refentry in refentries)
            {
                RenderTopic(doc, refentry, depth + 1);
            }
        }

        /// <summary>
        /// Part intros render at the part's own depth, while references and refentries go one level
        /// deeper. A reference inside a reference goes deeper again through the recursion.
        /// </summary>
        private void RenderPart(Jaltetor.TechWriter.Rtf.RtfDocument doc, XmlNode part, int depth)
        {
            XmlNodeList partIntros = part.SelectNodes("d:partintro", this.mNsMgr);
            foreach (XmlNode partIntro in partIntros)
            {
                RenderTopic( doc, partIntro, depth);
            }

		    XmlNodeList reference = part.SelectNodes("d:reference", this.mNsMgr);
            foreach (XmlNode ref_ in reference)
            {
                RenderPart(doc, ref_, depth + 1);
            }

		    XmlNodeList refentries = part.SelectNodes( "d:refentry", this.mNsMgr);
            foreach (XmlNode refentry in refentries)
            {
                RenderTopic(doc, refentry, depth + 1);
            }
        }

        /// <summary>
        /// Uses the same Subheading and Normal styles as RenderSection, so the notice reads like a
        /// section titled Notice.
        /// </summary>
        private void RenderTrialNotice(Jaltetor.TechWriter.Rtf.RtfDocument doc)
        {
            doc.CurrentAlignment = TechWriter.Rtf.RtfTextAlignment.Left;
            doc.SetParagraph(0);
            doc.WriteLine();
            SetStyle(doc, "Subheading", 10, FontStyle.Bold);
            doc.WriteControlWord("s2");
            doc.WriteLine("Notice");
            SetStyle(doc, "Normal", 9, FontStyle.Regular);
            doc.WriteControlWord("s1");
            doc.WriteLine();
            doc.SetParagraph( 350 );
            doc.WriteLine("This document was created with the trial version of TechWriter.  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options.");
        }

        /// <summary>
        /// The font of the named style in the output styles (the attribute-sets that the HTML
        /// output turns into CSS) over the given defaults, with the style's colour.
        /// </summary>
        private Font GetStyleFont(string name, float size, FontStyle style, out Color color)
        {
            // Helvetica and black are the defaults. Each property of the matching style overrides
            // them in document order, so a later property of the same name wins, and a name that
            // matches no style keeps the defaults.
            string family = "Helvetica";
            color = Color.Black;
            foreach (XmlNode attribute in this.mStyles.SelectNodes("/*/*[@name = '" + name + "']/*"))
            {
                string value = attribute.InnerText;
                switch (attribute.Attributes["name"].Value)
                {
                    case "font-family":
                        family = value;
                        break;
                    case "font-size":
                        // The "pt" suffix is stripped and the number read with the invariant
                        // culture, so "10.5pt" gives 10.5 on any locale.
                        size = Convert.ToSingle(value.Replace("pt", ""), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "font-style":
                        // "italic" adds the flag and any other value removes it, leaving bold as
                        // passed in; font-weight treats bold the same way.
                        style = value == "italic" ? style | FontStyle.Italic : style & ~FontStyle.Italic;
                        break;
                    case "font-weight":
                        style = value == "bold" ? style | FontStyle.Bold : style & ~FontStyle.Bold;
                        break;
                    case "color":
                        color = ColorTranslator.FromHtml(value);
                        break;
                }
            }
            return new Font(family, size, style);
        }

        /// <summary>
        /// Sets the font, then writes a cf control word with the id that AddColorAndGetID returns
        /// for the style's colour, so text after the call takes both.
        /// </summary>
        private void SetStyle(Jaltetor.TechWriter.Rtf.RtfDocument doc, string name, float size, FontStyle style)
        {
            Color color;
            doc.SetFont(GetStyleFont(name, size, style, out color));
            doc.WriteControlWord("cf" + doc.AddColorAndGetID(color));
        }

        public override void Publish(IProductLicense license, Project project, string input, SortedDictionary<string, string> textMap, string imageFolder, XmlDocument styles, string title)
        {
            // Check parameters
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }
            else if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            else if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            string path = null;
            try
            {
                // Same temporary-folder step as the other outputs; the finally block deletes this
                // folder and the copied images.
                path = Path.GetTempFileName();
                File.Delete(path);
                Directory.CreateDirectory(path);
                this.mImagePath = path;
                Output.CopyResource("PrimaryKey.jpg", path);
                Output.CopyResource("AllRtf.jpg", path);
                Output.CopyResource("ChoiceRtf.jpg", path);
                Output.CopyResource("SequenceRtf.jpg", path);

                // These must be set before any rendering, because SetStyle reads mStyles and
                // RenderTopic reads mLicense.
                this.mLicense = license;
                this.mStyles = styles;
                
                Jaltetor.TechWriter.Rtf.RtfDocument doc = new Jaltetor.TechWriter.Rtf.RtfDocument(Jaltetor.TechWriter.Rtf.RtfDocumentFormat.Letter_8_5x11);
                SetStyle(doc, "Normal", 10, FontStyle.Regular);

                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(input);

                // Record Copyright
                XmlNode copyright = xdoc.SelectSingleNode("d:article/d:titleabbrev", this.mNsMgr);
                // The titleabbrev text becomes the footer; without it the document has no footer.
                if (copyright != null)
                {
                    doc.FooterStart();
                    SetStyle(doc, "Footer", 8, FontStyle.Regular);
                    doc.SetTextAlignment(Jaltetor.TechWriter.Rtf.RtfTextAlignment.Left);
                    doc.Write(copyright.InnerText);
                    doc.FooterEnd();
                }

                doc.HeaderStart();
                SetStyle(doc, "Header", 8, FontStyle.Regular);
                doc.SetTextAlignment(Jaltetor.TechWriter.Rtf.RtfTextAlignment.Left);
                doc.Write(title); 
                doc.HeaderEnd();

                // Twelve empty lines push the title down the first page.
                for (int i = 0; i < 12; i++ )
                {
                    doc.WriteLine();
                }

                SetStyle(doc, "Title", 20, FontStyle.Bold);
                doc.SetTextAlignment(Jaltetor.TechWriter.Rtf.RtfTextAlignment.Center);
                doc.WriteLine(title);
                doc.SetTextAlignment(Jaltetor.TechWriter.Rtf.RtfTextAlignment.Left);

                // The overview and each source's reference are the top-level topics of the
                // article.
                XmlNodeList children = xdoc.SelectNodes("d:article/d:section", this.mNsMgr);
                foreach (XmlNode topicChild in children)
                {
                    RenderTopic(doc, topicChild, 0);
                }
                // Only an IOException from saving becomes this message; any other failure
                // propagates unchanged.
                try
                {
                    doc.SaveToFile(Path.Combine(this.OutputFolder, this.FileName));
                }
                catch (IOException e)
                {
                    throw new InvalidOperationException("TechWriter was unable to create the Word/RTF output file due to the following system error:\n\n" + e.Message + "\n\nThis problem is usually caused by having the document open in your word processor. Please close your word processor and try the build again.");
                }
            }
            finally
            {
                // The image folder is removed whether the build succeeded or failed.
                if (path != null)
                {
                    Directory.Delete(path, true);

                }
            }
        }
    }
}
