namespace Jaltetor.TechWriter.Database
{
	/// <summary>Type of topic that can be built from a database layout.</summary>
	public enum DatabaseLayoutTopic
	{
		/// <summary>None.</summary>
		None,

		/// <summary>Overview of all database objects.</summary>
		Overview,

		/// <summary>Overview of all table.</summary>
		TableSummary,
		/// <summary>Details of a specific table.</summary>
		Table,

		/// <summary>Overview of all views.</summary>
		ViewSummary,
		/// <summary>Details of a specific view.</summary>
		View,

		/// <summary>Overview of all functions.</summary>
		FunctionSummary,
		/// <summary>Details of a specific function.</summary>
		Function,

		/// <summary>Overview of all procedures.</summary>
		ProcedureSummary,
		/// <summary>Details of a specific procedure.</summary>
		Procedure,

		/// <summary>Overview of all queries.</summary>
		QuerySummary,
		/// <summary>Details of a specific query.</summary>
		Query,

		/// <summary>Overview of all forms.</summary>
		FormSummary,
		/// <summary>Details of a specific form.</summary>
		Form,

		/// <summary>Overview of all reports.</summary>
		ReportSummary,
		/// <summary>Details of a specific report.</summary>
		Report,

		/// <summary>Overview of all macros.</summary>
		MacroSummary,
		/// <summary>Details of a specific macro.</summary>
		Macro,

		/// <summary>Overview of all modules.</summary>
		ModuleSummary,
		/// <summary>Details of a specific module.</summary>
		Module
	}
}
