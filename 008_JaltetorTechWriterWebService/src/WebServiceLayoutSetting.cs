/*
 * Layout setting keyed by a web-service property kind, held as an enum but exposed to the
 * inherited layout machinery as a string. The PropertyType string maps None to null and parses any
 * other name back into the enum. Id substitutes the inherited UserDefined value for user-defined
 * entries. AddSetting builds child settings of this type and appends them to the inherited
 * Settings collection.
 */
using System;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.WebService
{
    public class WebServiceLayoutSetting : LayoutSetting
    {
        private WebServiceLayoutPropertyType mWebServicePropertyType;

        #region Constructor
        public WebServiceLayoutSetting()
        {
        }
        #endregion

        #region Constructor
        public WebServiceLayoutSetting( WebServiceLayoutPropertyType propertyType )
        {
            mWebServicePropertyType = propertyType;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Width is the inherited property; this constructor sets the kind and the width together.
        /// </summary>
        public WebServiceLayoutSetting( WebServiceLayoutPropertyType propertyType, int width )
        {
            mWebServicePropertyType = propertyType;
            Width = width;
        }
        #endregion

        #region WebServicePropertyType
        public WebServiceLayoutPropertyType WebServicePropertyType
        {
            get { return mWebServicePropertyType; }
            set { mWebServicePropertyType = value; }
        }
        #endregion

        #region PropertyType
        /// <summary>
        /// None reads back as null rather than as "None".
        /// </summary>
        public override string PropertyType
        {
            get
            {
                if( mWebServicePropertyType == WebServiceLayoutPropertyType.None )
                {
                    return null;
                }
                else
                {
                    return mWebServicePropertyType.ToString();
                }
            }
            // Two older names are mapped to their current enum members before Enum.Parse, which is
            // case-sensitive and throws for null or any other unknown name.
            set
            {
                // To handle prior version which had these wrong
                if( value == "InputElements" ) { value = "InputDocument"; }
                if( value == "OutputElements" ) { value = "OutputDocument"; }
                mWebServicePropertyType = (WebServiceLayoutPropertyType)Enum.Parse( mWebServicePropertyType.GetType(), value );
            }
        }
        #endregion

        #region Id
        /// <summary>
        /// User-defined entries are identified by the inherited UserDefined value; all others use
        /// the PropertyType string, so None yields null.
        /// </summary>
        public override string Id
        {
            get
            {
                if( mWebServicePropertyType == WebServiceLayoutPropertyType.UserDefined )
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

        #region AddSetting
        /// <summary>
        /// Returns the new child so the caller can configure it further; the overload below calls
        /// this one and then sets the width.
        /// </summary>
        public WebServiceLayoutSetting AddSetting( WebServiceLayoutPropertyType propertyType )
        {
            WebServiceLayoutSetting setting = new WebServiceLayoutSetting();
            setting.WebServicePropertyType = propertyType;
            Settings.Add( setting );
            return setting;
        }

        public WebServiceLayoutSetting AddSetting( WebServiceLayoutPropertyType propertyType, int width )
        {
            WebServiceLayoutSetting setting = AddSetting( propertyType );
            setting.Width = width;
            return setting;
        }
        #endregion
    }

}
