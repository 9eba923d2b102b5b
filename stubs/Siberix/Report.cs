// Stand-in for Siberix Report Writer's Report (commercial PDF report engine). It reads the layout
// XML that TechWriter's GeneratePdf.xslt writes and draws it with PDFsharp. The layout format:
//   <report> holds <header>/<footer> (children <left>, <center>, <right>: text, <page/> for the
//   page number and <pages/> for the page count, as in <p>, <li> and <td>, which also take <sup>, <sub>, <b> and <i>),
//   <watermark src="image">text</watermark> (drawn on every page),
//   <cover> (<top>, <middle>, <bottom> blocks on a page of its own) and the blocks:
//   <h level="1-4" id="" bookmark="true">, <p indent="n" ref="heading id" style="bold|error">
//   (ref puts the page of that heading at the right edge), <code> (newlines kept),
//   <li label="" indent="n">, <img src="">, <break/> (new page) and
//   <table><col width="percent"/><tr head="true"><td><img src=""/>text</td></tr></table>.
//   <style name="" font-family="" font-size="12pt" font-style="italic" font-weight="bold" color="#AA0000"/>
//   sets the font and colour of a named style: h takes "Heading" and its level (or its class),
//   p, li and td "Normal", code "CodeListing", a head row "TableHeading", the bands "Header"/"Footer".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Siberix.Report
{
	public class Report
	{
		const double Margin = 50, Pad = 3;
		static readonly string FontFolder = "/usr/share/fonts/truetype/dejavu/";
		XmlDocument mLayout;
		PdfDocument mPdf;
		XGraphics mG;
		double mY;
		int mPageCount;
		readonly List<XGraphics> mPages = new List<XGraphics>();
		readonly Dictionary<string, int> mTargets = new Dictionary<string, int>();
		readonly List<Tuple<XGraphics, double, string>> mRefs = new List<Tuple<XGraphics, double, string>>();
		readonly PdfOutline[] mOutlines = new PdfOutline[6];

		static Report()
		{
			GlobalFontSettings.FontResolver = new DejaVuFontResolver();
		}

		public void Load(string fileName)
		{
			mLayout = new XmlDocument();
			mLayout.Load(fileName);
		}

		public void Publish(string fileName, FileFormat format)
		{
			mPdf = new PdfDocument();
			XmlElement root = mLayout.DocumentElement;
			XmlNode cover = root.SelectSingleNode("cover");
			NewPage();
			if (cover != null)
			{
				double[] at = { Margin, Bottom * 0.4, Bottom * 0.75 };
				string[] parts = { "top", "middle", "bottom" };
				for (int i = 0; i < 3; i++)
				{
					mY = Math.Max(mY, at[i]);
					Blocks(cover.SelectSingleNode(parts[i]));
				}
				NewPage();
			}
			Blocks(root);
			for (int n = 0; n < mPages.Count; n++)
			{
				Band(mPages[n], root.SelectSingleNode("header"), Margin / 2, n + 1, Style("Header", 8, false));
				Band(mPages[n], root.SelectSingleNode("footer"), Bottom + Margin / 2 - 8, n + 1, Style("Footer", 8, false));
			}
			foreach (Tuple<XGraphics, double, string> pageRef in mRefs)
			{
				int page;
				mTargets.TryGetValue(pageRef.Item3, out page);
				pageRef.Item1.DrawString(page.ToString(), Font(9, XFontStyleEx.Regular), XBrushes.Black, new XRect(Margin, pageRef.Item2, Width, 12), XStringFormats.TopRight);
			}
			mPages.ForEach(g => g.Dispose());
			// Page count fields take the count of a first layout, and the report is laid out again with it.
			if (mPageCount == 0 && mLayout.SelectSingleNode("//pages") != null)
			{
				mPageCount = mPages.Count;
				mPages.Clear();
				mRefs.Clear();
				Publish(fileName, format);
				return;
			}
			mPdf.Save(fileName);
		}

		double Width { get { return mPdf.Pages[0].Width.Point - 2 * Margin; } }

		double Bottom { get { return mPdf.Pages[0].Height.Point - Margin; } }

		static XFont Font(double size, XFontStyleEx style, string family = "DejaVu Sans")
		{
			return new XFont(family, size, style);
		}

		/// <summary>
		/// The font and colour of the named style, over the given defaults.
		/// </summary>
		(XFont, XBrush) Style(string name, double size, bool bold, string family = "DejaVu Sans")
		{
			XmlElement style = (XmlElement)mLayout.DocumentElement.SelectSingleNode("style[@name = '" + name + "']") ?? mLayout.CreateElement("style");
			if (style.HasAttribute("font-family"))
				family = style.GetAttribute("font-family");
			if (style.HasAttribute("font-size"))
				size = double.Parse(style.GetAttribute("font-size").Replace("pt", ""), System.Globalization.CultureInfo.InvariantCulture);
			if (style.HasAttribute("font-weight"))
				bold = style.GetAttribute("font-weight") == "bold";
			XFontStyleEx fontStyle = (bold ? XFontStyleEx.Bold : 0) | (style.GetAttribute("font-style") == "italic" ? XFontStyleEx.Italic : 0);
			XBrush brush = style.HasAttribute("color") ? new XSolidBrush(XColor.FromArgb(System.Drawing.ColorTranslator.FromHtml(style.GetAttribute("color")).ToArgb())) : XBrushes.Black;
			return (Font(size, fontStyle, family), brush);
		}

		void NewPage()
		{
			mG = XGraphics.FromPdfPage(mPdf.AddPage());
			mPages.Add(mG);
			mY = Margin;
			XmlNode watermark = mLayout.DocumentElement.SelectSingleNode("watermark");
			if (watermark != null)
			{
				XImage image = Picture(watermark.Attributes["src"].Value);
				mG.DrawImage(image, Margin, Margin, Width, Bottom - Margin);
				mG.DrawString(watermark.InnerText, Font(36, XFontStyleEx.Bold), new XSolidBrush(XColor.FromArgb(60, 128, 128, 128)), new XRect(0, 0, mG.PageSize.Width, mG.PageSize.Height), XStringFormats.Center);
			}
		}

		void Need(double height)
		{
			if (mY + height > Bottom && mY > Margin)
				NewPage();
		}

		void Blocks(XmlNode parent)
		{
			foreach (XmlElement e in parent.ChildNodes.OfType<XmlElement>())
			{
				double indent = 18 * Number(e, "indent");
				switch (e.Name)
				{
					case "h":
						int level = Math.Min(Math.Max((int)Number(e, "level"), 1), 4);
						(XFont font, XBrush brush) = Style(e.HasAttribute("class") ? e.GetAttribute("class") : "Heading" + level, new[] { 18, 15, 13, 11 }[level - 1], true);
						mY += 8;
						Need(font.Height * 3);
						if (e.HasAttribute("id"))
							mTargets[e.GetAttribute("id")] = mPages.Count;
						if (e.GetAttribute("bookmark") == "true")
						{
							PdfOutline parentOutline = level > 1 ? mOutlines[level - 1] : null;
							mOutlines[level] = (parentOutline != null ? parentOutline.Outlines : mPdf.Outlines).Add(e.InnerText, mG.PdfPage, true);
						}
						Text(e.InnerText, font, brush, 0, Width);
						mY += 4;
						break;
					case "p":
						(XFont pFont, XBrush pBrush) = Style("Normal", 10, e.GetAttribute("style") == "bold");
						if (e.HasAttribute("ref"))
						{
							Need(pFont.Height);
							mRefs.Add(Tuple.Create(mG, mY, e.GetAttribute("ref")));
						}
						Text(Content(e, mPages.Count), pFont, e.GetAttribute("style") == "error" ? XBrushes.Red : pBrush, indent, Width - indent - (e.HasAttribute("ref") ? 30 : 0));
						mY += 4;
						break;
					case "code":
						(XFont code, XBrush codeBrush) = Style("CodeListing", 9, false, "DejaVu Sans Mono");
						Text(e.InnerText, code, codeBrush, indent + 10, Width - indent - 10);
						mY += 4;
						break;
					case "li":
						(XFont liFont, XBrush liBrush) = Style("Normal", 10, false);
						Need(liFont.Height);
						mG.DrawString(e.GetAttribute("label"), liFont, liBrush, Margin + indent, mY, XStringFormats.TopLeft);
						Text(Content(e, mPages.Count), liFont, liBrush, indent + 18, Width - indent - 18);
						mY += 2;
						break;
					case "img":
						XImage image = Picture(e.GetAttribute("src"));
						Need(image.PointHeight);
						mG.DrawImage(image, Margin + indent, mY, Math.Min(image.PointWidth, Width), image.PointHeight * Math.Min(1, Width / image.PointWidth));
						mY += image.PointHeight + 4;
						break;
					case "table":
						Table(e);
						break;
					case "break":
						NewPage();
						break;
				}
			}
		}

		static double Number(XmlElement e, string name)
		{
			return e.HasAttribute(name) ? double.Parse(e.GetAttribute(name), System.Globalization.CultureInfo.InvariantCulture) : 0;
		}

		void Text(string text, XFont font, XBrush brush, double x, double width)
		{
			foreach (string line in Lines(text, font, width))
			{
				Need(font.Height);
				Draw(line, font, brush, Margin + x, mY);
				mY += font.Height;
			}
		}

		List<string> Lines(string text, XFont font, double width)
		{
			List<string> lines = new List<string>();
			foreach (string paragraph in text.Replace("\r", "").Split('\n'))
			{
				string line = "";
				foreach (string word in paragraph.Split(' '))
				{
					string next = line.Length == 0 ? word : line + " " + word;
					if (line.Length > 0 && mG.MeasureString(Plain(next), font).Width > width)
					{
						lines.Add(line);
						// A run still open at the line's end goes on in the next line.
						char open = line.LastOrDefault(c => c <= '\u0008');
						next = (open % 2 == 1 ? open.ToString() : "") + word;
					}
					line = next;
				}
				lines.Add(line);
			}
			return lines;
		}

		void Table(XmlElement table)
		{
			XmlNodeList rows = table.SelectNodes("tr");
			List<double> widths = table.SelectNodes("col").Cast<XmlElement>().Select(c => Width * Number(c, "width") / 100).ToList();
			if (widths.Count == 0 && rows.Count > 0)
				widths = Enumerable.Repeat(Width / rows[0].SelectNodes("td").Count, rows[0].SelectNodes("td").Count).ToList();
			(XFont font, XBrush normal) = Style("Normal", 9, false);
			(XFont bold, XBrush heading) = Style("TableHeading", 9, true);
			mY += 4;
			foreach (XmlElement row in rows)
			{
				XmlNodeList cells = row.SelectNodes("td");
				bool head = row.GetAttribute("head") == "true";
				XFont cellFont = head ? bold : font;
				double height = 0;
				for (int i = 0; i < cells.Count && i < widths.Count; i++)
				{
					double images = cells[i].SelectNodes("img").Cast<XmlElement>().Sum(img => Picture(img.GetAttribute("src")).PointHeight);
					height = Math.Max(height, images + Lines(Content(cells[i], mPages.Count), cellFont, widths[i] - 2 * Pad).Count * cellFont.Height + 2 * Pad);
				}
				Need(height);
				double x = Margin;
				for (int i = 0; i < cells.Count && i < widths.Count; i++)
				{
					if (head)
						mG.DrawRectangle(XBrushes.LightGray, x, mY, widths[i], height);
					mG.DrawRectangle(new XPen(XColors.Black, 0.5), x, mY, widths[i], height);
					double y = mY + Pad;
					foreach (XmlElement img in cells[i].SelectNodes("img"))
					{
						XImage image = Picture(img.GetAttribute("src"));
						mG.DrawImage(image, x + Pad, y, image.PointWidth, image.PointHeight);
						y += image.PointHeight;
					}
					XBrush brush = ((XmlElement)cells[i]).GetAttribute("style") == "error" ? XBrushes.Red : head ? heading : normal;
					foreach (string line in Lines(Content(cells[i], mPages.Count), cellFont, widths[i] - 2 * Pad))
					{
						Draw(line, cellFont, brush, x + Pad, y);
						y += cellFont.Height;
					}
					x += widths[i];
				}
				mY += height;
			}
			mY += 6;
		}

		/// <summary>
		/// Any image System.Drawing reads (GIF too) is handed to PDFsharp as PNG.
		/// </summary>
		static XImage Picture(string path)
		{
			MemoryStream png = new MemoryStream();
			using (System.Drawing.Image image = System.Drawing.Image.FromFile(path))
				image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
			png.Position = 0;
			return XImage.FromStream(png);
		}

		/// <summary>The element's text, with the page number and the page count in place of its page and pages elements, and
		/// its sup, sub, b and i runs between the marks \u0001 and \u0002, \u0003 and \u0004, \u0005 and \u0006, \u0007 and \u0008.</summary>
		string Content(XmlNode e, int page)
		{
			return string.Concat(e.ChildNodes.Cast<XmlNode>().Select(n => n.Name == "page" ? page.ToString() : n.Name == "pages" ? mPageCount.ToString()
				: n.Name == "sup" ? "\u0001" + n.InnerText + "\u0002" : n.Name == "sub" ? "\u0003" + n.InnerText + "\u0004"
				: n.Name == "b" ? "\u0005" + Content(n, page) + "\u0006" : n.Name == "i" ? "\u0007" + Content(n, page) + "\u0008" : n.InnerText));
		}

		static string Plain(string text)
		{
			return new string(text.Where(c => c > '\u0008').ToArray());
		}

		/// <summary>Draws a line of Content, its sup runs raised and its sub runs lowered in a smaller font, its b and i runs in
		/// the bold and the italic font.</summary>
		void Draw(string line, XFont font, XBrush brush, double x, double y)
		{
			XFont small = line.Any(c => c <= '\u0004') ? new XFont(font.FontFamily.Name, font.Size * 0.7, font.Style) : null;
			char mark = '\u0000';
			for (int start = 0, i = 0; i <= line.Length; i++)
			{
				if (i < line.Length && line[i] > '\u0008')
					continue;
				string run = line.Substring(start, i - start);
				XFont runFont = mark == '\u0001' || mark == '\u0003' ? small : mark == '\u0005' || mark == '\u0007'
					? new XFont(font.FontFamily.Name, font.Size, font.Style | (mark == '\u0005' ? XFontStyleEx.Bold : XFontStyleEx.Italic)) : font;
				if (run.Length > 0)
					mG.DrawString(run, runFont, brush, x, y + (mark == '\u0001' ? -font.Size * 0.2 : mark == '\u0003' ? font.Size * 0.4 : 0), XStringFormats.TopLeft);
				x += mG.MeasureString(run, runFont).Width;
				mark = i < line.Length ? line[i] : mark;
				start = i + 1;
			}
		}

		void Band(XGraphics g, XmlNode band, double y, int page, (XFont, XBrush) style)
		{
			if (band == null)
				return;
			string[] parts = { "left", "center", "right" };
			XStringFormat[] formats = { XStringFormats.TopLeft, XStringFormats.TopCenter, XStringFormats.TopRight };
			for (int i = 0; i < 3; i++)
			{
				XmlNode part = band.SelectSingleNode(parts[i]);
				if (part == null)
					continue;
				g.DrawString(Plain(Content(part, page)), style.Item1, style.Item2, new XRect(Margin, y, g.PageSize.Width - 2 * Margin, 10), formats[i]);
			}
		}

		/// <summary>
		/// Resolves every family to Debian's DejaVu fonts (package fonts-dejavu-core): the
		/// monospaced family for names holding "Mono" or "Courier", DejaVu Sans otherwise.
		/// </summary>
		class DejaVuFontResolver : IFontResolver
		{
			public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
			{
				string face = familyName.Contains("Mono") || familyName.Contains("Courier") ? "DejaVuSansMono" : "DejaVuSans";
				return new FontResolverInfo(face + (bold || italic ? "-" : "") + (bold ? "Bold" : "") + (italic ? "Oblique" : ""));
			}

			public byte[] GetFont(string faceName)
			{
				return File.ReadAllBytes(FontFolder + faceName + ".ttf");
			}
		}
	}
}
