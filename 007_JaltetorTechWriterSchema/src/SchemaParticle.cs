using System;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// A part of a content model: an element, a compositor, a text node or a wildcard.
    /// </summary>
    public abstract class SchemaParticle : IComparable
    {
        [XmlIgnore]
        public abstract string Name { get; }

        /// <summary>
        /// Used to sort particles of different kinds together in a choice.
        /// </summary>
        [XmlIgnore]
        public virtual string SortName
        {
            get { return Name; }
        }

        public abstract DocBookFragment Description { get; set; }

        public abstract int MinOccurs { get; set; }

        public abstract int MaxOccurs { get; set; }

        /// <summary>
        /// Orders particles by SortName; a particle without one sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            SchemaParticle particle = obj as SchemaParticle;
            if (particle == null) throw new ArgumentException("Must be of type SchemaParticle.", "obj");

            return (this.SortName ?? "").CompareTo(particle.SortName ?? "");
        }
    }
}
