using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Windows.Forms;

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
		private string mFileName;
		private bool mBuild = true;


		public abstract void Publish(IProductLicense license, Project project, string input, SortedDictionary<string, string> textMap, string imageFolder, XmlDocument styles, string title);

		/// <summary>
		/// Gets a control that edits this output's options. Outputs without a control of their own
		/// get a property grid. The control raises TextChanged when a value is changed in it.
		/// </summary>
		[Browsable(false)]
		public virtual Control PropertyControl
		{
			get
			{
				PropertyGrid grid = new OutputPropertyGrid();
				grid.SelectedObject = this;
				return grid;
			}
		}

		/// <summary>
		/// A property grid that reports each changed value as TextChanged.
		/// </summary>
		private class OutputPropertyGrid : PropertyGrid
		{
			protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
			{
				base.OnPropertyValueChanged(e);
				OnTextChanged(e);
			}
		}

		/// <summary>
		/// Windows' reserved characters are refused on every platform, so a project stays portable.
		/// </summary>
		public static bool IsFileNameValid(string fileName)
		{
			if (String.IsNullOrEmpty(fileName) || fileName.IndexOfAny("<>:\"/\\|?*".ToCharArray()) >= 0)
			{
				return false;
			}

			foreach (char c in fileName)
			{
				if (c < ' ')
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Opens the published file in the application associated with it.
		/// </summary>
		public void LaunchViewer()
		{
			Process.Start(Path.Combine(OutputFolder, FileName));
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


		/// <summary>
		/// Whether Build All builds this output; chosen in the build preferences.
		/// </summary>
		[Browsable(false)]
		public bool Build
		{
			get { return mBuild; }
			set { mBuild = value; }
		}

		public override string ToString()
		{
			return Name;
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

			// The date and time fields print the moment of the build, in the formats the editor previews them in.
			DateTime now = DateTime.Now;
			arguments.AddParam("fields", "", "|short-date=" + now.ToShortDateString() + "|long-date=" + now.ToLongDateString() + "|short-time=" + now.ToShortTimeString() + "|long-time=" + now.ToLongTimeString() + "|");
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
				outputStream = File.Create(Path.Combine(targetFolder, resourceFile));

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
