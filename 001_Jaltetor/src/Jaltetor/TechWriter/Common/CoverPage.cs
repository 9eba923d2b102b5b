/*
 * Holds the DocBook fragments for a cover page's top, middle and bottom sections.
 */
namespace Jaltetor.TechWriter.Common
{
	public class CoverPage
	{
		private DocBookFragment mTopSection;
		public DocBookFragment TopSection
		{
			get { return mTopSection; }
			set { mTopSection = value; }
		}

		private DocBookFragment mMiddleSection;
		public DocBookFragment MiddleSection
		{
			get { return mMiddleSection; }
			set { mMiddleSection = value; }
		}

		private DocBookFragment mBottomSection;
		public DocBookFragment BottomSection
		{
			get { return mBottomSection; }
			set { mBottomSection = value; }
		}

		/// <summary>
		/// Create a default instance
		/// </summary>
		public CoverPage()
		{
			// All three start as the one shared DocBookFragment.Empty instance, so the getters
			// return a fragment, not null, until a setter replaces it.
			mTopSection = DocBookFragment.Empty;
			mMiddleSection = DocBookFragment.Empty;
			mBottomSection = DocBookFragment.Empty;
		}
	}
}
