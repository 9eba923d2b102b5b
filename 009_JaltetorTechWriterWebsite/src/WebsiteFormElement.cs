/*
 * Holds the documentation data for one website form element: its name, identifying attributes,
 * DocBook description and user-defined comments, most of which go through XML serialization.
 * Elements compare and sort by name. A list can be turned into a dictionary keyed by name that
 * rejects duplicate names, and Clone gives a shallow copy.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website {
    public class WebsiteFormElement : IDescribable, IComparable {

		private string mName;
		private string mTitle;
		private DocBookFragment mDescription;
		private string mLastModified;
		private bool mExclude;
		private string mElementType;
		private string mId;
		private string mLabel;

		private DocBookFragmentMap mUserDefinedComments;

		public string LastModified {
			get {
				return mLastModified;
			}
			set {
				mLastModified = value;
			}
		}

		public string Name {
			get {
				return mName;
			}
			set {
				mName = value;
			}
		}
		
		public string GlobalName {
			get {
				return Name;
			}
		}

		[XmlIgnore]
		public string SortName {
			get {
				return mName;
			}
		}

		public DocBookFragment Description {
			get {
				return mDescription;
			}
			set {
				mDescription = value;
			}
		}

		public string ElementType {
			get {
				return mElementType;
			}
			set {
				mElementType = value;
			}
		}

		public string Id {
			get {
				return mId;
			}
			set {
				mId = value;
			}
		}

		public string Label {
			get {
				return mLabel;
			}
			set {
				mLabel = value;
			}
		}

		[XmlIgnore]
		public string Title {
			get {
				// With no explicit title set, a title is built from the fixed category text and
				// the current Name through Content.FormatItemTitle, so it follows later renames.
				if (mTitle == null) {
					return Content.FormatItemTitle("Form Elements", Name);
				} else {
					return mTitle;
				}
			}
			set {
				mTitle = value;
			}
		}

		[XmlIgnore]
		public bool Exclude {
			get {
				return mExclude;
			}
			set {
				mExclude = value;
			}
		}

		//
		// User-defined comments
		//

		public DocBookFragmentMap UserDefinedComments {
			get {
				return mUserDefinedComments;
			}
			set {
				mUserDefinedComments = value;
			}
		}
        
		//
		// Static 
		//

		public static Dictionary<string, WebsiteFormElement> ListToDictionary(List<WebsiteFormElement> elements) {
			if (elements == null) {
				throw new ArgumentNullException("elements");
			}

			// Keys are the Name values; a null Name makes ContainsKey throw ArgumentNullException,
			// and a repeated name throws InvalidOperationException, so in either case no
			// dictionary is returned.
			Dictionary<string, WebsiteFormElement> elementsDict = new Dictionary<string,WebsiteFormElement>();

			foreach (WebsiteFormElement element in elements) {
				if (!elementsDict.ContainsKey(element.Name)) {
					elementsDict.Add(element.Name, element);
				} else {
					throw new InvalidOperationException(string.Format(
						 "Attempted to add more than one element with the same name, '{0}', to the collection.", element.Name));
				}
			}

			return elementsDict;
		}

		//
		// Public
		//

		public int CompareTo(object obj) {
			if (obj == null) {
				throw new ArgumentNullException("obj");
			}
			WebsiteFormElement websiteScript = obj as WebsiteFormElement;
			if (websiteScript == null) {
				throw new ArgumentException("Must be of type WebsiteFormElement.", "obj");
			}
			// Both names must be set; the result is the culture-sensitive string order of
			// SortName, which is just Name.
			if ((this.Name == null) || (websiteScript.Name == null)) {
				throw new InvalidOperationException("Cannot compare unnamed objects.");
			}
			return SortName.CompareTo(websiteScript.SortName);
		}

		public IDescribable Clone() {
			// MemberwiseClone makes a shallow copy, so the clone shares the same Description and
			// UserDefinedComments objects, and changing their contents affects both.
			return (MemberwiseClone() as IDescribable);
		}
    }
}
