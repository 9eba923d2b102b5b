using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace TechWriter.Tests
{
    public class OutputTests2
    {
        // The shape TechWriterProject.Build writes: an article of nested topics with reference tables.
        const string Article = "<article xmlns='http://docbook.org/ns/docbook' version='5.0'><title>Shop</title><titleabbrev>(c) Shop</titleabbrev>"
            + "<section role='topic' xml:id='Orders'><title>Orders Reference</title><info><keywordset><keyword>Orders</keyword></keywordset></info>"
            + "<section role='inline'><title>Description</title><section role='comments'><para>Order tables of the shop.</para></section></section>"
            + "<section role='topic' xml:id='Customer'><title>Customer Table</title><info><keywordset><keyword>Customer</keyword></keywordset></info>"
            + "<section role='inline'><title>Columns</title><informaltable class='reference'><col width='40%'/><col width='60%'/>"
            + "<thead><tr><th>Column</th><th>Type</th></tr></thead><tbody><tr><td class='keyIcon'/><td>nvarchar(50)</td></tr></tbody></informaltable>"
            + "</section></section></section></article>";

        class License : IProductLicense
        {
            public string LicenseKey => null;
            public int LicenseVersion => 0;
            public bool Expired { get; set; }
            public string FeatureCodes { get; set; }
            public LicenseType LicenseType { get; set; }
            public double TrialDays => 0;
            public string UserName { get; set; }
            public bool Cancelled { get; set; }
            public bool Update(ILicensedProduct product, string key, int version, string user, string productCode, string featureCodes, string supportExpires) => false;
        }

        static string Publish(Output output, LicenseType type)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "images"));
            File.WriteAllText(Path.Combine(folder, "output.xml"), Article);
            output.OutputFolder = folder;
            output.Publish(new License { LicenseType = type }, TechWriterProject.Create(), Path.Combine(folder, "output.xml"), null, Path.Combine(folder, "images"), new XmlDocument(), "Shop");
            return Path.Combine(folder, output.FileName);
        }

        static string[] PdfPages(string path)
        {
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(path))
                return pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
        }

        [Fact]
        public void PdfHoldsTopicsTablesAndContents()
        {
            string path = Publish(new PdfOutput("PDF", "shop"), LicenseType.Full);
            Assert.StartsWith("%PDF", File.ReadAllText(path));
            string text = string.Join(" ", PdfPages(path));
            Assert.Contains("Customer Table", text);
            Assert.Contains("Column Type nvarchar(50)", text);
            Assert.Contains("Order tables of the shop.", text);
            Assert.Contains("Contents", text);
            Assert.DoesNotContain("Trial", text);
        }

        [Fact]
        public void PdfOfTrialIsMarkedOnEveryPage()
        {
            PdfOutput output = new PdfOutput("PDF", "shop");
            output.IncludeToc = false;
            string[] pages = PdfPages(Publish(output, LicenseType.Trial));
            Assert.All(pages, p => Assert.Contains("Trial Version", p));
            Assert.DoesNotContain(pages, p => p.Contains("Contents"));
        }

        [Fact]
        public void RtfHoldsTopicsAndTables()
        {
            string rtf = File.ReadAllText(Publish(new RtfOutput("Word", "shop.rtf"), LicenseType.Full));
            Assert.StartsWith("{\\rtf1", rtf);
            Assert.Contains("Customer Table\\par", rtf);
            Assert.Matches("\\\\trowd.*\\\\cellx.*\\n.*Column\\\\cell", rtf);
            Assert.Contains("nvarchar(50)\\cell", rtf);
            Assert.DoesNotContain("trial version", rtf);
        }

        [Fact]
        public void RtfOfTrialHasNoticeAfterEveryTopic()
        {
            string rtf = File.ReadAllText(Publish(new RtfOutput("Word", "shop"), LicenseType.Trial));
            Assert.Equal(2, Regex.Matches(rtf, "created with the trial version").Count);
        }

        [Fact]
        public void FactoryCreatesXpsOutput()
        {
            Output output = OutputFactory.CreateOutputPublisher(OutputFactory.GetOutputTypes()["XpsOutput"], "XPS", "guide.doc");
            Assert.IsType<XpsOutput>(output);
            Assert.Equal("guide.xps", output.FileName);
        }
    }
}
