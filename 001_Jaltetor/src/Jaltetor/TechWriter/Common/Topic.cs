using System.Drawing;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Defines a heading topic within a document
	/// </summary>
	public class Topic
	{
		/// <summary>
		/// Unique name of the topic, by which other topics refer to it through SubtopicId.
		/// </summary>
		private string mId;
		/// <summary>
		/// Key the unique name of the topic
		/// </summary>
		public string Id
		{
			get { return mId; }
			set { mId = value; }
		}

		private string mTitle;
		/// <summary>
		/// Gets or sets the title of the topic
		/// </summary>
		public string Title
		{
			get { return mTitle; }
			set { mTitle = value; }
		}

		private Image mImage;
		/// <summary>
		/// Gets or sets the icon image of the topic
		/// </summary>
		public Image Image
		{
			get { return mImage; }
			set { mImage = value; }
		}

		/// <summary>
		/// Untyped so each source can attach its own data; callers must cast to the type their
		/// source stored.
		/// </summary>
		private object mContext;
		/// <summary>
		/// Gets or sets the extra data stored in this instance
		/// </summary>
		public object Context
		{
			get { return mContext; }
			set { mContext = value; }
		}

		private Source mSource;
		/// <summary>
		/// Gets or sets the project source used to build this instance
		/// </summary>
		public Source Source
		{
			get { return mSource; }
			set { mSource = value; }
		}

		private int mLevel;
		/// <summary>
		/// Gets or sets the level at which this instance appears
		/// </summary>
		public int Level
		{
			get { return mLevel; }
			set { mLevel = value; }
		}

		private TopicType mTopicType;
		/// <summary>
		/// Gets or sets the topic type of this topic
		/// </summary>
		public TopicType TopicType
		{
			get { return mTopicType; }
			set { mTopicType = value; }
		}

		/// <summary>
		/// Holds the Id of the topic this one is a subtopic of, not an Id of this topic; null or
		/// empty when it is not a subtopic.
		/// </summary>
		private string mSubtopicId;
		/// <summary>
		/// Gets or sets the identifier for which this topic acts as subtopic
		/// </summary>
		public string SubtopicId
		{
			get { return mSubtopicId; }
			set { mSubtopicId = value; }
		}
	}
}
