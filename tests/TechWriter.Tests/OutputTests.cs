using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace TechWriter.Tests
{
    /// <summary>What each output makes of a project, built through TechWriterProject.Build as the program does.</summary>
    public class OutputTests
    {
        /// <summary>Builds Data/Schema/order.xsd, its order element annotated with a picture, into output; returns the file.</summary>
        static string Build(Output output)
        {
            TechWriterProject project = TechWriterProject.Create();
            XsdSource source = new XsdSource { Name = "Orders", CommentModel = CommentModel.LocationNotes, SchemaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", "order.xsd") };
            project.Sources.Add(source);
            source.Load(project);
            string picture = project.ImageCache.PutImage(new Bitmap(4, 4), "pic.png", "Imported Images");
            source.Annotations.Add(new Annotation("Elements", source.Elements.Single(e => e.LocalName == "order").Name, "Description") { Xml = DocBookFragment.ParseXml(
                "<para xmlns='http://docbook.org/ns/docbook'>Spring order</para><mediaobject xmlns='http://docbook.org/ns/docbook'><imageobject><imagedata fileref='" + picture + "'/></imageobject></mediaobject>") });
            return Build(project, output);
        }

        /// <summary>Saves project with output in a new folder, opens it again and builds it there with the trial licence; returns the file.</summary>
        internal static string Build(TechWriterProject project, Output output)
        {
            project.Outputs.Add(output);
            project.Save(Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "shop.techwriter"));
            project = TechWriterProject.Open(project.Path);
            Assert.True(project.Build(new TrialLicense(), output.Name, false));
            return Path.Combine(project.OutputPath, output.FileName);
        }

        [Fact]
        public void HtmlPageHoldsTopicsWithStylesImagesAndTrialMark()
        {
            string file = Build(new HtmlOutput("Page", "guide"));
            string html = File.ReadAllText(file);
            Assert.Matches("<a href=\"#[^\"]+\">ItemType</a>", html);
            Assert.Contains("Spring order", html);
            Assert.Contains("font-size: 18pt", html);
            Assert.Equal(1, Directory.GetFiles(Path.Combine(Path.GetDirectoryName(file), "guide_files"), "*.png").Length);
            Assert.Contains("unregistered trial version", html);
        }

        [Fact]
        public void WebSiteWritesOnePagePerTopicIntoTheTemplate()
        {
            string folder = Path.GetDirectoryName(Build(new WebOutput("Site", "site")));
            string[] pages = Directory.GetFiles(folder, "*.html");
            Assert.True(pages.Length > 3);
            Assert.All(pages.Where(p => Path.GetFileName(p) != "site.html"), p => Assert.Contains("<div class=\"nav\">", File.ReadAllText(p)));
            Assert.Contains(pages, p => File.ReadAllText(p).Contains("Spring order"));
            Assert.Contains("unregistered trial version", File.ReadAllText(Path.Combine(folder, "site.html")));
            Assert.True(File.Exists(Path.Combine(folder, "techwriter.css")));
        }

        [Fact]
        public void DocBookDropsRolesAndPointsImagesAtItsFolder()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Build(new DocBookOutput("Xml", "doc")));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("d", "http://docbook.org/ns/docbook");
            Assert.Null(doc.SelectSingleNode("//d:section[@role]", ns));
            Assert.StartsWith("doc_files/", doc.SelectSingleNode("//d:imagedata/@fileref", ns).Value);
            Assert.NotNull(doc.SelectSingleNode("//d:para[. = 'Spring order']", ns));
            Assert.NotNull(doc.SelectSingleNode("//d:note[contains(., 'trial version')]", ns));
        }

        [Fact]
        public void PdfHoldsTopicsTablesAndContentsMarkedAsTrialOnEveryPage()
        {
            string path = Build(new PdfOutput("PDF", "shop"));
            string[] pages;
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
                pages = pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
            string text = string.Join(" ", pages);
            Assert.Contains("Spring order", text);
            Assert.Contains("ItemType", text);
            Assert.Contains("Contents", text);
            Assert.All(pages, p => Assert.Contains("Trial Version", p));
        }

        [Fact]
        public void RtfHoldsTopicsAndTablesWithNoticeAfterEveryTopic()
        {
            string rtf = File.ReadAllText(Build(new RtfOutput("Word", "shop.rtf")));
            Assert.StartsWith("{\\rtf1", rtf);
            Assert.Contains("Spring order", rtf);
            Assert.Matches("\\\\trowd.*\\\\cellx", rtf);
            Assert.True(Regex.Matches(rtf, "created with the trial version").Count > 1);
        }
    }
}
