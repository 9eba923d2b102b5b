/*
 * Tests a project built from one user-defined source whose four topics nest as Intro > Setup >
 * Usage, with Notes beside Intro. One test saves the project to a temp file, reopens it, compares
 * the two serialized XML forms, then builds the HTML output under a trial licence and checks that
 * each topic's text appears. The other test drives the source's editing page: it selects a node in
 * the topic tree, calls Demote, MoveUp or Promote, and checks the source's top-level Contents and
 * the topics' Subtopics lists. Guide makes fresh data for each test, so edits in one test can't
 * reach the other.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DevComponents.AdvTree;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Document;
using Xunit;

namespace TechWriter.Tests
{
    /// <summary>A trial licence, as the program holds before any purchase.</summary>
    internal class TrialLicense : IProductLicense
    {
        public string LicenseKey => null;
        public int LicenseVersion => 0;
        public bool Expired { get; set; }
        public string FeatureCodes { get; set; }
        public LicenseType LicenseType { get; set; } = LicenseType.Trial;
        public double TrialDays => 1;
        public string UserName { get; set; }
        public bool Cancelled { get; set; }
        public bool Update(ILicensedProduct product, string key, int version, string user, string productCode, string featureCodes, string supportExpires) => false;
    }

    public class ProjectTests
    {
        /// <summary>Guide: Intro > Setup > Usage, plus Notes at the top level.</summary>
        private static UserDefinedSource Guide()
        {
            var source = new UserDefinedSource { Name = "Guide" };
            foreach (string name in new[] { "Intro", "Setup", "Usage", "Notes" })
                source.Topics.Add(new DocumentTopic { TopicName = name, Contents = DocBookFragment.ParseXml("<para>" + name + " text</para>") });
            // Subtopics link topics by name: Intro holds Setup, Setup holds Usage, and only Intro
            // and Notes are listed as top-level Contents.
            source.Topics[0].Subtopics.Add("Setup");
            source.Topics[1].Subtopics.Add("Usage");
            source.Contents.AddRange(new[] { "Intro", "Notes" });
            return source;
        }

        private static string Xml(Project project)
        {
            var text = new StringBuilder();
            // Writing into a StringBuilder lets two projects be compared as plain strings.
            using (XmlWriter writer = XmlWriter.Create(text)) project.Serialize(writer);
            return text.ToString().Replace("<UserDefinedComments />", "");   // unset comment maps come back empty
        }

        [Fact]
        public void ProjectWithNestedTopicsRoundTripsAndBuildsHtmlPage()
        {
            // A random folder under the temp path gives each run its own project file and output.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "Guide.techwriter");
            TechWriterProject project = TechWriterProject.Create();
            project.Sources.Add(Guide());
            project.Outputs.Add(new HtmlOutput("Page", "guide"));
            project.Save(path);

            TechWriterProject opened = TechWriterProject.Open(path);
            // Equal XML shows that the save and open kept everything the project serializes.
            Assert.Equal(Xml(project), Xml(opened));

            Assert.True(opened.Build(new TrialLicense(), "Page", false));
            // The page is read as guide.html, matching the second argument given to HtmlOutput.
            string html = File.ReadAllText(Path.Combine(opened.OutputPath, "guide.html"));
            foreach (string text in new[] { "Intro text", "Setup text", "Usage text", "Notes text" })
                Assert.Contains(text, html);
        }

        [Fact]
        public void TopicTreeDemotesPromotesAndMovesTopics()
        {
            UserDefinedSource source = Guide();
            var page = new UserDefinedSourcePage(source);
            var tree = (AdvTree)page.Controls.Find("mTopicTree", true)[0];
            Dictionary<string, DocumentTopic> topics = DocumentTopic.ListToDictionary(source.Topics);

            // Top-level nodes follow Contents, so index 1 is Notes.
            tree.SelectedNode = tree.Nodes[1];            // Notes
            page.Demote();                                // under the previous sibling
            Assert.Equal(new[] { "Intro" }, source.Contents);
            Assert.Equal(new[] { "Setup", "Notes" }, topics["Intro"].Subtopics);

            page.MoveUp();
            Assert.Equal(new[] { "Notes", "Setup" }, topics["Intro"].Subtopics);

            page.Promote();                               // right after its old parent
            Assert.Equal(new[] { "Intro", "Notes" }, source.Contents);
            Assert.Equal(new[] { "Setup" }, topics["Intro"].Subtopics);

            // Setup has no previous sibling to go under, so Demote puts a "New topic" in its place
            // and nests Setup beneath it.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];   // Setup, a first child: demoting makes it a new topic's child
            page.Demote();
            Assert.Equal(new[] { "New topic" }, topics["Intro"].Subtopics);
            Assert.Equal(new[] { "Setup" }, DocumentTopic.ListToDictionary(source.Topics)["New topic"].Subtopics);
        }
    }
}
