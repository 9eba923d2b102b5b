using System;
using System.Collections.Generic;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// A layout property for document topics whose children, in Properties, describe the available
    /// sub-properties.
    /// </summary>
    public class DocumentLayoutProperty : LayoutProperty
    {
        #region Public Properties

        /// <summary>
        /// The type of property referenced by this object. Multiple properties
        /// can share this type.
        /// </summary>
        public DocumentLayoutPropertyType DocumentPropertyType
        {
            get
            {
                return mDocumentPropertyType;
            }
            set
            {
                mDocumentPropertyType = value;
            }
        }

        /// <summary>
        /// The type of property referenced by this object. Multiple properties
        /// can share this type.
        /// </summary>
        public override string PropertyType
        {
            get
            {
                if (mDocumentPropertyType == DocumentLayoutPropertyType.None)
                {
                    return null;
                }
                return mDocumentPropertyType.ToString();
            }
            set
            {
                mDocumentPropertyType = (DocumentLayoutPropertyType)Enum.Parse(mDocumentPropertyType.GetType(), value);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add a new property to the collection maintained by the object.
        /// </summary>
        /// <param name="propertyType">The type of the property.</param>
        /// <param name="caption">The caption for the new property.</param>
        /// <returns>The new property.</returns>
        public DocumentLayoutProperty AddProperty(DocumentLayoutPropertyType propertyType, string caption)
        {
            return AddProperty(propertyType, caption, null, false);
        }

        /// <summary>
        /// Add a new property to the collection maintained by the object.
        /// </summary>
        /// <param name="propertyType">The type of the property.</param>
        /// <param name="caption">The caption for the new property.</param>
        /// <param name="headingTextId">The id of the text to use for the heading.</param>
        /// <returns>The new property.</returns>
        public DocumentLayoutProperty AddProperty(DocumentLayoutPropertyType propertyType, string caption, string headingTextId)
        {
            return AddProperty(propertyType, caption, headingTextId, false);
        }

        /// <summary>
        /// Add a new property to the collection maintained by the object.
        /// </summary>
        /// <param name="propertyType">The type of the property.</param>
        /// <param name="caption">The caption for the new property.</param>
        /// <param name="headingTextId">The id of the text to use for the heading.</param>
        /// <param name="canEdit">True if the property can be edited in the properties window,
        /// false otherwise.</param>
        /// <returns>The new property.</returns>
        public DocumentLayoutProperty AddProperty(DocumentLayoutPropertyType propertyType, string caption, string headingTextId, bool canEdit)
        {
            DocumentLayoutProperty property = new DocumentLayoutProperty();
            property.DocumentPropertyType = propertyType;
            property.Caption = caption;
            // UserDefined properties display vertically and all others display as subheadings.
            property.Display = propertyType == DocumentLayoutPropertyType.UserDefined ? LayoutPropertyDisplay.Vertical : LayoutPropertyDisplay.Subheading;
            property.HeadingTextId = headingTextId;
            property.CanEdit = canEdit;
            // Keyed by Id. A second non-UserDefined property with the same type therefore collides
            // in Properties.Add.
            Properties.Add(property.Id, property);
            return property;
        }

        /// <summary>
        /// Create a LayoutSetting based off of this property.
        /// </summary>
        /// <param name="defaultSettings">The default settings to use if available.</param>
        /// <returns>The generated setting.</returns>
        public override LayoutSetting CreateSetting(List<LayoutSetting> defaultSettings)
        {
            LayoutSetting defaultSetting = null;
            if (defaultSettings != null)
            {
                foreach (LayoutSetting setting in defaultSettings)
                {
                    // Matching is by the PropertyType string, so a None property matches only a
                    // default setting whose PropertyType is also null.
                    if (setting.PropertyType == PropertyType)
                    {
                        defaultSetting = setting;
                        break;
                    }
                }
            }
            DocumentLayoutSetting layoutSetting = new DocumentLayoutSetting(DocumentPropertyType);
            if (Properties.Count > 0)
            {
                if (defaultSetting != null)
                {
                    // When a default exists, its children are cloned as they are, skipping the
                    // advanced and UserDefined filtering below.
                    foreach (LayoutSetting field in defaultSetting.Settings)
                    {
                        layoutSetting.Settings.Add(field.Clone());
                    }
                }
                else
                {
                    foreach (DocumentLayoutProperty child in Properties.Values)
                    {
                        // Advanced and UserDefined children are left out of a newly built default
                        // layout.
                        if (!child.Advanced && child.DocumentPropertyType != DocumentLayoutPropertyType.UserDefined)
                        {
                            layoutSetting.Settings.Add(child.CreateSetting(null));
                        }
                    }
                    // Widths are rebalanced only for generated children. Cloned defaults keep
                    // their stored widths.
                    LayoutSetting.RebalanceWidths(layoutSetting.Settings);
                }
            }
            return layoutSetting;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create an instance.
        /// </summary>
        public DocumentLayoutProperty()
        {
        }

        #endregion

        #region Private Fields

        private DocumentLayoutPropertyType mDocumentPropertyType;

        #endregion
    }
}
