/*
 * Holds the catalogue of one database as serialized lists of tables, views, procedures, functions,
 * queries, forms, reports, macros and modules, and answers the generic Source questions about
 * them: which item types exist, how items and their listings are typed, and which layout settings
 * apply. Layout settings and properties are found by reflection, under names built from each item
 * type's singular label, on the first DatabaseReferenceSettings of the project and on
 * DatabaseLayoutFactory. ApplyFilters turns the source's filters into Exclude flags on tables,
 * views and procedures, and GetMismatchedAnnotations reports annotations whose item is no longer
 * in the catalogue. Comment text read from the database is parsed into item descriptions,
 * annotations are gathered back into blocks for export, and view definitions are tokenized to
 * record which items they name. Subclasses supply the connection string and may write annotations
 * back as a script.
 */
using System;
using System.Collections.Generic;
using Jaltetor;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Database {
    /// <summary>
    /// A concrete source must supply ConnectionString. It may override RequiredComponent,
    /// CanWriteAnnotationsToScript and WriteAnnotationsToScript, whose base versions name no
    /// component, allow script writing and write nothing.
    /// </summary>
    public abstract class DatabaseSource : Source {
        
        #region Member variables
        /// <summary>
        /// Only the enum member's name is used in this class, as SourceType.
        /// </summary>
        private DatabaseType mDatabaseType;
        /// <summary>
        /// Backs UserName and Password, whose Category and Description attributes group them under
        /// Security in a property grid.
        /// </summary>
        private string mUserName;
        private string mPassword;
        private string mSchema;
        /// <summary>
        /// The nine item lists are created empty by the constructor and replaced through their
        /// property setters. Functions holds DatabaseProcedure objects just as mProcedures does,
        /// and GetTypeOfItem tells the two apart by ProcedureType, not by the list an item sits in.
        /// </summary>
        private List<DatabaseTable> mTables;
        private List<DatabaseView> mViews;
        private List<DatabaseProcedure> mProcedures;
        private List<DatabaseProcedure> mFunctions;
        private List<DatabaseQuery> mQueries;
        private List<DatabaseForm> mForms;
        private List<DatabaseReport> mReports;
        private List<DatabaseMacro> mMacros;
        private List<DatabaseModule> mModules;
        private string mTitle;
        private string mWarning;
        /// <summary>
        /// Starts as DocBookFragment.Empty rather than null, so Description is null only if a
        /// caller assigns null.
        /// </summary>
        private DocBookFragment mDescription;

        //  Used to speed auto-filter implementation
        private bool mExcludeAllTables = false;
        /// <summary>
        /// ApplyFilters resets all three flags. It sets a flag when an Exclude filter with the
        /// pattern "*" names its item type, and clears it as soon as any include filter matches an
        /// item of that type, even if a later filter excludes that item again. So true means the
        /// catch-all applied and no include ever matched.
        /// </summary>
        private bool mExcludeAllViews = false;
        private bool mExcludeAllProcedures = false;
        #endregion

        #region Properties
        /// <summary>
        /// XmlIgnore keeps the connection string out of the saved XML; each subclass builds it.
        /// </summary>
        [XmlIgnore]
        public abstract string ConnectionString {
            get;
        }

        /// <summary>
        /// The client software the source needs, named by the verify page when it is missing.
        /// </summary>
        [XmlIgnore]
        public virtual string RequiredComponent {
            get { return null; }
        }

        /// <summary>
        /// A note from the last Load or Verify (for example a part of the catalogue that could not
        /// be read), shown by the verify page.
        /// </summary>
        [XmlIgnore]
        public string Warning {
            get { return mWarning; }
            set { mWarning = value; }
        }

        /// <summary>
        /// False where the database has no place for comments.
        /// </summary>
        [XmlIgnore]
        public virtual bool CanWriteAnnotationsToScript {
            get { return true; }
        }

        [XmlIgnore]
        public override string SourceFamily {
            // The family is "Database" for every subclass, while SourceType varies with
            // DatabaseType.
            get { return "Database"; }
        }

        /// <summary>
        /// The three flags are XmlIgnore, so they are not saved. They hold what the last
        /// ApplyFilters computed, and setting one directly changes no item's Exclude flag.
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
        /// XmlElement on a list writes its entries as repeated Table elements directly inside the
        /// source element, with no wrapping element. The other lists below follow the same pattern.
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

        /// <summary>
        /// Functions share the DatabaseProcedure type with Procedures; the distinct element name
        /// Function keeps the two lists apart in the XML.
        /// </summary>
        [XmlElement(typeof(DatabaseProcedure), ElementName = "Function")]
        public List<DatabaseProcedure> Functions
        {
            get { return mFunctions; }
            set { mFunctions = value; }
        }

        [XmlElement(typeof(DatabaseQuery), ElementName = "Query")]
        public List<DatabaseQuery> Queries
        {
            get { return mQueries; }
            set { mQueries = value; }
        }

        [XmlElement(typeof(DatabaseForm), ElementName = "Form")]
        public List<DatabaseForm> Forms
        {
            get { return mForms; }
            set { mForms = value; }
        }

        [XmlElement(typeof(DatabaseReport), ElementName = "Report")]
        public List<DatabaseReport> Reports
        {
            get { return mReports; }
            set { mReports = value; }
        }

        [XmlElement(typeof(DatabaseMacro), ElementName = "Macro")]
        public List<DatabaseMacro> Macros
        {
            get { return mMacros; }
            set { mMacros = value; }
        }

        [XmlElement(typeof(DatabaseModule), ElementName = "Module")]
        public List<DatabaseModule> Modules
        {
            get { return mModules; }
            set { mModules = value; }
        }

        /// <summary>
        /// Saved with the source; SourceType reports it by name.
        /// </summary>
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
        /// For example, a source named "Sales" has the title "Sales Database"; null restores it.
        /// </summary>
        public override string Title {
            get {
                // Only null falls back to the default, so an empty string set as the title stays
                // an empty title.
                return mTitle ?? Name + " Database";
            }
            set {
                mTitle = value;
            }
        }

        public override string SourceType {
            get {
                // The enum member's name, unchanged.
                return DatabaseType.ToString();
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Every list starts empty, so the counting and enumerating methods below work on a fresh
        /// source. A list is null only if a setter is given null.
        /// </summary>
        public DatabaseSource()
        {
            mTables = new List<DatabaseTable>();
            mViews = new List<DatabaseView>();
            mProcedures = new List<DatabaseProcedure>();
            mFunctions = new List<DatabaseProcedure>();
            mQueries = new List<DatabaseQuery>();
            mForms = new List<DatabaseForm>();
            mReports = new List<DatabaseReport>();
            mMacros = new List<DatabaseMacro>();
            mModules = new List<DatabaseModule>();
            mDescription = DocBookFragment.Empty;
        }
        #endregion

        #region Methods

        public override List<Source> GetDependencies() {
            // A database source has no dependencies on other sources; a new empty list is returned
            // on each call.
            return new List<Source>();
        }

        public override List<IDescribable> GetPreviewItems() {
            // Only tables are previewed. The list is a copy, so adding to or removing from it
            // leaves Tables unchanged.
            return new List<IDescribable> (Tables.ToArray());
        }

        /// <summary>
        /// Returns the annotations whose target is not in the catalogue. It checks tables, views,
        /// procedures, table and view columns, and parameters of procedures or functions.
        /// Annotations of any other item type, and those with a null or empty ItemName, are never
        /// returned, and each annotation is added at most once.
        /// </summary>
        public override List<Annotation> GetMismatchedAnnotations() {
            Dictionary<string, DatabaseTable> tables;
            Dictionary<string, DatabaseView> views;
            Dictionary<string, DatabaseProcedure> procedures;
            Dictionary<string, DatabaseProcedure> functions;
            DatabaseProcedure routine;
            Dictionary<string, DatabaseColumn> columns;
            Dictionary<string, DatabaseColumn> viewcolumns;
            Dictionary<string, DatabaseParameter> parameters;

            List<Annotation> result;
            
            // The top-level lookups are built once per call. Column and parameter lookups are
            // built per annotation from the parent found in these.
            tables = DatabaseTable.ListToDictionary(Tables);
            views = DatabaseView.ListToDictionary(Views);
            procedures = DatabaseProcedure.ListToDictionary(Procedures);
            functions = DatabaseProcedure.ListToDictionary(Functions);
            
            result = new List<Annotation>();

            foreach (Annotation annotation in Annotations) {
                // An annotation with no ItemName belongs to the source itself, so there is no
                // catalogue entry to check.
                if (annotation.ItemName != null && annotation.ItemName.Length > 0)
                { 
                    switch (annotation.ItemType) {
                        case DatabaseSource.TableItems:
                            if (!tables.ContainsKey(annotation.ItemName)) {
                                result.Add(annotation);
                        } 
                        break;
                    case DatabaseSource.ColumnItems:
                        // A column is looked up under the parent kind recorded in ParentType. A
                        // column annotation whose parent is neither a table nor a view, such as a
                        // query column, is not checked.
                        switch (annotation.ParentType) {
                            case DatabaseSource.TableItems:
                                // A missing parent table is enough to report the column. Example:
                                // the annotation of column "ID" under table "Orders" is returned
                                // when "Orders" is gone, or when "Orders" exists but has no column
                                // "ID".
                                if (!tables.ContainsKey(annotation.ParentName)) {
                                    result.Add(annotation); 
                                } else {
                                    // The column lookup is rebuilt for each column annotation,
                                    // from the table found above.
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
                                    // Same as for tables, using the view's columns.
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
                        // A missing parent procedure or function is enough to report the parameter
                        // annotation; its parameters are not checked.
                        if (!procedures.TryGetValue(annotation.ParentName, out routine) && !functions.TryGetValue(annotation.ParentName, out routine)) {
                            result.Add(annotation); 
                        } else {
                            // routine holds whichever list had the parent. Procedures are searched
                            // first, so a name present in both lists resolves to the procedure.
                            parameters = DatabaseParameter.ListToDictionary(routine.Parameters);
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
        /// Item types are returned in a fixed order: tables, views, functions, procedures, then the
        /// Access queries, forms, reports, macros and modules. A collection with no entries is left
        /// out, so an empty source returns an empty list.
        /// </summary>
        public override List<string> GetTopLevelItemTypes() {
            List<string> result = new List<string>();
            foreach (string itemType in AllItemTypes) {
                // GetItemList gives the live list, so the count includes items added since any
                // earlier call.
                if (GetItemList(itemType).Count > 0) {
                    result.Add(itemType);
                }
            }
            return result;
        }

        /// <summary>
        /// The order of this array fixes the order of GetTopLevelItemTypes, and so the order in
        /// which CacheItemReferences walks item types. Sub-item types such as Columns are not in
        /// it.
        /// </summary>
        private static readonly string[] AllItemTypes = { TableItems, ViewItems, FunctionItems, ProcedureItems, QueryItems, FormItems, ReportItems, MacroItems, ModuleItems };

        /// <summary>
        /// Returns the live list, not a copy, as a non-generic IList so callers can count and
        /// enumerate any of the nine kinds alike. Any other string, including sub-item types such
        /// as Columns, throws ArgumentException.
        /// </summary>
        private System.Collections.IList GetItemList(string itemType) {
            switch (itemType) {
                case TableItems: return Tables;
                case ViewItems: return Views;
                case FunctionItems: return Functions;
                case ProcedureItems: return Procedures;
                case QueryItems: return Queries;
                case FormItems: return Forms;
                case ReportItems: return Reports;
                case MacroItems: return Macros;
                case ModuleItems: return Modules;
                default:
                    throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        /// <summary>
        /// The singular label of a top-level item type, e.g. "Table" for TableItems.
        /// </summary>
        public override string GetItemTypeLabel(string itemType) {
            // This call only validates itemType: an unknown type throws here before a label is
            // built. The label drops the final letter, so "Tables" gives "Table" and "Procedures"
            // gives "Procedure". "Queries" is handled apart because dropping one letter would give
            // "Querie".
            GetItemList(itemType);
            return itemType == QueryItems ? "Query" : itemType.Substring(0, itemType.Length - 1);
        }

        /// <summary>
        /// Sub-items are typed as well as top-level items, because annotations of listing entries
        /// are keyed by the entry's type.
        /// </summary>
        public override string GetTypeOfItem(IDescribable item) {
            // Each concrete item class maps to its own type constant. Top-level items map to the
            // plural names that GetItemList accepts, and sub-items map to listing names. Anything
            // else throws ArgumentException.
            if (item is DatabaseTable) {
                return DatabaseSource.TableItems;
            } else if (item is DatabaseView) {
                return DatabaseSource.ViewItems;
            } else if (item is DatabaseProcedure) {
                // A procedure whose ProcedureType is Function is typed as FunctionItems; every
                // other procedure is typed as ProcedureItems.
                return ((DatabaseProcedure)item).ProcedureType == ProcedureType.Function ? FunctionItems : ProcedureItems;
            } else if (item is DatabaseQuery) {
                return QueryItems;
            } else if (item is DatabaseForm) {
                return FormItems;
            } else if (item is DatabaseReport) {
                return ReportItems;
            } else if (item is DatabaseMacro) {
                return MacroItems;
            } else if (item is DatabaseModule) {
                return ModuleItems;
            } else if (item is DatabaseColumn) {
                return ColumnItems;
            } else if (item is DatabaseParameter) {
                return ParameterItems;
            } else if (item is DatabaseIndex) {
                return IndexItems;
            } else if (item is DatabaseRelationship) {
                return RelationshipItems;
            } else if (item is DatabaseConstraint) {
                return ConstraintItems;
            } else if (item is DatabaseTrigger) {
                return TriggerItems;
            } else if (item is DatabaseFormControl) {
                return ControlItems;
            } else if (item is DatabaseMacroAction) {
                return ActionItems;
            } else if (item is DatabaseModuleProc) {
                return ProcItems;
            } else if (item is Source) {
                return SourceItems;
            } else {
                throw new ArgumentException("Invalid item", "item"); 
            }
        }

        public override List<IDescribable> GetTopLevelItems(string itemType) {
            // A new list holding the same item objects, so callers may reorder it without touching
            // the source. An unknown itemType throws through GetItemList.
            List<IDescribable> result = new List<IDescribable>();
            foreach (IDescribable item in GetItemList(itemType)) {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Tables, views and queries map to ColumnItems, so a column's type alone doesn't show which
        /// kind of parent it has. Annotations record this in ParentType.
        /// </summary>
        public override string GetSubItemType(string itemType) {
            // Each top-level type maps to one main listing: tables, views and queries to columns,
            // routines and reports to parameters, forms to controls, macros to actions and modules
            // to procs. Other listings, such as a table's Indexes, are reached through GetSubItems
            // by property name.
            switch (itemType) {
                case TableItems:
                case ViewItems:
                case QueryItems:
                    return ColumnItems;
                case FunctionItems:
                case ProcedureItems:
                case ReportItems:
                    return ParameterItems;
                case FormItems:
                    return ControlItems;
                case MacroItems:
                    return ActionItems;
                case ModuleItems:
                    return ProcItems;
                default:
                    throw new ArgumentException("Invalid item type", "itemType");
            }
        }

        /// <summary>
        /// itemType is the parent's type. The listing is taken from the parent's property named
        /// after the sub-item type (Columns, Parameters, Indexes, Relationships, Constraints,
        /// Triggers, Controls, Actions, Procs); an item without it has no sub-items.
        /// </summary>
        public override List<IDescribable> GetSubItems(IDescribable item, string itemType, string subItemType) {
            List<IDescribable> result = new List<IDescribable>();
            // The sub-item type doubles as a property name, so "Columns" reads the item's Columns
            // property.
            PropertyInfo property = item.GetType().GetProperty(subItemType);
            // A missing property, or one whose value is null or not a list, gives an empty result
            // rather than an error. An element that is not IDescribable makes the cast below
            // throw.
            System.Collections.IList list = property == null ? null : property.GetValue(item, null) as System.Collections.IList;
            if (list != null) {
                foreach (object subItem in list) {
                    result.Add((IDescribable)subItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets Exclude on each table, view and procedure; functions and the other item kinds are
        /// left as they are. For each kind, every item first takes the exclude-all default. Then
        /// every filter of that kind is tried in list order against the item's upper-cased name,
        /// and each match overwrites the flag, so the last matching filter wins. Example: Exclude
        /// "*" followed by an Include matching "CUSTOMERS" excludes every table except CUSTOMERS
        /// and leaves ExcludeAllTables false.
        /// </summary>
        public override void ApplyFilters() {
            mExcludeAllTables = false;
            mExcludeAllViews = false;
            mExcludeAllProcedures = false;

            foreach (Filter filter in Filters) {
                // The pattern is compared as the exact text "*". Only these three item types have
                // an exclude-all flag.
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

            // Each table's default comes from the flag. With no exclude-all filter, a table stays
            // included unless a filter excludes it.
            foreach (DatabaseTable table in mTables) {
                table.Exclude = mExcludeAllTables;
            }


            foreach (DatabaseTable table in mTables) {
                foreach (Filter filter in Filters) {
                    if (filter.ItemType == DatabaseSource.TableItems) {
                        // ToUpper uses the current culture, unlike the ToUpperInvariant of the
                        // view-reference code below. Filters are matched against this upper-cased
                        // name.
                        string a = table.Name.ToUpper();
                        // IsMatch succeeds on a match anywhere in the name unless the pattern
                        // itself is anchored.
                        if (Regex.IsMatch(a, filter.RegularExpressionPattern)) {
                            table.Exclude = (filter.FilterType == FilterType.Exclude);
                            // One included table clears the flag for the rest of this run; a later
                            // match that excludes the same table does not set it again.
                            if (!table.Exclude) {
                                ExcludeAllTables = false;
                            }
                        }
                    }
                }
            }

            // Views follow the same two steps as tables, with their own flag.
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

            // Procedures follow the same two steps; the Functions list is not touched.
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
        /// Maps an OLE DB type to a C# type name, preferring keywords such as int. Empty, Error,
        /// Guid and any other value with no case here fall back to AdoToDotNet. Every date and time
        /// kind maps to System.DateTime.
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
                    // TinyInt is signed and UnsignedTinyInt unsigned, so they map to sbyte and
                    // byte respectively.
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
                    // Example: OleDbType.Guid has no case above, so it comes back as
                    // "System.Guid".
                    return AdoToDotNet(type);

            }


        }

        /// <summary>
        /// Maps an OLE DB type to a Visual Basic type name. Some integer kinds, such as SmallInt
        /// and the unsigned types, come back as full framework names rather than keywords. A value
        /// with no case gets its enum name, or its number when the value has no name.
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
        /// Maps an OLE DB type to a Java type name. Java's integer primitives are signed, so each
        /// unsigned type maps to the signed type of the same width, e.g. UnsignedInt to int. Exact
        /// numerics and currency map to java.math.BigDecimal, and the date kinds map to
        /// java.sql.Date, Time or Timestamp. Empty, Error and Guid fall through to AdoToDotNet.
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
                    return "String";
                case OleDbType.Char:
                    return "String";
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
                    return "Object";
                case OleDbType.Integer:
                    return "int";
                case OleDbType.IUnknown:
                    return "Object";
                case OleDbType.LongVarBinary:
                    return "byte[]";
                case OleDbType.LongVarChar:
                    return "String";
                case OleDbType.LongVarWChar:
                    return "String";
                case OleDbType.Numeric:
                    return "java.math.BigDecimal";
                case OleDbType.PropVariant:
                    return "Object";
                case OleDbType.Single:
                    return "float";
                case OleDbType.SmallInt:
                    return "short";
                case OleDbType.TinyInt:
                    return "byte";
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
                    return "String";
                case OleDbType.Variant:
                    return "Object";
                case OleDbType.VarNumeric:
                    return "java.math.BigDecimal";
                case OleDbType.VarWChar:
                    return "String";
                case OleDbType.WChar:
                    return "String";
                default:
                    return AdoToDotNet(type);

            }

        }

        /// <summary>
        /// Gives full .NET framework type names and is the fallback of the C# and Java mappings. A
        /// value with no case returns its enum name, or its number when it has none.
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

        #region Current source API

        public override Content CreateReferenceContent(Project project) {
            // The content names its source by Name rather than holding this object.
            DatabaseReferenceContent content = new DatabaseReferenceContent(project);
            content.Source = Name;
            return content;
        }

        /// <summary>
        /// Writes the annotations as a script in the database's own dialect. The base writes
        /// nothing; the sources whose database keeps comments override it.
        /// </summary>
        public virtual void WriteAnnotationsToScript(StreamWriter writer, Project project, CommentModel commentModel, bool modifiedOnly) {
        }

        /// <summary>
        /// The layout kind of an item type: "Database" for the source itself, else the singular
        /// label, e.g. "Table". It names the layout settings, properties and text ids.
        /// </summary>
        private string GetLayoutKind(string itemType) {
            // Example: SourceItems gives "Database" and QueryItems gives "Query". An unknown type
            // throws in GetItemTypeLabel.
            return itemType == SourceItems ? "Database" : GetItemTypeLabel(itemType);
        }

        /// <summary>
        /// Returns the first DatabaseReferenceSettings among the project's output settings, or null
        /// when there is none.
        /// </summary>
        private static DatabaseReferenceSettings FindSettings(Project project) {
            foreach (object setting in project.GetOutputSettings()) {
                if (setting is DatabaseReferenceSettings) {
                    return (DatabaseReferenceSettings)setting;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a public property by name. An unknown name gives a null PropertyInfo and so a
        /// NullReferenceException, a null target fails in GetValue, and a value of another type
        /// fails the cast.
        /// </summary>
        private static T GetNamed<T>(Type type, object target, string name) {
            return (T)type.GetProperty(name) .GetValue(target, null);
        }

        /// <summary>
        /// Invokes a public static parameterless method of DatabaseLayoutFactory by name, with no
        /// target and no arguments. An unknown name fails the same way as in GetNamed.
        /// </summary>
        private static T CallFactory<T>(string name) {
            return (T)typeof(DatabaseLayoutFactory).GetMethod(name).Invoke(null, null);
        }

        /// <summary>
        /// The first DatabaseReferenceSettings among the project outputs supplies the layouts.
        /// </summary>
        public override List<LayoutSetting> GetItemSettings(Project project, string itemType) {
            // Example: TableItems reads TableLayoutSettings and SourceItems reads
            // DatabaseLayoutSettings. If the project has no DatabaseReferenceSettings,
            // FindSettings returns null and the property read fails.
            return GetNamed<List<LayoutSetting>>(typeof(DatabaseReferenceSettings), FindSettings(project), GetLayoutKind(itemType) + "LayoutSettings");
        }

        public override OrderedDictionary<string, LayoutProperty> GetItemProperties(string itemType) {
            // Example: ViewItems calls GetViewLayoutProperties.
            return CallFactory<OrderedDictionary<string, LayoutProperty>>("Get" + GetLayoutKind(itemType) + "LayoutProperties");
        }

        public override List<LayoutSetting> GetSummarySettings(Project project, string itemType) {
            // The same lookup as GetItemSettings with "Summary" inserted, e.g.
            // TableSummaryLayoutSettings.
            return GetNamed<List<LayoutSetting>>(typeof(DatabaseReferenceSettings), FindSettings(project), GetLayoutKind(itemType) + "SummaryLayoutSettings");
        }

        public override OrderedDictionary<string, LayoutProperty> GetSummaryProperties(string itemType) {
            // Example: TableItems calls GetTableSummaryLayoutProperties.
            return CallFactory<OrderedDictionary<string, LayoutProperty>>("Get" + GetLayoutKind(itemType) + "SummaryLayoutProperties");
        }

        /// <summary>
        /// Records which items each view, query, form and report names, for "Referenced By".
        /// </summary>
        public override void CacheItemReferences(ItemCache cache) {
            // Walks item types in AllItemTypes order, skipping empty ones. An item's references
            // come from a property named References of type List<ItemReference>. Items without
            // that property, or with a null list, add nothing.
            foreach (string itemType in GetTopLevelItemTypes()) {
                foreach (IDescribable item in GetTopLevelItems(itemType)) {
                    PropertyInfo property = item.GetType().GetProperty("References");
                    List<ItemReference> references = property == null ? null : property.GetValue(item, null) as List<ItemReference>;
                    if (references != null) {
                        foreach (ItemReference reference in references) {
                            // The target's type and name come first, followed by the referring
                            // item's type, name and object, and this source.
                            cache.AddReference(reference.Type, reference.Name, itemType, item.Name, item, this);
                        }
                    }
                }
            }
        }

        public override SortedDictionary<string, string> GetCustomLanguageText(string customFile) {
            // Returns the same text as the static GetLanguageText; the instance adds nothing.
            return GetLanguageText(customFile);
        }

        /// <summary>
        /// The part's default language text, overlaid with the custom file when one is given.
        /// </summary>
        public static SortedDictionary<string, string> GetLanguageText(string customFile) {
            // The default text is an embedded resource of this assembly. The stream is disposed
            // after both maps are built.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Jaltetor.TechWriter.Database.DefaultLanguageText.xml")) {
                return Content.LoadCustomTextMap(Content.LoadTextMap(stream), customFile);
            }
        }

        #endregion

        #region Comments and annotations

        /// <summary>
        /// Parses a database comment into the item's description, remarks and user-defined
        /// sections; a null comment leaves the item unchanged.
        /// </summary>
        public void ParseComments(string comments, DatabaseItem item) {
            // Null or empty text leaves the item untouched. Otherwise description and remarks are
            // both replaced, and a part absent from the comment becomes Empty. So a comment with
            // only a summary clears remarks set earlier.
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) {
                item.Description = block.Summary ?? DocBookFragment.Empty;
                item.Remarks = block.Remarks ?? DocBookFragment.Empty;
                item.UserDefinedComments = block.UserDefined;
            }
        }

        /// <summary>
        /// Fills the given source, which need not be this one.
        /// </summary>
        public void ParseComments(string comments, DatabaseSource source) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) {
                source.Description = block.Summary ?? DocBookFragment.Empty;
                source.Remarks = block.Remarks ?? DocBookFragment.Empty;
                source.UserDefinedComments = block.UserDefined;
            }
        }

        public void ParseComments(string comments, DatabaseQuery item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.Remarks = block.Remarks ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        public void ParseComments(string comments, DatabaseForm item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.Remarks = block.Remarks ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        /// <summary>
        /// Form controls, macro actions and module procs take only a description and user-defined
        /// sections; their remarks are not set.
        /// </summary>
        public void ParseComments(string comments, DatabaseFormControl item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        public void ParseComments(string comments, DatabaseReport item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.Remarks = block.Remarks ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        public void ParseComments(string comments, DatabaseMacro item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.Remarks = block.Remarks ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        public void ParseComments(string comments, DatabaseMacroAction item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        public void ParseComments(string comments, DatabaseModule item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.Remarks = block.Remarks ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        public void ParseComments(string comments, DatabaseModuleProc item) {
            CommentBlock block = ParseCommentBlock(comments);
            if (block != null) { item.Description = block.Summary ?? DocBookFragment.Empty; item.UserDefinedComments = block.UserDefined; }
        }

        /// <summary>
        /// Null and empty strings both count as no comment. Any other text is parsed in this
        /// source's CommentModel.
        /// </summary>
        private CommentBlock ParseCommentBlock(string comments) {
            return string.IsNullOrEmpty(comments) ? null : CommentBlock.Parse(comments, CommentModel);
        }

        /// <summary>
        /// Builds the block of an item's annotations for export: one section per editable layout
        /// setting, and for each listing setting (Columns, Indexes...) the annotations of each
        /// listed entry, keyed by the listing's property type and the entry's name. Without an
        /// annotation the item's own value is taken, unless modifiedOnly is set.
        /// </summary>
        public AnnotationBlock ApplyAnnotations(IDescribable item, Dictionary<string, Annotation> annotationMap, string name, List<LayoutSetting> settings, OrderedDictionary<string, LayoutProperty> propertyMap, bool modifiedOnly) {
            // The name argument, not item.Name, keys the item's annotations and parents its
            // entries' annotations. Example: for table "Orders" with a Columns setting that lists
            // Description, column "ID" is looked up as Annotation(ColumnItems, "ID", TableItems,
            // "Orders", "Description").
            AnnotationBlock block = new AnnotationBlock();
            string itemType = GetTypeOfItem(item);
            // The default is null, so an item with no title annotation leaves Title null.
            block.Title = Annotation.GetText(annotationMap, new Annotation(itemType, name, Annotation.TitleType), null);
            foreach (LayoutSetting setting in settings) {
                // Settings whose property the map does not know are skipped.
                if (!propertyMap.ContainsKey(setting.PropertyType)) {
                    continue;
                }
                LayoutProperty property = propertyMap[setting.PropertyType];
                // A property with sub-properties is a listing. Every other property is a plain
                // section, and a plain property that cannot be edited is left out.
                if (property.Properties.Count > 0) {
                    Dictionary<string, Dictionary<string, DocBookFragment>> listing = new Dictionary<string, Dictionary<string, DocBookFragment>>();
                    foreach (IDescribable entry in GetSubItems(item, itemType, setting.PropertyType)) {
                        Dictionary<string, DocBookFragment> sections = new Dictionary<string, DocBookFragment>();
                        foreach (LayoutSetting column in setting.Settings) {
                            if (property.Properties.ContainsKey(column.PropertyType) && property.Properties[column.PropertyType].CanEdit) {
                                // A user-defined section is keyed by its own name from the
                                // setting, not by the word "UserDefined".
                                string annotationType = column.PropertyType == "UserDefined" ? column.UserDefined : column.PropertyType;
                                AddAnnotation(sections, entry, Annotation.GetXml(annotationMap, new Annotation(GetTypeOfItem(entry), entry.Name, itemType, name, annotationType), null), annotationType, modifiedOnly);
                            }
                        }
                        // Every entry gets a dictionary, which is empty if nothing applied. Two
                        // entries with the same name share one key, and the later replaces the
                        // earlier.
                        listing[entry.Name] = sections;
                    }
                    block.ListingAnnotations[setting.PropertyType] = listing;
                } else if (property.CanEdit) {
                    string annotationType = setting.PropertyType == "UserDefined" ? setting.UserDefined : setting.PropertyType;
                    AddAnnotation(block.SectionAnnotations, item, Annotation.GetXml(annotationMap, new Annotation(itemType, name, annotationType), null), annotationType, modifiedOnly);
                }
            }
            return block;
        }

        private static void AddAnnotation(Dictionary<string, DocBookFragment> sections, IDescribable item, DocBookFragment xml, string annotationType, bool modifiedOnly) {
            // With no annotation, and unless modifiedOnly is set, the item's own property of the
            // same name is taken. A missing property, or one not holding a DocBookFragment, gives
            // Empty. With modifiedOnly set and no annotation, nothing is added.
            if (xml == null && !modifiedOnly) {
                PropertyInfo property = item.GetType().GetProperty(annotationType);
                xml = (property == null ? null : property.GetValue(item, null) as DocBookFragment) ?? DocBookFragment.Empty;
            }
            if (xml != null) {
                sections[annotationType] = xml;
            }
        }

        /// <summary>
        /// Formats the block's sections, leaving out the named listings, as comment text in the
        /// given model (Inline is plain text). Null when the block holds no section at all.
        /// </summary>
        public string FormatComments(AnnotationBlock block, CommentModel model, List<string> excludedListings) {
            // Null marks a block with no sections at all, even if it has listings.
            if (block.SectionAnnotations.Count == 0) {
                return null;
            }
            AnnotationBlock sections = new AnnotationBlock();
            foreach (KeyValuePair<string, DocBookFragment> section in block.SectionAnnotations) {
                // Sections without nodes are dropped, so blank text writes nothing.
                if (section.Value.Nodes.Count > 0) {
                    sections.SectionAnnotations.Add(section.Key, section.Value);
                }
            }
            foreach (KeyValuePair<string, Dictionary<string, Dictionary<string, DocBookFragment>>> listing in block.ListingAnnotations) {
                // excludedListings is read once per listing, so it may be null only when the block
                // has no listings.
                if (!excludedListings.Contains(listing.Key)) {
                    sections.ListingAnnotations.Add(listing.Key, listing.Value);
                }
            }
            // Returns an empty string, not null, when the filtered block is empty, e.g. every
            // section was blank and every listing excluded.
            if (sections.IsEmpty()) {
                return string.Empty;
            }
            // Inline comments are formatted as plain text, and surrounding whitespace is trimmed.
            return sections.Format(model == CommentModel.Inline ? CommentModel.PlainText : model).Trim();
        }

        #endregion

        #region View references

        /// <summary>
        /// Joins the item maps into one, keyed by upper-case name; the first map wins a name.
        /// </summary>
        public Dictionary<string, IDescribable> BuildItemMap(Dictionary<string, IDescribable>[] maps) {
            // Keys are upper-cased with the invariant culture, so a lookup is case-insensitive
            // when the caller upper-cases too. Example: if the table map and the view map, in that
            // order, both hold "Orders", the table is kept. Within one map, of two keys that
            // differ only in case, the one enumerated first wins.
            Dictionary<string, IDescribable> result = new Dictionary<string, IDescribable>();
            foreach (Dictionary<string, IDescribable> map in maps) {
                foreach (KeyValuePair<string, IDescribable> entry in map) {
                    if (!result.ContainsKey(entry.Key.ToUpperInvariant())) {
                        result.Add(entry.Key.ToUpperInvariant(), entry.Value);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The items of the map that the definition names, each once, in order of appearance.
        /// </summary>
        public List<ItemReference> ParseViewReferences(string definition, Dictionary<string, IDescribable> map) {
            List<ItemReference> result = new List<ItemReference>();
            List<IDescribable> found = new List<IDescribable>();
            // A null definition names nothing and gives an empty list.
            if (definition == null) {
                return result;
            }
            // The reader is created for this source. Only identifier and quoted-identifier tokens
            // are matched, and a quoted one is matched by its unquoted text.
            SqlTextReader reader = SqlTextReader.CreateReader(definition, this);
            while (reader.Read()) {
                IDescribable item;
                // Upper-casing matches the keys built by BuildItemMap. The found list stops
                // repeats, so Orders and a quoted Orders give one reference.
                if ((reader.TokenType == TokenType.Identifier || reader.TokenType == TokenType.QuotedIdentifier)
                    && map.TryGetValue((reader.UnquotedValue ?? reader.Value).ToUpperInvariant(), out item) && !found.Contains(item)) {
                    found.Add(item);
                    // The reference records the item's own Name, not the casing of the token,
                    // together with the item's type.
                    result.Add(new ItemReference(item.Name, GetTypeOfItem(item)));
                }
            }
            return result;
        }

        #endregion

        #region Constants
        /// <summary>
        /// These strings are load-bearing. GetSubItems and ApplyAnnotations use them as item
        /// property names (Columns, Parameters and so on), and GetItemTypeLabel derives labels by
        /// dropping the final letter. Layout property and factory method names are built from those
        /// labels, so renaming one breaks those lookups.
        /// </summary>
        public const string TableItems = "Tables";
        public const string ColumnItems = "Columns";
        public const string ViewItems = "Views";
        public const string ProcedureItems = "Procedures";
        public const string ParameterItems = "Parameters";
        public const string FunctionItems = "Functions";
        public const string QueryItems = "Queries";
        public const string FormItems = "Forms";
        public const string ReportItems = "Reports";
        public const string MacroItems = "Macros";
        public const string ModuleItems = "Modules";
        public const string IndexItems = "Indexes";
        public const string RelationshipItems = "Relationships";
        public const string ConstraintItems = "Constraints";
        public const string TriggerItems = "Triggers";
        public const string ControlItems = "Controls";
        public const string ActionItems = "Actions";
        public const string ProcItems = "Procs";
        #endregion

        /// <summary>
        /// The database's own comment, read by Load.
        /// </summary>
        public override DocBookFragment Description {
            // Starts as Empty from the constructor and overrides the base Description with this
            // field.
            get { return mDescription; }
            set { mDescription = value; }
        }
    }
}
