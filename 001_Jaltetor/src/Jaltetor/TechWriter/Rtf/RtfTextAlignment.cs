namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// Horizontal alignment of paragraph text.
	/// </summary>
	public enum RtfTextAlignment
	{
		Left,
		Center,
		Right,
		Justify
	}
}
