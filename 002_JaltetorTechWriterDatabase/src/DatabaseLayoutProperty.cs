/*
 * Extends a layout property with a database-specific type enum that backs the string PropertyType,
 * and builds a tree of child properties through AddProperty. CreateSetting turns a property into a
 * DatabaseLayoutSetting. When a matching default setting is given, it copies that default's
 * children. Otherwise it builds one child setting per non-advanced, non-user-defined sub-property
 * and rebalances their widths.
 */
using System.Collections.Generic;
using System.Resources;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
	public class DatabaseLayoutProperty : LayoutProperty
	{
		DatabaseLayoutPropertyType mDatabasePropertyType;

		public DatabaseLayoutPropertyType DatabasePropertyType
		{
			get { return mDatabasePropertyType; }
			set { mDatabasePropertyType = value; }
		}

		public override string PropertyType
		{
			get
			{
				// None maps to null, so it has no string form; the setter parses an enum name, and
				// Enum.Parse throws on a null or unknown name.
				if (mDatabasePropertyType == DatabaseLayoutPropertyType.None) { return null; }
				return mDatabasePropertyType.ToString();
			}
			set { mDatabasePropertyType = (DatabaseLayoutPropertyType) System.Enum.Parse(mDatabasePropertyType.GetType(), value); }
		}

		public DatabaseLayoutProperty AddProperty(DatabaseLayoutPropertyType propertyType, string caption)
		{
			return AddProperty(propertyType, caption, null, false);
		}

		public DatabaseLayoutProperty AddProperty(DatabaseLayoutPropertyType propertyType, string caption, string headingTextId)
		{
			return AddProperty(propertyType, caption, headingTextId, false);
		}

		public DatabaseLayoutProperty AddProperty(DatabaseLayoutPropertyType propertyType, string caption, string headingTextId, bool canEdit)
		{
			DatabaseLayoutProperty property = new DatabaseLayoutProperty();
			property.DatabasePropertyType = propertyType;
			property.Caption = caption;
			// Only UserDefined properties show as plain text; every other type uses Custom
			// display.
			property.Display = (propertyType == DatabaseLayoutPropertyType.UserDefined) ? LayoutPropertyDisplay.Text : LayoutPropertyDisplay.Custom;
			property.HeadingTextId = headingTextId;
			property.CanEdit = canEdit;
			Properties.Add(property.Id, property);
			
			return property;
		}
		
		public override LayoutSetting CreateSetting(List<LayoutSetting> defaultSettings)
		{
			LayoutSetting defaultSetting = null;
		
			if (defaultSettings != null)
			{
				foreach (LayoutSetting setting in defaultSettings)
				{
					// The first default whose string type equals this one wins; a None property
					// has a null type and matches a default that also has a null type.
					if (setting.PropertyType == PropertyType)
					{
						defaultSetting = setting;
						break;
					}
				}
			}
		
			DatabaseLayoutSetting layoutSetting = new DatabaseLayoutSetting(DatabasePropertyType);
		
			// A property with no children gets an empty setting, even when a matching default
			// exists.
			if (Properties.Count > 0)
			{
				if (defaultSetting != null)
				{
					foreach (LayoutSetting setting in defaultSetting.Settings)
					{
						layoutSetting.Settings.Add(setting.Clone());
					}
				}
				else
				{
					foreach (DatabaseLayoutProperty subProperty in Properties.Values)
					{
						if (!subProperty.Advanced && subProperty.DatabasePropertyType != DatabaseLayoutPropertyType.UserDefined)
						{
							// Each child gets null defaults, so nested levels always build from
							// their own sub-properties.
							layoutSetting.Settings.Add(subProperty.CreateSetting(null));
						}
					}
					LayoutSetting.RebalanceWidths(layoutSetting.Settings);
				}
			}
		
			return layoutSetting;
		}
		
	}
}
