using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// A table whose cells are filled in any order and written to the document by SaveToDocument.
	/// Column widths are percentages of the width given there.
	/// </summary>
	public class RtfTable
	{
		private RtfDocument mDocument;
		private Font mFont;
		private Color mColor;
		private int mPadding;
		private string mBorders = "";
		public RtfTableColumn[] Columns;
		public RtfCellRange[] Rows;

		internal RtfTable(RtfDocument document, Font font, Color color, int rows, int columns, int padding)
		{
			mDocument = document;
			mFont = font;
			mColor = color;
			mPadding = padding;
			Columns = new RtfTableColumn[columns];
			for (int i = 0; i < columns; i++)
			{
				Columns[i] = new RtfTableColumn();
			}
			Rows = new RtfCellRange[rows];
			for (int r = 0; r < rows; r++)
			{
				List<RtfCellRange.Cell> cells = new List<RtfCellRange.Cell>();
				for (int i = 0; i < columns; i++)
				{
					cells.Add(new RtfCellRange.Cell());
				}
				Rows[r] = new RtfCellRange(cells);
			}
		}

		/// <summary>
		/// Gives every cell the chosen sides of a single border of the colour and width (points).
		/// </summary>
		public void SetBorders(Color color, int width, bool left, bool top, bool right, bool bottom)
		{
			string border = string.Format("\\brdrs\\brdrw{0}\\brdrcf{1}", width * 15, mDocument.AddColorAndGetID(color));
			mBorders = (left ? "\\clbrdrl" + border : "") + (top ? "\\clbrdrt" + border : "") + (right ? "\\clbrdrr" + border : "") + (bottom ? "\\clbrdrb" + border : "");
		}

		/// <summary>
		/// Writes the table, width twips wide, indented by left twips.
		/// </summary>
		public void SaveToDocument(int width, int left)
		{
			string font = mDocument.FontWords(mFont) + "\\cf" + mDocument.AddColorAndGetID(mColor) + " ";
			StringBuilder rtf = new StringBuilder("\\pard\r\n");
			foreach (RtfCellRange row in Rows)
			{
				rtf.AppendFormat("\\trowd\\trgaph{0}\\trleft{1}", mPadding, left);
				int edge = left;
				for (int i = 0; i < Columns.Length; i++)
				{
					RtfCellRange.Cell cell = row.Cells[i];
					if (cell.Background != Color.Empty)
						rtf.Append("\\clcbpat").Append(mDocument.AddColorAndGetID(cell.Background));
					edge += width * Columns[i].Width / 100;
					rtf.Append(Columns[i].Vertical).Append(mBorders).Append("\\cellx").Append(edge);
				}
				rtf.Append("\r\n");
				for (int i = 0; i < Columns.Length; i++)
				{
					rtf.Append("\\pard\\intbl\\").Append(Columns[i].Horizontal).Append(font).Append(row.Cells[i].Text).Append("\\cell\r\n");
				}
				rtf.Append("\\row\r\n");
			}
			mDocument.Append(rtf.Append("\\pard\r\n").ToString());
		}
	}
}
