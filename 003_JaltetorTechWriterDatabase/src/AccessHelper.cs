/*
 * Reads the catalog of an Access database file and turns it into the program's table, view, query,
 * procedure and parameter model objects. Connect must run first: it keeps the source settings and
 * opens two handles to the same file, a read-only DAO database and an OLE DB Jet connection, both
 * built from the same workgroup or password settings. FindTables walks DAO table definitions,
 * fields, indexes and relations, then fills precision and scale from the OLE DB column schema.
 * FindViews, FindQueries and FindProcedures walk DAO query definitions and sort them by query type
 * and parameter count, and they link query columns to mSource.Tables, so those links only appear
 * once that list holds the tables. DAO type codes are turned into OleDbType values and Access
 * display names by two parallel switches, and Dispose closes both handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Reflection;
using dao;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// This class interacts with the Access database using both 
    /// data access objects (DAO) and OLE DB.
    /// </summary>
    public class AccessHelper : IAccessHelper, IDisposable 
    {
        const int GWL_EXSTYLE =  -20;
        const int WS_EX_APPWINDOW = 0x40000;
        const int WS_EX_TOOLWINDOW = 0x80;

        /// <summary>
        /// Source settings given to Connect; every Find method passes its text through
        /// mSource.ParseComments, and Dispose clears it.
        /// </summary>
        private AccessSource mSource;
        /// <summary>
        /// DAO handle from OpenDatabase; it supplies tables, fields, indexes, relations and query
        /// definitions, and stays null until Connect succeeds.
        /// </summary>
        private dao.Database mDatabase;
        /// <summary>
        /// OLE DB connection from OpenConnection; within these methods only FindTables uses it, to
        /// read the column schema for precision and scale.
        /// </summary>
        private OleDbConnection mConnection;
        /// <summary>
        /// Message for the caller, set only by Connect; it stays null when no warning applies.
        /// </summary>
        private string mWarning;

        [DllImport("user32.dll")]
        private static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, uint nFlags);
        [DllImport("user32.dll")]
        static extern bool MoveWindow(IntPtr hwnd, int x, int y, int nWidth, 
            int nHeight, bool bRepaint);
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongA", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongA", SetLastError = true)]
        static extern int SetWindowLong(IntPtr hwnd, int nIndex, int dwNewLong);
        [DllImport("user32.dll", SetLastError = true)]
        static extern int SetWindowPos(IntPtr hwnd, int hwndInsertAfter, int x, int y, 
            int cx, int cy, int flags);

        #region Constructors

        public AccessHelper()
        {
            // no-op
        }

        ~AccessHelper()
        {
            // The finalizer passes false, but Dispose(bool) does not look at the flag, so it
            // closes both handles the same way an explicit Dispose does.
            Dispose(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the text set by Connect, or null before Connect or when the source did not ask
        /// for extended objects.
        /// </summary>
        public string Warning
        {
            get { return mWarning; }
        }

        /// <summary>
        /// Opens the Access and OleDb interfaces to the database.
        /// </summary>
        /// <param name="source">the database source</param>
        public void Connect(AccessSource source, bool verify)
        {
            // The source is stored before either handle is opened, so it stays set even if one of
            // the two open calls below throws.
            mSource = source;
            // The warning is set whenever the source asks for forms, reports, macros and modules;
            // the connection itself goes ahead either way.
            if (source.DocumentExtendedObjects)
            {
                mWarning = "Missing Access.  TechWriter will only be able to " +
                    "document tables and queries.  To document forms, reports, " +
                    "macros and modules install Access 2007 or later.";
            }

            // DAO is opened first; if it throws, no OLE DB connection is attempted. FindTables
            // needs both handles, so both calls must succeed before any Find method is used.
            mDatabase = OpenDatabase(mSource);
            mConnection = OpenConnection(mSource);
        }

        #region Find Catalog Objects Methods

        /// <summary>
        /// With preview true only table names are read, at most 500 of them, and relations and
        /// precision are skipped; with preview false each table gets comments, record count,
        /// constraints, columns, indexes, relations, precision and scale.
        /// </summary>
        public List<DatabaseTable> FindTables(bool preview)
        {
            // Rebuilt for each table so the index pass can find columns by name, then reused by
            // the schema pass further down.
            Dictionary<string, DatabaseColumn> 
                columnDictionary = null;
            // Keyed by table name so the result comes back in name order from the default string
            // comparer; a repeated name would make Add throw.
            SortedDictionary<string, DatabaseTable>
                tableDictionary = new SortedDictionary<string, DatabaseTable>();

            // load summary information from database
            try
            {
                // Database-level comments come from the summary info document; if the container,
                // document or property is missing, DAO raises a COMException that is swallowed, so
                // a file without comments still loads, and a value that is not a string arrives as
                // null.
                mSource.ParseComments(mDatabase.Containers["Databases"].
                    Documents["SummaryInfo"].Properties["Comments"].Value as string, mSource);
            }
            catch (COMException) { }

            // get tables
            foreach (TableDef tableDef in mDatabase.TableDefs)
            {
                // Any table whose attributes share a bit with the mask 0x80000002 is left out, as
                // is a table with no name.
                if ((tableDef.Attributes & 0x80000002) == 0 &&
                    tableDef.Name != null)
                {
                    DatabaseTable catalogTable = 
                        new DatabaseTable(tableDef.Name);

                    // gather table details if necessary
                    if (!preview)
                    {
                        mSource.ParseComments(GetStringProperty(tableDef.Properties, "Description"), 
                            catalogTable);
                        // DAO returns the count as a narrower type; it is widened to long here.
                        catalogTable.RecordCount = (long)tableDef.RecordCount;

                        // create table constraint
                        string condition = tableDef.ValidationRule;
                        // A table-level validation rule becomes one constraint named after the
                        // table, and its validation text is parsed as that constraint's comment.
                        if (condition != null && condition.Length > 0)
                        {
                            DatabaseConstraint catalogConstraint = 
                                new DatabaseConstraint(catalogTable.Name);

                            catalogConstraint.Condition = condition;
                            catalogTable.Constraints.Add(catalogConstraint);
                            mSource.ParseComments(tableDef.ValidationText, catalogConstraint);
                        }

                        // get table details
                        foreach (dao.Field field in tableDef.Fields)
                        {
                            DatabaseColumn catalogColumn = 
                                new DatabaseColumn(field.Name);
                            // Each field type is mapped twice: for example dbLong with attribute
                            // bit 0x10 set gives OleDbType.Integer here and the display name
                            // "AutoNumber" below.
                            catalogColumn.DataType =
                                GetOleDbType(field.Type);
                            catalogColumn.NativeType =
                                GetNativeType(field.Type, field.Attributes, field.DefaultValue as string);
                            catalogColumn.Size = field.Size;
                            mSource.ParseComments(GetStringProperty(field.Properties, "Description"), 
                                catalogColumn);
                            catalogColumn.Nullable = !field.Required;
                            // Yes/No columns are given no default value; every other column takes
                            // the DAO default turned into a string.
                            if (field.Type != (short)DataTypeEnum.dbBoolean)
                            {
                                catalogColumn.DefaultValue = field.DefaultValue.ToString();
                            }
                            catalogTable.Columns.Add(catalogColumn);

                            // create column constraint
                            condition = field.ValidationRule;
                            if (condition != null && condition.Length > 0)
                            {
                                DatabaseConstraint catalogConstraint =
                                    new DatabaseConstraint(catalogColumn.Name);

                                // The column name is put in front of the rule: a field Age with
                                // rule ">0" gives the condition "Age >0".
                                catalogConstraint.Condition = catalogColumn.Name + ' ' + condition;
                                catalogTable.Constraints.Add(catalogConstraint);
                                mSource.ParseComments(field.ValidationText, catalogConstraint);
                            }
                        }
                        // Built only after every field has been added, so the index loop below can
                        // mark primary key columns by name; an index field missing from the
                        // table's fields would make the lookup throw KeyNotFoundException.
                        columnDictionary = DatabaseColumn.ListToDictionary(catalogTable.Columns);

                        // get table indexes
                        Dictionary<string, string> indexDescriptor = 
                            new Dictionary<string, string>();
                        foreach (Index index in tableDef.Indexes)
                        {
                            DatabaseIndex catalogIndex = 
                                new DatabaseIndex(index.Name);
                            // Only the index named "PrimaryKey" keeps its name; every other index
                            // is given an empty name.
                            if (index.Name != "PrimaryKey")
                            {
                                catalogIndex.Name = "";
                            }
                            catalogIndex.IsUnique = index.Unique;
                            catalogIndex.IsClustered = index.Clustered;
                            catalogIndex.IsPrimaryKey = index.Primary;
                            foreach (dao.Field field in (IndexFields)index.Fields)
                            {
                                catalogIndex.Columns.Add(field.Name);
                                if (catalogIndex.IsPrimaryKey)
                                {
                                    DatabaseColumn catalogColumn = columnDictionary[field.Name];
                                    catalogColumn.PrimaryKey = true;
                                }
                            }

                            // Access creates a pointless index on single column tables
                            if (catalogIndex.Columns.Count > 1 ||
                                !indexDescriptor.ContainsKey(catalogIndex.IsPrimaryKey + "|" +
                                catalogIndex.IsUnique + "|" + catalogIndex.Columns[0]))
                            {
                                if (catalogIndex.IsPrimaryKey)
                                {
                                    // The primary key goes to the front of the list, whatever
                                    // position DAO returned it in.
                                    catalogTable.Indexes.Insert(0, catalogIndex);
                                }
                                else
                                {
                                    catalogTable.Indexes.Add(catalogIndex);
                                }

                                if (catalogIndex.Columns.Count == 1)
                                {
                                    // Only single-column indexes are recorded, since only those
                                    // are checked against the descriptor above.
                                    indexDescriptor.Add(catalogIndex.IsPrimaryKey + "|" +
                                        catalogIndex.IsUnique + "|" + catalogIndex.Columns[0], null);
                                }
                            }
                        }
                    }

                    // Tables are added in preview mode too, so the 500 count below covers only
                    // tables that passed the filter.
                    tableDictionary.Add(catalogTable.Name, catalogTable);
                    // The preview stops after 500 tables; since the dictionary sorts by name, the
                    // preview holds the first 500 in DAO order, shown sorted.
                    if (preview && tableDictionary.Count == 500)
                    {
                        break;
                    }
                }
            }
            // A preview returns before relations and the OLE DB pass, so its tables carry only
            // their names.
            if (preview)
            {
                return new List<DatabaseTable>(tableDictionary.Values);
            }

            // get relationships
            {
                // Each relation is built with paired lists: the field's Name goes to the primary
                // columns and its ForeignName to the foreign columns, at the same position.
                foreach (dao.Relation relation in mDatabase.Relations)
                {
                    DatabaseRelationship catalogRelationship = 
                        new DatabaseRelationship(relation.Name);
                    catalogRelationship.ForeignTable = relation.ForeignTable;
                    catalogRelationship.PrimaryTable = relation.Table;
                    foreach (dao.Field field in relation.Fields)
                    {
                        catalogRelationship.ForeignColumns.Add(field.ForeignName);
                        catalogRelationship.PrimaryColumns.Add(field.Name);
                    }

                    // A relation is kept only when both of its tables were loaded; one that names
                    // a filtered-out table is dropped.
                    if (tableDictionary.ContainsKey(catalogRelationship.PrimaryTable) &&
                        tableDictionary.ContainsKey(catalogRelationship.ForeignTable))
                    {
                        tableDictionary[catalogRelationship.PrimaryTable].Relationships.
                            Add(catalogRelationship);
                        // A relation is added to both tables, except a self-relation, which is
                        // added once so it is not listed twice on the same table.
                        if (catalogRelationship.PrimaryTable != catalogRelationship.ForeignTable)
                        {
                            tableDictionary[catalogRelationship.ForeignTable].Relationships.
                                Add(catalogRelationship);
                        }
                    }
                }
            }

            // get lengths, precisions and scales from database columns
            {
                // The OLE DB column schema has one row per column of every table; precision and
                // scale from it are copied onto the matching DAO-built columns.
                DataTable columnTable =
                    mConnection.GetSchema(
                        OleDbMetaDataCollectionNames.Columns);
                DataColumn tableColumn =
                    columnTable.Columns["TABLE_NAME"];
                DataColumn columnColumn =
                    columnTable.Columns["COLUMN_NAME"];
                DataColumn precisionColumn =
                    columnTable.Columns["NUMERIC_PRECISION"];
                DataColumn scaleColumn =
                    columnTable.Columns["NUMERIC_SCALE"];
                // The name lookup is rebuilt only when the table name changes, so rows grouped by
                // table reuse one dictionary; rows out of order just cause extra rebuilds, with
                // the same result.
                string currentTableName = null;
                columnDictionary = null;
                foreach (DataRow row in columnTable.Rows)
                {
                    string tableName = row.ItemArray[tableColumn.Ordinal] as string;

                    // Rows for tables that were filtered out or not loaded are ignored.
                    if (tableDictionary.ContainsKey(tableName))
                    {
                        DatabaseTable catalogTable = tableDictionary[tableName];
                        if (tableName != currentTableName)
                        {
                            columnDictionary = DatabaseColumn.ListToDictionary(catalogTable.Columns);
                            currentTableName = tableName;
                        }

                        string columnName = row.ItemArray[columnColumn.Ordinal] as string;
                        // The schema column must also exist among the DAO fields of that table, or
                        // the indexer throws KeyNotFoundException.
                        DatabaseColumn column = columnDictionary[columnName];
                        // DBNull, given for columns that have no numeric precision or scale,
                        // leaves the column's value unchanged.
                        if (row.ItemArray[precisionColumn.Ordinal] != DBNull.Value)
                        {
                            column.Precision = Convert.ToInt32(row.ItemArray[precisionColumn.Ordinal]);
                        }
                        if (row.ItemArray[scaleColumn.Ordinal] != DBNull.Value)
                        {
                            column.Scale = Convert.ToInt32(row.ItemArray[scaleColumn.Ordinal]);
                        }
                    }
                }
            }

            return new List<DatabaseTable>(tableDictionary.Values);
        }

        /// <summary>
        /// Finds views in an Access database.
        /// </summary>
        /// <returns>list of catalog views</returns>
        public List<DatabaseView> FindViews()
        {
            // Lookup of the tables held by the source, used by LoadColumns to link each view
            // column to its base table column.
            Dictionary<string, DatabaseTable> tableMap = DatabaseTable.ListToDictionary(mSource.Tables);
            SortedDictionary<string, DatabaseView> queryDictionary = new SortedDictionary<string, DatabaseView>();

            // get the queries
            foreach (QueryDef queryDef in mDatabase.QueryDefs)
            {
                // Queries whose names start with "~sq" are skipped here and in FindQueries and
                // FindProcedures; action, DDL and procedure types are left for FindProcedures.
                if (!queryDef.Name.StartsWith("~sq") &&
                    !IsProcedure(queryDef.Type))
                {
                    // check for parameters
                    int parameterCount = -1;
                    try
                    {
                        // -1 marks a query whose parameter count could not be read; since the
                        // check below is <= 0, such a query is still listed as a view.
                        parameterCount = queryDef.Parameters.Count;
                    }
                    catch (COMException) { }
                    // A non-procedure query lands in exactly one list: here when it has no
                    // parameters, or in FindProcedures when it has at least one.
                    if (parameterCount <= 0)
                    {
                        DatabaseView query = new DatabaseView(queryDef.Name);
                        string description = GetStringProperty(queryDef.Properties, "Description");

                        // get definition
                        query.Definition = queryDef.SQL;

                        LoadColumns(queryDef, query.Columns, query.References, tableMap);

                        // add query
                        mSource.ParseComments(description, query);
                        // Add throws if two queries share a name, which aborts the whole list.
                        queryDictionary.Add(query.Name, query);
                    }
                }
            }
            return new List<DatabaseView>(queryDictionary.Values);
        }

        /// <summary>
        /// Finds forms in an Access database.
        /// </summary>
        /// <returns>list of catalog forms</returns>
        public List<DatabaseForm> FindForms()
        {
            List<DatabaseForm> formList = new List<DatabaseForm>();

            return formList;
        }

        /// <summary>
        /// Finds reports in an Access database.
        /// </summary>
        /// <returns>list of catalog reports</returns>
        public List<DatabaseReport> FindReports()
        {
            List<DatabaseReport> reportList = new List<DatabaseReport>();
           
            return reportList;
        }

        /// <summary>
        /// Converts a parameter string into a list of parameters.
        /// </summary>
        /// <param name="parameterString">the prototype parameter string</param>
        /// <param name="parameters">the list to receive the parameters</param>
        private void LoadParameters(string parameterString, List<DatabaseParameter> parameters)
        {
            string[] parameterStrings = parameterString.Split(new char[] {','});
            foreach (string keyValueString in parameterStrings)
            {
                int equalIndex = keyValueString.IndexOf('=');
                int typeIndex = keyValueString.IndexOf(' ');
                string name = keyValueString.Substring(0, typeIndex);
                string type = keyValueString.Substring(typeIndex + 1, equalIndex - typeIndex - 1);
                string value = keyValueString.Substring(equalIndex + 1, keyValueString.Length - equalIndex - 1);

                DatabaseParameter parameter = new DatabaseParameter(name);
                parameter.NativeType = type;
                parameter.DefaultValue = value;
                parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Finds macros in an Access database.
        /// </summary>
        /// <returns>list of catalog macros</returns>
        public List<DatabaseMacro> FindMacros()
        {
            List<DatabaseMacro> macroList = new List<DatabaseMacro>();
            return macroList;
        }

        /// <summary>
        /// Finds modules in an Access database.
        /// </summary>
        /// <returns>list of catalog modules</returns>
        public List<DatabaseModule> FindModules()
        {
            List<DatabaseModule> moduleList = new List<DatabaseModule>();

            return moduleList;
        }

        /// <summary>
        /// Finds queries in an Access database.
        /// </summary>
        /// <returns>list of catalog queries</returns>
        public List<DatabaseQuery> FindQueries()
        {
            // Unlike FindViews, every query not named "~sq..." is included whatever its type or
            // parameter count, so a query can appear here and in FindViews or FindProcedures.
            Dictionary<string, DatabaseTable> tableMap = DatabaseTable.ListToDictionary(mSource.Tables);
            SortedDictionary<string, DatabaseQuery> queryDictionary = new SortedDictionary<string, DatabaseQuery>();

            // get the queries
            foreach (QueryDef queryDef in mDatabase.QueryDefs)
            {
                if (!queryDef.Name.StartsWith("~sq"))
                {
                    // check for parameters
                    int parameterCount = -1;
                    try
                    {
                        parameterCount = queryDef.Parameters.Count;
                    }
                    catch (COMException) { }
                    DatabaseQuery query = new DatabaseQuery(queryDef.Name);
                    string description = GetStringProperty(queryDef.Properties, "Description");

                    // get definition
                    try
                    {
                        // If the SQL cannot be read, the COMException is swallowed and Definition
                        // is left unset, where FindViews and FindProcedures would let it throw.
                        query.Definition = queryDef.SQL;
                    }
                    catch (COMException) { }

                    LoadColumns(queryDef, query.Columns, query.References, tableMap);
                    
                    // load parameter definitions
                    if (parameterCount > 0)
                    {
                        foreach (Parameter parameter in queryDef.Parameters)
                        {
                            DatabaseParameter catalogParameter = new DatabaseParameter(parameter.Name);
                            catalogParameter.DataType = GetOleDbType(parameter.Type);
                            // Parameters have no attributes or default, so 0 and null are passed:
                            // dbLong always gives "Long Integer" and dbGUID always gives
                            // "Replication ID".
                            catalogParameter.NativeType = GetNativeType(parameter.Type, 0, null);
                            // An unexpected direction throws DataException, which ends the whole
                            // FindQueries call.
                            catalogParameter.Direction = GetParameterDirection(parameter);
                            mSource.ParseComments(GetStringProperty(parameter.Properties, "Description"), 
                                    catalogParameter);
                            query.Parameters.Add(catalogParameter);
                        }
                    }

                    // add query
                    mSource.ParseComments(description, query);
                    queryDictionary.Add(query.Name, query);
                }
            }

            return new List<DatabaseQuery>(queryDictionary.Values);
        }

        /// <summary>
        /// Returns true for delete, update, append, make-table, DDL, bulk pass-through, procedure
        /// and action query types; any other type code returns false, so those queries are treated
        /// as views.
        /// </summary>
        private bool IsProcedure(Int16 type)
        {
            switch ((QueryDefTypeEnum)type)
            {
                case QueryDefTypeEnum.dbQDelete:
                case QueryDefTypeEnum.dbQUpdate:
                case QueryDefTypeEnum.dbQAppend:
                case QueryDefTypeEnum.dbQMakeTable:
                case QueryDefTypeEnum.dbQDDL:
                case QueryDefTypeEnum.dbQSPTBulk:
                case QueryDefTypeEnum.dbQProcedure:
                case QueryDefTypeEnum.dbQAction:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Finds procedures in an Access database.
        /// </summary>
        /// <returns>list of catalog procedures</returns>
        public List<DatabaseProcedure> FindProcedures()
        {
            // Keyed by name, so the result is sorted by name and a repeated name would throw.
            SortedDictionary<string, DatabaseProcedure> procedureDictionary = 
                new SortedDictionary<string, DatabaseProcedure>();

            // get the queries
            foreach (QueryDef queryDef in mDatabase.QueryDefs)
            {
                if (!queryDef.Name.StartsWith("~sq"))
                {
                    int parameterCount = -1;
                    try
                    {
                        parameterCount = queryDef.Parameters.Count;
                    }
                    catch (COMException) { }
                    // A query becomes a procedure when its type is an action or procedure type or
                    // when it has at least one parameter; -1 from a failed count does not qualify
                    // it on its own.
                    if (IsProcedure(queryDef.Type) ||
                        parameterCount > 0)
                    {
                        DatabaseProcedure procedure = new DatabaseProcedure(queryDef.Name);
                        string description = GetStringProperty(queryDef.Properties, "Description");

                        // get definition; assume for now that it is SQL
                        procedure.Definition = queryDef.SQL;

                        // load parameter definitions
                        if (parameterCount > 0)
                        {
                            foreach (Parameter parameter in queryDef.Parameters)
                            {
                                DatabaseParameter catalogParameter = new DatabaseParameter(parameter.Name);
                                catalogParameter.DataType = GetOleDbType(parameter.Type);
                                catalogParameter.NativeType = GetNativeType(parameter.Type, 0, null);
                                // Same mapping as in FindQueries; an unexpected direction throws
                                // DataException and ends the whole call.
                                catalogParameter.Direction = GetParameterDirection(parameter);
                                mSource.ParseComments(GetStringProperty(parameter.Properties, "Description"), 
                                    catalogParameter);
                                procedure.Parameters.Add(catalogParameter);
                            }
                        }

                        // add procedure
                        mSource.ParseComments(description, procedure);
                        procedureDictionary.Add(procedure.Name, procedure);
                    }
                }
            }

            return new List<DatabaseProcedure>(procedureDictionary.Values);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Implements IDisposable.
        /// </summary>
        public void Dispose()
        {
            // Releases both handles now, and suppresses the finalizer so Dispose(bool) does not
            // run a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adds one column per query field, mapped the same way as table fields in FindTables, and
        /// links it to its base table column when the field's source table is in tableMap.
        /// </summary>
        private void LoadColumns(QueryDef queryDef, 
            List<DatabaseColumn> columns, 
            List<ItemReference> references, 
            Dictionary<string, DatabaseTable> tableMap)
        {
            foreach (dao.Field field in queryDef.Fields)
            {
                DatabaseColumn catalogColumn = new DatabaseColumn(field.Name);
                catalogColumn.DataType = GetOleDbType(field.Type);
                catalogColumn.NativeType = GetNativeType(field.Type, field.Attributes, field.DefaultValue as string);
                catalogColumn.Size = field.Size;
                mSource.ParseComments(GetStringProperty(field.Properties, "Description"), 
                        catalogColumn);
                catalogColumn.Nullable = !field.Required;
                if (field.Type != (short)DataTypeEnum.dbBoolean)
                {
                    catalogColumn.DefaultValue = field.DefaultValue.ToString();
                }
                columns.Add(catalogColumn);

                // create cross reference
                if (tableMap.ContainsKey(field.SourceTable))
                {
                    catalogColumn.BaseTable = field.SourceTable;
                    catalogColumn.BaseColumn = field.SourceField;
                    DatabaseTable catalogTable = tableMap[field.SourceTable];
                    // A linear scan by name; the first match supplies precision and scale, and if
                    // none matches they keep their defaults.
                    foreach (DatabaseColumn column in catalogTable.Columns)
                    {
                        if (column.Name == field.SourceField)
                        {
                            catalogColumn.Precision = column.Precision;
                            catalogColumn.Scale = column.Scale;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DAO raises a COMException when the named property is not defined, for example a field
        /// with no Description; that case returns null, and a value that is not a string also gives
        /// null through the as cast.
        /// </summary>
        private string GetStringProperty(dao.Properties properties, string name)
        {
            try
            {
                return properties[name].Value as string;
            }
            catch (COMException)
            {
                return null;
            }
        }

        private int GetIntegerProperty(dao.Properties properties, string name)
        {
            int value;
            try
            {
                value = Convert.ToInt32(properties[name].Value);
            }
            catch (COMException)
            {
                value = 0;
            }
            return value;
        }

        /// <summary>
        /// Open database using Data Access Objects (DAO).
        /// </summary>
        /// <param name="source">the Access database source</param>
        /// <returns>DAO database</returns>
        private dao.Database OpenDatabase(AccessSource source)
        {
            PrivDBEngine engine = null;

            try
            {
                string connectString = "";
                // Creates the DAO engine through COM from its class ID; if the object does not
                // cast to PrivDBEngine, the InvalidCastException is rethrown below as a
                // COMException so callers deal with one exception type.
                engine = (PrivDBEngine)Activator.CreateInstance(
                    Type.GetTypeFromCLSID(new Guid("00000101-0000-0010-8000-00AA006D2EA4")));

                // A workgroup file takes priority over a database password; values that are null
                // or only whitespace count as absent.
                if (source.WorkGroupFile != null && source.WorkGroupFile.Trim().Length > 0)
                {
                    // The system database and default credentials must be set on the engine before
                    // the workspace is used, since the first workspace logs on with them.
                    engine.SystemDB = source.WorkGroupFile;
                    engine.DefaultUser = source.UserName;
                    engine.DefaultPassword = source.Password;
                    // The second and third arguments open the file not exclusive and read-only;
                    // the database password is not used on this path.
                    return engine.Workspaces[0].OpenDatabase(source.AccessFile, false, true, 
                        string.Empty);
                }
                if (source.DatabasePassword != null && source.DatabasePassword.Trim().Length > 0)
                {
                    // Only set when a database password is given; otherwise the connect string
                    // stays empty.
                    connectString = string.Format("MS Access;PWD={0}", source.DatabasePassword);
                }
                return engine.OpenDatabase(source.AccessFile, false, true, connectString);
            }
            catch (InvalidCastException exception)
            {
                throw new COMException(exception.Message, exception);
            }
            finally
            {
                // Only the local engine reference is cleared; the returned database object is
                // still open and is closed by Dispose.
                engine = null;
            }
        }

        /// <summary>
        /// Maps the four DAO directions one to one; any other value throws DataException, which
        /// aborts the query or procedure listing that called it.
        /// </summary>
        private System.Data.ParameterDirection GetParameterDirection(Parameter parameter)
        {
            switch (parameter.Direction)
            {
                case (int)dao.ParameterDirectionEnum.dbParamInput:
                    return ParameterDirection.Input;
                case (int)dao.ParameterDirectionEnum.dbParamInputOutput:
                    return ParameterDirection.InputOutput;
                case (int)dao.ParameterDirectionEnum.dbParamOutput:
                    return ParameterDirection.Output;
                case (int)dao.ParameterDirectionEnum.dbParamReturnValue:
                    return ParameterDirection.ReturnValue;
            }
            throw new DataException("Unexpected parameter direction");
        }

        private Bitmap GetScreenshot(IntPtr handle, int width, int height)
        {
            Bitmap image = new Bitmap(width, height, PixelFormat.Format16bppRgb555);
            Graphics graphics = Graphics.FromImage(image);
            IntPtr hdc = graphics.GetHdc();

            IntPtr baseHandle = handle;
            int baseHandleValue = baseHandle.ToInt32();
            IntPtr pointer = (IntPtr)baseHandleValue;
            PrintWindow(pointer, hdc, 0);

            graphics.ReleaseHdc(hdc);
            graphics.Flush();
            return image;
        }

        /// <summary>
        /// Returns the Access display name for a DAO type code; attribute bits and the default
        /// value split some types: dbLong with bit 0x10 is "AutoNumber", dbMemo with bit 0x8000 is
        /// "Hyperlink", and dbGUID with default "GenGUID()" is "AutoReplication ID".
        /// </summary>
        private string GetNativeType(Int16 type, int attributes, string defaultValue)
        {
            switch ((DataTypeEnum)type)
            {
                case DataTypeEnum.dbBoolean:
                    return "Yes/No";
                case DataTypeEnum.dbByte:
                    return "Byte";
                case DataTypeEnum.dbInteger:
                    return "Integer";
                case DataTypeEnum.dbLong:
                    if ((attributes & 0x10) == 0)
                        return "Long Integer";
                    else
                        return "AutoNumber";
                case DataTypeEnum.dbCurrency:
                    return "Currency";
                case DataTypeEnum.dbSingle:
                    return "Single";
                case DataTypeEnum.dbDouble:
                    return "Double";
                case DataTypeEnum.dbDate:
                    return "Date/Time";
                case DataTypeEnum.dbBinary:
                    return "Binary";
                case DataTypeEnum.dbText:
                    return "Text";
                case DataTypeEnum.dbLongBinary:
                    return "OLE Object";
                case DataTypeEnum.dbMemo:
                    if ((attributes & 0x8000) == 0)
                        return "Memo";
                    else
                        return "Hyperlink";
                case DataTypeEnum.dbGUID:
                    if (defaultValue == "GenGUID()")
                        return "AutoReplication ID";
                    else
                        return "Replication ID";
                case DataTypeEnum.dbBigInt:
                    return "Big Integer";
                case DataTypeEnum.dbVarBinary:
                    return "VarBinary";
                case DataTypeEnum.dbChar:
                    return "Char";
                case DataTypeEnum.dbNumeric:
                    return "Numeric";
                case DataTypeEnum.dbDecimal:
                    return "Decimal";
                case DataTypeEnum.dbFloat:
                    return "Float";
                case DataTypeEnum.dbTime:
                    return "Time";
                case DataTypeEnum.dbTimeStamp:
                    return "Time Stamp";
                // Type codes outside this list get "Unknown" rather than an exception.
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Lists the same type codes as GetNativeType, so a new code should be added to both;
        /// several map to one value, for example dbBinary and dbVarBinary both give VarBinary.
        /// </summary>
        private OleDbType GetOleDbType(Int16 type)
        {
            switch ((DataTypeEnum)type)
            {
                case DataTypeEnum.dbBoolean:
                    return OleDbType.Boolean;
                case DataTypeEnum.dbByte:
                    return OleDbType.UnsignedTinyInt;
                case DataTypeEnum.dbInteger:
                    return OleDbType.SmallInt;
                case DataTypeEnum.dbLong:
                    return OleDbType.Integer;
                case DataTypeEnum.dbCurrency:
                    return OleDbType.Currency;
                case DataTypeEnum.dbSingle:
                    return OleDbType.Single;
                case DataTypeEnum.dbDouble:
                    return OleDbType.Double;
                case DataTypeEnum.dbDate:
                    return OleDbType.Date;
                case DataTypeEnum.dbBinary:
                    return OleDbType.VarBinary;
                case DataTypeEnum.dbText:
                    return OleDbType.VarWChar;
                case DataTypeEnum.dbLongBinary:
                    return OleDbType.LongVarBinary;
                case DataTypeEnum.dbMemo:
                    return OleDbType.LongVarWChar;
                case DataTypeEnum.dbGUID:
                    return OleDbType.Guid;
                case DataTypeEnum.dbBigInt:
                    return OleDbType.BigInt;
                case DataTypeEnum.dbVarBinary:
                    return OleDbType.VarBinary;
                case DataTypeEnum.dbChar:
                    return OleDbType.Char;
                case DataTypeEnum.dbNumeric:
                    return OleDbType.Numeric;
                case DataTypeEnum.dbDecimal:
                    return OleDbType.Decimal;
                case DataTypeEnum.dbFloat:
                    return OleDbType.Single;
                case DataTypeEnum.dbTime:
                    return OleDbType.DBTime;
                case DataTypeEnum.dbTimeStamp:
                    return OleDbType.DBTimeStamp;
                // Unmatched type codes map to IUnknown rather than throwing.
                default:
                    return OleDbType.IUnknown;
            }
        }

        /// <summary>
        /// Closes the DAO database and sets it to null, so a second call skips it; the OLE DB
        /// connection is disposed, and mSource is cleared, so no Find method can run afterwards.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (mDatabase != null)
            {
                mDatabase.Close();
                mDatabase = null;
            }

            if (mConnection != null)
            {
                mConnection.Dispose();
            }

            mSource = null;
        }

        #endregion

        /// <summary>
        /// Builds a Jet 4.0 connection string with the same precedence as OpenDatabase: workgroup
        /// file first, else database password, else no extra properties; the values are inserted as
        /// given.
        /// </summary>
        private OleDbConnection OpenConnection(AccessSource source)
        {
            string extendedProperties = string.Empty;

            if (source.WorkGroupFile != null && source.WorkGroupFile.Trim().Length > 0)
            {
                // A workgroup source adds the system database, user ID and password to the
                // connection string.
                extendedProperties = string.Format(
                    ";Jet OLEDB:System Database={0};User ID={1};Password={2}", 
                    source.WorkGroupFile, 
                    source.UserName, 
                    source.Password);
            }
            else if (source.DatabasePassword != null && source.DatabasePassword.Trim().Length > 0)
            {
                extendedProperties = string.Format(
                    ";Jet OLEDB:Database Password={0}", source.DatabasePassword);
            }
            // For a file Data.mdb with no workgroup or password the result is
            // "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=Data.mdb".
            string connectionString = 
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + 
                source.AccessFile + extendedProperties;
            OleDbConnection connection =
                new OleDbConnection(connectionString);
            // The connection is opened at once, so a bad path or credential makes Connect throw
            // here.
            connection.Open();

            return connection;
        }
        #endregion
    }
}
