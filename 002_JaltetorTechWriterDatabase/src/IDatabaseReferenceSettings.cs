namespace Jaltetor.TechWriter.Database
{
	/// <summary>Interface defining information used when generating a database reference document.</summary>
	public interface IDatabaseReferenceSettings
	{
		/// <summary>Indicates whether to include comments for database objects.</summary>
		bool IncludeDatabaseComments { get; set; }

		/// <summary>Indicates whether to include remarks for database objects.</summary>
		bool IncludeDatabaseRemarks { get; set; }

		/// <summary>Indicates whether to include the database comments.</summary>
		int IncludeDatabaseCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the database remarks.</summary>
		int IncludeDatabaseRemarksOrder { get; set; }

		/// <summary>Indicates whether to include column comments for database objects.</summary>
		bool IncludeColumnComments { get; set; }

		/// <summary>Indicates whether to include index comments for database objects.</summary>
		bool IncludeIndexComments { get; set; }

		/// <summary>Indicates whether to include the column comments.</summary>
		int IncludeColumnCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the index comments.</summary>
		int IncludeIndexCommentsOrder { get; set; }

		/// <summary>Indicates whether to include check constraint comments for database objects.</summary>
		bool IncludeCheckConstraintComments { get; set; }

		/// <summary>Indicates whether to include foriegn key comments for database objects.</summary>
		bool IncludeForeignKeyComments { get; set; }

		/// <summary>Indicates whether to include table comments for database objects.</summary>
		bool IncludeTableComments { get; set; }

		/// <summary>Indicates whether to include view comments for database objects.</summary>
		bool IncludeViewComments { get; set; }

		/// <summary>Indicates whether to include view remarks for database objects.</summary>
		bool IncludeViewRemarks { get; set; }

		/// <summary>Indicates whether to include the list of views for tables.</summary>
		bool IncludeTableViews { get; set; }

		/// <summary>Indicates whether to include the check constraint comments.</summary>
		int IncludeCheckConstraintCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the foriegn key comments.</summary>
		int IncludeForeignKeyCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the table comments.</summary>
		int IncludeTableCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the view comments.</summary>
		int IncludeViewCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the view remarks.</summary>
		int IncludeViewRemarksOrder { get; set; }

		/// <summary>Indicates whether to include the list of views for tables.</summary>
		int IncludeTableViewsOrder { get; set; }

		/// <summary>Indicates whether to include parameter comments for database objects.</summary>
		bool IncludeParameterComments { get; set; }

		/// <summary>Indicates whether to include the parameter comments.</summary>
		int IncludeParameterCommentsOrder { get; set; }

		/// <summary>Indicates whether to include constraints for database objects.</summary>
		bool IncludeConstraints { get; set; }

		/// <summary>Indicates whether to include the constraints.</summary>
		int IncludeConstraintsOrder { get; set; }

		/// <summary>Indicates whether to include table definition for database objects.</summary>
		bool IncludeTableDefinitions { get; set; }

		/// <summary>Indicates whether to include the table definition.</summary>
		int IncludeTableDefinitionsOrder { get; set; }

		/// <summary>Indicates whether to include procedure definition for database objects.</summary>
		bool IncludeProcedureDefinitions { get; set; }

		/// <summary>Indicates whether to include the procedure definition.</summary>
		int IncludeProcedureDefinitionsOrder { get; set; }

		/// <summary>Indicates whether to include procedure comments for database objects.</summary>
		bool IncludeProcedureComments { get; set; }

		/// <summary>Indicates whether to include the procedure comments.</summary>
		int IncludeProcedureCommentsOrder { get; set; }

		/// <summary>Indicates whether to include procedure remarks for database objects.</summary>
		bool IncludeProcedureRemarks { get; set; }

		/// <summary>Indicates whether to include the procedure remarks.</summary>
		int IncludeProcedureRemarksOrder { get; set; }

		/// <summary>Indicates whether to include indexes for database objects.</summary>
		bool IncludeIndexes { get; set; }

		/// <summary>Indicates whether to include the indexes.</summary>
		int IncludeIndexesOrder { get; set; }

		/// <summary>Indicates whether to include foriegn keys for database objects.</summary>
		bool IncludeForeignKeys { get; set; }

		/// <summary>Indicates whether to include the foriegn keys.</summary>
		int IncludeForeignKeysOrder { get; set; }

		/// <summary>Indicates whether to include remarks for database objects.</summary>
		bool IncludeTableRemarks { get; set; }

		/// <summary>Indicates whether to include the table remarks.</summary>
		int IncludeTableRemarksOrder { get; set; }

		/// <summary>Indicates whether to include record count for database objects.</summary>
		bool IncludeRecordCount { get; set; }

		/// <summary>Indicates whether to include the record count.</summary>
		int IncludeRecordCountOrder { get; set; }

		/// <summary>Indicates whether to include triggered by list for database objects.</summary>
		bool IncludeTableTriggers { get; set; }

		/// <summary>Indicates whether to include the triggered by list.</summary>
		int IncludeTableTriggersOrder { get; set; }

		/// <summary>Indicates whether to include columns for database objects.</summary>
		bool IncludeTableColumns { get; set; }

		/// <summary>Indicates whether to sort the table columns alphabetically.</summary>
		bool SortTableColumns { get; set; }

		/// <summary>Indicates whether to merge function topics with procedures.</summary>
		bool MergeFunctionTopics { get; set; }

		/// <summary>Indicates whether to merge procedure topics with functions.</summary>
		bool MergeProcedureTopics { get; set; }

		/// <summary>Indicates whether to merge table topics with views.</summary>
		bool MergeTableTopics { get; set; }

		/// <summary>Indicates whether to merge view topics with tables.</summary>
		bool MergeViewTopics { get; set; }

		/// <summary>Indicates whether to include column data type for query objects.</summary>
		bool IncludeColumnDataType { get; set; }

		/// <summary>Indicates whether to include the column data type.</summary>
		int IncludeColumnDataTypeOrder { get; set; }

		/// <summary>Indicates whether to include column nullability for query objects.</summary>
		bool IncludeColumnNullability { get; set; }

		/// <summary>Indicates whether to include the column nullability.</summary>
		int IncludeColumnNullabilityOrder { get; set; }

		/// <summary>Indicates whether to include column default value for query objects.</summary>
		bool IncludeColumnDefault { get; set; }

		/// <summary>Indicates whether to include the column default value.</summary>
		int IncludeColumnDefaultOrder { get; set; }

		/// <summary>Indicates whether to include parameter type for query objects.</summary>
		bool IncludeParameterType { get; set; }

		/// <summary>Indicates whether to include the parameter type.</summary>
		int IncludeParameterTypeOrder { get; set; }

		/// <summary>Indicates whether to include parameter direction for query objects.</summary>
		bool IncludeParameterDirection { get; set; }

		/// <summary>Indicates whether to include the parameter direction.</summary>
		int IncludeParameterDirectionOrder { get; set; }

		/// <summary>Indicates whether to include SQL definition for query objects.</summary>
		bool IncludeViewDefinitions { get; set; }

		/// <summary>Indicates whether to include the SQL definition.</summary>
		int IncludeViewDefinitionsOrder { get; set; }

		/// <summary>Indicates whether to include triggered by list for query objects.</summary>
		bool IncludeViewTriggers { get; set; }

		/// <summary>Indicates whether to include the Triggered by list.</summary>
		int IncludeViewTriggersOrder { get; set; }

		/// <summary>Indicates whether to include list of tables referenced by view query objects.</summary>
		bool IncludeViewTables { get; set; }

		/// <summary>Indicates whether to include the list of referenced tables.</summary>
		int IncludeViewTablesOrder { get; set; }

		/// <summary>Indicates whether to sort the view columns alphabetically.</summary>
		bool SortViewColumns { get; set; }

		/// <summary>Indicates whether to apply special formatting for database object definitions.</summary>
		bool ApplyDefinitionStyles { get; set; }

		/// <summary>Indicates whether to include form caption for query objects.</summary>
		bool IncludeFormCaption { get; set; }

		/// <summary>Indicates whether to include form comments for database objects.</summary>
		bool IncludeFormComments { get; set; }

		/// <summary>Indicates whether to include form remarks for database objects.</summary>
		bool IncludeFormRemarks { get; set; }

		/// <summary>Indicates whether to include form source for query objects.</summary>
		bool IncludeFormSource { get; set; }

		/// <summary>Indicates whether to include the form caption.</summary>
		int IncludeFormCaptionOrder { get; set; }

		/// <summary>Indicates whether to include the form comments.</summary>
		int IncludeFormCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the form remarks.</summary>
		int IncludeFormRemarksOrder { get; set; }

		/// <summary>Indicates whether to include the form source.</summary>
		int IncludeFormSourceOrder { get; set; }

		/// <summary>Indicates whether to include query column comments for database objects.</summary>
		bool IncludeQueryColumnComments { get; set; }

		/// <summary>Indicates whether to include macro comments for database objects.</summary>
		bool IncludeMacroComments { get; set; }

		/// <summary>Indicates whether to include macro remarks for database objects.</summary>
		bool IncludeMacroRemarks { get; set; }

		/// <summary>Indicates whether to include module comments for database objects.</summary>
		bool IncludeModuleComments { get; set; }

		/// <summary>Indicates whether to include module remarks for database objects.</summary>
		bool IncludeModuleRemarks { get; set; }

		/// <summary>Indicates whether to include query comments for database objects.</summary>
		bool IncludeQueryComments { get; set; }

		/// <summary>Indicates whether to include query remarks for database objects.</summary>
		bool IncludeQueryRemarks { get; set; }

		/// <summary>Indicates whether to include report comments for database objects.</summary>
		bool IncludeReportComments { get; set; }

		/// <summary>Indicates whether to include report remarks for database objects.</summary>
		bool IncludeReportRemarks { get; set; }

		/// <summary>Indicates whether to include the query column comments.</summary>
		int IncludeQueryColumnCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the macro comments.</summary>
		int IncludeMacroCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the macro remarks.</summary>
		int IncludeMacroRemarksOrder { get; set; }

		/// <summary>Indicates whether to include the module comments.</summary>
		int IncludeModuleCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the module remarks.</summary>
		int IncludeModuleRemarksOrder { get; set; }

		/// <summary>Indicates whether to include the query comments.</summary>
		int IncludeQueryCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the query remarks.</summary>
		int IncludeQueryRemarksOrder { get; set; }

		/// <summary>Indicates whether to include the report comments.</summary>
		int IncludeReportCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the report remarks.</summary>
		int IncludeReportRemarksOrder { get; set; }

		/// <summary>Indicates whether to include view column comments for database objects.</summary>
		bool IncludeViewColumnComments { get; set; }

		/// <summary>Indicates whether to include view column data type for query objects.</summary>
		bool IncludeViewColumnDataType { get; set; }

		/// <summary>Indicates whether to include view column nullability for query objects.</summary>
		bool IncludeViewColumnNullability { get; set; }

		/// <summary>Indicates whether to include view column default value for query objects.</summary>
		bool IncludeViewColumnDefault { get; set; }

		/// <summary>Indicates whether to include the view column comments.</summary>
		int IncludeViewColumnCommentsOrder { get; set; }

		/// <summary>Indicates whether to include the view column data type.</summary>
		int IncludeViewColumnDataTypeOrder { get; set; }

		/// <summary>Indicates whether to include the view column nullability.</summary>
		int IncludeViewColumnNullabilityOrder { get; set; }

		/// <summary>Indicates whether to include the view column default value.</summary>
		int IncludeViewColumnDefaultOrder { get; set; }

		/// <summary>Indicates whether to include the query column nullability.</summary>
		int IncludeQueryColumnNullabilityOrder { get; set; }

		/// <summary>Indicates whether to include the query column data type.</summary>
		int IncludeQueryColumnDataTypeOrder { get; set; }

		/// <summary>Indicates whether to include the query column default value.</summary>
		int IncludeQueryColumnDefaultOrder { get; set; }

		/// <summary>Indicates whether to merge query topics with other top queries.</summary>
		bool MergeQueryTopics { get; set; }

		/// <summary>Indicates whether to merge form topics with other top forms.</summary>
		bool MergeFormTopics { get; set; }

		/// <summary>Indicates whether to merge report topics with other top reports.</summary>
		bool MergeReportTopics { get; set; }

		/// <summary>Indicates whether to merge macro topics with other top macros.</summary>
		bool MergeMacroTopics { get; set; }

		/// <summary>Indicates whether to merge module topics with other top modules.</summary>
		bool MergeModuleTopics { get; set; }

		/// <summary>Indicates whether to include query column nullability for query objects.</summary>
		bool IncludeQueryColumnNullability { get; set; }

		/// <summary>Indicates whether to include query column default value for query objects.</summary>
		bool IncludeQueryColumnDefault { get; set; }

		/// <summary>Indicates whether to include SQL definition for query objects.</summary>
		bool IncludeQueryDefinitions { get; set; }

		/// <summary>Indicates whether to include query column data type for query objects.</summary>
		bool IncludeQueryColumnDataType { get; set; }

		/// <summary>Indicates whether to include list of tables referenced by query objects.</summary>
		bool IncludeQueryTables { get; set; }

		/// <summary>Indicates whether to include the SQL definition.</summary>
		int IncludeQueryDefinitionsOrder { get; set; }

		/// <summary>Indicates whether to include the list of referenced tables.</summary>
		int IncludeQueryTablesOrder { get; set; }

		/// <summary>Indicates whether to sort the query columns alphabetically.</summary>
		bool SortQueryColumns { get; set; }
	}
}
