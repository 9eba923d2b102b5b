using System.Collections.Generic;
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
        public void OrderedDictionaryKeepsInsertionOrderAndInserts()
        {
            var map = new OrderedDictionary<string, int>();
            map.Add("b", 2);
            map.Add("c", 3);
            map.Insert(0, "a", 1);
            Assert.Equal(new[] { 1, 2, 3 }, map.Values);
            Assert.Equal(3, map["c"]);
            Assert.Equal(2, map[1]);
            Assert.Throws<System.ArgumentException>(() => map.Add("a", 9));
        }

        [Fact]
        public void LayoutSettingCloneCopiesChildrenAndRebalanceSplitsWidths()
        {
            var setting = new LayoutSetting("Sources");
            setting.AddSetting("Name", 35);
            var clone = setting.Clone();
            clone.Settings[0].Width = 10;
            clone.AddSetting("Description", 0);
            Assert.Equal(35, setting.Settings[0].Width);
            Assert.Single(setting.Settings);
            clone.Settings.Add(new LayoutSetting("Type"));
            LayoutSetting.RebalanceWidths(clone.Settings);
            Assert.Equal(new[] { 33, 33, 34 }, clone.Settings.ConvertAll(s => s.Width));
        }

        [Fact]
        public void FilterPatternIsCaseInsensitiveWildcard()
        {
            var filter = new Filter { Pattern = "tbl*.x" };
            Assert.Matches(new Regex(filter.RegularExpressionPattern), "TBLORDERS.X");
            Assert.DoesNotMatch(new Regex(filter.RegularExpressionPattern), "TBLORDERSAX");
        }

        [Fact]
        public void EncryptionRoundTripsAndRejectsGarbage()
        {
            string secret = Encryption.Encrypt("2012-12-29T00:00:00Z");
            Assert.NotEqual("2012-12-29T00:00:00Z", secret);
            Assert.Equal("2012-12-29T00:00:00Z", Encryption.Decrypt(secret));
            Assert.Null(Encryption.Decrypt("not encrypted"));
            Assert.Null(Encryption.Decrypt(""));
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

        [Fact]
        public void TopicReferencesEncodeTheirSeparators()
        {
            string encoded = Source.EncodeTopic("a.b#c%2E");
            Assert.DoesNotContain(".", encoded);
            Assert.DoesNotContain("#", encoded);
            Assert.Equal("a.b#c%2E", Content.DecodeTopic(encoded));
        }
    }
}
