/*
 * A website layout property stores a typed property kind and mirrors it as a string through
 * PropertyType. AddProperty builds child properties keyed by their Id, and CreateSetting turns
 * this property into a WebsiteLayoutSetting, copying a matching default's child settings or
 * building them from its own children.
 */
using System;
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Website
{
  /// <summary>
  /// Defines a single setting within a header or footer layout setting.
  /// </summary>
  public class WebsiteLayoutProperty : Common.LayoutProperty
  {
    #region Variables

    private WebsiteLayoutPropertyType mWebsitePropertyType;

    #endregion

    #region PublicProperties

    /// <summary>
    /// Gets or sets the content type, such as a page number.
    /// </summary>
    public WebsiteLayoutPropertyType WebsitePropertyType
    {
      get { return mWebsitePropertyType; }
      set { mWebsitePropertyType = value; }
    }

    /// <summary>
    /// Gets or sets the type of property as a string, such as 'PageNumber'.
    /// </summary>
    public override string PropertyType
    {
      get
      {
        // The None value maps to a null string rather than "None".
        if (mWebsitePropertyType == WebsiteLayoutPropertyType.None) { return null; }
        return mWebsitePropertyType.ToString();
      }
      // Parses into the field's own enum type; a name that is not a member of that enum makes
      // Enum.Parse throw.
      set { mWebsitePropertyType = (WebsiteLayoutPropertyType)Enum.Parse(mWebsitePropertyType.GetType(), value); }
    }

    #endregion

    #region PublicMethods

    /// <summary>
    /// Shorter overloads pass a null heading text id and no editing.
    /// </summary>
    public WebsiteLayoutProperty AddProperty(WebsiteLayoutPropertyType propertyType, string caption)
    {
      return AddProperty(propertyType, caption, null, false);
    }

    public WebsiteLayoutProperty AddProperty(WebsiteLayoutPropertyType propertyType, string caption, string headingTextId)
    {
      return AddProperty(propertyType, caption, headingTextId, false);
    }

    public WebsiteLayoutProperty AddProperty(WebsiteLayoutPropertyType propertyType, string caption, string headingTextId, bool canEdit)
    {
      WebsiteLayoutProperty property = new WebsiteLayoutProperty();
      property.WebsitePropertyType = propertyType;
      property.Caption = caption;
      // Only UserDefined children get UserDefined display; every other kind starts with display
      // None.
      property.Display = (propertyType == WebsiteLayoutPropertyType.UserDefined) ? Common.LayoutPropertyDisplay.UserDefined : Common.LayoutPropertyDisplay.None;
      property.HeadingTextId = headingTextId;
      property.CanEdit = canEdit;
      // Keyed by the new child's Id, so a duplicate Id makes the Add throw.
      this.Properties.Add(property.Id, property);
      return property;
    }

    /// <summary>
    /// With no child properties the result is an empty setting of this type, whatever the defaults
    /// hold.
    /// </summary>
    public override Common.LayoutSetting CreateSetting(System.Collections.Generic.List<Common.LayoutSetting> defaultSettings)
    {
      Common.LayoutSetting defaultSetting = null;

      // Find the default setting.
      if (defaultSettings != null)
      {
        foreach (Common.LayoutSetting setting in defaultSettings)
        {
          // Matches on the string form, so a None property (null string) pairs with a default
          // whose PropertyType is also null; the first match wins.
          if (setting.PropertyType == this.PropertyType)
          {
            defaultSetting = setting;
            break;
          }
        }
      }

      WebsiteLayoutSetting result = new WebsiteLayoutSetting(this.WebsitePropertyType);

      if (this.Properties.Count > 0)
      {
        if (defaultSetting != null)
        {
          foreach (Common.LayoutSetting setting in defaultSetting.Settings)
          {
            // Child settings are cloned so the result does not share objects with the default.
            result.Settings.Add(setting.Clone());
          }
        }
        else
        {
          // Add the basic non-advanced and standard settings.
          foreach (WebsiteLayoutProperty property in this.Properties.Values)
          {
            // Advanced and UserDefined children are left out; each kept child builds its own
            // setting recursively, with no defaults.
            if (property.Advanced == false && property.WebsitePropertyType != WebsiteLayoutPropertyType.UserDefined)
            {
              result.Settings.Add(property.CreateSetting(null));
            }
          }

          // Rebalance the widths of the settings.
          Common.LayoutSetting.RebalanceWidths(result.Settings);
        }
      }

      return result;
    }

    #endregion
  }
}
