// Stands in for System.Data.SqlServerCe 3.5 (SQL Server Compact): the connection SqlServerCE35Helper opens.
// The native engine cannot run here, so Open fails the way the provider does when its native components are missing.
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError) : base(message) { NativeError = nativeError; }

        public int NativeError { get; private set; }
    }

    public class SqlCeConnection : DbConnection
    {
        public SqlCeConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }
        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return ConnectionState.Closed; } }

        public override void Open() { throw new SqlCeException("Unable to load the native components of SQL Server Compact.", 0); }
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) { throw new InvalidOperationException(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException(); }
        protected override DbCommand CreateDbCommand() { throw new InvalidOperationException(); }
    }
}
