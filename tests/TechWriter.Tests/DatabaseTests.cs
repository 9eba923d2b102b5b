using System;
using System.IO;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace TechWriter.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void LegacyProjectOpensAndUpgrades()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<?xml version=\"1.0\"?><DatabaseProject Version=\"7\"><IncludeIndexes>false</IncludeIndexes>" +
                "<Sources><PostgreSqlSource><Name>Shop</Name><HostName>127.0.0.1</HostName></PostgreSqlSource></Sources></DatabaseProject>");
            DatabaseProject project = DatabaseProject.Open(path);
            Assert.Equal("127.0.0.1", ((PostgreSqlSource)project.Sources[0]).HostName);
            DatabaseReferenceSettings settings = project.UpgradeSettings();
            Assert.DoesNotContain(settings.TableLayoutSettings, s => s.PropertyType == "Indexes");
            Assert.Contains(settings.TableLayoutSettings, s => s.PropertyType == "Columns");
        }
    }
}
