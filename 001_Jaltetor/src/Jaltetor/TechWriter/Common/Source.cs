using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Base for a described source. It holds the source's filters and per-item notes, which are
	/// serialized along with it.
	/// </summary>
	public abstract class Source : IDescribable
	{
		public const string SourceItems = "Sources";

		private string mName;
		private string mStatus;
		private List<Filter> mFilters;
		private List<Annotation> mAnnotations;


		protected Source()
		{
			mFilters = new List<Filter>();
			mAnnotations = new List<Annotation>();
		}


		[Description("Name of source")]
		[Category("Design")]
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		[XmlIgnore()]
		public string Label
		{
			get
			{
				return Name;
			}
		}

		[Browsable(false)]
		public abstract string Description { get; set; }

		public abstract String Title { get; }

		public abstract String SourceType { get; }

		[XmlElement(typeof(Annotation), ElementName="Annotation")]
		public List<Annotation> Annotations
		{
			get
			{
				return mAnnotations;
			}
			set
			{
				mAnnotations = value;
			}
		}

		[XmlElement(typeof(Filter), ElementName = "Filter")]
		public List<Filter> Filters
		{
			get
			{
				return mFilters;
			}
			set
			{
				mFilters = value;
			}
		}

		[XmlIgnore()]
		public string Status
		{
			get
			{
				return mStatus;
			}
			set
			{
				mStatus = value;
			}
		}

		[XmlIgnore()]
		public abstract string Location { get; }


		public bool Exclude
		{
			get
			{
				return false;
			}
		}


		public abstract void Load(ISettings settings);

		public abstract void ApplyFilters();

		public abstract List<IDescribable> GetPreviewItems();

	
		public abstract String GetItemTypeLabel(String itemType);

		public abstract String GetTypeOfItem(IDescribable item);


		public abstract List<String> GetTopLevelItemTypes();
	
		public abstract List<IDescribable> GetTopLevelItems(String itemType);


		public abstract string GetSubItemType(string itemType);

		public abstract List<IDescribable> GetSubItems(IDescribable item, string itemType);


		public abstract List<Source> GetDependencies();

		public abstract List<Annotation> GetMismatchedAnnotations();


		public override string ToString()
		{
			return Name;
		}


		/// <summary>
		/// Shallow copy: the clone shares the Filters and Annotations lists with the original.
		/// </summary>
		public Source Clone()
		{
			return MemberwiseClone() as Source;
		}

		public static Dictionary<string, Source> ListToDictionary(List<Source> sources)
		{
			Dictionary<string, Source> map = new Dictionary<string, Source>();

			foreach (Source source in sources)
			{
				// Throws on duplicate Locations; a null Location also throws.
				map.Add(source.Location, source);
			}

			return map;
		}
	}
}
