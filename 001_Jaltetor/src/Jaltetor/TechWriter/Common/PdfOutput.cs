/*
 * Publishes a project as a PDF in two stages. First the embedded GeneratePdf.xslt stylesheet turns
 * the input into a report layout file. Then the Report class renders that file to the PDF named by
 * OutputFolder and FileName. All work happens in a fresh temporary folder holding the layout file,
 * the bundled images and a copy of every file directly in imageFolder. That folder is deleted
 * afterwards whether or not publishing succeeded. The FileName setter keeps the name ending in
 * ".pdf".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using Siberix.Report;

namespace Jaltetor.TechWriter.Common
{
	public class PdfOutput : Output
	{
		private bool mIncludeIndex;
		private bool mIncludeToc;
		private bool mIncludeBookmarks;


		// Empty constructor is required in order to facilitate serialization.
		public PdfOutput()
		{
			// Index, table of contents and bookmarks are all on for a new output.
			this.IncludeIndex = true;
			this.IncludeToc = true;
			this.IncludeBookmarks = true;
		}

		public PdfOutput(string name, string fileName)
			: this()
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}

			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}

			Name = name;
			// Folder and extension are dropped: "C:\docs\Guide.xml" gives "Guide.pdf".
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".pdf";
		}


		public bool IncludeBookmarks
		{
			get
			{
				return mIncludeBookmarks;
			}
			set
			{
				mIncludeBookmarks = value;
			}
		}

		public bool IncludeIndex
		{
			get
			{
				return mIncludeIndex;
			}
			set
			{
				mIncludeIndex = value;
			}
		}

		public bool IncludeToc
		{
			get
			{
				return mIncludeToc;
			}
			set
			{
				mIncludeToc = value;
			}
		}

		public override string FileName
		{
			get
			{
				return base.FileName;
			}
			set
			{
				base.FileName = value;

				// Case-insensitive check: "Guide.PDF" stays and "Guide" becomes "Guide.pdf". Null
				// and empty names stay as they are.
				if (base.FileName != null && base.FileName.Length > 0 && !base.FileName.ToLower().EndsWith(".pdf"))
				{
					base.FileName += ".pdf";
				}
			}
		}


		public override void Publish(IProductLicense license, Project project, string input, SortedDictionary<string, string> textMap, string imageFolder, XmlDocument styles, string title)
		{
			if (license == null)
			{
				throw new ArgumentNullException("license");
			}

			if (project == null)
			{
				throw new ArgumentNullException("project");
			}

			if (input == null)
			{
				throw new ArgumentNullException("input");
			}

			string tempFolder = null;

			try
			{
				// GetTempFileName creates an empty file with a unique name. Deleting that file and
				// creating a directory at its path gives a folder of its own.
				tempFolder = Path.GetTempFileName();
				File.Delete(tempFolder);
				Directory.CreateDirectory(tempFolder);

 				CopyResource("watermark.png", tempFolder);
				CopyResource("key.gif", tempFolder);
				CopyResource("AllPdf.gif", tempFolder);
				CopyResource("ChoicePdf.gif", tempFolder);
				CopyResource("SequencePdf.gif", tempFolder);

				foreach (string imageFile in Directory.GetFiles(imageFolder))
				{
					File.Copy(imageFile, Path.Combine(tempFolder, Path.GetFileName(imageFile)));
				}

				XsltArgumentList arguments = new XsltArgumentList();
				arguments.AddParam("includeIndex", "", this.IncludeIndex);
				arguments.AddParam("includeToc", "", this.IncludeToc);
				arguments.AddParam("includeBookmarks", "", this.IncludeBookmarks);
				// The full path of the temporary folder is passed, so the layout refers to the
				// images by absolute location.
				arguments.AddParam("imageFolder", "", tempFolder);
				arguments.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");
				// styles must not be null here.
				arguments.AddParam("styles", "", styles.CreateNavigator());

				// When a map is given, both keys must be present, because the indexer throws
				// KeyNotFoundException for a missing key. Without a map, neither parameter is
				// passed.
				if (textMap != null)
				{
					arguments.AddParam("tocText", "", textMap["ReferenceTableOfContents"]);
					arguments.AddParam("indexText", "", textMap["ReferenceIndex"]);
				}

				Transform(input, "GeneratePdf.xslt", Path.Combine(tempFolder, "techwriter.xml"), arguments);

				Report report = new Report();
				report.Load(Path.Combine(tempFolder, "techwriter.xml"));
				report.Publish(Path.Combine(this.OutputFolder, this.FileName), FileFormat.PDF);
			}
			catch (FileNotFoundException)
			{
				// Passed on unwrapped; this clause must come before the IOException one because it
				// derives from it.
				throw;
			}
			catch (IOException e)
			{
				throw new InvalidOperationException("TechWriter was unable to create the PDF output file due to the following system error:\n\n" + e.Message + "\n\nThis problem is usually caused by having the PDF open for viewing. Please close your PDF reader and try the build again.");
			}
			finally
			{
				if (tempFolder != null)
				{
					// Runs on success and failure alike, recursively removing the layout file and
					// the copied images.
					Directory.Delete(tempFolder, true);
				}
			}
		}
	}
}
