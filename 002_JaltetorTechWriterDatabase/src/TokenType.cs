namespace Jaltetor.TechWriter.Database
{
	/// <summary>Kind of token represented in a token.</summary>
	public enum TokenType
	{
		/// <summary>Unknown token.</summary>
		Unknown,
		/// <summary>Comment.</summary>
		Comment,
		/// <summary>Keyword.</summary>
		Keyword,
		/// <summary>Identifier.</summary>
		Identifier,
		/// <summary>Quoted identifier.</summary>
		QuotedIdentifier,
		/// <summary>String token.</summary>
		String,
		/// <summary>Numeric constant token.</summary>
		Number,
		/// <summary>Whitespace token.</summary>
		WhiteSpace,
		/// <summary>New line token.</summary>
		NewLine,
		/// <summary>Indicates the termination of a statement.</summary>
		Terminator,
	}
}
