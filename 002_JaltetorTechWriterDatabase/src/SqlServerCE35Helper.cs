using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace Jaltetor.TechWriter.Database
{
    public class SqlServerCE35Helper
    {
        /// <summary>
        /// Opens a connection to SQL Server CE 3.5
        /// </summary>
        /// <returns>The connection, or null if the connection could not be established because VS.NET 2005 is not registered</returns>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods", Justification = "Safe cast of IDbConnection cannot cause crashes or exploits")]
        [SuppressMessage("Microsoft.Security", "CA2111:PointersShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
        public static IDbConnection GetConnection(String ConnectionString, String SqlServerCEFile)
        {
            IDbConnection result = null;
            try
            {
                // Creating the connection loads the SQL Server Compact assembly, whose version is
                // checked before opening.
                result = new System.Data.SqlServerCe.SqlCeConnection(ConnectionString) as IDbConnection;
                System.Version version = result.GetType().Assembly.GetName().Version;
                // An assembly reporting 9.0 means the 3.5 engine was not loaded; null is returned
                // without trying to open.
                if (version.Major == 9 && version.Minor == 0)
                {
                    //if we're trying to load version 3.5 and that failed
                    //because we don't have VS.NET 2005 installed, just fall-back quietly and return null to indicate that we connection failed silently
                    return null;
                }
                result.Open();
                return result;
            }
            catch (System.Data.SqlServerCe.SqlCeException ex)
            {
                // The connection is closed before the error is mapped so the file is not left held
                // open.
                if (result != null)
                    result.Close();

                // Native error 25138 is treated as the 3.5 engine being absent and yields null,
                // like the version check above.
                if (ex.NativeError == 25138)
                {
                    //ignore errors that mean that we're trying to use version 3.5 and it's not installed
                    return null;
                }
                else if (ex.NativeError == 25017)
                {
                    // Known native errors become messages that name the database file; the
                    // original exception is not attached to these.
                    throw new System.Data.DataException("Connection failed.  The database may be corrupt."
                        + "\n\nDatabase file: " + SqlServerCEFile);
                }
                else if (ex.NativeError == 25028)
                {
                    throw new System.Data.DataException("The password supplied is invalid." 
                        + "\n\nDatabase file: " + SqlServerCEFile);
                }
                else if (ex.NativeError == 25035)
                {
                    throw new System.Data.DataException("Connection failed.  The database may be locked by another process."
                        + "\n\nDatabase file: " + SqlServerCEFile
                        + "\n\nClose all connections to the database file and try again.");
                }
                else
                {
                    // Any other native error keeps the SqlCeException as the inner exception.
                    throw new System.Data.DataException("Connection failed.", ex);
                }
            }
        }
    }
}
