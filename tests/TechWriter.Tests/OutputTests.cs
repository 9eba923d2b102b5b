using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace TechWriter.Tests
{
    public class OutputTests
    {
        // The shape 006 TechWriterProject.Build writes: topics, a link, an image, a table, a list, a program listing.
        const string Article = "<article xmlns='http://docbook.org/ns/docbook' version='5.0'><title>Guide</title><titleabbrev>Foot</titleabbrev><info/>"
            + "<section role='topic' xml:id='A'><title>Alpha</title><para>See <link linkend='B'>Beta</link>.</para>"
            + "<mediaobject><imageobject><imagedata fileref='pic.png' role='online'/></imageobject></mediaobject></section>"
            + "<section role='topic' xml:id='B'><title>Beta</title><informaltable class='reference'><thead><tr><th>Name</th></tr></thead>"
            + "<tbody><tr><td>Id</td></tr></tbody></informaltable><itemizedlist><listitem><para>One</para></listitem></itemizedlist>"
            + "<programlisting>a<?lb?>b</programlisting></section></article>";

        class TrialLicense : IProductLicense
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

        static string Publish(Output output)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "images"));
            Directory.CreateDirectory(output.OutputFolder = Path.Combine(folder, "out"));
            File.WriteAllText(Path.Combine(folder, "output.xml"), Article);
            File.WriteAllBytes(Path.Combine(folder, "images", "pic.png"), new byte[] { 137, 80, 78, 71 });
            var textMap = new SortedDictionary<string, string> { { "ReferenceTableOfContents", "Contents" }, { "ReferenceIndex", "Index" }, { "ReferenceOverview", "Overview" } };
            output.Publish(new TrialLicense(), TechWriterProject.Create(), Path.Combine(folder, "output.xml"), textMap, Path.Combine(folder, "images"), Project.GetOutputStyles(null), "Guide");
            return Path.Combine(output.OutputFolder, output.FileName);
        }

        [Fact]
        public void HtmlPageHoldsTopicsWithStylesImagesAndTrialMark()
        {
            string file = Publish(new HtmlOutput("Page", "guide"));
            string html = File.ReadAllText(file);
            Assert.Contains("<a href=\"#B\">Beta</a>", html);
            Assert.Contains("font-size: 18pt", html);
            Assert.Contains("<img src=\"guide_files/pic.png\"", html);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(file), "guide_files", "pic.png")));
            Assert.Contains("unregistered trial version", html);
        }

        [Fact]
        public void WebSiteWritesOnePagePerTopicIntoTheTemplate()
        {
            string folder = Path.GetDirectoryName(Publish(new WebOutput("Site", "site")));
            string alpha = File.ReadAllText(Path.Combine(folder, "A.html"));
            Assert.Contains("<a href=\"B.html\">Beta</a>", alpha);
            Assert.Contains("<div class=\"nav\">", alpha);
            Assert.Contains("<th>Name</th>", File.ReadAllText(Path.Combine(folder, "B.html")));
            Assert.Contains("unregistered trial version", File.ReadAllText(Path.Combine(folder, "site.html")));
            Assert.True(File.Exists(Path.Combine(folder, "techwriter.css")));
        }

        [Fact]
        public void Help1CompilesACompiledHelpFile()
        {
            byte[] chm = File.ReadAllBytes(Publish(new Help1Output("Help", "help")));
            Assert.Equal("ITSF", Encoding.ASCII.GetString(chm, 0, 4));
        }

        [Fact]
        public void DocBookDropsRolesAndPointsImagesAtItsFolder()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Publish(new DocBookOutput("Xml", "doc")));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("d", "http://docbook.org/ns/docbook");
            Assert.Null(doc.SelectSingleNode("//d:section[@role]", ns));
            Assert.Equal("doc_files/pic.png", doc.SelectSingleNode("//d:imagedata/@fileref", ns).Value);
            Assert.Equal("a\nb", doc.SelectSingleNode("//d:programlisting", ns).InnerText);
            Assert.NotNull(doc.SelectSingleNode("//d:note[contains(., 'trial version')]", ns));
        }

        [Fact]
        public void FileNamesWithReservedCharactersAreRefused()
        {
            Assert.True(Output.IsFileNameValid("guide.html"));
            Assert.False(Output.IsFileNameValid("a:b.html"));
            Assert.False(Output.IsFileNameValid(""));
            Assert.Throws<ApplicationException>(() => Publish(new HtmlOutput("Page", "a|b")));
        }
    }
}
