using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Jaltetor.TechWriter.Common
{
	public class DocBookOutput : Output
	{
		private bool mIncludeIndex;
		private bool mIncludeToc;


		// Empty constructor is required in order to facilitate serialization.
		public DocBookOutput()
		{
			// A new output includes both the index and the table of contents.
			this.IncludeIndex = true;
			this.IncludeToc = true;
		}

		public DocBookOutput(string name, string fileName)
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
			// Folder and extension are dropped: "C:\docs\Guide.pdf" gives "Guide.xml".
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".xml";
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

				// Case-insensitive check: "Guide.XML" stays, "Guide" becomes "Guide.xml" and
				// "Guide.txt" becomes "Guide.txt.xml". Null and empty names stay as they are.
				if (base.FileName != null && base.FileName.Length > 0 && !base.FileName.ToLower().EndsWith(".xml"))
				{
					base.FileName += ".xml";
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

			try
			{
				// The images the document references go to a folder beside it, which stays after
				// the build.
				string filesFolder = Path.Combine(this.OutputFolder, Path.GetFileNameWithoutExtension(this.FileName) + "_files");
				Directory.CreateDirectory(filesFolder);

				CopyResource("watermark.png", filesFolder);

				foreach (string imageFile in Directory.GetFiles(imageFolder))
				{
					// Overwrite is allowed, so a rebuild replaces images copied by an earlier one.
					File.Copy(imageFile, Path.Combine(filesFolder, Path.GetFileName(imageFile)), true);
				}

				XsltArgumentList arguments = new XsltArgumentList();
				arguments.AddParam("includeIndex", "", this.IncludeIndex);
				arguments.AddParam("includeToc", "", this.IncludeToc);
				// Only the folder's name is passed, so the document refers to its images relative
				// to its own location.
				arguments.AddParam("imageFolder", "", Path.GetFileName(filesFolder));
				arguments.AddParam("license", "", license.LicenseType == LicenseType.Trial ? "trial" : "full");

				Transform(input, "GenerateDocBook.xslt", Path.Combine(this.OutputFolder, this.FileName), arguments);
			}
			catch (FileNotFoundException)
			{
				// FileNotFoundException derives from IOException, so this clause must come first
				// to let it pass unchanged.
				throw;
			}
			catch (IOException e)
			{
				// Any other IO failure becomes an InvalidOperationException with a message for the
				// user; the original exception is not attached.
				throw new InvalidOperationException("TechWriter was unable to create the DocBook output file due to the following system error:\n\n" + e.Message + "\n\nThis problem is usually caused by having the DocBook file open for viewing. Please close your DocBook application and try the build again.");
			}
		}
	}
}
