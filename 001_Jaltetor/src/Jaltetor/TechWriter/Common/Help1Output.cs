/*
 * Builds a compiled HTML Help (.chm) file from the project's transformed XML. Publish works in a
 * temporary folder. It copies the bundled stylesheet and images and the project's images there,
 * runs GenerateHelp1.xslt into a single HTML stream, and splits that stream into topic files at
 * each snip marker. Alongside, it writes an HTML Help project (.hhp) that lists every file and
 * option. It then finds hhc.exe through the registry entry for hhw.exe, runs it to compile into
 * OutputFolder, and deletes the temporary folder whether or not the build succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing.Printing;
using System.Diagnostics;
using Microsoft.Win32;

namespace Jaltetor.TechWriter.Common
{
    public class Help1Output : Output
    {
        /// <summary>
        /// Both flags start true in the parameterless constructor and are read only by Publish,
        /// when it writes the [OPTIONS] and [WINDOWS] sections of the project file.
        /// </summary>
        private bool mIncludeIndex;
        private bool mIncludeSearch;

        /// <summary>
        /// Chains to the parameterless constructor first, so both include flags are already true
        /// when the name and file name are set.
        /// </summary>
        public Help1Output(string name, string fileName) : this()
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
            // Only the bare file name is kept and its extension is replaced, so "docs\Guide.xml"
            // becomes "Guide.chm".
            this.FileName = Path.GetFileNameWithoutExtension(fileName) + ".chm";
        }

        public Help1Output()
        {
            this.IncludeIndex = true;
            this.IncludeSearch = true;
        }

        public bool IncludeIndex
        {
            get { return this.mIncludeIndex; }
            set { this.mIncludeIndex = value; }
        }

        public bool IncludeSearch
        {
            get { return this.mIncludeSearch; }
            set { this.mIncludeSearch = value; }
        }

        public override string FileName
        {
            get
            {
                return base.FileName;
            }
            set
            {
                // Appends ".chm" when the name lacks it, compared case-insensitively: "Manual"
                // becomes "Manual.chm", "Manual.CHM" stays, and "Manual.txt" becomes
                // "Manual.txt.chm". The assignment below runs this setter again, which then finds
                // the extension and stops; null and empty names are stored unchanged.
                base.FileName = value;
                if (this.FileName != null && this.FileName.Length > 0 && !this.FileName.ToLower().EndsWith(".chm"))
                {
                    this.FileName += ".chm";
                }
            }
        }

        /// <summary>
        /// Resolves a topic file name taken from the transformed HTML against folder and rejects
        /// any name whose full path lands outside it, such as "..\x.html" or an absolute path. The
        /// separator appended to baseDir keeps a sibling folder like "C:\tmp\abc2" from passing as
        /// inside "C:\tmp\abc".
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
            RegistryKey hhweKey = null;
            StreamWriter writer = null;
            StreamReader reader = null;
            try
            {
                // GetTempFileName creates an empty file with a unique name; deleting it and
                // creating a directory under the same name gives a fresh working folder, which the
                // finally block removes with all its contents.
                path = Path.GetTempFileName();
                File.Delete(path);
                Directory.CreateDirectory(path);

                // Each file copied here is also listed under [FILES] below, the section of the
                // project file that names what the compiler packs into the .chm.
                Output.CopyResource("techwriter.css", path);
                Output.CopyResource("key.gif", path);
                Output.CopyResource("watermark.png", path);
                Output.CopyResource("TopTab.gif", path);
                Output.CopyResource("BottomTab.gif", path);
                Output.CopyResource("AllHelp1.gif", path);
                Output.CopyResource("ChoiceHelp1.gif", path);
                Output.CopyResource("SequenceHelp1.gif", path);

                XsltArgumentList args = new XsltArgumentList();
                // The stylesheet receives "trial" or "full" and the output styles as a navigable
                // node set.
                args.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");
                args.AddParam("styles", "", styles.CreateNavigator());
                Output.Transform(input, "GenerateHelp1.xslt", Path.Combine(path, "techwriter.html"), args);

                // The project file is written in order: [FILES], [OPTIONS], [WINDOWS],
                // [INFOTYPES]. It is closed before hhc.exe runs, so the compiler reads a complete
                // file.
                TextWriter projectFile = new StreamWriter(Path.Combine(path, "techwriter.hhp"));
                projectFile.WriteLine("[FILES]");
                projectFile.WriteLine(Path.Combine(path, "techwriter.css"));
                projectFile.WriteLine(Path.Combine(path, "key.gif"));
                projectFile.WriteLine(Path.Combine(path, "watermark.png"));
                projectFile.WriteLine(Path.Combine(path, "TopTab.gif"));
                projectFile.WriteLine(Path.Combine(path, "BottomTab.gif"));
                projectFile.WriteLine(Path.Combine(path, "AllHelp1.gif"));
                projectFile.WriteLine(Path.Combine(path, "ChoiceHelp1.gif"));
                projectFile.WriteLine(Path.Combine(path, "SequenceHelp1.gif"));

                // The project's images are packed beside the topics, which refer to them by name.
                foreach (string imageFile in Directory.GetFiles(imageFolder))
                {
                    string target = Path.Combine(path, Path.GetFileName(imageFile));
                    File.Copy(imageFile, target, true);
                    projectFile.WriteLine(target);
                }

                // The transform output is split line by line. A line beginning with the snip
                // marker opens a new topic file named by the DIV's text, and every line goes to
                // the file opened last. For example, '<DIV class="snip">a.html</DIV><h1>A</h1>'
                // opens a.html and writes '<h1>A</h1>' into it.
                reader = new StreamReader(Path.Combine(path, "techwriter.html"));
                string topicLine = reader.ReadLine();
                string defaultTopic = null;
                while (topicLine != null)
                {
                    if (topicLine.StartsWith("<DIV class=\"snip\">"))
                    {
                        if (writer != null)
                        {
                            writer.Close();
                        }

                        // i is just past the first '>' and j is at '</DIV>'; j + 6 skips the six
                        // characters of '</DIV>', so the rest of the marker line stays as topic
                        // content.
                        int i = topicLine.IndexOf(">") + 1;
                        int j = topicLine.IndexOf("</DIV>");
                        string topicFile = topicLine.Substring(i, j - i);
                        topicLine = topicLine.Substring(j + 6);
                        // The first topic ending in .html becomes the default topic and the
                        // window's home page; topics with other extensions are never chosen.
                        if (defaultTopic == null && topicFile.EndsWith(".html"))
                        {
                            defaultTopic = topicFile;
                        }

                        // Each topic is listed under [FILES] as it is opened, so the list matches
                        // the files actually written.
                        string topicPath = GetTopicPath(path, topicFile);
                        projectFile.WriteLine(topicPath);
                        writer = new StreamWriter(topicPath);
                    }
                    writer.WriteLine(topicLine);
                    topicLine = reader.ReadLine();
                }

                if (writer != null)
                {
                    writer.Close();
                }

                // The reader must be closed here, before the project file goes on, so the split
                // output is released well before the folder is deleted.
                reader.Close();

                projectFile.WriteLine("[OPTIONS]");
                projectFile.WriteLine("Title=" + title);
                projectFile.WriteLine("Binary TOC=Yes");
                projectFile.WriteLine("Compatibility=1.1 or later");
                // Only the compiled file points into OutputFolder; every working file stays in the
                // temporary folder.
                projectFile.WriteLine("Compiled file=" + Path.Combine(this.OutputFolder, this.FileName));
                projectFile.WriteLine("Default Window=MsdnHelp");
                projectFile.WriteLine("Default topic=" + defaultTopic);
                projectFile.WriteLine("Display compile progress=No");
                projectFile.WriteLine("Error log file=techwriter.log");

                if (this.mIncludeSearch)
                {
                    projectFile.WriteLine("Full-text search=Yes");
                }

                // idx stays empty when the index is off, which leaves the index field of the
                // window definition blank.
                string idx = "";
                if (this.mIncludeIndex)
                {
                    projectFile.WriteLine("Index file=techwriter.hhk");
                    idx = "techwriter.hhk";
                }

                projectFile.WriteLine("Language=0x409 English (United States)");
                projectFile.WriteLine("Contents file=techwriter.hhc");

                projectFile.WriteLine("");
                projectFile.WriteLine("[WINDOWS]");
                // The window's button flags take one of two fixed values, the second when
                // full-text search is on.
                string buttons = "0x42120";
                if (this.mIncludeSearch)
                {
                    buttons = "0x62520";
                }
                
                // WriteLine with a format argument fills {0} with the button flags. A null default
                // topic, when no .html topic was found, concatenates as nothing.
                projectFile.WriteLine("MsdnHelp=\"" +
                    title + "\",\"techwriter.hhc\",\"" + idx + "\",\"" + defaultTopic + "\",\"" + defaultTopic + "\",,,,,{0},220,0x387e,[86,51,872,558],,,,,,,0", buttons);
                projectFile.WriteLine("");
                projectFile.WriteLine("[INFOTYPES]");
                projectFile.Close();

                // Find the path for the HTML Help Workshop
                hhweKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\hhw.exe");
                if (hhweKey != null)
                {
                    // hhc.exe is looked for in the folder held by the key's Path value.
                    string hhc = Path.Combine((string)hhweKey.GetValue("Path"), "hhc.exe");
                    Process process = new Process();
                    process.EnableRaisingEvents = false;
                    process.StartInfo.FileName = hhc;
                    process.StartInfo.Arguments = String.Format("\"{0}\"", Path.Combine(path, "techwriter.hhp"));
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.UseShellExecute = false;
                    // Standard error is drained asynchronously while standard output is read to
                    // the end, so neither pipe can fill up and stall the compiler before
                    // WaitForExit returns.
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.Start();
                    process.BeginErrorReadLine();
                    process.StandardOutput.ReadToEnd();

                    process.WaitForExit();
                    int exitCode = process.ExitCode;
                    // The code treats exit code 1 as success; any other value is reported as a
                    // compiler error.
                    if (exitCode != 1)
                    {
                        throw new InvalidOperationException("TechWriter was unable to create the HTML Help file due to a compiler error.\n\nThis problem is usually caused by having the file open for viewing. Please close the HTML Help file and try the build again.");
                    }
                }
                else
                {
                    // Without the registry entry nothing is compiled and the build fails with this
                    // message.
                    throw new InvalidOperationException("Unable to build '" + this.Name + "' output.\n\nIn order to create HTML Help Files you must first install the\nHTML Help Workshop SDK. Visit http://www.vendor.example/htmlhelp\nfor download details.");
                }
                
            }
            finally
            {
                // Open streams are closed before the recursive delete, because files still held
                // open inside the temporary folder would stop it from being removed.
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

                // The registry key is released however the build ended.
                if (hhweKey != null)
                {
                    hhweKey.Close();
                }
            }
        }
    }
}
