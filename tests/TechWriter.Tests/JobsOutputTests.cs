/*
 * Each test saves a small annotated project into its own temporary folder, then passes it to Run
 * with two lambdas: one clicks controls of the window, the other answers each dialog those clicks
 * raise. Afterwards the test checks the files on disk, or project state that was captured from
 * inside the window. Dialog handlers pick their answer by dialog type, title or message text, and
 * return false for dialogs they leave alone. Private controls are reached by field name through
 * Get, or found by searching the control tree with Find, so the tests depend on the window's field
 * and control names. Results reach the assertions through locals that the lambdas assign.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;
using static TechWriter.Tests.WindowDriver;

namespace TechWriter.Tests
{
    /// <summary>Output tab, Build menu and annotation export/import, through the real main window.</summary>
    public class JobsOutputTests
    {
        /// <summary>
        /// Each instance gets a new folder, and xUnit builds one instance per test, so tests never
        /// see each other's files. Tests that set no output folder look for build results beside
        /// shop.techwriter here.
        /// </summary>
        private readonly string mFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "twout-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>A saved project documenting Data/Schema/order.xsd, with a cover page annotation.</summary>
        private string Shop(params Output[] outputs) => Save(new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") }, outputs);

        /// <summary>
        /// Adds one element annotation to the first source and one cover-page annotation to the
        /// project itself, then saves. The export/import theory rewrites the cover text "Spring
        /// catalogue", and the output and export tests look for "Spring order".
        /// </summary>
        private string Save(Source source, params Output[] outputs)
        {
            var project = TechWriterProject.Create();
            project.Sources.Add(source);
            project.Sources[0].Annotations.Add(new Annotation("Elements", "order", "Description") { Xml = DocBookFragment.ParseXml("<para>Spring order</para>") });
            project.Annotations.Add(new Annotation("CoverPage", "", "TopSection") { Xml = DocBookFragment.ParseXml("<para>Spring catalogue</para>") });
            project.Outputs.AddRange(outputs);
            project.Save(Path.Combine(mFolder, "shop.techwriter"));
            return Path.Combine(mFolder, "shop.techwriter");
        }

        /// <summary>
        /// Checks the direct children of root first, then recurses into each child in order. It
        /// returns null when nothing matches, and callers rely on that null to tell whether a
        /// wizard page is showing.
        /// </summary>
        private static T Find<T>(Control root, Func<T, bool> match) where T : Control =>
            root.Controls.OfType<T>().FirstOrDefault(match) ?? root.Controls.Cast<Control>().Select(c => Find(c, match)).FirstOrDefault(c => c != null);

        /// <summary>
        /// The caption must match exactly, including the &amp; mnemonic, as in "&amp;Next &gt;". A
        /// missing button throws a NullReferenceException.
        /// </summary>
        private static void Press(Form form, string text) => Find<Button>(form, b => b.Text == text).PerformClick();
        /// <summary>
        /// Only a message box yields text. Any other dialog gives null, which the handlers read as
        /// a file or folder dialog.
        /// </summary>
        private static string Message(Form dialog) => dialog.GetType().Name == "MessageBoxForm" ? Get<string>(dialog, "msgbox_text") : null;

        /// <summary>Answers a folder dialog with path, as if browsed to and accepted.</summary>
        private static bool AnswerFolder(Form dialog, string path)
        {
            // The dialog form keeps the component that showed it in a private field. Only a
            // FolderBrowserDialog owner is answered; every other dialog gets false.
            var owner = Get<object>(dialog, "owner") as FolderBrowserDialog;
            if (owner == null) return false;
            // Setting the private field makes SelectedPath report path once the dialog closes with
            // OK.
            typeof(FolderBrowserDialog).GetField("selectedPath", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(owner, path);
            dialog.DialogResult = DialogResult.OK;
            return true;
        }

        private static bool AddOutput(Form wizard, string type)
        {
            // Items[type] looks an item up by its key, so the wizard's list must key each output
            // kind by its type name, for example "HtmlOutput". The first ListView found is used.
            Find<ListView>(wizard, l => true).Items[type].Selected = true;
            Press(wizard, "&Finish");
            // Always returns true, so the handler reports the wizard as answered.
            return true;
        }

        /// <summary>
        /// Selects the Output page of the main tab strip through private fields, the same as
        /// clicking the tab.
        /// </summary>
        private static void ShowOutputTab(MainForm form) =>
            Get<DevComponents.DotNetBar.SuperTabControl>(form, "mMainTabs").SelectedTab = Get<DevComponents.DotNetBar.SuperTabItem>(form, "mOutputPage");

        // Each kind starts as its format does and shows (a regex over its text; the PDF's words, each page with the trial mark; the
        // web site's pages together) topics, annotated text and picture, styles and trial mark; the PDF draws picture and emphasis.
        [Theory]
        [InlineData("PdfOutput", "shop.pdf", "%PDF", "(?s)^(?=.*Contents)(?=.*ItemType)(?=.*Spring order)")]
        [InlineData("Help1Output", "shop.chm", "ITSF", "")]
        [InlineData("HtmlOutput", "shop.html", "<!DOCTYPE", "(?s)^(?=.*font-size: 18pt)(?=.*<a href=\"#[^\"]+\">ItemType</a>)(?=.*Spring order)(?=.*Also the <i>bar</i> here\\.)(?=.*<img[^>]+shop_files/)(?=.*unregistered trial version)")]
        [InlineData("WebOutput", "shop.html", "<!DOCTYPE", "(?s)^(?=.*<div class=\"nav\">)(?=.*Spring order)(?=.*unregistered trial version)")]
        [InlineData("RtfOutput", "shop.doc", "{\\rtf1", "(?s)^(?=.*Spring order)(?=.*\\\\trowd.*\\\\cellx)(?=(.*created with the trial version){2})")]
        [InlineData("DocBookOutput", "shop.xml", "<?xml", "(?s)^(?!.*<section[^>]* role=)(?=.*fileref=\"shop_files/)(?=.*>Spring order<)(?=.*<note>.*trial version)")]
        public void OutputTabAddsEachKindIntoAFolderAndItsBuildItemBuildsIt(string type, string file, string start, string shows)
        {
            // The project is opened as an object so its annotation can be rewritten with richer
            // markup before the window loads it.
            var project = TechWriterProject.Open(Shop());
            // Puts a 40x20 bitmap into the project's image cache. The returned name becomes the
            // fileref below, and the PDF check later looks for an image of exactly 40 by 20
            // samples. d holds the DocBook namespace declaration that each paragraph carries.
            string picture = project.ImageCache.PutImage(new System.Drawing.Bitmap(40, 20), "pic.png", "Imported Images"), folder = Path.Combine(mFolder, "out"), d = " xmlns='http://docbook.org/ns/docbook'";
            // As the annotation editor saves them.
            project.Sources[0].Annotations[0].Xml = DocBookFragment.ParseXml("<para" + d + ">Spring order</para><para" + d + ">A <emphasis role='strong'>big </emphasis><emphasis>slanted </emphasis><link linkend='http://example.com/'>site</link>.</para><para" + d + ">See <link linkend='Elements.Orders#order'>order</link></para>"
                + "<para" + d + ">Also <link linkend='Nowhere.Nothing#x'>the <emphasis>bar</emphasis> here</link>.</para><para" + d + "><mediaobject><imageobject><imagedata fileref='" + picture + "'/></imageobject></mediaobject></para>");
            // Saving is required because Run opens the project from its path, not from this
            // object.
            project.Save(project.Path);
            // The add button opens the output wizard, which AddOutput answers with this case's
            // type. The browse button's folder dialog is answered with folder. Finally the Build
            // menu item named after the new output builds it.
            Run(project.Path, form =>
            {
                ShowOutputTab(form);
                var tab = Get<OutputTab>(form, "mOutputTab");
                Click(tab, "mAddButton");
                Click(tab, "mFolderBrowseButton");
                Click(form, "Build " + Get<Project>(form, "mProject").Outputs[0].Name);
            }, d => d is OutputWizard ? AddOutput(d, type) : AnswerFolder(d, folder));
            // file names the main output inside the browsed folder, for example shop.pdf for
            // PdfOutput.
            string path = Path.Combine(folder, file), text = File.ReadAllText(path);
            // A leading byte order mark is stripped so that text outputs can be compared with
            // their expected signature.
            Assert.StartsWith(start, text.TrimStart('\uFEFF'));
            if (type == "PdfOutput")
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
                {
                    // Each page's words are joined with spaces. Every page must carry the trial
                    // mark, and the regex below then runs on the extracted text instead of the PDF
                    // bytes.
                    string[] pages = pdf.GetPages().Select(page => string.Join(" ", page.GetWords().Select(w => w.Text))).ToArray();
                    Assert.All(pages, page => Assert.Contains("Trial Version", page));
                    text = string.Join(" ", pages);
                    var letters = pdf.GetPages().SelectMany(p => p.Letters).ToList();
                    // The letters are concatenated to find the annotated sentence. Offsets 0, 2, 6
                    // and 14 pick the "A", the "b" of "big", the "s" of "slanted" and the "s" of
                    // "site". Their fonts must therefore be regular, bold, oblique, and regular
                    // again once the emphasis ends.
                    int at = string.Concat(letters.Select(l => l.Value)).IndexOf("A big slanted site.");
                    // Everything up to the last '+' of a font name is split off, so subset
                    // prefixes don't affect the comparison.
                    Assert.Equal("DejaVu Sans|DejaVu Sans,Bold|DejaVu Sans Oblique,Italic|DejaVu Sans", string.Join("|", new[] { 0, 2, 6, 14 }.Select(i => letters[at + i].FontName.Split('+').Last())));
                    Assert.Contains(pdf.GetPages().SelectMany(p => p.GetImages()), i => i.WidthInSamples == 40 && i.HeightInSamples == 20);
                }
            // The web site spreads topics over several pages, so every .html file in the folder is
            // read together.
            if (type == "WebOutput")
                text = string.Concat(Directory.GetFiles(folder, "*.html").Select(File.ReadAllText));
            // Each pattern is a set of lookaheads from the start under (?s), so every fragment
            // must occur somewhere, in any order. A (?!...) lookahead forbids a fragment instead;
            // the DocBook pattern uses one against sections with a role attribute. The empty Help1
            // pattern matches any text, which leaves that case to the ITSF signature check.
            Assert.Matches(shows, text);
            // Every picture the page names is beside it; every DocBook linkend names an id of the document.
            if (type == "HtmlOutput")
                Assert.All(Regex.Matches(text, "<img[^>]+src=\"([^\"]+)").Cast<Match>(), m => Assert.True(File.Exists(Path.Combine(folder, m.Groups[1].Value)), m.Value));
            if (type == "DocBookOutput")
                Assert.All(Regex.Matches(text, "linkend=\"([^\"]+)").Cast<Match>(), m => Assert.Contains("xml:id=\"" + m.Groups[1].Value + "\"", text));
        }

        [Fact]
        public void XpsBuildFailureReachesTheProgramsErrorHandler()
        {
            // The XPS output is built alone. Run is expected to throw a plain Exception that wraps
            // a BackgroundException and whose message names the PresentationFramework assembly.
            string shop = Shop(new XpsOutput("XPS", "shop"));
            var error = Assert.Throws<Exception>(() => Run(shop, form => Click(form, "Build XPS")));
            Assert.IsType<BackgroundException>(error.InnerException);
            Assert.Contains("PresentationFramework", error.Message);
        }

        [Fact]
        public void CustomStylesheetIsCheckedThenStylesBuildAllWhichAddsTheMissingOutput()
        {
            // rejected stays null until the invalid-stylesheet message appears, and the handler
            // uses it to pick which file to answer next.
            string shop = Shop(), styles = Path.Combine(mFolder, "styles.xsl"), rejected = null;
            // The solution folder is the parent of the build output folder. The style sheet kept
            // with the sources is copied with 18pt changed to 27pt, so the built page shows which
            // sheet was used.
            var solution = new DirectoryInfo(ProgramRunner.OutputFolder).Parent.FullName;
            File.WriteAllText(styles, File.ReadAllText(Path.Combine(solution, "001_Jaltetor", "src", "Jaltetor", "TechWriter", "Common", "OutputStyles.xsl")).Replace("18pt", "27pt"));
            Project project = null;
            Run(shop, form =>
            {
                ShowOutputTab(form);
                var tab = Get<OutputTab>(form, "mOutputTab");
                // The button is clicked twice. The first file dialog gets order.xml, which is
                // refused as a style sheet; the second gets the edited copy.
                Click(tab, "mOutputStylesButton");
                Click(tab, "mOutputStylesButton");
                // The project has no outputs, so Build All brings up the output wizard, which is
                // answered with an HTML output.
                Click(form, "mBuildProjectItem");
                project = Get<Project>(form, "mProject");
            }, d =>
            {
                // The title test must come before the null-message test because the rejection is
                // itself a message box. Any other message box is left unanswered with false.
                if (d is OutputWizard) AddOutput(d, "HtmlOutput");
                else if (d.Text == "Invalid Style Sheet File") { rejected = Message(d); return false; }
                else if (Message(d) == null) return AnswerFile(d, rejected == null ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xml") : styles);
                else return false;
                return true;
            });
            // The rejection compares the root element found in order.xml with the one a style
            // sheet needs.
            Assert.Contains("should be called stylesheet not order", rejected);
            Assert.Equal(styles, project.OutputStyles);
            Assert.Contains("font-size: 27pt", File.ReadAllText(Path.Combine(mFolder, "shop.html")));
        }

        [Fact]
        public void BuildPreferencesChooseWhatBuildAllBuilds()
        {
            // Two outputs are defined; the preferences below leave only the first, the HTML page,
            // checked.
            string shop = Shop(new HtmlOutput("Page", "shop"), new DocBookOutput("Book", "shop"));
            int asked = 0;
            Run(shop, form =>
            {
                // The preferences dialog is answered first: show-dialog is turned on, the second
                // output is unchecked, and the choice is saved. Because show-dialog is now on,
                // Build All shows the BuildDialog again. That second answer turns show-dialog off
                // and starts the build.
                Click(form, "mBuildPreferences");
                Click(form, "mBuildProjectItem");
            }, d =>
            {
                if (!(d is BuildDialog)) return false;
                // asked counts the dialogs so the two answers differ, and it must end at 2.
                if (asked++ == 0)
                {
                    Find<CheckBox>(d, c => c.Name == "mShowDialog").Checked = true;
                    Find<CheckedListBox>(d, c => true).SetItemChecked(1, false);
                    Press(d, "Save");
                }
                else
                {
                    Find<CheckBox>(d, c => c.Name == "mShowDialog").Checked = false;
                    Press(d, "Start Build");
                }
                return true;
            });
            Assert.Equal(2, asked);
            Assert.True(File.Exists(Path.Combine(mFolder, "shop.html")));
            // The unchecked DocBook output must not have written shop.xml.
            Assert.False(File.Exists(Path.Combine(mFolder, "shop.xml")));
        }

        /// <summary>Steps through the export wizard: sources, options (format and comment model), location, export.</summary>
        private static string Export(Form wizard, string format, string model, string location)
        {
            // Selects every source before moving on to the options page.
            Press(wizard, "Select All");
            Press(wizard, "&Next >");
            // Only a visible radio button with the format's caption is taken. model, when given,
            // picks the comment model on the same page.
            Find<RadioButton>(wizard, r => r.Text == format && r.Visible).Checked = true;
            if (model != null) Find<RadioButton>(wizard, r => r.Text == model).Checked = true;
            Press(wizard, "&Next >");
            Find<TextBox>(wizard, t => t.Name == "mLocationBox").Text = location;
            Press(wizard, "&Next >");
            Press(wizard, "Start Export");
            // The result and message labels are joined, so callers can test how the result starts
            // and still see the details when it fails.
            string result = Find<Label>(wizard, l => l.Name == "mResultLabel").Text + " " + Find<Label>(wizard, l => l.Name == "mMessageLabel").Text;
            Press(wizard, "&Finish");
            return result;
        }

        [Theory]
        [InlineData("Comma-Delimited", null, "notes.csv", "Autumn\n\ncatalogue")]   // a blank line inside a quoted field is kept
        [InlineData("XML", "XHTML", "notes.xml", "Autumn catalogue")]
        public void ExportedAnnotationsImportBack(string format, string model, string name, string autumn)
        {
            string shop = Shop(), file = Path.Combine(mFolder, name), exported = null, imported = null;
            Project project = null;
            Run(shop, form =>
            {
                Click(form, "mExportItem");
                // Between export and import the file is edited outside the window: the cover text
                // is replaced with autumn. For CSV that value holds a blank line,
                // "Autumn\n\ncatalogue".
                File.WriteAllText(file, File.ReadAllText(file).Replace("Spring catalogue", autumn));
                Click(form, "mImportItem");
                project = Get<Project>(form, "mProject");
            }, d =>
            {
                if (d is ExportWizard) exported = Export(d, format, model, file);
                else if (d is ImportWizard)
                {
                    // The import wizard reads the edited file, and its three further pages keep
                    // their defaults.
                    Find<TextBox>(d, t => t.Name == "mLocationBox").Text = file;
                    Press(d, "&Next >");
                    Press(d, "&Next >");
                    Press(d, "&Next >");
                    Press(d, "Start Import");
                    imported = Find<Label>(d, l => l.Name == "mMessageLabel").Text;
                    Press(d, "&Finish");
                }
                else return false;
                return true;
            });
            Assert.StartsWith("Export successfully completed.", exported);
            Assert.Equal("All annotations successfully imported.", imported);
            // Only the cover-page annotation is checked, because its text is the one the edit
            // changed.
            Assert.Contains(autumn, project.Annotations.Single(a => a.ItemType == "CoverPage").Xml.ToString());
        }
    
        [Theory]
        [InlineData("xsd", "XML Comments")]
        [InlineData("pg", "Plain Text")]
        public void ExportWritesTheSourcesOwnFormat(string kind, string model)
        {
            var pg = ProgramRunner.PostgreSql("Shop");
            if (kind == "pg" && pg == null) return;   // needs the seeded server of .ci/databases.sh
            // The XSD case uses the shared Shop project. The PostgreSQL case saves the database
            // source with the same two annotations.
            string shop = kind == "xsd" ? Shop() : Save(pg);
            // The XSD export writes a folder of merged schemas, so location is a folder and
            // order.xsd is read from inside it. The SQL export writes a single script file.
            string location = Path.Combine(mFolder, kind == "xsd" ? "merged" : "notes.sql"), result = null;
            // The handler returns true only for the export wizard, and only after Export has
            // produced a result.
            Run(shop, form => Click(form, "mExportItem"), d => d is ExportWizard && (result = Export(d, kind == "xsd" ? "XSDs with merged annotations" : "SQL script that updates annotations", model, location)) != null);
            Assert.StartsWith("Export successfully completed.", result);
            string text = File.ReadAllText(kind == "xsd" ? Path.Combine(location, "order.xsd") : location);
            Assert.Contains(kind == "xsd" ? "Spring order" : "People who order.", text);
            Assert.True(kind == "xsd" || text.Contains("COMMENT ON DATABASE " + pg.DatabaseName + " IS"));   // the database's name, not the source's
            // A last array parameter keeps the closing parenthesis; the view of another schema with the same name is not mixed in.
            Assert.True(kind == "xsd" || text.Contains("\"tagged\"(\"varchar\"[]) IS") && !text.Contains("\"big_orders\".\"x\""));
        }

        /// <summary>Sources tab Add... picks WSDL, types Data/WebService/shop.wsdl, merges its imported schemas, finishes.</summary>
        private static bool AddWsdl(Form wizard)
        {
            // BeginInvoke queues the steps on the wizard's UI thread and returns at once. The
            // handler therefore returns true while the steps run later, with the wizard showing.
            wizard.BeginInvoke((Action)(() =>
            {
                var list = Get<ListBox>(Get<object>(wizard, "mAddSourcePage"), "mTypeList");
                list.SelectedItem = list.Items.Cast<SourceType>().First(t => t.Name == "Web Service Definition (WSDL)");
                // Presses Next at most nine times and stops once Next is disabled. On each page
                // the WSDL file box, the merge choice and the verify button are filled or pressed
                // only when that page shows them.
                for (int step = 0; step < 9 && Get<Button>(wizard, "mNextButton").Enabled; step++)
                {
                    Get<Button>(wizard, "mNextButton").PerformClick();
                    var file = Find<TextBox>(wizard, t => t.Name == "mWsdlFile");
                    if (file != null) file.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "WebService", "shop.wsdl");
                    var merge = Find<RadioButton>(wizard, r => r.Name == "mMergeTogether");
                    if (merge != null) merge.Checked = true;
                    Find<Button>(wizard, b => b.Name == "mVerifyButton")?.PerformClick();
                }
                // Finish is pressed when it is enabled and Cancel otherwise, so the wizard closes
                // either way.
                Get<Button>(wizard, Get<Button>(wizard, "mFinishButton").Enabled ? "mFinishButton" : "mCancelButton").PerformClick();
            }));
            return true;
        }

        [Fact]
        public void WsdlExportMergesAnnotationsIntoTheSchemaItImports()
        {
            string location = Path.Combine(mFolder, "merged"), result = null;
            // A null path starts the window with an untitled project.
            Run(null, form =>
            {
                Click(Get<Control>(form, "mSourceTab"), "mAddButton");
                // Single requires the wizard to have added exactly one source.
                var wsdl = (Jaltetor.TechWriter.WebService.WsdlSource)Get<Project>(form, "mProject").Sources.Single();
                // The element is found by its local name "order", and the annotation is keyed by
                // its full Name.
                wsdl.Annotations.Add(new Annotation("Elements", wsdl.Elements.Single(e => e.LocalName == "order").Name, "Description") { Xml = DocBookFragment.ParseXml("<para>Spring order</para>") });
                Click(form, "mExportItem");
            }, d => d is SourceWizard ? AddWsdl(d) : d is ExportWizard && (result = Export(d, "XSDs with merged annotations", "XML Comments", location)) != null);
            Assert.StartsWith("Export successfully completed.", result);
            // The annotation must end up in the imported schema, which is written under Schema in
            // the export folder.
            Assert.Contains("Spring order", File.ReadAllText(Path.Combine(location, "Schema", "order.xsd")));
        }

        [Fact]
        public void CustomStylesheetStylesThePdfAndRtfHeadings()
        {
            // A single Build All builds both the PDF and the RTF output.
            string shop = Shop(new PdfOutput("PDF", "shop"), new RtfOutput("Word", "shop")), styles = Path.Combine(mFolder, "styles.xsl");
            var solution = new DirectoryInfo(ProgramRunner.OutputFolder).Parent.FullName;
            // The regex replaces the whole body of the Heading1 attribute set, keeping its opening
            // through $1 and its close through $2. The new body sets Courier New, italic, bold,
            // 22pt and #AA0000.
            File.WriteAllText(styles, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(Path.Combine(solution, "001_Jaltetor", "src", "Jaltetor", "TechWriter", "Common", "OutputStyles.xsl")),
                "(?s)(\"Heading1\">).*?(</xsl:attribute-set)", "$1<xsl:attribute name='font-family'>Courier New</xsl:attribute><xsl:attribute name='font-style'>italic</xsl:attribute><xsl:attribute name='font-weight'>bold</xsl:attribute><xsl:attribute name='font-size'>22pt</xsl:attribute><xsl:attribute name='color'>#AA0000</xsl:attribute>$2"));
            Run(shop, form =>
            {
                ShowOutputTab(form);
                Click(Get<OutputTab>(form, "mOutputTab"), "mOutputStylesButton");
                Click(form, "mBuildProjectItem");
            }, d => AnswerFile(d, styles));
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(mFolder, "shop.pdf")))
                Assert.Contains(pdf.GetPages().SelectMany(p => p.Letters), l => l.FontName.Contains("Mono") && l.FontName.Contains("Oblique") && l.PointSize == 22 && l.Color.ToRGBValues() == (0.667, 0, 0));
            string rtf = File.ReadAllText(Path.Combine(mFolder, "shop.doc"));
            // RTF sizes are in half points, so 22pt becomes \fs44. The backreference \1 makes the
            // heading use the font number that the font table gives Courier New, and
            // \red170\green0\blue0 is the colour table entry for #AA0000.
            Assert.Matches(@"\\f(\d)\\fswiss Courier New;[\s\S]*\\red170\\green0\\blue0;[\s\S]*\\f\1\\fs44\\b\\i \\cf\d ", rtf);
        }

        [Fact]
        public void OutputRenamedInItsSettingsMarksTheProjectChangedAndIsListedAndSavedUnderItsNewName()
        {
            // The two outputs have different settings editors: the HTML output shows a name box
            // and the PDF output a property grid.
            string shop = Shop(new HtmlOutput("Page", "shop"), new PdfOutput("PDF", "shop"));
            Run(shop, form =>
            {
                ShowOutputTab(form);
                var tab = Get<OutputTab>(form, "mOutputTab");
                var list = Get<DataGridView>(tab, "mOutputGrid");
                var settings = Get<Panel>(tab, "mBuildOptionsPanel");
                var project = Get<Project>(form, "mProject");
                // Saving first clears IsDirty, so the rename alone must set it again.
                Click(form, "mSaveProjectItem");
                list.CurrentCell = list.Rows[0].Cells[0];
                Assert.False(project.IsDirty);
                // The first control of the settings panel holds the editor for the selected row.
                Get<TextBox>(settings.Controls[0], "mNameBox").Text = "Guide";
                Assert.True(project.IsDirty);
                // The property grid of the other kinds commits a typed value through its grid entry.
                list.CurrentCell = list.Rows[1].Cells[0];
                GridItem name = Get<GridItem>(settings.Controls[0], "root_grid_item").GridItems[0].GridItems["Name"];
                // SetValue is called through reflection on the grid entry's runtime type, with the
                // new name and a null second argument.
                name.GetType().GetMethod("SetValue").Invoke(name, new object[] { "Manual", null });
                // The grid and the Build menu must both show the new names before the project is
                // saved.
                Assert.Equal(new object[] { "Guide", "Manual" }, list.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                var build = Get<ToolStripMenuItem>(form, "mBuildMenu").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
                Assert.Contains("Build Guide", build);
                Assert.Contains("Build Manual", build);
                Click(form, "mSaveProjectItem");
            });
            // Reopening from disk checks that the new names were saved, in order.
            Assert.Equal(new[] { "Guide", "Manual" }, TechWriterProject.Open(shop).Outputs.Select(o => o.Name));
        }

        [Fact]
        public void OutputFolderTypedInTheBoxIsWhereTheBuildWrites()
        {
            string shop = Shop(new HtmlOutput("Page", "shop")), folder = Path.Combine(mFolder, "typed");
            Run(shop, form =>
            {
                ShowOutputTab(form);
                var box = Get<TextBox>(Get<OutputTab>(form, "mOutputTab"), "mFolderTextBox");
                // The box is focused first, and SelectAll makes the first typed character replace
                // the existing path.
                box.Focus();
                box.SelectAll();
                // A keystroke reaches the box only while it has the focus.
                foreach (char key in folder)
                    if (box.Focused) box.SelectedText = key.ToString();
                Click(form, "Build Page");
            });
            Assert.True(File.Exists(Path.Combine(folder, "shop.html")));
            // A folder that cannot be made (access denied) is reported, and the window stays.
            var messages = new List<string>();
            // The second run sets the project's output path to a folder under /sys. Every dialog's
            // message is recorded and the dialog is left unanswered.
            Run(shop, form => { Get<Project>(form, "mProject").OutputPath = "/sys/twout"; Click(form, "mBuildProjectItem"); }, d => { messages.Add(Message(d)); return false; });
            Assert.Contains(messages, m => m != null && m.StartsWith("TechWriter was unable to create your output path"));
        }

        [Fact]
        public void BuildOfAnUnsavedProjectStopsWhenItsSaveIsCancelled()
        {
            var messages = new List<string>();
            Project project = null;
            Run(null, form =>
            {
                // An untitled project with a source, as the Sources tab leaves it; then an output added on the Output tab.
                project = Get<Project>(form, "mProject");
                // The source is added straight to the project, and UpdateUI makes the window pick
                // it up.
                project.Sources.Add(new XsdSource { Name = "Orders", SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") });
                form.UpdateUI();
                ShowOutputTab(form);
                Click(Get<OutputTab>(form, "mOutputTab"), "mAddButton");
                // Building an untitled project asks to save it first. Every dialog after the
                // wizard is recorded and refused, so the save never happens.
                Click(form, "Build " + project.Outputs[0].Name);
            }, d =>
            {
                if (d is OutputWizard) return AddOutput(d, "HtmlOutput");
                // Dialogs that are not message boxes, such as the save file dialog, are recorded
                // as "file dialog", so no entry is null when StartsWith runs below.
                messages.Add(Message(d) ?? "file dialog");
                return false;
            });
            Assert.Null(project.Path);
            Assert.Contains("Project must be saved before it can be built. Would you like to save the project and continue?", messages);
            // The absence of any "Output folder" message shows the build stopped before choosing
            // where to write.
            Assert.DoesNotContain(messages, m => m.StartsWith("Output folder"));
        }
    }
}
