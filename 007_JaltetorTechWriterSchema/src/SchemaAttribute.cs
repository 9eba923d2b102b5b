using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Used to store information about and XML schema attribute.
    /// </summary>
    /// <remarks>
    /// This class is similar to the SchemaElement class except that it
    /// does not have any content model.
    /// </remarks>
    public class SchemaAttribute : IDescribable, IComparable
    {
        /// <summary>
        /// Collections and fragments are created in the constructor; Title, Prefix, the parent
        /// fields and UserDefinedComments start as null.
        /// </summary>
        private string			mLocalName			= null;
        private string			mNamespace			= null;
        private DocBookFragment	mDescription		= null;
        private DocBookFragment	mRemarks			= null;
        private string			mTypeName			= null;
        private string			mDefaultValue		= null;
        private bool			mRequired			= false;
        private bool			mIsReference		= false;
        private bool			mExclude			= false;
        private List<string>	mRestrictions		= null;
        private List<SchemaEnumeration> mEnumerations = null;
        private string			mPath				= null;
        private string			mParentName			= null;
        private string			mParentType			= null;
        private string			mBaseType			= null;
        private SchemaDerivationType mDerivedBy;
        private string			mDefinition			= null;

        private string			mTitle				= null;
        private string			mPrefix				= null;

        private DocBookFragmentMap	mUserDefinedComments = null;
        

        /// <summary>
        /// Default constructor
        /// </summary>
        public SchemaAttribute()
        {
            // Lists start empty rather than null, so callers can add restrictions and enumerations
            // without a null check. The XML serializer also has a list to fill.
            mEnumerations	= new List<SchemaEnumeration>();
            mRestrictions	= new List<string>();
            mDescription	= DocBookFragment.Empty;
            mRemarks		= DocBookFragment.Empty;
        }


        /// <summary>
        /// Indicates whether the attribute is defined locally.
        /// </summary>
        [XmlIgnore]
        public bool IsLocal
        {
            // Locality depends only on ParentName. A non-null ParentName with a null ParentType
            // still counts as local, and Parent then yields null inside the bracketed name.
            get { return (mParentName != null); }
        }


        /// <summary>
        /// The local name of the attribute, i.e the without any prefix.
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
        /// The namespace of the attribute.
        /// </summary>
        public string Namespace
        {
            get { return mNamespace; }
            set { mNamespace = value; }
        }


        /// <summary>
        /// The fully qualified name of the attribute.
        /// </summary>
        public string QualifiedName
        {
            get 
            {
                // Uses the namespace itself, not the prefix, in front of the local name. For
                // example, namespace "urn:a" and local name "id" give "urn:a:id". A null or empty
                // namespace falls back to Name.
                if (mNamespace != null && mNamespace.Length > 0)
                {
                    // Local attributes add their context so that same-named attributes in
                    // different parents get different qualified names.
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
        /// The name of the attribute, including prefix if available.
        /// </summary>
        public virtual string Name
        {
            get 
            {
                // A null LocalName makes Name null. ListToDictionary and FromReference then fail
                // on the null dictionary key, and CompareTo throws.
                if (mLocalName == null)
                {
                    return null;
                }
                else
                {
                    if (mPrefix != null)
                    {
                        // For example, prefix "a", local name "id", Parent "element order" and
                        // path "/x" give "a:id [element order/x]". A null path adds nothing.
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
        /// attribute from all other attributes.
        /// </summary>
        public string GlobalName
        {
            // This is the same string as QualifiedName, so uniqueness holds only as far as
            // namespace, local name and context differ.
            get { return QualifiedName; }
        }


        /// <summary>
        /// A description of what the attribute represents.
        /// </summary>
        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }


        /// <summary>
        /// An additional description of what the attribute represents.
        /// </summary>
        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }


        /// <summary>
        /// The default value for the attribute.
        /// </summary>
        public string DefaultValue
        {
            get { return mDefaultValue; }
            set { mDefaultValue = value; }
        }


        /// <summary>
        /// Indicates whether the attribute is required.
        /// </summary>
        public bool Required
        {
            get { return mRequired; }
            set { mRequired = value; }
        }


        /// <summary>
        /// The title of the attribute
        /// </summary>
        [XmlIgnore]
        public string Title
        {
            get 
            {
                // An explicit title overrides the generated one. Setting it back to null restores
                // the generated title.
                if (mTitle != null)
                    return mTitle;
                else
                    return Content.FormatItemTitle("Attributes", Name);
            }
            set { mTitle = value; }
        }


        /// <summary>
        /// The name of the user-defined type of the attribute.
        /// </summary>
        public string TypeName
        {
            get { return mTypeName; }
            set { mTypeName = value; }
        }


        /// <summary>
        /// Indicates whether the attribute is defined elsewhere and 
        /// is only being referenced here.
        /// </summary>
        public bool IsReference
        {
            get { return mIsReference; }
            set { mIsReference = value; }
        }


        /// <summary>
        /// Indicates whether to exclude the documentation for this
        /// attribute from the output.
        /// </summary>
        [XmlIgnore]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }


        /// <summary>
        /// The qualified name of the parent of this attribute.
        /// </summary>
        public string ParentName
        {
            get { return mParentName; }
            set { mParentName = value; }
        }


        /// <summary>
        /// The type that holds this attribute.  This can be one of 
        /// the following:  User-Defined Elements, User-Defined Complex Types, or
        /// Attribute Groups.
        /// </summary>
        public string ParentType
        {
            get { return mParentType; }
            set { mParentType = value; }
        }


        /// <summary>
        /// The name of the base type, complex type or primitive,
        /// from which this attribute derives.
        /// </summary>
        public string BaseType
        {
            get { return mBaseType; }
            set { mBaseType = value; }
        }

        
        /// <summary>
        /// The way in which this attribute is derived.
        /// </summary>
        public SchemaDerivationType DerivedBy
        {
            get { return mDerivedBy; }
            set { mDerivedBy = value; }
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
        /// A text string that indicates the context of this attribute,
        /// i.e. the element or complex type that holds it.
        /// </summary>
        [XmlIgnore]
        public string Parent
        {
            get
            {
                // A null context is only returned when either parent field is missing.
                if (mParentType == null || mParentName == null)
                    return null;

                // The parent type must match one of these literal category names exactly,
                // including case and spacing. Any other value throws, and the throw also reaches
                // Name, QualifiedName, SortName and CompareTo for local attributes.
                switch (mParentType)
                {
                    case "Complex Types":
                        return "type " + SchemaSource.GetLocalName(mParentName);
                    case "Attribute Groups":
                        return "group " + SchemaSource.GetLocalName(mParentName);
                    case "Elements":
                        return "element " + SchemaSource.GetLocalName(mParentName);
                    case "Element Groups":
                        return "group " + SchemaSource.GetLocalName(mParentName);
                    default:
                        throw new InvalidOperationException("Unknown attribute parent type: " + mParentType);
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
        /// Facet or value restriction.
        /// </summary>
        [XmlElement(typeof(string), ElementName = "Restriction")]
        public List<string> Restrictions
        {
            get { return mRestrictions; }
            set { mRestrictions = value; }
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
        /// Used to sort this item with the other content model parts.
        /// </summary>
        [XmlIgnore]
        public string SortName
        {
            get 
            {
                // The local name comes first and the prefix is left out. Items therefore sort by
                // local name, then by context, then by namespace. For example, "id.urn:a" sorts
                // before "name.urn:a".
                if (IsLocal)
                    return mLocalName + " [" + Parent + mPath + "]." + mNamespace;
                else
                    return mLocalName + '.' + mNamespace;
            }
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
        /// Clones the object.
        /// </summary>
        public IDescribable Clone()
        {
            // This is a shallow copy. The clone shares the restriction and enumeration lists, the
            // description fragments and the comment map with the original.
            return MemberwiseClone() as IDescribable;
        }


        /// <summary>
        /// Converts a list of attributes into a dictionary of attributes which makes
        /// it easir and faster to find an attribute by name.
        /// </summary>
        /// <param name="attributes">The list of attributes.</param>
        /// <returns>A dictionary representation of the list of attributes.</returns>
        public static Dictionary<string, SchemaAttribute> ListToDictionary(List<SchemaAttribute> attributes)
        {
            if (attributes == null)
                throw new ArgumentNullException("attributes");

            Dictionary<string, SchemaAttribute> map = new Dictionary<string, SchemaAttribute>();
            foreach (SchemaAttribute attribute in attributes)
            {
                // Keys are the display Name, which includes the prefix and context, not
                // QualifiedName. Two attributes that differ only by namespace but share a prefix
                // collide here.
                if (!map.ContainsKey(attribute.Name))
                {
                    map.Add(attribute.Name, attribute);
                }
                else
                {
                    // A duplicate name aborts the whole conversion. No partial map is returned.
                    throw new InvalidOperationException(
                        string.Format("Attempted to add more than one attribute with the same name, '{0}', to the collection.",
                        attribute.Name));
                }
            }

            return map;
        }


        public int CompareTo(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            SchemaAttribute peer = obj as SchemaAttribute;
            if (peer == null)
                throw new ArgumentException("Must be of type SchemaAttribute.", "obj");

            // Name is checked before comparing so that unnamed attributes raise a clear error
            // instead of sorting unpredictably.
            if (this.Name == null || peer.Name == null)
                throw new InvalidOperationException("Cannot compare unnamed objects.");

            // Ordering uses string.CompareTo, which follows the current culture's rules.
            return this.SortName.CompareTo(peer.SortName);
        }


        /// <summary>
        /// Returns a referneced ersion of this object.
        /// </summary>
        public SchemaAttribute ToReference()
        {
            // Only identity, context, type and default value are copied. Description, remarks,
            // restrictions and enumerations stay empty. Prefix is copied, so the reference's
            // Name matches the source's Name.
            SchemaAttribute reference = new SchemaAttribute()
            {
                IsReference = true,
                LocalName = this.LocalName,
                Prefix = this.Prefix,
                Namespace = this.Namespace,
                ParentName = this.ParentName,
                ParentType = this.ParentType,
                Path = this.Path,
                TypeName = this.TypeName,
                DefaultValue = this.DefaultValue
            };

            return reference;
        }


        /// <summary>
        /// Gets the source attribute from a map of attributes by matching the name
        /// of the specified reference.
        /// </summary>
        /// <param name="attribute">The referenced attribute.</param>
        /// <param name="attributeMap">The search space for matching the attribute.</param>
        /// <returns>The matched element.</returns>
        public static SchemaAttribute FromReference(SchemaAttribute attribute, Dictionary<string, SchemaAttribute> attributeMap)
        {
            if (attribute == null)
                throw new ArgumentNullException("attribute");
            if (attributeMap == null)
                throw new ArgumentNullException("attributeMap");

            // The lookup uses the reference's Name. A reference whose Name differs from the map
            // key, for example by prefix, returns null.
            if (attributeMap.ContainsKey(attribute.Name))
            {
                return attributeMap[attribute.Name];
            }

            return null;
        }
    }
}
