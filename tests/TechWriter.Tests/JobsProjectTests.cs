/*
 * Each test saves a project into its own temporary folder when it needs one, opens the real main
 * window through Run, and uses File menu items by their field names. Small handler factories
 * answer the save prompt or the file dialogs. The project the window holds is read back through
 * its private field, and saved files are reopened to check what was written.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.WebService;
using Jaltetor.TechWriter.Website;
using Xunit;
using static TechWriter.Tests.WindowDriver;

namespace TechWriter.Tests
{
    /// <summary>File menu project jobs, through the real main window.</summary>
    public class JobsProjectTests
    {
        /// <summary>
        /// Each instance gets a new folder, and xUnit builds one instance per test.
        /// </summary>
        private readonly string mFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "twjobs-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>A project (new or legacy) documenting Data/Schema/order.xsd, saved in the test folder.</summary>
        private string Shop(Project project, string name)
        {
            // The project may be a new TechWriterProject or a legacy kind; either one gets the
            // same XSD source before it is saved under name.
            project.Sources.Add(new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") });
            project.Save(Path.Combine(mFolder, name));
            return Path.Combine(mFolder, name);
        }

        /// <summary>Answers No when asked to save the untitled project the window starts with (showing the Sources tab marks it changed).</summary>
        private static bool DontSave(Form dialog) => AnswerMessage(dialog, "No");

        /// <summary>Answers the open dialog (File > Open Project) with path.</summary>
        private static Func<Form, bool> Open(string path) => d => DontSave(d) || Get<object>(d, "owner") is OpenFileDialog && AnswerFile(d, path);
        /// <summary>
        /// Only a save-file dialog is answered; every other dialog gets false.
        /// </summary>
        private static Func<Form, bool> SaveTo(string path) => d => Get<object>(d, "owner") is SaveFileDialog && AnswerFile(d, path);
        private static Project Current(MainForm form) => Get<Project>(form, "mProject");

        [Fact]
        public void NewProjectFromFileMenu()
        {
            Project first = null, second = null;
            Run(null, form =>
            {
                first = Current(form);
                Click(form, "mNewProjectItem");
                second = Current(form);
            }, DontSave);
            Assert.NotNull(first);
            // A different project object, with no sources, must replace the first one.
            Assert.NotSame(first, second);
            Assert.Empty(second.Sources);
        }

        [Fact]
        public void OpenProjectLoadsItsSources()
        {
            string path = Shop(TechWriterProject.Create(), "shop.techwriter");
            Project project = null;
            Run(null, form => { Click(form, "mOpenProjectItem"); project = Current(form); }, Open(path));
            Assert.Equal(path, project.Path);
            // Preview items come from the source's schema, so a non-empty list shows the source
            // was actually loaded, not just named.
            Assert.NotEmpty(project.Sources[0].GetPreviewItems());
        }

        [Fact]
        public void SaveAsksNameForNewProject()
        {
            string path = Path.Combine(mFolder, "new.techwriter");
            Project project = null;
            Run(null, form => { Click(form, "mSaveProjectItem"); project = Current(form); }, SaveTo(path));
            Assert.Equal(path, project.Path);
            Assert.False(project.IsDirty);
            Assert.NotNull(TechWriterProject.Open(path));
        }

        [Fact]
        public void SaveAsWritesNewFile()
        {
            string path = Shop(TechWriterProject.Create(), "shop.techwriter"), copy = Path.Combine(mFolder, "copy.techwriter");
            Project project = null;
            Run(path, form => { Click(form, "mSaveProjectAsItem"); project = Current(form); }, SaveTo(copy));
            Assert.Equal(copy, project.Path);
            Assert.Equal("Orders", TechWriterProject.Open(copy).Sources[0].Name);
        }

        [Fact]
        public void CloseProjectLeavesNone()
        {
            Project project = null;
            // No handler is passed: closing a saved, unchanged project must raise no dialog and
            // leave the window without a project.
            Run(Shop(TechWriterProject.Create(), "shop.techwriter"), form => { Click(form, "mCloseProjectItem"); project = Current(form); });
            Assert.Null(project);
            // Yes to saving a changed untitled project, then Cancel in the file dialog: the project stays open.
            Run(null, form => { Current(form).IsDirty = true; Click(form, "mCloseProjectItem"); project = Current(form); });
            Assert.NotNull(project);
        }

        [Fact]
        public void RecentProjectsReopenAfterRestart()
        {
            string path = Shop(TechWriterProject.Create(), "shop.techwriter");
            Run(null, form => Click(form, "mOpenProjectItem"), Open(path));
            Project project = null;
            Run(null, form =>
            {
                // Other classes' window runs may open projects of their own in between.
                Assert.Contains(path, new[] { 0, 1, 2, 3, 4 }.Select(i => form.Settings["RecentProject" + i]));
                // Click finds the recent-project entry by the path itself.
                Click(form, path);
                project = Current(form);
            }, DontSave);
            Assert.Equal(path, project.Path);
        }

        [Theory]
        [InlineData(".dbwriter")]
        [InlineData(".wswriter")]
        [InlineData(".wbwriter")]
        [InlineData(".xswriter")]
        public void EachLegacyKindOpensUpgraded(string extension)
        {
            // One legacy project is built per extension. The database kind has IncludeIndexes off
            // so that the layout check below has something to test.
            Project legacy = extension == ".dbwriter" ? new DatabaseProject { IncludeIndexes = false } : extension == ".wswriter" ? (Project)new WebServiceProject() : extension == ".xswriter" ? new SchemaProject() : new WebsiteProject();
            string file = Path.Combine(mFolder, "old" + extension);
            // Each legacy project is saved at version 8 with one HTML output, whose contents depth
            // the upgrade is expected to change.
            legacy.Version = 8;
            legacy.Outputs.Add(new HtmlOutput("Page", "old"));
            legacy.Save(file);
            Project project = null;
            Run(file, form => project = Current(form));
            Assert.IsType<TechWriterProject>(project);
            // The upgraded project takes the legacy file's name with the .techwriter extension.
            Assert.Equal(Path.ChangeExtension(file, ".techwriter"), project.Path);
            Assert.Equal(3, ((HtmlOutput)project.Outputs[0]).TocLevels);   // one level more: legacy projects had no contents
            if (legacy is DatabaseProject)   // its Include flags become the layout
                Assert.DoesNotContain(((TechWriterProject)project).DatabaseReferenceSettings.TableLayoutSettings, s => s.PropertyType == "Indexes");
        }
    }
}
