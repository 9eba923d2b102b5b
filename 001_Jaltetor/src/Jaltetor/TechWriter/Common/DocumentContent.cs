/*
 * Loads a text map from a resource embedded in the executing assembly, then passes it with the
 * project's language to Content.LoadCustomTextMap and keeps the result as the text map. The
 * TextMap property reads or replaces that map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Handles import and export of documents.
	/// </summary>
	public class DocumentContent : Content
	{
		private SortedDictionary<string, string> mTextMap;


		public DocumentContent(Project project) : base(project)
		{
			if (project == null)
			{
				throw new ArgumentNullException("project");
			}

			// Load the default text map
			System.Reflection.Assembly myassembly =
				System.Reflection.Assembly.GetExecutingAssembly();
			Stream stream = null;

			try
			{
				stream = myassembly.GetManifestResourceStream("Jaltetor.TechWriter.Common.DefaultLanguageText.xml");
				SortedDictionary<string, string> map = Content.LoadTextMap(stream);
				mTextMap = Content.LoadCustomTextMap(map, project.Language);
			}
			finally
			{
				// The stream stays null if the lookup throws, or if GetManifestResourceStream
				// finds no such resource, so it is closed only when it was obtained.
				if (stream != null)
				{
					stream.Close();
				}
			}
		}

		public override System.Collections.Generic.SortedDictionary<string, string> TextMap
		{
			get
			{
				return mTextMap;
			}
			set
			{
				mTextMap = value;
			}
		}

	}
}
