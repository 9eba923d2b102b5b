/*
 * A hand-written SQL tokenizer over a character array. Read checks the current character against
 * token kinds in a fixed order, and the matching Parse method consumes one token. That sets Value
 * and TokenType, sets UnquotedValue for strings and quoted identifiers, and tracks line and
 * column. NextValue and NextNonWhiteSpace peek ahead by saving the state, parsing, and then
 * restoring it. Subclasses supply the keyword set and may override the newline and delimiter
 * rules, and CreateReader picks the subclass from the source's DatabaseType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Database {
	public class SqlTextReader {
		/// <summary>
		/// Position, line number and column all start at zero.
		/// </summary>
		protected SqlTextReader(HashSet<string> keywordSet, string text) {
			mKeywordSet = keywordSet;
			mText = text.ToCharArray();
		}

		#region Static Methods

		/// <summary>
		/// Each trimmed line that is not blank and does not start with '#' becomes one entry.
		/// AtKeyword looks up uppercased words in this case-sensitive set, so entries must be
		/// uppercase to ever match.
		/// </summary>
		protected static HashSet<string> InitializeKeywordSet(Stream keyStream) {
			HashSet<string> set = new HashSet<string>();
			StreamReader reader = new StreamReader(keyStream);
			while (!reader.EndOfStream) {
				string line = reader.ReadLine().Trim();
				if (line.Length > 0 && !line.StartsWith("#"))
					set.Add(line);
			}

			return set;
		}

		#endregion

		#region Public Methods

		public int LineNumber {
			get { return mLineNumber; }
		}

		public int LinePosition {
			get { return mLinePosition; }
		}

		public string Value {
			get { return mValue; }
		}

		/// <summary>
		/// Only string literals and quoted identifiers set this, so after any other token it still
		/// holds an earlier value.
		/// </summary>
		public string UnquotedValue {
			get { return mUnquotedValue; }
		}

		public TokenType TokenType {
			get { return mTokenType; }
		}

		/// <summary>
		/// The order of checks matters. Newline comes before whitespace because '\r' and '\n' are
		/// whitespace too. Line comments come before numbers because both can start with '-'.
		/// Keywords come before identifiers because a keyword is also a word. Read returns false
		/// only once the text is used up.
		/// </summary>
		public bool Read() {
			if (mPosition >= mText.Length)
				return false;

			if (AtNewLine())
				ParseNewLine();
			else if (AtWhiteSpace())
				ParseWhiteSpace();
			else if (AtLineComment())
				ParseLineComment();
			else if (AtBlockComment())
				ParseBlockComment();
			else if (AtStringLiteral())
				ParseStringLiteral();
			else if (AtNumericLiteral())
				ParseNumericLiteral();
			else if (AtTerminator())
				ParseTerminator();
			else if (AtKeyword())
				ParseKeyword();
			else if (AtIdentifier())
				ParseIdentifier();
			else
				ParseUnknownToken();

			return true;
		}

		public string ReadCommentText() {
			if (this.TokenType == TokenType.Comment) {
				if (mValue.StartsWith("/*")) {
					string s = mValue.Substring(2);
					if (s.EndsWith("*/"))
						s = s.Substring(0, s.Length - 2);
					return s;
				}
				else {
					string s = mValue.Substring(2);
					return s;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null for a DatabaseType not listed here. For MySql the source must really be a
		/// MySqlSource, or the cast throws.
		/// </summary>
		public static SqlTextReader CreateReader(string sql, DatabaseSource source) {

			switch (source.DatabaseType) {
				case DatabaseType.DB2:
					return new DB2TextReader(sql);
				case DatabaseType.Oracle:
					return new OracleTextReader(sql);
				case DatabaseType.MySql:
					return new MySqlTextReader(sql, (MySqlSource)source);
				case DatabaseType.PostgreSql:
					return new PostgreSqlTextReader(sql);
				case DatabaseType.SqlServer:
					return new SqlServerTextReader(sql);
				case DatabaseType.SqlServerCE:
					return new SqlServerCETextReader(sql);
				case DatabaseType.Access:
					return new AccessTextReader(sql);
				case DatabaseType.Sas:
					return new SasTextReader(sql);
				default:
					return null;
			}
		}

		#endregion

		#region Overridable Methods

		protected virtual bool IsNewLine(char c) {
			return c == '\r' || c == '\n';
		}

		protected virtual bool IsStringDelimiter(char c) {
			return c == '\'';
		}

		/// <summary>
		/// Both branches return a single quote. Subclasses that accept other delimiters override
		/// this to pair them.
		/// </summary>
		protected virtual char GetMatchingStringDelimiter(char c) {
			switch (c) {
				case '\'':
					return '\'';
				default:
					return '\'';
			}
		}

		protected virtual bool IsIdentifierDelimiter(char c) {
			return c == '\"';
		}

		protected virtual char GetMatchingIdentifierDelimiter(char c) {
			switch (c) {
				case '\"':
					return '\"';
				default:
					return '\"';
			}
		}

		#endregion

		#region Type Methods

		/// <summary>
		/// ParseUnknownToken uses this to tell where an unrecognized run of characters stops.
		/// </summary>
		private bool AtKnownToken() {
			return AtBlockComment() || AtLineComment() || AtWhiteSpace() || AtNewLine() || AtStringLiteral() || AtNumericLiteral() || AtTerminator() || AtKeyword() || AtIdentifier();
		}

		/// <summary>
		/// A word counts only when it starts with a letter (see CurrentWord), so a delimiter or
		/// such a word marks an identifier.
		/// </summary>
		private bool AtIdentifier() {
			return IsIdentifierDelimiter(CurrentCharacter()) || CurrentWord().Length > 0;
		}

		private bool AtKeyword() {
			return mKeywordSet.Contains(CurrentWord().ToUpperInvariant());
		}

		private bool AtTerminator() {
			return CurrentCharacter() == ';';
		}

		private bool AtStringLiteral() {
			return IsStringDelimiter(CurrentCharacter());
		}

		/// <summary>
		/// A single '-' also starts a number. In "a - b" the minus becomes a Number token with
		/// value "-", because "--" was already taken as a comment in Read.
		/// </summary>
		private bool AtNumericLiteral() {
			return Char.IsDigit(CurrentCharacter()) || CurrentCharacter() == '-';
		}

		private bool AtNewLine() {
			return IsNewLine(CurrentCharacter());
		}

		private bool AtWhiteSpace() {
			return Char.IsWhiteSpace(CurrentCharacter());
		}

		private bool AtLineComment() {
			return CurrentCharacter() == '-' && NextCharacter() == '-';
		}

		private bool AtBlockComment() {
			return CurrentCharacter() == '/' && NextCharacter() == '*';
		}

		#endregion

		#region Character Methods

		/// <summary>
		/// No bounds check here, so callers must make sure mPosition &lt; mText.Length first.
		/// </summary>
		private char CurrentCharacter() {
			return mText[mPosition];
		}

		/// <summary>
		/// Scans forward without moving mPosition and returns "" unless the current character is a
		/// letter. It then takes letters, digits and '_', so "tbl_1(x" gives "tbl_1".
		/// </summary>
		private string CurrentWord() {
			StringBuilder builder = new StringBuilder();
			if (Char.IsLetter(CurrentCharacter())) {
				int i = mPosition;
				char c = mText[i++];
				while (Char.IsLetterOrDigit(c) || c == '_') {
					builder.Append(c);
					if (i == mText.Length)
						break;
					c = mText[i++];
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// '\0' stands for "before the start" and never matches a delimiter or comment character.
		/// </summary>
		private char LastCharacter() {
			if (mPosition > 0)
				return mText[mPosition - 1];
			return '\0';
		}

		private char NextCharacter() {
			if (mPosition + 1 < mText.Length)
				return mText[mPosition + 1];
			return '\0';
		}

		#endregion

		#region Search Methods

		/// <summary>
		/// Saves position, line, column, Value and TokenType, runs one step just as Read does, then
		/// restores them. mUnquotedValue is not saved, so peeking over a string changes
		/// UnquotedValue. Returns "" at the end of the text.
		/// </summary>
		public string NextValue() {
			int position = mPosition;
			int lineNumber = mLineNumber;
			int linePosition = mLinePosition;
			string value = mValue;
			TokenType type = mTokenType;

			if (mPosition >= mText.Length)
				return "";
			else if (AtNewLine())
				ParseNewLine();
			else if (AtWhiteSpace())
				ParseWhiteSpace();
			else if (AtLineComment())
				ParseLineComment();
			else if (AtBlockComment())
				ParseBlockComment();
			else if (AtStringLiteral())
				ParseStringLiteral();
			else if (AtNumericLiteral())
				ParseNumericLiteral();
			else if (AtTerminator())
				ParseTerminator();
			else if (AtKeyword())
				ParseKeyword();
			else if (AtIdentifier())
				ParseIdentifier();
			else
				ParseUnknownToken();

			string result = mValue;
			mPosition = position;
			mLineNumber = lineNumber;
			mLinePosition = linePosition;
			mValue = value;
			mTokenType = type;
			return result;
		}

		/// <summary>
		/// On whitespace or a newline the loop never runs, and the current Value comes back.
		/// Otherwise it parses tokens until the next whitespace and returns the last one, so at
		/// "a.b c" the result is "b".
		/// </summary>
		public string NextNonWhiteSpace() {
			int position = mPosition;
			int lineNumber = mLineNumber;
			int linePosition = mLinePosition;
			string value = mValue;
			TokenType type = mTokenType;

			while (mPosition < mText.Length && !AtWhiteSpace() && !AtNewLine()) {
				if (mPosition >= mText.Length)
					return "";
				else if (AtNewLine())
					ParseNewLine();
				else if (AtWhiteSpace())
					ParseWhiteSpace();
				else if (AtLineComment())
					ParseLineComment();
				else if (AtBlockComment())
					ParseBlockComment();
				else if (AtStringLiteral())
					ParseStringLiteral();
				else if (AtNumericLiteral())
					ParseNumericLiteral();
				else if (AtTerminator())
					ParseTerminator();
				else if (AtKeyword())
					ParseKeyword();
				else if (AtIdentifier())
					ParseIdentifier();
				else
					ParseUnknownToken();
			}

			string result = mValue;
			mPosition = position;
			mLineNumber = lineNumber;
			mLinePosition = linePosition;
			mValue = value;
			mTokenType = type;
			return result;
		}

		#endregion

		#region Parse Methods

		/// <summary>
		/// The keyword keeps its original case in Value, and its length moves both position and
		/// column.
		/// </summary>
		private bool ParseKeyword() {
			mTokenType = TokenType.Keyword;
			mValue = CurrentWord();
			mPosition += this.Value.Length;
			mLinePosition += this.Value.Length;
			return true;
		}

		/// <summary>
		/// At least one character is consumed, so Read always makes progress. More are added until
		/// any recognized token could start. The false result is ignored by callers.
		/// </summary>
		private bool ParseUnknownToken() {
			StringBuilder builder = new StringBuilder();
			builder.Append(CurrentCharacter());
			mPosition++;
			mLinePosition++;
			while (mPosition < mText.Length && !AtKnownToken()) {
				builder.Append(CurrentCharacter());
				mPosition++;
				mLinePosition++;
			}
			mValue = builder.ToString();
			mTokenType = TokenType.Unknown;

			return false;
		}

		private bool ParseTerminator() {
			mTokenType = TokenType.Terminator;
			mValue = CurrentCharacter().ToString();
			mPosition++;
			mLinePosition++;

			return true;
		}

		/// <summary>
		/// Keeps the first character (a digit or '-') and then takes digits and dots, so "3.14;"
		/// gives "3.14" and "1.2.3" is one token.
		/// </summary>
		private bool ParseNumericLiteral() {
			StringBuilder builder = new StringBuilder();
			do {
				builder.Append(CurrentCharacter());
				mPosition++;
				mLinePosition++;
			}
			while (mPosition != mText.Length && (Char.IsNumber(CurrentCharacter()) || CurrentCharacter() == '.'));

			mValue = builder.ToString();
			mTokenType = TokenType.Number;
			return true;
		}

		/// <summary>
		/// Stops at the first closing delimiter, so 'it''s' comes out as two tokens, "'it'" and
		/// "'s'". If the text ends without a closing quote, mPosition ends one past the end, and
		/// Read then returns false.
		/// </summary>
		private bool ParseStringLiteral() {
			char delimiter = GetMatchingStringDelimiter(CurrentCharacter());
			StringBuilder sb = new StringBuilder();
			StringBuilder unquoted = new StringBuilder();
			sb.Append(CurrentCharacter());
			do {
				mPosition++;
				mLinePosition++;
				if (mPosition >= mText.Length)
					break;
				if (CurrentCharacter() != delimiter)
					unquoted.Append(CurrentCharacter());
				sb.Append(CurrentCharacter());
			}
			while (CurrentCharacter() != delimiter);
			mPosition++;
			mLinePosition++;

			mValue = sb.ToString();
			mUnquotedValue = unquoted.ToString();
			mTokenType = TokenType.String;
			return true;
		}

		/// <summary>
		/// Quoted identifiers are read like strings, with the delimiters kept in Value but not in
		/// UnquotedValue. Unquoted identifiers take the word found by CurrentWord.
		/// </summary>
		private bool ParseIdentifier() {
			if (IsIdentifierDelimiter(CurrentCharacter())) {
				mTokenType = TokenType.QuotedIdentifier;
				char delimiter = GetMatchingIdentifierDelimiter(CurrentCharacter());
				StringBuilder quoted = new StringBuilder();
				StringBuilder unquoted = new StringBuilder();
				quoted.Append(CurrentCharacter());
				do {
					mPosition++;
					mLinePosition++;
					if (mPosition >= mText.Length)
						break;
					quoted.Append(CurrentCharacter());
					if (CurrentCharacter() != delimiter)
						unquoted.Append(CurrentCharacter());
				}
				while (CurrentCharacter() != delimiter);
				mPosition++;
				mLinePosition++;

				mValue = quoted.ToString();
				mUnquotedValue = unquoted.ToString();
			}
			else {
				mTokenType = TokenType.Identifier;
				mValue = CurrentWord();
				if (this.Value.Length > 0) {
					mPosition += this.Value.Length;
					mLinePosition += this.Value.Length;
				}
			}

			return true;
		}

		private bool ParseBlockComment() {
			StringBuilder builder = new StringBuilder();

			builder.Append(CurrentCharacter());
			do {
				if (IsNewLine(CurrentCharacter())) {
					ParseNewLine();
					builder.Length -= 1; // remove the new line from the last part seen
					builder.Append(mValue); // add the new line
					if (mPosition < mText.Length)
						builder.Append(CurrentCharacter());
				}
				else {
					if (mPosition + 1 >= mText.Length)
						break;
					mPosition++;
					mLinePosition++;
					builder.Append(CurrentCharacter());
				}
			}
			while (mPosition < mText.Length && (LastCharacter() != '*' || CurrentCharacter() != '/'));
			mPosition++;
			mLinePosition++;

			mValue = builder.ToString();
			mTokenType = TokenType.Comment;
			return true;
		}

		/// <summary>
		/// Reads from "--" up to, but not including, the newline, so the next Read counts the line
		/// break.
		/// </summary>
		private bool ParseLineComment() {
			StringBuilder builder = new StringBuilder();
			while (!IsNewLine(CurrentCharacter())) {
				builder.Append(CurrentCharacter());
				mPosition++;
				mLinePosition++;
				if (mPosition == mText.Length)
					break;
			}

			mValue = builder.ToString();
			mTokenType = TokenType.Comment;
			return true;
		}

		/// <summary>
		/// Char.IsWhiteSpace also matches '\r' and '\n', so newlines that follow spaces in the same
		/// run go into this token without advancing LineNumber.
		/// </summary>
		private bool ParseWhiteSpace() {
			StringBuilder builder = new StringBuilder();
			while (mPosition < mText.Length && Char.IsWhiteSpace(mText[mPosition])) {
				builder.Append(mText[mPosition++]);
				mLinePosition++;
			}

			mTokenType = TokenType.WhiteSpace;
			mValue = builder.ToString();
			return true;
		}

		/// <summary>
		/// "\r\n" is taken as one newline token. The column resets to zero, and the extra '\n' does
		/// not move it.
		/// </summary>
		private bool ParseNewLine() {
			mTokenType = TokenType.NewLine;
			mPosition++;
			mLineNumber++;
			mLinePosition = 0;
			if (mText[mPosition - 1] == '\n') {
				mValue = "\n";
				return true;
			}
			else {
				if (mPosition < mText.Length && mText[mPosition] == '\n') {
					mPosition++;
					mValue = "\r\n";
					return true;
				}
				else {
					mValue = "\r";
					return true;
				}
			}
		}

		#endregion

		#region Variables

		private HashSet<string> mKeywordSet;
		private int mLineNumber;
		/// <summary>
		/// Column within the current line, reset to zero after each newline.
		/// </summary>
		private int mLinePosition;
		private string mValue;
		private string mUnquotedValue;
		private TokenType mTokenType;
		/// <summary>
		/// Index of the next unread character in mText.
		/// </summary>
		private int mPosition;
		private char[] mText;

		#endregion
	}
}
