// Stands in for System.Data.OleDb (OleDbConnection, OleDbException, OleDbMetaDataCollectionNames) as SasSource and
// AccessHelper call it. No OLE DB provider (SAS, ACE) can be installed here, so Open fails the way the real class
// does when its provider is not registered. Referenced under the alias OleDbStandIn, since System.Data holds the
// same namespace.
using System.Data.Common;

namespace System.Data.OleDb
{
    public static class OleDbMetaDataCollectionNames
    {
        public const string Tables = "Tables";
        public const string Columns = "Columns";
    }

    public sealed class OleDbException : DbException
    {
        OleDbException(string message) : base(message) { }
    }

    public sealed class OleDbConnection : IDisposable
    {
        readonly string mProvider;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object provider;
            builder.TryGetValue("Provider", out provider);
            mProvider = provider as string;
        }

        public void Open()
        {
            throw new InvalidOperationException(string.Format("The '{0}' provider is not registered on the local machine.", mProvider));
        }

        public DataTable GetSchema(string collectionName)
        {
            throw new InvalidOperationException("Invalid operation. The connection is closed.");
        }

        public void Close() { }

        public void Dispose() { }
    }
}
