using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Used to store a compositor content model part.
    /// </summary>
    /// <remarks>
    /// The compositor part can include other compositor parts, a choice or a sequence
    /// of elements.
    /// </remarks>
    public class SchemaCompositor : SchemaParticle
    {
        /// <summary>
        /// Occurrence limits have no initializer, so they are 0 until set.
        /// </summary>
        private SchemaCompositorType mCompositorType;
        private int				mMinOccurs;
        private int				mMaxOccurs;
        private List<SchemaParticle>	mParticles	= null;
        private string			mHeadName	= null;
        private string			mHeadPrefix	= null;
        private SchemaContentType mContentType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SchemaCompositor()
        {
            // Particles start as an empty list so that compositors can be filled by code or by the
            // XML serializer.
            mParticles = new List<SchemaParticle>();
        }


        /// <summary>
        /// The name of the compositor parts
        /// </summary>
        [XmlIgnore]
        public override string Name
        {
            get 
            {
                // The name is the enum member's text, for example "Sequence". None gives null.
                if (mCompositorType == SchemaCompositorType.None)
                    return null;
                else
                    return mCompositorType.ToString(); 
            }
        }


        /// <summary>
        /// The description of the compositor.
        /// </summary>
        [XmlIgnore]
        public override DocBookFragment Description
        {
            get 
            {
                // The description is fixed by the compositor type and built anew on each read. The
                // setter ignores assigned values, which is why it carries XmlIgnore.
                switch (mCompositorType)
                {
                    case SchemaCompositorType.None:
                        return null;
                    case SchemaCompositorType.All:
                        return new DocBookFragment("Contains all of the components below in any order.");
                    case SchemaCompositorType.Choice:
                        return new DocBookFragment("Contains a choice of one of the components below for each occurrence.");
                    case SchemaCompositorType.Sequence:
                        return new DocBookFragment("Contains the components sequenced in the order given below.");
                    default:
                        // Any compositor type added to the enum must get a case here, or reading
                        // Description throws.
                        throw new InvalidOperationException("Unknown content type: " + mCompositorType.ToString());
                }
            }

            set { }
        }


        /// <summary>
        /// The type of content model part.
        /// </summary>
        public SchemaCompositorType CompositorType
        {
            get { return mCompositorType; }
            set { mCompositorType = value; }
        }


        /// <summary>
        /// The minimum number of occurrences for the compositor.
        /// </summary>
        public override int MinOccurs
        {
            get { return mMinOccurs; }
            set { mMinOccurs = value; }
        }


        /// <summary>
        /// The maximum number of occurrences for the compositor.
        /// </summary>
        public override int MaxOccurs
        {
            get { return mMaxOccurs; }
            set { mMaxOccurs = value; }
        }


        /// <summary>
        /// The name of the head of a set of substitutable elements.
        /// </summary>
        public string HeadName
        {
            get { return mHeadName; }
            set { mHeadName = value; }
        }


        /// <summary>
        /// The prefix of the head of a set of substitutable elements.
        /// </summary>
        public string HeadPrefix
        {
            get { return mHeadPrefix; }
            set { mHeadPrefix = value; }
        }


        /// <summary>
        /// The head of the elements substitutable by this element.
        /// </summary>
        [XmlIgnore]
        public string Head
        {
            get 
            {
                if (mHeadName == null)
                    return null;

                // An empty prefix is treated as absent. For example, prefix "a" and name "item"
                // give "a:item", while an empty prefix gives "item".
                if ((mHeadPrefix != null) && (mHeadPrefix.Length > 0))
                    return mHeadPrefix + ':' + mHeadName;
                else
                    return mHeadName;
            }
        }

        
        /// <summary>
        /// The list of particles that make up the content model.
        /// </summary>
        [XmlArrayItem(ElementName = "Text", Type = typeof(SchemaText))]
        [XmlArrayItem(ElementName = "Compositor", Type = typeof(SchemaCompositor))]
        [XmlArrayItem(ElementName = "Element", Type = typeof(SchemaElement))]
        [XmlArrayItem(ElementName = "Any", Type = typeof(SchemaAny))]
        public List<SchemaParticle> Particles
        {
            // Only text, compositor, element and any particles are mapped for serialization. Other
            // particle subclasses in this list cannot be written as XML.
            get { return mParticles; }
            set { mParticles = value; }
        }


        /// <summary>
        /// The type of content for this compositor.
        /// </summary>
        public SchemaContentType ContentType
        {
            get { return mContentType; }
            set { mContentType = value; }
        }

        
    }
}
