using System.Drawing;

namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// Width (percent of the table) and content alignment of one table column.
	/// </summary>
	public class RtfTableColumn
	{
		public int Width;
		internal string Vertical = "\\clvertalt";
		internal string Horizontal = "ql";

		public void SetContentAlignment(ContentAlignment alignment)
		{
			string name = alignment.ToString();
			Vertical = name.StartsWith("Middle") ? "\\clvertalc" : name.StartsWith("Bottom") ? "\\clvertalb" : "\\clvertalt";
			Horizontal = name.EndsWith("Center") ? "qc" : name.EndsWith("Right") ? "qr" : "ql";
		}
	}
}
