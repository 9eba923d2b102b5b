/*
 * Checks the schema sources against sample files under Data/Schema in the output folder. Each test
 * gives an XSD, XML instance or DTD source a comment model and a schema path, then calls Load with
 * a new SchemaProject before reading anything it produced. The tests then look at the elements,
 * complex and simple types, attributes and annotations that loading built. The annotation test
 * compares hand-made notes with what was loaded for one element and expects MinimizeAnnotations to
 * keep only the note whose content differs.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;
using Xunit;

namespace TechWriter.Tests
{
    public class SchemaTests
    {
        /// <summary>
        /// Builds the path from the application base directory, so the fixtures are found wherever
        /// the test runner starts.
        /// </summary>
        static string DataFile(string name)
        {
            return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", "Schema", name);
        }

        [Fact]
        public void XsdLoadsIncludedAndImportedSchemas()
        {
            XsdSource source = new XsdSource { CommentModel = CommentModel.LocationNotes, SchemaPath = DataFile("order.xsd") };
            source.Load(new SchemaProject());
            // Single fails the test unless exactly one loaded element has the local name order.
            SchemaElement order = source.Elements.Single(e => e.LocalName == "order");
            Assert.Contains(order.ContentModel.Particles, p => p is SchemaAny);
            Assert.Contains(source.ComplexTypes, t => t.LocalName == "ItemType");
            Assert.Contains(source.SimpleTypes, t => t.LocalName == "Quantity");
            Assert.DoesNotContain(source.Elements, e => e.LocalName == "address");
        }

        [Fact]
        public void MinimizeAnnotationsDropsOnlyNotesThatRepeatTheSchema()
        {
            XsdSource source = new XsdSource { CommentModel = CommentModel.LocationNotes, SchemaPath = DataFile("order.xsd") };
            source.Load(new SchemaProject());
            SchemaElement order = source.Elements.Single(e => e.LocalName == "order");
            // Local helper makes a note for the order element in the Elements group; type says
            // which part it replaces, and either an XML fragment or plain text holds the content.
            Annotation Note(string type, DocBookFragment xml, string text = null) => new Annotation("Elements", order.Name, type) { Xml = xml, Text = text };
            // PreserveWhitespace keeps the newline and indentation between the two emphasis runs,
            // so the Remarks note below differs from these remarks only in whitespace.
            XmlDocument spaced = new XmlDocument { PreserveWhitespace = true };
            spaced.LoadXml("<x><para><emphasis>An</emphasis>\n  <emphasis>order.</emphasis></para></x>");
            order.Remarks = new DocBookFragment(spaced.DocumentElement.ChildNodes);
            // Description copies the loaded description, Remarks differs only by whitespace, Title
            // differs only by a trailing space, and only Example holds new content.
            source.Annotations.AddRange(new[] { Note("Description", new DocBookFragment(order.Description.Nodes)),
                Note("Remarks", DocBookFragment.ParseXml("<para><emphasis>An</emphasis><emphasis>order.</emphasis></para>")),
                Note("Example", DocBookFragment.ParseXml("<para>Changed.</para>")), Note("Title", null, order.Title + " ") });
            source.MinimizeAnnotations();
            // Only the Example note survives, so whitespace differences in both XML and plain text
            // count as repeats of the schema.
            Assert.Equal("Example", source.Annotations.Single().AnnotationType);
        }

        [Fact]
        public void XmlInstanceInfersElementsAndAttributes()
        {
            XmlSource source = new XmlSource { CommentModel = CommentModel.LocationNotes, SchemaPath = DataFile("order.xml") };
            source.Load(new SchemaProject());
            // Distinct and OrderBy make the comparison independent of how often and in what order
            // the instance yields each inferred name.
            Assert.Equal(new[] { "item", "note", "order" }, source.Elements.Select(e => e.LocalName).Distinct().OrderBy(n => n));
            Assert.Contains(source.Attributes, a => a.LocalName == "qty");
        }

        [Fact]
        public void DtdLoadsElementsAttributesAndExternalDeclarations()
        {
            DtdSource source = new DtdSource { CommentModel = CommentModel.LocationNotes, SchemaPath = DataFile("book.dtd") };
            source.Load(new SchemaProject());
            // Local lookup fails the test unless exactly one element has the given name.
            SchemaElement Element(string name) => source.Elements.Single(e => e.LocalName == name);
            Assert.Contains("root of a book", Element("book").Description.InnerText);
            // Sequence equality means the enumeration values must come back as en then de.
            Assert.Equal(new[] { "en", "de" }, source.Attributes.Single(a => a.LocalName == "lang").Enumerations.Select(e => e.Name));
            // para has mixed content with em as its only particle, br is empty, and the ANY model
            // of note is held as a single SchemaAny particle.
            Assert.Equal(SchemaContentType.Mixed, Element("para").ContentType);
            Assert.Equal("em", Element("para").ContentModel.Particles.Single().Name);
            Assert.Equal(SchemaContentType.Empty, Element("br").ContentType);
            Assert.IsType<SchemaAny>(Element("note").ContentModel.Particles.Single());
            // The definition repeats the declaration text, and an element declared in a DTD has no
            // type name.
            Assert.Equal("<!ELEMENT note ANY>", Element("note").Definition);
            Assert.Null(Element("note").TypeName);
            Assert.StartsWith("<!ELEMENT chapter", Element("chapter").Definition);
        }
    }
}
