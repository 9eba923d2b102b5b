using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Xml.Serialization;
using ADOX;
using ADODB;
using System.Runtime.InteropServices;
using System.IO;
using Jaltetor.TechWriter.Common;
using System.Data;
using System.Diagnostics;

namespace Jaltetor.TechWriter.Database
{
    public class AccessSource : DatabaseSource
    {
        private string mAccessFile;
        private string mWorkGroupFile;

        //-------------------------------------------------------------------------

        public AccessSource()
        {
            DatabaseType = DatabaseType.Access;
        }

        public AccessSource(string name)
            :
            this()
        {
            Name = name;
        }

        //-------------------------------------------------------------------------

        protected override string ConnectionString
        {
            get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mAccessFile; }
        }

        //-------------------------------------------------------------------------

        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string AccessFile
        {
            get { return mAccessFile; }
            set { mAccessFile = value; }
        }

        //-------------------------------------------------------------------------

        [XmlIgnore]
        public override string Location
        {
            get { return mAccessFile; }
        }

        //-------------------------------------------------------------------------

        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string WorkGroupFile
        {
            get { return mWorkGroupFile; }
            set { mWorkGroupFile = value; }
        }

        #region Load() Method

        /// <summary>
        /// Populates the model from a database.
        /// </summary>
        public override void Load(ISettings settings)
        {
            if (mAccessFile == null)
            {
                throw new InvalidOperationException("AccessFile property not set.");
            }
            if (Name == null || Name.Trim().Length == 0)
            {
                Name = Path.GetFileNameWithoutExtension(mAccessFile);
            }
            Status = "Offline";
            bool isLoaded = false;
            Connection connection = null;
            Catalog catalog = null;
            try
            {
                // First we need to create a connection
                connection = new Connection();
                // UserName and Password go to the provider as the open credentials. A failure here
                // surfaces as a COMException and is rewrapped below.
                connection.Open(ConnectionString, UserName, Password, 0);

                // Now create the catalog
                catalog = new Catalog();
                catalog.ActiveConnection = connection;
                // This flag is set only once Open has succeeded, so the finally block never calls
                // Close on a connection that never opened.
                isLoaded = true;

                // Now store the tables
                Tables = FindTables(connection, catalog);

                // And the views
                Views = FindViews(connection, catalog);

                // And the stored procedures
                Procedures = new List<DatabaseProcedure>();

                // And apply filters
                ApplyFilters();

                // Update the status
                Status = "Connected";

            }
            catch (COMException exception)
            {
                // Convert to an Exception
                throw new DataException("Connection failed.", exception);
            }
            finally
            {
                // Wrap-up regardless
                if (catalog != null)
                {
                    // Clear our active connection
                    catalog.ActiveConnection = null;
                }
                // The catalog is detached from the connection first, so the catalog no longer
                // refers to it when it closes.
                if (isLoaded)
                {
                    // We created this so we've got to clean it up
                    connection.Close();
                }
                // Dropping these references before GC.Collect lets the COM wrappers become
                // unreachable, so the collection can release them along with their hold on the
                // file.
                catalog = null;
                connection = null;

                // Release our file locks
                GC.Collect();
            }
        }

