using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Used to store information about an XML schema element.
    /// </summary>
    public class SchemaElement : SchemaParticle, IDescribable, IComparable
    {
        // General properties
        private string			mLocalName			= null;
        /// <summary>
        /// These fields mirror SchemaAttribute, adding a content model, occurrence limits and
        /// substitution head.
        /// </summary>
        private string			mNamespace			= null;
        private DocBookFragment	mDescription		= null;
        private DocBookFragment	mRemarks			= null;
        private string			mDefinition			= null;

        // Content model properties
        private List<SchemaAttribute>	mAttributes = null;
        private string			mTypeName			= null;
        private string			mDefaultValue		= null;
        private bool			mIsComplexType		= false;
        private bool			mIsReference		= false;
        private bool			mIsAbstract			= false;
        private bool			mExclude			= false;
        /// <summary>
        /// Occurrence limits have no initializer, so both are 0 until set.
        /// </summary>
        private int				mMinOccurs;
        private int				mMaxOccurs;
        private bool			mIsNillable			= false;

        private SchemaCompositor mContentModel		= null;
        private SchemaContentType mContentType;

        private List<string>	mRestrictions		= null;
        private List<SchemaEnumeration> mEnumerations = null;

        private string			mPath				= null;
        private string			mParentName			= null;
        private string			mParentType			= null;
        private string			mBaseType			= null;
        private SchemaDerivationType mDerivedBy;
        private string			mHead				= null;
        private DocBookFragment	mExample			= null;

        private string			mTitle				= null;
        private string			mPrefix				= null;

        private DocBookFragmentMap	mUserDefinedComments = null;
        
        
        /// <summary>
        /// Default constructor
        /// </summary>
        public SchemaElement()
        {
            // Collections and fragments start non-null so that callers and the XML serializer can
            // fill them directly. Title, Prefix, ContentModel and the comment map start as null.
            mAttributes = new List<SchemaAttribute>();
            mEnumerations = new List<SchemaEnumeration>();
            mRestrictions = new List<string>();
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
            mExample = DocBookFragment.Empty;
        }


        /// <summary>
        /// The list of attributes for this element.
        /// </summary>
        [XmlElement(typeof(SchemaAttribute), ElementName = "Attribute")]
        public List<SchemaAttribute> Attributes
        {
            get { return mAttributes; }
            set { mAttributes = value; }
        }


        /// <summary>
        /// List of un-documented facets and content model restrictions.
        /// </summary>
        [XmlElement(typeof(string), ElementName = "Restriction")]
        public List<string> Restrictions
        {
            get { return mRestrictions; }
            set { mRestrictions = value; }
        }


        /// <summary>
        /// Definition as appears in the source schema.
        /// </summary>
        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }


        /// <summary>
        /// Additional explanatory text about the element.
        /// </summary>
        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }


        /// <summary>
        /// An example of how the element is used in an XML instance.
        /// </summary>
        public DocBookFragment Example
        {
            get { return mExample; }
            set { mExample = value; }
        }


        /// <summary>
        /// The local name of the element, i.e without any prefix.
        /// </summary>
        public string LocalName
        {
            get { return mLocalName; }
            set { mLocalName = value; }
        }


        /// <summary>
        /// A "friendly" prefix that understandable by humans.
        /// </summary>
        public string Prefix
        {
            get { return mPrefix; }
            set { mPrefix = value; }
        }


        /// <summary>
        /// The namespace of the element.
        /// </summary>
        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }


        /// <summary>
        /// The fully qualified name of the element.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                // Uses the namespace, not the prefix, before the local name. For example, "urn:a"
                // and "item" give "urn:a:item". An empty or null namespace falls back to Name.
                if (mNamespace != null && mNamespace.Length > 0)
                {
                    if (IsLocal)
                        return mNamespace + ':' + mLocalName + " [" + Parent + mPath + "]";
                    else
                        return mNamespace + ':' + mLocalName;
                }
                else
                    return Name;
            }
        }


        /// <summary>
        /// The name of the element, including prefix if available.
        /// </summary>
        [XmlIgnore]
        public override string Name
        {
            get
            {
                // A null LocalName makes Name null. ListToDictionary and FromReference then fail
                // on the null key.
                if (mLocalName == null)
                {
                    return null;
                }
                else
                {
                    if (mPrefix != null)
                    {
                        // For example, prefix "a", local name "item", Parent "type OrderType" and
                        // path "/x" give "a:item [type OrderType/x]".
                        if (IsLocal)
                            return mPrefix + ':' + mLocalName + " [" + Parent + mPath + "]";
                        else
                            return mPrefix + ':' + mLocalName;
                    }
                    else
                    {
                        if (IsLocal)
                            return mLocalName + " [" + Parent + mPath + "]";
                        else
                            return mLocalName;
                    }
                }
            }
        }


        /// <summary>
        /// Indicates the name that uniquely identifies this
        /// element from all other elements.
        /// </summary>
        public string GlobalName
        {
            get { return QualifiedName; }
        }


        /// <summary>
        /// Used to sort this item with the other content model parts.
        /// </summary>
        [XmlIgnore]
        public override string SortName
        {
            get
            {
                // The local name leads and the prefix is left out. Elements therefore sort by
                // local name, then by context, then by namespace.
                if (IsLocal)
                    return mLocalName + " [" + Parent + mPath + "]." + mNamespace;
                else
                    return mLocalName + '.' + mNamespace;
            }
        }


        /// <summary>
        /// A description of what the element represents.
        /// </summary>
        public override DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }


        /// <summary>
        /// The name of the user-defined.
        /// </summary>
        public string TypeName
        {
            get { return mTypeName; }
            set { mTypeName = value; }
        }


        /// <summary>
        /// The default value for the element.
        /// </summary>
        public string DefaultValue
        {
            get { return mDefaultValue; }
            set { mDefaultValue = value; }
        }


        /// <summary>
        /// Indicates whether this element has a complex type.
        /// </summary>
        public bool IsComplexType
        {
            get { return mIsComplexType; }
            set { mIsComplexType = value; }
        }


        /// <summary>
        /// Indicates whether the element must be substituted.
        /// </summary>
        public bool IsAbstract
        {
            get { return mIsAbstract; }
            set { mIsAbstract = value; }
        }


        /// <summary>
        /// Indicates whether the element is defined locally.
        /// </summary>
        [XmlIgnore]
        public bool IsLocal
        {
            // Only ParentName decides locality. A missing ParentType makes Parent null inside the
            // bracketed name.
            get { return (mParentName != null); }
        }


        /// <summary>
        /// The minimum number of occurrences for the element.
        /// </summary>
        public override int MinOccurs
        {
            get { return mMinOccurs; }
            set { mMinOccurs = value; }
        }


        /// <summary>
        /// The maximum number of occurrences for the element.
        /// </summary>
        public override int MaxOccurs
        {
            get { return mMaxOccurs; }
            set { mMaxOccurs = value; }
        }


        /// <summary>
        /// The content model of this element.
        /// </summary>
        public SchemaCompositor ContentModel
        {
            get { return mContentModel; }
            set { mContentModel = value; }
        }


        /// <summary>
        /// Content type of the parent element.
        /// </summary>
        public SchemaContentType ContentType
        {
            get { return mContentType; }
            set { mContentType = value; }
        }


        /// <summary>
        /// Value enumeration
        /// </summary>
        [XmlElement(typeof(SchemaEnumeration), ElementName = "Enumeration")]
        public List<SchemaEnumeration> Enumerations
        {
            get { return mEnumerations; }
            set { mEnumerations = value; }
        }


        /// <summary>
        /// The title of the element
        /// </summary>
        [XmlIgnore]
        public string Title
        {
            get
            {
                // An explicit title overrides the one generated under the "Elements" category.
                if (mTitle != null)
                    return mTitle;
                else
                    return Content.FormatItemTitle("Elements", Name);
            }
            set { mTitle = value; }
        }


        /// <summary>
        /// Indicates whether to exclude the documentation for this
        /// element from the output.
        /// </summary>
        [XmlIgnore]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }


        /// <summary>
        /// Indicates whether the element is defined elsewhere and 
        /// is only being referenced here.
        /// </summary>
        public bool IsReference
        {
            get { return mIsReference; }
            set { mIsReference = value; }
        }


        /// <summary>
        /// The name of a user-defined entity that holds this element.  Can
        /// be an element or a compositor group.
        /// </summary>
        public string ParentName
        {
            get { return mParentName; }
            set { mParentName = value; }
        }


        /// <summary>
        /// The name of the type holding this element.
        /// </summary>
        public string ParentType
        {
            get { return mParentType; }
            set { mParentType = value; }
        }


        /// <summary>
        /// Atrribute that indicates the head of a set of substitutable elements.
        /// </summary>
        public string Head
        {
            get { return mHead; }
            set { mHead = value; }
        }


        /// <summary>
        /// A text string that indicates the context of this attribute,
        /// i.e. the element or complex type that holds it.
        /// </summary>
        [XmlIgnore]
        public string Parent
        {
            get
            {
                if (mParentType == null || mParentName == null)
                    return null;

                // Unlike attributes, elements accept no "Attribute Groups" parent. That value and
                // any other unlisted value throw here and in every name built from Parent.
                switch (mParentType)
                {
                    case "Complex Types":
                        return "type " + SchemaSource.GetLocalName(mParentName);
                    case "Element Groups":
                        return "group " + SchemaSource.GetLocalName(mParentName);
                    case "Elements":
                        return "element " + SchemaSource.GetLocalName(mParentName);
                    default:
                        throw new InvalidOperationException("Unknown element parent type: " + mParentType);
                }
            }
        }


        /// <summary>
        /// Path to the instance of this element in some context.
        /// </summary>
        public string Path
        {
            get { return mPath; }
            set { mPath = value; }
        }


        /// <summary>
        /// The name of the base type, complex type or primitive,
        /// from which this element derives.
        /// </summary>
        public string BaseType
        {
            get { return mBaseType; }
            set { mBaseType = value; }
        }


        /// <summary>
        /// The way in which this element is derived.
        /// </summary>
        public SchemaDerivationType DerivedBy
        {
            get { return mDerivedBy; }
            set { mDerivedBy = value; }
        }


        /// <summary>
        /// Indicates whether this element can be null.
        /// </summary>
        public bool IsNillable
        {
            get { return mIsNillable; }
            set { mIsNillable = value; }
        }


        /// <summary>
        /// User-defined comments at the space, module or user level.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        /// <summary>
        /// Converts a list of elements into a dictionary of elements which makes
        /// it easier and faster to find an element by name.
        /// </summary>
        /// <param name="elements">The list of elements.</param>
        /// <returns>A dictionary representation of the list of elements.</returns>
        public static Dictionary<string, SchemaElement> ListToDictionary(List<SchemaElement> elements)
        {
            // There is no null check on the list, so a null list fails in the foreach. Keys are
            // the display Name, which includes the prefix and context.
            Dictionary<string, SchemaElement> map = new Dictionary<string, SchemaElement>();
            foreach (SchemaElement element in elements)
            {
                if (!map.ContainsKey(element.Name))
                {
                    map.Add(element.Name, element);
                }
                else
                {
                    // A duplicate name aborts the conversion. Nothing is returned for the names
                    // already added.
                    throw new InvalidOperationException(
                        string.Format("Attempted to add more than one element with the same name, '{0}', to the collection.",
                        element.Name));
                }
            }

            return map;
        }


        /// <summary>
        /// Returns a referneced ersion of this object.
        /// </summary>
        public SchemaElement ToReference()
        {
            // Type name and default value are not copied, unlike SchemaAttribute.ToReference.
            // Prefix is copied, so the reference's Name matches the source's Name. Content model,
            // attributes and documentation stay empty.
            SchemaElement reference = new SchemaElement()
            {
                IsReference = true,
                LocalName = this.LocalName,
                Namespace = this.Namespace,
                Prefix = this.Prefix,
                ParentName = this.ParentName,
                ParentType = this.ParentType,
                Path = this.Path
            };

            return reference;
        }


        /// <summary>
        /// Gets the source element from a map of elements by matching the name
        /// of the specified reference.
        /// </summary>
        /// <param name="element">The referenced element.</param>
        /// <param name="elementMap">The search space for matching the element.</param>
        /// <returns>The matched element.</returns>
        public static SchemaElement FromReference(SchemaElement element, Dictionary<string, SchemaElement> elementMap)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (elementMap == null)
                throw new ArgumentNullException("elementMap");

            // The match is made by the reference's Name. A miss returns null rather than throwing.
            if (elementMap.ContainsKey(element.Name))
            {
                return elementMap[element.Name];
            }

            return null;
        }


        /// <summary>
        /// Clones the object.
        /// </summary>
        public IDescribable Clone()
        {
            // This is a shallow copy. Attributes, restrictions, enumerations, the content model
            // and the fragments are shared with the original.
            return MemberwiseClone() as IDescribable;
        }
    }
}
