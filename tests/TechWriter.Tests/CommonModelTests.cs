using System.Text.RegularExpressions;
using Jaltetor.TechWriter.Common;
using Xunit;

namespace TechWriter.Tests
{
    public class CommonModelTests
    {
        [Fact]
        public void FilterPatternIsCaseInsensitiveWildcard()
        {
            var filter = new Filter { Pattern = "tbl*.x" };
            Assert.Matches(new Regex(filter.RegularExpressionPattern), "TBLORDERS.X");
            Assert.DoesNotMatch(new Regex(filter.RegularExpressionPattern), "TBLORDERSAX");
        }

        [Fact]
        public void AnnotationEditsAreMeasuredAgainstTheDefault()
        {
            var annotation = new Annotation("Tables", "Orders", Annotation.DescriptionType);
            annotation.Xml = DocBookFragment.ParseXml("<para xmlns='http://docbook.org/ns/docbook'>Mine</para>");
            Assert.True(annotation.HasUserEdits);
            annotation.DefaultXml = DocBookFragment.ParseXml("<para xmlns='http://docbook.org/ns/docbook'>Mine</para>");
            Assert.False(annotation.HasUserEdits);

        }
    }
}
