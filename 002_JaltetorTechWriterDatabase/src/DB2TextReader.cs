using Jaltetor.TechWriter.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Extracts non-comment tokens from SQL text
    /// </summary>
    public class DB2TextReader : SqlTextReader
    {
        /// <summary>
        /// Dictionary of keywords to highlight.
        /// </summary>
        private static HashSet<string> mKeywordSet = InitializeKeywordSet();

        /// <summary>
        /// Whether double quotes delimit identifiers instead of string literals.
        /// </summary>
        private bool mAnsiQuoteIdentifier;

        #region DB2TextReader

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">The SQL text to extract</param>
        /// <param name="source">The source containing the text</param>
        public DB2TextReader(string text, DB2Source source) : base(mKeywordSet, text)
        { 
        }

        /// <summary>
        /// Creates a reader for delimited text
        /// </summary>
        /// <param name="text">The SQL text to extract</param>
        public DB2TextReader(string text)
            : base(mKeywordSet, text)
        {
        }

        #endregion DB2TextReader

        /// <summary>
        /// Returns a hashset of all keywords in the database keyword list
        /// </summary>
        /// <returns>The keyword hashset</returns>
        private static HashSet<string> InitializeKeywordSet()
        {
            // The keyword list is an embedded resource. Its name is the assembly's default
            // namespace plus the file name. Renaming or moving the file changes that name, and the
            // stream lookup then finds nothing.
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream s =
              assembly.GetManifestResourceStream("Jaltetor.TechWriter.Database.DB2Keywords.txt");
            return InitializeKeywordSet(s);
        }

        /// <summary>
        /// Returns true if this is a delimiter for quoted identifiers.
        /// </summary>
        /// <param name="c">The character to test</param>
        /// <returns>True if it is an identifier delimiter</returns>
        protected override bool IsIdentifierDelimiter(char c)
        {
            // A backtick always delimits an identifier, whatever the ANSI quote setting.
            if (c == '`')
                return true;
            // The base delimiters for quoted identifiers count only when double quotes are treated
            // as identifiers.
            return mAnsiQuoteIdentifier && base.IsIdentifierDelimiter(c);
        }

        /// <summary>
        /// Returns the closing identifier delimiter that matches the given character.
        /// </summary>
        /// <param name="c">The start or end delimiter</param>
        /// <returns>The matching end or start delimiter</returns>
        protected override char GetMatchingIdentifierDelimiter(char c)
        {
            // A backtick-quoted identifier closes with another backtick.
            if (c == '`')
                return '`';
            return base.GetMatchingIdentifierDelimiter(c);
        }

        /// <summary>
        /// Returns true of this is a string delimiter
        /// </summary>
        /// <param name="c">The character to test</param>
        /// <returns>True if it is a string delimiter</returns>
        protected override bool IsStringDelimiter(char c)
        {
            // Without ANSI quoting, "abc" is read as a string literal. With it, the same text is a
            // quoted identifier. This test must stay the exact opposite of the one in
            // IsIdentifierDelimiter, or a double quote could be claimed by both or by neither.
            if (c == '"' && !mAnsiQuoteIdentifier)
                return true;
            return base.IsStringDelimiter(c);
        }

        /// <summary>
        /// Returns the closing string delimiter that matches the given character.
        /// </summary>
        /// <param name="c">The start or end delimiter</param>
        /// <returns>The matching end or start delimiter</returns>
        protected override char GetMatchingStringDelimiter(char c)
        {
            // Keep this in step with IsStringDelimiter, so that a double quote that opens a
            // literal is also the one that closes it.
            if (c == '"' && !mAnsiQuoteIdentifier)
                return '"';
            return base.GetMatchingStringDelimiter(c);
        }
    }
}
