using System;
using System.Data.Common;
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

        // Connection settings of a seeded server (.ci/databases.sh); null skips the test.
        static DbConnectionStringBuilder Server(string variable)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? null : new DbConnectionStringBuilder { ConnectionString = value };
        }

        static void LoadsSeededDatabase(DatabaseSource source, string functionName)
        {
            source.CommentModel = CommentModel.PlainText;
            TechWriterProject project = TechWriterProject.Create();
            Assert.Contains(source.Verify(project), t => t.Name == "customer");
            source.Load(project);
            DatabaseTable customer = source.Tables.Find(t => t.Name == "customer"), orders = source.Tables.Find(t => t.Name == "orders");
            Assert.Equal("People who order.", customer.Description.ToString().Trim());
            Assert.True(customer.Columns.Find(c => c.Name == "id").PrimaryKey);
            DatabaseRelationship fk = orders.Relationships[0];
            Assert.Equal(new[] { "customer", "customer_id", "id" }, new[] { fk.PrimaryTable, fk.ForeignColumns[0], fk.PrimaryColumns[0] });
            Assert.Contains(orders.Indexes, i => i.Name.StartsWith("ix_orders"));
            Assert.Contains(source.Views[0].References, r => r.Name == "customer");
            Assert.Contains(source.Functions.Count > 0 ? source.Functions : source.Procedures, f => f.Name.StartsWith(functionName));
            StringWriter script = new StringWriter();
            using (StreamWriter writer = new StreamWriter(new MemoryStream()))
            {
                source.WriteAnnotationsToScript(writer, project, CommentModel.Inline, false);
                writer.Flush();
                writer.BaseStream.Position = 0;
                Assert.Contains("People who order.", new StreamReader(writer.BaseStream).ReadToEnd());
            }
        }

        [Fact]
        public void PostgreSqlDatabaseLoads()
        {
            DbConnectionStringBuilder s = Server("TW_PG");
            if (s == null) return;
            LoadsSeededDatabase(new PostgreSqlSource { HostName = (string)s["Host"], Port = (string)s["Port"], DatabaseName = (string)s["Database"],
                SchemaName = "public", UserName = (string)s["User"], Password = (string)s["Password"] }, "order_count");
        }

        [Fact]
        public void MariaDbDatabaseLoads()
        {
            DbConnectionStringBuilder s = Server("TW_MYSQL");
            if (s == null) return;
            LoadsSeededDatabase(new MySqlSource { HostName = (string)s["Host"], Port = (string)s["Port"], SchemaName = (string)s["Database"],
                UserName = (string)s["User"], Password = (string)s["Password"] }, "order_count");
        }
    }
}
