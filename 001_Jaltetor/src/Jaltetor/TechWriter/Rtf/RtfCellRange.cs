using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// A set of table cells (a row, or one cell of it); writes go to every cell of the range.
	/// </summary>
	public class RtfCellRange
	{
		internal class Cell
		{
			public StringBuilder Text = new StringBuilder();
			public Color Background = Color.Empty;
		}

		internal List<Cell> Cells;

		internal RtfCellRange(List<Cell> cells)
		{
			Cells = cells;
		}

		public RtfCellRange this[int column]
		{
			get { return new RtfCellRange(new List<Cell> { Cells[column] }); }
		}

		public void Write(string text)
		{
			Cells.ForEach(c => c.Text.Append(RtfDocument.Escape(text)));
		}

		/// <summary>
		/// Puts a JPEG or PNG picture, scaled to the given percentage of its size.
		/// </summary>
		public void PutImage(string path, int scale)
		{
			string picture = RtfDocument.Picture(path, scale);
			Cells.ForEach(c => c.Text.Append(picture));
		}

		public void SetBackgroundColor(Color color)
		{
			Cells.ForEach(c => c.Background = color);
		}
	}
}
