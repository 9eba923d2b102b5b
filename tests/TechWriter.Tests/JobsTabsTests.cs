/*
 * Exercises the Filters, Annotations and Options tabs end to end. Each test writes a small project
 * file into its own temp folder and opens it in the real main window through WindowDriver.Run. It
 * then drives controls by field name and by calling their protected handlers through reflection.
 * The steps run on the window's UI thread. An optional dialog callback answers only the dialog
 * type it recognises and returns false for the rest, so the driver answers those. Most tests
 * reopen the saved project, or read the built outputs, after the window has closed to check what
 * was kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.Win.C1Editor;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.XmlEditor;
using Xunit;
using static TechWriter.Tests.WindowDriver;

namespace TechWriter.Tests
{
    /// <summary>The Filters, Annotations and Options tabs, through the real main window.</summary>
    public class JobsTabsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own randomly named
        /// folder. The folder is created here so that Save can write into it, and built outputs
        /// such as shop.html and shop.xml land next to the project file.
        /// </summary>
        private readonly string mFile = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "twtabs-" + Guid.NewGuid().ToString("N"))).FullName, "shop.techwriter");

        /// <summary>
        /// Writes a new project with one XSD source over the order.xsd copied beside the test
        /// assembly, adds the given annotations to that source, and returns mFile. Calling it again
        /// overwrites the same file.
        /// </summary>
        private string Shop(params Annotation[] annotations)
        {
            var project = TechWriterProject.Create();
            var source = new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") };
            source.Annotations.AddRange(annotations);
            project.Sources.Add(source);
            project.Save(mFile);
            return mFile;
        }

        /// <summary>
        /// Switching tabs is done by setting the tab control's SelectedTab to the item found by
        /// field name, so page names must match the form's fields.
        /// </summary>
        private static void Tab(MainForm form, string page) => Get<SuperTabControl>(form, "mMainTabs").SelectedTab = Get<SuperTabItem>(form, page);
        private static AnnotateTab Annotate(MainForm form) => Get<AnnotateTab>(form, "mAnnotateTab");
        private static AdvTree Topics(MainForm form) => Get<AdvTree>(Annotate(form), "mContentsTree");
        /// <summary>
        /// Calls a non-public instance method by name with one argument. The tests use it to raise
        /// OnNodeMouseClick and OnClick as a real mouse click would.
        /// </summary>
        private static void Protected(object target, string method, object args) => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new[] { args });

        /// <summary>Edit > Find (scope as given), then Find Next once.</summary>
        private static string Find(MainForm form, string text, int scope = 0)
        {
            // The click must leave the find dialog reachable in the Annotations tab's mFindDialog
            // field without blocking, because the next lines keep running on this thread to fill
            // it in.
            Click(form, "mFindItem");
            var find = Get<FindDialog>(Annotate(form), "mFindDialog");
            Get<TextBox>(find, "mTextBox").Text = text;
            // Scope is an index into the dialog's scope list. The project-wide search test passes
            // 1 and expects the match in a topic other than the one shown.
            Get<ComboBox>(find, "mScopeList").SelectedIndex = scope;
            Click(find, "mFindButton");
            var editor = Get<C1Editor>(Get<XmlEditorControl>(Annotate(form), "mXmlEditor"), "mEditor");
            // The result is whatever the editor selected after Find Next, so an empty string means
            // nothing was matched.
            return editor.Text.Substring(editor.SelectionStart, editor.SelectionLength);
        }

        [Fact]
        public void FiltersTabHidesFilteredTopics()
        {
            // The dialog callback reads pattern each time a dialog opens, so changing it between
            // Add and Edit makes the second dialog enter a different pattern.
            string pattern = "order";
            Run(Shop(), form =>
            {
                var filters = Get<FilterTab>(form, "mFilterTab");
                Tab(form, "mFilterPage");
                // Add opens AddFilterDialog, which the callback fills with an element exclude
                // filter for the current pattern. The order topic must then be gone from the
                // contents tree.
                Click(filters, "&Add...");
                Tab(form, "mAnnotatePage");
                Assert.Null(Topics(form).FindNodeByText("order"));
                Tab(form, "mFilterPage");
                // Edit and Remove act on the selected list item, so the first filter is selected
                // again after each tab switch.
                Get<ListView>(filters, "mFilterList").Items[0].Selected = true;
                pattern = "item*";
                Click(filters, "&Edit...");
                Tab(form, "mAnnotatePage");
                // Editing the filter to item* brings order back and hides item, so the edited
                // pattern replaces the old one rather than adding a second filter.
                Assert.NotNull(Topics(form).FindNodeByText("order"));
                Assert.Null(Topics(form).FindNodeByText("item"));
                Tab(form, "mFilterPage");
                Get<ListView>(filters, "mFilterList").Items[0].Selected = true;
                Click(filters, "&Remove");
                Tab(form, "mAnnotatePage");
                Assert.NotNull(Topics(form).FindNodeByText("item"));
                // Nothing was saved during the run, so the add, edit and remove must have left the
                // project dirty.
                Assert.True(Get<Project>(form, "mProject").IsDirty);
            }, d =>
            {
                // Returning false for any other dialog hands it back to the driver's default
                // answer.
                if (!(d is AddFilterDialog dialog)) return false;
                dialog.ItemType = "Elements";
                dialog.FilterType = FilterType.Exclude;
                dialog.Pattern = pattern;
                Click(dialog, "mOkayButton");
                return true;
            });
        }

        [Fact]
        public void FindSearchesOnThroughTheProjectTopics()
        {
            Run(Shop(), form =>
            {
                Tab(form, "mAnnotatePage");
                // The lower-case query finds "Quantity", so the search ignores case. The tree
                // selection moves to the topic holding the match, and that topic's Tag is a Topic.
                Assert.Equal("Quantity", Find(form, "quantity", 1));
                Assert.Equal("Topic", Topics(form).SelectedNode.Tag.GetType().Name);
            });
        }

        [Fact]
        public void MismatchedAnnotationsAreRemappedAndRemoved()
        {
            // Neither gone nor lost names an element of the schema, so both annotations load as
            // mismatched and the window opens on that node.
            Shop(new Annotation("Elements", "gone", "Description") { Text = "Kept" }, new Annotation("Elements", "lost", "Description") { Text = "Dropped" });
            Run(mFile, form =>
            {
                Assert.Equal("Mismatched Annotations", Topics(form).SelectedNode.Text);
                var grid = Get<AnnotationGrid>(Annotate(form), "mListingGrid");
                // Edit on the grid's current row opens RemapAnnotationDialog, which the callback
                // answers with the order element. Remove then drops the other annotation. The
                // final check shows that Kept was remapped and Dropped was removed.
                Click(grid, "mEditButton");
                Click(grid, "mRemoveButton");
                Click(form, "mSaveProjectItem");
            }, d =>
            {
                if (!(d is RemapAnnotationDialog)) return false;
                // The target is chosen by Name rather than by index, so it is the order element
                // whatever order the list is in.
                Get<ListBox>(d, "mItems").SelectedItem = Get<ListBox>(d, "mItems").Items.Cast<IDescribable>().First(i => i.Name == "order");
                Click(d, "OK");
                return true;
            });
            // Reopening from disk must find one annotation: the remapped one, now named order,
            // with its text kept.
            Assert.Equal("order:Kept", string.Join(",", TechWriterProject.Open(mFile).Sources[0].Annotations.Select(a => a.ItemName + ":" + a.Text)));
        }

        [Fact]
        public void MismatchedAnnotationsListAFunctionParameterOnlyWhenItIsGone()
        {
            // Null when no database source can be made. The test then returns and passes without
            // checking anything.
            var source = ProgramRunner.PostgreSql("Shop");
            if (source == null) return;   // needs the seeded server of .ci/databases.sh
            var project = TechWriterProject.Create();
            source.Load(project);
            // The function is matched by name prefix, and its full loaded name is used so that
            // both annotations point at that function.
            string function = source.Functions.Single(f => f.Name.StartsWith("order_count")).Name;
            source.Annotations.Add(new Annotation("Parameters", "cid", "Functions", function, "Description") { Text = "Customer" });
            source.Annotations.Add(new Annotation("Parameters", "gone", "Functions", function, "Description") { Text = "Gone" });
            project.Sources.Add(source);
            project.Save(mFile);
            Run(mFile, form =>
            {
                Assert.Equal("Mismatched Annotations", Topics(form).SelectedNode.Text);
                // The node's Tag is an array of annotation lists. The first list must hold only
                // the gone annotation, so the cid annotation was matched to an existing parameter.
                Assert.Equal("gone", ((List<Annotation>[])Topics(form).SelectedNode.Tag)[0].Single().ItemName);
            });
        }

        [Fact]
        public void OptionsTabKeepsChangedOption()
        {
            // Set by the dialog callback to the two layout sections that Move Up swaps. It is
            // compared with their saved order once the window has closed.
            string[] order = null;
            Run(Shop(), form =>
            {
                // Saving first clears the dirty flag, so the assertion that follows measures only
                // what opening the Options tab does.
                Click(form, "mSaveProjectItem");
                Tab(form, "mOptionsPage");
                Assert.False(Get<Project>(form, "mProject").IsDirty);   // the tab binding its boxes is no change
                var tree = Get<AdvTree>(Get<OptionsTab>(form, "mOptionsTab"), "mOptionTree");
                foreach (var (page, box) in new[] { ("General", "mOmitDocumentSummary"), ("Complex Types", "mMergeComplexTypeTopics"), ("Simple Types", "mMergeSimpleTypeTopics") })
                {
                    // Raising the tree's click handler shows the options page held in the node's
                    // Tag, and that page's check box is then clicked the same way. Each box must
                    // mark the project dirty. Each is saved before the next, so every check starts
                    // clean.
                    Protected(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(tree.FindNodeByText(page), MouseButtons.Left, 1, 0, 0));
                    Protected(Get<CheckBox>(tree.FindNodeByText(page).Tag, box), "OnClick", EventArgs.Empty);
                    Assert.True(Get<Project>(form, "mProject").IsDirty, box + " click not reported");
                    Click(form, "mSaveProjectItem");
                }
                Node node = tree.FindNodeByText("XML Schema");
                Assert.Equal(new[] { "Elements", "Attributes", "Complex Types", "Simple Types" }, node.Nodes.Cast<Node>().Select(n => n.Text));
                Protected(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                Protected(Get<CheckBox>(node.Tag, "mIncludePrefixOnObjects"), "OnClick", EventArgs.Empty);
                Assert.True(Get<Project>(form, "mProject").IsDirty);
                // The element layout's Advanced Options: every section's options shown, then Move Up on the second-to-last.
                Protected(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(tree.FindNodeByText("Elements"), MouseButtons.Left, 1, 0, 0));
                // Advanced opens LayoutDialog, which the callback below handles. The save that
                // follows stores both the prefix option and the layout changes.
                Click(Get<LayoutControl>(tree.FindNodeByText("Elements").Tag, "mTopicLayout"), "mAdvancedButton");
                Click(form, "mSaveProjectItem");
            }, d =>
            {
                if (!(d is LayoutDialog)) return false;
                var grid = Get<DataGridView>(d, "mLayoutGrid");
                var sections = Get<List<LayoutSetting>>(d, "mSettings");
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Making a row current shows that section's options control in the splitter's
                    // second panel, and the checks below read it from there.
                    grid.CurrentCell = row.Cells[0];
                    // A grid section's heading box starts where its tick box ends, so a typed heading is seen whole.
                    var options = Get<SplitContainer>(d, "mLayoutSplitter").Panel2.Controls[0];
                    if (options is LayoutGridControl)
                        Assert.True(Get<CheckBox>(options, "mOverrideHeader").Right <= Get<TextBox>(options, "mHeaderBox").Left);
                    // The heading box takes text only while its override is ticked.
                    if (options is LayoutSectionControl || options is LayoutListControl || options is LayoutGridControl)
                        Assert.Equal(Get<CheckBox>(options, "mOverrideHeader").Checked, Get<TextBox>(options, "mHeaderBox").Enabled);
                }
                // row2 is the second-to-last row. With six rows, row2 is 4, and order holds
                // section 4's type and then section 3's, which is their order after Move Up.
                int row2 = grid.Rows.Count - 2;
                order = new[] { sections[row2].PropertyType, sections[row2 - 1].PropertyType };
                grid.CurrentCell = grid.Rows[row2].Cells[0];
                Click(d, "mUpButton");
                var shown = Get<SplitContainer>(d, "mLayoutSplitter").Panel2.Controls[0];
                // After Move Up the moved section sits at row2 - 1 in the settings list, and the
                // shown heading box must still be bound to that section object.
                Assert.Same(sections[row2 - 1], Get<TextBox>(shown, "mHeaderBox").DataBindings[0].DataSource);
                // An override ticked, typed and unticked leaves the default heading.
                Get<CheckBox>(shown, "mOverrideHeader").Checked = true;
                Get<TextBox>(shown, "mHeaderBox").Text = "TempDef";
                Get<CheckBox>(shown, "mOverrideHeader").Checked = false;
                Click(d, "mOkayButton");
                return true;
            });
            // Read back from disk: the prefix option stayed set, and the sections at Count - 3 and
            // Count - 2 are in the recorded swapped order. No section has a heading, user-defined
            // name or comment tag, which are the three nulls, so the typed TempDef was not kept.
            var settings = TechWriterProject.Open(mFile).GetOutputSettings().OfType<SchemaReferenceSettings>().Single();
            Assert.True(settings.IncludePrefixOnObjects);
            Assert.Equal(order, settings.ElementLayoutSettings.Skip(settings.ElementLayoutSettings.Count - 3).Take(2).Select(s => s.PropertyType));
            Assert.All(settings.ElementLayoutSettings, s => Assert.Equal(new string[3], new[] { s.Heading, s.UserDefined, s.CommentTagName }));
        }

        [Fact]
        public void UserDefinedSectionAddedOnTheOptionsTabIsNestedUnderEachElementAndOpensAlone()
        {
            var project = TechWriterProject.Open(Shop());
            // A DocBook output is added so that the build at the end writes shop.xml beside the
            // project, for the XPath check.
            project.Outputs.Add(new DocBookOutput("Book", "shop"));
            project.Save(mFile);
            // Filled on the UI thread and checked after Run returns, once the window has closed.
            string text = null, node = null;
            bool refused = false;
            Run(mFile, form =>
            {
                Tab(form, "mOptionsPage");
                var tree = Get<AdvTree>(Get<OptionsTab>(form, "mOptionsTab"), "mOptionTree");
                Protected(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(tree.FindNodeByText("Elements"), MouseButtons.Left, 1, 0, 0));
                // Clicking the UserDefined button on the element layout opens
                // LayoutUserDefinedDialog, handled by the callback. By the time the click returns,
                // refused must already be set.
                Protected(Get<LayoutControl>(tree.FindNodeByText("Elements").Tag, "mTopicLayout").Controls.Find("UserDefined", true).Single(), "OnClick", EventArgs.Empty);
                Assert.True(refused);
                Click(form, "mSaveProjectItem");
                Tab(form, "mAnnotatePage");
                // The first child of the order topic must be the new subtopic, named after the
                // section's heading.
                Topics(form).SelectedNode = Topics(form).FindNodeByText("order").Nodes[0];
                node = Topics(form).SelectedNode.Text;
                text = Editor(form).Text;
                Click(form, "mBuildProjectItem");
            }, d =>
            {
                if (!(d is LayoutUserDefinedDialog)) return false;
                var section = Get<LayoutUserDefinedControl>(d, "mLayoutControl");
                // The dialog's steps are posted with BeginInvoke, so they run from the dialog's
                // own message loop after the callback has returned true.
                d.BeginInvoke((Action)(() =>
                {
                    Click(d, "mOkayButton");   // a blank name is refused with the dialog's message, which the driver answers
                    // A dialog still visible after OK with an empty name shows that the name was
                    // refused.
                    refused = d.Visible;
                    Get<TextBox>(section, "mNameBox").Text = Get<TextBox>(section, "mHeaderBox").Text = "Purpose";
                    // MakeSubtopic makes the section a child topic of each element instead of a
                    // part of the element's page.
                    Get<CheckBox>(section, "mMakeSubtopic").Checked = true;
                    Click(d, "mOkayButton");
                }));
                return true;
            });
            // Exactly one UserDefined section must have been saved, and the next line checks its
            // name, heading and subtopic flag together.
            var purpose = TechWriterProject.Open(mFile).GetOutputSettings().OfType<SchemaReferenceSettings>().Single().ElementLayoutSettings.Single(s => s.PropertyType == "UserDefined");
            Assert.Equal(new object[] { "Purpose", "Purpose", true }, new object[] { purpose.UserDefined, purpose.Heading, purpose.MakeSubtopic });
            Assert.Equal("Purpose", node);
            // Lines are trimmed and blank ones dropped, so the subtopic's editor text must come
            // down to one heading line that names the element.
            Assert.Equal(new[] { "Purpose: order" }, text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
            var book = new System.Xml.XmlDocument();
            book.Load(Path.Combine(Path.GetDirectoryName(mFile), "shop.xml"));
            // The XPath finds the title "Purpose: order", goes up two levels and takes that
            // element's title child, which must be the order element's title. This shows the
            // subtopic is nested in the element's section.
            Assert.Equal("order Element", book.SelectSingleNode("//*[local-name()='title'][.='Purpose: order']/../../*[local-name()='title']").InnerText);
        }

        private static C1Editor Editor(MainForm form) => Get<C1Editor>(Get<XmlEditorControl>(Annotate(form), "mXmlEditor"), "mEditor");
        /// <summary>
        /// Setting SelectedText on the editor's inner text box inserts at the caret, as typed keys
        /// would.
        /// </summary>
        private static void Type(MainForm form, string text) => Get<TextBox>(Editor(form), "mBox").SelectedText = text;

        [Fact]
        public void TextTypedIntoAnEmptyDescriptionWithSubscriptAndFieldsIsSavedAndBuilt()
        {
            var project = TechWriterProject.Open(Shop());
            // HTML and PDF outputs are added so that the build writes shop.html and shop.pdf for
            // the checks after the run.
            project.Outputs.AddRange(new Output[] { new HtmlOutput("Page", "shop"), new PdfOutput("Pdf", "shop") });
            project.Save(mFile);
            Run(mFile, form =>
            {
                Tab(form, "mAnnotatePage");
                Topics(form).SelectedNode = Topics(form).FindNodeByText("item");
                Click(form, "mCurrentDateShortItem");
                Type(form, " H2O p ");
                int end = Editor(form).SelectionStart;
                // The caret ends after the typed " H2O p ", so end - 1 is the last space, end - 4
                // is O and end - 5 is the 2, which becomes the subscript.
                Editor(form).Select(end - 5, 1);
                Click(form, "mSubscriptItem");
                // The selection collapses back to the end so that the fields follow the typed
                // text.
                Editor(form).Select(end, 0);
                Click(form, "mPageNumberItem");
                Type(form, " of ");
                Click(form, "mPageCountItem");
                Click(form, "mDocumentTitleItem");
                Click(form, "mSaveProjectItem");
                Click(form, "mBuildProjectItem");
            });
            // The saved annotation keeps each field as a twfield processing instruction and the 2
            // as a DocBook subscript, all in typing order.
            Assert.Equal("<para xmlns=\"http://docbook.org/ns/docbook\"><?twfield name=\"short-date\" description=\"Current Date (Short Format)\"?> H<subscript>2</subscript>O p <?twfield name=\"page-number\" description=\"Current Page Number\"?> of "
                + "<?twfield name=\"page-count\" description=\"Page Count\"?><?twfield name=\"document-title\" description=\"Document Title\"?></para>", TechWriterProject.Open(mFile).Sources[0].Annotations.Single().Xml.InnerXml);
            string folder = Path.GetDirectoryName(mFile), date = DateTime.Now.ToShortDateString();
            // In HTML the page-number and page-count fields render as nothing, leaving two spaces
            // before "of", and the title field gives shop.
            Assert.Contains(date + " H<sub>2</sub>O p  of shop", File.ReadAllText(Path.Combine(folder, "shop.html")));
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(folder, "shop.pdf")))
            {
                var letters = pdf.GetPages().SelectMany(page => page.Letters).ToList();
                // In the PDF the fields render as a page number and the real page count, followed
                // by the title.
                Assert.Matches(Regex.Escape(date) + @" H2O p \d+ of " + pdf.NumberOfPages + "shop", string.Concat(letters.Select(l => l.Value)));
                // Finds the first three letters in a row that spell H2O, so the 2 can be compared
                // with the H before it.
                int h = Enumerable.Range(0, letters.Count - 2).First(i => letters[i].Value + letters[i + 1].Value + letters[i + 2].Value == "H2O");
                Assert.True(letters[h + 1].PointSize < letters[h].PointSize && letters[h + 1].Location.Y < letters[h].Location.Y);   // lowered
            }
        }

        [Fact]
        public void SelectAllAndDeleteActInTheEditor()
        {
            Run(Shop(), form =>
            {
                Tab(form, "mAnnotatePage");
                Topics(form).SelectedNode = Topics(form).FindNodeByText("order");
                Click(form, "mSelectAllItem");
                Assert.Equal("An order.", Editor(form).Text.Substring(Editor(form).SelectionStart, Editor(form).SelectionLength));   // the caret's region
                int at = Editor(form).Text.IndexOf("An order.");
                // Selects the three characters "An " of the order description and deletes them,
                // which leaves "order.".
                Editor(form).Select(at, 3);
                Click(form, "mDeleteItem");
                Click(form, "mSaveProjectItem");
            });
            Assert.Equal("<para xmlns=\"http://docbook.org/ns/docbook\">order.</para>", TechWriterProject.Open(mFile).Sources[0].Annotations.Single(a => a.ItemName == "order").Xml.InnerXml);
        }

        [Fact]
        public void RestoreDefaultTextUndoesTheEdit()
        {
            Run(Shop(), form =>
            {
                Tab(form, "mAnnotatePage");
                Topics(form).SelectedNode = Topics(form).FindNodeByText("order");
                Type(form, "Big ");
                // Remove Annotation must drop the typed "Big " from the editor, and the saved file
                // must not contain it either.
                Click(form, "mRemoveAnnotationItem");
                Assert.DoesNotContain("Big", Editor(form).Text);
                Click(form, "mSaveProjectItem");
            });
            Assert.DoesNotContain("Big", File.ReadAllText(mFile));
        }

        [Fact]
        public void AnnotationEditedWithFormatAndTableMenusIsSaved()
        {
            string saved = null;
            Run(Shop(), form =>
            {
                Tab(form, "mAnnotatePage");
                Topics(form).SelectedNode = Topics(form).FindNodeByText("order");
                // Insert Table opens InsertTableDialog, whose OK the callback presses with the
                // dialog's default values.
                Click(form, "mInsertTableItem");
                // Find with the default scope selects "order." in the description, so Bold applies
                // to that word and Bullets to its paragraph.
                Assert.Equal("order.", Find(form, "order."));
                Click(form, "mBoldItem");
                Click(form, "mBulletsItem");
                // Each delete runs with the caret at the same offset, one past the end of the
                // nine-character "An order.".
                int cell = Editor(form).Text.IndexOf("An order.") + 10;
                foreach (string item in new[] { "mDeleteRowsItem", "mDeleteColumnsItem", "mDeleteTableItem" })
                {
                    Editor(form).Select(cell, 0);
                    Click(form, item);
                    Click(form, "mSaveProjectItem");
                    // The table markup from the saved file is recorded after each step. After
                    // Delete Table there is no match, which leaves an empty entry, and that empty
                    // entry is the double bar at the end of the expected string.
                    saved += Regex.Match(File.ReadAllText(mFile), "<thead.*?</tbody>").Value + "|";
                }
            }, d =>
            {
                if (!(d is InsertTableDialog)) return false;
                Click(d, "OK");
                return true;
            });
            // After deleting rows the table has three rows of two cells, after deleting columns
            // three rows of one cell, and after deleting the table nothing.
            Assert.Equal("<thead /><tbody><tr><td /><td /></tr><tr><td /><td /></tr><tr><td /><td /></tr></tbody>|<thead /><tbody><tr><td /></tr><tr><td /></tr><tr><td /></tr></tbody>||", saved);
            Assert.Equal("<itemizedlist xmlns=\"http://docbook.org/ns/docbook\"><listitem><para>An <emphasis role=\"strong\">order.</emphasis></para></listitem></itemizedlist>",
                TechWriterProject.Open(mFile).Sources[0].Annotations.Single(a => a.ItemName == "order").Xml.InnerXml);
        }

        [Fact]
        public void FiltersTabButtonsShowBesideTheList()
        {
            Run(Shop(), form =>
            {
                Tab(form, "mFilterPage");
                var filters = Get<FilterTab>(form, "mFilterTab");
                // Each button must lie wholly inside the tab's client area and to the right of the
                // list. The button's text names the one that fails.
                foreach (Button button in new[] { "mAddButton", "mEditButton", "mRemoveButton" }.Select(name => Get<Button>(filters, name)))
                    Assert.True(filters.ClientRectangle.Contains(button.Bounds) && button.Left > Get<ListView>(filters, "mFilterList").Right, button.Text);
            });
        }

        [Fact]
        public void PrintTopicPrintsTheWholeTopicPageAfterPageToThePdfPrinter()
        {
            // The CUPS PDF printer (cups-pdf) writes each job into ~/PDF; 80 annotated lines take more than a page.
            var folder = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"));
            // One second of slack, so that a PDF written in the same second as the start still
            // counts as newer.
            DateTime start = DateTime.Now.AddSeconds(-1);
            string notes = string.Concat(Enumerable.Range(1, 80).Select(i => "<para>Order note " + i + ".</para>"));
            Run(Shop(new Annotation("Elements", "order", "Description") { Xml = DocBookFragment.ParseXml(notes) }), form =>
            {
                Tab(form, "mAnnotatePage");
                Topics(form).SelectedNode = Topics(form).FindNodeByText("order");
                // Print opens the print dialog, which the callback recognises by its title and
                // confirms.
                Click(form, "mPrintItem");
            }, d =>
            {
                if (d.Text != "Print") return false;
                Click(d, "OK");
                return true;
            });
            FileInfo pdf = null;
            // Polls every half second, at most 60 times, for any PDF in the folder written after
            // start.
            for (int i = 0; i < 60 && pdf == null; i++, System.Threading.Thread.Sleep(500))
                pdf = folder.Exists ? folder.GetFiles("*.pdf").FirstOrDefault(f => f.LastWriteTime > start) : null;
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.FullName))
            {
                string text = string.Join(" ", document.GetPages().Select(p => p.Text));
                Assert.True(document.NumberOfPages > 1);
                // Every numbered note must appear, and so must the element's own description, so
                // the whole topic was printed.
                Assert.All(Enumerable.Range(1, 80), i => Assert.Contains("Order note " + i + ".", text));
                Assert.Contains("An order.", text);
            }
        }
    }
}
