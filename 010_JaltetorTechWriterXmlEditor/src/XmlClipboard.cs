/*
 * Moves content between the Windows clipboard and the editor as DocBook fragments. On paste,
 * FromClipboard picks the richest format present. For HTML it builds an instance whose constructor
 * reads the clipboard header offsets to cut out the fragment. Tab-separated text becomes an HTML
 * table, and other text becomes escaped HTML with line breaks. Every paste ends by wrapping the
 * HTML in an XHTML div, normalising it with an SGML reader and running it through one compiled
 * XSLT loaded from an embedded resource. On copy, CopyToClipboard writes the header with
 * placeholders, measures byte offsets and then swaps in the numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Sgml;
using System.Xml;
using System.Xml.Xsl;
using System.Web;
using System.Reflection;

namespace Jaltetor.TechWriter.XmlEditor
{
    class XmlClipboard
    {
        /// <summary>
        /// Raw clipboard bytes, set only by the stream constructor; when non-null, InitText decodes
        /// the fragment from these bytes as UTF-8 instead of cutting it from the decoded text.
        /// </summary>
        private byte[] mByteArray;
        private string m_version;
        private string m_fullText;
        private string m_fragment;
        private Uri m_source;
        /// <summary>
        /// Compiled once when the type is initialised and shared by every conversion; see
        /// LoadTransform for where the stylesheet comes from.
        /// </summary>
        static XslCompiledTransform mConvertHtmlTransform = LoadTransform("ClipboardToDocBookFragment.xslt");

        /// <summary>
        /// Checks formats in the order HTML, plain text, Unicode text, falling back to plain text;
        /// the first one present produces the HTML fragment, which is always converted to DocBook
        /// before returning.
        /// </summary>
        public static string FromClipboard()
        {
            string fragment = null;

            if (Clipboard.ContainsData(DataFormats.Html))
            {
                MemoryStream ms = Clipboard.GetData("Html Format") as MemoryStream;
                XmlClipboard clip = new XmlClipboard(ms);

                // Line breaks in the HTML source collapse to single spaces; the space-plus-CRLF
                // pair is replaced first, so a space before a break yields one space rather than
                // two.
                fragment = clip.Fragment.Replace(" \r\n", " ").Replace("\r\n", " ");
            }
            else if (Clipboard.ContainsText(TextDataFormat.Text))
            {
                string rawText = Clipboard.GetText(TextDataFormat.Text);
                // Text becomes a table only if it qualifies; otherwise ConvertTextToTable returns
                // null and the text is pasted as escaped lines.
                fragment = ConvertTextToTable(rawText);

                if (fragment == null)
                {
                    fragment = ConvertTextToHtml(Clipboard.GetText(TextDataFormat.Text));
                }                
            }
            else if (Clipboard.ContainsData(DataFormats.UnicodeText))
            {
                fragment = ConvertTextToHtml(Clipboard.GetText(TextDataFormat.UnicodeText));
            }
            else
            {
                fragment = ConvertTextToHtml(Clipboard.GetText(TextDataFormat.Text));
            }

            return ConvertHtmlFragmentToDocBook(fragment);
        }


        /// <summary>
        /// Treats text as a grid only when every line has the same number of tab-separated cells
        /// and that number is at least two; otherwise it returns null. Example: "a\tb\n1\t2" gives
        /// a two-column table with header cells a and b and one body row with 1 and 2. A trailing
        /// line break adds an empty one-cell line, so the same text followed by a newline yields
        /// null.
        /// </summary>
        private static string ConvertTextToTable(string text)
        {
            int maxCols = 0;
            int minCols = Int32.MaxValue;

            // Normalises CRLF and lone CR to LF so every kind of line ending splits the same way.
            text = text.Replace("\r\n", "\n").Replace("\r", "\n");
            string[] lines = text.Split('\n');

            foreach (string l in lines)
            {
                string[] cols = l.Split('\t');

                if (cols.Length > maxCols)
                {
                    maxCols = cols.Length;
                }

                if (cols.Length < minCols)
                {
                    minCols = cols.Length;
                }
            }

            if (minCols != maxCols || minCols < 2)
            {
                return null;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<table><colgroup>");
                for (int x = 0; x < maxCols; x++)
                {
                    sb.Append("<col width='");
                    // Integer division, so the widths may not total 100: three columns give 33%
                    // each.
                    sb.Append((100 / maxCols).ToString());
                    sb.Append("%'>");

                }
                sb.Append("</colgroup><thead><tr>");

                // The first line always becomes the header row; the body starts at the second
                // line.
                string[] headers = lines.Length > 0 ? lines[0].Split('\t') : null;

                for (int x = 0; x < maxCols; x++)
                {
                    sb.Append("<th>");
                    if (headers != null && x < headers.Length)
                    {
                        // Cell text is escaped because the result is parsed as HTML by
                        // ConvertClipboardHtmlToDocBookFragment.
                        sb.Append(headers[x].Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;"));
                    }
                    sb.Append("</th>");
                }
                sb.Append("</tr></thead>");

                sb.Append("<tbody>");
                for (int x = 1; x < lines.Length; x++)
                {
                    string line = lines[x];
                    string[] cols = line.Split('\t');
                    sb.Append("<tr>");
                    for (int y = 0; y < maxCols; y++)
                    {
                        sb.Append("<td>");
                        if (y < cols.Length)
                        {
                            sb.Append(cols[y].Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;"));
                        }
                        sb.Append("</td>");
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</tbody></table>");

                return sb.ToString();
            }
        }

        private static byte[] ConvertToUtf8Bytes(string s)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] <= 255)
                {
                    bytes.Add(Convert.ToByte(s[i]));
                }
            }
            byte[] byteArray = new byte[bytes.Count];
            bytes.CopyTo(byteArray, 0);
            return byteArray;
        }

        /// <summary>
        /// Parses the raw html clipboard data.
        /// </summary>
        public XmlClipboard(MemoryStream ms)
        {
            // Reads ms.Length bytes starting from the stream's current position.
            mByteArray = new byte[ms.Length];
            ms.Read(mByteArray, 0, mByteArray.Length);
            // ASCII decoding gives one character per byte, so character positions in rawText equal
            // the byte offsets in the header; non-ASCII bytes come out as '?', which is why
            // InitText takes the fragment from the bytes instead.
            string rawText = Encoding.ASCII.GetString(mByteArray);

            InitText(rawText);
        }

        /// <summary>
        /// Parses the raw html clipboard data.
        /// </summary>
        public XmlClipboard(string rawClipboardText)
        {
            InitText(rawClipboardText);
        }

        /// <summary>
        /// Scans "Name:value" header lines with a regex and stops once EndFragment is handled, so
        /// later matches inside the HTML body are never read. StartHTML must come before EndHTML,
        /// and StartFragment before EndFragment. A repeated start, a wrong order, or a value
        /// int.Parse rejects throws, and so does finding neither the HTML range nor the fragment
        /// range. Names not listed, such as Format, are ignored.
        /// </summary>
        private void InitText(string rawClipboardText)
        {
            //Version:1.0
            //StartHTML:0000000105
            //EndHTML:0000000XXX
            //StartFragment:0000000141
            //EndFragment:0000000XXX

            int startHtml = 0;
            int endHtml = 0;
            int startFragment = 0;
            int endFragment = 0;

            bool foundFragment = false;
            // Group 1 is the name and group 2 is the value, matched lazily up to the first CR or
            // LF.
            Regex r = new Regex("([a-zA-Z]+):(.+?)[\r\n]", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            for (Match m = r.Match(rawClipboardText); m.Success && !foundFragment; m = m.NextMatch())
            {
                string name = m.Groups[1].Value.ToLower();
                string value = m.Groups[2].Value;

                switch (name)
                {
                    case "version":
                        m_version = value;
                        break;

                    case "starthtml":

                        if (startHtml != 0)
                        {
                            throw new FormatException("StartHtml is already declared");
                        }

                        // int.Parse accepts leading spaces by default, so the space-padded values
                        // written by To8DigitString read back correctly.
                        startHtml = int.Parse(value);
                        break;

                    case "endhtml":
                        if (startHtml == 0)
                        {
                            throw new FormatException("StartHTML must be declared before endHTML");
                        }

                        endHtml = int.Parse(value);
                        // Context holds the whole HTML document, cut by character index from the
                        // decoded text.
                        m_fullText = rawClipboardText.Substring(startHtml, endHtml - startHtml);

                        break;

                    case "startfragment":
                        if (startFragment != 0)
                        {
                            throw new FormatException("StartFragment is already declared");
                        }

                        startFragment = int.Parse(value);
                        break;

                    case "endfragment":
                        if (startFragment == 0)
                        {
                            throw new FormatException("StartFragment must be declared before EndFragment");
                        }
                        endFragment = int.Parse(value);



                        // With raw bytes the offsets are byte positions, so decoding that byte
                        // range as UTF-8 keeps non-ASCII text; with a string they are used
                        // directly as character indexes.
                        if (mByteArray != null)
                        {
                            m_fragment = Encoding.UTF8.GetString(mByteArray, startFragment, endFragment - startFragment);
                        }
                        else
                        {
                            m_fragment = rawClipboardText.Substring(startFragment, endFragment - startFragment);
                        }

                        foundFragment = true;
                        break;

                    case "sourceurl":
                        m_source = new System.Uri(value);
                        break;
                }
            }

            if (m_fullText == null && m_fragment == null)
            {
                throw new FormatException("No data specified");
            }
        }

        public string Version
        {
            get { return m_version; }
        }

        public string Context
        {
            get { return m_fullText; }
        }

        public string Fragment
        {
            get { return m_fragment; }
        }

        public Uri SourceUrl
        {
            get { return m_source; }
        }

        /// <summary>
        /// Convert input into fixed format strings
        /// </summary>
        private static string To8DigitString(int x)
        {
            // Right-aligns the number in eight characters padded with spaces, so 105 becomes five
            // spaces followed by 105; this width matches each placeholder's length.
            return string.Format("{0,8}", x);
        }

        /// <summary>
        /// Inserts a fragment into the clipboard for pasting into Microsoft Word and back again.
        /// </summary>
        public static void CopyToClipboard(string htmlFragment)
        {
            CopyToClipboard(htmlFragment, null, null);
        }

        /// <summary>
        /// Inserts a fragment into the clipboard for pasting into Microsoft Word and back again.
        /// </summary>
        public static void CopyToClipboard(string htmlFragment, string title, Uri sourceUrl)
        {
            if (title == null)
            {
                title = "From Clipboard";
            }

            StringBuilder buf = new StringBuilder();

            // Each placeholder is eight characters, the same width as To8DigitString output, so
            // replacing them leaves every measured offset unchanged as long as the numbers fit in
            // eight digits.
            string clipboardContext =
            "Format:HTML Format\r\nVersion:1.0\r\n" +
            "StartHTML:<<<<<<<1\r\nEndHTML:<<<<<<<2\r\n" +
            "StartFragment:<<<<<<<3\r\nEndFragment:<<<<<<<4\r\n" +
            "StartSelection:<<<<<<<3\r\nEndSelection:<<<<<<<3\r\n";

            string fragStart =
            "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n" +
            "<HTML><HEAD><TITLE>" + title + "</TITLE></HEAD><BODY><!--StartFragment-->";

            string fragEnd =
            "<!--EndFragment--></BODY></HTML>";

            buf.Append(clipboardContext);
            if (sourceUrl != null)
            {
                buf.AppendFormat("SourceURL:{0}", sourceUrl);
            }

            // Offsets are counted in UTF-8 bytes of the builder, taken while the placeholders are
            // still in place.
            int startHTML = Encoding.UTF8.GetByteCount(buf.ToString());
            buf.Append(fragStart);
            int startFragment = Encoding.UTF8.GetByteCount(buf.ToString());
            buf.Append(htmlFragment);
            int endFragment = Encoding.UTF8.GetByteCount(buf.ToString());
            buf.Append(fragEnd);
            int endHTML = Encoding.UTF8.GetByteCount(buf.ToString());

            buf.Replace("<<<<<<<1", To8DigitString(startHTML));
            buf.Replace("<<<<<<<2", To8DigitString(endHTML));
            buf.Replace("<<<<<<<3", To8DigitString(startFragment));
            buf.Replace("<<<<<<<4", To8DigitString(endFragment));

            string htmlCopy = buf.ToString();

            // Clearing first removes any other formats, so only the HTML text remains on the
            // clipboard.
            Clipboard.Clear();

            Clipboard.SetText(htmlCopy, TextDataFormat.Html);
        }

        private static string ConvertHtmlFragmentToDocBook(string html)
        {
            // Wrapping gives the fragment a single root element in the XHTML namespace, which is
            // the shape the stylesheet receives; the HTML inside is still unparsed text at this
            // point.
            string wrapped = "<div xmlns='http://www.w3.org/1999/xhtml' class='fragment'>" + html + "</div>";
            return ConvertClipboardHtmlToDocBookFragment(wrapped);
        }

        private static string ConvertTextToHtml(string text)
        {
            // Escapes & first, then normalises CRLF and CR to LF, then turns each LF into <br/>.
            // For example, "a&b\r\nc" becomes "a&amp;b<br/>c".
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br/>");
        }

        /// <summary>
        /// Works in two passes. First, SgmlReader parses possibly malformed HTML into an
        /// XmlDocument, folding names to lower case and keeping all whitespace. Then the serialised
        /// XML is reread and run through the shared XSLT, and the output text is returned.
        /// </summary>
        public static string ConvertClipboardHtmlToDocBookFragment(string html)
        {
            TextReader tr = new StringReader(html);

            Sgml.SgmlReader sgmlReader = new Sgml.SgmlReader();
            sgmlReader.DocType = "HTML";
            sgmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.All;
            sgmlReader.CaseFolding = Sgml.CaseFolding.ToLower;
            sgmlReader.InputStream = tr;

            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            // With no resolver, loading the document does not resolve external resources.
            doc.XmlResolver = null;
            doc.Load(sgmlReader);

            string xhtml = doc.OuterXml;

            StringReader reader = new StringReader(xhtml);
            XmlTextReader xr = new XmlTextReader(reader);
            xr.XmlResolver = null;

            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);


            mConvertHtmlTransform.Transform(xr, xw);

            // The writer is closed before sw is read so that all output is flushed into the
            // string.
            xw.Close();
            sw.Close();
            tr.Close();
            reader.Close();

            string xml = sw.ToString();

            return xml;
        }

        /// <summary>
        /// The resource name is the namespace prefix plus the file name. XsltSettings(false, true)
        /// disables the document() function and enables embedded script, and no resolver is passed,
        /// so external resources are not resolved while loading.
        /// </summary>
        private static XslCompiledTransform LoadTransform(string stylesheet)
        {
            XslCompiledTransform t = new XslCompiledTransform();
            Assembly emebedingAssembly = Assembly.GetExecutingAssembly();
            Stream s = emebedingAssembly.GetManifestResourceStream("Jaltetor.TechWriter.XmlEditor." + stylesheet);
            XsltSettings settings = new XsltSettings(false, true);

            t.Load(new XmlTextReader(s), settings, null);
            s.Close();

            return t;

        }

    }
}
