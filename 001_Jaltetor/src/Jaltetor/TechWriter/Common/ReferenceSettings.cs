/*
 * Holds the overview, cover page and header/footer layout setting lists of a project as properties
 * XmlSerializer can read and write. CreateDefaultSettings fills them from LayoutFactory defaults,
 * passing each setting through Clone into new lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// This is a container class that wraps the settings for a project.
	/// </summary>
	public class ReferenceSettings
	{
		/// <summary>
		/// The initializers give every new instance, including one made by the serializer, empty
		/// non-null lists.
		/// </summary>
		private List<LayoutSetting> mOverviewLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mCoverPageLayoutSettings = new List<LayoutSetting>();
		private List<LayoutSetting> mHeaderFooterLayoutSettings = new List<LayoutSetting>();

		/// <summary>
		/// Declares LayoutSetting as the item type of this array for XmlSerializer; the other two
		/// lists use the serializer defaults.
		/// </summary>
		[XmlArrayItem(typeof(LayoutSetting))]
		public List<LayoutSetting> OverviewLayoutSettings
		{
			get { return mOverviewLayoutSettings; }
			set { mOverviewLayoutSettings = value; }
		}
		public List<LayoutSetting> CoverPageLayoutSettings
		{
			get { return mCoverPageLayoutSettings; }
			set { mCoverPageLayoutSettings = value; }
		}
		public List<LayoutSetting> HeaderFooterLayoutSettings
		{
			get { return mHeaderFooterLayoutSettings; }
			set { mHeaderFooterLayoutSettings = value; }
		}

		public static ReferenceSettings CreateDefaultSettings()
		{
			ReferenceSettings settings = new ReferenceSettings();
			settings.OverviewLayoutSettings = CloneList(LayoutFactory.GetDefaultOverviewSettings());
			settings.CoverPageLayoutSettings = CloneList(LayoutFactory.GetDefaultCoverPageSettings());
			settings.HeaderFooterLayoutSettings = CloneList(LayoutFactory.GetDefaultHeaderFooterSettings());
			return settings;
		}

		/// <summary>
		/// A null list throws when enumerated; the returned list is always a new object.
		/// </summary>
		private static List<LayoutSetting> CloneList(List<LayoutSetting> list)
		{
			List<LayoutSetting> newList = new List<LayoutSetting>();
			foreach (LayoutSetting setting in list)
			{
				newList.Add(setting.Clone());
			}
			return newList;
		}
	}
}
