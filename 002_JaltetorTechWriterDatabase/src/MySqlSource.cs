/*
 * Reads the structure of one MySQL or MariaDB schema over a MySqlConnector connection and writes
 * edited annotations back as a script of COMMENT statements. Load and Verify each open a
 * connection through Connect, which hands it to a callback and wraps driver errors in
 * DataException. Every catalogue read goes through Query, which binds SchemaName and other values
 * as @p0, @p1 parameters and returns plain object rows. Load fills Tables, Views, Functions and
 * Procedures in that order, so view references can be resolved against tables and views already
 * read. WriteAnnotationsToScript reads those loaded lists, so Load has to run first.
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
using MySqlConnector;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// A source provider for MySQL and MariaDB, reading the catalogue from INFORMATION_SCHEMA.
    /// </summary>
    public class MySqlSource : DatabaseSource
    {
        public MySqlSource() : base()
        {
            DatabaseType = DatabaseType.MySql;
        }

        [Category("Location")]
        public string HostName { get; set; }

        [Category("Location")]
        public string Port { get; set; }

        [Category("Location")]
        public string SchemaName { get; set; }

        /// <summary>
        /// True when the server runs with ANSI_QUOTES, so double quotes delimit identifiers.
        /// </summary>
        public bool AnsiQuouteIdentifier { get; set; }

        [XmlIgnore]
        public override string Location
        {
            // Stays null until both HostName and SchemaName are set; with "db1" and "shop" it
            // reads "Server=db1, Database=shop".
            get { return HostName != null && SchemaName != null ? string.Format("Server={0}, Database={1}", HostName, SchemaName) : null; }
        }

        public override string ConnectionString
        {
            // The property values are joined in as they are, e.g.
            // "Server=db1;Port=3306;Database=shop;User ID=u;Password=p;".
            get { return "Server=" + HostName + ";Port=" + Port + ";Database=" + SchemaName + ";User ID=" + UserName + ";Password=" + Password + ";"; }
        }

        public override string RequiredComponent
        {
            get { return "MySQL"; }
        }

        public override Control[] GetPropertyControls()
        {
            return new Control[] { new MySqlSourcePage(this), new VerifyDatabasePage(this) };
        }

        public override string SuggestName()
        {
            // The schema name is offered as the default name, the same fallback Load applies when
            // Name is blank.
            return SchemaName;
        }

        public override void Load(Project project)
        {
            // Both location parts are required before any connection is tried; Port, UserName and
            // Password are not checked here.
            if (HostName == null || SchemaName == null)
                throw new InvalidOperationException("HostName and SchemaName properties must be set.");
            if (Name == null || Name.Trim().Length == 0)
                Name = SchemaName;
            // Status stays "Offline" if Connect throws, because it only becomes "Connected" after
            // every read below has finished.
            Status = "Offline";
            Warning = null;
            Connect(connection =>
            {
                // @@sql_mode comes back as a single row and column holding a comma-separated list
                // of modes, so a substring test finds ANSI_QUOTES among them.
                AnsiQuouteIdentifier = Convert.ToString(Query(connection, "SELECT @@sql_mode")[0][0]).Contains("ANSI_QUOTES");
                // A full read (preview false), so each table also gets its columns, indexes,
                // relationships and triggers.
                Tables = FindTables(connection, false);
                Views = FindViews(connection);
                // References are parsed only after both tables and views are loaded, so a view
                // definition can be matched against any table or other view of the schema,
                // whatever their order.
                Dictionary<string, IDescribable> map = BuildItemMap(new Dictionary<string, IDescribable>[] { ToMap(Tables), ToMap(Views) });
                foreach (DatabaseView view in Views)
                    view.References = ParseViewReferences(view.Definition, map);
                // Functions and procedures come from two calls to the same method, differing only
                // in the ROUTINE_TYPE filter.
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
            // A preview read gives at most 500 table names with their comments and row counts,
            // without columns or other details, returned as the IDescribable list the caller
            // expects.
            return Connect(connection => new List<IDescribable>(FindTables(connection, true).ToArray()));
        }

        /// <summary>
        /// Opens a new connection per call, runs the callback on it and disposes it when the
        /// callback returns or throws, so no connection is kept between calls.
        /// </summary>
        private T Connect<T>(Func<MySqlConnection, T> work)
        {
            try
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    return work(connection);
                }
            }
            catch (MySqlException ex)
            {
                // Driver errors reach callers as DataException, with the original kept as the
                // inner exception.
                throw new DataException("Connection failed.", ex);
            }
            catch (FormatException)
            {
                // A FormatException raised while building or opening the connection is reported as
                // a bad port, and the original exception is not attached.
                throw new DataException("Invalid Port.");
            }
        }

        /// <summary>
        /// Runs a catalogue query whose values are bound as parameters @p0, @p1...; rows come back
        /// with DBNull turned into null.
        /// </summary>
        private static List<object[]> Query(MySqlConnection connection, string sql, params object[] values)
        {
            List<object[]> rows = new List<object[]>();
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                // Value i is bound as "@p" + i, so the SQL must name its placeholders in the order
                // the values are passed: @p0 for the first, @p1 for the second.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                using (MySqlDataReader reader = command.ExecuteReader())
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
            // Every row is read into memory before the reader closes, so callers can issue further
            // queries on the same connection while looping over the result, as FindTables does.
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

        private List<DatabaseTable> FindTables(MySqlConnection connection, bool preview)
        {
            List<DatabaseTable> tables = new List<DatabaseTable>();
            // Base tables only, in name order; views come from FindViews, and a preview appends
            // LIMIT 500.
            foreach (object[] row in Query(connection, "SELECT TABLE_NAME, TABLE_COMMENT, TABLE_ROWS FROM INFORMATION_SCHEMA.TABLES " +
                "WHERE TABLE_SCHEMA = @p0 AND TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME" + (preview ? " LIMIT 500" : ""), SchemaName))
            {
                DatabaseTable table = new DatabaseTable((string)row[0]);
                ParseComments((string)row[1], table);
                // TABLE_ROWS may be null, and then RecordCount keeps its default; for InnoDB
                // tables the server reports only an estimate.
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
                // STATISTICS has one row per index column, ordered by index and then position, so
                // the columns of a composite index arrive in key order and are gathered into one
                // DatabaseIndex by name.
                foreach (object[] row in Query(connection, "SELECT INDEX_NAME, NON_UNIQUE, COLUMN_NAME FROM INFORMATION_SCHEMA.STATISTICS " +
                    "WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 ORDER BY INDEX_NAME, SEQ_IN_INDEX", SchemaName, table.Name))
                {
                    DatabaseIndex index = table.Indexes.Find(i => i.Name == (string)row[0]);
                    if (index == null)
                    {
                        index = new DatabaseIndex((string)row[0]);
                        // Uniqueness and primary status come from an index's first row; NON_UNIQUE
                        // is 0 for unique indexes, and MySQL always names the primary key index
                        // "PRIMARY".
                        index.IsUnique = Convert.ToInt32(row[1]) == 0;
                        index.IsPrimaryKey = index.Name == "PRIMARY";
                        table.Indexes.Add(index);
                    }
                    // Example: an index ix on (a, b) yields rows (ix, a) then (ix, b), giving one
                    // index whose Columns are [a, b].
                    index.Columns.Add((string)row[2]);
                }
                // Only key columns that name a referenced table, i.e. foreign key columns, are
                // read, one row per column pair, ordered by constraint and then position.
                foreach (object[] row in Query(connection, "SELECT CONSTRAINT_NAME, REFERENCED_TABLE_NAME, COLUMN_NAME, REFERENCED_COLUMN_NAME " +
                    "FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 AND REFERENCED_TABLE_NAME IS NOT NULL " +
                    "ORDER BY CONSTRAINT_NAME, ORDINAL_POSITION", SchemaName, table.Name))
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
                        // A reference to a table not in this list, such as one in another schema,
                        // leaves the relationship only on the referencing table.
                        if (primary != null && primary != table)
                            primary.Relationships.Add(relationship);
                    }
                    // The two column lists grow in step, so ForeignColumns[i] pairs with
                    // PrimaryColumns[i].
                    relationship.ForeignColumns.Add((string)row[2]);
                    relationship.PrimaryColumns.Add((string)row[3]);
                }
                foreach (object[] row in Query(connection, "SELECT TRIGGER_NAME, ACTION_TIMING, EVENT_MANIPULATION, ACTION_STATEMENT " +
                    "FROM INFORMATION_SCHEMA.TRIGGERS WHERE EVENT_OBJECT_SCHEMA = @p0 AND EVENT_OBJECT_TABLE = @p1 ORDER BY TRIGGER_NAME", SchemaName, table.Name))
                {
                    DatabaseTrigger trigger = new DatabaseTrigger((string)row[0]);
                    // Any timing other than BEFORE is taken as after-row; a MySQL trigger has
                    // exactly one event, so exactly one of the three flags below ends up true.
                    trigger.TriggerType = (string)row[1] == "BEFORE" ? TriggerType.BeforeRow : TriggerType.AfterRow;
                    trigger.OnInsert = (string)row[2] == "INSERT";
                    trigger.OnUpdate = (string)row[2] == "UPDATE";
                    trigger.OnDelete = (string)row[2] == "DELETE";
                    trigger.Definition = (string)row[3];
                    table.Triggers.Add(trigger);
                }
            }
            return tables;
        }

        private List<DatabaseColumn> FindColumns(MySqlConnection connection, string tableName)
        {
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            foreach (object[] row in Query(connection, "SELECT COLUMN_NAME, COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, COLUMN_TYPE, " +
                "COLUMN_KEY, EXTRA, COLUMN_COMMENT FROM INFORMATION_SCHEMA.COLUMNS " +
                "WHERE TABLE_SCHEMA = @p0 AND TABLE_NAME = @p1 ORDER BY ORDINAL_POSITION", SchemaName, tableName))
            {
                DatabaseColumn column = new DatabaseColumn((string)row[0]);
                // COLUMN_DEFAULT is kept as the server's text, or null when there is none;
                // WriteAnnotationsToScript later inserts it unchanged after DEFAULT.
                column.DefaultValue = (string)row[1];
                column.Nullable = (string)row[2] == "YES";
                // The type as the server declares it already holds its size, unsigned and enum
                // values, e.g. "decimal(8,2)" or "int unsigned"; an integer's display width is no size.
                column.NativeType = System.Text.RegularExpressions.Regex.Replace((string)row[4], @"^(\w*int)\(\d+\)", "$1");
                // DATA_TYPE is the bare name such as "varchar", which is what GetOleDbType
                // switches on.
                column.DataType = GetOleDbType((string)row[3]);
                column.PrimaryKey = (string)row[5] == "PRI";
                // EXTRA holds flags such as "auto_increment" as text; an empty EXTRA leaves
                // OtherType unset.
                if (((string)row[6]).Contains("auto_increment")) column.OtherType = "IDENTITY";
                ParseComments((string)row[7], column);
                columns.Add(column);
            }
            return columns;
        }

        private List<DatabaseView> FindViews(MySqlConnection connection)
        {
            List<DatabaseView> views = new List<DatabaseView>();
            // The definition is stored as read and parsed for references later, in Load; view
            // columns come from the same COLUMNS query used for tables.
            foreach (object[] row in Query(connection, "SELECT TABLE_NAME, VIEW_DEFINITION FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA = @p0 ORDER BY TABLE_NAME", SchemaName))
            {
                DatabaseView view = new DatabaseView((string)row[0]);
                view.Definition = (string)row[1];
                view.Columns = FindColumns(connection, view.Name);
                views.Add(view);
            }
            return views;
        }

        private List<DatabaseProcedure> FindRoutines(MySqlConnection connection, string routineType)
        {
            List<DatabaseProcedure> routines = new List<DatabaseProcedure>();
            // SPECIFIC_NAME serves both as the routine name and as the key into PARAMETERS.
            foreach (object[] row in Query(connection, "SELECT SPECIFIC_NAME, ROUTINE_DEFINITION, ROUTINE_COMMENT, DTD_IDENTIFIER FROM INFORMATION_SCHEMA.ROUTINES " +
                "WHERE ROUTINE_SCHEMA = @p0 AND ROUTINE_TYPE = @p1 ORDER BY SPECIFIC_NAME", SchemaName, routineType))
            {
                DatabaseProcedure routine = new DatabaseProcedure((string)row[0]);
                routine.ProcedureName = routine.Name;
                routine.ProcedureType = routineType == "FUNCTION" ? ProcedureType.Function : ProcedureType.Procedure;
                routine.Definition = (string)row[1];
                ParseComments((string)row[2], routine);
                // DTD_IDENTIFIER holds the return type and is null for procedures, so only
                // functions get a ReturnValue.
                if (row[3] != null)
                    routine.ReturnValue = new DatabaseParameter("ReturnType") { NativeType = (string)row[3] };
                // ORDINAL_POSITION 0 is a function's return value, already held in ReturnValue, so
                // only real parameters are read.
                foreach (object[] p in Query(connection, "SELECT PARAMETER_NAME, DTD_IDENTIFIER, PARAMETER_MODE FROM INFORMATION_SCHEMA.PARAMETERS " +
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
        /// Maps DATA_TYPE names to OleDbType. Unlisted names reach the default, where every
        /// "...text" type (e.g. "mediumtext") becomes LongVarChar and the rest, e.g. "json" or
        /// "year", become Variant.
        /// </summary>
        private static OleDbType GetOleDbType(string type)
        {
            switch (type)
            {
                case "tinyint": return OleDbType.TinyInt;
                case "smallint": return OleDbType.SmallInt;
                case "mediumint": case "int": return OleDbType.Integer;
                case "bigint": return OleDbType.BigInt;
                case "decimal": return OleDbType.Decimal;
                case "float": return OleDbType.Single;
                case "double": return OleDbType.Double;
                case "bit": return OleDbType.Boolean;
                case "date": return OleDbType.DBDate;
                case "time": return OleDbType.DBTime;
                case "datetime": case "timestamp": return OleDbType.DBTimeStamp;
                case "char": return OleDbType.Char;
                case "varchar": case "enum": case "set": return OleDbType.VarChar;
                case "binary": case "varbinary": return OleDbType.VarBinary;
                case "tinyblob": case "blob": case "mediumblob": case "longblob": return OleDbType.LongVarBinary;
                default: return type.EndsWith("text") ? OleDbType.LongVarChar : OleDbType.Variant;
            }
        }

        /// <summary>
        /// Writes the annotations as MySQL COMMENT clauses: ALTER TABLE for tables and their
        /// columns (a column comment restates its type as the server gives it), ALTER FUNCTION/PROCEDURE for routines.
        /// </summary>
        public override void WriteAnnotationsToScript(StreamWriter writer, Project project, CommentModel commentModel, bool modifiedOnly)
        {
            // A SQL comment header naming the database comes before the statements.
            writer.WriteLine("--");
            writer.WriteLine(string.Format("-- Annotations for Database {0}", Name));
            writer.WriteLine("--");
            writer.WriteLine("-- This file contains MySQL database annotations generated by TechWriter 2012.");
            writer.WriteLine("--");
            writer.WriteLine();
            Dictionary<string, Annotation> annotations = Annotation.ListToDictionary(Annotations);
            DatabaseReferenceSettings outputSettings = null;
            // The first DatabaseReferenceSettings among the project's output settings supplies the
            // layouts used for tables and routines below.
            foreach (object obj in project.GetOutputSettings())
            {
                outputSettings = obj as DatabaseReferenceSettings;
                if (outputSettings != null)
                    break;
            }
            // Names of listings whose annotations are kept out of a table's own comment; column
            // annotations get their own statements below.
            List<string> listings = new List<string>(new string[] { ColumnItems, ConstraintItems, RelationshipItems, IndexItems, "Triggers" });
            // An empty list, so a column comment keeps every section of its annotation.
            List<string> notes = new List<string>();
            // MODIFY COLUMN restates the column, so its whole type (unsigned, enum values) is read from the server.
            Dictionary<string, string> columnTypes = new Dictionary<string, string>();
            // A separate connection is opened here. The map is keyed "table.column" and holds the
            // raw COLUMN_TYPE, e.g. "orders.id" maps to "int(10) unsigned".
            Connect(connection =>
            {
                foreach (object[] row in Query(connection, "SELECT TABLE_NAME, COLUMN_NAME, COLUMN_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = @p0", SchemaName))
                    columnTypes[row[0] + "." + row[1]] = (string)row[2];
                return 0;
            });
            // One block is reused for all columns; only its SectionAnnotations is replaced for
            // each column.
            AnnotationBlock colBlock = new AnnotationBlock();
            foreach (DatabaseTable table in Tables)
            {
                AnnotationBlock block = ApplyAnnotations(table, annotations, table.Name, outputSettings.TableLayoutSettings,
                    DatabaseLayoutFactory.GetTableLayoutProperties(), false);
                // A table without a Description section gets no statements at all, not even for
                // its columns.
                if (!block.SectionAnnotations.ContainsKey("Description"))
                    continue;
                string content = FormatComments(block, commentModel, listings);
                // Example: ALTER TABLE `orders` COMMENT = 'Placed orders';
                writer.WriteLine(string.Format("ALTER TABLE {0} COMMENT = {1};", Quote(table.Name), Literal(content)));
                Dictionary<string, Dictionary<string, DocBookFragment>> colAnnotations = null;
                block.ListingAnnotations.TryGetValue(ColumnItems, out colAnnotations);
                if (colAnnotations != null)
                {
                    foreach (DatabaseColumn column in table.Columns)
                    {
                        colBlock.SectionAnnotations = colAnnotations[column.Name];
                        content = FormatComments(colBlock, commentModel, notes);
                        // No statement is written when the formatted content is null. Example: id
                        // typed "int(10) unsigned", not nullable, no default, identity, text "Key"
                        // gives ALTER TABLE `orders` MODIFY COLUMN `id` int(10) unsigned NOT NULL
                        // AUTO_INCREMENT COMMENT 'Key'; because MODIFY replaces the whole column
                        // definition, NOT NULL, DEFAULT and AUTO_INCREMENT are restated.
                        if (content != null)
                            writer.WriteLine(string.Format("ALTER TABLE {0} MODIFY COLUMN {1} {2}{3}{4}{5} COMMENT {6};", Quote(table.Name), Quote(column.Name), columnTypes[table.Name + "." + column.Name],
                                column.Nullable ? "" : " NOT NULL", column.DefaultValue == null ? "" : " DEFAULT " + column.DefaultValue,
                                column.OtherType == "IDENTITY" ? " AUTO_INCREMENT" : "", Literal(content)));
                    }
                }
                // A blank line separates the statements of one table from the next.
                writer.WriteLine();
            }
            // A routine's parameter listing is kept out of its own comment, as the other listings are.
            List<string> parameterListing = new List<string>(new string[] { ParameterItems });
            // Functions are written first, then procedures, each in the order Load read them.
            List<DatabaseProcedure> routines = new List<DatabaseProcedure>(Functions);
            routines.AddRange(Procedures);
            foreach (DatabaseProcedure routine in routines)
            {
                bool function = routine.ProcedureType == ProcedureType.Function;
                AnnotationBlock block = ApplyAnnotations(routine, annotations, routine.Name,
                    function ? outputSettings.FunctionLayoutSettings : outputSettings.ProcedureLayoutSettings,
                    function ? DatabaseLayoutFactory.GetFunctionLayoutProperties() : DatabaseLayoutFactory.GetProcedureLayoutProperties(), false);
                // Example: ALTER FUNCTION `net_price` COMMENT 'Price after tax';
                if (block.SectionAnnotations.ContainsKey("Description"))
                    writer.WriteLine(string.Format("ALTER {0} {1} COMMENT {2};", function ? "FUNCTION" : "PROCEDURE", Quote(routine.Name), Literal(FormatComments(block, commentModel, parameterListing))));
            }
        }

        private static string Quote(string name)
        {
            // Backticks inside a name are doubled: a`b becomes `a``b`.
            return "`" + name.Replace("`", "``") + "`";
        }

        private static string Literal(string text)
        {
            // Backslashes are doubled before quotes because MySQL treats a backslash in a string
            // literal as an escape by default; "it's C:\x" becomes 'it''s C:\\x', and null gives
            // ''.
            return "'" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''") + "'";
        }
    }
}
