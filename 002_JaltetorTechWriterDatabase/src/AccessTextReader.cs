/*
 * Splits SQL text with a keyword set that a static initializer reads once from an embedded
 * resource, and adds '[' as an opening identifier delimiter closed by ']'. Any other character
 * falls through to the base reader's rules.
 */
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Database
{
	public class AccessTextReader : SqlTextReader
	{
		/// <summary>
		/// Shared by every instance, so the resource is read only once per process.
		/// </summary>
		private static HashSet<string> mKeywordSet = InitializeKeywordSet();

		public AccessTextReader(string text) : base(mKeywordSet, text) { }

		private static HashSet<string> InitializeKeywordSet()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
    		Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Database.AccessKeywords.txt");
			return InitializeKeywordSet(stream);
		}
		
		protected override bool IsIdentifierDelimiter(char c)
		{
			if (c == '[') { return true; }		
			return base.IsIdentifierDelimiter(c);
		}

		protected override char GetMatchingIdentifierDelimiter(char c)
		{
			if (c == '[') { return ']'; }		
			return base.GetMatchingIdentifierDelimiter(c);
		}
	}
}
