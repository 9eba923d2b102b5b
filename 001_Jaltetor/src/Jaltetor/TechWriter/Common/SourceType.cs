using System;
using System.Drawing;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Describes one kind of project source and the provider class that handles it.
	/// </summary>
	public class SourceType
	{
		private string mName;
		private string mDescription;
		private string mModel;
		private Bitmap mIcon;
		private Type mProviderType;
		private string mTag;

		/// <summary>
		/// The provider type for this source type
		/// </summary>
		public Type ProviderType
		{
			get { return mProviderType; }
			set { mProviderType = value; }
		}

		/// <summary>
		/// The user-friendly name for a new source item
		/// </summary>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Description of the kind of project being defined by this source type
		/// </summary>
		public string Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}

		/// <summary>
		/// Name of the applicable project model
		/// </summary>
		public string Model
		{
			get { return mModel; }
			set { mModel = value; }
		}

		/// <summary>
		/// Icon used to represent the project item in a collection or gallery
		/// </summary>
		public Bitmap Icon
		{
			get { return mIcon; }
			set { mIcon = value; }
		}

		/// <summary>
		/// A sting identifier for the source type
		/// </summary>
		public string Id
		{
			// For a provider class named FooSource the Id is "FooSource", without namespace.
			get { return mProviderType.Name; }
		}

		/// <summary>
		/// Arbitrary data that may be defined by each provider
		/// </summary>
		public string Tag
		{
			get { return mTag; }
			set { mTag = value; }
		}
	}
}
