using System.Collections.Generic;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Common
{
	//*************************************************************************
	//  Class: StringListBinder
	//-------------------------------------------------------------------------
	/// <summary>
	/// Represents a binding list of strings.
	/// </summary>
	//-------------------------------------------------------------------------
	/// <remarks>
    /// Data Bindings in .NET do not allow easy management of list element.
    /// This class is a workaround which allows list items to be added and
    /// removed.
	/// </remarks>
	//*************************************************************************

    public class StringListBinder : BindingList<StringBinder>
    {
        #region Constructors (1)

        //*********************************************************************
        //  Constructor: StringListBinder()
        //---------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the StringListBinder class.
        /// </summary>
        ///
        /// <param name="list">
        /// A List&lt;string> to bind to.
        /// </param>
        //*********************************************************************
        public StringListBinder(List<string> list)
        {
            // Each string is wrapped in its own StringBinder, so edits made through binding change
            // the wrappers and not the source list. Unbind copies them back.
            foreach (string text in list)
            {
                this.Add(new StringBinder(text));
            }
        }

        #endregion Constructors

        #region Public Methods

        //*********************************************************************
        //  Method: Unbind()
        //---------------------------------------------------------------------
        /// <summary>
        /// Unbinds this data binding and updates the list.
        /// </summary>
        ///
        /// <param name="list">
        /// A List&lt;string> to bind to.
        /// </param>
        //*********************************************************************
        public void Unbind(List<string> list)
        {
            // The list is cleared and refilled in binding order, so added, removed and reordered
            // items all carry over. Passing the list given to the constructor writes the edits
            // back to it.
            list.Clear();

            foreach (StringBinder sb in this)
            {
                list.Add(sb.Text);
            }
        }

        #endregion Public Methods
    }
}
