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
	public class DatabaseProcedure: IDescribable
		{
		private string mName;
		private string mDescription;
		private List<DatabaseParameter> mParameters;
		private bool mExclude;
		private string mDefinition;

		public string Definition
			{
			get { return mDefinition; }
			set { mDefinition = value; }
			}

		public string Title
			{
			get
				{
				return Content.FormatItemTitle( "Procedures", Name );
				}
			}

		/// <summary>
		/// Exclude is set at run time by filtering and is never written to or read from XML.
		/// </summary>
		[XmlIgnore]
		public bool Exclude
			{
			get { return mExclude; }
			set { mExclude = value; }
			}

		public DatabaseProcedure()
			{
			mParameters = new List<DatabaseParameter>();
			}

		public DatabaseProcedure( string name ) : this()
			{
			mName = name;
			}

		public string Name
			{
			get
				{
				return mName;
				}
			set
				{
				mName = value;
				}
			}

		public string Description
			{
			get
				{
				return mDescription;
				}
			set
				{
				mDescription = value;
				}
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
