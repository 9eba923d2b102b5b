/*
 * Opens a SQL Server Compact connection by loading the provider assembly at run time through
 * reflection, so no compile-time reference to it is needed. The connection type is looked up by
 * name, built through its string constructor and opened, and failures are turned into
 * DataException or ThreadException.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// helper class for connecting to SQL Server Compact databases
	/// </summary>
	public class SqlServerCE31Helper
	{
		/// <summary>
		/// Gets the connection.
		/// </summary>
		/// <param name="ConnectionString">The connection string.</param>
		/// <param name="SqlServerCEFile">The SQL server CE file.</param>
		/// <returns></returns>
		public static IDbConnection GetConnection(string ConnectionString, string SqlServerCEFile)
		{
			IDbConnection connection = null;

			try
			{
				// Loading by full strong name binds to this exact assembly identity; if it is
				// absent, Assembly.Load throws FileNotFoundException, handled below.
				AssemblyName assemblyName = new AssemblyName("System.Data.SqlServerCe, Version=9.0.242.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91");
				Assembly assembly = System.Reflection.Assembly.Load(assemblyName);
				Type typESQLCEConnection = assembly.GetType("System.Data.SqlServerCe.SqlCeConnection");
								
				ConstructorInfo constructorInfo = typESQLCEConnection.GetConstructor(
				new Type[] {
					typeof(string)
				}
				);

				connection = constructorInfo.Invoke(
				new object[] {
					ConnectionString
				}
				) as IDbConnection;
				
				// Open runs inside the try so that login failures reach the provider-exception
				// handling below.
				connection.Open();				
			}
			catch(FileNotFoundException)
			{
				if (connection != null)
				{
					connection.Close();
				}

				throw new DataException("SQL Server Compact 3.1 doesnt appear to be installed correctlyas one of its dependencies was not found.  Please try reinstalling SQL Server Compact 3.1");
			}
			catch(SystemException e)
			{
				if (connection != null)
				{
					connection.Close();
				}

				// The provider exception is matched by type name, and its NativeError is read by
				// reflection, because the type is not referenced at compile time.
				if (e.GetType().FullName == "System.Data.SqlServerCe.SqlCeException")
				{
					string sqlcenaterr = e.GetType().GetProperty("NativeError").GetValue(e, null).ToString();
					string sqlcemsg = e.GetType().GetProperty("Message").GetValue(e, null).ToString();
				
					// The code reports native error 25028 as an invalid password and names the
					// file.
					if (sqlcenaterr == "25028")
					{
						throw new DataException("The password supplied is invalid.\n\nDatabase file: " + SqlServerCEFile);
					}

					throw new DataException("Connection failed.", e);
				}

				throw new ThreadException(e);
			}

			return connection;
		}
	}
}
