/*
 * Holds one named fault of a web service method, with its type, element, DocBook description and
 * user comments, as an IDescribable that sorts by name and can be shallow-copied. The title is
 * built from a "Method Faults" label and the name until one is set. Title, Exclude and SortName
 * are kept out of XML serialization. ListToDictionary indexes a list of faults by name and rejects
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService {
	/// <summary>
	/// The WebServiceFault class
	/// </summary>
	public class WebServiceFault : IDescribable, System.IComparable {

		#region private variables
		private string mName;
		private DocBookFragment mDescription;
		private string mType;
		private string mElement;
		private bool mExclude;
		/// <summary>
		/// Null means no explicit title has been set, so the Title getter derives one from Name.
		/// </summary>
		private string mTitle = null;
		private DocBookFragmentMap mUserDefinedComments;
		#endregion

		#region constructor
		public WebServiceFault() {
			// Starts from DocBookFragment.Empty rather than leaving Description unset.
			mDescription = DocBookFragment.Empty;
		}
		#endregion

		#region IDescribable Members

		public string Name {
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Same as Name, with no qualifier added.
		/// </summary>
		public string GlobalName {
			get { return Name; }
		}

		public DocBookFragment Description {
			get { return mDescription; }
			set { mDescription = value; }
		}

		#endregion

		public string Type {
			get { return mType; }
			set { mType = value; }
		}

		public string Element {
			get { return mElement; }
			set { mElement = value; }
		}

		[XmlIgnore]
		public string Title {
			get {
				if (mTitle == null) {
					return Content.FormatItemTitle("Method Faults", Name);
				}
				return mTitle;
			}
			set { mTitle = value; }
		}

		[XmlIgnore]
		public bool Exclude {
			get { return mExclude; }
			set { mExclude = value; }
		}

		[XmlIgnore]
		public string SortName {
			get { return mName; }
		}

		public DocBookFragmentMap UserDefinedComments {
			get { return mUserDefinedComments; }
			set { mUserDefinedComments = value; }
		}

		#region static methods
		public static Dictionary<string, WebServiceFault> ListToDictionary(List<WebServiceFault> faults) {
			Dictionary<string, WebServiceFault> retval = new Dictionary<string, WebServiceFault>();

			foreach (WebServiceFault fault in faults) {
				// A repeated Name throws rather than overwriting an entry, so the result has
				// exactly one entry per distinct name; a null Name makes the Dictionary calls
				// throw.
				if (!retval.ContainsKey(fault.Name)) {
					retval.Add(fault.Name, fault);
				} else {
					throw new InvalidOperationException(string.Format("Attempted to add more than one fault with the same name, '{0}', to the collection.", fault.Name));
				}
			}

			return retval;
		}
		#endregion

		#region IComparable Members

		public int CompareTo(object obj) {

			if (obj == null) {
				throw new System.ArgumentNullException("obj");
			}

			WebServiceFault other = obj as WebServiceFault;

			if (other == null) {
				throw new System.ArgumentException("Must be of type WebServiceFault.", "obj");
			}

			// Unnamed faults cannot be ordered, so sorting a list that holds a fault with a null
			// Name throws.
			if ((Name == null) || (other.Name == null)) {
				throw new InvalidOperationException("Cannot compare unnamed objects.");
			}

			// string.CompareTo is culture-sensitive, so the sort order follows the current
			// culture.
			return this.SortName.CompareTo(other.SortName);

		}
		#endregion

		public IDescribable Clone() {
			// The copy is shallow: its reference fields point to the same objects as the
			// original's.
			return this.MemberwiseClone() as IDescribable;
		}
	}
}
