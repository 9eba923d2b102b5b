/*
 * Extends LayoutSetting with a SchemaLayoutPropertyType and exposes it to the base class as a
 * string. PropertyType and Id turn the enum into its name and give null for None, and the
 * PropertyType setter parses a name back. AddSetting builds child settings into the inherited
 * Settings collection and returns each child so callers can fill it further.
 */
using System;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    public class SchemaLayoutSetting : LayoutSetting
    {
        private SchemaLayoutPropertyType mSchemaPropertyType;

        /// <summary>
        /// Leaves the type as None, so PropertyType reads null until a type is set.
        /// </summary>
        public SchemaLayoutSetting() { }
        public SchemaLayoutSetting(SchemaLayoutPropertyType propertyType) 
        {
            mSchemaPropertyType = propertyType;
        }
        public SchemaLayoutSetting(SchemaLayoutPropertyType propertyType, int width)
        {
            mSchemaPropertyType = propertyType;
            Width = width;
        }

        public SchemaLayoutPropertyType SchemaPropertyType
        {
            get { return mSchemaPropertyType; }
            set { mSchemaPropertyType = value; }
        }

        public override string PropertyType
        {
            get
            {
                // None maps to null rather than "None", so an unset type yields no name.
                if (mSchemaPropertyType == SchemaLayoutPropertyType.None)
                    return null;
                else
                    return mSchemaPropertyType.ToString();
            }
            // Parses against the enum type, whatever the current value; "Remarks" becomes Remarks,
            // null throws ArgumentNullException, and an unknown or wrongly cased name throws
            // ArgumentException.
            set { mSchemaPropertyType = (SchemaLayoutPropertyType)Enum.Parse(mSchemaPropertyType.GetType(), value); }
        }

        public override string Id
        {
            get
            {
                // User-defined entries are identified by the inherited UserDefined member, and all
                // others by the type name, or null for None.
                if (mSchemaPropertyType == SchemaLayoutPropertyType.UserDefined)
                    return UserDefined;
                else
                    return PropertyType;
            }
        }

        public SchemaLayoutSetting AddSetting(SchemaLayoutPropertyType propertyType)
        {
            SchemaLayoutSetting setting = new SchemaLayoutSetting();
            setting.SchemaPropertyType = propertyType;
            // The child goes into this setting's inherited Settings collection, which nests it
            // under this one.
            this.Settings.Add(setting);
            return setting;
        }
        public SchemaLayoutSetting AddSetting(SchemaLayoutPropertyType propertyType, int width)
        {
            // Builds and adds the child through the first overload, then sets its width.
            SchemaLayoutSetting setting = AddSetting(propertyType);
            setting.Width = width;
            return setting;
        }

    }
}
