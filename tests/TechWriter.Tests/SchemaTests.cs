using System;
using System.IO;
using System.Xml;
using Jaltetor.TechWriter.Dtd.Application;
using Jaltetor.TechWriter.Dtd.Entities;
using Jaltetor.TechWriter.Dtd.Parser;
using Jaltetor.TechWriter.Dtd.Utility;
using Xunit;

namespace TechWriter.Tests
{
    public partial class SchemaTests
    {
        static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", name);
        }

        // Parses DTD text the way DtdSource.Load does and returns the XML its queries read.
        static XmlDocument ParseDtd(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            StringWriter writer = new StringWriter();
            using (XmlTextWriter xml = new XmlTextWriter(writer))
                new SchemaWriter(xml).writeDtd(new DtdParserImpl().parse(UriOrFile.toUri(path), new UriEntityManager()));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(writer.ToString());
            return doc;
        }

        [Fact]
        public void DtdFirstParameterEntityDeclarationSelectsConditionalSections()
        {
            XmlDocument doc = ParseDtd(@"<!ENTITY % draft 'INCLUDE'><!ENTITY % draft 'IGNORE'>
<![ %draft; [ <!ELEMENT a EMPTY> <![IGNORE[ <!ELEMENT b EMPTY> ]]> ]]>
<![IGNORE[ <!ELEMENT c EMPTY> <![INCLUDE[ <!ELEMENT d EMPTY> ]]> ]]>");
            XmlNodeList names = doc.SelectNodes("//element/name");
            Assert.Single(names);
            Assert.Equal("a", names[0].InnerText);
        }

        [Fact]
        public void DtdParameterEntitiesExpandInsideDeclarations()
        {
            XmlDocument doc = ParseDtd(@"<!ENTITY % inline '#PCDATA|b'><!ENTITY % mixed '(%inline;)*'>
<!ENTITY % att ""x CDATA #FIXED 'v'""><!-- A. --><!ELEMENT a %mixed;><!ATTLIST a %att; y (p|q) #REQUIRED>");
            Assert.Equal("A.", doc.SelectSingleNode("//element").PreviousSibling.InnerText.Trim());
            Assert.NotNull(doc.SelectSingleNode("//element[name='a']/zeroOrMore/choice[pcdata][elementRef/name='b']"));
            Assert.Equal("v", doc.SelectSingleNode("//attlist[name='a']/attribute[name='x'][cdata]/fixed").InnerText);
            Assert.Equal(2, doc.SelectNodes("//attribute[name='y'][required]/tokenized/enum").Count);
        }

        [Fact]
        public void DtdUndeclaredParameterEntityFails()
        {
            Exception e = Assert.Throws<FormatException>(() => ParseDtd("<!ELEMENT a (%missing;)>"));
            Assert.Contains("missing", e.Message);
        }
    }
}
