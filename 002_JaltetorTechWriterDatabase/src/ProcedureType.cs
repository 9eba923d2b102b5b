namespace Jaltetor.TechWriter.Database
{
	/// <summary>Type of stored procedure.</summary>
	public enum ProcedureType
	{
		/// <summary>Not identified.</summary>
		None,
		/// <summary>Standard procedure.</summary>
		Procedure,
		/// <summary>Procedure that returns a value.</summary>
		Function
	}
}
