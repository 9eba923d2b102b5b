using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Schema
{
	/// <summary>
	/// Provides functionality for loading and manipulating simple global types found
	/// in a schema.
	/// </summary>
    public class SchemaSimpleType : IDescribable, IComparable
    {
        /// <summary>
        /// Exclude and Title carry XmlIgnore, so they are not written when the type is serialized
        /// and a deserialized copy starts with Exclude false and the default title.
        /// </summary>
        private string mLocalName;
        private string mNamespace;
		private DocBookFragment mDescription;
		private DocBookFragment mRemarks;
        private string mDefinition;
        private bool mExclude;
        private string mBaseType;
        private List<string> mRestrictions;
        private List<SchemaEnumeration> mEnumerations;
        private string mPath;
        private SchemaDerivationType mDerivedBy;
        private string mTitle;
        private string mPrefix;
		private DocBookFragmentMap mUserDefinedComments;

        public SchemaSimpleType()
        {
            // Lists and fragments start non-null so callers can add restrictions and enumerations
            // or read descriptions without checks; BaseType, Path and UserDefinedComments still
            // start null.
            mEnumerations = new List<SchemaEnumeration>();
            mRestrictions = new List<string>();
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
        }

        /// <summary>
        /// Gets and sets the LocalName property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>The name of the simple type, without its prefix.</value>
        public string LocalName
        {
            get { return mLocalName; }
            set { mLocalName = value; }
        }

        /// <summary>
        /// Gets and sets the Prefix property of a SchemaSimpleType instance.
        /// </summary>
        /// <remarks>
        /// The prefix used for the simple type.
        /// </remarks>
        public string Prefix
        {
            get { return mPrefix; }
            set { mPrefix = value; }
        }

        /// <summary>
        /// Gets and sets the namespace of the simple type.
        /// </summary>
        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }

        /// <summary>
        /// Returns the qualified name of the simple type in the form, Namespace:LocalName,
        /// or its Name when no namespace is set.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                // A null or empty namespace falls back to Name, so the result then uses the prefix
                // instead of the namespace URI, e.g. "xs:code" rather than "urn:x:code".
                if (mNamespace != null && mNamespace.Length > 0) return mNamespace + ':' + mLocalName;

                return Name;
            }
        }

        /// <summary>
        /// Gets the name of the simple type, as a string containing the
        /// prefix and local name formatted as Prefix:LocalName.
        /// </summary>
        /// <value>The simple type's name.</value>
        [XmlIgnore()]
        public string Name
        {
            get
            {
                // Returns null rather than ":" or a bare prefix when no local name is set;
                // CompareTo relies on this null to reject unnamed types.
                if (mLocalName == null) return null;

                // An empty prefix is not null, so it still yields ":LocalName".
                if (mPrefix != null)
                    return mPrefix + ':' + mLocalName;

                return mLocalName;
            }
        }

        /// <summary>
        /// Gets a unique name that identifies this object within the schema.
        /// </summary>
        public string GlobalName
        {
            get { return this.QualifiedName; }
        }

        /// <summary>
        /// Gets and sets the Description property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>Text that describes the simple type.</value>
        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        /// <summary>
        /// Gets and sets the Remarks property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>Text that describes global remarks about the simple type.</value>
        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

        /// <summary>
        /// Gets and sets the BaseType property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>A type name qualified by the namespace prefix that represents the base type.</value>
        public string BaseType
        {
            get { return mBaseType; }
            set { mBaseType = value; }
        }

        /// <summary>
        /// Gets and sets the Title property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>The heading that should identify the simple type.</value>
        /// <remarks> 
        /// By default, a title formatted from the simple type's name is used.
        /// </remarks>
        [XmlIgnore()]
        public string Title
        {
            get
            {
                // Only a title that was never set falls back to the formatted name; the setter
                // accepts null to restore that default.
                if (mTitle == null) return Content.FormatItemTitle("Simple Types", this.Name);
                return mTitle;
            }
            set { mTitle = value; }
        }

        /// <summary>
        /// Gets and sets a boolean value reflecting whether to exclude 
        /// this simple type.
        /// </summary>
        /// <value>A boolean value indicating whether to exclude the simple type.</value>
        [XmlIgnore()]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }

        /// <summary>
        /// Gets and sets the definition property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>Text defining the simple type.</value>
        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        /// <summary>
        /// Gets and sets the restrictions of a SchemaSimpleType instance.
        /// </summary>
        /// <value>A collection of restrictions imposed on this simple type.</value>
        [XmlElement(typeof(String), ElementName = "Restriction")]
        public List<string> Restrictions
        {
            get { return mRestrictions; }
            set { mRestrictions = value; }
        }

        /// <summary>
        /// Gets and sets a collection of SchemaEnumeration objects that contain information about possible
        /// values that can be used to describe instances of this simple type.
        /// </summary>
        /// <value>A collection of SchemaEnumeration objects that describe available enumerations for this type.</value>
        [XmlElement(typeof(SchemaEnumeration), ElementName = "Enumeration")]
        public List<SchemaEnumeration> Enumerations
        {
            get { return mEnumerations; }
            set { mEnumerations = value; }
        }

        /// <summary>
        /// Gets and sets the Path property of a SchemaSimpleType instance.
        /// </summary>
        public string Path
        {
            get { return mPath; }
            set { mPath = value; }
        }

        /// <summary>
        /// Gets and sets the DerivedBy property of a SchemaSimpleType instance.
        /// </summary>
        /// <value>A value indicating how this type derives from its base type.</value>
        public SchemaDerivationType DerivedBy
        {
            get { return mDerivedBy; }
            set { mDerivedBy = value; }
        }

        [XmlIgnore()]
        public string SortName
        {
            // Local name comes first so sorting groups types by name before namespace; a null
            // namespace yields "name." since string concatenation treats null as empty.
            get { return mLocalName + "." + mNamespace; }
        }

        /// <summary>
        /// Gets and sets a list of comments written by the user as annotations to the simple type.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        #region IComparable Members

        /// <summary>
        /// Compares a SchemaSimpleType object against other SchemaSimpleType objects and determines its 
        /// position in a sorted list.
        /// </summary>
        /// <remarks>The order in which the schema objects are compared is:
        /// <list type="number">
        /// <item>LocalName</item>
        /// <item>Namespace</item>
        /// </list></remarks>
        public int CompareTo(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            SchemaSimpleType type = obj as SchemaSimpleType;

            if (type == null)
                throw new ArgumentException("Must be of type SchemaSimpleType.", "obj");

            if ((this.Name == null) || (type.Name == null))
                throw new InvalidOperationException("Cannot compare unnamed objects.");

            // Order follows SortName, local name first and namespace second, so "code" in
            // namespace "b" sorts before "name" in namespace "a"; the null-name check above runs
            // first, so an unnamed type throws instead of sorting as ".ns".
            return this.SortName.CompareTo(type.SortName);
        }

        #endregion

        /// <summary>
        /// Copies a List of SchemaSimpleType objects into a Dictionary, using the simple types' names
        /// as keys.
        /// </summary>
        /// <param name="simpleTypes">List whose items will be copied to the Dictionary.</param>
        public static Dictionary<string, SchemaSimpleType> ListToDictionary(List<SchemaSimpleType> simpleTypes)
        {
            if (simpleTypes == null) throw new ArgumentNullException("simpleTypes");

            Dictionary<string, SchemaSimpleType> dict = new Dictionary<string, SchemaSimpleType>();

            foreach (SchemaSimpleType item in simpleTypes)
            {
                // Keys are the prefixed Name, not the QualifiedName; two types with the same
                // prefix and local name throw even if their namespaces differ, and a null Name
                // makes ContainsKey throw ArgumentNullException.
                if (!dict.ContainsKey(item.Name))
                    dict.Add(item.Name, item);
                else
                    throw new InvalidOperationException(
                        string.Format(
                            "Attempted to add more than one simple type with the same name, '{0}', to the collection.",
                            item.Name));
            }

            return dict;
        }

        #region IDescribable Members

        public IDescribable Clone()
        {
            // MemberwiseClone is shallow, so the clone shares the Restrictions and Enumerations
            // lists and the DocBookFragment and comment map references with this instance; adding
            // to a list on one shows up on the other.
            return this.MemberwiseClone() as IDescribable;
        }

        #endregion
	}
}
