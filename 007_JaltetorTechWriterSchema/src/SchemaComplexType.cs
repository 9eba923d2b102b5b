using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Provides functionality for loading and manipulating complex global types found
    /// in a schema: a content model plus attributes.
    /// </summary>
    public class SchemaComplexType : IDescribable, IComparable
    {
        private string mLocalName;
        private string mNamespace;
        private string mPrefix;
        private DocBookFragment mDescription;
        private DocBookFragment mRemarks;
        private string mDefinition;
        private bool mExclude;
        private string mBaseType;
        private bool mIsBaseComplex;
        private SchemaDerivationType mDerivedBy;
        private SchemaCompositor mContentModel;
        private SchemaContentType mContentType;
        private List<SchemaAttribute> mAttributes;
        private string mTitle;
        private DocBookFragmentMap mUserDefinedComments;

        public SchemaComplexType()
        {
            mAttributes = new List<SchemaAttribute>();
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
        }

        /// <summary>
        /// The name of the complex type, without its prefix.
        /// </summary>
        public string LocalName
        {
            get { return mLocalName; }
            set { mLocalName = value; }
        }

        public string Prefix
        {
            get { return mPrefix; }
            set { mPrefix = value; }
        }

        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }

        /// <summary>
        /// Namespace:LocalName, or Name when no namespace is set.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                if (mNamespace != null && mNamespace.Length > 0) return mNamespace + ':' + mLocalName;

                return Name;
            }
        }

        /// <summary>
        /// Prefix:LocalName, or LocalName without a prefix; null without a local name.
        /// </summary>
        [XmlIgnore()]
        public string Name
        {
            get
            {
                if (mLocalName == null) return null;

                if (mPrefix != null)
                    return mPrefix + ':' + mLocalName;

                return mLocalName;
            }
        }

        public string GlobalName
        {
            get { return this.QualifiedName; }
        }

        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

        /// <summary>
        /// The heading of the complex type; a title formatted from its name unless set.
        /// </summary>
        [XmlIgnore()]
        public string Title
        {
            get
            {
                if (mTitle == null) return Content.FormatItemTitle("Complex Types", this.Name);
                return mTitle;
            }
            set { mTitle = value; }
        }

        [XmlIgnore()]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }

        /// <summary>
        /// Definition as it appears in the source schema.
        /// </summary>
        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        /// <summary>
        /// A type name qualified by the namespace prefix that represents the base type.
        /// </summary>
        public string BaseType
        {
            get { return mBaseType; }
            set { mBaseType = value; }
        }

        /// <summary>
        /// Whether the base type is itself a complex type.
        /// </summary>
        public bool IsBaseComplex
        {
            get { return mIsBaseComplex; }
            set { mIsBaseComplex = value; }
        }

        public SchemaDerivationType DerivedBy
        {
            get { return mDerivedBy; }
            set { mDerivedBy = value; }
        }

        public SchemaCompositor ContentModel
        {
            get { return mContentModel; }
            set { mContentModel = value; }
        }

        public SchemaContentType ContentType
        {
            get { return mContentType; }
            set { mContentType = value; }
        }

        [XmlElement(typeof(SchemaAttribute), ElementName = "Attribute")]
        public List<SchemaAttribute> Attributes
        {
            get { return mAttributes; }
            set { mAttributes = value; }
        }

        [XmlIgnore()]
        public string SortName
        {
            get { return mLocalName + "." + mNamespace; }
        }

        /// <summary>
        /// Comments written by the user as annotations to the complex type.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        #region IComparable Members

        /// <summary>
        /// Orders complex types by local name, then namespace.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            SchemaComplexType type = obj as SchemaComplexType;

            if (type == null)
                throw new ArgumentException("Must be of type SchemaComplexType.", "obj");

            if ((this.Name == null) || (type.Name == null))
                throw new InvalidOperationException("Cannot compare unnamed objects.");

            return this.SortName.CompareTo(type.SortName);
        }

        #endregion

        /// <summary>
        /// Copies a List of SchemaComplexType objects into a Dictionary keyed by Name.
        /// </summary>
        public static Dictionary<string, SchemaComplexType> ListToDictionary(List<SchemaComplexType> complexTypes)
        {
            if (complexTypes == null) throw new ArgumentNullException("complexTypes");

            Dictionary<string, SchemaComplexType> dict = new Dictionary<string, SchemaComplexType>();

            foreach (SchemaComplexType item in complexTypes)
            {
                if (!dict.ContainsKey(item.Name))
                    dict.Add(item.Name, item);
                else
                    throw new InvalidOperationException(
                        string.Format(
                            "Attempted to add more than one complex type with the same name, '{0}', to the collection.",
                            item.Name));
            }

            return dict;
        }

        #region IDescribable Members

        public IDescribable Clone()
        {
            return this.MemberwiseClone() as IDescribable;
        }

        #endregion
    }
}