        private List<DatabaseTable> FindTables(Connection connection, Catalog catalog)
        {
            Recordset record = null;
            List<DatabaseTable> tableList = new List<DatabaseTable>();

            try
            {
                // Load all of the tables
                foreach (ADOX.Table table in catalog.Tables)
                {
                    // Filter out everything that isn't a table
                    if (table.Type == "TABLE")
                    {
                        // Create it
                        DatabaseTable databaseTable = new DatabaseTable(table.Name);

                        // Load up all of the known columns
                        foreach (ADOX.Column column in table.Columns)
                        {
                            // Create our database column
                            DatabaseColumn databaseColumn = new DatabaseColumn(column.Name);

                            // Get our data type
                            databaseColumn.DataType = column.Type;
                            // GetNativeType reads AutoIncrement, AutoGenerate or Hyperlink from
                            // these properties, depending on the type, so it must get the column's
                            // own property set.
                            databaseColumn.NativeType = GetNativeType(databaseColumn.DataType, column.Properties, column.DefinedSize);

                            // Get our size
                            // Get our properties
                            databaseColumn.Size = column.DefinedSize;
                            databaseColumn.Precision = column.Precision;
                            databaseColumn.Scale = column.NumericScale;
                            // The "as" cast turns a missing (DBNull) description into null rather
                            // than throwing.
                            databaseColumn.Description = column.Properties["Description"].Value as string;

                            // Get whether we can have NULLs in this column
                            databaseColumn.Nullable = (bool)column.Properties["NullAble"].Value;

                            // Get the default value for this column
                            databaseColumn.DefaultValue = Convert.ToString(column.Properties["Default"].Value);
                            databaseTable.Columns.Add(databaseColumn);

                            // Check for any constraints applied to the column
                            string constraint = column.Properties["Jet OLEDB:Column Validation Rule"].Value as string;
                            // An empty or missing rule adds nothing. Each rule becomes a
                            // constraint named after its column, so a table gets at most one per
                            // column.
                            if (constraint != null && constraint.Length > 0)
                            {
                                DatabaseConstraint newConstraint = new DatabaseConstraint(databaseColumn.Name);
                                newConstraint.Condition = constraint;
                                databaseTable.Constraints.Add(newConstraint);
                            }
                        }

                        // Create a map of our column names
                        Dictionary<string, DatabaseColumn> columnMap = DatabaseColumn.ListToDictionary(databaseTable.Columns);

                        // See which columns we have as primary keys
                        foreach (ADOX.Key key in table.Keys)
                        {
                            // See if this is a primary key
                            if (key.Type == KeyTypeEnum.adKeyPrimary)
                            {
                                // Process all of the columns
                                foreach (ADOX.Column column in key.Columns)
                                {
                                    // See if we can find a matching column name
                                    DatabaseColumn databaseColumn = columnMap[column.Name];

                                    // Mark it as a primary key
                                    databaseColumn.PrimaryKey = true;
                                }
                                // Only the first primary key found is applied, and the remaining
                                // keys are not examined for it.
                                break;
                            }
                        }

                        // Find out any foreign keys we may have
                        foreach (ADOX.Key key in table.Keys)
                        {
                            // See if we're at a foreign key
                            if (key.Type == KeyTypeEnum.adKeyForeign)
                            {
                                // Process the columns within this key
                                foreach (ADOX.Column column in key.Columns)
                                {
                                    // Create a database relationship from this
                                    DatabaseRelationship databaseRelationship = new DatabaseRelationship();
                                    // One relationship is made per key column, so a foreign key
                                    // over two columns yields two separate relationships that
                                    // share the same related table.
                                    databaseRelationship.ForeignTable = databaseTable.Name;
                                    databaseRelationship.ForeignColumn = column.Name;
                                    databaseRelationship.PrimaryTable = key.RelatedTable;
                                    databaseRelationship.PrimaryColumn = column.RelatedColumn;
                                    databaseTable.Relationships.Add(databaseRelationship);
                                }
                            }
                        }

                        // Create temporary dictionaries to store valid names
                        var temporaryNames = new Dictionary<string, string>();

                        // Load up all of the indexes
                        foreach (ADOX.Index index in table.Indexes)
                        {
                            // Create our database index
                            DatabaseIndex databaseIndex = new DatabaseIndex(index.Name);

                            // Access does poorly defaulting to the naming of PrimaryKey
                            // and reporting both an index and a constraint for each
                            // primary key
                            if (index.Name != "PrimaryKey")
                            {
                                databaseIndex.Name = "";
                            }

                            // Get the index properties
                            databaseIndex.IsUnique = index.Unique;
                            databaseIndex.IsClustered = index.Clustered;
                            databaseIndex.IsPrimaryKey = index.PrimaryKey;

                            // Go through all of the columns of this index
                            foreach (ADOX.Column column in index.Columns)
                            {
                                // Get the column
                                databaseIndex.Columns.Add(column.Name);
                            }

                            // If we have several columns or the name is not related to any columns, keep it
                            if (databaseIndex.Columns.Count > 1 ||
                                !temporaryNames.ContainsKey(databaseIndex.IsPrimaryKey + "|" + databaseIndex.IsUnique + "|" + databaseIndex.Columns[0]))
                            {
                                // Now store the index
                                databaseTable.Indexes.Add(databaseIndex);
                            }
                        }

                        // Store this table for the model
                        tableList.Add(databaseTable);
                    }
                }

                // For Access, we need to go back and find the relationships that correspond
                // to other tables, since these are not maintained in Access unfortunately

                // Create a dictionary of our tables
                Dictionary<string, DatabaseTable> tableMap = DatabaseTable.ListToDictionary(tableList);

                // Go through each of the tables
                foreach (DatabaseTable databaseTable in tableList)
                {
                    // Go through each relationship
                    foreach (DatabaseRelationship databaseRelationship in databaseTable.Relationships)
                    {
                        // We have a foreign table for our relationship
                        // Now find the corresponding primary table and add it to the list
                        DatabaseTable primaryTable = tableMap[databaseRelationship.PrimaryTable];
                        // The same relationship object is also added to the primary table. A
                        // self-reference is skipped here, so it is listed only once on its own
                        // table.
                        if (primaryTable.Name != databaseTable.Name)
                        {
                            primaryTable.Relationships.Add(databaseRelationship);
                        }
                    }
                }

                // All-in-one shop, we can get our table descriptions in one shot
                record = connection.OpenSchema(SchemaEnum.adSchemaTables, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                while (!record.EOF)
                {
                    // Get the table name
                    string tableName = record.Fields["TABLE_NAME"].Value as string;
                    // The schema rowset may list tables that were never collected above, such as
                    // ones whose type is not "TABLE". Those rows are skipped.
                    if (tableMap.ContainsKey(tableName))
                    {
                        // Get the table description
                        DatabaseTable databaseTable = tableMap[tableName];
                        // An absent description is stored as null.
                        databaseTable.Description = record.Fields["Description"].Value as string;
                    }
                    record.MoveNext();
                }

                // We're done
                return tableList;
            }
            finally
            {
                // Cleanup
                if (record != null)
                {
                    record.Close();
                }
                record = null;
            }
        }

        #endregion

        #region FindViews() Method

        private List<DatabaseView> FindViews(Connection connection, Catalog catalog)
        {
            Recordset record = null;
            List<DatabaseView> viewList = new List<DatabaseView>();

            try
            {
                // Load all of the views
                foreach (ADOX.Table table in catalog.Tables)
                {
                    if (table.Type == "VIEW")
                    {
                        // Create it
                        DatabaseView databaseView = new DatabaseView(table.Name);

                        // Execute an empty query on it to retrieve some view properties
                        object affected = 0;
                        // Any "]" in the name is doubled so the name stays inside the brackets.
                        // The "0=1" filter returns no rows, but the fields still carry base-table
                        // metadata.
                        record = connection.Execute("select * from [" + databaseView.Name.Replace("]", "]]") + "] where 0=1", out affected, 0);

                        // Create a set of our tables
                        Dictionary<string, DatabaseTable> tableMap = DatabaseTable.ListToDictionary(Tables);
                        // This is used as an ordered set of base table names, and its values are
                        // always null.
                        Dictionary<string, string> tableList = new Dictionary<string, string>();

                        // Load up all of the known columns
                        for (int i = 0; i < table.Columns.Count; ++i)
                        {
                            // This assumes the recordset fields come back in the same order as the
                            // ADOX columns, since both are read by the same index.
                            ADODB.Field field = record.Fields[i];

                            // Get the column
                            ADOX.Column column = table.Columns[i];

                            // Create our database column
                            DatabaseColumn databaseColumn = new DatabaseColumn(column.Name);

                            // Get our data type
                            databaseColumn.DataType = column.Type;
                            databaseColumn.NativeType = GetNativeType(databaseColumn.DataType, column.Properties, column.DefinedSize);

                            // Get our size
                            // Get our properties
                            databaseColumn.Size = column.DefinedSize;
                            databaseColumn.Precision = column.Precision;
                            databaseColumn.Scale = column.NumericScale;

                            // Get the database column reference
                            if (field.Properties["BASETABLENAME"] != null && field.Properties["BASETABLENAME"].Value != DBNull.Value)
                            {
                                string baseTableName = field.Properties["BASETABLENAME"].Value as string;
                                // Only tables already loaded into Tables are linked, which is why
                                // Load fills Tables before views are read.
                                if (tableMap.ContainsKey(baseTableName))
                                {
                                    // Get our table
                                    DatabaseTable databaseTable = tableMap[baseTableName];

                                    // Mark which table we have a base relation with
                                    if (!tableList.ContainsKey(baseTableName))
                                    {
                                        tableList.Add(baseTableName, null);
                                    }

                                    // Now get our source column
                                    if (field.Properties["BASECOLUMNNAME"] != null && field.Properties["BASECOLUMNNAME"].Value != DBNull.Value)
                                    {
                                        Dictionary<string, DatabaseColumn> columnMap = DatabaseColumn.ListToDictionary(databaseTable.Columns);
                                        string baseColumnName = field.Properties["BASECOLUMNNAME"].Value as string;
                                        if (columnMap.ContainsKey(baseColumnName))
                                        {
                                            DatabaseColumn databaseRefColumn = columnMap[baseColumnName];
                                            // A view column inherits the description of the table
                                            // column it comes from.
                                            databaseColumn.Description = databaseRefColumn.Description;
                                        }
                                    }

                                    // Also cross-link it to the database table
                                    bool found = false;
                                    // Several view columns can come from the same table, so this
                                    // check adds each view name to a table only once.
                                    foreach (string viewName in databaseTable.Views)
                                    {
                                        if (databaseView.Name == viewName)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (!found)
                                    {
                                        // Add it into the table
                                        databaseTable.Views.Add(databaseView.Name);
                                    }
                                }
                            }

                            // Get whether we can have NULLs in this column
                            databaseColumn.Nullable = (bool)column.Properties["NullAble"].Value;

                            // Get the default value for this column
                            databaseColumn.DefaultValue = Convert.ToString(column.Properties["Default"].Value);
                            databaseView.Columns.Add(databaseColumn);
                        }

                        // Store the tables
                        databaseView.Tables = new List<string>(tableList.Keys);

                        // Add it to our collection
                        viewList.Add(databaseView);
                        // The record variable is reused for every view, so each recordset is
                        // closed here. The finally block closes only the last one assigned.
                        record.Close();
                    }
                }

                // Now pass back around to get the view definitions
                Dictionary<string, DatabaseView> viewSet = DatabaseView.ListToDictionary(viewList);
                foreach (View view in catalog.Views)
                {
                    // The indexer throws if the catalog lists a view that was not collected in the
                    // loop above.
                    DatabaseView databaseView = viewSet[view.Name];
                    ADODB.Command command = view.Command as ADODB.Command;
                    // CommandText holds the SQL text of the view.
                    databaseView.Definition = command.CommandText;
                }

                // Do another pass around to get the view descriptions
                record = connection.OpenSchema(SchemaEnum.adSchemaViews, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                // Schema rows for views not in viewSet are ignored.
                while (!record.EOF)
                {
                    // Get the view name
                    string viewName = record.Fields["TABLE_NAME"].Value as string;
                    if (viewSet.ContainsKey(viewName))
                    {
                        // Get the view description
                        DatabaseView databaseView = viewSet[viewName];
                        databaseView.Description = record.Fields["Description"].Value as string;
                    }
                    record.MoveNext();
                }

                // We're done
                return viewList;
            }
            finally
            {
                // Cleanup
                if (record != null)
                {
                    record.Close();
                }
                record = null;
            }
        }

        #endregion

        #region GetNativeType() Method

        /// <summary>
        /// Converts an general type into a native Access type.
        /// </summary>
        /// <param name="type">General type declaration.</param>
        /// <param name="properties">Column properties.</param>
        /// <returns>Returns the native type.</returns>
        private static string GetNativeType(OleDbType type, ADOX.Properties properties, int size)
        {
            // Maps the provider type to the type name shown in the Access designer, for example
            // SmallInt to "Integer" and Integer to "Long Integer". Any type not listed here
            // becomes "Unknown".
            switch (type)
            {
                case OleDbType.Boolean:
                    return "Yes/No";
                case OleDbType.Currency:
                    return "Currency";
                case OleDbType.Double:
                    return "Double";
                case OleDbType.Guid:
                    // Replication IDs are told apart by the AutoGenerate property, and the cast
                    // throws if that value is not a bool.
                    if ((bool)properties["Jet OLEDB:AutoGenerate"].Value)
                    {
                        return "AutoReplication ID";
                    }
                    else
                    {
                        return "Replication ID";
                    }
                case OleDbType.Integer:
                    // An auto-increment long integer is reported as AutoNumber.
                    if ((bool)properties["AutoIncrement"].Value)
                    {
                        return "AutoNumber";
                    }
                    else
                    {
                        return "Long Integer";
                    }
                case OleDbType.VarBinary:
                case OleDbType.LongVarBinary:
                    return "Binary";
                case OleDbType.Binary:
                    // Binary is reported as "OLE Object", while VarBinary and LongVarBinary are
                    // reported as "Binary".
                    return "OLE Object";
                case OleDbType.LongVarWChar:
                    return "Memo";
                case OleDbType.Numeric:
                    return "Decimal";
                case OleDbType.Single:
                    return "Single";
                case OleDbType.SmallInt:
                    return "Integer";
                case OleDbType.UnsignedTinyInt:
                    return "Byte";
                case OleDbType.WChar:
                case OleDbType.VarWChar:
                    // A character column with a positive defined size is Text. A size of zero
                    // means a long text column, which is either a Hyperlink or a Memo.
                    if (size > 0)
                    {
                        return "Text";
                    }
                    else
                    {
                        if ((bool)properties["Jet OLEDB:Hyperlink"].Value)
                        {
                            return "Hyperlink";
                        }
                        else
                        {
                            return "Memo";
                        }
                    }
                case OleDbType.Date:
                    return "Date/Time";
                default:
                    return "Unknown";
            }
        }

        #endregion
    }
}
