namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A reference to an item by name and item type.
	/// </summary>
	public class ItemReference
	{
		private string mName;
		private string mType;

		public ItemReference()
		{
		}

		public ItemReference(string name, string type)
		{
			mName = name;
			mType = type;
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public string Type
		{
			get { return mType; }
			set { mType = value; }
		}
	}
}
