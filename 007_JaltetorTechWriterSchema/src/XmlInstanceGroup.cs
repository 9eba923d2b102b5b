/*
 * Builds a tree of groups in which each node points to its first child and its next sibling, with
 * a back link to its parent, so a node's children form a singly linked list. AddChild links a node
 * onto the end of that list, while NoOfChildren and GetChild walk the list from the first child on
 * every call.
 */
using System.Xml.Schema;

namespace Jaltetor.TechWriter.Schema
{
    internal class XmlInstanceGroup : XmlInstanceObject
    {
        bool isChoice = false;
        XmlInstanceGroup parent;
        XmlInstanceGroup sibling;
        XmlInstanceGroup child;
        /// <summary>
        /// Starts at 1, so a group that is never assigned a count is treated as occurring once.
        /// </summary>
        decimal occurs = 1;
        
        internal XmlInstanceGroup()
            : base()
        {
        }

        internal decimal Occurs
        {
            get { return this.occurs; }
            set { this.occurs = value; }
        }

        internal bool IsChoice
        {
            get { return this.isChoice; }
            set { this.isChoice = value; }
        }

        internal XmlInstanceGroup Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        internal XmlInstanceGroup Sibling
        {
            get { return this.sibling; }
            set { this.sibling = value; }
        }

        internal XmlInstanceGroup Child
        {
            get { return this.child; }
            set { this.child = value; }
        }

        /// <summary>
        /// Counts by walking from the first child through Sibling links, so the cost grows with the
        /// number of children.
        /// </summary>
        internal int NoOfChildren
        {
            get
            {
                int count = 0;
                XmlInstanceGroup obj = this.child;

                while (obj != null)
                {
                    count++;
                    obj = obj.Sibling;
                }

                return count;
            }
        }

        internal void AddChild(XmlInstanceGroup obj)
        {
            // Parent is set before linking, so the new node points back here whichever branch
            // runs.
            obj.Parent = this;

            if (this.child == null)
            {
                this.child = obj;
            }
            else
            {
                // Walks to the last child so the new node lands at the end and earlier children
                // keep their order.
                XmlInstanceGroup currentObj = null; 
                XmlInstanceGroup siblingObj = this.child;

                while (siblingObj != null)
                {
                    currentObj = siblingObj;
                    siblingObj = siblingObj.Sibling;
                }
                currentObj.Sibling = obj;
            }
        }

        /// <summary>
        /// The index is zero-based: with children A, B, C, index 2 returns C, while index 3 or any
        /// negative index returns null.
        /// </summary>
        internal XmlInstanceGroup GetChild(int index)
        {
            int counter = 0;
            XmlInstanceGroup obj = this.child;

            while (obj != null)
            {
                if (counter == index) return obj;
                counter++;
                obj = obj.Sibling;
            }
            return null;
        }
    }
}
