using System.Collections.Generic;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>Interface defining methods that get information about an Access database in any way.</summary>
	public interface IAccessHelper : System.IDisposable
	{
		/// <summary>Gets the list of warnings that occurred during loading.</summary>
		string Warning { get; }

		/// <summary>Connects to the database.</summary>
		/// <param name="source">Information about the source to connect to.</param>
		/// <param name="preview">Indicates whether preview mode is being used.</param>
		/// <exception cref="DatabaseConnectionException">Unable to connect to the database using the specified information.</exception>
		void Connect(AccessSource source, bool preview);

		/// <summary>Finds all the tables in the database.</summary>
		/// <param name="preview">Indicates whether preview mode is being used.</param>
		/// <returns>They list of query objects.</returns>
		/// <exception cref="DatabaseConnectionException">Unable to connect to the database using the specified information.</exception>
		List<DatabaseTable> FindTables(bool preview);

		/// <summary>Finds all the views in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseView> FindViews();

		/// <summary>Finds all the procedures in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseProcedure> FindProcedures();

		/// <summary>Finds all the forms in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseForm> FindForms();

		/// <summary>Finds all the reports in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseReport> FindReports();

		/// <summary>Finds all the macros in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseMacro> FindMacros();

		/// <summary>Finds all the modules in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseModule> FindModules();

		/// <summary>Finds all the queries in the database.</summary>
		/// <returns>They list of query objects.</returns>
		List<DatabaseQuery> FindQueries();
	}
}
