/*
 * Opens Oracle connections through the Devart provider from a settable connection string;
 * GetConnection hands back an already-open connection for the caller to close, and Dispose does
 * nothing.
 */
using System;

using Devart.Data.Oracle;

namespace Jaltetor.TechWriter.Database
{
	public class OracleHelper : IOracleHelper
	{
		#region Properties

		public string ConnectionString
		{
			get;
			set;
		}

		#endregion

		#region Methods

		public System.Data.IDbConnection GetConnection( )
		{
			OracleConnection connection = new OracleConnection( ConnectionString );

			connection.Open( );

			return connection;
		}

		#endregion

		#region IDisposable Members

		public void Dispose( )
		{
		}

		#endregion
	}
}
