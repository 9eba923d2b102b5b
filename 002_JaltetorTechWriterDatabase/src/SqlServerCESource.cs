using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// A database source that is a SQL Server Compact database file
	/// </summary>
	public class SqlServerCESource : DatabaseSource
	{

		// Fields
		// ------

		private SqlServerCeVersion mVersion;
		private string mSqlServerCEFile;
		private string mDatabasePassword;


		// Constructors
		// ------------

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlServerCESource"/> class.
		/// </summary>
		public SqlServerCESource()
		{
			DatabaseType = DatabaseType.SqlServerCE;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlServerCESource"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public SqlServerCESource(
			string name
			) : this()
		{
			Name = name;
		}


		// Public Properties
		// -----------------

		/// <summary>
		/// Gets or sets the SQL Server CE Version.
		/// </summary>
		/// <value>The SQL Server CE Version.</value>
		public SqlServerCeVersion Version
		{
			get { return mVersion; }
			set { mVersion = value; }
		}


		// Public Methods
		// --------------

		/// <summary>
		/// Gets the property controls.
		/// </summary>
		/// <returns></returns>
		public override Control[] GetPropertyControls()
		{
			return new System.Windows.Forms.Control[] {
				new SqlServerCESourcePage(this),
				new VerifyDatabasePage(this) };
		}


		// Public Properties (overridden)
		// ------------------------------
		
		/// <summary>
		/// Gets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public override string ConnectionString
		{
			get
			{
				// A password made only of whitespace counts as no password, so the second string
				// is used without one.
				if (DatabasePassword != null && DatabasePassword.Trim().Length > 0)
				{
					// Both strings open the file read-only and point temporary files at the user's
					// temp folder, so reading the schema never writes beside the database file.
					return "Data Source = " + SqlServerCEFile + "; File Mode=Read Only; Password = " + DatabasePassword + "; Temp File Directory= " + Path.GetTempPath() + ";";
				}

				return "Persist Security Info = False; Data Source = " + SqlServerCEFile + ";File Mode = 'Read Only';  Temp File Directory= " + Path.GetTempPath() + ";";
			}
		}

		/// <summary>
		/// Gets or sets the database password.
		/// </summary>
		/// <value>The database password.</value>
		public string DatabasePassword
		{
			get { return mDatabasePassword; }
			set { mDatabasePassword = value; }
		}

		/// <summary>
		/// Gets the location.
		/// </summary>
		/// <value>The location.</value>
		public override string Location
		{
			get { return SqlServerCEFile; }
		}

		/// <summary>
		/// Gets or sets the SQL Server Compact database file.
		/// </summary>
		/// <value>The database file.</value>
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public string SqlServerCEFile
		{
			get { return mSqlServerCEFile; }
			set { mSqlServerCEFile = value; }
		}

		/// <summary>
		/// Gets the description of the required software component that is required for this source to import and export data.
		/// </summary>
		/// <value>The required software component.</value>
		public override string RequiredComponent
		{
			get { return "SQL Server Compact Edition 3.1 or higher"; }
		}
		
		/// <summary>
		/// Gets the source type inormation
		/// </summary>
		/// <value>source type string</value>
		public override string SourceType
		{
			get { return "SQL Server Compact Database"; }
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance can write annotations to script.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance can write annotations to script; otherwise, <c>false</c>.
		/// </value>
		public override bool CanWriteAnnotationsToScript
		{
			get { return false; }
		}


		// Public Methods (overridden)
		// ---------------------------

		/// <summary>
		/// Write annotations embedded in a script that based on the structure of this database.
		/// </summary>
		/// <param name="writer">The Stream to write annotations to</param>
		/// <param name="project">The related Techwriter project of the annoations</param>
		/// <param name="commentModel">The comment model used to write the comments</param>
		/// <param name="modifiedOnly">whether to include only modified description or not</param>
		public override void WriteAnnotationsToScript(StreamWriter writer, Project project,
			CommentModel commentModel, bool modifiedOnly)
		{
		
		}

		/// <summary>
		/// Verifies that this source exists on the file system
		/// </summary>
		public override List<IDescribable> Verify(
			Project project
			)
		{
			IDbConnection connection = null;
			List<IDescribable> descriptables;
			List<DatabaseTable> tables;

			// The connection is opened before the try block; if opening throws, there is nothing
			// to close.
			connection = GetConnection();

			try
			{
				// Preview mode returns at most 500 table names and no columns, indexes or keys.
				tables = FindTables(connection, true);
				descriptables = new List<IDescribable>(tables.ToArray());
			}
			finally
			{
				connection.Close();
			}

			return descriptables;
		}

		/// <summary>
		/// Loads a previously saved or newly created Project from the specified reader.
		/// </summary>
		/// <param name="project">The parent Techwriter project file</param>
		public override void Load(Project project)
		{
			// A null file is rejected here, but an empty string passes through to the connection
			// attempt.
			if (mSqlServerCEFile == null)
			{
				throw new InvalidOperationException("SqlServerCeFile property not set.");
			}

			// When no name is given, the file name without extension is used, so
			// "C:\data\Orders.sdf" becomes "Orders".
			if (Name == null || Name.Trim().Length == 0)
			{
				Name = Path.GetFileNameWithoutExtension(mSqlServerCEFile);
			}			

			// Status stays "Offline" if FindTables or ApplyFilters throws, because "Connected" is
			// set only after both succeed.
			Status = "Offline";

			IDbConnection connection = null;

			// set the warning from the connection to nothing
			Warning = null;

			connection = GetConnection();

			try
			{
				Tables = FindTables(connection, false);

				// This source reads only tables, so views, functions and procedures are always
				// left as empty lists.
				Views = new List<DatabaseView>();
				Functions = new List<DatabaseProcedure>();
				Procedures = new List<DatabaseProcedure>();
				Title = null;
				ApplyFilters();

				Status = "Connected";
			}
			finally
			{
				connection.Close();
			}
		}


		// Private Methods
		// ---------------

		/// <summary>
		/// Finds the tables.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="preview">if set to <c>true</c> [preview].</param>
		/// <returns></returns>
		private List<DatabaseTable> FindTables(IDbConnection connection, bool preview)
		{
			List<DatabaseTable> tables = new List<DatabaseTable>();
			IDataReader reader = null;
			IDbCommand command = null;

			try
			{
				command = connection.CreateCommand();

				// get all the tables
				command.CommandText = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES";
				reader = command.ExecuteReader();

				while (reader.Read())
				{
					if (!reader.IsDBNull(0))
					{
						DatabaseTable t = new DatabaseTable(reader.GetString(0));
						tables.Add(t);

						// stop if we are previewing and it has taken a while to get this far
						if (preview && tables.Count == 500)
						{
							break;
						}
					}
				}

				reader.Close();

				// don't load the extra stuff if we are wizard mode
				if (preview)
				{
					return tables;
				}

				// map the tables by name
				Dictionary<string, DatabaseTable> tableNameMap = DatabaseTable.ListToDictionary(tables);

				// fill out the column details
				command.CommandText = "SELECT TABLE_NAME, COLUMN_NAME, COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, AUTOINC_INCREMENT " +
					" FROM INFORMATION_SCHEMA.COLUMNS";
				reader = command.ExecuteReader();

				while (reader.Read())
				{
					if (!reader.IsDBNull(0) && !reader.IsDBNull(1))
					{
						string tablename = reader.GetString(0);

						// Columns of tables not found by the first query are skipped.
						if (tableNameMap.ContainsKey(tablename))
						{
							DatabaseTable parentTable = tableNameMap[tablename];
							DatabaseColumn column = new DatabaseColumn(reader.GetString(1));

							if (!reader.IsDBNull(2))
							{
								column.DefaultValue = reader.GetString(2);
							}
							if (!reader.IsDBNull(3))
							{
								column.Nullable = reader.GetString(3).Equals("YES");
							}
							if (!reader.IsDBNull(4))
							{
								column.NativeType = reader.GetString(4);
							}
							if (!reader.IsDBNull(5))
							{
								column.Size = reader.GetInt32(5);
							}
							if (!reader.IsDBNull(6))
							{
								column.Precision = reader.GetInt16(6);
							}
							if (!reader.IsDBNull(7))
							{
								column.Scale = reader.GetInt16(7);
							}
							// Only an increment of exactly 1 marks the column as IDENTITY; other
							// increments leave OtherType unset.
							if (!reader.IsDBNull(8) && reader.GetInt64(8) == 1)
							{
								column.OtherType = "IDENTITY";
							}
							// The OleDb type is derived from the native type name; an unrecognised
							// or null name maps to IUnknown.
							column.DataType = GetOleDbType(column.NativeType);
							parentTable.Columns.Add(column);
						}
					}
				}
				reader.Close();

				// get information about the table such as the record count, clustered and non clustered indexes (primary keys too)
				foreach (DatabaseTable t in tables)
				{
					string tableName = t.Name.ToString();
					// This assumes every table has at least one column; a table with none would
					// throw here.
					string firstColumn = t.Columns[0].Name.ToString();

					// get the record count
					command.CommandText = "SELECT COUNT('" + firstColumn.Replace("'", "''") + "') FROM \"" + tableName.Replace("\"", "\"\"") + "\"";
					reader = command.ExecuteReader();

					while (reader.Read())
					{
						if (!reader.IsDBNull(0))
						{
							// GetInt32 assumes the count fits a 32-bit value.
							t.RecordCount = reader.GetInt32(0);
						}
					}
					reader.Close();

					command.CommandText = "SELECT INDEX_NAME, TABLE_NAME, COLUMN_NAME, \"PRIMARY_KEY\", \"CLUSTERED\", \"UNIQUE\" " +
						"FROM INFORMATION_SCHEMA.INDEXES " +
						"WHERE TABLE_NAME = '" + tableName.Replace("'", "''") + "'";
					reader = command.ExecuteReader();

					while (reader.Read())
					{
						if (!reader.IsDBNull(0))
						{
							DatabaseIndex index = new DatabaseIndex(reader.GetString(0));
							if (!reader.IsDBNull(2))
							{
								index.Columns.Add(reader.GetString(2));
							}
							if (!reader.IsDBNull(3))
							{
								index.IsPrimaryKey = reader.GetBoolean(3);
							}
							if (!reader.IsDBNull(4))
							{
								index.IsClustered = reader.GetBoolean(4);
							}
							if (!reader.IsDBNull(5))
							{
								index.IsUnique = reader.GetBoolean(5);
							}
							// Each index row adds a separate DatabaseIndex, so a two-column index
							// appears twice with one column each.
							t.Indexes.Add(index);
						}
					}
					reader.Close();
				}

				// get the primary keys
				command.CommandText = "SELECT INFORMATION_SCHEMA.KEY_COLUMN_USAGE.TABLE_NAME, COLUMN_NAME " +
					"From INFORMATION_SCHEMA.TABLE_CONSTRAINTS " +
					"JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE ON INFORMATION_SCHEMA.KEY_COLUMN_USAGE.CONSTRAINT_NAME = INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME " +
					"WHERE INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_TYPE = 'PRIMARY KEY' ;";
				reader = command.ExecuteReader();

				while (reader.Read())
				{
					if (!reader.IsDBNull(0) && !reader.IsDBNull(1))
					{
						string tableName = reader.GetString(0);

						// set the primary key flag
						if (tableNameMap.ContainsKey(tableName))
						{
							DatabaseTable table = tableNameMap[tableName];
							string pkColumn = reader.GetString(1);
							foreach (DatabaseColumn column in table.Columns)
							{
								// Only the first column whose name matches is marked; the
								// comparison is case-sensitive.
								if (column.Name == pkColumn)
								{
									column.PrimaryKey = true;
									break;
								}
							}
						}
					}
				}
				reader.Close();


				// get the relationships
				command.CommandText = "SELECT INFORMATION_SCHEMA.TABLE_CONSTRAINTS.TABLE_NAME AS FOREIGN_TABLE_NAME, " +
					"INFORMATION_SCHEMA.KEY_COLUMN_USAGE.COLUMN_NAME AS FOREIGN_COLUMN_NAME, " +
					"INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS.UNIQUE_CONSTRAINT_TABLE_NAME AS PRIMARY_TABLE_NAME, " +
					"PRIMARY_COLUMN_JOIN.COLUMN_NAME AS PRIMARY_COLUMN_NAME, PRIMARY_COLUMN_JOIN.ORDINAL_POSITION, INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME " +
					"FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS " +
					"JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE ON INFORMATION_SCHEMA.KEY_COLUMN_USAGE.CONSTRAINT_NAME = INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME " +
					"JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS ON INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME = INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS.CONSTRAINT_NAME " +
					"LEFT JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS PRIMARY_COLUMN_JOIN ON PRIMARY_COLUMN_JOIN.ORDINAL_POSITION = INFORMATION_SCHEMA.KEY_COLUMN_USAGE.ORDINAL_POSITION " +
					"AND PRIMARY_COLUMN_JOIN.CONSTRAINT_NAME= INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS.UNIQUE_CONSTRAINT_NAME " +
					"WHERE INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_TYPE = 'FOREIGN KEY' " +
					"ORDER BY INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME, PRIMARY_COLUMN_JOIN.ORDINAL_POSITION;";
				reader = command.ExecuteReader();

				DatabaseRelationship relationship = null;
				while (reader.Read())
				{
					if (!reader.IsDBNull(0)
						&& !reader.IsDBNull(1)
						&& !reader.IsDBNull(2)
						&& !reader.IsDBNull(3)
						&& !reader.IsDBNull(4)
						&& !reader.IsDBNull(5)
						)
					{

						string relationshipName = reader.GetString(5);
						int position = reader.GetInt32(4);
						// start a new relationship
						if (position == 1)
						{
							relationship = new DatabaseRelationship(relationshipName);
							relationship.ForeignTable = reader.GetString(0);
							relationship.PrimaryTable = reader.GetString(2);

							// The relationship is attached only when both tables were loaded; a
							// self-reference is added to its table once.
							if (tableNameMap.ContainsKey(relationship.PrimaryTable) && tableNameMap.ContainsKey(relationship.ForeignTable))
							{
								tableNameMap[relationship.PrimaryTable].Relationships.Add(relationship);
								if (relationship.PrimaryTable != relationship.ForeignTable)
								{
									tableNameMap[relationship.ForeignTable].Relationships.Add(relationship);
								}
							}
						}

						// If the first row read has a position other than 1, relationship is still
						// null here and this throws.
						relationship.ForeignColumns.Add(reader.GetString(1));
						relationship.PrimaryColumns.Add(reader.GetString(3));
					}
				}
				reader.Close();

				// get the table definition
				foreach (DatabaseTable table in tables)
				{
					// Definitions are built last because they need the primary key flags set
					// above.
					table.Definition = GetTableDefinition(table);
				}

				return tables;
			}
			finally
			{
				// Closes whichever reader was open when an exception left the method early.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets the connection.
		/// </summary>
		/// <returns></returns>
		private IDbConnection GetConnection()
		{
			IDbConnection IDbConnection;
			string message;

			try
			{
				// Version 3.5 is tried first; version 3.1 is tried only when the 3.5 helper
				// returns null.
				IDbConnection = SqlServerCE35Helper.GetConnection(ConnectionString, SqlServerCEFile);

				if (IDbConnection != null)
				{
					mVersion = SqlServerCeVersion.SqlServerCe35;
				}
				else
				{
					IDbConnection = SqlServerCE31Helper.GetConnection(ConnectionString, SqlServerCEFile);

					if (IDbConnection != null)
					{
						mVersion = SqlServerCeVersion.SqlServerCe31;
					}
					else
					{
						mVersion = SqlServerCeVersion.Unknown;
					}
				}

				return IDbConnection;
			}
			catch (FileNotFoundException)
			{
				message = String.Format(
					"TechWriter was unable to connect to your database because a required database component is not installed.  The following component must be installed before TechWriter can access your database:\n\n{0}\n\nPlease visit your database vendor's website for download and installation information.",
					RequiredComponent
					);
				throw new DataException(message);
			}
		}

		/// <summary>
		/// Gets the table definition.
		/// </summary>
		private string GetTableDefinition(DatabaseTable table)
		{
			StringBuilder table_definition;

			table_definition = new StringBuilder();

			// Names are wrapped in brackets without escaping, so a name containing ] yields an
			// invalid script.
			table_definition.Append("CREATE TABLE [");
			table_definition.Append(table.Name);
			table_definition.Append("]\n");
			table_definition.Append("(\n");

			foreach (DatabaseColumn column in table.Columns)
			{
				table_definition.Append("    [");
				table_definition.Append(column.Name);
				table_definition.Append("] ");
				table_definition.Append(DatabaseReferenceContent.FormatColumnType(column));
				if (column.Nullable)
				{
					table_definition.Append(" NULL");
				}
				else
				{
					table_definition.Append(" NOT NULL");
				}

				if (column.DefaultValue != null)
				{
					table_definition.Append(" DEFAULT (");
					table_definition.Append(column.DefaultValue);
					table_definition.Append(")");
				}

				// Each primary key column gets its own constraint named PK_ plus the table name,
				// so a two-column key produces that name twice.
				if (column.PrimaryKey)
				{
					table_definition.Append(" CONSTRAINT [PK_");
					table_definition.Append(table.Name);
					table_definition.Append("] PRIMARY KEY");
				}

				// Columns are compared by reference so that only the last column omits the
				// trailing comma.
				if (column != table.Columns[table.Columns.Count - 1])
				{
					table_definition.Append(",");
				}

				table_definition.Append("\n");
			}

			table_definition.Append(")\n");

			return table_definition.ToString();
		}

		/// <summary>
		/// Gets the ole DB type data type.
		/// </summary>
		/// <returns></returns>
		private OleDbType GetOleDbType(string nativeType)
		{
			// The match is case-sensitive, so "INT" falls through to IUnknown.
			switch (nativeType)
			{
				case "bigint":
					return OleDbType.BigInt;

				case "binary":
				case "bit":
					return OleDbType.Boolean;

				case "datetime":
				case "float":
					return OleDbType.Double;

				case "image":
					return OleDbType.LongVarBinary;

				case "int":
					return OleDbType.Integer;

				case "money":
					return OleDbType.Currency;

				case "nchar":
					return OleDbType.LongVarChar;

				case "ntext":
					return OleDbType.LongVarWChar;

				case "numeric":
					return OleDbType.Numeric;

				case "nvarchar":
					return OleDbType.VarWChar;

				case "real":
					return OleDbType.Single;

				case "smallint":
					return OleDbType.SmallInt;

				case "tinyint":
					return OleDbType.TinyInt;

				case "uniqueidentifier":
				case "varbinary":
					return OleDbType.VarBinary;

				default:
					return OleDbType.IUnknown;
			}
		}
	}
}
