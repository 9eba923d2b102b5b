using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Website
{
    /// <summary>
    /// Instances are equal for sorting and lookup only by Name. The other fields take no part in
    /// either.
    /// </summary>
    public class WebsiteEmbeddedMedia : IDescribable, IComparable
    {
        private string mName;
        private string mTitle;
        private string mMediaType;
        private DocBookFragment mDescription;
        private DocBookFragment mRemarks;
        private string mLastModified;
        private bool mExclude;
        private long mFileLength;
        private bool mNotAvailable;
        private string mUrl;
        private DocBookFragmentMap mUserDefinedComments;



        public string Url
        {
            get
            {
                return mUrl;
            }

            set
            {
                mUrl = value;
            }
        }

        public bool NotAvailable
        {
            get
            {
                return mNotAvailable;
            }

            set
            {
                mNotAvailable = value;
            }
        }

        /// <summary>
        /// last-modified time of the file, when the file was inventoried in Website module
        /// </summary>
        public string LastModified
        {
            get
            {
                return mLastModified;
            }

            set
            {
                mLastModified = value;
            }
        }

        /// <summary>
        /// file length, when the file was inventoried in Website module
        /// </summary>
        public long FileLength
        {
            get { return mFileLength; }
            set { mFileLength = value; }
        }

        /// <summary>
        /// file name, relative to the root of the manual set
        /// </summary>
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// Unique within project
        /// </summary>
        public string GlobalName
        {
            get { return Name; }
        }

        [XmlIgnore]
        public string SortName
        {
            get { return mName; }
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
        /// Left out of serialization, so a title given here does not survive a save and reload.
        /// </summary>
        [XmlIgnore]
        public string Title
        {
            get
            {
                // A null title means no title was set, so a title is built from the name on each
                // read. Setting the title to null goes back to that default.
                if (mTitle == null)
                {
                    return Content.FormatItemTitle("Embedded Media", Name);
                }
                else
                {
                    return mTitle;
                }
            }
            set
            {
                mTitle = value;
            }
        }

        /// <summary>
        /// Don't want this to be serialized because Website module
        /// candidates for exclusion are added after the items are deserialized
        /// from the current website project file.
        /// </summary>
        [XmlIgnore]
        public bool Exclude
        {
            get
            {
                return mExclude;
            }

            set
            {
                mExclude = value;
            }
        }

        /// <summary>
        /// This is a category of media, e.g. audio or image or video, rather
        /// than an individual type of file, such as jpg or png
        /// </summary>
        public string MediaType
        {
            get
            {
                return mMediaType;
            }

            set
            {
                mMediaType = value;
            }
        }

        public DocBookFragmentMap UserDefinedComments
        {
            get { return mUserDefinedComments; }
            set { mUserDefinedComments = value; }
        }

        /// <summary>
        /// The parameterless constructor is used by the XML serializer.
        /// </summary>
        public WebsiteEmbeddedMedia()
        {
            // Starts with Empty values so that Description and Remarks are not null after
            // deserializing a file that leaves them out. UserDefinedComments gets no default and
            // stays null unless it is set.
            mDescription = DocBookFragment.Empty;
            mRemarks = DocBookFragment.Empty;
        }

        public static Dictionary<string, WebsiteEmbeddedMedia> ListToDictionary(List<WebsiteEmbeddedMedia> mediaFiles)
        {
            if (mediaFiles == null)
            {
                throw new ArgumentNullException("mediaFiles");
            }

            // An empty list gives an empty dictionary. Keys are compared ordinally and
            // case-sensitively, so "A.png" and "a.png" are kept as separate entries.
            Dictionary<string, WebsiteEmbeddedMedia> dictionary = new Dictionary<string, WebsiteEmbeddedMedia>();

            foreach (WebsiteEmbeddedMedia b in mediaFiles)
            {
                // Name is used as the key, so a null Name makes ContainsKey throw an
                // ArgumentNullException before anything is added.
                if (!dictionary.ContainsKey(b.Name))
                {
                    dictionary.Add(b.Name, b);
                }
                else
                {
                    // A duplicate name stops the whole build rather than keeping the first or last
                    // entry, and no dictionary is returned. For example, two entries both named
                    // "img/a.png" throw on the second one.
                    throw new InvalidOperationException(
                        string.Format("Attempted to add more than one media with the same name, '{0}', to the collection.", b.Name)
                        );
                }
            }

            return dictionary;
        }

        /// <summary>
        /// This comparison method is used by the List.Sort() method
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            WebsiteEmbeddedMedia otherMedia = obj as WebsiteEmbeddedMedia;

            if (otherMedia == null)
            {
                throw new ArgumentException("Must be of type WebsiteMedia.", "obj");
            }

            // Both names are checked before comparing because SortName returns the name field, and
            // calling CompareTo on a null string would throw a NullReferenceException instead of
            // this clearer error.
            if (Name == null || otherMedia.Name == null)
            {
                throw new InvalidOperationException("Cannot compare unnamed objects.");
            }

            // string.CompareTo is culture-sensitive and case-aware, so the sort order can differ
            // between machines with different current cultures.
            return this.SortName.CompareTo(otherMedia.SortName);
        }

        public IDescribable Clone()
        {
            // A shallow copy: the clone shares the same Description, Remarks and
            // UserDefinedComments objects with the original, so changing one of those through
            // either instance shows in both.
            return (WebsiteEmbeddedMedia)this.MemberwiseClone();
        }

    }
}
