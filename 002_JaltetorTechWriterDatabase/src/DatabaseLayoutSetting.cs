using System;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Database
{
	/// <summary>
	/// Object representing a setting for a specific column in a table grid, form display, etc.
	/// </summary>
    public class DatabaseLayoutSetting : LayoutSetting
    {
        private DatabaseLayoutPropertyType mDatabasePropertyType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseLayoutSetting"/> class.
        /// </summary>
        public DatabaseLayoutSetting()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseLayoutSetting"/> class with the
        /// specified initial database property type.
        /// </summary>
        /// <param name="propertyType">The database object property type to describe.</param>
        public DatabaseLayoutSetting(DatabaseLayoutPropertyType propertyType)
        {
            this.mDatabasePropertyType = propertyType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseLayoutSetting"/> class with the
        /// specified initial database property type and width.
        /// </summary>
        /// <param name="propertyType">The database object property type to describe.</param>
        /// <param name="width">The width of the column.</param>
        public DatabaseLayoutSetting(DatabaseLayoutPropertyType propertyType, int width)
        {
            this.mDatabasePropertyType = propertyType;
            base.Width = width;
        }

        /// <summary>
        /// Gets or sets which type of database property this layout setting describes.
        /// </summary>
        public DatabaseLayoutPropertyType DatabasePropertyType
        {
            get { return this.mDatabasePropertyType; }
            set { this.mDatabasePropertyType = value; }
        }

        /// <summary>
        /// Gets or sets the identifier of the property being described by this object. This is
        /// the value returned by ToString() when encoded; otherwise, it is the user defined value
        /// encoding the layout setting type.
        /// </summary>
        [XmlIgnore]
        public override String PropertyType
        {
            get
            {
                // None maps to null, so a None setting has no property type text.
                if (mDatabasePropertyType == DatabaseLayoutPropertyType.None)
                    return null;
                return mDatabasePropertyType.ToString();
            }

            // Parses by enum name; an unknown name makes Enum.Parse throw, and a null value makes
            // it throw ArgumentNullException.
            set { mDatabasePropertyType = (DatabaseLayoutPropertyType)Enum.Parse(mDatabasePropertyType.GetType(), value); }
        }

        /// <summary>
        /// Gets the unique identifier for this object.
        /// </summary>
        public override String Id
        {
            get 
            {
                // User defined settings are identified by their user defined value; all others by
                // the enum name, which is null for Normal.
                if (DatabasePropertyType == DatabaseLayoutPropertyType.UserDefined)
                    return base.UserDefined;
                return PropertyType;
            }
        }

        /// <summary>
        /// Adds a child node of the specified type.
        /// </summary>
        /// <param name="propertyType">The type of layout setting to create.</param>
        /// <returns>The child node created.</returns>
        public DatabaseLayoutSetting AddSetting(DatabaseLayoutPropertyType propertyType)
        {
            // Children are added to the inherited Settings collection in call order.
            DatabaseLayoutSetting child = new DatabaseLayoutSetting();
            child.DatabasePropertyType = propertyType;
            this.Settings.Add(child);
            return child;
        }

        /// <summary>
        /// Adds a child node of the specified type and width.
        /// </summary>
        /// <param name="propertyType">The type of layout setting to create.</param>
        /// <param name="width">The width of the column in points.</param>
        /// <returns>The child node added.</returns>
        public DatabaseLayoutSetting AddSetting(DatabaseLayoutPropertyType propertyType, int width)
        {
            DatabaseLayoutSetting child = AddSetting(propertyType);
            // Width is assigned after the child is already in Settings, so the collection holds
            // the same instance that is returned.
            child.Width = width;
            return child;
        }
    }
}
