using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    /// <summary>
    /// This layout property is keyed by a schema property type. Child properties become
    /// sub-settings when a setting is created.
    /// </summary>
    public class SchemaLayoutProperty : LayoutProperty
    {
        private SchemaLayoutPropertyType mSchemaPropertyType;


        /// <summary>
        /// The type of schema property.
        /// </summary>
        public SchemaLayoutPropertyType SchemaPropertyType
        {
            get { return mSchemaPropertyType; }
            set { mSchemaPropertyType = value; }
        }


        /// <summary>
        /// The type of layout property as a string.
        /// </summary>
        public override string PropertyType
        {
            get 
            {
                // None is exposed as a null string rather than "None".
                if (mSchemaPropertyType == SchemaLayoutPropertyType.None)
                    return null;
                else
                    return mSchemaPropertyType.ToString(); 
            }
            set 
            {
                // Enum.Parse is case-sensitive and throws on null or unknown names. The null
                // returned for None cannot be assigned back here.
                mSchemaPropertyType = (SchemaLayoutPropertyType)Enum.Parse(mSchemaPropertyType.GetType(), value); 
            }
        }


        /// <summary>
        /// Adds a schema layout property to the list of properties.
        /// </summary>
        /// <param name="caption">The caption for the property on the property page.</param>
        /// <returns>The property that was just added.</returns>
        public SchemaLayoutProperty AddProperty(SchemaLayoutPropertyType propertyType, string caption)
        {
            return AddProperty(propertyType, caption, null, false);
        }


        /// <summary>
        /// Add a schema layout property to the list of properties.
        /// </summary>
        /// <param name="caption">The caption for the property on the property page.</param>
        /// <param name="headingTextId">The caption for the property setting in the output.</param>
        /// <returns>The property that was just added.</returns>
        public SchemaLayoutProperty AddProperty(SchemaLayoutPropertyType propertyType, string caption, string headingTextId)
        {
            return AddProperty(propertyType, caption, headingTextId, false);
        }


        /// <summary>
        /// Add a schema layout property to the list of properties.
        /// </summary>
        /// <param name="propertyType">The type of schema layout property.</param>
        /// <param name="caption">The caption for the property on the property page.</param>
        /// <param name="headingTextId">The caption for the property setting in the output.</param>
        /// <param name="canEdit">Indicates whether the property caption can be edited by the user.</param>
        /// <returns>The property that was just added.</returns>
        public SchemaLayoutProperty AddProperty(SchemaLayoutPropertyType propertyType, string caption, string headingTextId, bool canEdit)
        {
            SchemaLayoutProperty prop = new SchemaLayoutProperty();
            prop.SchemaPropertyType = propertyType;
            prop.Caption = caption;
            // User-defined properties go on the advanced page, and all others on the basic page.
            // CreateSetting below also skips them when building defaults.
            if (propertyType == SchemaLayoutPropertyType.UserDefined)
                prop.Display = LayoutPropertyDisplay.Advanced;
            else
                prop.Display = LayoutPropertyDisplay.Basic;
            prop.HeadingTextId = headingTextId;
            prop.CanEdit = canEdit;
            this.Properties.Add(prop.Id, prop);

            return prop;
        }


        /// <summary>
        /// Create a setting based on this information.
        /// </summary>
        public override LayoutSetting CreateSetting(List<LayoutSetting> defaultSettings)
        {
            // The first default setting whose PropertyType string equals this one wins. Later
            // matches are ignored.
            LayoutSetting matchedSetting = null; 
            if (defaultSettings != null)
            {
                foreach (LayoutSetting candidateSetting in defaultSettings)
                {
                    if (candidateSetting.PropertyType == this.PropertyType)
                    {
                        matchedSetting = candidateSetting;
                        break;
                    }
                }
            }
 
            SchemaLayoutSetting setting = new SchemaLayoutSetting(this.SchemaPropertyType);
            // A property with no children yields a setting with no sub-settings.
            if (this.Properties.Count > 0)
            {
                if (matchedSetting == null)
                {
                    // With no matching default, sub-settings are generated only for basic,
                    // non-user-defined children.
                    foreach (LayoutProperty property in this.Properties.Values)
                    {
                        SchemaLayoutProperty cmProp = (SchemaLayoutProperty)property;
                        if (!cmProp.Advanced && cmProp.SchemaPropertyType != SchemaLayoutPropertyType.UserDefined)
                        {
                            // Passing null means nested properties never look up defaults. They
                            // are always generated from their own children.
                            LayoutSetting subsetting = cmProp.CreateSetting(null);
                            setting.Settings.Add(subsetting);
                        }
                    }

                    // Widths are rebalanced only for generated sub-settings. Cloned defaults keep
                    // their stored widths.
                    LayoutSetting.RebalanceWidths(setting.Settings);
                }
                else
                {
                    // Each default sub-setting is cloned so that editing the new setting does not
                    // change the shared defaults.
                    foreach (LayoutSetting subsetting in matchedSetting.Settings)
                        setting.Settings.Add(subsetting.Clone());
                }
            }
            return setting;
        }
    }
}
