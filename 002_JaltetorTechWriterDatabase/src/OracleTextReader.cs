using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Object representing an Oracle PL/SQL stored procedure definition text marked up with XML to indicate format.
    /// </summary>
    public class OracleTextReader : SqlTextReader
    {
        private static HashSet<string> mKeywordSet = InitializeKeywordSet();

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleTextReader"/> class.
        /// </summary>
        /// <param name="text">The text displayed in the text reader.</param>
        public OracleTextReader(string text)
            : base(mKeywordSet, text)
        {
        }

        /// <summary>
        /// Reads the keyword list from an embedded resource once per process; the set is shared by
        /// all instances through the static field.
        /// </summary>
        private static HashSet<string> InitializeKeywordSet()
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            Stream keywordStream = thisExe.GetManifestResourceStream(
                "Jaltetor.TechWriter.Database.OracleKeywords.txt");

            // The name must match the embedded resource exactly, or a null stream is passed on to
            // the base loader.
            return InitializeKeywordSet(keywordStream);
        }
    }
}
