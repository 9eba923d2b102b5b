/*
 * Runs the program's executable in command-line mode as a child process through ProgramRunner,
 * then checks its exit code, its standard output and error, and the files it builds. Each test
 * gets a fresh folder and passes user settings that default to ProgramRunner.Settings("Trial").
 * Projects come from SaveProject, which other tests can reuse because it is internal static.
 * Database and mixed-source projects are instead assembled and saved in place before being built.
 * Database tests return early when their servers are absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.WebService;
using Xunit;

namespace TechWriter.Tests
{
    /// <summary>TechWriter2012.exe /commandline, each time with its own fresh user settings and project folder.</summary>
    public class ProgramTests
    {
        /// <summary>
        /// A unique temporary folder per test instance holds the project and everything it builds.
        /// </summary>
        private readonly string mFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "twproject-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>Saves a project in the test's folder: the Orders schema source (not loaded) and the given outputs.</summary>
        internal static string SaveProject(string folder, string schema = "order.xsd", params Output[] outputs)
        {
            var project = TechWriterProject.Create();
            project.Sources.Add(new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", schema) });
            // When no outputs are given, a single HTML output named Page writing shop.html is
            // added.
            project.Outputs.AddRange(outputs.Length > 0 ? outputs : new[] { new HtmlOutput("Page", "shop.html") });
            project.Save(Path.Combine(folder, "shop.techwriter"));
            return Path.Combine(folder, "shop.techwriter");
        }

        private static (int ExitCode, string Output, string Error) Build(string arguments, Dictionary<string, string> settings = null)
        {
            // Every call is prefixed with /commandline. The third argument is passed as null.
            return ProgramRunner.Run("TechWriter2012.exe", "/commandline " + arguments, null, settings ?? ProgramRunner.Settings("Trial"));
        }

        [Fact]
        public void CommandLineWithoutProjectPrintsUsage()
        {
            var result = Build("");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Usage: TechWriter2012Console projectFile", result.Error);
        }

        [Fact]
        public void CommandLineRefusesTrialNeverStarted()
        {
            // Settings with no argument, unlike the Trial settings Build uses by default, must
            // make the program refuse to run.
            var result = Build("project.techwriter", ProgramRunner.Settings());
            Assert.Equal(86, result.ExitCode);
            Assert.Contains("TechWriter 2012 Release 0.0 Build 0", result.Output);
            Assert.Contains("Your trial period has expired.", result.Error);
        }

        [Theory]
        [InlineData("missing.techwriter", 4, "Could not find file")]
        [InlineData("folder.techwriter", 5, "is denied")]
        [InlineData("plain.techwriter", 13, "appears to be corrupted")]
        public void CommandLineReportsProjectThatDoesNotOpen(string name, int exitCode, string message)
        {
            string path = Path.Combine(mFolder, name);
            // A directory created at the project path makes the program fail with access denied.
            if (exitCode == 5) Directory.CreateDirectory(path);
            // A file holding only an empty Project element exists but must be reported as
            // corrupted.
            if (exitCode == 13) File.WriteAllText(path, "<Project/>");
            var result = Build("\"" + path + "\"");
            Assert.Equal(exitCode, result.ExitCode);
            Assert.Contains("Unable to open the project.  ", result.Error);
            Assert.Contains(message, result.Error);
        }

        [Fact]
        public void CommandLineUnknownProjectTypeIsUnhandled()
        {
            var result = Build("project.txt");
            // -1 & 0xFF is 255, the exit code the process shows.
            Assert.Equal(-1 & 0xFF, result.ExitCode);   // -1 as the system reports it
            Assert.Contains("Unknown project type.", result.Error);
        }

        [Theory]
        [InlineData(true, "custom language file could not be loaded")]
        [InlineData(false, "custom stylesheet could not be loaded")]
        public void CommandLineRefusesCustomFileThatDoesNotLoad(bool language, string message)
        {
            string path = SaveProject(mFolder);
            var project = TechWriterProject.Open(path);
            // Points the project's language file or stylesheet at a file that does not exist.
            if (language) project.Language = Path.Combine(mFolder, "missing.xml");
            else project.OutputStyles = Path.Combine(mFolder, "missing.xsl");
            project.Save(path);
            var result = Build("\"" + path + "\"");
            Assert.Equal(4, result.ExitCode);
            Assert.Contains(message, result.Error);
        }

        [Fact]
        public void CommandLineRefreshRefusesSourceThatDoesNotLoad()
        {
            // missing.xsd does not exist, so refreshing the Orders source fails.
            var result = Build("\"" + SaveProject(mFolder, "missing.xsd") + "\" /refresh");
            Assert.Equal(55, result.ExitCode);
            Assert.Contains("Unable to refresh Orders", result.Error);
        }

        [Fact]
        public void CommandLineRefreshesSourcesThenBuildsAllOutputs()
        {
            // The switch is written in upper case here, so /REFRESH must be accepted regardless of
            // case.
            var result = Build("\"" + SaveProject(mFolder) + "\" /REFRESH");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Opening Orders", result.Output);
            Assert.Contains("TechWriter build successfully completed", result.Output);
            Assert.Contains("<table", File.ReadAllText(Path.Combine(mFolder, "shop.html")));
        }

        [Fact]
        public void CommandLineBuildsElementSubtopicWithALongName()
        {
            string path = SaveProject(mFolder);
            var project = TechWriterProject.Open(path);
            // Creates a user-defined element section from the default element settings, then gives
            // it a heading long enough to test that long names still build.
            LayoutSetting section = SchemaLayoutFactory.GetElementLayoutProperties()["UserDefined"].CreateSetting(SchemaLayoutFactory.GetDefaultElementSettings());
            section.UserDefined = section.Heading = "Notes on how the shop fills in this element and checks it before the parcel leaves the store";
            section.MakeSubtopic = true;   // Options: User Defined..., a nested subtopic of each element
            project.GetOutputSettings().OfType<SchemaReferenceSettings>().Single().ElementLayoutSettings.Add(section);
            project.Save(path);
            var result = Build("\"" + path + "\" /refresh");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains(section.Heading, File.ReadAllText(Path.Combine(mFolder, "shop.html")));
        }

        [Fact]
        public void CommandLineBuildsNamedOutputOnly()
        {
            // Only the output named in /build is generated; the other output's file must not
            // appear.
            var result = Build("\"" + SaveProject(mFolder, "order.xsd", new HtmlOutput("Page", "shop.html"), new HtmlOutput("Other", "other.html")) + "\" /build:Other");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Generating output Other", result.Output);
            Assert.True(File.Exists(Path.Combine(mFolder, "other.html")));
            Assert.False(File.Exists(Path.Combine(mFolder, "shop.html")));
        }

        [Fact]
        public void CommandLineReportsOutputNameNotFound()
        {
            var result = Build("\"" + SaveProject(mFolder) + "\" /build:Nope");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("Specified output type not found", result.Error);
        }

        [Fact]
        public void CommandLineReportsBuildError()
        {
            // The "?" in the output file name makes the build fail with the invalid-characters
            // message.
            var result = Build("\"" + SaveProject(mFolder, "order.xsd", new HtmlOutput("Page", "shop?.html")) + "\"");
            Assert.Equal(32, result.ExitCode);
            Assert.Contains("The output file name contains invalid characters.", result.Error);
        }

        [Fact]
        public void CommandLineBuildsDatabaseSourcesWithTheirColumnsIndexesAndTriggers()
        {
            var sources = new DatabaseSource[] { ProgramRunner.PostgreSql("Pg"), ProgramRunner.MySql("Maria") };
            // The test passes without checking anything unless both database servers are
            // reachable.
            if (sources.Contains(null)) return;   // needs the seeded servers of .ci/databases.sh
            var project = TechWriterProject.Create();
            project.Sources.AddRange(sources);
            DatabaseReferenceSettings layout = project.GetOutputSettings().OfType<DatabaseReferenceSettings>().Single();
            // Adds a Triggers section to tables and a References section to views, on top of the
            // default database layout.
            layout.TableLayoutSettings.Add(DatabaseLayoutFactory.GetTableLayoutProperties()["Triggers"].CreateSetting(DatabaseLayoutFactory.GetDefaultTableSettings()));
            ((DatabaseLayoutSetting)layout.TableLayoutSettings.Single(s => s.PropertyType == "Columns")).AddSetting(DatabaseLayoutPropertyType.Nullable, 20);   // Options: Required
            layout.ViewLayoutSettings.Add(DatabaseLayoutFactory.GetViewLayoutProperties()["References"].CreateSetting(DatabaseLayoutFactory.GetDefaultViewSettings()));
            project.Outputs.Add(new HtmlOutput("Page", "shop.html"));
            project.Save(Path.Combine(mFolder, "shop.techwriter"));
            Assert.Equal(0, Build("\"" + Path.Combine(mFolder, "shop.techwriter") + "\" /refresh").ExitCode);
            string html = File.ReadAllText(Path.Combine(mFolder, "shop.html"));
            foreach (string text in new[] { "varchar(40)", "People who order.", "big_orders", "order_count", "Trigger Before Insert and Update", "int unsigned", "enum('new','paid')" })
                Assert.Contains(text, html);
            // Each column type must appear once, not with its length repeated.
            Assert.DoesNotContain("(40)(40)", html);
            // Two matches are expected, one for each server.
            Assert.Equal(2, Regex.Matches(html, @">name</td><td[^>]*>varchar\(40\)</td><td[^>]*><p>Full name.</p></td><td[^>]*>Yes</td>").Count);
            Assert.Equal(2, Regex.Matches(html, @">total</td><td[^>]*>(numeric|decimal)\(10,2\)</td><td[^>]*></td><td[^>]*>No</td>").Count);
            Assert.Matches("customer_pkey</td><td[^>]*>Primary Key, Unique</td><td[^>]*>id</td>", html);
            // Splitting at the Maria anchor gives the Pg part and the Maria part. Each must show
            // its foreign key on both tables and link its view to the customer table.
            foreach (string source in html.Split(new[] { "name=\"Sources-Maria\"" }, StringSplitOptions.None))   // each server's foreign key on both its tables, primary side first, and view references
            {
                Assert.Equal(2, Regex.Matches(source, ">customer</td><td[^>]*>id</td><td[^>]*>orders</td><td[^>]*>customer_id</td>").Count);
                Assert.Matches(">Table</td><td[^>]*><a href=\"#Tables-[^\"]*-customer\">customer</a>", source);
            }
        }

        [Fact]
        public void CommandLineBuildsSchemaAndWebServiceSourcesOfAProjectNotRefreshed()
        {
            // Resolves a test data file under the Data folder beside the test binaries.
            string Data(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", file);
            var project = TechWriterProject.Create();
            project.Sources.AddRange(new Source[] { new XsdSource { Name = "Xsd", SchemaPath = Data("Schema/order.xsd") }, new XmlSource { Name = "Xml", SchemaPath = Data("Schema/order.xml") },
                new DtdSource { Name = "Dtd", SchemaPath = Data("Schema/book.dtd") }, new JsonSource { Name = "Json", SchemaPath = Data("Schema/order.json") },
                new WsdlSource { Name = "Wsdl", ServicePath = Data("WebService/orders.wsdl") }, new WadlSource { Name = "Wadl", ServicePath = Data("WebService/recipes.wadl") } });
            foreach (Source source in project.Sources)
            {
                source.CommentModel = CommentModel.LocationNotes;
                // Each source is loaded before saving, so the build runs without /refresh from the
                // content stored in the project.
                source.Load(project);
            }
            project.Outputs.Add(new HtmlOutput("Page", "shop.html"));
            project.Save(Path.Combine(mFolder, "shop.techwriter"));
            var result = Build("\"" + Path.Combine(mFolder, "shop.techwriter") + "\"");
            Assert.Equal(0, result.ExitCode);
            string page = File.ReadAllText(Path.Combine(mFolder, "shop.html"));
            // Names drawn from the DTD, WSDL and WADL sources must all reach the built page.
            Assert.All(new[] { "chapter", "PlaceOrder", "listRecipes", "deleteRecipe" }, name => Assert.Contains(name, page));
        }
    }
}
