/*
 * Describes one website layout entry identified by a WebsiteLayoutPropertyType value, and maps
 * that enum onto the string PropertyType and Id members it overrides from LayoutSetting.
 * AddSetting creates child entries, appends them to the inherited Settings collection and returns
 * them, so callers can set further values or nest more entries beneath them.
 */
using System;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website {
    public class WebsiteLayoutSetting : LayoutSetting {

        private WebsiteLayoutPropertyType mWebsitePropertyType;

        public WebsiteLayoutSetting() {
        }

        public WebsiteLayoutSetting(WebsiteLayoutPropertyType propertyType) {
            mWebsitePropertyType = propertyType;
        }

        public WebsiteLayoutSetting(WebsiteLayoutPropertyType propertyType, int width) {
            mWebsitePropertyType = propertyType;
            Width = width;
        }

        public WebsiteLayoutPropertyType WebsitePropertyType {
            get {
                return mWebsitePropertyType;
            }
            set {
                mWebsitePropertyType = value;
            }
        }

        /// <summary>
        /// None is reported as null. The setter parses a case-sensitive enum name and throws on
        /// a null or unrecognized name.
        /// </summary>
        public override string PropertyType {
            get {
                if (mWebsitePropertyType == WebsiteLayoutPropertyType.None) {
                    return null;
                } else {
                    return mWebsitePropertyType.ToString();
                }
            }
            set {
                mWebsitePropertyType = (WebsiteLayoutPropertyType)Enum.Parse(mWebsitePropertyType.GetType(), value);
            }
        }

        public override string Id {
            get {
                // A user-defined entry is identified by the inherited UserDefined value; any other
                // type uses its enum name, so a None entry has a null Id.
                if (mWebsitePropertyType == WebsiteLayoutPropertyType.UserDefined) {
                    return UserDefined;
                } else {
                    return PropertyType;
                }
            }
        }

        //
        // Public
        //

        public WebsiteLayoutSetting AddSetting(WebsiteLayoutPropertyType propertyType) {
            WebsiteLayoutSetting setting = new WebsiteLayoutSetting();
            setting.WebsitePropertyType = propertyType;
            // The child goes into this entry's own Settings, so calling AddSetting on a returned
            // child builds a tree of entries.
            Settings.Add(setting);
            return setting;
        }

        public WebsiteLayoutSetting AddSetting(WebsiteLayoutPropertyType propertyType, int width) {
            // Reuses the one-argument overload, then sets Width on the child it has already
            // appended.
            WebsiteLayoutSetting setting = AddSetting(propertyType);
            setting.Width = width;
            return setting;
        }
    }
}
