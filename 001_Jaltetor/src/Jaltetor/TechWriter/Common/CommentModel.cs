namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// How the comments of a source are written. The names are stored in projects and in exported
	/// annotation files, so they must not change. Undefined and NotSpecified mean Unknown, and HTML
	/// means Html.
	/// </summary>
	public enum CommentModel
	{
		Unknown,
		PlainText,
		Html,
		HtmlEncoded,
		JavaDoc,
		JavaDocEncoded,
		XmlComments,
		XHTML,
		HtmlDoc,
		VC,
		Inline,
		LocationNotes,
		Undefined = Unknown,
		NotSpecified = Unknown,
		HTML = Html
	}
}
