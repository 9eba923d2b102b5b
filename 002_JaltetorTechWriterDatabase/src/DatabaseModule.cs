using System;
using System.Collections.Generic;

using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// Holds the definition of a Access Module
	/// </summary>
	public class DatabaseModule : IDescribable
	{
		// Fields
		// ------

		private DocBookFragment mDescription;
		private bool mExclude;
		private string mName;
		private DocBookFragment mRemarks;
		private string mTitle;
		private List<DatabaseModuleProc> mProcs;
		private DocBookFragmentMap mUserDefinedComments;

		// Public Properties
		// -----------------

		/// <summary>
		/// Gets or sets the name of the Module
		/// </summary>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Gets the global name for this object (same as Name except for columns, indexes and parameters where it includes the Table or Procedure name).
		/// </summary>
		/// <value>The global name.</value>
		public string GlobalName
		{
			get { return Name; }
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get
			{
				if (mTitle == null)
				{
					// With no title set, the title is built from the "Modules" category and the
					// module name.
					return Content.FormatItemTitle("Modules", Name);
				}

				return mTitle;
			}
			set { mTitle = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="DatabaseModule"/> is excluded from documentation or script generation.
		/// </summary>
		/// <value><c>true</c> if exclude; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool Exclude
		{
			get { return mExclude; }
			set { mExclude = value; }
		}

		/// <summary>
		/// Gets or sets the procedures.
		/// </summary>
		/// <value>The procedures.</value>
		[XmlElement(typeof(DatabaseModuleProc), ElementName = "Proc")]
		public List<DatabaseModuleProc> Procs
		{
			get { return mProcs; }
			set { mProcs = value; }
		}

		// Constructors
		// ------------

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseModule"/> class.
		/// </summary>
		public DatabaseModule()
		{
			// Description and remarks start as DocBookFragment.Empty; user defined comments stay
			// null.
			mDescription = DocBookFragment.Empty;
			mRemarks = DocBookFragment.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseModule"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public DatabaseModule(
			string name
			) : this()
		{
			mName = name;
			// Only this constructor creates the procedure list; the parameterless one leaves Procs
			// null until set.
			mProcs = new List<DatabaseModuleProc>();
		}

		// Public Properties
		// -----------------

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public DocBookFragment Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}

		/// <summary>
		/// Gets or sets the remarks.
		/// </summary>
		/// <value>The remarks.</value>
		public DocBookFragment Remarks
		{
			get { return mRemarks; }
			set { mRemarks = value; }
		}

		/// <summary>
		/// Gets or sets the user defined comments.
		/// </summary>
		/// <value>The user defined comments.</value>
		public DocBookFragmentMap UserDefinedComments
		{
			get { return mUserDefinedComments; }
			set { mUserDefinedComments = value; }
		}

		// Public Methods
		// --------------

		/// <summary>
		/// Lists to dictionary.
		/// </summary>
		/// <param name="modules">The modules.</param>
		/// <returns></returns>
		public static Dictionary<string, DatabaseModule> ListToDictionary(List<DatabaseModule> modules)
		{
			if (modules == null)
			{
				throw new ArgumentNullException("modules");
			}

			Dictionary<string, DatabaseModule> modulesMap = new Dictionary<string, DatabaseModule>();

			foreach (DatabaseModule module in modules)
			{
				// Add throws on a duplicate or null name, so module names must be unique and set.
				modulesMap.Add(module.Name, module);
			}

			return modulesMap;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public IDescribable Clone()
		{
			// The copy is shallow: Procs and the comment map are shared with the original.
			return this.MemberwiseClone() as IDescribable;
		}
	}
}
