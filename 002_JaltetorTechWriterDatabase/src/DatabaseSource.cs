using System;
using System.Collections.Generic;
using Jaltetor;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Jaltetor.TechWriter.Database {
    public abstract class DatabaseSource : Source {
        
        #region Member variables
        private DatabaseType mDatabaseType;
        private string mUserName;
        private string mPassword;
        private string mSchema;
        private List<DatabaseTable> mTables;
        private List<DatabaseView> mViews;
        private List<DatabaseProcedure> mProcedures;

        //  Used to speed auto-filter implementation
        private bool mExcludeAllTables = false;
        private bool mExcludeAllViews = false;
        private bool mExcludeAllProcedures = false;
        #endregion

        #region Properties
        /// <summary>
        /// Each concrete database source supplies its own connection string.
        /// </summary>
        protected abstract string ConnectionString {
            get;
        }

        /// <summary>
        /// Set by ApplyFilters and not serialized, so it is only valid after filters have been
        /// applied in this session.
        /// </summary>
        [XmlIgnore]
        public bool ExcludeAllViews {
            get { return mExcludeAllViews; }
            set { mExcludeAllViews = value; }
        }
        [XmlIgnore]
        public bool ExcludeAllTables {
            get { return mExcludeAllTables; }
            set { mExcludeAllTables = value; }
        }

        [XmlIgnore]
        public bool ExcludeAllProcedures {
            get { return mExcludeAllProcedures; }
            set { mExcludeAllProcedures = value; }
        }

        /// <summary>
        /// Each table is written as a repeated "Table" element with no wrapping element. Views and
        /// procedures are handled the same way below.
        /// </summary>
        [XmlElement(typeof(DatabaseTable), ElementName = "Table")]
        public List<DatabaseTable> Tables
        {
            get { return mTables; }
            set { mTables = value; }
        }

        [XmlElement(typeof(DatabaseView), ElementName = "View")]
        public List<DatabaseView> Views
        {
            get { return mViews; }
            set { mViews = value; }
        }

        [XmlElement(typeof(DatabaseProcedure), ElementName = "Procedure")]
        public List<DatabaseProcedure> Procedures
        {
            get { return mProcedures; }
            set { mProcedures = value; }
        }

        public DatabaseType DatabaseType {
            get { return mDatabaseType; }
            set { mDatabaseType = value; }
        }

        [Category("Security")]
        [Description("User name")]
        public string UserName {
            get { return mUserName; }
            set { mUserName = value; }
        }

        [Category("Security")]
        [Description("Password")]
        public string Password {
            get { return mPassword; }
            set { mPassword = value; }
        }

        public string Schema {
            get { return mSchema; }
            set { mSchema = value; }
        }
        /// <summary>
        /// For example, a source named "Sales" has the title "Sales Database".
        /// </summary>
        public override string Title {
            get {
                return Name + " Database";
            }
        }

        public override string SourceType {
            get {
                return DatabaseType.ToString();
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The lists start empty, not null, so the Count and foreach calls in this class work on a
        /// new source before anything is loaded.
        /// </summary>
        public DatabaseSource()
        {
            mTables = new List<DatabaseTable>();
            mViews = new List<DatabaseView>();
            mProcedures = new List<DatabaseProcedure>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// A database source depends on no other source.
        /// </summary>
        public override List<Source> GetDependencies() {
            return new List<Source>();
        }

        /// <summary>
        /// Only tables are offered for preview. Views and procedures are left out.
        /// </summary>
        public override List<IDescribable> GetPreviewItems() {
            return new List<IDescribable> (Tables.ToArray());
        }

        /// <summary>
        /// Returns the annotations whose item can no longer be found among the current tables,
        /// views and procedures. An annotation is listed when its own item is missing, or, for a
        /// column or parameter, when its parent is missing.
        /// </summary>
        public override List<Annotation> GetMismatchedAnnotations() {
            Dictionary<string, DatabaseTable> tables;
            Dictionary<string, DatabaseView> views;
            Dictionary<string, DatabaseProcedure> procedures;
            Dictionary<string, DatabaseColumn> columns;
            Dictionary<string, DatabaseColumn> viewcolumns;
            Dictionary<string, DatabaseParameter> parameters;

            List<Annotation> result;
            
            // The top-level dictionaries are built once per call. The column and parameter
            // dictionaries are built inside the loop, once for each annotation that needs them.
            tables = DatabaseTable.ListToDictionary(Tables);
            views = DatabaseView.ListToDictionary(Views);
            procedures = DatabaseProcedure.ListToDictionary(Procedures);
            
            result = new List<Annotation>();

            foreach (Annotation annotation in Annotations) {
                // An annotation with a null or empty ItemName is never reported, whatever its
                // type.
                if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                { 
                    switch (annotation.ItemType) {
                        case DatabaseSource.TableItems:
                            if (!tables.ContainsKey(annotation.ItemName)) {
                                result.Add(annotation);
                        } 
                        break;
                    case DatabaseSource.ColumnItems:
                        // A column can belong to a table or to a view, so ParentType chooses which
                        // dictionary to search. A column annotation with any other ParentType is
                        // not reported.
                        switch (annotation.ParentType) {
                            case DatabaseSource.TableItems:
                                // A missing parent table is enough to report the column
                                // annotation; its columns are not checked.
                                if (!tables.ContainsKey(annotation.ParentName)) {
                                    result.Add(annotation); 
                                } else {
                                    columns = DatabaseColumn.ListToDictionary(tables[annotation.ParentName].Columns);
                                    if (!columns.ContainsKey(annotation.ItemName)) {
                                        result.Add(annotation); 
                                    }
                                }
                                break;
                            case DatabaseSource.ViewItems:
                                if (!views.ContainsKey(annotation.ParentName)) {
                                    result.Add(annotation); 
                                } else {
                                    viewcolumns = DatabaseColumn.ListToDictionary(views[annotation.ParentName].Columns);
                                    if (!viewcolumns.ContainsKey(annotation.ItemName)) {
                                        result.Add(annotation); 
                                    }
                                }
                                break;
                            }
                        break;
                    case DatabaseSource.ViewItems:
                        if (!views.ContainsKey(annotation.ItemName)) {
                            result.Add(annotation);
                        } 
                        break;
                    case DatabaseSource.ProcedureItems:
                        if (!procedures.ContainsKey(annotation.ItemName)) {
                            result.Add(annotation);
                        } 
                        break;
                    case DatabaseSource.ParameterItems:
                        // A missing parent procedure is enough to report the parameter annotation;
                        // its parameters are not checked.
                        if (!procedures.ContainsKey(annotation.ParentName)) {
                            result.Add(annotation); 
                        } else {
                            parameters = DatabaseParameter.ListToDictionary(procedures[annotation.ParentName].Parameters);
                            if (!parameters.ContainsKey(annotation.ItemName)) {
                                result.Add(annotation); 
                            }
                        }
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Item types are returned in the fixed order tables, views, procedures. A collection with
        /// no entries is left out, so an empty source returns an empty list.
        /// </summary>
        public override List<string> GetTopLevelItemTypes() {
            List<string> result;

            result = new List<string>();

            if (Tables.Count > 0) {
                result.Add(DatabaseSource.TableItems);
            }

            if (Views.Count > 0) {
                result.Add(DatabaseSource.ViewItems);
            }

            if (Procedures.Count > 0) {
                result.Add(DatabaseSource.ProcedureItems);
            }

            return result;
        }

        /// <summary>
        /// Only the three top-level types have labels. ColumnItems and ParameterItems throw, like
        /// any unknown string.
        /// </summary>
        public override string GetItemTypeLabel(string itemType) {
            switch (itemType) {
                case DatabaseSource.TableItems:
                    return "Table";
                case DatabaseSource.ViewItems:
                    return "View";
                case DatabaseSource.ProcedureItems:
                    return "Procedure";
                default:
                    throw new ArgumentException("Invalid item type", "itemType");
            }

        }

        public override string GetTypeOfItem(IDescribable item) {
            if (item is DatabaseTable) {
                return DatabaseSource.TableItems;
            } else if (item is DatabaseView) {
                return DatabaseSource.ViewItems;
            } else if (item is DatabaseProcedure) {
                return DatabaseSource.ProcedureItems;
            } else {
                throw new ArgumentException("Invalid item", "item"); 
            }
        }

        /// <summary>
        /// Returns a new list each time, so adding to or removing from the result does not change
        /// the source collections.
        /// </summary>
        public override List<IDescribable> GetTopLevelItems(string itemType) {
            switch (itemType) {
                case DatabaseSource.TableItems:
                    return new List<IDescribable>(Tables.ToArray());
            case DatabaseSource.ViewItems:
                    return new List<IDescribable>(Views.ToArray());
                case DatabaseSource.ProcedureItems:
                    return new List<IDescribable>(Procedures.ToArray());
                default:
                    throw new ArgumentException("Invalid item type", "itemType");
            }

        }

        /// <summary>
        /// Tables and views both map to ColumnItems, so a column's type alone doesn't show which
        /// kind of parent it has. Annotations record this in ParentType.
        /// </summary>
        public override string GetSubItemType(string itemType) {
            switch (itemType) {
                case DatabaseSource.TableItems:
                    return DatabaseSource.ColumnItems;
                case DatabaseSource.ViewItems:
                    return DatabaseSource.ColumnItems;
                case DatabaseSource.ProcedureItems:
                   return DatabaseSource.ParameterItems;
                default:
                    throw new ArgumentException("Invalid item type", "itemType");
            }

        }

        /// <summary>
        /// itemType is the parent's type, not the sub-item type. The item is cast to the class for
        /// that type, so a mismatched pair throws InvalidCastException.
        /// </summary>
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType) {
            switch (itemType) {
                case DatabaseSource.TableItems:
                    return new List<IDescribable>(((DatabaseTable)item).Columns.ToArray());
                case DatabaseSource.ViewItems:
                    return new List<IDescribable>(((DatabaseView)item).Columns.ToArray());
                case DatabaseSource.ProcedureItems:
                    return new List<IDescribable>(((DatabaseProcedure)item).Parameters.ToArray());
                default:
                    throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        /// <summary>
        /// Filtering runs in a fixed order: reset the three exclude-all flags, set them from any
        /// Exclude filter whose pattern is exactly "*", stamp every item with its flag, then let
        /// pattern filters override item by item. For each item the filters are tried in list order
        /// and the last one that matches decides Exclude, so an Include after an Exclude wins for
        /// the names it covers.
        /// </summary>
        public override void ApplyFilters() {
            // Reset first so flags from an earlier run don't survive once their "*" filter is
            // removed.
            mExcludeAllTables = false;
            mExcludeAllViews = false;
            mExcludeAllProcedures = false;

            foreach (Filter filter in Filters) {
                // Only the literal "*" turns on exclude-all. Any other pattern, even one matching
                // every name, is handled per item below.
                if (filter.FilterType == FilterType.Exclude && filter.Pattern == "*") {
                    switch (filter.ItemType) {
                        case DatabaseSource.TableItems:
                            ExcludeAllTables = true;
                            break;
                        case DatabaseSource.ViewItems:
                            ExcludeAllViews = true;
                            break;
                        case DatabaseSource.ProcedureItems:
                            ExcludeAllProcedures = true;
                            break;
                    }
                }
            }

            // Every table starts from the exclude-all state, so with no "*" filter a table stays
            // included unless a table filter matches it.
            foreach (DatabaseTable table in mTables) {
                table.Exclude = mExcludeAllTables;
            }


            // Only filters whose ItemType is TableItems apply here. View and procedure filters are
            // skipped even if their pattern would match a table name.
            foreach (DatabaseTable table in mTables) {
                foreach (Filter filter in Filters) {
                    if (filter.ItemType == DatabaseSource.TableItems) {
                        // The name is upper-cased before matching, so RegularExpressionPattern
                        // must match upper-case text. For example, a table "Orders" is tested as
                        // "ORDERS".
                        string a = table.Name.ToUpper();
                        if (Regex.IsMatch(a, filter.RegularExpressionPattern)) {
                            table.Exclude = (filter.FilterType == FilterType.Exclude);
                            // Including any single table clears ExcludeAllTables. Afterwards the
                            // flag is true only when "*" excluded tables and no table was included
                            // again, so readers of the flag can take it to mean that every table
                            // is excluded.
                            if (!table.Exclude) {
                                ExcludeAllTables = false;
                            }
                        }
                    }
                }
            }

            // Views follow the same steps as tables, using ExcludeAllViews and view filters.
            foreach (DatabaseView view in mViews) {
                view.Exclude = mExcludeAllViews;
            }


            foreach (DatabaseView view in mViews) {
                foreach (Filter filter in Filters) {
                    if (filter.ItemType == DatabaseSource.ViewItems) {
                        string a = view.Name.ToUpper();
                        if (Regex.IsMatch(a, filter.RegularExpressionPattern)) {
                            view.Exclude = (filter.FilterType == FilterType.Exclude);
                            if (!view.Exclude) {
                                ExcludeAllViews = false;
                            }
                        }
                    }
                }
            }

            // Procedures follow the same steps as tables, using ExcludeAllProcedures and procedure
            // filters.
            foreach (DatabaseProcedure procedure in mProcedures) {
                procedure.Exclude = mExcludeAllProcedures;
            }


            foreach (DatabaseProcedure procedure in mProcedures) {
                foreach (Filter filter in Filters) {
                    if (filter.ItemType == DatabaseSource.ProcedureItems) {
                        string a = procedure.Name.ToUpper();
                        if (Regex.IsMatch(a, filter.RegularExpressionPattern)) {
                            procedure.Exclude = (filter.FilterType == FilterType.Exclude);
                            if (!procedure.Exclude) {
                                ExcludeAllProcedures = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an OLE DB type to a C# keyword or type name. Types not listed fall back to the .NET
        /// name; for example, Guid gives "System.Guid" and Empty gives "System.DBNull".
        /// </summary>
        public static string AdoToCSharp(OleDbType type)
        {
            switch (type)
            {
                case OleDbType.BigInt:
                    return "long";
                case OleDbType.Binary:
                    return "byte[]";
                case OleDbType.Boolean:
                    return "bool";
                case OleDbType.BSTR:
                    return "string";
                case OleDbType.Char:
                    return "string";
                case OleDbType.Currency:
                    return "decimal";
                case OleDbType.Date:
                    return "System.DateTime";
                case OleDbType.DBDate:
                    return "System.DateTime";
                case OleDbType.DBTime:
                    return "System.DateTime";
                case OleDbType.DBTimeStamp:
                    return "System.DateTime";
                case OleDbType.Decimal:
                    return "decimal";
                case OleDbType.Double:
                    return "double";
                case OleDbType.Filetime:
                    return "System.DateTime";
                case OleDbType.IDispatch:
                    return "object";
                case OleDbType.Integer:
                    return "int";
                case OleDbType.IUnknown:
                    return "object";
                case OleDbType.LongVarBinary:
                    return "byte[]";
                case OleDbType.LongVarChar:
                    return "string";
                case OleDbType.LongVarWChar:
                    return "string";
                case OleDbType.Numeric:
                    return "decimal";
                case OleDbType.PropVariant:
                    return "object";
                case OleDbType.Single:
                    return "float";
                case OleDbType.SmallInt:
                    return "short";
                case OleDbType.TinyInt:
                    return "sbyte";
                case OleDbType.UnsignedBigInt:
                    return "ulong";
                case OleDbType.UnsignedInt:
                    return "uint";
                case OleDbType.UnsignedSmallInt:
                    return "ushort";
                case OleDbType.UnsignedTinyInt:
                    return "byte";
                case OleDbType.VarBinary:
                    return "byte[]";
                case OleDbType.VarChar:
                    return "string";
                case OleDbType.Variant:
                    return "object";
                case OleDbType.VarNumeric:
                    return "decimal";
                case OleDbType.VarWChar:
                    return "string";
                case OleDbType.WChar:
                    return "string";
                default:
                    // The fallback keeps every type that AdoToDotNet knows from coming back as a
                    // bare enum name.
                    return AdoToDotNet(type);

            }


        }

        /// <summary>
        /// Uses VB keywords where VB has one and full System names otherwise; for example, SmallInt
        /// gives "System.Int16". Unlisted types give the enum name itself, e.g. "IDispatch" would
        /// be listed, but an unknown member comes back as its own name.
        /// </summary>
        public static string AdoToVB(OleDbType type)
        {
            switch (type)
            {
                case OleDbType.BigInt:
                    return "Long";
                case OleDbType.Binary:
                    return "Byte()";
                case OleDbType.Boolean:
                    return "Boolean";
                case OleDbType.BSTR:
                    return "String";
                case OleDbType.Char:
                    return "String";
                case OleDbType.Currency:
                    return "Decimal";
                case OleDbType.Date:
                    return "Date";
                case OleDbType.DBDate:
                    return "Date";
                case OleDbType.DBTime:
                    return "Date";
                case OleDbType.DBTimeStamp:
                    return "Date";
                case OleDbType.Decimal:
                    return "Decimal";
                case OleDbType.Double:
                    return "Double";
                case OleDbType.Empty:
                    return "System.DBNull";
                case OleDbType.Error:
                    return "System.Exception";
                case OleDbType.Filetime:
                    return "Date";
                case OleDbType.Guid:
                    return "System.Guid";
                case OleDbType.IDispatch:
                    return "Object";
                case OleDbType.Integer:
                    return "Integer";
                case OleDbType.IUnknown:
                    return "Object";
                case OleDbType.LongVarBinary:
                    return "Byte()";
                case OleDbType.LongVarChar:
                    return "String";
                case OleDbType.LongVarWChar:
                    return "String";
                case OleDbType.Numeric:
                    return "Decimal";
                case OleDbType.PropVariant:
                    return "Object";
                case OleDbType.Single:
                    return "Single";
                case OleDbType.SmallInt:
                    return "System.Int16";
                case OleDbType.TinyInt:
                    return "System.SByte";
                case OleDbType.UnsignedBigInt:
                    return "System.UInt64";
                case OleDbType.UnsignedInt:
                    return "System.UInt32";
                case OleDbType.UnsignedSmallInt:
                    return "System.UInt16";
                case OleDbType.UnsignedTinyInt:
                    return "Byte";
                case OleDbType.VarBinary:
                    return "Byte()";
                case OleDbType.VarChar:
                    return "String";
                case OleDbType.Variant:
                    return "Object";
                case OleDbType.VarNumeric:
                    return "Decimal";
                case OleDbType.VarWChar:
                    return "String";
                case OleDbType.WChar:
                    return "String";
                default:
                    return type.ToString();

            }
        }


        /// <summary>
        /// Unsigned OLE DB types map to the signed Java type of the same width; for example,
        /// UnsignedInt gives "int". Unlisted types fall back to the .NET name.
        /// </summary>
        public static string AdoToJava(OleDbType type)
        {
            switch (type)
            {
                case OleDbType.BigInt:
                    return "long";
                case OleDbType.Binary:
                    return "byte[]";
                case OleDbType.Boolean:
                    return "boolean";
                case OleDbType.BSTR:
                    return "string";
                case OleDbType.Char:
                    return "string";
                case OleDbType.Currency:
                    return "java.math.BigDecimal";
                case OleDbType.Date:
                    return "java.sql.Date";
                case OleDbType.DBDate:
                    return "java.sql.Date";
                case OleDbType.DBTime:
                    return "java.sql.Time";
                case OleDbType.DBTimeStamp:
                    return "java.sql.Timestamp";
                case OleDbType.Decimal:
                    return "java.math.BigDecimal";
                case OleDbType.Double:
                    return "double";
                case OleDbType.Filetime:
                    return "java.sql.Date";
                case OleDbType.IDispatch:
                    return "object";
                case OleDbType.Integer:
                    return "int";
                case OleDbType.IUnknown:
                    return "object";
                case OleDbType.LongVarBinary:
                    return "byte[]";
                case OleDbType.LongVarChar:
                    return "string";
                case OleDbType.LongVarWChar:
                    return "string";
                case OleDbType.Numeric:
                    return "java.math.BigDecimal";
                case OleDbType.PropVariant:
                    return "object";
                case OleDbType.Single:
                    return "float";
                case OleDbType.SmallInt:
                    return "short";
                case OleDbType.TinyInt:
                    return "sbyte";
                case OleDbType.UnsignedBigInt:
                    return "long";
                case OleDbType.UnsignedInt:
                    return "int";
                case OleDbType.UnsignedSmallInt:
                    return "short";
                case OleDbType.UnsignedTinyInt:
                    return "byte";
                case OleDbType.VarBinary:
                    return "byte[]";
                case OleDbType.VarChar:
                    return "string";
                case OleDbType.Variant:
                    return "object";
                case OleDbType.VarNumeric:
                    return "java.math.BigDecimal";
                case OleDbType.VarWChar:
                    return "string";
                case OleDbType.WChar:
                    return "string";
                default:
                    return AdoToDotNet(type);

            }

        }

        /// <summary>
        /// Gives the full .NET type name. This is the shared fallback for the C# and Java mappings,
        /// and it returns the enum name for any type it does not list.
        /// </summary>
        public static string AdoToDotNet(OleDbType type)
        {
            switch (type)
            {
                case OleDbType.BigInt:
                    return "System.Int64";
                case OleDbType.Binary:
                    return "System.Byte[]";
                case OleDbType.Boolean:
                    return "System.Boolean";
                case OleDbType.BSTR:
                    return "System.String";
                case OleDbType.Char:
                    return "System.String";
                case OleDbType.Currency:
                    return "System.Decimal";
                case OleDbType.Date:
                    return "System.DateTime";
                case OleDbType.DBDate:
                    return "System.DateTime";
                case OleDbType.DBTime:
                    return "System.DateTime";
                case OleDbType.DBTimeStamp:
                    return "System.DateTime";
                case OleDbType.Decimal:
                    return "System.Decimal";
                case OleDbType.Double:
                    return "System.Double";
                case OleDbType.Empty:
                    return "System.DBNull";
                case OleDbType.Error:
                    return "System.Exception";
                case OleDbType.Filetime:
                    return "System.DateTime";
                case OleDbType.Guid:
                    return "System.Guid";
                case OleDbType.IDispatch:
                    return "System.Object";
                case OleDbType.Integer:
                    return "System.Int32";
                case OleDbType.IUnknown:
                    return "System.Object";
                case OleDbType.LongVarBinary:
                    return "System.Byte[]";
                case OleDbType.LongVarChar:
                    return "System.String";
                case OleDbType.LongVarWChar:
                    return "System.String";
                case OleDbType.Numeric:
                    return "System.Decimal";
                case OleDbType.PropVariant:
                    return "System.Object";
                case OleDbType.Single:
                    return "System.Single";
                case OleDbType.SmallInt:
                    return "System.Int16";
                case OleDbType.TinyInt:
                    return "System.SByte";
                case OleDbType.UnsignedBigInt:
                    return "System.UInt64";
                case OleDbType.UnsignedInt:
                    return "System.UInt32";
                case OleDbType.UnsignedSmallInt:
                    return "System.UInt16";
                case OleDbType.UnsignedTinyInt:
                    return "System.Byte";
                case OleDbType.VarBinary:
                    return "System.Byte[]";
                case OleDbType.VarChar:
                    return "System.String";
                case OleDbType.Variant:
                    return "System.Object";
                case OleDbType.VarNumeric:
                    return "System.Decimal";
                case OleDbType.VarWChar:
                    return "System.String";
                case OleDbType.WChar:
                    return "System.String";
                default:
                    return type.ToString();

            }


        }

        #endregion

        #region Constants
        /// <summary>
        /// These strings are the item-type keys compared with Filter.ItemType, Annotation.ItemType
        /// and Annotation.ParentType. Changing a value stops existing filters and annotations with
        /// the old value from matching.
        /// </summary>
        public const string TableItems = "Tables";
        public const string ColumnItems = "Columns";
        public const string ViewItems = "Views";
        public const string ProcedureItems = "Procedures";
        public const string ParameterItems = "Parameters";
        #endregion

        /// <summary>
        /// The text is always built from Name, and assigned values are dropped.
        /// </summary>
        public override string Description {
            get {
                return "This database reference documents the " + Name + " database."; 
            }
            set {
            }
        }
    }
}
