using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using Ionic.Zip;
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
        public void ImageCacheSurvivesAProjectZip()
        {
            var cache = new ImageCache();
            string id = cache.PutImage(new Bitmap(7, 5), "shot", "Form Screenshots.Db", ".png");
            Assert.Equal(id, cache.PutImage(new Bitmap(9, 5), "shot", "Form Screenshots.Db", ".png"));
            string path = Path.GetTempFileName();
            try
            {
                var manifest = new Manifest();
                cache.Save(manifest);
                var text = new StringWriter();
                using (var writer = System.Xml.XmlWriter.Create(text))
                    manifest.Serialize(writer);
                using (var zip = new ZipFile())
                {
                    zip.AddEntry("manifest.xml", text.ToString());
                    cache.Save(zip);
                    zip.Save(path);
                }
                using (var zip = new ZipFile(path))
                {
                    var loaded = new ImageCache(zip);
                    ImageFile file = loaded.GetImageFileById(id);
                    Assert.Equal("shot", file.Name);
                    Assert.Same(file, loaded.GetImageFile(file.Key));
                    Assert.Equal(9, loaded.GetImage(id).Width);
                    loaded.RemoveImages("Form Screenshots.Db");
                    Assert.Equal(0, loaded.ImageCount);
                    loaded.Close();
                }
            }
            finally
            {
                cache.Close();
                File.Delete(path);
            }
        }

        [Fact]
        public void AnnotationEditsAreMeasuredAgainstTheDefault()
        {
            var annotation = new Annotation("Tables", "Orders", Annotation.DescriptionType);
            annotation.Xml = DocBookFragment.ParseXml("<para xmlns='http://docbook.org/ns/docbook'>Mine</para>");
            Assert.True(annotation.HasUserEdits);
            annotation.DefaultXml = DocBookFragment.ParseXml("<para xmlns='http://docbook.org/ns/docbook'>Mine</para>");
            Assert.False(annotation.HasUserEdits);

            var csv = new StringWriter();
            annotation.WriteAsDelimited(csv, "Db");
            var read = new Annotation();
            Assert.Equal("Db", read.ReadAsDelimited(new StringReader(csv.ToString())));
            Assert.True(read.IsXml);
            Assert.Equal(annotation.Xml.InnerXml, read.Xml.InnerXml);
            Assert.Equal(annotation.Key, read.Key);
        }
    }
}
