using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Filter on item type and name pattern
    /// </summary>
    public class Filter
    {
        // Local:
        private FilterType mFilterType;
        private string mItemType;
        private string mPattern;

        // Public:

        /// <summary>
        /// Type of filter
        /// </summary>
        public FilterType FilterType
        {
            get { return mFilterType; }
            set { mFilterType = value; }
        }

        /// <summary>
        /// Type
        /// </summary>
        public string ItemType
        {
            get { return mItemType; }
            set { mItemType = value; }
        }


        /// <summary>
        /// Pattern
        /// </summary>
        public string Pattern
        {
            get { return mPattern; }
            set { mPattern = value; }
        }

        #region "Derived"

        /// <summary>
        /// Regular expression
        /// </summary>
        [XmlIgnore()]
        public string RegularExpressionPattern
        {
            get
            {
                StringBuilder regEx = new StringBuilder();
                // Begining of word
                regEx.Append('^');
                // The pattern is upper-cased before conversion, so the regex holds upper-case
                // literals. A null Pattern throws NullReferenceException. Example: "*.Get[1]"
                // gives "^.*\.GET\[1\]$".
                foreach (char c in this.Pattern.ToUpper().ToCharArray())
                {                    
                    switch (c)
                    {
                        // Quote
                        case '[':
                            // Escaped open square brack
                            regEx.Append("\\[");
                            break;

                        // Last one
                        case ']':
                            // Escaped close square brack
                            regEx.Append("\\]");
                            break;

                        // Just a dot
                        case '.':
                            // Escape the dot
                            regEx.Append("\\.");
                            break;

                        // Wildcard
                        case '*':
                            // Dot star
                            regEx.Append(".*");
                            // Each '*' matches any run of characters, including an empty one.
                            break;


                        // Escape characters
                        case '\\':
                        // Anything else
                        default:
                            // Characters other than '*' are matched literally; regex
                            // metacharacters are escaped.
                            regEx.Append(Regex.Escape(c.ToString()));
                            break;
                    }
                }
                // End the word
                regEx.Append('$');
                return regEx.ToString();
            }
        }

        /// <summary>
        /// Key derived from type and pattern
        /// </summary>
        [XmlIgnore()]
        public string Key
        {
            get
            {
                // A filter with no item type or no pattern has a null key.
                if (mItemType == null || mPattern == null) return null;
                // The enum name is appended, e.g. "Method|Get*|Include". Filters differing only in
                // FilterType get distinct keys.
                return mItemType + "|" + mPattern +"|" + mFilterType;
            }
        }

        /// <summary>
        /// Convert a named list of filter into a dictionary
        /// </summary>
        /// <param name="filters">The filter list</param>
        /// <returns>Dictionary of filters</returns>
        public static Dictionary<string, Filter> ListToDictionary(List<Filter> filters)
        {
            if (filters == null)
            {
                throw new ArgumentNullException("filters");
            }

            Dictionary<string, Filter> result = new Dictionary<string, Filter>();
            foreach(Filter f in filters)
            {
                // Add throws ArgumentException when two filters share a key, and
                // ArgumentNullException when a filter has a null key. A null list element throws
                // NullReferenceException.
                result.Add(f.Key, f);
            }

            return result;
        }
        #endregion

    }
}
