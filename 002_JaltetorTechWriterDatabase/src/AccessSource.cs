/*
 * Describes a database kept in an Access file and loads its model through a helper type that lives
 * in a separate assembly and is found by name at run time. Load checks that a file is set, fills
 * in a missing name from the file name, then connects and fills each object list from the helper
 * before it applies filters and marks the source connected. Verify connects in verify mode and
 * returns only the tables. Every connection goes through Connect, which turns COM failures into a
 * DataException and disposes the helper when opening fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using Jaltetor.TechWriter.Common;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Jaltetor.TechWriter.Database
{
    public class AccessSource : DatabaseSource
    {
        private string mAccessFile;
        private string mWorkGroupFile;
        private List<string> mImageGroups = new List<string>();

        //-------------------------------------------------------------------------

        public AccessSource()
        {
            // Both constructors end up here, because the named constructor chains to this one.
            DatabaseType = DatabaseType.Access;
        }

        public AccessSource(string name)
            :
            this()
        {
            Name = name;
        }

        //-------------------------------------------------------------------------

        public override string ConnectionString
        {
            // The path is appended unchanged, so an AccessFile of Sales.accdb gives a connection
            // string ending in Data Source=Sales.accdb.
            get { return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + mAccessFile; }
        }

        public override string RequiredComponent
        {
            get { return "Microsoft Access 2007 or later"; }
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
            // This returns the same path as AccessFile, and XmlIgnore stops the path from being
            // serialized twice.
            get { return mAccessFile; }
        }

        //-------------------------------------------------------------------------

        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string WorkGroupFile
        {
            get { return mWorkGroupFile; }
            set { mWorkGroupFile = value; }
        }

        public string DatabasePassword { get; set; }

        public bool MapQueriesToViewsAndProcedures { get; set; }

        /// <summary>
        /// Also documents forms, reports, macros and modules (needs Access itself).
        /// </summary>
        public bool DocumentExtendedObjects { get; set; }

        public bool CaptureFormScreenshots { get; set; }

        // The screenshots page's boxes start at these sizes (their minimum) and reject 0.
        public int ScreenshotWidth { get; set; } = 160;

        public int ScreenshotHeight { get; set; } = 120;

        /// <summary>
        /// The project being loaded, whose image cache keeps the form screenshots.
        /// </summary>
        [XmlIgnore]
        public Project Project { get; set; }

        public List<string> ImageGroups
        {
            get { return mImageGroups; }
            set { mImageGroups = value; }
        }

        public override Control[] GetPropertyControls()
        {
            // Each page is given this instance, so edits made on the pages change this source
            // directly.
            return new Control[] { new AccessSourcePage(this), new AccessScreenshotsPage(this), new VerifyDatabasePage(this) };
        }

        public override string SuggestName()
        {
            // For Sales.accdb this returns Sales, and it returns null when no file has been
            // chosen.
            return mAccessFile == null ? null : Path.GetFileNameWithoutExtension(mAccessFile);
        }

        #region Load() Method

        /// <summary>
        /// Populates the model from a database through the Access helper assembly.
        /// </summary>
        public override void Load(Project project)
        {
            if (mAccessFile == null)
            {
                // Load needs a file to open, while a missing name can still be derived below.
                throw new InvalidOperationException("AccessFile property not set.");
            }
            // A name that is blank or only whitespace counts as unset.
            if (Name == null || Name.Trim().Length == 0)
            {
                Name = Path.GetFileNameWithoutExtension(mAccessFile);
            }
            // If any helper call throws, Status stays Offline, because Connected is only set on
            // the last line.
            Status = "Offline";
            // Project is set before the helper is created, so it is already assigned when Connect
            // receives this source.
            Project = project;
            // The using block disposes the helper once every list is read, and also when a Find
            // call throws.
            using (IAccessHelper helper = Connect(false))
            {
                // Tables first, then the query kinds, then forms (which closes DAO), then the rest.
                Tables = helper.FindTables(false);
                Views = helper.FindViews();
                Queries = helper.FindQueries();
                Procedures = helper.FindProcedures();
                Forms = helper.FindForms();
                Reports = helper.FindReports();
                Macros = helper.FindMacros();
                Modules = helper.FindModules();
                // Warning is read after every Find call and before disposal, so it covers the
                // whole load.
                Warning = helper.Warning;
            }
            Title = null;
            // Filters run only after every list has been replaced.
            ApplyFilters();
            Status = "Connected";
        }

        public override List<IDescribable> Verify(Project project)
        {
            using (IAccessHelper helper = Connect(true))
            {
                // The tables are copied into a new list of IDescribable, which the helper does not
                // own.
                List<IDescribable> tables = new List<IDescribable>(helper.FindTables(true).ToArray());
                Warning = helper.Warning;
                return tables;
            }
        }

        /// <summary>
        /// Opening the database reports its failures (no Access database engine registered, a bad
        /// file or password) as COMException, which becomes the DataException the pages show.
        /// </summary>
        private IAccessHelper Connect(bool verify)
        {
            // This call sits outside the try block, so a missing helper assembly surfaces as
            // FileNotFoundException and is not wrapped.
            IAccessHelper helper = CreateHelper();
            try
            {
                helper.Connect(this, verify);
                return helper;
            }
            catch (COMException e)
            {
                // The caller never receives this helper, so it must be disposed here before the
                // exception is rethrown.
                helper.Dispose();
                throw new DataException("Connection failed.", e);
            }
        }

        /// <summary>
        /// The helper lives in its own assembly, which needs the Access interop; without it the
        /// required component is reported missing.
        /// </summary>
        private static IAccessHelper CreateHelper()
        {
            // This overload of Type.GetType returns null instead of throwing when the assembly or
            // type cannot be found, which the next check handles.
            Type type = Type.GetType("Jaltetor.TechWriter.Database.AccessHelper, JaltetorTechWriterDatabase.AccessHelper");
            if (type == null)
            {
                throw new FileNotFoundException("The Access helper assembly was not found.", "JaltetorTechWriterDatabase.AccessHelper.dll");
            }
            // This needs a public parameterless constructor, and it throws InvalidCastException if
            // the type does not implement IAccessHelper.
            return (IAccessHelper)Activator.CreateInstance(type);
        }

        #endregion
    }
}
