// Stands in for IBM.Data.DB2 (IBM Data Server Provider for .NET): the members DB2Source calls. No DB2 server
// or client runs here, so Open fails the way the real one does when the server cannot be reached, and the
// commands, which need an open connection, are never run.
using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
    public class DB2Exception : DbException
    {
        public DB2Exception(string message) : base(message) { }
    }

    public class DB2Connection
    {
        public DB2Connection(string connectionString) { }

        public void Open() { throw new DB2Exception("SQL30081N  A communication error has been detected. Communication protocol being used: \"TCP/IP\"."); }

        public void Close() { }
    }

    public class DB2Command
    {
        public DB2Command(string commandText, DB2Connection connection) { CommandText = commandText; }

        public string CommandText { get; set; }

        public DB2DataReader ExecuteReader() { throw new InvalidOperationException("The connection is not open."); }
    }

    public abstract class DB2DataReader
    {
        public abstract bool HasRows { get; }
        public abstract bool Read();
        public abstract void Close();
        public abstract bool IsDBNull(int i);
        public abstract string GetString(int i);
        public abstract short GetInt16(int i);
        public abstract int GetInt32(int i);
    }
}
