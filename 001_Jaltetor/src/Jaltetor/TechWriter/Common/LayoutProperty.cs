/*
 * Describes one property type that layout dialogs can offer, with a caption, heading text id, edit
 * flag, display kind and default sort order. A property can hold child properties in an ordered
 * dictionary keyed by Id, and AddProperty builds and registers each child. CreateSetting turns a
 * property into a new LayoutSetting, copying sub-settings from the first matching default when
 * there is one. CompareTo sorts properties by DefaultOrder.
 */
using System;
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Available property types for use in layout dialogs and the
    /// Configure Topics dialog.
    /// </summary>
    public class LayoutProperty : IComparable<LayoutProperty>
    {
        #region Construction
        public LayoutProperty()
        {
        }
        #endregion

        #region Properties
        public string Caption
        {
            get { return mCaption; }
            set { mCaption = value; }
        }
        public bool CanEdit
        {
            get { return mCanEdit; }
            set { mCanEdit = value; }
        }
        public int DefaultOrder
        {
            get { return mDefaultOrder; }
            set { mDefaultOrder = value; }
        }
        public LayoutPropertyDisplay Display
        {
            get { return mDisplay; }
            set { mDisplay = value; }
        }
        public string HeadingTextId
        {
            get { return mHeadingTextId; }
            set { mHeadingTextId = value; }
        }

        /// <summary>
        /// Advanced property section
        /// </summary>
        public bool Advanced
        {
            get { return mAdvanced; }
            set { mAdvanced = value; }
        }

        public OrderedDictionary<string, LayoutProperty> Properties
        {
            get { return mProperties; }
            set { mProperties = value; }
        }

        // Use this for the ListBox display.  
        public string Name { get { return PropertyType; } }

        // Id is what is used to preserve the state of the item for changes.
        // Different item can have same Name, but not the same Id.
        public string Id
        {
            // Id and Name both read PropertyType, so two children added with the same property
            // type share one dictionary key.
            get { return PropertyType; }
        }
        /// <summary>
        /// Being virtual, an override here also changes Name, Id and the key a child is stored
        /// under.
        /// </summary>
        public virtual string PropertyType
        {
            get { return mPropertyType; }
            set { mPropertyType = value; }
        }
        #endregion

        #region Methods
        public LayoutProperty AddProperty(string propertyType, string caption, string headingTextId)
        {
            // Same as the four-argument overload with canEdit false.
            return AddProperty(propertyType, caption, headingTextId, false);
        }

        public LayoutProperty AddProperty(string propertyType, string caption, string headingTextId, bool canEdit)
        {
            LayoutProperty property = new LayoutProperty();
            property.PropertyType = propertyType;
            property.Caption = caption;
            // Only the exact, case-sensitive type "UserDefined" gets the UserDefined display;
            // every other type is shown as a list.
            property.Display = ((propertyType == "UserDefined") ? LayoutPropertyDisplay.UserDefined : LayoutPropertyDisplay.List);
            property.HeadingTextId = headingTextId;
            property.CanEdit = canEdit;

            // The child goes under its Id, which is its PropertyType.
            Properties.Add(property.Id, property);

            // Returning the child lets the caller add nested properties to it in turn.
            return property;
        }

        public virtual LayoutSetting CreateSetting(List<LayoutSetting> defaultSettings)
        {
            // See if there is a default setting for this property.
            LayoutSetting original = null;
            // A null list is treated as having no defaults.
            if (defaultSettings != null)
            {
                foreach (LayoutSetting s in defaultSettings)
                {
                    // The first default with the same PropertyType is used; later matches are
                    // ignored.
                    if (s.PropertyType == PropertyType)
                    {
                        original = s;
                        break;
                    }
                }
            }

            LayoutSetting setting = new LayoutSetting(PropertyType);

            // If the property has sub-properties copy them from the default setting
            // if there is one.
            if (Properties.Count > 0 && original != null)
            {
                foreach (LayoutSetting s in original.Settings)
                {
                    // Each default sub-setting is added as s.Clone() rather than as s itself.
                    setting.Settings.Add(s.Clone());
                }
            }
            return setting;
        }
        #endregion

        #region Interface IComparable
        public int CompareTo(LayoutProperty other)
        {
            // A negative result sorts this property first: DefaultOrder 3 against 5 gives -2.
            return DefaultOrder - other.DefaultOrder;
        }

        #endregion

        /// <summary>
        /// Initialised here so Properties is never null unless a caller sets it to null.
        /// </summary>
        private OrderedDictionary<string, LayoutProperty> mProperties = new OrderedDictionary<string, LayoutProperty>();
        private string mCaption;
        private bool mCanEdit;
        private int mDefaultOrder;
        private LayoutPropertyDisplay mDisplay;
        private string mHeadingTextId;
        private string mPropertyType;
        private bool mAdvanced;
    }
}
