/*
 * Holds the descriptive data for one named database module procedure: its name, a DocBook
 * description, a title, a definition string and a map of user-defined comments. Most members are
 * plain get/set pairs over private fields. The exceptions are Title, which falls back to a
 * name-based default when none is set, and Exclude, which is fixed. ListToDictionary indexes a
 * list of procedures by name, and Clone gives a shallow copy through the IDescribable interface.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Database
{
    public class DatabaseModuleProc : IDescribable
    {
        #region Fields

        private String mName;
        private DocBookFragment mDescription;
        private String mTitle;
        private String mDefinition;
        private DocBookFragmentMap mUserDefinedComments;

        #endregion Fields

        #region Constructors

        public DatabaseModuleProc()
        {
            // Description starts as DocBookFragment.Empty rather than null, so it is set from the
            // first moment until a caller replaces it.
            mDescription = DocBookFragment.Empty;
        }

        /// <summary>
        /// Chaining to this() runs the Empty description setup before the name is stored.
        /// </summary>
        public DatabaseModuleProc(String name)
            :this()
        {
            this.mName = name;
        }

        #endregion Constructors

        #region Properties

        #region Name

        public String Name
        {
            get { return mName; }
            set { mName = value; }
        }

        #endregion Name

        #region GlobalName

        /// <summary>
        /// GlobalName adds no qualifier here; it returns Name unchanged, including null.
        /// </summary>
        public String GlobalName
        {
            get { return Name; }
        }

        #endregion GlobalName

        #region Description

        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        #endregion Description

        #region Definition

        public String Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

        #endregion Definition

        #region Title

        public String Title
        {
            get 
            { 
                // A null title falls back to a name-based default. With Name "Export" and no title
                // set, Title returns "Action: Export"; with both null it returns null. Setting
                // Title back to null restores the fallback.
                if (mTitle == null)
                {
                    //return the default title as the GlobalName
                    if (Name != null)
                        return "Action: " + Name;
                    return null;
                }
                return mTitle; 
            }
            set { mTitle = value; }
        }

        #endregion Title

        #region Exclude

        /// <summary>
        /// Exclude is always false, and XmlIgnore keeps this computed value out of XML
        /// serialization.
        /// </summary>
        [XmlIgnore]
        public Boolean Exclude
        {
            get { return false; }
        }

        #endregion Exclude

        #region UserDefinedComments

        /// <summary>
        /// Neither constructor assigns this, so it stays null until a caller sets it.
        /// </summary>
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        #endregion UserDefinedComments

        #endregion Properties

        #region Methods

        #region ListToDictionary

        /// <summary>
        /// An empty list gives an empty dictionary. Dictionary.Add throws ArgumentException if two
        /// procedures share a Name and ArgumentNullException if a Name is null, so names must be
        /// unique and non-null.
        /// </summary>
        public static Dictionary<String, DatabaseModuleProc> ListToDictionary(List<DatabaseModuleProc> procs)
        {
            if (procs == null)
                throw new ArgumentNullException("procs");

            Dictionary<String, DatabaseModuleProc> result = new Dictionary<String, DatabaseModuleProc>();
            foreach (DatabaseModuleProc proc in procs)
            {
                result.Add(proc.Name, proc);
            }
            return result;
        }

        #endregion ListToDictionary

        #endregion Methods

        #region IDescribable

        public IDescribable Clone()
		{
            // MemberwiseClone copies field references. The clone shares the same Description and
            // UserDefinedComments objects with the original.
            return MemberwiseClone() as IDescribable;
		}

        #endregion IDescribable
    }
}
