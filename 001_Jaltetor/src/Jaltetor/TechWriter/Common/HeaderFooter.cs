/*
 * Holds the six pieces of page furniture, a left, center and right DocBookFragment for the header
 * and another three for the footer, as plain get/set properties with no checks or defaults.
 */
namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Summary description for HeaderFooter.
	/// </summary>
    public class HeaderFooter
    {
        /// <summary>
        /// Every slot starts null and stays null until a caller assigns it, so readers must treat a
        /// missing fragment as an empty position.
        /// </summary>
        private DocBookFragment mFooterLeft;
        private DocBookFragment mFooterCenter;
        private DocBookFragment mFooterRight;
        private DocBookFragment mHeaderLeft;
        private DocBookFragment mHeaderCenter;
        private DocBookFragment mHeaderRight;

        #region Properties
        public DocBookFragment FooterLeft
        {
            get { return mFooterLeft; }
            set { mFooterLeft = value; }
        }
        public DocBookFragment FooterCenter
        {
            get { return mFooterCenter; }
            set { mFooterCenter = value; }
        }
        public DocBookFragment FooterRight
        {
            get { return mFooterRight; }
            set { mFooterRight = value; }
        }
        public DocBookFragment HeaderLeft
        {
            get { return mHeaderLeft; }
            set { mHeaderLeft = value; }
        }
        public DocBookFragment HeaderCenter
        {
            get { return mHeaderCenter; }
            set { mHeaderCenter = value; }
        }
        public DocBookFragment HeaderRight
        {
            get { return mHeaderRight; }
            set { mHeaderRight = value; }
        }
        #endregion
    }
}
