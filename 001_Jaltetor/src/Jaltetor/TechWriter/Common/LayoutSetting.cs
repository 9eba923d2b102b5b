using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// One entry of a topic layout: which property is shown, how, and the columns (child settings)
	/// of a listing. The parts subclass it with their own property-type enums.
	/// </summary>
	public class LayoutSetting
	{
		private string mPropertyType;
		private int mWidth;
		private string mHeading;
		private bool mOmitHeading;
		private bool mOmitMissing;
		private bool mMakeSubtopic;
		private bool mBindToCommentTag;
		private string mUserDefined;
		private string mCommentTagName;
		private List<LayoutSetting> mSettings = new List<LayoutSetting>();

		public LayoutSetting()
		{
		}

		public LayoutSetting(string propertyType)
		{
			mPropertyType = propertyType;
		}

		public virtual string PropertyType
		{
			get { return mPropertyType; }
			set { mPropertyType = value; }
		}

		/// <summary>
		/// User-defined settings are told apart by their user-defined name; all others by type.
		/// </summary>
		public virtual string Id
		{
			get { return PropertyType == "UserDefined" ? UserDefined : PropertyType; }
		}

		/// <summary>
		/// Column width in percent of the listing.
		/// </summary>
		public int Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

		/// <summary>
		/// Null means the property's default heading.
		/// </summary>
		public string Heading
		{
			get { return mHeading; }
			set { mHeading = value; }
		}

		public bool OmitHeading
		{
			get { return mOmitHeading; }
			set { mOmitHeading = value; }
		}

		public bool OmitMissing
		{
			get { return mOmitMissing; }
			set { mOmitMissing = value; }
		}

		public bool MakeSubtopic
		{
			get { return mMakeSubtopic; }
			set { mMakeSubtopic = value; }
		}

		public bool BindToCommentTag
		{
			get { return mBindToCommentTag; }
			set { mBindToCommentTag = value; }
		}

		public string UserDefined
		{
			get { return mUserDefined; }
			set { mUserDefined = value; }
		}

		public string CommentTagName
		{
			get { return mCommentTagName; }
			set { mCommentTagName = value; }
		}

		public List<LayoutSetting> Settings
		{
			get { return mSettings; }
			set { mSettings = value ?? new List<LayoutSetting>(); }
		}

		public LayoutSetting AddSetting(string propertyType, int width)
		{
			LayoutSetting setting = new LayoutSetting(propertyType);
			setting.Width = width;
			mSettings.Add(setting);
			return setting;
		}

		/// <summary>
		/// Keeps the subclass and copies the child settings too, so the copy can be edited alone.
		/// </summary>
		public LayoutSetting Clone()
		{
			LayoutSetting clone = (LayoutSetting)MemberwiseClone();
			clone.mSettings = new List<LayoutSetting>();
			foreach (LayoutSetting setting in mSettings)
			{
				clone.mSettings.Add(setting.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Gives every column an equal share of 100 percent; the last one takes the remainder.
		/// </summary>
		public static void RebalanceWidths(List<LayoutSetting> settings)
		{
			if (settings.Count == 0)
			{
				return;
			}
			int width = 100 / settings.Count;
			foreach (LayoutSetting setting in settings)
			{
				setting.Width = width;
			}
			settings[settings.Count - 1].Width += 100 - width * settings.Count;
		}
	}
}
