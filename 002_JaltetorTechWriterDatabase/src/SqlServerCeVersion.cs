namespace Jaltetor.TechWriter.Database
{
	/// <summary>Known versions of SQL Server CE.</summary>
	public enum SqlServerCeVersion
	{
		/// <summary>Version 3.5.</summary>
		SqlServerCe35,

		/// <summary>Version 3.1.</summary>
		SqlServerCe31,

		/// <summary>Unknown version.</summary>
		Unknown
	}
}
