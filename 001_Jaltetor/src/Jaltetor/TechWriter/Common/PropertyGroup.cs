/*
 * Groups an ordered list of key/value PropertyItems under one Key, in a shape XmlSerializer can
 * read and write. AddItem is the usual way to fill it, as ImageFile.Save does.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Summary description for PropertyGroup.
    /// </summary>
    public class PropertyGroup
    {
        private string mKey;
        private Collection<PropertyItem> mItems;

        public PropertyGroup()
        {
            mItems = new Collection<PropertyItem>();
        }
        #region Properties
        /// <summary>
        /// XmlElement writes each item as a repeated "Property" element directly under the group,
        /// with no wrapping element; the get-only collection is filled on read through its Add.
        /// </summary>
        [XmlElement(typeof(PropertyItem), ElementName = "Property")]
        public Collection<PropertyItem> Items
        {
            get { return mItems; }
        }
        public string Key
        {
            get
            {
                return mKey;
            }
            set
            {
                mKey = value;
            }
        }
        #endregion

        /// <summary>
        /// Duplicate keys are not checked, so the same key can appear more than once. The new item
        /// is also returned to the caller.
        /// </summary>
        public PropertyItem AddItem(string key, string value)
        {
            PropertyItem p = new PropertyItem();
            p.Key = key;
            p.Value = value;
            mItems.Add(p);
            return p;
        }
    }
}
