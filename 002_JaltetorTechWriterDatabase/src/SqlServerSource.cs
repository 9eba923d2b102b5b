/*
 * Reads one schema of a SQL Server database over System.Data.SqlClient: its tables, views,
 * functions and procedures, with their MS_Description texts. Edited annotations are written back
 * as sp_addextendedproperty calls. The flow matches the MySQL source: Load and Verify open a
 * connection through Connect, and every catalogue read goes through Query with @p0, @p1
 * parameters. Several queries shape their rows like MySQL's catalogue (the 'PRI' and
 * 'auto_increment' markers), so the row-reading code runs in parallel. Every query and statement
 * targets SchemaName, which falls back to dbo, and WriteAnnotationsToScript needs the lists that
 * Load fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;
using System.Data.SqlClient;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// A source provider for Microsoft SQL Server, reading the catalogue from INFORMATION_SCHEMA, sys
    /// and the MS_Description extended properties.
    /// </summary>
    public class SqlServerSource : DatabaseSource
    {
        public SqlServerSource() : base()
        {
            DatabaseType = DatabaseType.SqlServer;
        }

        [Category("Location")]
        public string ServerName { get; set; }

        [Category("Location")]
        public string DatabaseName { get; set; }

        /// <summary>
        /// True to sign in with the Windows account; false for SQL Server authentication.
        /// </summary>
        public bool IntegratedSecurity { get; set; }

        [XmlIgnore]
        public override string Location
        {
            // Stays null until both ServerName and DatabaseName are set; with "sql1" and "Sales"
            // it reads "Server=sql1, Database=Sales".
            get { return ServerName != null && DatabaseName != null ? string.Format("Server={0}, Database={1}", ServerName, DatabaseName) : null; }
        }

        public override string ConnectionString
        {
            // IntegratedSecurity picks the credentials part: true gives "Data Source=sql1;Initial
            // Catalog=Sales;Integrated Security=SSPI;" and ignores UserName and Password, false
            // appends User ID and Password instead.
            get { return "Data Source=" + ServerName + ";Initial Catalog=" + DatabaseName + ";" + (IntegratedSecurity ? "Integrated Security=SSPI;" : "User ID=" + UserName + ";Password=" + Password + ";"); }
        }

        private string SchemaName
        {
            // A null or empty Schema reads as "dbo", so every catalogue query and every generated
            // statement targets dbo unless a schema is set.
            get { return string.IsNullOrEmpty(Schema) ? "dbo" : Schema; }
        }

        public override string RequiredComponent
        {
            get { return "SQL Server"; }
        }

        public override Control[] GetPropertyControls()
        {
            return new Control[] { new SqlServerSourcePage(this), new VerifyDatabasePage(this) };
        }

        public override string SuggestName()
        {
            // The database name is offered as the default name, the same fallback Load applies
            // when Name is blank.
            return DatabaseName;
        }

        public override void Load(Project project)
        {
            // Both location parts are required before any connection is tried; the credentials are
            // not checked here.
            if (ServerName == null || DatabaseName == null)
                throw new InvalidOperationException("ServerName and DatabaseName properties must be set.");
            if (Name == null || Name.Trim().Length == 0)
                Name = DatabaseName;
            // Status stays "Offline" if Connect throws; it only becomes "Connected" after every
            // read below has finished.
            Status = "Offline";
            Warning = null;
            Connect(connection =>
            {
                Tables = FindTables(connection, false);
                Views = FindViews(connection);
                // Tables and views are both loaded before any view definition is parsed, so a view
                // can be matched against any table or other view, whatever their order.
                Dictionary<string, IDescribable> map = BuildItemMap(new Dictionary<string, IDescribable>[] { ToMap(Tables), ToMap(Views) });
                foreach (DatabaseView view in Views)
                    view.References = ParseViewReferences(view.Definition, map);
                Functions = FindRoutines(connection, "FUNCTION");
                Procedures = FindRoutines(connection, "PROCEDURE");
                // The callback has to return a value for Connect's generic type; this 0 is
                // discarded.
                return 0;
            });
            Title = null;
            ApplyFilters();
            Status = "Connected";
        }

        public override List<IDescribable> Verify(Project project)
        {
            // A preview read gives at most 500 table names (TOP 500) with descriptions and row
            // counts, without columns or other details.
            return Connect(connection => new List<IDescribable>(FindTables(connection, true).ToArray()));
        }

        /// <summary>
        /// Opens a new connection per call and disposes it when the callback returns or throws;
        /// only SqlException is wrapped, and any other exception passes through unchanged.
        /// </summary>
        private T Connect<T>(Func<SqlConnection, T> work)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    return work(connection);
                }
            }
            catch (SqlException ex)
            {
                throw new DataException("Connection failed.", ex);
            }
        }

        /// <summary>
        /// Runs a catalogue query whose values are bound as parameters @p0, @p1...; rows come back
        /// with DBNull turned into null.
        /// </summary>
        private static List<object[]> Query(SqlConnection connection, string sql, params object[] values)
        {
            List<object[]> rows = new List<object[]>();
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                // Value i is bound as "@p" + i, so placeholders must follow the order of the
                // values; AddWithValue infers the type from the .NET value, so strings bind as
                // nvarchar.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
                }
            }
            // All rows are buffered and the reader is closed before returning, so a caller can run
            // its next query on the same connection while still looping over these rows.
            return rows;
        }

        /// <summary>
        /// Keys items by Name; if two items share a name, the later one replaces the earlier.
        /// </summary>
        private static Dictionary<string, IDescribable> ToMap<T>(List<T> items) where T : DatabaseItem
        {
            Dictionary<string, IDescribable> map = new Dictionary<string, IDescribable>();
            foreach (T item in items)
                map[item.Name] = item;
            return map;
        }

        private List<DatabaseTable> FindTables(SqlConnection connection, bool preview)
        {
            List<DatabaseTable> tables = new List<DatabaseTable>();
            // The second column is the table's MS_Description (class 1 is an object or column,
            // minor_id 0 the object itself) and the third its row count; both come back null when
            // absent. QUOTENAME builds "[schema].[table]" so OBJECT_ID resolves names containing
            // spaces or dots.
            foreach (object[] row in Query(connection, "SELECT " + (preview ? "TOP 500 " : "") + "TABLE_NAME, (SELECT CAST(value AS nvarchar(max)) FROM sys.extended_properties WHERE class = 1 AND name = 'MS_Description' AND major_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(TABLE_NAME)) AND minor_id = 0), " +
                "(SELECT SUM(rows) FROM sys.partitions WHERE object_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(TABLE_NAME)) AND index_id < 2) " +
                "FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = @p0 AND TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME", SchemaName))
            {
                DatabaseTable table = new DatabaseTable((string)row[0]);
                ParseComments((string)row[1], table);
                // The count sums sys.partitions rows for index_id 0 (heap) or 1 (clustered), so
                // each row is counted once; two partitions of 100 and 50 rows give 150.
                if (row[2] != null)
                    table.RecordCount = Convert.ToInt32(row[2]);
                tables.Add(table);
            }
            if (preview)
                return tables;

            // All tables are listed before this loop, so the relationship lookup below finds a
            // referenced table even when it sorts after the table being read.
            foreach (DatabaseTable table in tables)
            {
                table.Columns = FindColumns(connection, table.Name);
                // One row per index column, from sys.indexes joined to index_columns and columns;
                // rows of the same index are merged below by name.
                foreach (object[] row in Query(connection, "SELECT i.name, i.is_unique, c.name, i.is_primary_key, i.type FROM sys.indexes i " +
                    "JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id " +
                    "WHERE i.object_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(@p1)) ORDER BY i.name, ic.key_ordinal", SchemaName, table.Name))
                {
                    DatabaseIndex index = table.Indexes.Find(i => i.Name == (string)row[0]);
                    if (index == null)
                    {
                        index = new DatabaseIndex((string)row[0]);
                        // is_unique and is_primary_key are bit columns and arrive as bool; index
                        // type 1 is clustered.
                        index.IsUnique = (bool)row[1];
                        index.IsPrimaryKey = (bool)row[3];
                        index.IsClustered = Convert.ToInt32(row[4]) == 1;
                        table.Indexes.Add(index);
                    }
                    // Columns are appended in the order the query returns them, by index name and
                    // then key_ordinal.
                    index.Columns.Add((string)row[2]);
                }
                // One row per foreign-key column pair, ordered by constraint and then column id.
                // OBJECT_NAME returns the referenced table's bare name, so the lookup below
                // matches on name alone.
                foreach (object[] row in Query(connection, "SELECT fk.name, OBJECT_NAME(fk.referenced_object_id), COL_NAME(c.parent_object_id, c.parent_column_id), " +
                    "COL_NAME(c.referenced_object_id, c.referenced_column_id) FROM sys.foreign_keys fk JOIN sys.foreign_key_columns c ON c.constraint_object_id = fk.object_id " +
                    "WHERE fk.parent_object_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(@p1)) ORDER BY fk.name, c.constraint_column_id", SchemaName, table.Name))
                {
                    DatabaseRelationship relationship = table.Relationships.Find(r => r.Name == (string)row[0]);
                    if (relationship == null)
                    {
                        relationship = new DatabaseRelationship((string)row[0]);
                        relationship.ForeignTable = table.Name;
                        relationship.PrimaryTable = (string)row[1];
                        table.Relationships.Add(relationship);
                        // The referenced table lists the relationship too, once when a table references itself.
                        DatabaseTable primary = tables.Find(t => t.Name == relationship.PrimaryTable);
                        // A self-referencing table lists the relationship once, and a referenced
                        // table missing from this list leaves it only on the referencing table.
                        if (primary != null && primary != table)
                            primary.Relationships.Add(relationship);
                    }
                    // The two column lists grow in step, so ForeignColumns[i] pairs with
                    // PrimaryColumns[i].
                    relationship.ForeignColumns.Add((string)row[2]);
                    relationship.PrimaryColumns.Add((string)row[3]);
                }
                // sys.trigger_events has one row per event, so a trigger fired on INSERT and
                // UPDATE arrives as two rows with the same name.
                foreach (object[] row in Query(connection, "SELECT t.name, CASE WHEN t.is_instead_of_trigger = 1 THEN 'INSTEAD OF' ELSE 'AFTER' END, e.type_desc, OBJECT_DEFINITION(t.object_id) " +
                    "FROM sys.triggers t JOIN sys.trigger_events e ON e.object_id = t.object_id WHERE t.parent_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(@p1)) ORDER BY t.name", SchemaName, table.Name))
                {
                    // Rows of one trigger are merged: from the second row on, Find returns the
                    // trigger created for the first.
                    DatabaseTrigger trigger = table.Triggers.Find(t => t.Name == (string)row[0]);
                    if (trigger == null)
                        table.Triggers.Add(trigger = new DatabaseTrigger((string)row[0]));
                    // INSTEAD OF triggers map to InsteadOf and all others to AfterStatement, since
                    // SQL Server triggers fire once per statement rather than per row.
                    trigger.TriggerType = (string)row[1] == "AFTER" ? TriggerType.AfterStatement : TriggerType.InsteadOf;
                    // Flags are ORed so each row adds its event: for a trigger on INSERT and
                    // DELETE, the first row sets OnInsert and the second OnDelete, leaving both
                    // true.
                    trigger.OnInsert |= (string)row[2] == "INSERT";
                    trigger.OnUpdate |= (string)row[2] == "UPDATE";
                    trigger.OnDelete |= (string)row[2] == "DELETE";
                    trigger.Definition = (string)row[3];
                }
            }
            return tables;
        }

        private List<DatabaseColumn> FindColumns(SqlConnection connection, string tableName)
        {
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            // Rows are shaped like the MySQL COLUMNS query. DATA_TYPE appears twice so that
            // indexes 3 and 4 keep their meaning, column 8 reads 'PRI' for primary key members and
            // column 9 'auto_increment' for identity columns. The last column is the
            // MS_Description whose minor_id is the column's id.
            foreach (object[] row in Query(connection, "SELECT COLUMN_NAME, COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, " +
                "NUMERIC_PRECISION, NUMERIC_SCALE, " +
                "CASE WHEN EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS t JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_NAME = t.CONSTRAINT_NAME AND k.TABLE_SCHEMA = t.TABLE_SCHEMA " +
                "WHERE t.CONSTRAINT_TYPE = 'PRIMARY KEY' AND t.TABLE_SCHEMA = @p0 AND t.TABLE_NAME = @p1 AND k.COLUMN_NAME = c.COLUMN_NAME) THEN 'PRI' ELSE '' END, " +
                "CASE WHEN COLUMNPROPERTY(OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(@p1)), COLUMN_NAME, 'IsIdentity') = 1 THEN 'auto_increment' ELSE '' END, (SELECT CAST(value AS nvarchar(max)) FROM sys.extended_properties WHERE class = 1 AND name = 'MS_Description' AND major_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(@p1)) AND minor_id = COLUMNPROPERTY(OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(@p1)), COLUMN_NAME, 'ColumnId'))" +
                " FROM INFORMATION_SCHEMA.COLUMNS c WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 ORDER BY ORDINAL_POSITION", SchemaName, tableName))
            {
                DatabaseColumn column = new DatabaseColumn((string)row[0]);
                column.DefaultValue = (string)row[1];
                column.Nullable = (string)row[2] == "YES";
                // NativeType is the bare type name here, e.g. "nvarchar"; length, precision and
                // scale are kept in the separate fields below.
                column.NativeType = (string)row[4];
                column.DataType = GetOleDbType((string)row[3]);
                // CHARACTER_MAXIMUM_LENGTH is null for non-character types and -1 for the max
                // types such as nvarchar(max).
                if (row[5] != null) column.Size = Convert.ToInt64(row[5]);
                // Precision is also reported for integer and floating types, e.g. 10 with scale 0
                // for int, and is null for character and binary types.
                if (row[6] != null) column.Precision = Convert.ToInt32(row[6]);
                if (row[7] != null) column.Scale = Convert.ToInt32(row[7]);
                column.PrimaryKey = (string)row[8] == "PRI";
                if (((string)row[9]).Contains("auto_increment")) column.OtherType = "IDENTITY";
                ParseComments((string)row[10], column);
                columns.Add(column);
            }
            return columns;
        }

        private List<DatabaseView> FindViews(SqlConnection connection)
        {
            List<DatabaseView> views = new List<DatabaseView>();
            // The third column is the view's MS_Description, looked up the same way as a table's.
            foreach (object[] row in Query(connection, "SELECT TABLE_NAME, VIEW_DEFINITION, (SELECT CAST(value AS nvarchar(max)) FROM sys.extended_properties WHERE class = 1 AND name = 'MS_Description' AND major_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(TABLE_NAME)) AND minor_id = 0) FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA = @p0 ORDER BY TABLE_NAME", SchemaName))
            {
                DatabaseView view = new DatabaseView((string)row[0]);
                view.Definition = (string)row[1];
                ParseComments((string)row[2], view);
                view.Columns = FindColumns(connection, view.Name);
                views.Add(view);
            }
            return views;
        }

        private List<DatabaseProcedure> FindRoutines(SqlConnection connection, string routineType)
        {
            List<DatabaseProcedure> routines = new List<DatabaseProcedure>();
            // SPECIFIC_NAME serves as the routine name and the key into PARAMETERS; the
            // description comes from MS_Description and DATA_TYPE gives the return type.
            foreach (object[] row in Query(connection, "SELECT SPECIFIC_NAME, ROUTINE_DEFINITION, (SELECT CAST(value AS nvarchar(max)) FROM sys.extended_properties WHERE class = 1 AND name = 'MS_Description' AND major_id = OBJECT_ID(QUOTENAME(@p0) + '.' + QUOTENAME(SPECIFIC_NAME)) AND minor_id = 0), DATA_TYPE FROM INFORMATION_SCHEMA.ROUTINES " +
                "WHERE ROUTINE_SCHEMA = @p0 AND ROUTINE_TYPE = @p1 ORDER BY SPECIFIC_NAME", SchemaName, routineType))
            {
                DatabaseProcedure routine = new DatabaseProcedure((string)row[0]);
                routine.ProcedureName = routine.Name;
                routine.ProcedureType = routineType == "FUNCTION" ? ProcedureType.Function : ProcedureType.Procedure;
                routine.Definition = (string)row[1];
                ParseComments((string)row[2], routine);
                // DATA_TYPE is null for procedures, so only functions get a ReturnValue; for a
                // table-valued function it reads "TABLE".
                if (row[3] != null)
                    routine.ReturnValue = new DatabaseParameter("ReturnType") { NativeType = (string)row[3] };
                // ORDINAL_POSITION 0 is a function's return value, already held in ReturnValue;
                // parameter names keep the leading @ that SQL Server stores with them.
                foreach (object[] p in Query(connection, "SELECT PARAMETER_NAME, DATA_TYPE, PARAMETER_MODE FROM INFORMATION_SCHEMA.PARAMETERS " +
                    "WHERE SPECIFIC_SCHEMA = @p0 AND SPECIFIC_NAME = @p1 AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", SchemaName, routine.Name))
                {
                    DatabaseParameter parameter = new DatabaseParameter((string)p[0]);
                    parameter.NativeType = (string)p[1];
                    // "OUT" and "INOUT" map directly; "IN" and any other text become Input.
                    parameter.Direction = (string)p[2] == "OUT" ? ParameterDirection.Output : (string)p[2] == "INOUT" ? ParameterDirection.InputOutput : ParameterDirection.Input;
                    routine.Parameters.Add(parameter);
                }
                routines.Add(routine);
            }
            return routines;
        }

        /// <summary>
        /// Maps DATA_TYPE names to OleDbType. tinyint is unsigned (0 to 255), float is double
        /// precision and real single, and timestamp is the binary row version, so it maps to
        /// VarBinary. Unlisted names such as "sql_variant" or "datetimeoffset" become Variant.
        /// </summary>
        private static OleDbType GetOleDbType(string type)
        {
            switch (type)
            {
                case "tinyint": return OleDbType.UnsignedTinyInt;
                case "smallint": return OleDbType.SmallInt;
                case "int": return OleDbType.Integer;
                case "bigint": return OleDbType.BigInt;
                case "decimal": case "numeric": return OleDbType.Numeric;
                case "money": case "smallmoney": return OleDbType.Currency;
                case "real": return OleDbType.Single;
                case "float": return OleDbType.Double;
                case "bit": return OleDbType.Boolean;
                case "date": return OleDbType.DBDate;
                case "time": return OleDbType.DBTime;
                case "datetime": case "datetime2": case "smalldatetime": return OleDbType.DBTimeStamp;
                case "char": return OleDbType.Char;
                case "varchar": return OleDbType.VarChar;
                case "nchar": return OleDbType.WChar;
                case "nvarchar": return OleDbType.VarWChar;
                case "text": return OleDbType.LongVarChar;
                case "ntext": case "xml": return OleDbType.LongVarWChar;
                case "uniqueidentifier": return OleDbType.Guid;
                case "binary": case "varbinary": case "timestamp": return OleDbType.VarBinary;
                case "image": return OleDbType.LongVarBinary;
                default: return OleDbType.Variant;
            }
        }

        /// <summary>
        /// Writes the annotations as MS_Description extended properties of the tables, their
        /// columns, the views and the routines.
        /// </summary>
        public override void WriteAnnotationsToScript(StreamWriter writer, Project project, CommentModel commentModel, bool modifiedOnly)
        {
            // A SQL comment header naming the database comes before the statements.
            writer.WriteLine("--");
            writer.WriteLine(string.Format("-- Annotations for Database {0}", Name));
            writer.WriteLine("--");
            writer.WriteLine("-- This file contains SQL Server database annotations generated by TechWriter 2012.");
            writer.WriteLine("--");
            writer.WriteLine();
            Dictionary<string, Annotation> annotations = Annotation.ListToDictionary(Annotations);
            DatabaseReferenceSettings outputSettings = null;
            // The first DatabaseReferenceSettings among the project's output settings supplies the
            // layouts for tables, views and routines below.
            foreach (object obj in project.GetOutputSettings())
            {
                outputSettings = obj as DatabaseReferenceSettings;
                if (outputSettings != null)
                    break;
            }
            // Names of listings whose annotations are kept out of a table's own description;
            // column annotations become separate properties below.
            List<string> listings = new List<string>(new string[] { ColumnItems, ConstraintItems, RelationshipItems, IndexItems, "Triggers" });
            // An empty list, so column and routine descriptions keep every section of their
            // annotations.
            List<string> notes = new List<string>();
            // One block is reused for all columns; only its SectionAnnotations is replaced for
            // each column.
            AnnotationBlock colBlock = new AnnotationBlock();
            foreach (DatabaseTable table in Tables)
            {
                AnnotationBlock block = ApplyAnnotations(table, annotations, table.Name, outputSettings.TableLayoutSettings,
                    DatabaseLayoutFactory.GetTableLayoutProperties(), false);
                // A table without a Description section gets no properties at all, not even for
                // its columns.
                if (!block.SectionAnnotations.ContainsKey("Description"))
                    continue;
                // Passing null as the column writes the property at table level.
                WriteProperty(writer, FormatComments(block, commentModel, listings), "TABLE", table.Name, null);
                Dictionary<string, Dictionary<string, DocBookFragment>> colAnnotations = null;
                block.ListingAnnotations.TryGetValue(ColumnItems, out colAnnotations);
                if (colAnnotations != null)
                {
                    foreach (DatabaseColumn column in table.Columns)
                    {
                        colBlock.SectionAnnotations = colAnnotations[column.Name];
                        string content = FormatComments(colBlock, commentModel, notes);
                        // No property is written when the formatted content is null.
                        if (content != null)
                            WriteProperty(writer, content, "TABLE", table.Name, column.Name);
                    }
                }
                writer.WriteLine();
            }
            foreach (DatabaseView view in Views)
            {
                AnnotationBlock block = ApplyAnnotations(view, annotations, view.Name, outputSettings.ViewLayoutSettings,
                    DatabaseLayoutFactory.GetViewLayoutProperties(), false);
                // A view's column listing is left out of its description, and view columns get no
                // properties of their own.
                if (block.SectionAnnotations.ContainsKey("Description"))
                    WriteProperty(writer, FormatComments(block, commentModel, new List<string>(new string[] { ColumnItems })), "VIEW", view.Name, null);
            }
            List<DatabaseProcedure> routines = new List<DatabaseProcedure>(Functions);
            routines.AddRange(Procedures);
            foreach (DatabaseProcedure routine in routines)
            {
                bool function = routine.ProcedureType == ProcedureType.Function;
                AnnotationBlock block = ApplyAnnotations(routine, annotations, routine.Name,
                    function ? outputSettings.FunctionLayoutSettings : outputSettings.ProcedureLayoutSettings,
                    function ? DatabaseLayoutFactory.GetFunctionLayoutProperties() : DatabaseLayoutFactory.GetProcedureLayoutProperties(), false);
                // The object type passed to WriteProperty matches the routine kind, so functions
                // and procedures are addressed at their own level.
                if (block.SectionAnnotations.ContainsKey("Description"))
                    WriteProperty(writer, FormatComments(block, commentModel, notes), function ? "FUNCTION" : "PROCEDURE", routine.Name, null);
            }
        }

        /// <summary>
        /// Writes one call with the levels SCHEMA, object type and optionally COLUMN, e.g. EXEC
        /// sys.sp_addextendedproperty N'MS_Description', N'Key', N'SCHEMA', N'dbo', N'TABLE',
        /// N'orders', N'COLUMN', N'id'; the type goes inside N'...' without escaping, so callers
        /// pass only the fixed words TABLE, VIEW, FUNCTION or PROCEDURE.
        /// </summary>
        private void WriteProperty(StreamWriter writer, string content, string type, string name, string column)
        {
            writer.WriteLine(string.Format("EXEC sys.sp_addextendedproperty N'MS_Description', {0}, N'SCHEMA', {1}, N'{2}', {3}{4};",
                Literal(content), Literal(SchemaName), type, Literal(name), column == null ? "" : ", N'COLUMN', " + Literal(column)));
        }

        private static string Literal(string text)
        {
            // Only single quotes are doubled, because T-SQL string literals have no backslash
            // escape; "it's" becomes N'it''s' and null gives N''. The N prefix makes it a Unicode
            // literal.
            return "N'" + (text ?? string.Empty).Replace("'", "''") + "'";
        }
    }
}
