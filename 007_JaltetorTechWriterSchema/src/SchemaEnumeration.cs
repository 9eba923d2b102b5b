/*
 * Holds the descriptive data for one named schema enumeration: its name, description, remarks, an
 * optional title, an exclude flag and a map of user comments. It also offers a helper that indexes
 * a list of enumerations by name. Description and Remarks start as DocBookFragment.Empty rather
 * than null. GlobalName mirrors Name, Title falls back to text built from the name, and Clone
 * gives a shallow copy.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Schema
{
    public class SchemaEnumeration : IDescribable
    {
        public SchemaEnumeration()
        {
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
        }

        #region Fields
        private string mName;
        private DocBookFragment mDescription;
        private DocBookFragment mRemarks;
        private bool mExclude;
        private string mTitle;
        private DocBookFragmentMap mUserDefinedComments;
        
        #endregion

        #region IDescribable Members

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public string GlobalName
        {
            get { return Name; }
        }

        public DocBookFragment Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public DocBookFragment Remarks
        {
            get { return mRemarks; }
            set { mRemarks = value; }
        }

        #endregion

        #region IIncludable Members

        /// <summary>
        /// Marked XmlIgnore, so Title and Exclude are left out when the object goes through
        /// XmlSerializer.
        /// </summary>
        [XmlIgnore()]
        public string Title
        {
            get {
                // An explicit title wins, even an empty one. Otherwise a name of "Color" yields
                // "Color Enumeration", and with neither set the result is null.
                if (mTitle == null)
                {
                    if (mName != null)
                    {
                        return mName + " Enumeration";
                    }
                }
                else
                {
                    return mTitle;
                }

                return null;
            }
            set { mTitle = value; }
        }
        
        [XmlIgnore()]
        public bool Exclude
        {
            get { return mExclude; }
            set { mExclude = value; }
        }

        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        #endregion

        #region Support Methods
        /// <summary>
        /// Converts a list of enumerations to a 
        /// dictionary of enumerations.  Throws an
        /// InvalidOperationException if there are
        /// duplicated enumeration names.
        /// </summary>
        /// <param name="enumerations">The enumerations.</param>
        /// <returns></returns>
        public static Dictionary<string, SchemaEnumeration> ListToDictionary(List<SchemaEnumeration> enumerations)
        {
            Dictionary<string, SchemaEnumeration> result = new Dictionary<string, SchemaEnumeration>();
            foreach (SchemaEnumeration enumeration in enumerations)
            {
                // Names must be unique: for names "A", "B", "A" the third entry throws, and no
                // dictionary is returned. A null Name makes ContainsKey throw
                // ArgumentNullException, and an empty list gives an empty dictionary.
                if (!result.ContainsKey(enumeration.Name))
                {
                    result.Add(enumeration.Name, enumeration);
                }
                else
                {
                    throw new InvalidOperationException(
                        string.Format(
                        "Attempted to add more than one enumeration with the same name, '{0}', to the collection.",
                        enumeration.Name));
                }
            }

            return result;
        }
        #endregion

        #region ICloneable Members

        public IDescribable Clone()
        {
            // MemberwiseClone copies field references, so the clone shares the original's
            // DocBookFragment and DocBookFragmentMap objects. Assigning a new one on the clone
            // leaves the original alone, but mutating a shared object shows in both.
            return this.MemberwiseClone() as IDescribable;
        }

        #endregion
    }
}
