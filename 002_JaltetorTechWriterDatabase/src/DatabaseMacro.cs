/*
 * Holds the documentation data for one database macro: its name, an optional title, description
 * and remarks fragments, user-defined comments, and a list of actions that XML serialization
 * writes as "Action" elements. Title falls back to a formatted title built from Name when none is
 * set, and Exclude is not serialized. ListToDictionary indexes macros by Name, and Clone makes a
 * shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database {
	public class DatabaseMacro : IDescribable {
		public string Name {
			get { return mName; }
			set { mName = value; }
		}

		public string GlobalName {
			get { return Name; }
		}

		/// <summary>
		/// When mTitle is null, the title is built from Name under the "Macros" category, so
		/// assigning null brings back that derived title.
		/// </summary>
		public string Title {
			get {
				if (mTitle == null)
					return Content.FormatItemTitle("Macros", Name);
				return mTitle;
			}

			set { mTitle = value; }
		}

		/// <summary>
		/// XmlIgnore keeps Exclude out of the XML, so a deserialized macro always starts with
		/// Exclude false.
		/// </summary>
		[XmlIgnore]
		public bool Exclude {
			get {
				return mExclude;
			}

			set {
				mExclude = value;
			}
		}

		public DocBookFragmentMap UserDefinedComments {
			get { return mUserDefinedComments; }
			set { mUserDefinedComments = value; }
		}

		/// <summary>
		/// The parameterless constructor is what XmlSerializer uses. It starts with an empty action
		/// list and empty fragments, while Title and UserDefinedComments stay null.
		/// </summary>
		public DatabaseMacro() {
			mActions = new List<DatabaseMacroAction>();

			mDescription = DocBookFragment.Empty;
			mRemarks = DocBookFragment.Empty;
		}

		public DatabaseMacro(string name)
			: this() {
			mName = name;
		}

		#region Output Data

		public DocBookFragment Description {
			get { return mDescription; }
			set { mDescription = value; }
		}

		public DocBookFragment Remarks {
			get { return mRemarks; }
			set { mRemarks = value; }
		}

		[XmlElement(typeof(DatabaseMacroAction), ElementName = "Action")]
		public List<DatabaseMacroAction> Actions {
			get { return mActions; }
			set { mActions = value; }
		}

		#endregion

		public static Dictionary<string, DatabaseMacro> ListToDictionary(List<DatabaseMacro> macros) {
			if (macros == null) throw new ArgumentNullException("macros");

			Dictionary<string, DatabaseMacro> dictionary = new Dictionary<string, DatabaseMacro>();
			// Dictionary.Add throws on a duplicate or null Name, so every macro must have a
			// distinct, non-null name.
			foreach (DatabaseMacro macro in macros)
				dictionary.Add(macro.Name, macro);
			return dictionary;
		}

		#region IDescribable

		public IDescribable Clone() {
			// MemberwiseClone is shallow, so the clone shares the same Actions list, fragment
			// objects and comment map with the original.
			return this.MemberwiseClone() as IDescribable;
		}

		#endregion

		#region Variables

		private DocBookFragment mDescription;
		private List<DatabaseMacroAction> mActions;
		private bool mExclude;
		private string mName;
		private DocBookFragment mRemarks;
		private string mTitle;
		private DocBookFragmentMap mUserDefinedComments;

		#endregion
	}
}
