using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Reflection;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Base for publish targets. Subclasses turn the generated input XML into a file written to
	/// OutputFolder\FileName.
	/// </summary>
	public abstract class Output
	{
		private string mName;
		private string mOutputFolder;
		[NonSerialized()]
		private ISettings mSettings;
		private string mFileName;
		private OutputType mOutputType;


		public abstract void Publish(TechWriterLicense license, ISettings settings, string input);
		

		public OutputType OutputType
		{
			get
			{
				return mOutputType;
			}
			set
			{
				mOutputType = value;
			}
		}

		[Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
		public string OutputFolder
		{
			get
			{
				return mOutputFolder;
			}
			set
			{
				mOutputFolder = value;
			}
		}

		public virtual string FileName
		{
			get
			{
				return mFileName;
			}
			set
			{
				mFileName = value;
			}
		}

		[Description("Name of source")]
		[Category("Design")]
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}


		public override string ToString()
		{
			return Name;
		}


		/// <summary>
		/// Gets or sets the customization settings.
		/// </summary>
		/// <value>The customization settings.</value>
		[Browsable(false), XmlIgnore()]
		public ISettings Settings
		{
			get
			{
				return mSettings;
			}
			set
			{
				mSettings = value;

				if (value != null)
				{
					// Set the default output folder to the target folder but only if there is
					// a Settings object in this special case. Reason is that this methods can 
					// be called by the XmlSerializer and in that case Settings is null so we 
					// don't want to override the value.
					if (mOutputFolder == null || mOutputFolder.Trim().Length == 0)
					{
						mOutputFolder = mSettings.Path;
					}
				}
			}
		}


		/// <summary>
		/// The stylesheet comes from this assembly's embedded resources, not from disk. Any
		/// existing output file is deleted first so leftover bytes never remain.
		/// </summary>
		protected static void Transform(string inputFile, string xslFile, string outputFile)
		{
			Transform(inputFile, xslFile, outputFile, new XsltArgumentList());
		}

		protected static void Transform(string inputFile, string xslFile, string outputFile, XsltArgumentList arguments)
		{
			XslCompiledTransform transform = new XslCompiledTransform();
			Stream outputStream = null;

			try
			{
				if (File.Exists(outputFile))
				{
					File.Delete(outputFile);
				}

				outputStream = File.OpenWrite(outputFile);

				loadStylesheet(transform, xslFile);

				transform.Transform(inputFile, arguments, outputStream);
			}
			finally
			{
				if (outputStream != null)
				{
					outputStream.Close();
				}
			}
		}

		protected static void CopyResource(string resourceFile, string targetFolder)
		{
			Stream inputStream = null;
			Stream outputStream = null;

			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				inputStream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Common." + resourceFile);
				// OpenWrite does not truncate; a longer existing file at the target keeps its tail
				// bytes.
				outputStream = File.OpenWrite(targetFolder + "\\" + resourceFile);

				byte[] buffer = new byte[32768];
				int count = inputStream.Read(buffer, 0, buffer.Length);

				while (count > 0)
				{
					outputStream.Write(buffer, 0, count);
					count = inputStream.Read(buffer, 0, buffer.Length);
				}
			}
			finally
			{
				if (inputStream != null)
				{
					inputStream.Close();
				}

				if (outputStream != null)
				{
					outputStream.Close();
				}
			}
		}

		protected static string GetResourceText(string resourceFile)
		{
			StreamReader inputStream = null;

			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				inputStream = new StreamReader(assembly.GetManifestResourceStream("Jaltetor.TechWriter.Common." + resourceFile));

				return inputStream.ReadToEnd();
			}
			finally
			{
				if (inputStream != null)
				{
					inputStream.Close();
				}
			}
		}

		private static void loadStylesheet(XslCompiledTransform transform, string stylesheet)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Common." + stylesheet);

			transform.Load(new XmlTextReader(stream));

			// The stream is closed only when Load succeeds; if the stylesheet fails to load, it
			// stays open.
			stream.Close();
		}

		protected static string SelectNodeText(XmlNode node, string xpath)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

			node = node.SelectSingleNode(xpath);

			if (node != null)
			{
				return node.InnerText;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Writes an external link using the url attribute, unlike Content.WriteLinkElement, which
		/// writes an internal linkend.
		/// </summary>
		protected static void WriteLinkElement(XmlWriter writer, string text, Uri url)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (url == null)
			{
				throw new ArgumentNullException("url");
			}

			writer.WriteStartElement("link");
			writer.WriteAttributeString("url", url.ToString());
			writer.WriteString(text);
			writer.WriteEndElement();
		}


		// Empty constructor is required in order to facilitate serialization.
		protected Output()
		{
		}
	}
}
