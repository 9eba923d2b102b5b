using System.Data;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>Interface defining methods that get information about an Oracle database in any way.</summary>
	public interface IOracleHelper : System.IDisposable
	{
		/// <summary>Connection string for the database.</summary>
		string ConnectionString { get; set; }

		/// <summary>Opens a connection to the database.</summary>
		/// <returns>An open connection to the database.</returns>
		IDbConnection GetConnection();
	}
}
