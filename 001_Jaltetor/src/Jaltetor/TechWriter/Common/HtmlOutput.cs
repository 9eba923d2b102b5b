/*
 * Builds a single HTML page from a page template and the output of an XSLT transform. Publish
 * fills the template's style and table-of-contents title placeholders, then splits it at
 * ${tw_body} into a head and a tail. It copies tab, compositor and project images into a
 * "<name>_files" folder and runs GenerateHtml.xslt into a scratch folder. It then writes head,
 * transformed body and tail to the output file. Head and tail placeholders such as ${tw_files},
 * ${tw_toc} and ${tw_title} are filled from a regex match over a snippet cut from the start of the
 * transform output. TocLevels and IncludeLinks reach the stylesheet as parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Text.RegularExpressions;

using System.Security.Principal;

namespace Jaltetor.TechWriter.Common
{
    //*************************************************************************
    //  Class: HtmlOutput
    //-------------------------------------------------------------------------
    /// <summary>
    /// Represents a HTML output
    /// </summary>
    //*************************************************************************

    public class HtmlOutput : Output
    {
        #region Fields (3)

        /// <summary>
        /// Path of a custom page template; null or empty makes Publish use the embedded
        /// HtmlTemplate.html resource instead.
        /// </summary>
        private string mTemplate;
        /// <summary>
        /// Passed to the stylesheet as "maxlevels"; the parameterless constructor sets it to 2.
        /// </summary>
        private int mTocLevels;
        /// <summary>
        /// Passed to the stylesheet as "enableLinks"; the parameterless constructor sets it to
        /// true.
        /// </summary>
        private bool mIncludeLinks;

        #endregion Fields

        #region Properties (7)

        //=========================================================================
        //  Property: IncludeLinks
        //-------------------------------------------------------------------------

        public bool IncludeLinks
        {
            get { return(mIncludeLinks); }
            set { mIncludeLinks = value; }
        }

        //=========================================================================
        //  Property: TocLevels
        //-------------------------------------------------------------------------

        public int TocLevels
        {
            get { return(mTocLevels); }
            set { mTocLevels = value; }
        }

        //=========================================================================
        //  Property: Template
        //-------------------------------------------------------------------------

        public string Template
        {
            get { return(mTemplate); }
            set { mTemplate = value; }
        }


        //*********************************************************************
        //  Property: PropertyControl
        //---------------------------------------------------------------------
        /// <summary>
        /// Gets a property control that can be used to edit this item's
        /// properties.
        /// </summary>
        ///
        /// <value>
        /// A UserControl that implements IPropertyControl.
        /// </value>
        //*********************************************************************

        public override Control PropertyControl
        {
            get
            {
                // A new HtmlGroup editor is created on each read, bound to this instance.
                return new HtmlGroup(this);
            }
        }

        #endregion Properties

        #region Constructors (2)

        //=========================================================================
        //  Constructor: HtmlOutput (string, string)
        //-------------------------------------------------------------------------
        public HtmlOutput(string name, string fileName)
            : this()
        {
            // Runs after the parameterless constructor, so TocLevels and IncludeLinks already hold
            // their defaults here.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            this.Name = name;
            // Directory and extension are dropped: "C:\out\report.xml" becomes "report.html", and
            // "report" becomes "report.html".
            this.FileName = Path.GetFileNameWithoutExtension(fileName) + ".html";
        }

        //=========================================================================
        //  Constructor: HtmlOutput ()
        //-------------------------------------------------------------------------
        public HtmlOutput()
        {
            TocLevels = 2;
            IncludeLinks = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Delegates to the base in both directions with no change.
        /// </summary>
        public override string FileName
        {
            get
            {
                return base.FileName;
            }
            set
            {
                base.FileName = value;
            }
        }

        #endregion Properties


        #region Public Methods

        /// <summary>
        /// Requires non-null license, project, input and styles and an existing imageFolder;
        /// textMap may be null, but if given it must hold the ReferenceTableOfContents,
        /// ReferenceIndex and ReferenceOverview keys.
        /// </summary>
        public override void Publish(IProductLicense license, Project project, string input, SortedDictionary<string, string> textMap, String imageFolder, XmlDocument styles, string title)
        {
            if (license == null)
            {
                throw new ArgumentNullException("license");
            }

            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Checked before any folder or file is created, so a bad name leaves the output folder
            // untouched.
            if(!Output.IsFileNameValid(FileName))
            {
                throw new ApplicationException("The output file name contains invalid characters.");
            }

            string temp = null;
            StreamReader reader = null;
            TextWriter writer = null;
            StringBuilder builder = new StringBuilder();
            // Singleline lets "." span line breaks in the snippet; the named groups tw_files,
            // tw_toc and tw_title are what ${...} references in the head and tail resolve to.
            Regex pattern = new Regex("<files>(?<tw_files>.*)</files><toc>(?<tw_toc>.*)</toc>(.*?)<html>(.*?)<head>(.*?)<title>(?<tw_title>.*)</title>(.*?)</head>(.*?)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

            // Called outside the try, so a missing image folder raises its own exception rather
            // than the wrapped ApplicationException.
            string[] imageFiles = Directory.GetFiles(imageFolder);

            try
            {
                string template;

                if (mTemplate == null || mTemplate.Length == 0)
                {
                    template = GetResourceText("HtmlTemplate.html");
                }
                else
                {
                    template = File.ReadAllText(mTemplate);
                }

                // Replace styles.

                XmlNodeList styleList = styles.SelectNodes("/*/*");

                // Each style element becomes CSS text: a style named "Heading1" with an attribute
                // child font-size = 12pt replaces ${tw_heading1_style} with "font-size: 12pt;\n".
                // The name is lower-cased, so the template placeholder must be lower-case.
                foreach (XmlNode style in styleList)
                {
                    string name = style.Attributes["name"].Value;

                    StringBuilder value = new StringBuilder();

                    foreach (XmlNode child in style.ChildNodes)
                    {
                        if (child.LocalName == "attribute")
                        {
                            string childName = child.Attributes["name"].Value;
                            string childText = child.InnerText;

                            value.Append(childName);
                            value.Append(": ");
                            value.Append(childText);
                            value.Append(";\n");
                        }
                    }

                    template = template.Replace("${tw_" + name.ToLower() + "_style}", value.ToString());
                }

                // Replace TOC title.

                template = template.Replace("${tw_toctitle}", textMap != null ? textMap["ReferenceTableOfContents"] : String.Empty);

                // Replace body part.

                int bodyIndex = template.IndexOf("${tw_body}");

                // Without this placeholder there is nowhere to put the generated body, so
                // publishing stops before any files are copied.
                if (bodyIndex == -1)
                {
                    throw new
                        ApplicationException("TechWriter was unable to create the " +
                        "HTML output due to the following error in the Page Template:" +
                        "\n\nMissing ${tw_body} placeholder." +
                        "\n\nThis problem is usually caused by an invalid Page Template.");
                }

                // The placeholder itself is dropped; head is everything before it and tail
                // everything after its 10 characters.
                string head = template.Substring(0, bodyIndex);

                string tail = template.Substring(bodyIndex + "${tw_body}".Length);

                // Copy supporting files.

                string filesFolder = Path.Combine(OutputFolder,
                    Path.GetFileNameWithoutExtension(FileName) + "_files");

                // Does nothing if the folder already exists, so repeated builds reuse it.
                Directory.CreateDirectory(filesFolder);
                CopyResource("TopTab.gif", filesFolder);
                CopyResource("BottomTab.gif", filesFolder);

                // The primary key GIF is copied only when the project's image folder holds the
                // matching marker image; the compositor GIFs, which content-model rows name, always.
                if (File.Exists(Path.Combine(imageFolder, "PrimaryKeyScreen.gif")))
                {
                    // Only the copy of this one image depends on a file in the image folder; the
                    // other resources are copied on every publish.
                    CopyResource("PrimaryKeyScreen.gif", filesFolder);
                }

                CopyResource("AllScreen.gif", filesFolder);
                CopyResource("ChoiceScreen.gif", filesFolder);
                CopyResource("SequenceScreen.gif", filesFolder);

                // Existing copies are deleted first because File.Copy without overwrite throws
                // when the destination exists.
                foreach (string imageFile in imageFiles)
                {
                    string destination = Path.Combine(filesFolder, Path.GetFileName(imageFile));

                    if (File.Exists(destination))
                    {
                        File.Delete(destination);
                    }

                    File.Copy(imageFile, destination);
                }

                // Generate HTML.

                temp = Path.GetTempFileName();
                // GetTempFileName creates a unique empty file; deleting it and creating a
                // directory under the same name gives a unique scratch folder, which finally
                // removes recursively.
                File.Delete(temp);
                Directory.CreateDirectory(temp);

                XsltArgumentList args = new XsltArgumentList();
                // Trial licenses pass "trial" and all others "full".
                args.AddParam("license", "", (license.LicenseType ==
                    LicenseType.Trial ? "trial" : "full"));
                args.AddParam("default", "", Path.GetFileName(FileName));
                args.AddParam("enableLinks", "", mIncludeLinks);
                args.AddParam("maxlevels", "", TocLevels);

                if (textMap != null)
                {
                    args.AddParam("tocText", "", textMap["ReferenceTableOfContents"]);
                    args.AddParam("indexText", "", textMap["ReferenceIndex"]);
                    args.AddParam("overviewText", "", textMap["ReferenceOverview"]);

                }

                // Only the folder's name is passed, so image references in the page are relative
                // to the page's own folder.
                args.AddParam("imageFolder", "", Path.GetFileName(filesFolder));

                Transform(input, "GenerateHtml.xslt", Path.Combine(temp, "techwriter.html"), args);

                // Write to output file.

                reader = new StreamReader(Path.Combine(temp, "techwriter.html"));

                // The first line is expected to end a DIV; everything up to and including the
                // first "</DIV>" (6 characters) is skipped.
                string line = reader.ReadLine();

                string buildFileName = FileName;

                writer = new StreamWriter(System.IO.Path.Combine(OutputFolder, buildFileName));

                int tocIndex = line.IndexOf("</DIV>");
                line = line.Substring(tocIndex + 6);

                // The snippet starts with <files>name</files> so that the pattern's tw_files group
                // captures the image folder name.
                StringWriter snipWriter = new StringWriter();

                snipWriter.Write("<files>");
                snipWriter.Write(Path.GetFileName(filesFolder));
                snipWriter.Write("</files>");

                // Lines are gathered into the snippet until one starting with the snip DIV;
                // StartsWith is case-sensitive here, unlike the regex.
                while (line != null && !line.Trim().StartsWith("<DIV class=\"snip\">"))
                {
                    snipWriter.Write(line);
                    snipWriter.Write("\r\n");

                    line = reader.ReadLine();
                }

                // The snip DIV's own opening part is dropped in the same way as the first line's.
                tocIndex = line.IndexOf("</DIV>");
                line = line.Substring(tocIndex + 6);

                // Lines before "<body" complete the snippet; the line holding "<body" is split so
                // the body tag and everything after go to the output file.
                while (line != null)
                {
                    if (line.Contains("<body"))
                    {
                        tocIndex = line.IndexOf("<body");
                        snipWriter.Write(line.Substring(0, tocIndex));
                        line = line.Substring(tocIndex);
                        break;
                    }

                    snipWriter.Write(line);
                    snipWriter.Write("\r\n");

                    line = reader.ReadLine();
                }

                // Match.Result treats the head as a replacement pattern, so ${tw_files},
                // ${tw_toc}, ${tw_title} and any other "$" substitution tokens in the template are
                // replaced from this match.
                String replacedHead = pattern.Match(snipWriter.ToString()).Result(head);

                writer.Write(replacedHead);

                // Copies the remaining transform output, from the body tag to the end, line by
                // line with CRLF endings.
                while (line != null)
                {
                    writer.Write(line);
                    writer.Write("\r\n");

                    line = reader.ReadLine();
                }

                // The same match fills the tail's placeholders.
                String replacedTail = pattern.Match(snipWriter.ToString()).Result(tail);

                writer.Write(replacedTail);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access errors are rethrown with the system message and guidance about the output
                // folder; the original exception is not attached.
                throw new
                    ApplicationException("TechWriter was unable to create the " +
                    "HTML output due to the following system error:" +
                    "\n\n" + ex.Message + "\n\nThis problem is usually caused by an " +
                    "invalid output folder. Please try a different output folder " +
                    "and try the build again.");
            }
            catch (IOException ex)
            {
                // Other IO errors, such as the output page being locked, are rethrown with
                // guidance to close the editor.
                throw new
                    ApplicationException("TechWriter was unable to create the " +
                    "HTML output due to the following system error:" +
                    "\n\n" + ex.Message + "\n\nThis problem is usually caused by having " +
                    "the page opened by an HTML editor. Please close your HTML editor " +
                    "and try the build again.");
            }
            finally
            {
                // Writer and reader are closed before the scratch folder is deleted, because the
                // reader still holds a file inside it open.
                if (writer != null)
                {
                    writer.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }

                if (temp != null)
                {
                    Directory.Delete(temp, true);
                }
            }
        }

        #endregion Public Methods
    }
}
