/*
 * Holds the documentation model for one database query, built for XmlSerializer. The model covers
 * the query's definition text, its name, an optional title, description and remarks fragments, and
 * lists of parameters, columns and references. Parameters and Columns are written as repeated
 * "Parameter" and "Column" elements, and Exclude is left out of the XML. Title falls back to a
 * formatted title built from Name when none is set. ListToDictionary indexes a list of queries by
 * Name, and Clone returns a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    public class DatabaseQuery : IDescribable
    {
        #region Members

        private DocBookFragment mDescription;
        private List<DatabaseParameter> mParameters;
        private List<DatabaseColumn> mColumns;

        private bool mExclude = false;

        private string mDefinition;
		private string mName;
		
        private List<ItemReference> mReferences;
		private DocBookFragment mRemarks;
		private string mTitle;
        /// <summary>
        /// The constructors never set this field, so it stays null until assigned.
        /// </summary>
        private DocBookFragmentMap mUserDefinedComments;

        #endregion

        #region Properties

        public string Definition
        {
            get { return mDefinition; }
            set { mDefinition = value; }
        }

		public string Title
		{
			get
			{
				// A null title is recomputed from Name on every read, so renaming the query also
				// changes its default title.
				if ( mTitle == null )
					return Content.FormatItemTitle( "Queries", Name );

				return mTitle;
			}
			set { mTitle = value; }
		}

        /// <summary>
        /// XmlIgnore keeps this flag out of the serialized XML, so it is back to false after
        /// deserialization.
        /// </summary>
        [XmlIgnore]
        public bool Exclude
        {
            get { return (mExclude); }
            set { mExclude = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it starts lists and fragments
        /// non-null so callers can add to them directly.
        /// </summary>
        public DatabaseQuery( )
        {
            mParameters = new List<DatabaseParameter>();
            mColumns = new List<DatabaseColumn>();

            mReferences = new List<ItemReference>( );
			mDescription = DocBookFragment.Empty;
			mRemarks = DocBookFragment.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the lists exist before the name is stored.
        /// </summary>
        public DatabaseQuery( string name ) : this( )
        {
            mName = name;
        }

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

        /// <summary>
        /// Without an XmlArray wrapper, each parameter is written as a sibling "Parameter" element
        /// directly inside the query element.
        /// </summary>
        [XmlElement( typeof( DatabaseParameter ), ElementName = "Parameter" )]
        public List<DatabaseParameter> Parameters
        {
            get { return mParameters; }
            set { mParameters = value; }
        }

        [XmlElement( typeof( DatabaseColumn ), ElementName = "Column" )]
        public List<DatabaseColumn> Columns
        {
            get { return mColumns; }
            set { mColumns = value; }
        }

        public List<ItemReference> References
        {
            get { return mReferences; }
            set { mReferences = value; }
        }
        
        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        /// <summary>
        /// Dictionary.Add throws on a null Name or a repeated one, so two queries named "Q1" make
        /// the second Add fail and no dictionary is returned.
        /// </summary>
        public static Dictionary<string, DatabaseQuery> ListToDictionary( List<DatabaseQuery> queries )
        {
            if ( queries == null )
                throw new ArgumentNullException( "queries" );

            Dictionary<string, DatabaseQuery> dictionary = new Dictionary<string, DatabaseQuery>();

            foreach ( DatabaseQuery query in queries )
                dictionary.Add( query.Name, query );

            return dictionary;
        }

		public IDescribable Clone( )
		{
			// MemberwiseClone copies references, so the clone shares the same Parameters, Columns
			// and References lists and fragment objects with the original.
			return MemberwiseClone( ) as IDescribable;
		}

        #endregion
    }
}
