using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// Writes an RTF document sequentially: text, control words, headers, footers and tables are
	/// appended to the body, and SaveToFile adds the font, colour and style tables in front.
	/// </summary>
	public class RtfDocument
	{
		private StringBuilder mBody = new StringBuilder();
		private List<string> mFonts = new List<string>();
		private List<Color> mColors = new List<Color>();
		private RtfTextAlignment mAlignment = RtfTextAlignment.Left;

		public RtfDocument(RtfDocumentFormat format)
		{
		}

		public RtfTextAlignment CurrentAlignment
		{
			get { return mAlignment; }
			set
			{
				mAlignment = value;
				WriteControlWord(AlignmentWord(value));
			}
		}

		public void SetTextAlignment(RtfTextAlignment alignment)
		{
			CurrentAlignment = alignment;
		}

		public void SetFont(Font font)
		{
			mBody.Append(FontWords(font));
		}

		public void WriteControlWord(string word)
		{
			mBody.Append('\\').Append(word).Append(' ');
		}

		public void Write(string text)
		{
			mBody.Append(Escape(text));
		}

		public void WriteLine()
		{
			mBody.Append("\\par\r\n");
		}

		public void WriteLine(string text)
		{
			Write(text);
			WriteLine();
		}

		/// <summary>
		/// Sets the left indent, in twips, of this and the following paragraphs.
		/// </summary>
		public void SetParagraph(int indent)
		{
			WriteControlWord("li" + indent);
		}

		/// <summary>
		/// Breaks the page; paragraph formatting restarts, so the paragraph after the break takes
		/// only the settings written after this call.
		/// </summary>
		public void NewPage()
		{
			mBody.Append("\\pard\\page ");
		}

		public void HeaderStart()
		{
			mBody.Append("{\\header\\pard\\plain ");
		}

		public void HeaderEnd()
		{
			mBody.Append("\\par}\r\n");
		}

		public void FooterStart()
		{
			mBody.Append("{\\footer\\pard\\plain ");
		}

		public void FooterEnd()
		{
			HeaderEnd();
		}

		/// <summary>
		/// Returns the colour-table index of the colour, adding it on first use (index 0 is the
		/// automatic colour).
		/// </summary>
		public int AddColorAndGetID(Color color)
		{
			int index = mColors.FindIndex(c => c.ToArgb() == color.ToArgb());
			if (index < 0)
			{
				mColors.Add(color);
				index = mColors.Count - 1;
			}
			return index + 1;
		}

		public RtfTable NewTable(Font font, Color color, int rows, int columns, int padding)
		{
			return new RtfTable(this, font, color, rows, columns, padding);
		}

		internal void Append(string rtf)
		{
			mBody.Append(rtf);
		}

		internal string FontWords(Font font)
		{
			string name = font.OriginalFontName ?? font.Name;
			if (!mFonts.Contains(name))
			{
				mFonts.Add(name);
			}
			return string.Format("\\plain\\f{0}\\fs{1}{2}{3} ", mFonts.IndexOf(name), (int)Math.Round(font.SizeInPoints * 2), font.Bold ? "\\b" : "", font.Italic ? "\\i" : "");
		}

		internal static string AlignmentWord(RtfTextAlignment alignment)
		{
			return alignment == RtfTextAlignment.Center ? "qc" : alignment == RtfTextAlignment.Right ? "qr" : alignment == RtfTextAlignment.Justify ? "qj" : "ql";
		}

		internal static string Escape(string text)
		{
			StringBuilder builder = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '\\' || c == '{' || c == '}')
					builder.Append('\\').Append(c);
				else if (c == '\n')
					builder.Append("\\line ");
				else if (c == '\t')
					builder.Append("\\tab ");
				else if (c > 127)
					builder.Append("\\u").Append((int)(short)c).Append('?');
				else if (c >= ' ')
					builder.Append(c);
			}
			return builder.ToString();
		}

		/// <summary>
		/// A JPEG or PNG picture group, its natural size scaled by the given percentage.
		/// </summary>
		internal static string Picture(string path, int scale)
		{
			byte[] data = File.ReadAllBytes(path);
			StringBuilder builder = new StringBuilder();
			using (Image image = Image.FromStream(new MemoryStream(data)))
			{
				builder.AppendFormat("{{\\pict\\{0}blip\\picw{1}\\pich{2}\\picwgoal{3}\\pichgoal{4}\\picscalex{5}\\picscaley{5}\r\n",
					path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "png" : "jpeg", image.Width, image.Height, image.Width * 15, image.Height * 15, scale);
			}
			foreach (byte b in data)
			{
				builder.Append(b.ToString("x2"));
			}
			return builder.Append("}").ToString();
		}

		public void SaveToFile(string path)
		{
			StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl");
			for (int i = 0; i < mFonts.Count; i++)
			{
				rtf.AppendFormat("{{\\f{0}\\fswiss {1};}}", i, mFonts[i]);
			}
			rtf.Append("}\r\n{\\colortbl;");
			foreach (Color color in mColors)
			{
				rtf.AppendFormat("\\red{0}\\green{1}\\blue{2};", color.R, color.G, color.B);
			}
			// s1 is body text, s2 a section heading and s3 onwards the topic headings by depth.
			rtf.Append("}\r\n{\\stylesheet{\\s1 Normal;}{\\s2 Section Heading;}");
			for (int level = 0; level < 9; level++)
			{
				rtf.AppendFormat("{{\\s{0}\\outlinelevel{1} heading {2};}}", level + 3, level, level + 1);
			}
			rtf.Append("}\r\n\\paperw12240\\paperh15840\\margl900\\margr900\\margt1080\\margb1080\r\n");
			rtf.Append(mBody).Append("}");
			File.WriteAllText(path, rtf.ToString(), Encoding.ASCII);
		}
	}
}
