using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// SqlServerCETextReader is a class that is derived from TextReader and 
	/// is used to processing SqlServerCE SQL statements.
	/// </summary>
	public class SqlServerCETextReader : SqlTextReader
	{
		/// <summary>
		/// Initialization for the keyword set for SQL Server CE..
		/// </summary>
		/// <returns></returns>
		static private HashSet<string> InitializeKeywordSet()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The resource name must match the embedded file's namespace and path exactly.
			Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Database.SqlServerCEKeywords.txt");
			return InitializeKeywordSet(stream);
		}

		/// <summary>
		/// Built once per process when the type is first used and shared by every reader.
		/// </summary>
		static private HashSet<string> mKeywordSet = InitializeKeywordSet();

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlServerCETextReader"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		public SqlServerCETextReader(
			string text
			) : base(mKeywordSet, text)
		{

		}
	}
}
