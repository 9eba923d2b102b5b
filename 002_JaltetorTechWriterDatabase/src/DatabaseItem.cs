/*
 * Base class holding the name, title, DocBook comments and exclusion flag that every database item
 * shares. Title falls back to the virtual DefaultTitle, which is Name unless a subclass overrides
 * it. Description and Remarks start as DocBookFragment.Empty, while UserDefinedComments starts
 * null. Exclude is XmlIgnore, so it is not saved with the item. Clone is a shallow
 * MemberwiseClone: field values are copied, but objects they refer to are shared with the
 * original.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// What every database item shares: name, title, DocBook comments and the filter flag.
    /// </summary>
    public abstract class DatabaseItem : IDescribable
    {
        private string mName;
        private string mTitle;
        private bool mExclude;
        private DocBookFragment mDescription = DocBookFragment.Empty;
        private DocBookFragment mRemarks = DocBookFragment.Empty;
        private DocBookFragmentMap mUserDefinedComments;

        protected DatabaseItem() { }

        protected DatabaseItem(string name) { mName = name; }

        public string Name { get { return mName; } set { mName = value; } }

        /// <summary>
        /// A null title falls back to the default one, so setting null restores it.
        /// </summary>
        public string Title { get { return mTitle ?? DefaultTitle; } set { mTitle = value; } }

        [XmlIgnore]
        protected virtual string DefaultTitle { get { return Name; } }

        [XmlIgnore]
        public virtual string GlobalName { get { return Name; } }

        public DocBookFragment Description { get { return mDescription; } set { mDescription = value; } }

        public DocBookFragment Remarks { get { return mRemarks; } set { mRemarks = value; } }

        public DocBookFragmentMap UserDefinedComments { get { return mUserDefinedComments; } set { mUserDefinedComments = value; } }

        [XmlIgnore]
        public bool Exclude { get { return mExclude; } set { mExclude = value; } }

        public IDescribable Clone()
        {
            // The cast always succeeds, because every DatabaseItem implements IDescribable.
            return MemberwiseClone() as IDescribable;
        }

        /// <summary>
        /// Names are keys: a duplicate name throws ArgumentException.
        /// </summary>
        protected static Dictionary<string, T> ToDictionary<T>(List<T> items) where T : DatabaseItem
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            Dictionary<string, T> result = new Dictionary<string, T>();
            foreach (T item in items)
            {
                // Dictionary.Add also throws ArgumentNullException for an item whose Name is null.
                result.Add(item.Name, item);
            }
            return result;
        }
    }
}
