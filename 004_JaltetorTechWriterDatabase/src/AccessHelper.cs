/*
 * Reads the schema and objects of an Access database file into catalog objects through three
 * channels: a read-only DAO database for tables, indexes, relations and queries, an OLE DB
 * connection for column precision and scale, and an automated msaccess.exe process for forms,
 * reports, macros and modules. Connect opens the DAO database and the connection, and can
 * optionally start and quit Access once as a check. When extended objects are documented,
 * FindForms closes both handles and starts Access for good. So the DAO-based finders must run
 * before FindForms, and FindReports, FindMacros and FindModules after it. Each finder collects
 * items in a SortedDictionary keyed by name, so results come back sorted and a repeated name
 * throws. Descriptions and status bar texts go to the source's ParseComments, and Dispose releases
 * whichever channels are still open.
 */
extern alias OleDbStandIn;
using System;
using System.Collections.Generic;
using System.Data;
using OleDbStandIn::System.Data.OleDb;
using OleDbType = System.Data.OleDb.OleDbType;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Jaltetor.TechWriter.Common;
using Microsoft.Vbe.Interop;
using Microsoft.Win32;
using Dao = Microsoft.Office.Interop.Access.Dao;
using AccessApplication = Microsoft.Office.Interop.Access.Application;
using Microsoft.Office.Interop.Access;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Provides access to an Access database file.
    /// </summary>
    public class AccessHelper : IAccessHelper, IDisposable
    {
        /// <summary>
        /// Binds Win32 PrintWindow, which has a window draw itself into a device context;
        /// GetScreenshot passes the HDC of a fresh bitmap with flags 0, so the picture comes from
        /// the window's own drawing rather than from a copy of the screen.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PrintWindow")]
        private static extern bool PrintWindow(
            IntPtr hwnd, // Window to copy, Handle to the window that will be copied. 
            IntPtr hdcBlt, // HDC to print into, Handle to the device context. 
            UInt32 nFlags // Optional flags, Specifies the drawing options. 
            );

        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        private static extern bool MoveWindow(
            IntPtr hwnd,
            int x,
            int y,
            int nWidth,
            int nHeight,
            bool bRepaint
            );

        /// <summary>
        /// Binds Win32 ShowWindow; FindForms calls it once on the Access main window with command
        /// 0, after every form has been handled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(
            IntPtr hwnd,
            int nCmdShow
            );

        /// <summary>
        /// ANSI entry points for reading and writing a window long; FindForms reads the extended
        /// style of the Access main window, changes two bits and writes it back.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongA", SetLastError = true)]
        private static extern int GetWindowLong(
            IntPtr hwnd,
            int nIndex
            );

        [DllImport("user32.dll", EntryPoint = "SetWindowLongA", SetLastError = true)]
        private static extern int SetWindowLong(
            IntPtr hwnd,
            int nIndex,
            int dwNewLong
            );

        /// <summary>
        /// The insert-after handle is typed as int here; FindForms passes 0 for it and the flag
        /// value 0x054 as it stands, together with position and size.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        private static extern int SetWindowPos(
            IntPtr hwnd,
            int hwndInsertAfter,
            int x,
            int y,
            int cx,
            int cy,
            int flags
            );

        /// <summary>
        /// Index of the extended window style for GetWindowLong and SetWindowLong; adding
        /// WS_EX_TOOLWINDOW and removing WS_EX_APPWINDOW keeps the Access main window off the
        /// taskbar while it is used for screenshots.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_APPWINDOW = 0x40000;
        private const int WS_EX_TOOLWINDOW = 0x80;

        /// <summary>
        /// Set by Connect, read by every finder and cleared by Dispose, so no finder may run before
        /// Connect or after Dispose.
        /// </summary>
        private AccessSource mSource;
        /// <summary>
        /// Opened read-only by Connect and used by FindTables, FindViews, FindQueries and
        /// FindProcedures; FindForms closes it and sets it to null when extended objects are
        /// documented.
        /// </summary>
        private Dao.Database mDatabase;
        /// <summary>
        /// Used only by FindTables for numeric precision and scale; FindForms disposes it and sets
        /// it to null together with mDatabase.
        /// </summary>
        private OleDbConnection mConnection;
        /// <summary>
        /// Set by OpenApplication when Access cannot be used fully, and never cleared here, so the
        /// last message set is the one Warning returns.
        /// </summary>
        private string mWarning;
        /// <summary>
        /// Started by ShellGetDB; CloseApplication waits for it after quitting Access and kills it
        /// if it does not exit in time.
        /// </summary>
        private System.Diagnostics.Process mAccessProcess;
        /// <summary>
        /// Non-null from a successful OpenApplication until CloseApplication; FindForms,
        /// FindReports, FindMacros and FindModules all return empty lists while it is null.
        /// </summary>
        private AccessApplication mApplication;

        /// <summary>
        /// Destructor.
        /// </summary>
        ~AccessHelper()
        {
            // Dispose(bool) does not branch on its flag, so finalization closes the DAO database,
            // the connection and Access just as an explicit Dispose does.
            Dispose(false);
        }

        /// <summary>
        /// Gets an warning message after Connect is called.
        /// </summary>
        public string Warning
        {
            // Read after Connect or FindForms to learn why forms, reports, macros or modules may
            // come back empty.
            get { return mWarning; }
        }

        /// <summary>
        /// Connects to Access using the specified virtual source.
        /// </summary>
        /// <param name="source"></param>
        public void Connect(AccessSource source, bool verify)
        {
            mSource = source;

            if (source.DocumentExtendedObjects)
            {
                if (verify)
                {
                    // The check only proves that Access can be started and bound for this file,
                    // then quits it at once. A password-protected database makes OpenApplication
                    // return null and set Warning instead. A failure to start or bind surfaces as
                    // the DataException from ShellGetDB, while errors during shutdown are
                    // swallowed by CloseApplication.
                    mApplication = OpenApplication(mSource);
                    CloseApplication();
                }
            }

            // Both handles are opened on every Connect, whether or not Access was started; the
            // connection is opened at once, so a missing provider or wrong credentials throw here.
            mDatabase = OpenDatabase(source);
            mConnection = OpenConnection(source);
        }

        /// <summary>
        /// Loads database tables.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseTable> FindTables(bool preview)
        {
            // Reused twice: once per table to mark primary key columns, then reset and rebuilt per
            // table while the OLE DB schema rows are read.
            Dictionary<string, DatabaseColumn> columns = null;
            // Keyed by table name so the result is sorted, relations can find both of their
            // tables, and schema rows can be matched to tables.
            SortedDictionary<string, DatabaseTable> tables = new SortedDictionary<string, DatabaseTable>();

            try
            {
                // The database-level Comments summary property is parsed into the source itself; a
                // missing container, document or property in this chain raises COMException, which
                // is ignored and leaves the source unchanged.
                mSource.ParseComments(mDatabase.Containers["Databases"].Documents["SummaryInfo"].Properties["Comments"].Value as string, mSource);
            }
            catch (COMException)
            {
                // Document property may not be present.
            }

            foreach (Dao.TableDef tableDef in mDatabase.TableDefs)
            {
                // System tables are recognised by the dbSystemObject attribute bit and skipped, as
                // are table definitions without a name.
                if ((tableDef.Attributes & (int)Dao.TableDefAttributeEnum.dbSystemObject) == 0 && tableDef.Name != null)
                {
                    DatabaseTable table = new DatabaseTable(tableDef.Name);

                    // Preview collects names only: no descriptions, columns, constraints or
                    // indexes, and the relations and schema passes further down are skipped too.
                    if (!preview)
                    {
                        mSource.ParseComments(GetStringProperty(tableDef.Properties, "Description"), table);
                        table.RecordCount = tableDef.RecordCount;

                        string validationRule = tableDef.ValidationRule;

                        // A table-level validation rule becomes a constraint named after the
                        // table, with the rule as its condition and the validation text parsed as
                        // its comments.
                        if (validationRule != null && validationRule.Length > 0)
                        {
                            DatabaseConstraint tableConstraint = new DatabaseConstraint(table.Name);

                            tableConstraint.Condition = validationRule;
                            table.Constraints.Add(tableConstraint);
                            mSource.ParseComments(tableDef.ValidationText, tableConstraint);
                        }

                        foreach (Dao.Field field in tableDef.Fields)
                        {
                            DatabaseColumn column = new DatabaseColumn(field.Name);

                            column.DataType = GetOleDbType(field.Type);
                            // Attributes and the default value let GetNativeType tell AutoNumber,
                            // Hyperlink and AutoReplication ID apart from their base types.
                            column.NativeType = GetNativeType(field.Type, field.Attributes, field.DefaultValue as string);
                            column.Size = field.Size;
                            mSource.ParseComments(GetStringProperty(field.Properties, "Description"), column);
                            column.Nullable = !field.Required;

                            // Setting the properties of a column to this value causes an exception.
                            if (field.Type != (short)Dao.DataTypeEnum.dbBoolean)
                            {
                                column.DefaultValue = field.DefaultValue.ToString();
                            }

                            table.Columns.Add(column);

                            validationRule = field.ValidationRule;

                            if (validationRule != null && validationRule.Length > 0)
                            {
                                DatabaseConstraint columnConstraint = new DatabaseConstraint(column.Name);

                                // Column rules are stored without the column name, so the name is
                                // prefixed: column Age with rule >0 gives the condition "Age >0"
                                // on a constraint named Age.
                                columnConstraint.Condition = column.Name + ' ' + validationRule;
                                table.Constraints.Add(columnConstraint);
                                mSource.ParseComments(field.ValidationText, columnConstraint);
                            }
                        }

                        // Built after all fields are added so the index loop can find each primary
                        // key column by name; a key field missing from the table would throw.
                        columns = DatabaseColumn.ListToDictionary(table.Columns);

                        // In our universe, MS Access constraints that only involve a single
                        // column are not constraints, they are column properties. That makes
                        // them get documented in catalog descriptions the way they should be.
                        //
                        Dictionary<string, string> singleColumnConstraints = new Dictionary<string, string>();

                        foreach (Dao.Index index in tableDef.Indexes)
                        {
                            DatabaseIndex catalogIndex = new DatabaseIndex(index.Name);

                            // Primary key doesn't get a name.
                            if (index.Primary)
                            {
                                // Only the primary key index has its name cleared, and every
                                // other index keeps its name.
                                catalogIndex.Name = "";
                            }

                            catalogIndex.IsUnique = index.Unique;
                            catalogIndex.IsClustered = index.Clustered;
                            catalogIndex.IsPrimaryKey = index.Primary;

                            foreach (Dao.Field field in index.Fields as Dao.IndexFields)
                            {
                                catalogIndex.Columns.Add(field.Name);

                                // MS Access does not have column-level primary keys, only
                                // table-level primary keys that can span columns.
                                if (catalogIndex.IsPrimaryKey)
                                {
                                    // Every column of the primary key index is flagged, so a
                                    // composite key marks several columns.
                                    DatabaseColumn column = columns[field.Name];

                                    column.PrimaryKey = true;
                                }
                            }

                            // Skips a single-column index when an earlier one had the same primary
                            // flag, unique flag and column. The key joins them, as in
                            // "True|True|ID" for a unique primary key on ID, so a later unique
                            // primary index on ID is dropped while a plain index
                            // ("False|False|ID") is kept. Columns[0] is read, so an index reaching
                            // this check needs at least one column.
                            if (catalogIndex.Columns.Count <= 1 && singleColumnConstraints.ContainsKey(catalogIndex.IsPrimaryKey + "|" + catalogIndex.IsUnique + "|" + catalogIndex.Columns[0]))
                            {
                                continue;
                            }

                            if (catalogIndex.IsPrimaryKey)
                            {
                                // The primary key always comes first in the index list; other
                                // indexes keep the DAO order.
                                table.Indexes.Insert(0, catalogIndex);
                            }
                            else
                            {
                                table.Indexes.Add(catalogIndex);
                            }

                            // If this index includes a single column, remember it for later.
                            if (catalogIndex.Columns.Count == 1)
                            {
                                // Registered only after the index is added, so the first index
                                // with a given key is the one kept.
                                singleColumnConstraints.Add(catalogIndex.IsPrimaryKey + "|" + catalogIndex.IsUnique + "|" + catalogIndex.Columns[0], null);
                            }
                        }
                    }

                    tables.Add(table.Name, table);

                    // For the preview, don't get more tables than we need.
                    if (preview && tables.Count == 500)
                    {
                        break;
                    }
                }
            }

            if (preview)
            {
                // Preview results end here, so their tables carry no relationships, precision or
                // scale.
                return new List<DatabaseTable>(tables.Values);
            }

            // Each DAO relation becomes one relationship whose column lists pair up by position:
            // ForeignColumns[i] refers to PrimaryColumns[i].
            foreach (Dao.Relation relation in mDatabase.Relations)
            {
                DatabaseRelationship constraint = new DatabaseRelationship(relation.Name);

                constraint.ForeignTable = relation.ForeignTable;
                constraint.PrimaryTable = relation.Table;

                foreach (Dao.Field field in relation.Fields)
                {
                    constraint.ForeignColumns.Add(field.ForeignName);
                    constraint.PrimaryColumns.Add(field.Name);
                }

                // Kept only when both tables were loaded above. The same object goes to both
                // tables, and a self-referencing relation is added once so its table does not list
                // it twice.
                if (tables.ContainsKey(constraint.PrimaryTable) && tables.ContainsKey(constraint.ForeignTable))
                {
                    tables[constraint.PrimaryTable].Relationships.Add(constraint);

                    if (constraint.PrimaryTable != constraint.ForeignTable)
                    {
                        tables[constraint.ForeignTable].Relationships.Add(constraint);
                    }
                }
            }

            // Precision and scale come from the OLE DB Columns schema; rows are matched to loaded
            // tables by TABLE_NAME and to their columns by COLUMN_NAME.
            DataTable columnsSchema = mConnection.GetSchema(OleDbMetaDataCollectionNames.Columns);
            DataColumn colTableName = columnsSchema.Columns["TABLE_NAME"];
            DataColumn colColumnName = columnsSchema.Columns["COLUMN_NAME"];
            DataColumn colNumericPrecision = columnsSchema.Columns["NUMERIC_PRECISION"];
            DataColumn colNumericScale = columnsSchema.Columns["NUMERIC_SCALE"];
            string currentTableName = null;

            columns = null;

            foreach (DataRow row in columnsSchema.Rows)
            {
                // Rows for tables skipped earlier are ignored.
                string tableName = row.ItemArray[colTableName.Ordinal] as string;

                if (tables.ContainsKey(tableName))
                {
                    DatabaseTable table = tables[tableName];

                    // The column dictionary is rebuilt only when the table name changes between
                    // consecutive rows, so rows grouped by table cost one rebuild per table, and a
                    // table whose rows are split up is rebuilt again.
                    if (tableName != currentTableName)
                    {
                        columns = DatabaseColumn.ListToDictionary(table.Columns);
                        currentTableName = tableName;
                    }

                    string columnName = row.ItemArray[colColumnName.Ordinal] as string;
                    // Each schema column is expected among the DAO fields of its table; an unknown
                    // name throws.
                    DatabaseColumn column = columns[columnName];

                    // Where the schema gives DBNull, the column's precision or scale is left as it
                    // was.
                    if (row.ItemArray[colNumericPrecision.Ordinal] != DBNull.Value)
                    {
                        column.Precision = Convert.ToInt32(row.ItemArray[colNumericPrecision.Ordinal]);
                    }

                    if (row.ItemArray[colNumericScale.Ordinal] != DBNull.Value)
                    {
                        column.Scale = Convert.ToInt32(row.ItemArray[colNumericScale.Ordinal]);
                    }
                }
            }

            return new List<DatabaseTable>(tables.Values);
        }

        /// <summary>
        /// Loads database views.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseView> FindViews()
        {
            // Uses mSource.Tables rather than this helper's own results, so LoadColumns can copy
            // precision only from tables already stored on the source.
            Dictionary<string, DatabaseTable> tables =
                DatabaseTable.ListToDictionary(mSource.Tables);
            SortedDictionary<string, DatabaseView> localviews = new SortedDictionary<string, DatabaseView>();

            foreach (Dao.QueryDef queryDef in mDatabase.QueryDefs)
            {
                // A view is a saved query whose name does not start with ~sq, whose type
                // IsProcedure rejects, and which has no parameters; such queries also appear in
                // FindQueries, while parameterized ones go to FindProcedures.
                if (!queryDef.Name.StartsWith("~sq") && !IsProcedure(queryDef.Type))
                {
                    int parameters = -1;

                    try
                    {
                        parameters = queryDef.Parameters.Count;
                    }
                    catch (COMException)
                    {
                        // Creates and passes already have parameters, but reading
                        // the parameters property throws an exception.
                    }

                    // The -1 left when reading Parameters throws counts as no parameters, so such
                    // a query is still a view when its type is not a procedure type.
                    if (parameters <= 0)
                    {
                        DatabaseView view = new DatabaseView(queryDef.Name);
                        string description = GetStringProperty(queryDef.Properties, "Description");

                        view.Definition = queryDef.SQL;
                        LoadColumns(queryDef, view.Columns, view.References, tables);
                        mSource.ParseComments(description, view);
                        localviews.Add(view.Name, view);
                    }
                }
            }

            // Return everything.
            return new List<DatabaseView>(localviews.Values);
        }

        /// <summary>
        /// Loads database forms.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseForm> FindForms()
        {
            List<DatabaseForm> formsList = new List<DatabaseForm>();
            SortedDictionary<string, DatabaseForm> forms = new SortedDictionary<string, DatabaseForm>();

            // Extended objects need Access itself. After this block mDatabase and mConnection are
            // null, so the DAO-based finders cannot be called again on this instance; the
            // application opened here stays until Dispose.
            if (mSource.DocumentExtendedObjects)
            {
                // If we don't close the database, macro editing dialogs can complain.
                ((Dao._Database)mDatabase).Close();
                mDatabase = null;
                mConnection.Dispose();
                mConnection = null;
                mApplication = OpenApplication(mSource);
            }

            // Null when extended objects are not documented or when OpenApplication refused a
            // database password; the caller then gets an empty list and can read Warning.
            if (mApplication == null)
            {
                return formsList;
            }

            IntPtr windowHandle;

            if (mSource.CaptureFormScreenshots)
            {
                // The Access main window is made a tool window without the application-window
                // style, then placed with its top on the last pixel row of the primary screen and
                // sized to the configured screenshot width and height.
                windowHandle = new IntPtr(mApplication.hWndAccessApp());
                SetWindowLong(windowHandle, GWL_EXSTYLE, (GetWindowLong(windowHandle, GWL_EXSTYLE) | WS_EX_TOOLWINDOW) & ~WS_EX_APPWINDOW);
                SetWindowPos(windowHandle, 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 1, mSource.ScreenshotWidth, mSource.ScreenshotHeight, 0x054);
            }

            // One image group is used and reset on each call; its name joined with the source
            // name, as in "Form Screenshots.Sales", labels every screenshot stored in the image
            // cache.
            mSource.ImageGroups.Clear();
            mSource.ImageGroups.Add("Form Screenshots");

            foreach (AccessObject formType in (mApplication).CurrentProject.AllForms)
            {
                // Remembers whether the form was open so it can be left open at the end; an open
                // form is first closed unsaved so it can be reopened in design view.
                bool wasLoaded = formType.IsLoaded;

                if (wasLoaded)
                {
                    mApplication.DoCmd.Close(AcObjectType.acForm, formType.Name, AcCloseSave.acSaveNo);
                }

                // Opened hidden and read-only in design view, so module, record source, controls
                // and properties can be read without showing the form.
                mApplication.DoCmd.OpenForm(formType.Name, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormReadOnly, AcWindowMode.acHidden, Type.Missing);

                Microsoft.Office.Interop.Access.Form formDef = mApplication.Forms[formType.Name];
                DatabaseForm form = new DatabaseForm(formDef.Name);

                // Only forms with a code module contribute procedures, parsed by LoadModule.
                if (formDef.HasModule)
                {
                    DatabaseModule module = LoadModule(formDef.Module);

                    form.Procs = module.Procs;
                }

                form.RecordSource = formDef.RecordSource;
                form.Caption = formDef.Caption;

                Dictionary<string, string> labels = new Dictionary<string, string>();

                // First pass: collect the names of labels attached to other controls. An attached
                // label is its owner's first child, so it is described through the owner's Caption
                // and is not listed as a control of its own.
                foreach (Control control in formDef.Controls)
                {
                    Label label = GetControlLabel(control);

                    if (label != null)
                    {
                        labels.Add(label.Name, null);
                    }
                }

                foreach (Control control in formDef.Controls)
                {
                    // Attached labels are skipped; free-standing labels are still listed.
                    if (labels.ContainsKey(control.Name))
                    {
                        continue;
                    }

                    DatabaseFormControl catalogControl = new DatabaseFormControl(control.Name);
                    Label label = GetControlLabel(control);

                    if (label != null)
                    {
                        catalogControl.Caption = label.Caption;
                    }

                    // The runtime type name has a trailing "Class" of five characters stripped, so
                    // TextBoxClass becomes TextBox and matches the cases below.
                    Type controlType = control.GetType();
                    string columnTag = null;

                    catalogControl.ControlType = controlType.Name;

                    if (catalogControl.ControlType.EndsWith("Class"))
                    {
                        catalogControl.ControlType = catalogControl.ControlType.Substring(0, catalogControl.ControlType.Length - 5);
                    }

                    // Only the listed data controls get a control source and status bar text; a
                    // subform instead adds a reference to its source form on the form. Other types
                    // keep name, type and caption only.
                    switch (catalogControl.ControlType)
                    {
                        case "SubForm":
                            ItemReference reference = new ItemReference();

                            reference.Name = ((SubForm)control).Form.Name;
                            reference.Type = "Forms";
                            form.References.Add(reference);
                            break;
                        case "TextBox":
                            // Status bar text serves as the control's comment text and is parsed
                            // below when not null.
                            columnTag = ((TextBox)control).StatusBarText;
                            catalogControl.ControlSource = ((TextBox)control).ControlSource;
                            break;
                        case "CheckBox":
                            columnTag = ((CheckBox)control).StatusBarText;
                            catalogControl.ControlSource = ((CheckBox)control).ControlSource;
                            break;
                        case "ComboBox":
                            columnTag = ((ComboBox)control).StatusBarText;
                            catalogControl.ControlSource = ((ComboBox)control).ControlSource;
                            break;
                        case "ListBox":
                            columnTag = ((ListBox)control).StatusBarText;
                            catalogControl.ControlSource = ((ListBox)control).ControlSource;
                            break;
                        case "OptionButton":
                            columnTag = ((OptionButton)control).StatusBarText;
                            catalogControl.ControlSource = ((OptionButton)control).ControlSource;
                            break;
                        case "ToggleButton":
                            columnTag = ((ToggleButton)control).StatusBarText;
                            catalogControl.ControlSource = ((ToggleButton)control).ControlSource;
                            break;
                    }

                    if (columnTag != null)
                    {
                        mSource.ParseComments(columnTag, catalogControl);
                    }

                    form.Controls.Add(catalogControl);
                }

                string description = GetStringProperty(formType, "Description");
                bool hasParameters = false;

                try
                {
                    // A form counts as parameterized when it has input parameters or, when that
                    // property throws, when its lowercased record source contains "[forms]!", as
                    // in WHERE Id=[Forms]!Main!Id. Parameterized forms get no screenshot.
                    hasParameters = formDef.InputParameters.Length > 0;
                }
                catch (COMException)
                {
                    // InputParameters uses a function that is disabled when running Access 2000 in
                    // the Runtime, so test each known reference to determine if the form is parameterized.
                    hasParameters = form.RecordSource.ToLower().Contains("[forms]!");
                }

                mSource.ParseComments(description, form);

                if (mSource.CaptureFormScreenshots && !hasParameters)
                {
                    // The design-view copy is closed and the form reopened in normal view,
                    // editable, in a normal window. Its inside size divided by 15 gives the bitmap
                    // size: an inside width of 7200 gives 480.
                    mApplication.DoCmd.Close(AcObjectType.acForm, formType.Name, AcCloseSave.acSaveNo);
                    mApplication.DoCmd.OpenForm(formType.Name, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormEdit, AcWindowMode.acWindowNormal, Type.Missing);

                    formDef = mApplication.Forms[formType.Name];

                    int width = formDef.InsideWidth / 15;
                    int height = formDef.InsideHeight / 15;
                    Bitmap image = GetScreenshot(new IntPtr(formDef.Hwnd), width, height);

                    // The cache stores the image and returns the id kept on the form; the local
                    // bitmap is disposed right after.
                    form.ScreenshotId = mSource.Project.ImageCache.PutImage(
                        image, form.Name, mSource.ImageGroups[0] + '.' + mSource.Name, ".png");
                    image.Dispose();
                }

                forms.Add(form.Name, form);

                // Forms that were not open before are closed again; a form that was open stays
                // open, in normal view if it was captured and in design view otherwise.
                if (!wasLoaded)
                {
                    mApplication.DoCmd.Close(AcObjectType.acForm, formType.Name, AcCloseSave.acSaveNo);
                }
            }

            formsList.AddRange(forms.Values);

            // Once every form is done, the Access main window gets ShowWindow command 0.
            if (mSource.CaptureFormScreenshots)
            {
                windowHandle = new IntPtr(mApplication.hWndAccessApp());
                ShowWindow(windowHandle, 0);
            }

            return formsList;
        }

        /// <summary>
        /// Returns the label attached to a control, taken as its first child, or null when it has
        /// no children or the first child is not a Label. A COMException with error code
        /// -2146825833 also yields null; any other COM error is rethrown.
        /// </summary>
        private Label GetControlLabel(Control accessControl)
        {
            try
            {
                if (accessControl.Controls.Count > 0)
                {
                    Label label = accessControl.Controls[0] as Label;
                    return label;
                }
            }
            catch (COMException e)
            {
                if (e.ErrorCode != -2146825833)
                {
                    throw;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets Access reports.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseReport> FindReports()
        {
            List<DatabaseReport> reportsList = new List<DatabaseReport>();
            SortedDictionary<string, DatabaseReport> reports = new SortedDictionary<string, DatabaseReport>();

            // Only FindForms starts Access for good, so this is empty unless FindForms ran first
            // with extended objects enabled.
            if (mApplication == null)
            {
                return reportsList;
            }

            foreach (AccessObject reportType in mApplication.CurrentProject.AllReports)
            {
                if (reportType.IsLoaded)
                {
                    mApplication.DoCmd.Close(AcObjectType.acReport, reportType.Name, AcCloseSave.acSaveNo);
                }

                // An open report is closed unsaved first, then reopened hidden in design view for
                // its caption, record source and controls.
                mApplication.DoCmd.OpenReport(reportType.Name, AcView.acViewDesign, Type.Missing, Type.Missing, AcWindowMode.acHidden, Type.Missing);

                Microsoft.Office.Interop.Access.Report reportDef = mApplication.Reports[reportType.Name];

                DatabaseReport report = new DatabaseReport(reportDef.Name);

                report.Caption = reportDef.Caption;
                report.RecordSource = reportDef.RecordSource;

                foreach (Microsoft.Office.Interop.Access.Control control in reportDef.Controls)
                {
                    // Only subform controls matter; each adds one reference to the embedded
                    // object.
                    SubForm form = control as SubForm;

                    if (form != null)
                    {
                        try
                        {
                            ItemReference reference = new ItemReference();

                            // Form.Name gives a reference of type Forms; when it throws
                            // COMException the object is read as a report and typed Reports.
                            reference.Name = form.Form.Name;
                            reference.Type = "Forms";
                            report.References.Add(reference);
                        }
                        catch (COMException)
                        {
                            // Opening the Form property throws in the Access Runtime for
                            // subforms that are local to the report, but opening the Report
                            // property doesn't throw.
                            ItemReference reference = new ItemReference();

                            reference.Name = form.Report.Name;
                            reference.Type = "Reports";
                            report.References.Add(reference);
                        }
                    }
                }

                string description = GetStringProperty(reportType, "Description");

                mSource.ParseComments(description, report);

                reports.Add(report.Name, report);

                // Every report is closed unsaved after reading, including one that was open
                // before.
                mApplication.DoCmd.Close(AcObjectType.acReport, reportType.Name, AcCloseSave.acSaveNo);
            }

            reportsList.AddRange(reports.Values);

            return reportsList;
        }

        /// <summary>
        /// Parses comma-separated tokens of the form name, space, type, '=', default. For "Qty
        /// Long=5" the space is at 3 and '=' at 8, giving name Qty, type Long and default 5. The
        /// first space ends the name, so each token must start with the name and contain a space
        /// before '='; otherwise Substring throws.
        /// </summary>
        private void LoadParameters(string parameterString, List<DatabaseParameter> parameters)
        {
            string[] tokens = parameterString.Split(new char[] { ',' });

            foreach (string token in tokens)
            {
                int assignment = token.IndexOf('=');
                int separator = token.IndexOf(' ');
                string name = token.Substring(0, separator);
                string typeName = token.Substring(separator + 1, assignment - separator - 1);
                string defaultValue = token.Substring(assignment + 1, token.Length - assignment - 1);
                DatabaseParameter parameter = new DatabaseParameter(name);

                parameter.NativeType = typeName;
                parameter.DefaultValue = defaultValue;
                parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Gets Access macros.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseMacro> FindMacros()
        {
            List<DatabaseMacro> macrosList = new List<DatabaseMacro>();
            SortedDictionary<string, DatabaseMacro> macros = new SortedDictionary<string, DatabaseMacro>();

            // Macros are read through Access's SaveAsText, so nothing is returned unless Access is
            // running.
            if (mApplication == null)
            {
                return macrosList;
            }

            foreach (AccessObject macroType in mApplication.CurrentProject.AllMacros)
            {
                string fileName = Path.GetTempFileName();
                DatabaseMacro macro = new DatabaseMacro(macroType.Name);
                string description = GetStringProperty(macroType, "Description");

                mSource.ParseComments(description, macro);
                LoadActions(macro.Name, macro.Actions);
                macros.Add(macro.Name, macro);
                File.Delete(fileName);
            }

            macrosList.AddRange(macros.Values);

            return macrosList;
        }

        /// <summary>
        /// Loads actions for a specific Macro.
        /// </summary>
        /// <param name="macroName"></param>
        /// <param name="actions"></param>
        public void LoadActions(string macroName, List<DatabaseMacroAction> actions)
        {
            // Exports the macro with SaveAsText to a new temporary file and reads it as key=value
            // lines; lines between Begin and End form one action. The file is closed and deleted
            // in finally, even when export or parsing throws.
            string fileName = Path.GetTempFileName();
            StreamReader reader = null;

            try
            {
                mApplication.SaveAsText(AcObjectType.acMacro, macroName, fileName);

                reader = new StreamReader(fileName);

                string actionName = null;
                string comments = null;
                string arguments = null;

                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // The key is the text before the first '=', trimmed and uppercased; the value
                    // is the trimmed text after it, up to a second '=' if there is one.
                    string[] tokens = line.Split(new char[] { '=' });

                    if (tokens.Length > 0)
                    {
                        string key = tokens[0].Trim().ToUpperInvariant();
                        string value = string.Empty;

                        if (tokens.Length > 1)
                        {
                            value = tokens[1].Trim();

                            // One leading and one trailing double quote are removed, so "Form1"
                            // becomes Form1.
                            if (value.StartsWith("\""))
                            {
                                value = value.Substring(1);
                            }

                            if (value.EndsWith("\""))
                            {
                                value = value.Substring(0, value.Length - 1);
                            }
                        }

                        switch (key)
                        {
                            case "BEGIN":
                                // Begin starts an action by setting all three accumulators to
                                // empty strings.
                                arguments = actionName = comments = string.Empty;
                                break;
                            case "END":
                                // End emits the action and sets the accumulators back to null, so
                                // Action, Comment and Argument lines are only expected between
                                // Begin and End.
                                DatabaseMacroAction action = new DatabaseMacroAction();

                                action.Name = actionName;
                                action.Arguments = arguments;
                                mSource.ParseComments(comments, action);
                                actions.Add(action);
                                arguments = null;
                                comments = null;
                                actionName = null;
                                break;
                            case "ACTION":
                                // Repeated keys are joined with commas: Argument lines Form1 and 0
                                // give the arguments "Form1, 0"; Action and Comment work the same
                                // way.
                                if (actionName.Length > 0)
                                {
                                    actionName += ", ";
                                }

                                actionName += value;
                                break;
                            case "COMMENT":
                                if (comments.Length > 0)
                                {
                                    comments += ", ";
                                }

                                comments += value;
                                break;
                            case "ARGUMENT":
                                if (arguments.Length > 0)
                                {
                                    arguments += ", ";
                                }

                                arguments += value;
                                break;
                        }
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Gets Access modules.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseModule> FindModules()
        {
            List<DatabaseModule> modulesList = new List<DatabaseModule>();
            SortedDictionary<string, DatabaseModule> modules = new SortedDictionary<string, DatabaseModule>();

            if (mApplication == null)
            {
                return modulesList;
            }

            // SysCmd with acSysCmdRuntime reports whether Access is the Runtime; OpenApplication
            // has already set Warning in that case.
            if (((_Application)mApplication).SysCmd(AcSysCmdAction.acSysCmdRuntime) == true)
            {
                // Opening a module in the Runtime throws an exception.
                return modulesList;
            }

            foreach (AccessObject moduleType in mApplication.CurrentProject.AllModules)
            {
                // Each module is closed unsaved if open, then opened so it can be looked up in
                // Modules by name.
                if (moduleType.IsLoaded)
                {
                    mApplication.DoCmd.Close(AcObjectType.acModule, moduleType.Name, AcCloseSave.acSaveNo);
                }

                mApplication.DoCmd.OpenModule(moduleType.Name, Type.Missing);

                Microsoft.Office.Interop.Access.Module moduleDef = mApplication.Modules[moduleType.Name];

                DatabaseModule module = LoadModule(moduleDef);

                modules.Add(module.Name, module);
                // Modules are closed with acSavePrompt, while forms and reports use acSaveNo.
                mApplication.DoCmd.Close(AcObjectType.acModule, moduleType.Name, AcCloseSave.acSavePrompt);
            }

            modulesList.AddRange(modules.Values);

            return modulesList;
        }

        /// <summary>
        /// Loads procedures from the specified Access Module.
        /// </summary>
        /// <param name="accessModule">Module containing procedures.</param>
        /// <returns>Procedures from the specified module.</returns>
        public DatabaseModule LoadModule(Microsoft.Office.Interop.Access.Module accessModule)
        {
            DatabaseModule module = new DatabaseModule(accessModule.Name);
            SortedDictionary<string, DatabaseModuleProc> procs = new SortedDictionary<string, DatabaseModuleProc>();

            for (int i = 1; i <= accessModule.CountOfLines; i++)
            {
                vbext_ProcKind procKind;
                string procName = accessModule.get_ProcOfLine(i, out procKind);

                if (!string.IsNullOrEmpty(procName) && procKind == vbext_ProcKind.vbext_pk_Proc)
                {
                    int lines = accessModule.get_ProcCountLines(procName, procKind);
                    DatabaseModuleProc proc = new DatabaseModuleProc(procName);

                    proc.Definition = accessModule[i, lines];
                    procs.Add(proc.Name, proc);
                    i += lines - 1;
                }
            }

            module.Procs.AddRange(procs.Values);

            return module;
        }

        /// <summary>
        /// Loads database queries.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseQuery> FindQueries()
        {
            // As in FindViews, base-column precision comes only from tables already stored in
            // mSource.Tables.
            Dictionary<string, DatabaseTable> tables =
                DatabaseTable.ListToDictionary(mSource.Tables);
            SortedDictionary<string, DatabaseQuery> localQueries = new SortedDictionary<string, DatabaseQuery>();

            foreach (Dao.QueryDef queryDef in mDatabase.QueryDefs)
            {
                // Every saved query not starting with ~sq is listed whatever its type, so this
                // list covers the views and procedures found by the other two finders.
                if (!queryDef.Name.StartsWith("~sq"))
                {
                    int parameters = -1;

                    try
                    {
                        parameters = queryDef.Parameters.Count;
                    }
                    catch (COMException)
                    {
                        // Creates and passes already have parameters, but reading
                        // the parameters property throws an exception.
                    }

                    DatabaseQuery query = new DatabaseQuery(queryDef.Name);
                    string description = GetStringProperty(queryDef.Properties, "Description");

                    try
                    {
                        query.Definition = queryDef.SQL;
                    }
                    catch (COMException)
                    {
                        // MakeTable queries don't have definitions.
                    }

                    LoadColumns(queryDef, query.Columns, query.References, tables);

                    // Parameters are read only when the count was read and is positive; each gets
                    // DAO type, native name, direction and description.
                    if (parameters > 0)
                    {
                        foreach (Dao.Parameter parameter in queryDef.Parameters)
                        {
                            DatabaseParameter catalogParameter = new DatabaseParameter(parameter.Name);

                            catalogParameter.DataType = GetOleDbType(parameter.Type);
                            catalogParameter.NativeType = GetNativeType(parameter.Type, 0, null);
                            catalogParameter.Direction = GetParameterDirection(parameter);
                            mSource.ParseComments(GetStringProperty(parameter.Properties, "Description"), catalogParameter);
                            query.Parameters.Add(catalogParameter);
                        }
                    }

                    mSource.ParseComments(description, query);
                    localQueries.Add(query.Name, query);
                }
            }

            // Return everything.
            return new List<DatabaseQuery>(localQueries.Values);
        }

        /// <summary>
        /// Action, data-definition, bulk pass-through and procedure types count as procedures;
        /// every other type falls to default and returns false.
        /// </summary>
        private bool IsProcedure(short type)
        {
            switch ((Dao.QueryDefTypeEnum)type)
            {
                case Dao.QueryDefTypeEnum.dbQDelete:
                case Dao.QueryDefTypeEnum.dbQUpdate:
                case Dao.QueryDefTypeEnum.dbQAppend:
                case Dao.QueryDefTypeEnum.dbQMakeTable:
                case Dao.QueryDefTypeEnum.dbQDDL:
                case Dao.QueryDefTypeEnum.dbQSPTBulk:
                case Dao.QueryDefTypeEnum.dbQProcedure:
                case Dao.QueryDefTypeEnum.dbQAction:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets Access stored procedures.
        /// </summary>
        /// <returns></returns>
        public List<DatabaseProcedure> FindProcedures()
        {
            SortedDictionary<string, DatabaseProcedure> procedures = new SortedDictionary<string, DatabaseProcedure>();

            foreach (Dao.QueryDef queryDef in mDatabase.QueryDefs)
            {
                if (!queryDef.Name.StartsWith("~sq"))
                {
                    int parameters = -1;

                    try
                    {
                        parameters = queryDef.Parameters.Count;
                    }
                    catch (COMException)
                    {
                        // Creates and passes already have parameters, but reading
                        // the parameters property throws an exception.
                    }

                    // A parameterized select query is listed here as well as in FindQueries, but
                    // not in FindViews.
                    if (IsProcedure(queryDef.Type) || parameters > 0)
                    {
                        DatabaseProcedure procedure = new DatabaseProcedure(queryDef.Name);
                        string description = GetStringProperty(queryDef.Properties, "Description");

                        try
                        {
                            procedure.Definition = queryDef.SQL;
                        }
                        catch (COMException)
                        {
                            // MakeTable queries don't have definitions.
                        }

                        if (parameters > 0)
                        {
                            foreach (Dao.Parameter parameter in queryDef.Parameters)
                            {
                                DatabaseParameter catalogParameter = new DatabaseParameter(parameter.Name);

                                catalogParameter.DataType = GetOleDbType(parameter.Type);
                                catalogParameter.NativeType = GetNativeType(parameter.Type, 0, null);
                                catalogParameter.Direction = GetParameterDirection(parameter);
                                mSource.ParseComments(GetStringProperty(parameter.Properties, "Description"), catalogParameter);
                                procedure.Parameters.Add(catalogParameter);
                            }
                        }

                        mSource.ParseComments(description, procedure);
                        procedures.Add(procedure.Name, procedure);
                    }
                }
            }

            // Return everything.
            return new List<DatabaseProcedure>(procedures.Values);
        }

        /// <summary>
        /// Disposes of any unmanaged resources held by the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds one column per query field as FindTables does. For fields whose SourceTable is a
        /// known table, it records base table and column and copies precision and scale from that
        /// table's column found by linear search; other fields keep their own values.
        /// </summary>
        private void LoadColumns(Dao.QueryDef queryDef, List<DatabaseColumn> columns, List<ItemReference> references, Dictionary<string, DatabaseTable> tableMap)
        {
            foreach (Dao.Field field in queryDef.Fields)
            {
                DatabaseColumn column = new DatabaseColumn(field.Name);

                column.DataType = GetOleDbType(field.Type);
                column.NativeType = GetNativeType(field.Type, field.Attributes, field.DefaultValue as string);
                column.Size = field.Size;
                mSource.ParseComments(GetStringProperty(field.Properties, "Description"), column);
                column.Nullable = !field.Required;

                // Setting the properties of a column to this value causes an exception.
                if (field.Type != (short)Dao.DataTypeEnum.dbBoolean)
                {
                    column.DefaultValue = field.DefaultValue.ToString();
                }

                columns.Add(column);

                if (tableMap.ContainsKey(field.SourceTable))
                {
                    column.BaseTable = field.SourceTable;
                    column.BaseColumn = field.SourceField;

                    // This is kind of complicated, but in Access queries can return
                    // numeric or date columns that are actually calculated, aggregate
                    // columns and get set to the maximum database engine precision,
                    // which is rather unfriendly (either 28 or 38 I think). To work
                    // around this problem when this column comes from a table, get
                    // the precision and scale from the table's column.
                    DatabaseTable baseTable = tableMap[field.SourceTable];

                    foreach (DatabaseColumn baseColumn in baseTable.Columns)
                    {
                        if (baseColumn.Name == field.SourceField)
                        {
                            column.Precision = baseColumn.Precision;
                            column.Scale = baseColumn.Scale;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the property is missing, which DAO reports as COMException, or when
        /// its value is not a string.
        /// </summary>
        private string GetStringProperty(Dao.Properties properties, string name)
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

        /// <summary>
        /// Uses 0 when the property is missing.
        /// </summary>
        private int GetIntegerProperty(Dao.Properties properties, string name)
        {
            int result;

            try
            {
                result = Convert.ToInt32(properties[name].Value);
            }
            catch (COMException)
            {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Opens the file read-only and not exclusive through a private DAO engine. A non-blank
        /// workgroup file wins: system database, user and password are set on the engine before
        /// opening through its first workspace, and a database password is ignored. Otherwise a
        /// non-blank database password is passed as "MS Access;PWD=...".
        /// </summary>
        private Dao.Database OpenDatabase(AccessSource source)
        {
            Dao.PrivDBEngine engine = null;

            try
            {
                string options = "";

                // For DAO, a comma before the password causes a type mismatch.
                engine = new Dao.PrivDBEngine();

                if (source.WorkGroupFile != null && source.WorkGroupFile.Trim().Length > 0)
                {
                    engine.SystemDB = source.WorkGroupFile;
                    engine.DefaultUser = source.UserName;
                    engine.DefaultPassword = source.Password;

                    return engine.Workspaces[0].OpenDatabase(
                        source.AccessFile, false, true, string.Empty);
                }

                if (source.DatabasePassword != null && source.DatabasePassword.Trim().Length > 0)
                {
                    options = string.Format("MS Access;PWD={0}", source.DatabasePassword);
                }

                return engine.OpenDatabase(source.AccessFile, false, true, options);
            }
            catch (InvalidCastException e)
            {
                // Rethrown as COMException with the original as inner exception.
                throw new COMException(e.Message, e);
            }
            finally
            {
                engine = null;
            }
        }

        private ParameterDirection GetParameterDirection(Dao.Parameter parameter)
        {
            // Maps DAO direction values 1 to 4; any other value throws DataException, which aborts
            // the whole query or procedure list.
            switch (parameter.Direction)
            {
                case 1:
                    return ParameterDirection.Input;
                case 3:
                    return ParameterDirection.InputOutput;
                case 2:
                    return ParameterDirection.Output;
                case 4:
                    return ParameterDirection.ReturnValue;
                default:
                    throw new DataException("Unexpected parameter direction");
            }
        }

        /// <summary>
        /// Same as the DAO overload but reads the Properties of an Access object such as a form,
        /// report or macro.
        /// </summary>
        private string GetStringProperty(AccessObject accessObject, string name)
        {
            try
            {
                return accessObject.Properties[name].Value as string;
            }
            catch (COMException)
            {
                return null;
            }
        }

        private AccessApplication OpenApplication(AccessSource source)
        {
            // With a database password Access is not started at all; the null return makes the
            // form, report, macro and module finders return empty lists.
            if (!string.IsNullOrEmpty(source.DatabasePassword))
            {
                mWarning = "Database uses a database password.  TechWriter will only be able to document tables and queries.  To document forms, reports, macros and modules use a version of the database without a database password.";
                return null;
            }

            string arguments = string.Empty;
            string fileName = null;

            try
            {
                // Switches come before the database path: workgroup sec.mdw, user user1 and no
                // password give ' /wrkgrp "sec.mdw" /user user1', then ShellGetDB adds the quoted
                // path and /excl.
                if (!string.IsNullOrEmpty(source.WorkGroupFile))
                {
                    arguments += " /wrkgrp \"" + source.WorkGroupFile + "\"";
                }

                if (!string.IsNullOrEmpty(source.UserName))
                {
                    arguments += " /user " + source.UserName;
                }

                if (!string.IsNullOrEmpty(source.Password))
                {
                    arguments += " /pwd " + source.Password;
                }

                // Sleeps 10000 ms after the process goes idle before binding; a Runtime instance
                // is still returned, with only Warning recording the limit.
                AccessApplication application = ShellGetDB(arguments, source.AccessFile, "/excl", ProcessWindowStyle.Hidden, 10000);

                if (((_Application)application).SysCmd(AcSysCmdAction.acSysCmdRuntime) == true)
                {
                    mWarning = "Modules cannot be documented using the Access Runtime.  A full install of Access 2007 or later is required.";
                }

                return application;
            }
            finally
            {
                if (fileName != null)
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }

        /// <summary>
        /// Quits without saving, closes the current database if one remains, releases the COM
        /// object and waits up to 10 seconds before killing the process. Any exception is
        /// swallowed, so a failure partway leaves later fields as they were: if Quit throws,
        /// mApplication and mAccessProcess stay set.
        /// </summary>
        private void CloseApplication()
        {
            try
            {
                mApplication.DoCmd.Quit(AcQuitOption.acQuitSaveNone);

                try
                {
                    mApplication.CloseCurrentDatabase();
                }
                catch (COMException)
                {
                    // During certain exceptions the current database may not exist during call to close.
                }

                Marshal.ReleaseComObject(mApplication);
                mApplication = null;

                if (!mAccessProcess.WaitForExit(10000))
                {
                    mAccessProcess.Kill();
                }

                mAccessProcess.Dispose();
                mAccessProcess = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws the window into a new 16-bit RGB555 bitmap of the given size through its device
        /// context, which is released before return; the caller owns and disposes the bitmap.
        /// </summary>
        private Bitmap GetScreenshot(IntPtr handle, int width, int height)
        {
            Bitmap image = new Bitmap(width, height, PixelFormat.Format16bppRgb555);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image);
            IntPtr windowDeviceContext = graphics.GetHdc();

            PrintWindow(handle, windowDeviceContext, 0);
            graphics.ReleaseHdc(windowDeviceContext);
            graphics.Flush();
            return image;
        }

        /// <summary>
        /// Attributes and default value refine three cases: a Long with the auto-increment bit is
        /// AutoNumber, a Memo with the hyperlink bit is Hyperlink, and a GUID whose default is
        /// exactly GenGUID() is AutoReplication ID. Parameters pass 0 and null, so they get the
        /// plain names; unlisted types give Unknown.
        /// </summary>
        private string GetNativeType(short type, int attributes, string defaultValue)
        {
            switch ((Dao.DataTypeEnum)type)
            {
                case Dao.DataTypeEnum.dbBoolean:
                    return "Yes/No";
                case Dao.DataTypeEnum.dbByte:
                    return "Byte";
                case Dao.DataTypeEnum.dbInteger:
                    return "Integer";
                case Dao.DataTypeEnum.dbLong:
                    return ((attributes & (int)Dao.FieldAttributeEnum.dbAutoIncrField) == 0) ? "Long Integer" : "AutoNumber";
                case Dao.DataTypeEnum.dbCurrency:
                    return "Currency";
                case Dao.DataTypeEnum.dbSingle:
                    return "Single";
                case Dao.DataTypeEnum.dbDouble:
                    return "Double";
                case Dao.DataTypeEnum.dbDate:
                    return "Date/Time";
                case Dao.DataTypeEnum.dbBinary:
                    return "Binary";
                case Dao.DataTypeEnum.dbText:
                    return "Text";
                case Dao.DataTypeEnum.dbLongBinary:
                    return "OLE Object";
                case Dao.DataTypeEnum.dbMemo:
                    return ((attributes & (int)Dao.FieldAttributeEnum.dbHyperlinkField) == 0) ? "Memo" : "Hyperlink";
                case Dao.DataTypeEnum.dbGUID:
                    return ((defaultValue == "GenGUID()") ? "AutoReplication ID" : "Replication ID");
                case Dao.DataTypeEnum.dbBigInt:
                    return "Big Integer";
                case Dao.DataTypeEnum.dbVarBinary:
                    return "VarBinary";
                case Dao.DataTypeEnum.dbChar:
                    return "Char";
                case Dao.DataTypeEnum.dbNumeric:
                    return "Numeric";
                case Dao.DataTypeEnum.dbDecimal:
                    return "Decimal";
                case Dao.DataTypeEnum.dbFloat:
                    return "Float";
                case Dao.DataTypeEnum.dbTime:
                    return "Time";
                case Dao.DataTypeEnum.dbTimeStamp:
                    return "Time Stamp";
                case Dao.DataTypeEnum.dbAttachment:
                    return "Attachment";
                case Dao.DataTypeEnum.dbComplexByte:
                    return "Complex Byte";
                case Dao.DataTypeEnum.dbComplexInteger:
                    return "Complex Integer";
                case Dao.DataTypeEnum.dbComplexLong:
                    return "Complex Long";
                case Dao.DataTypeEnum.dbComplexSingle:
                    return "Complex Single";
                case Dao.DataTypeEnum.dbComplexDouble:
                    return "Complex Double";
                case Dao.DataTypeEnum.dbComplexGUID:
                    return "Complex GUID";
                case Dao.DataTypeEnum.dbComplexDecimal:
                    return "Complex Decimal";
                case Dao.DataTypeEnum.dbComplexText:
                    return "Complex Text";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Complex types map to their element type, Attachment to LongVarBinary, Float to Single,
        /// and any unlisted type to IUnknown.
        /// </summary>
        private OleDbType GetOleDbType(short type)
        {
            switch ((Dao.DataTypeEnum)type)
            {
                case Dao.DataTypeEnum.dbBoolean:
                    return OleDbType.Boolean;
                case Dao.DataTypeEnum.dbByte:
                    return OleDbType.UnsignedTinyInt;
                case Dao.DataTypeEnum.dbInteger:
                    return OleDbType.SmallInt;
                case Dao.DataTypeEnum.dbLong:
                    return OleDbType.Integer;
                case Dao.DataTypeEnum.dbCurrency:
                    return OleDbType.Currency;
                case Dao.DataTypeEnum.dbSingle:
                    return OleDbType.Single;
                case Dao.DataTypeEnum.dbDouble:
                    return OleDbType.Double;
                case Dao.DataTypeEnum.dbDate:
                    return OleDbType.Date;
                case Dao.DataTypeEnum.dbBinary:
                    return OleDbType.VarBinary;
                case Dao.DataTypeEnum.dbText:
                    return OleDbType.VarWChar;
                case Dao.DataTypeEnum.dbLongBinary:
                    return OleDbType.LongVarBinary;
                case Dao.DataTypeEnum.dbMemo:
                    return OleDbType.LongVarWChar;
                case Dao.DataTypeEnum.dbGUID:
                    return OleDbType.Guid;
                case Dao.DataTypeEnum.dbBigInt:
                    return OleDbType.BigInt;
                case Dao.DataTypeEnum.dbVarBinary:
                    return OleDbType.VarBinary;
                case Dao.DataTypeEnum.dbChar:
                    return OleDbType.Char;
                case Dao.DataTypeEnum.dbNumeric:
                    return OleDbType.Numeric;
                case Dao.DataTypeEnum.dbDecimal:
                    return OleDbType.Decimal;
                case Dao.DataTypeEnum.dbFloat:
                    return OleDbType.Single;
                case Dao.DataTypeEnum.dbTime:
                    return OleDbType.DBTime;
                case Dao.DataTypeEnum.dbTimeStamp:
                    return OleDbType.DBTimeStamp;
                case Dao.DataTypeEnum.dbAttachment:
                    return OleDbType.LongVarBinary;
                case Dao.DataTypeEnum.dbComplexByte:
                    return OleDbType.UnsignedTinyInt;
                case Dao.DataTypeEnum.dbComplexInteger:
                    return OleDbType.SmallInt;
                case Dao.DataTypeEnum.dbComplexLong:
                    return OleDbType.Integer;
                case Dao.DataTypeEnum.dbComplexSingle:
                    return OleDbType.Single;
                case Dao.DataTypeEnum.dbComplexDouble:
                    return OleDbType.Double;
                case Dao.DataTypeEnum.dbComplexGUID:
                    return OleDbType.Guid;
                case Dao.DataTypeEnum.dbComplexDecimal:
                    return OleDbType.Decimal;
                case Dao.DataTypeEnum.dbComplexText:
                    return OleDbType.VarWChar;
                default:
                    return OleDbType.IUnknown;
            }
        }

        /// <summary>
        /// Releases the database, the connection and the Access application.
        /// </summary>
        /// <param name="isDisposing">True if IDisposable object is being disposed.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Release unmanaged resources.
            if (mDatabase != null)
            {
                // Each resource is released only if still held, so after FindForms the DAO
                // database and connection it closed are skipped.
                mDatabase.Close();
                mDatabase = null;
            }

            if (mConnection != null)
            {
                mConnection.Dispose();
            }

            if (mApplication != null)
            {
                CloseApplication();
            }

            mSource = null;
        }

        /// <summary>
        /// Uses the ACE OLE DB 12.0 provider with the same precedence as OpenDatabase: workgroup
        /// file with user and password, else database password, else nothing extra. The connection
        /// is returned open, so failures throw from Connect.
        /// </summary>
        private OleDbConnection OpenConnection(AccessSource source)
        {
            string extra = string.Empty;

            if (source.WorkGroupFile != null && source.WorkGroupFile.Trim().Length > 0)
            {
                extra = string.Format(";Jet OLEDB:System Database={0};User ID={1};Password={2}",
                    source.WorkGroupFile, source.UserName, source.Password);
            }
            else if (source.DatabasePassword != null && source.DatabasePassword.Trim().Length > 0)
            {
                extra = string.Format(";Jet OLEDB:Database Password={0}",
                    source.DatabasePassword);
            }

            string cs = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + source.AccessFile + extra;
            OleDbConnection connection = new OleDbConnection(cs);

            connection.Open();

            return connection;
        }

        /// <summary>
        /// Releases a COM reference and ignores any failure, including an argument that is not a
        /// COM object.
        /// </summary>
        private void NAR(object o)
        {
            try
            {
                Marshal.ReleaseComObject(o);
            }
            catch
            {
            }
        }

        // The following code was adapted from
        // http://support.microsoft.com/default.aspx?scid=kb;en-us;Q179340

        private AccessApplication ShellGetDB(string sCmdLineBefore, string sDBPath, string sCmdLine, ProcessWindowStyle enuWindowStyle, int iSleepTime)
        {
            // The command line is sCmdLineBefore, the quoted path, then sCmdLine when not null.
            // After starting, it waits up to 60 seconds for input idle, sleeps iSleepTime ms, and
            // binds through the file path to the Access application holding it. The process goes
            // to mAccessProcess for CloseApplication; any failure becomes a DataException carrying
            // only the message.
            AccessApplication objDB = null;
            string dbExeName = "msaccess.exe";

            try
            {
                //*
                //*Determine path of msaccess.exe
                //*
                string sAccessPath = GetOfficeAppPath("Access.Application", dbExeName);

                if (sAccessPath == null)
                {
                    throw new DataException("Can't determine path to msaccess.exe");
                }

                //*
                //* Make sure the db exists
                //*
                if (!File.Exists(sDBPath))
                {
                    //*Could not find Access db "sDBPath"
                    throw new DataException("Can't find the file '" + sDBPath + "'");
                }

                //*
                //* Build the command line to pass to the msaccess.exe
                //*
                //*     msaccess.exe will open sDocName with the supplied command
                //*     line args
                //*
                if (sCmdLine == null)
                {
                    //* command line will only contain the db to open
                    sCmdLine = sCmdLineBefore + " \"" + sDBPath + "\"";
                }
                else
                {
                    //* command line will open db and pass other args
                    sCmdLine = sCmdLineBefore + " \"" + sDBPath + "\" " + sCmdLine;
                }

                //*
                //* Start msaccess.exe
                //*
                ProcessStartInfo psExecutable = new ProcessStartInfo();

                psExecutable.FileName = sAccessPath;
                psExecutable.Arguments = sCmdLine;
                psExecutable.WindowStyle = enuWindowStyle;

                mAccessProcess = Process.Start(psExecutable);

                mAccessProcess.WaitForInputIdle(60000);

                //* give the db time to open before we bind to it
                Thread.Sleep(iSleepTime);

                objDB = (AccessApplication)System.Runtime.InteropServices.Marshal.BindToMoniker(sDBPath);
            }
            catch (Exception e)
            {
                //*Unable to get open db
                throw new DataException(e.Message);
            }

            return objDB;
        }

        private AccessApplication ShellGetApp(string sCmdLine, ProcessWindowStyle enuWindowStyle)
        {
            // Starts msaccess.exe with the given arguments and polls for the running
            // Access.Application object. After 19 failed tries spaced 500 ms apart the 20th
            // throws, so it gives up about 9.5 seconds after input idle; that error is wrapped
            // again as a DataException.
            AccessApplication objApp = null;

            const int iMaxTries = 20;
            int iTry = 0;

            string appExeName = "msaccess.exe";

            System.Diagnostics.Process oProcess = null;

            try
            {
                //*
                //*Determine path of msaccess.exe
                //*
                string sPath = GetOfficeAppPath("Access.Application", appExeName);

                if (sPath == null)
                {
                    throw new DataException("Can't determine path to msaccess.exe");
                }

                //*
                //* Start msaccess.exe with the supplied command line args
                //*
                ProcessStartInfo psExecutable = new ProcessStartInfo();

                psExecutable.FileName = sPath;
                psExecutable.Arguments = sCmdLine;
                psExecutable.WindowStyle = enuWindowStyle;

                oProcess = Process.Start(psExecutable);

                oProcess.WaitForInputIdle(60000);

                while (true)
                {
                    try
                    {
                        objApp = (AccessApplication)Marshal.GetActiveObject("Access.Application");
                        break;
                    }
                    catch
                    {
                        iTry++;

                        if (iTry >= iMaxTries)
                        {
                            throw new DataException("Unable to GetActiveObject after " + iTry + " tries.");
                        }
                        else
                        {
                            // give the application more time to start before trying again
                            Thread.Sleep(500);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //*Unable to get the application
                throw new DataException(e.Message);
            }

            return objApp;
        }

        /// <summary>
        /// Looks under HKEY_LOCAL_MACHINE: the ProgID's CLSID key gives the class id, whose
        /// LocalServer32 default value is the server command line. It is cut after the exe name,
        /// matched case-insensitively, and a closing quote added when it starts with one, so
        /// "C:\Apps\MSACCESS.EXE" /Automation becomes the quoted path alone. A missing key makes a
        /// chained call throw, and null is returned.
        /// </summary>
        private string GetOfficeAppPath(string sProgId, string sEXE)
        {
            try
            {
                //* Find out where sEXE resides on the system
                RegistryKey objLocRegKey = Registry.LocalMachine;
                RegistryKey objRegKey = null;
                string sCLSID = null;
                string sEXEPath = null;
                int i = 0;

                //* Find out what the key of the sProgID is
                objRegKey = objLocRegKey.OpenSubKey("Software\\Classes\\" + sProgId + "\\CLSID");

                sCLSID = objRegKey.GetValue("").ToString();
                objRegKey.Close();

                //* Find out where this sProgID is store on the system
                objRegKey = objLocRegKey.OpenSubKey("Software\\Classes\\CLSID\\" + sCLSID + "\\LocalServer32");

                sEXEPath = objRegKey.GetValue("").ToString();
                objRegKey.Close();

                i = sEXEPath.ToUpper().IndexOf(sEXE.ToUpper());
                sEXEPath = sEXEPath.Substring(0, i + sEXE.Length).Trim();

                if (sEXEPath.StartsWith("\""))
                {
                    sEXEPath = sEXEPath + "\"";
                }

                return sEXEPath;
            }
            catch
            {
                return null;
            }
        }
    }
}
