// Stands in for Devart.Data.PostgreSql (dotConnect for PostgreSQL): only the members PostgreSqlSource calls,
// handing the work on to Npgsql. Values convert the way the callers read them (GetInt16 on an int4 column).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Devart.Data.PostgreSql
{
    public class PgSqlException : DbException
    {
        public PgSqlException(Exception inner) : base(inner.Message, inner) { }

        internal static T Run<T>(Func<T> work)
        {
            try { return work(); }
            catch (NpgsqlException ex) { throw new PgSqlException(ex); }
        }
    }

    public class PgSqlConnection
    {
        internal readonly NpgsqlConnection Inner;

        public PgSqlConnection(string connectionString)
        {
            // Keeps the keys Npgsql knows (Devart's pool settings have no counterpart).
            DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            foreach (string key in given.Keys)
            {
                try { builder[key] = given[key]; } catch (ArgumentException) { }
            }
            Inner = new NpgsqlConnection(builder.ConnectionString);
        }

        public void Open() { PgSqlException.Run(() => { Inner.Open(); return 0; }); }

        public void Close() { Inner.Close(); }

        public string ServerVersion { get { return Inner.ServerVersion; } }
    }

    public class PgSqlParameter
    {
        internal readonly NpgsqlParameter Inner;

        public PgSqlParameter(string name, object value) { Inner = new NpgsqlParameter(name, value); }
    }

    public class PgSqlParameterCollection
    {
        private readonly NpgsqlParameterCollection mInner;

        internal PgSqlParameterCollection(NpgsqlParameterCollection inner) { mInner = inner; }

        public void Add(PgSqlParameter parameter) { mInner.Add(parameter.Inner); }

        public void Clear() { mInner.Clear(); }
    }

    public class PgSqlCommand
    {
        private readonly NpgsqlCommand mInner;

        public PgSqlCommand(string commandText, PgSqlConnection connection)
        {
            mInner = new NpgsqlCommand(commandText, connection.Inner);
            Parameters = new PgSqlParameterCollection(mInner.Parameters);
        }

        public string CommandText { get { return mInner.CommandText; } set { mInner.CommandText = value; } }

        public CommandType CommandType { get { return mInner.CommandType; } set { mInner.CommandType = value; } }

        public PgSqlParameterCollection Parameters { get; private set; }

        // Rows are read at once, so another command may run on the connection while this reader is open.
        public PgSqlDataReader ExecuteReader()
        {
            return PgSqlException.Run(() =>
            {
                List<object[]> rows = new List<object[]>();
                using (NpgsqlDataReader reader = mInner.ExecuteReader())
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                return new PgSqlDataReader(rows);
            });
        }
    }

    public class PgSqlDataReader
    {
        private readonly List<object[]> mRows;
        private int mIndex = -1;

        internal PgSqlDataReader(List<object[]> rows) { mRows = rows; }

        public bool Read() { return ++mIndex < mRows.Count; }

        /// <summary>
        /// Close does nothing here because ExecuteReader has already copied every row and disposed
        /// the Npgsql reader. Devart's reader closes its open result set at this point.
        /// </summary>
        public void Close() { }

        public bool IsDBNull(int i) { return mRows[mIndex][i] is DBNull; }

        public string GetString(int i) { return Convert.ToString(mRows[mIndex][i]); }

        public short GetInt16(int i) { return Convert.ToInt16(mRows[mIndex][i]); }

        public int GetInt32(int i) { return Convert.ToInt32(mRows[mIndex][i]); }

        public long GetInt64(int i) { return Convert.ToInt64(mRows[mIndex][i]); }

        public bool GetBoolean(int i) { return Convert.ToBoolean(mRows[mIndex][i]); }
    }
}
