using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    /// <summary>
    /// Defines a layout property.
    /// </summary>
    public class WebServiceLayoutProperty : LayoutProperty
    {
        #region Private Variables
        private WebServiceLayoutPropertyType mWebServicePropertyType;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the webservice property type.
        /// </summary>
        public WebServiceLayoutPropertyType WebServicePropertyType
        {
            // None maps to a null PropertyType string, so CreateSetting matches it only against
            // defaults whose PropertyType is also null.
            get { return mWebServicePropertyType; }
            set { mWebServicePropertyType = value; }
        }
        
        /// <summary>
        /// Gets or sets the property type.
        /// </summary>
        /// <value>The property type.</value>
        public override string PropertyType
        {
            get { return (mWebServicePropertyType == WebServiceLayoutPropertyType.None ? null : mWebServicePropertyType.ToString()); }
            // The enum type comes from the field's runtime type, so value must be one of the
            // WebServiceLayoutPropertyType names exactly as spelled (case sensitive); an unknown
            // name, null or empty string throws instead of setting the field.
            set { mWebServicePropertyType = (WebServiceLayoutPropertyType)Enum.Parse(mWebServicePropertyType.GetType(), value); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds a new property to the collection.
        /// </summary>
        /// <param name="propertyType">The webservice layout type (id).</param>
        /// <param name="caption">The property name.</param>
        /// <returns>The new webservice layout property instance.</returns>
        public WebServiceLayoutProperty AddProperty(WebServiceLayoutPropertyType propertyType,
            string caption)
        {
            return this.AddProperty(propertyType, caption, null, false);
        }

        /// <summary>
        /// Adds a new property to the collection.
        /// </summary>
        /// <param name="propertyType">The webservice layout type (id).</param>
        /// <param name="caption">The property name.</param>
        /// <param name="headingTextId">The text id of the heading.</param>
        /// <returns>The new webservice layout property instance.</returns>
        public WebServiceLayoutProperty AddProperty(WebServiceLayoutPropertyType propertyType,
            string caption, string headingTextId)
        {
            return this.AddProperty(propertyType, caption, headingTextId, false);
        }

        /// <summary>
        /// Adds a new property to the collection.
        /// </summary>
        /// <param name="propertyType">The webservice layout type (id).</param>
        /// <param name="caption">The property caption.</param>
        /// <param name="headingTextId">The text id of the heading.</param>
        /// <param name="canEdit">Whether the caption can be edited.</param>
        /// <returns>The new webservice layout property instance.</returns>
        public WebServiceLayoutProperty AddProperty(WebServiceLayoutPropertyType propertyType,
            string caption, string headingTextId, bool canEdit)
        {
            WebServiceLayoutProperty property = new WebServiceLayoutProperty();
            property.WebServicePropertyType = propertyType;
            property.Caption = caption;
            // Only UserDefined properties get user-defined display; every other type shows an
            // inline caption.
            property.Display = (propertyType == WebServiceLayoutPropertyType.UserDefined ?
                LayoutPropertyDisplay.UserDefined :
                LayoutPropertyDisplay.InlineCaption);
            property.HeadingTextId = headingTextId;
            property.CanEdit = canEdit;

            // Keyed by the new property's Id; adding a property whose Id already exists in
            // Properties throws.
            this.Properties.Add(property.Id, property);
            return property;
        }

        /// <summary>
        /// Creates a new setting.
        /// </summary>
        /// <param name="defaultSettings">A default set of captions and display settings.</param>
        /// <returns>The new setting.</returns>
        public override LayoutSetting CreateSetting(List<LayoutSetting> defaultSettings)
        {
            // see if there is a baseline set of layout settings
            LayoutSetting defaultSetting = null;
            if (defaultSettings != null)
            {
                foreach (LayoutSetting candidateSetting in defaultSettings)
                {
                    // The first default whose PropertyType string equals this one is used; later
                    // matches are ignored.
                    if (candidateSetting.PropertyType == this.PropertyType)
                    {
                        defaultSetting = candidateSetting;
                        break;
                    }
                }
            }
            
            WebServiceLayoutSetting setting = new WebServiceLayoutSetting(this.WebServicePropertyType);
            // With no child properties the returned setting is empty and any matching default is
            // ignored.
            if (this.Properties.Count > 0)
            {
                // create a setting for each non-advanced layout property
                // using the captions from the defaultSetting if present
                
                if (defaultSetting != null)
                {
                    // Clones keep the caller's default list unchanged when the new setting is
                    // later edited.
                    foreach (LayoutSetting existingSetting in defaultSetting.Settings)
                    {
                        setting.Settings.Add(existingSetting.Clone());
                    }
                }
                else
                {
                    foreach (WebServiceLayoutProperty settingProperty in this.Properties.Values)
                    {
                        // Advanced and UserDefined properties are left out of a fresh setting;
                        // they are not included by default.
                        if (!settingProperty.Advanced && settingProperty.WebServicePropertyType != WebServiceLayoutPropertyType.UserDefined)
                        {
                            setting.Settings.Add(settingProperty.CreateSetting(null));
                        }
                    }

                    // Widths are rebalanced only for freshly built children; cloned defaults keep
                    // the widths they already had.
                    LayoutSetting.RebalanceWidths(setting.Settings);
                }
            }
            return setting;
        }
        #endregion
    }
}
