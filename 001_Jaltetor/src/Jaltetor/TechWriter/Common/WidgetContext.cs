/*
 * A mutable bag of values shared during a layout pass: an XPath navigator, a layout mode, an item
 * cache, an annotation manager, a source and a select string. It holds no logic; callers set
 * whichever properties they need and read them back. Because it is a reference type, a change made
 * through one holder is seen by every other code path holding the same instance.
 */
using System.Xml.XPath;

namespace Jaltetor.TechWriter.Common
{
	//*************************************************************************
	//	Class: WidgetContext
	//-------------------------------------------------------------------------
	/// <summary>
	/// Contains information about the context of a VisualObject when doing a
	/// layout.
	/// </summary>
	/// <remarks>
	/// This class is used internally.
	/// </remarks>
	//*************************************************************************

	public class WidgetContext
	{
		#region Fields (6)
		//=========================================================================
		//	Field: mNavigator
		//-------------------------------------------------------------------------
		/// <summary>
		/// An XPathNavigator representing the current context.
		/// </summary>
		//=========================================================================
        private XPathNavigator mNavigator;

		//=========================================================================
		//	Field: mMode
		//-------------------------------------------------------------------------
		/// <summary>
		/// A LayoutMode representing the layout mode being used.
		/// </summary>
		//=========================================================================
        private LayoutMode mMode;

		//=========================================================================
		//	Field: mObjectCache
		//-------------------------------------------------------------------------
		/// <summary>
		/// An ObjectCache containing all available VisualObjects.
		/// </summary>
		//=========================================================================
        private ItemCache mObjectCache;

        //=========================================================================
        //  Field: mAnnotationCache
        //-------------------------------------------------------------------------
        /// <summary>
        /// An AnnotationCache containing all available VisualObjects.
        /// </summary>
        //=========================================================================
        private AnnotationManager mAnnotationCache;

        //=========================================================================
        //  Field: mSource
        //-------------------------------------------------------------------------

        private Source mSource;

        /// <summary>
        /// Stored as given; nothing in this class parses or evaluates it.
        /// </summary>
        private string mSelect;

        #endregion Fields

        #region Properties (7)

        //=========================================================================
        //  Property: Navigator
        //-------------------------------------------------------------------------

        public XPathNavigator Navigator
        {
            // Returns whatever was last assigned, which is null until set.
            get { return(mNavigator); }
            // No validation; null is accepted and replaces the current navigator.
            set { mNavigator = value; }
        }

        //=========================================================================
        //  Property: Mode
        //-------------------------------------------------------------------------

        public LayoutMode Mode
        {
            // Defaults to the enum's zero value until assigned.
            get { return(mMode); }
            set { mMode = value; }
        }

        //=========================================================================
        //  Property: ObjectCache
        //-------------------------------------------------------------------------

        public ItemCache ObjectCache
        {
            // Returns the stored cache reference itself, not a copy.
            get { return(mObjectCache); }
            // Replaces the reference only; the previous cache is left as it was.
            set { mObjectCache = value; }
        }

        //=========================================================================
        //  Property: AnnotationCache
        //-------------------------------------------------------------------------

        public AnnotationManager AnnotationCache
        {
            // Null until assigned.
            get { return(mAnnotationCache); }
            set { mAnnotationCache = value; }
        }

        //=========================================================================
        //  Property: Source
        //-------------------------------------------------------------------------

        public Source Source
        {
            // Returns the stored reference as it was last set.
            get { return(mSource); }
            set { mSource = value; }
        }

        //=========================================================================
        //  Property: Select
        //-------------------------------------------------------------------------

        public string Select
        {
            // Null until assigned; callers must handle a missing select string.
            get { return(mSelect); }
            set { mSelect = value; }
        }

        #endregion Properties
	}
}
