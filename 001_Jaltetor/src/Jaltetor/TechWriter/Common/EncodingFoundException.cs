using System;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Raised when an encoding has been found.
    /// </summary>
    internal class EncodingFoundException : Exception
    {
        /// <summary>
        /// The encoding passed to the constructor is stored as given, and a null encoding is
        /// accepted. The Encoding property returns this same reference unchanged.
        /// </summary>
        private Encoding mEncoding;

        /// <summary>
        /// Construct a new exception for the found encoding.
        /// </summary>
        /// <param name="encoding">The encoding that was found.</param>
        internal EncodingFoundException(Encoding encoding)
        {
            mEncoding = encoding;
        }

        /// <summary>
        /// The encoding that was found.
        /// </summary>
        internal Encoding Encoding
        {
            get { return mEncoding; }
        }
    }
}
