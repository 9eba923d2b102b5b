/*
 * Publishes the project as a set of HTML pages in OutputFolder. Publish copies the bundled
 * stylesheet and images plus the project's images there, runs GenerateWeb.xslt into one HTML
 * stream in a temporary folder, and splits that stream at snip markers into pages. The
 * table-of-contents part is kept in memory and placed in front of each later page. Each page then
 * goes through a regular expression and a template before it is written: the built-in
 * Template.html, or the file named by Template.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Jaltetor.TechWriter.Common
{
    public class WebOutput : Output
    {
        /// <summary>
        /// Path of a template file; null or empty selects the built-in Template.html.
        /// </summary>
        private string mTemplate;
        private int mTocLevels;

        /// <summary>
        /// Levels shown in the table of contents; upgraded legacy projects get one more.
        /// </summary>
        public int TocLevels
        {
            get { return this.mTocLevels; }
            set { this.mTocLevels = value; }
        }

        public string Template
        {
            get { return this.mTemplate; }
            set { this.mTemplate = value; }
        }

        public WebOutput(string name, string fileName) : this()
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
            // Only the bare file name is kept and its extension is replaced, so "Site.xml" becomes
            // "Site.html".
            this.FileName = Path.GetFileNameWithoutExtension(fileName) + ".html";
        }

        public WebOutput()
        {
        }

        public override string FileName
        {
            get
            {
                return base.FileName;
            }
            set
            {
                // Appends ".html" only when the name has no extension at all, so "index.htm" is
                // kept and "index" becomes "index.html". The reassignment re-runs the setter,
                // which then finds the extension and stops.
                base.FileName = value;
                if (value != null && this.FileName.Length > 0 && Path.GetExtension(value).Length == 0)
                {
                    this.FileName += ".html";
                }
            }
        }

        /// <summary>
        /// Rejects topic names whose full path falls outside folder; the appended separator stops a
        /// sibling folder with a longer name from passing.
        /// </summary>
        private static string GetTopicPath(string folder, string topicFile)
        {
            string topicPath = Path.Combine(folder, topicFile);
            string baseDir = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
            if (!Path.GetFullPath(topicPath).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The topic file '" + topicFile + "' does not lie within the output folder.");
            }
            return topicPath;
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

            StreamReader reader = null;
            TextWriter writer = null;
            StringBuilder fileBuffer = new StringBuilder();

            string template;
            if (this.mTemplate == null || this.mTemplate.Length == 0)
            {                
                template = Output.GetResourceText("Template.html");
            }
            else
            {
                template = File.ReadAllText(this.mTemplate);
            }

            // Singleline lets dot span lines. tw_toc, tw_title and tw_body are greedy, so each
            // runs to the last closing tag of its kind in the buffer. Result expands the template
            // as a replacement pattern, so group references in it such as ${tw_body} take the
            // matched text.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
                @"<toc>(?<tw_toc>.*)</toc>(.*?)<html>(.*?)<head>(.*?)<title>(?<tw_title>.*)</title>(.*?)</head>(.*?)<body[^>]*>(?<tw_body>.*)</body>.*?</html>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase
                    | System.Text.RegularExpressions.RegexOptions.Compiled
                    | System.Text.RegularExpressions.RegexOptions.Singleline);


            try
            {
                // Bundled files and project images go straight into OutputFolder; only the raw
                // transform output uses the temporary folder.
                Output.CopyResource("techwriter.css", this.OutputFolder);
                Output.CopyResource("key.gif", this.OutputFolder);
                Output.CopyResource("watermark.png", this.OutputFolder);
                Output.CopyResource("TopTab.gif", this.OutputFolder);
                Output.CopyResource("BottomTab.gif", this.OutputFolder);
                Output.CopyResource("AllHelp1.gif", this.OutputFolder);
                Output.CopyResource("ChoiceHelp1.gif", this.OutputFolder);
                Output.CopyResource("SequenceHelp1.gif", this.OutputFolder);

                // The project's images go beside the pages, which refer to them by name.
                foreach (string imageFile in Directory.GetFiles(imageFolder))
                {
                    File.Copy(imageFile, Path.Combine(this.OutputFolder, Path.GetFileName(imageFile)), true);
                }

                path = Path.GetTempFileName();
                File.Delete(path);
                Directory.CreateDirectory(path);

                XsltArgumentList args = new XsltArgumentList();
                args.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");
                // The chosen file name is passed in two parts: "index.html" gives "index" and
                // ".html".
                args.AddParam("default", "", Path.GetFileNameWithoutExtension(this.FileName));
                args.AddParam("extension", "", Path.GetExtension(this.FileName));
                args.AddParam("styles", "", styles.CreateNavigator());

                Output.Transform(input, "GenerateWeb.xslt", Path.Combine(path, "techwriter.html"), args);

                reader = new StreamReader(Path.Combine(path, "techwriter.html"));
                string topicLine = reader.ReadLine();
                // temp holds the table of contents after its section ends, and its text restarts
                // the buffer of every later page.
                StringWriter temp = new StringWriter();
                while (topicLine != null)
                {
                    // Unlike the Help 1 split, whitespace before the marker is allowed here.
                    if (topicLine.Trim().StartsWith("<DIV class=\"snip\">"))
                    {
                        // When the section just finished was the TOC, its trimmed text is stored
                        // in temp and restarts the buffer. When it was a page, the buffer (TOC
                        // text plus page) is matched, expanded through the template, written and
                        // closed, and the buffer restarts with the TOC. At the first marker writer
                        // is null, so the lines read so far stay in the buffer.
                        if (writer == temp)
                        {
                            temp.Write(fileBuffer.ToString().Trim());
                            fileBuffer.Length = 0;
                            fileBuffer.Append(temp.ToString());
                        }
                        else if (writer != null)
                        {
                            string content = regex.Match(fileBuffer.ToString()).Result(template);
                            writer.Write(content);
                            writer.Close();
                            fileBuffer.Length = 0;
                            fileBuffer.Append(temp.ToString());
                        }


                        int i = topicLine.IndexOf(">") + 1;
                        int j = topicLine.IndexOf("</DIV>");
                        string topicFile = topicLine.Substring(i, j - i);
                        topicLine = topicLine.Substring(j + 6);

                        // The path is checked even for the TOC entry, which is never written to
                        // disk.
                        string topicPath = GetTopicPath(this.OutputFolder, topicFile);
                        if (topicFile == "techwriter.toc")
                        {
                            // Use a StringWriter to hold the TOC for use by the other topics
                       
                            writer = temp;
                        }
                        else
                        {
                            writer = new StreamWriter(topicPath);
                        }
                    }
                    // Lines are rejoined with CRLF whatever the input's line endings were.
                    fileBuffer.Append(topicLine);
                    fileBuffer.Append("\r\n");
                    topicLine = reader.ReadLine();
                }

                // The last page has no marker after it, so it is expanded and written here.
                string content2 = regex.Match(fileBuffer.ToString()).Result(template);
                writer.Write(content2);
            }
            finally
            {
                // The last page's writer and the reader are closed before the temporary folder is
                // deleted, so no file inside it is still open.
                if (writer != null)
                {
                    writer.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }

                if (path != null)
                {
                    Directory.Delete(path, true);
                }
            }
        }
    }
}
