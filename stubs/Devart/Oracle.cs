// Stands in for Devart.Data.Oracle (dotConnect for Oracle): the connection OracleHelper opens. No Oracle
// server or client can run here, so Open fails the way the real one does when the server cannot be reached.
using System.Data;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    public class OracleException : DbException
    {
        public OracleException(string message) : base(message) { }
    }

    public class OracleConnection : DbConnection
    {
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }
        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return ConnectionState.Closed; } }

        public override void Open() { throw new OracleException("ORA-12541: TNS:no listener"); }
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) { throw new System.InvalidOperationException(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new System.InvalidOperationException(); }
        protected override DbCommand CreateDbCommand() { throw new System.InvalidOperationException(); }
    }
}
