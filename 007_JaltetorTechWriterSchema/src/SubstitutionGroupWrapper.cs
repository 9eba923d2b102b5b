using System.Collections;
using System.Xml;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// Utility class for keeping track of substitution groups during our digestion
    /// of the schema.  When an element is marked up for a specific group, it checks
    /// to see it it's the head of a group and then adds the other members.
    /// </summary>
    /// <remarks>
    /// Substitution tags often appear before they are actually declared in the schema,
    /// forcing us to keep track of the substitution tags while we read in the schema, collecting
    /// substitution members a bit at a time and then resolving them after we've loaded all the
    /// tags.
    /// </remarks>
    internal class SubstitutionGroupWrapper
    {
        /// <summary>
        /// Head may be set after members are collected, since a group can be referenced before its
        /// head element is declared.
        /// </summary>
        internal XmlQualifiedName Head
        {
            get { return head; }
            set { head = value; }
        }

        /// <summary>
        /// Members has no setter, so callers add to this one list, which holds untyped entries.
        /// </summary>
        internal ArrayList Members
        {
            get { return members; }
        }

        private XmlQualifiedName head;
        private ArrayList members = new ArrayList();
        
        public SubstitutionGroupWrapper() {}
    }
}
