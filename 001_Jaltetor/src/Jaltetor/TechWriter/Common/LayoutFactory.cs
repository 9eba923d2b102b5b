/*
 * Builds, once per process, the fixed catalogs of layout properties and the default layout
 * settings for three areas: the document overview, the cover page, and the headers and footers.
 * Static field initializers call the private Initialize methods when the class is first used. Each
 * catalog is an OrderedDictionary of LayoutProperty keyed by Id, and each defaults list is a List
 * of LayoutSetting that names property types from the matching catalog. The public Get methods
 * return these same shared objects, not copies, so a change a caller makes is seen by every later
 * caller.
 */
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using DevComponents.DotNetBar;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Handles all the initialization and default settings for mapping Layout API names to DocBook elements
	/// </summary>
	public class LayoutFactory
	{
		/// <summary>
		/// None of the initializers reads another static field, so the order of these declarations
		/// does not matter.
		/// </summary>
		private static OrderedDictionary<string, LayoutProperty> mOverviewLayoutProperties = InitializeOverviewProperties();
		private static OrderedDictionary<string, LayoutProperty> mCoverPageLayoutProperties = InitializeCoverPageProperties();
		private static OrderedDictionary<string, LayoutProperty> mHeaderFooterLayoutProperties = InitializeHeaderFooterProperties();

		private static List<LayoutSetting> mDefaultOverviewSettings = InitializeDefaultOverviewSettings();
		private static List<LayoutSetting> mDefaultCoverPageSettings = InitializeDefaultCoverPageSettings();
		private static List<LayoutSetting> mDefaultHeaderFooterSettings = InitializeDefaultHeaderFooterSettings();

		/// <summary>
		/// The overview catalog has four properties with DefaultOrder 1 to 4. Description and
		/// Remarks are editable sections with heading text ids, Sources is a grid, and UserDefined
		/// uses its own display kind with no heading text id.
		/// </summary>
		private static OrderedDictionary<string, LayoutProperty> InitializeOverviewProperties()
		{
			OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

			LayoutProperty property = new LayoutProperty();
			property.PropertyType = "Description";
			property.Caption = "Description";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 1;
			property.CanEdit = true;
			property.HeadingTextId = "DocumentDescriptionHeading";
			// Each entry is keyed by the property's Id, which is read only after the fields above
			// are set.
			properties.Add(property.Id, property);

			// Sources is the only overview property that leaves CanEdit unset. Its three
			// AddProperty calls give a name, caption and heading text id for each grid entry. The
			// User Defined entry passes null for the heading text id, and the last two calls pass
			// an extra true.
			property = new LayoutProperty();
			property.PropertyType = "Sources";
			property.Caption = "Sources";
			property.Display = LayoutPropertyDisplay.Grid;
			property.DefaultOrder = 2;
			property.HeadingTextId = "DocumentSourcesHeading";
            property.AddProperty("Name", "Name", "DocumentSourceNameHeading");
			property.AddProperty("Description", "Description", "DocumentSourceDescriptionHeading", true);
			property.AddProperty("UserDefined", "User Defined", null, true);
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "Remarks";
			property.Caption = "Remarks";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 3;
			property.CanEdit = true;
			property.HeadingTextId = "DocumentRemarksHeading";
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "UserDefined";
			property.Caption = "User Defined";
			property.Display = LayoutPropertyDisplay.UserDefined;
			property.DefaultOrder = 4;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			return properties;
		}

		/// <summary>
		/// Settings for the evaluation of properties to build the cover page div
		/// </summary>
		/// <returns></returns>
		private static OrderedDictionary<string, LayoutProperty> InitializeCoverPageProperties()
		{
			// Three editable sections ordered 1 to 3, whose type names match the TopSection,
			// MiddleSection and BottomSection properties of CoverPage. Unlike the overview
			// entries, none has a HeadingTextId.
			OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

			LayoutProperty property = new LayoutProperty();
			property.PropertyType = "TopSection";
			property.Caption = "Top Section";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 1;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "MiddleSection";
			property.Caption = "Middle Section";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 2;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "BottomSection";
			property.Caption = "Bottom Section";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 3;
			property.CanEdit = true;
			properties.Add(property.Id, property);
			return properties;
		}

		private static OrderedDictionary<string, LayoutProperty> InitializeHeaderFooterProperties()
		{
			// Six editable sections: the three header positions take DefaultOrder 1 to 3 and the
			// three footer positions take 4 to 6, left, center, right in each row. None has a
			// HeadingTextId.
			OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

			LayoutProperty property = new LayoutProperty();
			property.PropertyType = "HeaderLeft";
			property.Caption = "Header Left";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 1;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "HeaderCenter";
			property.Caption = "Header Center";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 2;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "HeaderRight";
			property.Caption = "Header Right";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 3;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "FooterLeft";
			property.Caption = "Footer Left";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 4;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "FooterCenter";
			property.Caption = "Footer Center";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 5;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			property = new LayoutProperty();
			property.PropertyType = "FooterRight";
			property.Caption = "Footer Right";
			property.Display = LayoutPropertyDisplay.Section;
			property.DefaultOrder = 6;
			property.CanEdit = true;
			properties.Add(property.Id, property);

			return properties;
		}

		private static List<LayoutSetting> InitializeDefaultOverviewSettings()
		{
			// The list order here is Description, Remarks, Sources, which differs from the
			// catalog's DefaultOrder, where Sources is 2. The UserDefined property gets no default
			// setting, so it is absent from the defaults.
			List<LayoutSetting> settings = new List<LayoutSetting>();
			LayoutSetting setting = new LayoutSetting("Description");
			settings.Add(setting);

			setting = new LayoutSetting("Remarks");
			settings.Add(setting);

			setting = new LayoutSetting("Sources");
			// The two Sources entries' numbers, 35 for Name and 65 for Description, add up to 100.
			// The User Defined grid entry has no default setting.
			setting.AddSetting("Name", 35);
			setting.AddSetting("Description", 65);
			settings.Add(setting);
			return settings;
		}

		private static List<LayoutSetting> InitializeDefaultCoverPageSettings()
		{
			// Every cover page section is listed, in DefaultOrder, with OmitHeading set.
			List<LayoutSetting> settings = new List<LayoutSetting>();
			LayoutSetting setting = new LayoutSetting("TopSection");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("MiddleSection");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("BottomSection");
			setting.OmitHeading = true;
			settings.Add(setting);
			return settings;
		}

		private static List<LayoutSetting> InitializeDefaultHeaderFooterSettings()
		{
			// All six header and footer positions are listed in DefaultOrder, each with
			// OmitHeading set, as in the cover page defaults.
			List<LayoutSetting> settings = new List<LayoutSetting>();
			LayoutSetting setting = new LayoutSetting("HeaderLeft");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("HeaderCenter");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("HeaderRight");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("FooterLeft");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("FooterCenter");
			setting.OmitHeading = true;
			settings.Add(setting);

			setting = new LayoutSetting("FooterRight");
			setting.OmitHeading = true;
			settings.Add(setting);

			return settings;
		}

		/// <summary>
		/// Get default properties available for the Document DescriptionOverview
		/// </summary>
		/// <returns></returns>
		public static OrderedDictionary<string, LayoutProperty> GetOverviewLayoutProperties()
		{
			// Returns the shared catalog itself, so a caller that needs to change it without
			// affecting other callers must copy it first.
			return mOverviewLayoutProperties;
		}

		/// <summary>
		/// Default settings governing layout options
		/// </summary>
		/// <returns></returns>
		public static List<LayoutSetting> GetDefaultOverviewSettings()
		{
			// Every call returns the same list, so adding or removing settings here alters the
			// defaults for the rest of the process.
			return mDefaultOverviewSettings;
		}

		/// <summary>
		/// Default layout properties for evaluating nodes in a cover page div
		/// </summary>
		/// <returns></returns>
		public static OrderedDictionary<string, LayoutProperty> GetCoverPageLayoutProperties()
		{
			return mCoverPageLayoutProperties;
		}

		/// <summary>
		/// Default settings for controlling the placement of nodes found in a Cover Page div
		/// </summary>
		/// <returns></returns>
		public static List<LayoutSetting> GetDefaultCoverPageSettings()
		{
			// As with the overview defaults, the shared list itself is returned, not a copy.
			return mDefaultCoverPageSettings;
		}

		/// <summary>
		/// Default layout properties for evaluating nodes in header/footer divs
		/// </summary>
		/// <returns></returns>
		public static OrderedDictionary<string, LayoutProperty> GetHeaderFooterLayoutProperties()
		{
			return mHeaderFooterLayoutProperties;
		}

		/// <summary>
		/// Default settings for controlling the placement of nodes found in header/footer divs
		/// </summary>
		/// <returns></returns>
		public static List<LayoutSetting> GetDefaultHeaderFooterSettings()
		{
			// The shared list itself is returned; its settings are the same objects on every call.
			return mDefaultHeaderFooterSettings;
		}
	}
}
