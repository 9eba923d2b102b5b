/*
 * Publish checks its arguments and keeps the license and image folder in fields, then runs Write
 * on a separate STA thread and waits for it, rethrowing whatever Write threw. Write loads the
 * DocBook file, adds a centred title paragraph, and passes each top-level section to RenderTopic.
 * RenderTopic and RenderBody call each other to walk nested topics and inline sections, turning
 * DocBook elements into flow blocks. RenderTable and Text are helpers for those two. Every XPath
 * query relies on the "d" prefix registered in mNsMgr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Xml;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Publishes an XPS document: the DocBook article is laid out as a WPF flow document, which the
	/// XPS writer paginates. Trial licenses get a notice after every topic, as in RtfOutput.
	/// </summary>
	public class XpsOutput : Output
	{
		/// <summary>
		/// Binds the "d" prefix to the DocBook namespace; the two-argument constructor chains to
		/// this() so the binding is always in place.
		/// </summary>
		private XmlNamespaceManager mNsMgr;
		/// <summary>
		/// Set by Publish before the worker thread starts, so RenderTopic and RenderBody can read
		/// it without passing it down the recursion.
		/// </summary>
		private IProductLicense mLicense;
		private string mImageFolder;

		// Empty constructor is required in order to facilitate serialization.
		public XpsOutput()
		{
			this.mNsMgr = new XmlNamespaceManager(new NameTable());
			this.mNsMgr.AddNamespace("d", "http://docbook.org/ns/docbook");
		}

		public XpsOutput(string name, string fileName)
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
			// Any extension on the given name is replaced with .xps.
			FileName = Path.GetFileNameWithoutExtension(fileName) + ".xps";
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

				// The suffix check ignores case, so "a.XPS" is kept while "report" becomes
				// "report.xps"; null or empty names are left as they are.
				if (base.FileName != null && base.FileName.Length > 0 && !base.FileName.ToLower().EndsWith(".xps"))
				{
					base.FileName += ".xps";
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

			this.mLicense = license;
			this.mImageFolder = imageFolder;
			// Assigned inside the thread delegate; it is read only after Join, so the worker's
			// write is already complete.
			Exception error = null;

			// WPF documents need a single-threaded apartment, and builds run on a worker thread.
			Thread thread = new Thread(delegate()
			{
				try
				{
					Write(input, title);
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// Join blocks the caller until Write ends, which keeps Publish synchronous for its
			// callers.
			thread.Join();

			// A missing WPF assembly (FileNotFoundException) passes through unchanged, as in PdfOutput.
			if (error is IOException && !(error is FileNotFoundException))
			{
				throw new InvalidOperationException("TechWriter was unable to create the XPS output file due to the following system error:\n\n" + error.Message + "\n\nThis problem is usually caused by having the document open in your XPS viewer. Please close your XPS viewer and try the build again.");
			}
			else if (error != null)
			{
				throw error;
			}
		}

		private void Write(string input, string title)
		{
			XmlDocument xdoc = new XmlDocument();
			xdoc.Load(input);

			FlowDocument document = new FlowDocument();
			document.FontFamily = new FontFamily("Helvetica");
			document.FontSize = 12;
			// WPF units are 1/96 inch, so 72 gives margins of 0.75 inch on every side.
			document.PagePadding = new Thickness(72);

			Paragraph cover = new Paragraph(new Run(title));
			cover.FontSize = 26;
			cover.FontWeight = FontWeights.Bold;
			cover.TextAlignment = TextAlignment.Center;
			cover.Margin = new Thickness(0, 200, 0, 0);
			document.Blocks.Add(cover);

			// Only sections directly under the article start at depth 0; deeper topics are reached
			// through RenderBody.
			foreach (XmlNode topic in xdoc.SelectNodes("d:article/d:section", this.mNsMgr))
			{
				RenderTopic(document.Blocks, topic, 0);
			}

			string path = Path.Combine(this.OutputFolder, this.FileName);
			// Deleting first means the package is created new rather than opened with its old
			// parts. A file held open by a viewer makes this throw an IOException, which Publish
			// turns into its explanatory message.
			if (File.Exists(path))
			{
				File.Delete(path);
			}

			using (XpsDocument xps = new XpsDocument(path, FileAccess.ReadWrite))
			{
				XpsDocument.CreateXpsDocumentWriter(xps).Write(((IDocumentPaginatorSource)document).DocumentPaginator);
			}
		}

		private void RenderTopic(BlockCollection blocks, XmlNode topic, int depth)
		{
			Paragraph heading = new Paragraph(new Run(Text(topic, "d:title")));
			// Depth 0 gives 20, depth 1 gives 18 and depth 2 gives 16; from depth 4 on the size
			// stays at 12.
			heading.FontSize = Math.Max(20 - 2 * depth, 12);
			heading.FontWeight = FontWeights.Bold;
			// Every top-level topic starts a page.
			heading.BreakPageBefore = depth == 0;
			blocks.Add(heading);
			// All children are passed, including d:title, but "title" matches no case in
			// RenderBody, so the heading is not written twice.
			RenderBody(blocks, topic.ChildNodes, depth);

			// Because nested topics are rendered inside their parent's body, a nested topic's
			// notice comes before the notice of its parent.
			if (this.mLicense.LicenseType == LicenseType.Trial)
			{
				Paragraph notice = new Paragraph(new Run("This document was created with the trial version of TechWriter.  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options."));
				notice.FontStyle = FontStyles.Italic;
				blocks.Add(notice);
			}
		}

		private void RenderBody(BlockCollection blocks, XmlNodeList nodes, int depth)
		{
			foreach (XmlNode node in nodes)
			{
				// Created for every child node but added only in the text cases. Inline markup is
				// flattened through InnerText, and text or whitespace nodes match no case, so they
				// are dropped.
				Paragraph paragraph = new Paragraph(new Run(node.InnerText));
				switch (node.LocalName)
				{
					case "section":
						XmlAttribute role = node.Attributes["role"];
						// Only these two roles open a nested topic one level deeper; any other
						// section is inline and keeps the current depth.
						if (role != null && (role.Value == "topic" || role.Value == "inline-topic"))
						{
							RenderTopic(blocks, node, depth + 1);
							break;
						}

						// Inline sections show their title, if any, as a subheading.
						if (node.SelectSingleNode("d:title", this.mNsMgr) != null)
						{
							Paragraph subheading = new Paragraph(new Run(Text(node, "d:title")));
							subheading.FontWeight = FontWeights.Bold;
							blocks.Add(subheading);
						}
						// The recursion stays at the same depth, and the section's own d:title
						// child is again skipped.
						RenderBody(blocks, node.ChildNodes, depth);
						break;
					case "para":
					case "simpara":
					case "link":
					case "emphasis":
					case "errortext":
					case "bridgehead":
						blocks.Add(paragraph);
						break;
					case "programlisting":
						paragraph.FontFamily = new FontFamily("Courier New");
						blocks.Add(paragraph);
						break;
					case "itemizedlist":
					case "orderedlist":
					case "simplelist":
						List list = new List();
						// Ordered lists are numbered, while itemized and simple lists get bullets.
						list.MarkerStyle = node.LocalName == "orderedlist" ? TextMarkerStyle.Decimal : TextMarkerStyle.Disc;
						// The union returns listitem and member children in document order, and
						// each item is flattened into a single paragraph.
						foreach (XmlNode item in node.SelectNodes("d:listitem|d:member", this.mNsMgr))
						{
							list.ListItems.Add(new ListItem(new Paragraph(new Run(item.InnerText))));
						}
						blocks.Add(list);
						break;
					case "variablelist":
						foreach (XmlNode entry in node.SelectNodes("d:varlistentry", this.mNsMgr))
						{
							Paragraph term = new Paragraph(new Run(Text(entry, "d:term")));
							term.FontWeight = FontWeights.Bold;
							blocks.Add(term);
							Paragraph definition = new Paragraph(new Run(Text(entry, "d:listitem")));
							definition.Margin = new Thickness(24, 0, 0, 12);
							blocks.Add(definition);
						}
						break;
					case "informaltable":
						blocks.Add(RenderTable(node));
						break;
					case "mediaobject":
						// Takes the first imagedata anywhere below the node whose role is not
						// "online". Stretch.None keeps the picture at its natural size.
						XmlNode image = node.SelectSingleNode("(.//d:imagedata[not(@role = 'online')])[1]", this.mNsMgr);
						if (image != null)
						{
							System.Windows.Controls.Image picture = new System.Windows.Controls.Image();
							picture.Source = new BitmapImage(new Uri(Path.Combine(this.mImageFolder, image.Attributes["fileref"].Value)));
							picture.Stretch = Stretch.None;
							blocks.Add(new BlockUIContainer(picture));
						}
						break;
				}
			}
		}

		private Table RenderTable(XmlNode tableNode)
		{
			Table table = new Table();
			table.CellSpacing = 0;
			table.FontSize = 10;

			// Column widths are percentages, e.g. "30%", which become proportional star widths.
			foreach (XmlNode column in tableNode.SelectNodes("d:col", this.mNsMgr))
			{
				string width = column.Attributes["width"].Value;
				TableColumn tableColumn = new TableColumn();
				tableColumn.Width = new GridLength(Convert.ToDouble(width.TrimEnd('%')), GridUnitType.Star);
				table.Columns.Add(tableColumn);
			}

			TableRowGroup group = new TableRowGroup();
			table.RowGroups.Add(group);

			// Header and body rows go into one row group in document order; a row's parent element
			// decides whether it gets the header styling.
			foreach (XmlNode rowNode in tableNode.SelectNodes("d:thead/d:tr|d:tbody/d:tr", this.mNsMgr))
			{
				TableRow row = new TableRow();
				if (rowNode.ParentNode.LocalName == "thead")
				{
					row.Background = Brushes.LightGray;
					row.FontWeight = FontWeights.Bold;
				}

				foreach (XmlNode cellNode in rowNode.SelectNodes("d:th|d:td", this.mNsMgr))
				{
					TableCell cell = new TableCell(new Paragraph(new Run(cellNode.InnerText)));
					cell.BorderBrush = Brushes.Black;
					cell.BorderThickness = new Thickness(0.5);
					cell.Padding = new Thickness(3);
					row.Cells.Add(cell);
				}

				group.Rows.Add(row);
			}

			return table;
		}

		private string Text(XmlNode node, string xpath)
		{
			XmlNode child = node.SelectSingleNode(xpath, this.mNsMgr);
			// A missing child gives an empty string, so headings, terms and definitions are simply
			// left blank.
			return child != null ? child.InnerText : "";
		}
	}
}
