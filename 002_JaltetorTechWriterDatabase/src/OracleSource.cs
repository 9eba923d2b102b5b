/*
 * Documents an Oracle schema by reading the current user's data dictionary views
 * (USER_TAB_COMMENTS, USER_TAB_COLUMNS, USER_CONSTRAINTS and others) into table, view and
 * procedure model objects. Load checks DataSource, opens one connection through the helper, then
 * calls FindTables, FindViews and FindProcedures in turn on that same connection. Each reader
 * first lists its objects, builds a name-keyed dictionary from them, and then runs further queries
 * whose rows are attached to those objects by name. ReadTrigger and GetOleDbType are shared by the
 * readers to turn trigger rows and native type names into model values. Verify runs only the table
 * reader, as a connection check, and database errors are rethrown as DataException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;
using System.Data.Common;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Database
	{
	public class OracleSource: DatabaseSource
		{
		/// <summary>
		/// Holds the Oracle data source name, which also serves as Location, the suggested name and
		/// the fallback Name in Load.
		/// </summary>
		private string mDataSource;
		private bool mIntegratedSecurity;

		public OracleSource()
			{
			DatabaseType = DatabaseType.Oracle;
			}

		public OracleSource( string name ) : this()
			{
			Name = name;
			}

		public override string ConnectionString
			{
			get
				{
				// Joins semicolon-separated key=value pairs, turns pooling off, and sends "SSPI"
				// when IntegratedSecurity is set or "False" otherwise. For example, DataSource
				// "ORCL" without integrated security yields ";Data Source=ORCL;Integrated
				// Security=False;Pooling=False;User Id=" followed by UserName and Password.
				return ";Data Source=" + DataSource +
					";Integrated Security=" + ( IntegratedSecurity ? "SSPI" : "False" ) +
					";Pooling=False" +
					";User Id=" + UserName +
					";Password=" + Password;
				}
			}

		// Class Properties

		[ Description( "Name of database" ),
		Category( "Location" ) ]
		public string DataSource
			{
			get { return mDataSource; }
			set { mDataSource = value; }
			}

		[XmlIgnore]
		public override string Location
			{
			get
				{
				return mDataSource;
				}
			}

		[ Description( "Whether to use Windows Authentication" ),
		Category( "Security" ) ]
		public bool IntegratedSecurity
			{
			get { return mIntegratedSecurity; }
			set { mIntegratedSecurity = value; }
			}

		// Methods

		public bool IncludeMaterializedViews { get; set; }

		public override string RequiredComponent
			{
			get { return "Devart dotConnect for Oracle"; }
			}

		public override Control[] GetPropertyControls()
			{
			return new Control[] { new OracleSourcePage( this ), new VerifyDatabasePage( this ) };
			}

		public override string SuggestName()
			{
			return mDataSource;
			}

		/// <summary>
		/// Runs the full table reader so that a successful call both proves the connection works
		/// and returns the tables it can see. Views and procedures are not read here.
		/// </summary>
		public override List<IDescribable> Verify( Project project )
			{
			try
				{
				using ( IOracleHelper helper = new OracleHelper() )
					{
					helper.ConnectionString = ConnectionString;
					using ( IDbConnection connection = helper.GetConnection() )
						{
						return new List<IDescribable>( FindTables( connection ).ToArray() );
						}
					}
				}
			catch ( DbException error )
				{
				// Only DbException is wrapped here, so errors of other types, such as an unknown
				// trigger type from ReadTrigger, reach the caller unchanged.
				throw new DataException( "Connection failed.", error );
				}
			}

		/// <summary>
		/// A command on the helper's connection, as the Oracle client made them.
		/// </summary>
		private static IDbCommand Command( string sql, IDbConnection connection )
			{
			// Every query in this class goes through this method, so each command is created on
			// the one connection passed down from Load or Verify.
			IDbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			return command;
			}

		public override void Load( Project project )
			{
			if ( mDataSource == null )
				{
				throw new InvalidOperationException( "DataSource property not set." );
				}

			// A blank or whitespace-only Name falls back to the data source, so a name such as "
			// " becomes DataSource.
			if ( ( Name == null ) ||
				( Name.Trim().Length == 0 ) )
				{
				Name = mDataSource;
				}

			// Status is set to "Offline" before connecting, so a failure leaves it there; it
			// becomes "Connected" only after all three readers and ApplyFilters have completed.
			Status = "Offline";

			IDbConnection connection = null;
			try
				{
				using ( IOracleHelper helper = new OracleHelper() )
					{
					helper.ConnectionString = ConnectionString;
					connection = helper.GetConnection();
					}

				// Tables, views and procedures are read in sequence on the same connection, and
				// each reader closes its own data reader before the next one starts.
				Tables = FindTables( connection );
				Views = FindViews( connection );
				Procedures = FindProcedures( connection );

				// Title is cleared only after the three collections have been replaced, then
				// ApplyFilters runs on the freshly loaded lists.
				Title = null;
				ApplyFilters();

				Status = "Connected";
				}
			catch ( DbException error )
				{
				throw new DataException( "Connection failed.", error );
				}
			finally
				{
				// The connection stays null if GetConnection threw, so this check avoids closing
				// something that was never opened.
				if ( connection != null )
					{
					connection.Close();
					}
				}
			}

		private List<DatabaseTable> FindTables( IDbConnection connection )
			{
			IDbCommand command = null;
			IDataReader reader = null;
			List<DatabaseTable> tables = new List<DatabaseTable>();
			try
				{
				//
				// Read tables.
				//
				command = Command(
					"select C.TABLE_NAME, C.COMMENTS " +
					"from USER_TAB_COMMENTS C " +
					"WHERE TABLE_TYPE = 'TABLE' " +
					"order by C.TABLE_NAME", connection );
				// Tables come back sorted by name, and tables that have no comment have a null
				// COMMENTS value, so ParseComments is skipped for them.
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string tableName = reader.GetString( 0 );

					DatabaseTable table = new DatabaseTable( tableName );

					if ( !reader.IsDBNull( 1 ) )
						{
						ParseComments( reader.GetString( 1 ), table );
						}

					tables.Add( table );
					}
				reader.Close();

				// Every later step in this method finds its table through this dictionary, keyed
				// by the exact upper-case dictionary name.
				Dictionary<string, DatabaseTable> tableDictionary = DatabaseTable.ListToDictionary( tables );

				//
				// Read columns.
				//
				command = Command(
					"select C.COLUMN_NAME, C.COMMENTS, D.DATA_TYPE, C.TABLE_NAME, D.NULLABLE, D.DATA_LENGTH, D.DATA_PRECISION, D.DATA_SCALE, D.DATA_DEFAULT " +
					"from USER_COL_COMMENTS C, USER_TAB_COLUMNS D, USER_TAB_COMMENTS T " +
					"where T.TABLE_TYPE = 'TABLE' and C.COLUMN_NAME = D.COLUMN_NAME and C.TABLE_NAME = D.TABLE_NAME and T.TABLE_NAME = D.TABLE_NAME " +
					"order by D.COLUMN_ID", connection );
				// The join to USER_TAB_COMMENTS with TABLE_TYPE 'TABLE' keeps view columns out, so
				// each row names a table that was added to the dictionary above. Ordering by
				// COLUMN_ID keeps the columns of each table in declaration order, even though rows
				// from different tables arrive interleaved.
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string tableName = reader.GetString( 3 );
					string columnName = reader.GetString( 0 );
					string nativeType = reader.GetString( 2 );
					string nullable = reader.GetString( 4 );

					DatabaseTable table = tableDictionary[ tableName ];
					DatabaseColumn column = new DatabaseColumn( columnName );
					if ( !reader.IsDBNull( 1 ) )
						{
						ParseComments( reader.GetString( 1 ), column );
						}
					column.NativeType = nativeType;
					column.DataType = GetOleDbType( nativeType );
					column.Nullable = nullable.Equals( "Y" );
					// DATA_PRECISION and DATA_SCALE are null for non-numeric types, and
					// DATA_DEFAULT is null when a column has no default. Each value is therefore
					// set only when it is present and otherwise keeps the column's own default.
					if ( !reader.IsDBNull( 5 ) )
						{
						column.Size = reader.GetInt64( 5 );
						}
					if ( !reader.IsDBNull( 6 ) )
						{
						column.Precision = reader.GetInt32( 6 );
						}
					if ( !reader.IsDBNull( 7 ) )
						{
						column.Scale = reader.GetInt32( 7 );
						}
					if ( !reader.IsDBNull( 8 ) )
						{
						column.DefaultValue = reader.GetString( 8 );
						}

					table.Columns.Add( column );
					}
				reader.Close();

				//
				// Read primary keys.
				//
				command = Command(
					"select C.COLUMN_NAME,C.TABLE_NAME from USER_CONSTRAINTS T left join USER_CONS_COLUMNS C on T.CONSTRAINT_NAME = C.CONSTRAINT_NAME " +
					"where T.CONSTRAINT_TYPE = 'P'", connection );
				reader = command.ExecuteReader();

				// One row arrives per column of each primary key, so a two-column key marks both
				// of its columns. Each row stops at the first column whose name matches.
				while ( reader.Read() )
					{
					string tableName = reader.GetString( 1 );
					DatabaseTable table = tableDictionary[ tableName ];

					string columnName = reader.GetString( 0 );
					foreach ( DatabaseColumn column in table.Columns )
						{
						if ( column.Name == columnName )
							{
							column.PrimaryKey = true;
							break;
							}
						}
					}
				reader.Close();

				//
				// Read foreign keys.
				//
				command = Command(
					"select P.TABLE_NAME,P.COLUMN_NAME,F.TABLE_NAME,F.COLUMN_NAME " +
					"from USER_CONSTRAINTS C join USER_CONS_COLUMNS P on C.CONSTRAINT_NAME = P.CONSTRAINT_NAME join USER_CONS_COLUMNS F on C.R_CONSTRAINT_NAME = F.CONSTRAINT_NAME and P.POSITION = F.POSITION " +
					"where C.CONSTRAINT_TYPE = 'R'", connection );
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					// Each row covers one column pair of a foreign key, matched by POSITION, so a
					// two-column key produces two relationships with one column each. The same
					// relationship object is listed under both the referenced table and the
					// referencing table.
					DatabaseRelationship relationship = new DatabaseRelationship();
					relationship.PrimaryTable = reader.GetString( 0 );
					relationship.PrimaryColumns.Add( reader.GetString( 1 ) );
					relationship.ForeignTable = reader.GetString( 2 );
					relationship.ForeignColumns.Add( reader.GetString( 3 ) );

					tableDictionary[ relationship.PrimaryTable ].Relationships.Add( relationship );
					tableDictionary[ relationship.ForeignTable ].Relationships.Add( relationship );
					}
				reader.Close();

				//
				// Read table triggers.
				//
				command = Command(
					"select TRIGGER_NAME,TRIGGER_TYPE,TRIGGERING_EVENT,TABLE_NAME,TRIGGER_BODY from USER_TRIGGERS where STATUS='ENABLED'", connection );
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					// Schema-level and database-level triggers have no TABLE_NAME. They map to the
					// empty string, which matches no table key, so they are skipped; triggers on
					// views are skipped here as well and are picked up by FindViews.
					string tableName = reader.IsDBNull( 3 ) ? string.Empty : reader.GetString( 3 );

					if ( tableDictionary.ContainsKey( tableName ) )
						{
						DatabaseTable table = tableDictionary[ tableName ];

						DatabaseTrigger trigger = ReadTrigger( reader );

						table.Triggers.Add( trigger );
						}
					}
				reader.Close();

				//
				// Read constraints.
				//
				Regex unwantedConstraint = new Regex( "^\".*\" IS NOT NULL$" );
				// The query keeps only check constraints that the user named, and the regex then
				// also drops simple "COL" IS NOT NULL checks, because column.Nullable already
				// records that rule.
				command = Command(
					"select TABLE_NAME,SEARCH_CONDITION,CONSTRAINT_NAME from USER_CONSTRAINTS where CONSTRAINT_TYPE = 'C' and GENERATED = 'USER NAME'", connection );
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					string tableName = reader.GetString( 0 );
					string condition = reader.GetString( 1 );

					if ( !unwantedConstraint.IsMatch( condition ) )
						{
						DatabaseTable table = tableDictionary[ tableName ];
						DatabaseConstraint constraint = new DatabaseConstraint( reader.GetString( 2 ) );
						constraint.Condition = condition;
						table.Constraints.Add( constraint );
						}
					}
				reader.Close();

				//
				// Read indexes.
				//
				command = Command(
					"select I.INDEX_NAME,nvl(T.TABLE_NAME,I.TABLE_NAME),I.UNIQUENESS,I.TABLE_TYPE from USER_INDEXES I left join USER_TABLES T on T.CLUSTER_NAME = I.TABLE_NAME order by I.INDEX_NAME", connection );
				// For an index on a cluster, I.TABLE_NAME holds the cluster name. The left join
				// then gives one row per table stored in that cluster, and nvl picks that table's
				// name; for an ordinary index no row joins, and the index's own table name is
				// used.
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					string tableName = reader.GetString( 1 );
					if ( !tableDictionary.ContainsKey( tableName ) )
						{
						continue;
						}
					DatabaseTable table = tableDictionary[ tableName ];
					DatabaseIndex index = new DatabaseIndex( reader.GetString( 0 ) );
					string unique = reader.GetString( 2 );
					string tableType = reader.GetString( 3 );
					index.IsUnique = unique.Equals( "UNIQUE" );
					// IsClustered is true only for indexes on a cluster, where TABLE_TYPE is
					// "CLUSTER"; such an index is listed under each table of its cluster.
					index.IsClustered = tableType.Equals( "CLUSTER" );

					table.Indexes.Add( index );
					}
				reader.Close();

				//
				// Read index columns.
				//
				command = Command(
					"select C.INDEX_NAME,nvl(T.TABLE_NAME,C.TABLE_NAME),C.COLUMN_NAME from USER_IND_COLUMNS C left join USER_TABLES T on T.CLUSTER_NAME = C.TABLE_NAME order by C.INDEX_NAME,C.COLUMN_POSITION", connection );
				// The same cluster mapping as the index query applies here. Ordering by
				// COLUMN_POSITION adds each index's columns in key order, for example (LAST_NAME,
				// FIRST_NAME) rather than alphabetically.
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					string tableName = reader.GetString( 1 );
					if ( !tableDictionary.ContainsKey( tableName ) )
						{
						continue;
						}
					DatabaseTable table = tableDictionary[ tableName ];
					string indexName = reader.GetString( 0 );
					foreach ( DatabaseIndex index in table.Indexes )
						{
						if ( index.Name == indexName )
							{
							index.Columns.Add( reader.GetString( 2 ) );
							break;
							}
						}
					}
				reader.Close();

				return tables;
				}
			finally
				{
				if ( reader != null )
					{
					reader.Close();
					}
				}
			}

		/// <summary>
		/// Expects the reader to be positioned on a row with the column layout of the trigger
		/// queries: name, type, event, table and body.
		/// </summary>
		private DatabaseTrigger ReadTrigger(IDataReader reader)
			{
			// Create trigger object.
			DatabaseTrigger trigger = new DatabaseTrigger( reader.GetString( 0 ) );
			trigger.Definition = reader.GetString( 4 );

			// Determine which triggering events.
			string triggeringEvent = reader.GetString( 2 );
			// TRIGGERING_EVENT can name several events; "INSERT OR UPDATE", for example, sets
			// OnInsert and OnUpdate and leaves OnDelete false.
			trigger.OnDelete = triggeringEvent.Contains( "DELETE" );
			trigger.OnInsert = triggeringEvent.Contains( "INSERT" );
			trigger.OnUpdate = triggeringEvent.Contains( "UPDATE" );

			// Determine which trigger type.
			string triggerType = reader.GetString( 1 );
			switch ( triggerType )
				{
				case "AFTER EACH ROW":
					trigger.TriggerType = TriggerType.AfterRow;
					break;

				case "AFTER STATEMENT":
					trigger.TriggerType = TriggerType.AfterStatement;
					break;

				case "BEFORE EACH ROW":
					trigger.TriggerType = TriggerType.BeforeRow;
					break;

				case "BEFORE STATEMENT":
					trigger.TriggerType = TriggerType.BeforeStatement;
					break;

				case "INSTEAD OF":
					trigger.TriggerType = TriggerType.InsteadOf;
					break;

				default:
					// Any other TRIGGER_TYPE value stops the whole read. Because this is not a
					// DbException, Load passes it on without wrapping it.
					throw new InvalidOperationException( "Unknown trigger type: " + triggerType );
				}

			return trigger;
			}

		private List<DatabaseView> FindViews( IDbConnection connection )
			{
			IDbCommand command = null;
			IDataReader reader = null;
			List<DatabaseView> views = new List<DatabaseView>();
			try
				{
				//
				// Read views.
				//
				command = Command(
					"select C.TABLE_NAME, C.COMMENTS " +
					"from USER_TAB_COMMENTS C " +
					"WHERE TABLE_TYPE = 'VIEW'", connection );
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string viewName = reader.GetString( 0 );

					DatabaseView view = new DatabaseView( viewName );

					if ( !reader.IsDBNull( 1 ) )
						{
						ParseComments( reader.GetString( 1 ), view );
						}

					views.Add( view );
					}
				reader.Close();

				// Views are handled like tables: their column, definition and trigger rows are
				// matched to a view through this dictionary.
				Dictionary<string, DatabaseView> viewDictionary = DatabaseView.ListToDictionary( views );

				//
				// Read columns.
				//
				command = Command(
					"select C.COLUMN_NAME, C.COMMENTS, D.DATA_TYPE, C.TABLE_NAME, D.NULLABLE " +
					"from USER_COL_COMMENTS C, USER_TAB_COLUMNS D, USER_TAB_COMMENTS T " +
					"where T.TABLE_TYPE = 'VIEW' and C.COLUMN_NAME = D.COLUMN_NAME and C.TABLE_NAME = D.TABLE_NAME and T.TABLE_NAME = D.TABLE_NAME", connection );
				// Unlike the table column query, this one reads no size, precision, scale or
				// default, and it has no ORDER BY, so column order follows whatever order the
				// database returns.
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string viewName = reader.GetString( 3 );
					string columnName = reader.GetString( 0 );
					string nativeType = reader.GetString( 2 );
					string nullable = reader.GetString( 4 );

					DatabaseView view = viewDictionary[ viewName ];
					DatabaseColumn column = new DatabaseColumn( columnName );
					if ( !reader.IsDBNull( 1 ) )
						{
						ParseComments( reader.GetString( 1 ), column );
						}
					column.NativeType = nativeType;
					column.DataType = GetOleDbType( nativeType );
					column.Nullable = nullable.Equals( "Y" );

					view.Columns.Add( column );
					}
				reader.Close();

				//
				// Read definitions.
				//
				command = Command( "select VIEW_NAME, TEXT from USER_VIEWS", connection );
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					string viewName = reader.GetString( 0 );
					string definition = reader.GetString( 1 );
					// USER_VIEWS lists the same views that were read above, and the key check only
					// skips a row when a name has no matching entry.
					if ( viewDictionary.ContainsKey( viewName ) )
						{
						DatabaseView view = viewDictionary[ viewName ];
						view.Definition = definition;
						}
					}
				reader.Close();

				//
				// Read view triggers.
				//
				command = Command(
					"select TRIGGER_NAME,TRIGGER_TYPE,TRIGGERING_EVENT,TABLE_NAME,TRIGGER_BODY from USER_TRIGGERS where STATUS='ENABLED'", connection );
				reader = command.ExecuteReader();
				while ( reader.Read() )
					{
					string viewName = reader.IsDBNull( 3 ) ? string.Empty : reader.GetString( 3 );

					if ( viewDictionary.ContainsKey( viewName ) )
						{
						DatabaseView view = viewDictionary[ viewName ];
						DatabaseTrigger trigger = ReadTrigger( reader );

						view.Triggers.Add( trigger );
						}
					}
				reader.Close();

				return views;
				}
			finally
				{
				if ( reader != null )
					{
					reader.Close();
					}
				}
			}

		/// <summary>
		/// Only standalone procedures are listed, because the OBJECT_TYPE filter leaves out
		/// functions and the routines inside packages.
		/// </summary>
		private List<DatabaseProcedure> FindProcedures( IDbConnection connection )
			{
			IDbCommand command = null;
			IDataReader reader = null;
			List<DatabaseProcedure> procedures = new List<DatabaseProcedure>();
			try
				{
				//
				// Read procedures.
				//
				command = Command(
					"select OBJECT_NAME from USER_OBJECTS where OBJECT_TYPE = 'PROCEDURE'", connection );
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string procedureName = reader.GetString( 0 );

					DatabaseProcedure procedure = new DatabaseProcedure( procedureName );

					procedures.Add( procedure );
					}
				reader.Close();

				Dictionary<string, DatabaseProcedure> procedureDictionary =
					DatabaseProcedure.ListToDictionary( procedures );

				//
				// Read procedure parameters.
				//
				command = Command(
					"select OBJECT_NAME, ARGUMENT_NAME, DATA_TYPE, IN_OUT from USER_ARGUMENTS where ARGUMENT_NAME is not NULL order by POSITION", connection );
				// ARGUMENT_NAME is not null for named parameters only, so rows without a name are
				// left out. Rows for routines that are not in the dictionary, such as functions or
				// package members, are ignored by the key check below.
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string procedureName = reader.GetString( 0 );
					string parameterName = reader.GetString( 1 );
					string nativeType = reader.GetString( 2 );
					string direction = reader.GetString( 3 );

					// The IN_OUT value is read into direction but is not stored on the parameter.
					if ( procedureDictionary.ContainsKey( procedureName ) )
						{
						DatabaseProcedure procedure = procedureDictionary[ procedureName ];

						DatabaseParameter parameter = new DatabaseParameter( parameterName );
						parameter.NativeType = nativeType;
						parameter.DataType = GetOleDbType( nativeType );

						procedure.Parameters.Add( parameter );
						}
					}
				reader.Close();

				//
				// Read procedure definitions.
				//
				command = Command(
					"select NAME, TEXT from USER_SOURCE where TYPE = 'PROCEDURE' order by NAME, LINE", connection );
				reader = command.ExecuteReader();

				while ( reader.Read() )
					{
					string procedureName = reader.GetString( 0 );
					if ( procedureDictionary.ContainsKey( procedureName ) )
						{
						DatabaseProcedure procedure = procedureDictionary[ procedureName ];
						// The first matching row for a procedure starts its text from an empty
						// string, and each later row is appended to it.
						if ( procedure.Definition == null )
							{
							procedure.Definition = string.Empty;
							}

						procedure.Definition += reader.GetString( 1 );
						}
					}
				reader.Close();

				return procedures;
				}
			finally
				{
				if ( reader != null )
					{
					reader.Close();
					}
				}
			}

		private OleDbType GetOleDbType( string nativeType )
			{
			// Matches the exact DATA_TYPE text. Names that carry parameters, such as
			// "TIMESTAMP(6)", and types that are not listed fall through to IUnknown; "DATE" maps
			// to DBTimeStamp, and "NUMBER" maps to Numeric.
			switch ( nativeType )
				{
				case "RAW":
					return OleDbType.Binary;

				case "CHAR":
					return OleDbType.Char;

				case "DATE":
					return OleDbType.DBTimeStamp;

				case "DECIMAL":
					return OleDbType.Decimal;

				case "FLOAT":
					return OleDbType.Double;

				case "INT":
					return OleDbType.Integer;

				case "LONG RAW":
				case "BLOB":
					return OleDbType.LongVarBinary;

				case "LONG":
				case "CLOB":
					return OleDbType.LongVarChar;

				case "NCLOB":
					return OleDbType.LongVarWChar;

				case "INTEGER":
				case "NUMBER":
				case "SMALLINT":
					return OleDbType.Numeric;

				case "VARCHAR":
				case "VARCHAR2":
					return OleDbType.VarChar;

				case "NVARCHAR2":
					return OleDbType.VarWChar;

				default:
					return OleDbType.IUnknown;
				}
			}
		}
	}
