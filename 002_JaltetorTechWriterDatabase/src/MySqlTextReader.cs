/*
 * Tokenizer rules for MySQL text. The keyword set is read once from an embedded resource and
 * shared by every instance. Backticks always quote identifiers. Double quotes quote strings unless
 * the source enables ANSI-quoted identifiers, in which case the base class decides.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Database
{
	public class MySqlTextReader : SqlTextReader
	{
		public MySqlTextReader(string text, MySqlSource source)
			: base(mKeywordSet, text)
		{
			mAnsiQuoteIdentifier = source.AnsiQuouteIdentifier;
		}

		/// <summary>
		/// Runs during type initialization, so the set exists before any constructor passes it to
		/// the base class.
		/// </summary>
		private static HashSet<string> InitializeKeywordSet()
		{
			// Get the embedded reserved words file
			Assembly sqlTextReaderAssembly = Assembly.GetExecutingAssembly();
			Stream reservedWordsStream = sqlTextReaderAssembly.GetManifestResourceStream("Jaltetor.TechWriter.Database.MySqlKeywords.txt");
			return InitializeKeywordSet(reservedWordsStream);
		}

		protected override bool IsIdentifierDelimiter(char c)
		{
			if (c == '`')
				return true;
			else if (mAnsiQuoteIdentifier)
				return base.IsIdentifierDelimiter(c);
			return false;
		}

		protected override char GetMatchingIdentifierDelimiter(char c)
		{
			if (c == '`')
				return '`'; 
			return base.GetMatchingIdentifierDelimiter(c);
		}

		protected override bool IsStringDelimiter(char c)
		{
			// For example, with the flag off, "abc" is read as a string; with it on, the base
			// rules decide what the quote means.
			if (c == '"' && !mAnsiQuoteIdentifier)
				return true;
			return base.IsStringDelimiter(c);
		}

		protected override char GetMatchingStringDelimiter(char c)
		{
			if (c == '"' && !mAnsiQuoteIdentifier)
				return '"';
			return base.GetMatchingStringDelimiter(c);
		}

		#region Implementation

		// MySQL keyword list
		private static HashSet<string> mKeywordSet = InitializeKeywordSet();

		// MySQL settings
		private bool mAnsiQuoteIdentifier;

		#endregion
	}
}
