/*
 * Tokenizes SQL Server text by handing a shared keyword set and the text to SqlTextReader. It
 * extends the base delimiter rules so that an opening square bracket starts a quoted identifier
 * that a closing bracket ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Database
{
    public class SqlServerTextReader : SqlTextReader
    {
        /// <summary>
        /// Built once for the type from the embedded keyword resource and shared by every reader.
        /// </summary>
        private static HashSet<string> mKeywordSet = InitializeKeywordSet();

        public SqlServerTextReader(string text) : base(mKeywordSet, text)
        {
        }

        private static HashSet<string> InitializeKeywordSet()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Database.SqlServerKeywords.txt");

            return InitializeKeywordSet(stream);
        }

        protected override bool IsIdentifierDelimiter(char c)
        {
            if (c == '[')
            {
                return true;
            }
            else
            {
                return base.IsIdentifierDelimiter(c);
            }
        }

        /// <summary>
        /// Only '[' is mapped here; every other character, including ']', goes to the base.
        /// </summary>
        protected override char GetMatchingIdentifierDelimiter(char c)
        {
            if (c == '[')
            {
                return ']';
            }
            else
            {
                return base.GetMatchingIdentifierDelimiter(c);
            }
        }
    }

}
