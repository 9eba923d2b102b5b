namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// Paper size of an RtfDocument.
	/// </summary>
	public enum RtfDocumentFormat
	{
		/// <summary>
		/// US Letter, 8.5 x 11 inches.
		/// </summary>
		Letter_8_5x11
	}
}
