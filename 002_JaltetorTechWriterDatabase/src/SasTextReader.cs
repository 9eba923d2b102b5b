/*
 * Tokenizes SAS text with the shared SqlTextReader rules, using a keyword set loaded once from the
 * embedded SasKeywords.txt resource.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Database {
	public class SasTextReader : SqlTextReader {
		public SasTextReader(string text)
			: base(mKeywordSet, text) {
		}

		private static HashSet<string> InitializeKeywordSet() {
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream keyStream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Database.SasKeywords.txt");
			return SqlTextReader.InitializeKeywordSet(keyStream);
		}

		#region Variables

		/// <summary>
		/// The static initializer runs before any instance is built, so the constructor passes a
		/// filled set to the base class.
		/// </summary>
		private static HashSet<string> mKeywordSet = InitializeKeywordSet();

		#endregion
	}
}
