namespace Jaltetor.TechWriter.Database
{
	/// <summary>Type of value that can be represented by a database layout property.</summary>
	public enum DatabaseLayoutPropertyType
	{
		/// <summary>None.</summary>
		None,

		/// <summary>Table.</summary>
		Table,
		/// <summary>Columns.</summary>
		Columns,

		/// <summary>View.</summary>
		View,

		/// <summary>Function.</summary>
		Function,

		/// <summary>Procedure.</summary>
		Procedure,

		/// <summary>Name.</summary>
		Name,
		/// <summary>Description.</summary>
		Description,
		/// <summary>Definition.</summary>
		Definition,
		/// <summary>Remarks.</summary>
		Remarks,
		/// <summary>Record Count.</summary>
		RecordCount,
		/// <summary>Triggers.</summary>
		Triggers,
		/// <summary>Referenced By.</summary>
		ReferencedBy,
		/// <summary>References.</summary>
		References,
		/// <summary>Relationships.</summary>
		Relationships,
		/// <summary>Indexes.</summary>
		Indexes,
		/// <summary>Constraints.</summary>
		Constraints,
		/// <summary>Condition.</summary>
		Condition,
		/// <summary>Primary Table.</summary>
		PrimaryTable,
		/// <summary>Primary Columns.</summary>
		PrimaryColumns,
		/// <summary>Foreign Table.</summary>
		ForeignTable,
		/// <summary>Foreign Columns.</summary>
		ForeignColumns,
		/// <summary>Required.</summary>
		Required,
		/// <summary>Type.</summary>
		Type,
		/// <summary>Parameters.</summary>
		Parameters,
		/// <summary>Direction.</summary>
		Direction,
		/// <summary>Return Value.</summary>
		ReturnValue,
		/// <summary>Controls.</summary>
		Controls,
		/// <summary>Screenshot.</summary>
		Screenshot,
		/// <summary>Caption.</summary>
		Caption,
		/// <summary>Source.</summary>
		Source,
		/// <summary>Actions.</summary>
		Actions,
		/// <summary>Procedures.</summary>
		Procs,
		/// <summary>Default.</summary>
		Default,
		/// <summary>Tables.</summary>
		Tables,
		/// <summary>Views.</summary>
		Views,
		/// <summary>Functions.</summary>
		Functions,
		/// <summary>Procedures.</summary>
		Procedures,
		/// <summary>Queries.</summary>
		Queries,
		/// <summary>Forms.</summary>
		Forms,
		/// <summary>Reports.</summary>
		Reports,
		/// <summary>Macros.</summary>
		Macros,
		/// <summary>Modules.</summary>
		Modules,
		/// <summary>Sub-Forms.</summary>
		SubForms,
		/// <summary>Sub-Reports.</summary>
		SubReports,
		/// <summary>See Also.</summary>
		SeeAlso,

		/// <summary>Native Type.</summary>
		NativeType,
		/// <summary>Nullable.</summary>
		Nullable,
		/// <summary>Default Value.</summary>
		DefaultValue,
		/// <summary>User Defined.</summary>
		UserDefined,
		/// <summary>Record Source.</summary>
		RecordSource,
		/// <summary>Control Source.</summary>
		ControlSource,
		/// <summary>Control Type.</summary>
		ControlType,
		/// <summary>Arguments.</summary>
		Arguments,
		/// <summary>Trigger Type.</summary>
		TriggerType,
		/// <summary>Trigger On.</summary>
		TriggerOn
	}
}
