using System;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Document
{
    /// <summary>
    /// A layout setting keyed by a DocumentLayoutPropertyType. The string PropertyType and Id views
    /// are derived from that enum value, so the enum is the only stored identity.
    /// </summary>
    public class DocumentLayoutSetting : LayoutSetting
    {
        #region Member Variables

        private DocumentLayoutPropertyType mDocumentPropertyType;

        #endregion

        #region Public Methods

        /// <summary>
        /// Create a new uninitialized instance.
        /// </summary>
        public DocumentLayoutSetting()
        {
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="propertyType">The property type described by this setting.</param>
        public DocumentLayoutSetting(DocumentLayoutPropertyType propertyType)
        {
            // Width is left at the base default. Use the two-argument constructor or AddSetting
            // with a width to set it.
            mDocumentPropertyType = propertyType;
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="propertyType">The property type described by this setting.</param>
        /// <param name="width">The width of this setting.</param>
        public DocumentLayoutSetting(DocumentLayoutPropertyType propertyType, int width)
        {
            mDocumentPropertyType = propertyType;
            Width = width;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The property type of the layout setting. The type can be compared with the type property
        /// of a LayoutProperty to locate the associated setting.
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
        /// The property type of the source property. The type can be compared with the type property
        /// of a LayoutProperty to locate the associated setting.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string PropertyType
        {
            get
            {
                // None maps to null, not "None". A setting with no type therefore never matches a
                // property by PropertyType string comparison.
                if (mDocumentPropertyType == DocumentLayoutPropertyType.None)
                {
                    return null;
                }
                return mDocumentPropertyType.ToString();
            }
            set
            {
                // Enum.Parse is case-sensitive here and throws on null or an unknown name.
                // Assigning null as a round trip of the None case will therefore fail rather than
                // restore None.
                mDocumentPropertyType = (DocumentLayoutPropertyType)Enum.Parse(mDocumentPropertyType.GetType(), value);
            }
        }

        /// <summary>
        /// Get the id of the property as stored in a project.
        /// </summary>
        public override string Id
        {
            get
            {
                // UserDefined settings report the UserDefined id from the base class instead of
                // the enum name.
                if (mDocumentPropertyType == DocumentLayoutPropertyType.UserDefined)
                {
                    return UserDefined;
                }
                else
                {
                    return PropertyType;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Add a new child setting to the current setting.
        /// </summary>
        /// <param name="propertyType">The property type of the new setting.</param>
        /// <returns>The new child setting.</returns>
        public DocumentLayoutSetting AddSetting(DocumentLayoutPropertyType propertyType)
        {
            // The child starts with the base default width and no children of its own.
            DocumentLayoutSetting setting = new DocumentLayoutSetting();
            setting.DocumentPropertyType = propertyType;
            // The child is appended, so the order of the Settings list follows the order of
            // AddSetting calls.
            Settings.Add(setting);
            return setting;
        }

        /// <summary>
        /// Add a new child setting to the current setting.
        /// </summary>
        /// <param name="propertyType">The property type of the new setting.</param>
        /// <param name="width">The width of the new setting.</param>
        /// <returns>The new child setting.</returns>
        public DocumentLayoutSetting AddSetting(DocumentLayoutPropertyType propertyType, int width)
        {
            DocumentLayoutSetting setting = AddSetting(propertyType);
            setting.Width = width;
            return setting;
        }

        #endregion
    }
}
