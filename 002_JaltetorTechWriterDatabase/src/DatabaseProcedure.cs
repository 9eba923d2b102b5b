using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
	{
	/// <summary>
	/// Describes one stored procedure with its parameters and source text for the generated
	/// documentation.
	/// </summary>
	public class DatabaseProcedure: DatabaseItem
		{
		private List<DatabaseParameter> mParameters;
		private string mProcedureName;
		private string mPackageName;
		private ProcedureType mProcedureType = ProcedureType.Procedure;
		private DatabaseParameter mReturnValue;
		private List<ItemReference> mReferences = new List<ItemReference>();
		private string mDefinition;

		public string Definition
			{
			get { return mDefinition; }
			set { mDefinition = value; }
			}

		/// <summary>
		/// For example "Procedure: GetOrders", or "Function: Total" for a function.
		/// </summary>
		protected override string DefaultTitle
			{
			get
				{
				return Content.FormatItemTitle( mProcedureType == ProcedureType.Function ? DatabaseSource.FunctionItems : DatabaseSource.ProcedureItems, Name );
				}
			}

		public DatabaseProcedure()
			{
			mParameters = new List<DatabaseParameter>();
			}

		public DatabaseProcedure( string name ) : this()
			{
			Name = name;
			}

		/// <summary>
		/// The routine's own name; Name may carry the signature, e.g. "total(integer)", to tell
		/// overloads apart.
		/// </summary>
		public string ProcedureName
			{
			get { return mProcedureName; }
			set { mProcedureName = value; }
			}

		/// <summary>
		/// The package holding the routine (Oracle, DB2); null otherwise.
		/// </summary>
		public string PackageName
			{
			get { return mPackageName; }
			set { mPackageName = value; }
			}

		public ProcedureType ProcedureType
			{
			get { return mProcedureType; }
			set { mProcedureType = value; }
			}

		/// <summary>
		/// The result of a function; null for a procedure.
		/// </summary>
		public DatabaseParameter ReturnValue
			{
			get { return mReturnValue; }
			set { mReturnValue = value; }
			}

		public List<ItemReference> References
			{
			get { return mReferences; }
			set { mReferences = value; }
			}

		[XmlElement( typeof( DatabaseParameter ), ElementName = "Parameter" )]
		public List<DatabaseParameter> Parameters
			{
			get
				{
				return mParameters;
				}
			set
				{
				mParameters = value;
				}
			}

		/// <summary>
		/// Keys are procedure names; a duplicate name makes Add throw ArgumentException, and a null
		/// name throws ArgumentNullException.
		/// </summary>
		public static Dictionary<string, DatabaseProcedure> ListToDictionary(List<DatabaseProcedure> procedures)
			{
			if ( procedures == null )
				throw new ArgumentNullException( "procedures" );

			Dictionary<string, DatabaseProcedure> procedureDictionary = new Dictionary<string, DatabaseProcedure>();
			foreach (DatabaseProcedure procedure in procedures)
				{
				procedureDictionary.Add( procedure.Name, procedure );
				}

			return procedureDictionary;
			}
		}
	}
