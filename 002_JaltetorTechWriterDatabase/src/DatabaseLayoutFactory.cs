/*
 * Builds one fixed catalogue of layout descriptions for each kind of database object: a database,
 * tables, views, functions, procedures, queries, forms, reports, macros and modules. It also
 * builds a summary layout per kind and a default list of layout settings for every detail and
 * summary layout. Static field initializers call the private Initialize methods during type
 * initialization, and the public Get methods only hand back those stored instances, so every
 * caller shares the same dictionaries and lists. Each property initializer fills an ordered
 * dictionary keyed by each entry's Id and numbers DefaultOrder from 1 in the order entries are
 * added. Its forListing flag drops the detail entries, so the same method can supply the nested
 * listing set inside a summary layout. Each default-settings initializer picks which entries
 * appear and, for tabular ones, which sub-properties with what numeric values.
 */
using System;
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// The DatabaseLayoutFactory is a static class that creates the
    /// database layout properties and the default layout settings.
    /// </summary>
    public static class DatabaseLayoutFactory 
    {
        #region Initialize Methods

        /// <summary>
        /// Initializes the database properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeDatabaseProperties(bool forListing)
        {
            // A new dictionary is created on every call and nothing in this method reads the
            // static fields, so it can run while the type is still being initialized. Each call
            // returns objects unrelated to those of any earlier call. Entries keep the order in
            // which the blocks below add them.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            // One variable is reused for every entry, but each block first assigns a new instance.
            // The object already stored in the dictionary is therefore not touched by the next
            // block's assignments; removing a "new" line would make two blocks overwrite the same
            // object.
            DatabaseLayoutProperty property;
            // Counter behind DefaultOrder. With forListing false the database set gets Name 1,
            // Description 2, Remarks 3, See Also Links 4 and User Defined 5. With forListing true
            // it gets Name 1, Description 2 and User Defined 3, because the counter only advances
            // when an entry is actually built.
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            // Name leads every non-summary set in this class and, like every Name entry here,
            // leaves CanEdit unset. The top-level entries that set CanEdit to true are
            // Description, Remarks, Return Value and User Defined.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            // Post-increment: this entry receives the current value 1, and defaultIndex becomes 2
            // for the next entry.
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "DatabaseNameHeading";
            // The key comes from the entry's Id rather than its caption, so any lookup into the
            // returned dictionary has to use that Id.
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            // Description is editable; Name above and See Also Links below are not.
            property.CanEdit = true;
            property.HeadingTextId = "DatabaseDescriptionHeading";
            properties.Add(property.Id, property);

            // Listing mode leaves out Remarks and See Also Links. No summary initializer in this
            // class asks for the database set in listing mode, so only the false branch feeds a
            // stored field.
            if (!forListing)
            {
                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks sits first inside the detail block, so it takes DefaultOrder 3 when
                // forListing is false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "DatabaseRemarksHeading";
                properties.Add(property.Id, property);

                // Add the See Also property.
                property = new DatabaseLayoutProperty();
                // The caption differs from the enum name: this entry is listed as "See Also Links"
                // but typed SeeAlso, and the default database settings refer to it by the type,
                // not by the caption.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.SeeAlso;
                property.Caption = "See Also Links";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                // With forListing false this entry receives 4 and leaves the counter at 5 for User
                // Defined.
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "DatabaseSeeAlsoHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            // User Defined uses HeadingOrTable instead of HeadingOrListOrTable and sets no
            // HeadingTextId. Every property set in this class, detail or summary, ends with an
            // entry built this way.
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // For forListing false this dictionary becomes mDatabaseLayoutProperties, shared by
            // every caller of GetDatabaseLayoutProperties.
            return properties;
        }

        /// <summary>
        /// Initializes the table properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeTableProperties(bool forListing)
        {
            // Largest set in the class. With forListing false it holds twelve entries ordered 1 to
            // 12: Name, Description, Columns, Indexes, Relationships, Constraints, Referenced By,
            // Triggers, Definition, Remarks, Record Count, User Defined. With forListing true only
            // Name 1, Description 2, Record Count 3 and User Defined 4 remain.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            // Shared by every block, including those inside the conditional, so the numbers stay
            // consecutive whether or not the detail block runs.
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            // Each object kind uses its own heading text ids for Name and Description, here with
            // the Table prefix.
            property.HeadingTextId = "TableNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "TableDescriptionHeading";
            properties.Add(property.Id, property);

            // The block holds eight detail entries. Skipping them in listing mode is what keeps
            // the nested Tables entry of the table summary set down to four entries.
            if (!forListing)
            {
                // Add the Columns property.
                property = new DatabaseLayoutProperty();
                // Tabular entries get Display Table and a nested set of sub-properties filled
                // through AddProperty. The sub-properties are added in the order of these calls.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Columns;
                property.Caption = "Column Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                // The same heading text id is used by the Column Listing entries of the view and
                // query sets, so one text serves all three headings.
                property.HeadingTextId = "ColumnTopicTitle";
                // AddProperty takes the sub-property type, a caption and a heading text id.
                // Throughout this class the optional fourth argument true is passed only for
                // Description and User Defined sub-properties, the same kinds whose top-level
                // entries set CanEdit.
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ColumnNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.NativeType, "Type", "ColumnTypeHeading");
                // The Nullable type is captioned "Required" here and in every other column set of
                // this class.
                property.AddProperty(DatabaseLayoutPropertyType.Nullable, "Required", "ColumnRequiredHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ColumnDescriptionHeading", true);
                // Default Value appears only in this table column set; the view and query column
                // sets otherwise repeat the same sub-properties.
                property.AddProperty(DatabaseLayoutPropertyType.DefaultValue, "Default", "ColumnDefaultHeading");
                // Every User Defined sub-property in this class passes null as its heading text
                // id, matching the top-level User Defined entries that set no HeadingTextId.
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Indexes property.
                property = new DatabaseLayoutProperty();
                // Indexes uses the Columns type as a sub-property, so a type can appear at top
                // level in one set and as a sub-property inside another entry.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Indexes;
                property.Caption = "Index Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "TableIndexesHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "TableIndexNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "TableIndexTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Columns, "Columns", "TableIndexColumnsHeading");
                // The index Description sub-property shares ColumnDescriptionHeading with the
                // column listing above, so changing that text changes both headings.
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ColumnDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Relationships property.
                property = new DatabaseLayoutProperty();
                // Relationships lists both ends of a key: primary table and columns, then foreign
                // table and columns, each with its own heading id. The default table settings
                // cover these four but leave out Description and User Defined.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Relationships;
                property.Caption = "Relationship Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "TableRelationshipsHeading";
                property.AddProperty(DatabaseLayoutPropertyType.PrimaryTable, "Primary Table", "TablePrimaryTableHeading");
                property.AddProperty(DatabaseLayoutPropertyType.PrimaryColumns, "Primary Key", "TablePrimaryKeyHeading");
                property.AddProperty(DatabaseLayoutPropertyType.ForeignTable, "Foreign Table", "TableForeignTableHeading");
                property.AddProperty(DatabaseLayoutPropertyType.ForeignColumns, "Foreign Key", "TableForeignKeyHeading");
                // Unlike the index Description, this one has a relationship-specific heading id.
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "TableRelationshipDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Constraints property.
                property = new DatabaseLayoutProperty();
                // Constraints has only Name and Condition before the editable Description and User
                // Defined sub-properties. The default settings give Condition 75 and Name 25.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Constraints;
                property.Caption = "Check Constraint Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "TableConstraintsHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "TableConstraintNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Condition, "Condition", "TableConstraintCheckHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "TableConstraintDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Referenced By property.
                property = new DatabaseLayoutProperty();
                // Referenced By has just Name and Type sub-properties and no editable one, so
                // neither Description nor User Defined appears in its set.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "TableReferencedByHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "TableReferencedByNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "TableReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Add the Triggers property.
                property = new DatabaseLayoutProperty();
                // The Triggers entries here and in the view set are the only ones in this class
                // with Display Row and no HeadingTextId. Their Type and Definition sub-properties
                // use the two-argument AddProperty, so they carry no heading text id either.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Triggers;
                property.Caption = "Triggers";
                property.Display = LayoutPropertyDisplay.Row;
                property.DefaultOrder = defaultIndex++;
                property.AddProperty(DatabaseLayoutPropertyType.TriggerType, "Type");
                property.AddProperty(DatabaseLayoutPropertyType.Definition, "Definition");
                // The User Defined sub-property uses the four-argument form with a null heading
                // id, unlike the two sub-properties above it.
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Definition property.
                property = new DatabaseLayoutProperty();
                // Definition is a plain HeadingOrListOrTable entry without CanEdit and without
                // sub-properties.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "TableDefinitionHeading";
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Last entry in the detail block: DefaultOrder 10 when forListing is false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                // Remarks is editable in every set that includes it.
                property.CanEdit = true;
                property.HeadingTextId = "TableRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the Record Count property.
            property = new DatabaseLayoutProperty();
            // Record Count sits after the detail block so it survives listing mode. It is numbered
            // 11 when forListing is false and 3 when it is true. It is the only set member outside
            // the block besides Name, Description and User Defined.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.RecordCount;
            property.Caption = "Record Count";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "TableRecordCountHeading";
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Always the last entry: 12 with forListing false, 4 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // Built twice during type initialization: once with forListing false for
            // mTableLayoutProperties, and once with true as the nested Properties of the Tables
            // entry in the table summary set. The two results are separate objects.
            return properties;
        }

        /// <summary>
        /// Initializes the view properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeViewProperties(bool forListing)
        {
            // With forListing false the view set is Name 1, Description 2, Columns 3, References
            // 4, Referenced By 5, Triggers 6, Definition 7, Remarks 8 and User Defined 9. With
            // forListing true it is Name 1, Description 2 and User Defined 3.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ViewNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            // The view Description heading id is distinct from the one used by the view summary
            // set's Description entry.
            property.HeadingTextId = "ViewDescriptionHeading";
            properties.Add(property.Id, property);

            // Skipping these six entries in listing mode moves User Defined from 9 to 3.
            if (!forListing)
            {
                // Add the Columns property.
                property = new DatabaseLayoutProperty();
                // Written out separately from the table and query column listings. An edit here
                // does not change those copies; a change meant for all three has to be made in
                // each place.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Columns;
                property.Caption = "Column Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ColumnTopicTitle";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ColumnNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.NativeType, "Type", "ColumnTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Nullable, "Required", "ColumnRequiredHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ColumnDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the References property.
                property = new DatabaseLayoutProperty();
                // References adds Type before Name, while Referenced By below adds Name before
                // Type. The default form and report References settings name Name first.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.References;
                property.Caption = "References";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ViewReferencesHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "ViewReferencesTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ViewReferencesNameHeading");
                properties.Add(property.Id, property);

                // Add the Referenced By property.
                property = new DatabaseLayoutProperty();
                // Same two sub-properties as the table Referenced By entry, but with View-prefixed
                // heading ids.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ViewReferencedByHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ViewReferencedByNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "ViewReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Add the Triggers property.
                property = new DatabaseLayoutProperty();
                // Built the same way as the table Triggers entry: Row display, no HeadingTextId,
                // and two sub-properties without heading ids.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Triggers;
                property.Caption = "Triggers";
                property.Display = LayoutPropertyDisplay.Row;
                property.DefaultOrder = defaultIndex++;
                property.AddProperty(DatabaseLayoutPropertyType.TriggerType, "Type");
                property.AddProperty(DatabaseLayoutPropertyType.Definition, "Definition");
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Definition property.
                property = new DatabaseLayoutProperty();
                // Definition receives 7 with forListing false. It is a detail entry, so the
                // default view settings can include it while the nested listing set has none.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ViewDefinitionHeading";
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks is the last detail entry: 8 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "ViewRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 9 with forListing false, 3 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Views entry in the view
            // summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the function properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeFunctionProperties(bool forListing)
        {
            // With forListing false the set is Name 1, Description 2, Parameters 3, Return Value
            // 4, Definition 5, Remarks 6 and User Defined 7. With forListing true it is Name 1,
            // Description 2 and User Defined 3.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "FunctionNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "FunctionDescriptionHeading";
            properties.Add(property.Id, property);

            // All four detail entries, including Return Value, are dropped in listing mode.
            if (!forListing)
            {
                // Add the Parameters property.
                property = new DatabaseLayoutProperty();
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Parameters;
                property.Caption = "Parameter Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FunctionParametersHeading";
                // The parameter heading ids carry no Function prefix. The procedure and query
                // parameter sets use the same ids, so one text serves all three.
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ParameterNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.NativeType, "Type", "ParameterTypeHeading");
                // Direction is present in the function and procedure parameter sets but not in the
                // query parameter set. The default function settings leave it out, while the
                // default procedure settings include it.
                property.AddProperty(DatabaseLayoutPropertyType.Direction, "Direction", "ParameterDirectionHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ParameterDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Return Value property.
                property = new DatabaseLayoutProperty();
                // Return Value is the only editable top-level entry apart from Description,
                // Remarks and User Defined. It has no sub-properties, and the default function
                // settings list it with no sub-settings.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.ReturnValue;
                property.Caption = "Return Value";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                // Receives 4 with forListing false, so Definition and Remarks follow as 5 and 6.
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FunctionReturnsHeading";
                property.CanEdit = true;
                properties.Add(property.Id, property);

                // Add the Definition property.
                property = new DatabaseLayoutProperty();
                // Definition is a detail entry and is not named in the default function settings.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FunctionDefinitionHeading";
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 6 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "FunctionRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 7 with forListing false, 3 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Functions entry in the
            // function summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the procedure properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeProcedureProperties(bool forListing)
        {
            // Same layout as the function set without Return Value. With forListing false it is
            // Name 1, Description 2, Parameters 3, Definition 4, Remarks 5 and User Defined 6.
            // With forListing true it is Name 1, Description 2 and User Defined 3.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ProcedureNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ProcedureDescriptionHeading";
            properties.Add(property.Id, property);

            if (!forListing)
            {
                // Add the Parameters property.
                property = new DatabaseLayoutProperty();
                // Same five sub-properties, in the same order, as the function Parameters entry;
                // only the top-level heading id differs.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Parameters;
                property.Caption = "Parameter Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ProcedureParametersHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ParameterNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.NativeType, "Type", "ParameterTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Direction, "Direction", "ParameterDirectionHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ParameterDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Definition property.
                property = new DatabaseLayoutProperty();
                // Definition: 4 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ProcedureDefinitionHeading";
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 5 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "ProcedureRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 6 with forListing false, 3 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Procedures entry in the
            // procedure summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the query properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeQueryProperties(bool forListing)
        {
            // With forListing false the query set is Name 1, Description 2, Parameters 3, Columns
            // 4, References 5, Referenced By 6, Definition 7, Remarks 8 and User Defined 9. With
            // forListing true it is Name 1, Description 2 and User Defined 3.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "QueryNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "QueryDescriptionHeading";
            properties.Add(property.Id, property);

            if (!forListing)
            {
                // Add the Parameters property.
                property = new DatabaseLayoutProperty();
                // The query parameter set has four sub-properties: no Direction, unlike the
                // function and procedure sets.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Parameters;
                property.Caption = "Parameter Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "QueryParametersHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ParameterNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.NativeType, "Type", "ParameterTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ParameterDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Columns property.
                property = new DatabaseLayoutProperty();
                // The same column listing as in the view set, written out again, so the two have
                // to be kept in step by hand.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Columns;
                property.Caption = "Column Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ColumnTopicTitle";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ColumnNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.NativeType, "Type", "ColumnTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Nullable, "Required", "ColumnRequiredHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ColumnDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the References property.
                property = new DatabaseLayoutProperty();
                // As in the view and form sets, References adds Type before Name.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.References;
                property.Caption = "References";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "QueryReferencesHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "QueryReferencesTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "QueryReferencesNameHeading");
                properties.Add(property.Id, property);

                // Add the Referenced By property.
                property = new DatabaseLayoutProperty();
                // Referenced By adds Name before Type, with Query-prefixed heading ids.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "QueryReferencedByHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "QueryReferencedByNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "QueryReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Add the Definition property.
                property = new DatabaseLayoutProperty();
                // Definition: 7 with forListing false. The default query settings include it.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Definition;
                property.Caption = "Definition";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "QueryDefinitionHeading";
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 8 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "QueryRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 9 with forListing false, 3 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Queries entry in the query
            // summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the form properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeFormProperties(bool forListing)
        {
            // Form sets carry two more always-present entries than most others. With forListing
            // false they are Name 1, Description 2, Caption 3, Record Source 4, Screenshot 5,
            // Controls 6, References 7, Procs 8, Referenced By 9, Remarks 10 and User Defined 11.
            // With forListing true they are Name 1, Description 2, Caption 3, Record Source 4 and
            // User Defined 5.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "FormNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "FormDescriptionHeading";
            properties.Add(property.Id, property);

            // Add the Caption property.
            property = new DatabaseLayoutProperty();
            // Caption and Record Source are added before the conditional, so the form listing
            // inside the form summary set keeps them.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Caption;
            property.Caption = "Caption";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "FormCaptionHeading";
            properties.Add(property.Id, property);

            // Add the Record Source property.
            property = new DatabaseLayoutProperty();
            // Record Source is not named in the default form settings, although the default report
            // settings include it.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.RecordSource;
            property.Caption = "Record Source";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "FormRecordSourceHeading";
            properties.Add(property.Id, property);

            // Six detail entries are dropped in listing mode, moving User Defined from 11 to 5.
            if (!forListing)
            {
                // Add the Screenshot property.
                property = new DatabaseLayoutProperty();
                // Screenshot is a single HeadingOrListOrTable entry with no sub-properties. The
                // default form settings include it right after Description.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Screenshot;
                property.Caption = "Screenshot";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FormScreenshotHeading";
                properties.Add(property.Id, property);

                // Add the Controls property.
                property = new DatabaseLayoutProperty();
                // The Caption type appears both as a top-level entry of this set and as a
                // sub-property of Controls.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Controls;
                property.Caption = "Control Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FormControlsHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "FormControlNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.ControlType, "Type", "FormControlTypeHeading");
                // Control Source is part of the set, but the default form settings do not name it.
                // Those settings order Name, Caption, Control Type and Description, not the order
                // added here.
                property.AddProperty(DatabaseLayoutPropertyType.ControlSource, "Source", "FormControlSourceHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Caption, "Caption", "FormControlCaptionHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "FormControlDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the References property.
                property = new DatabaseLayoutProperty();
                property.DatabasePropertyType = DatabaseLayoutPropertyType.References;
                property.Caption = "References";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FormReferencesHeading";
                // Type is added before Name, while the default form References setting names Name
                // first.
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "FormReferencesTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "FormReferencesNameHeading");
                properties.Add(property.Id, property);

                // Add the Procs property.
                property = new DatabaseLayoutProperty();
                // The Procs entry shares its structure with the module Procs entry. Its
                // Description sub-property uses ModuleProcDescriptionHeading, the same heading id
                // as the module set.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Procs;
                property.Caption = "Procedure Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FormProcsHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "FormProcNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ModuleProcDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Referenced By property.
                property = new DatabaseLayoutProperty();
                // Referenced By: 9 with forListing false, with Form-prefixed heading ids.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "FormReferencedByHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "FormReferencedByNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "FormReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 10 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "FormRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 11 with forListing false, 5 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Forms entry in the form
            // summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the report properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeReportProperties(bool forListing)
        {
            // Like the form set without Screenshot, Controls and Procs. With forListing false it
            // is Name 1, Description 2, Caption 3, Record Source 4, References 5, Referenced By 6,
            // Remarks 7 and User Defined 8. With forListing true it is 1 to 4 followed by User
            // Defined 5.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ReportNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ReportDescriptionHeading";
            properties.Add(property.Id, property);

            // Add the Caption property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Caption;
            property.Caption = "Caption";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ReportCaptionHeading";
            properties.Add(property.Id, property);

            // Add the Record Source property.
            property = new DatabaseLayoutProperty();
            // Kept in listing mode, and also named in the default report settings.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.RecordSource;
            property.Caption = "Record Source";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ReportRecordSourceHeading";
            properties.Add(property.Id, property);

            // Three detail entries are dropped in listing mode.
            if (!forListing)
            {
                // Add the References property.
                property = new DatabaseLayoutProperty();
                // References adds Type then Name. The default report settings give the two
                // sub-properties 50 each.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.References;
                property.Caption = "References";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ReportReferencesHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "ReportReferencesTypeHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ReportReferencesNameHeading");
                properties.Add(property.Id, property);

                // Add the Referenced By property.
                property = new DatabaseLayoutProperty();
                // Referenced By: 6 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.ReferencedBy;
                property.Caption = "Referenced By";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ReportReferencedByHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ReportReferencedByNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Type, "Type", "ReportReferencedByTypeHeading");
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 7 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "ReportRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 8 with forListing false, 5 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Reports entry in the report
            // summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the macro properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeMacroProperties(bool forListing)
        {
            // With forListing false the macro set is Name 1, Description 2, Caption 3, Actions 4,
            // Remarks 5 and User Defined 6. With forListing true it is Name 1, Description 2,
            // Caption 3 and User Defined 4.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "MacroNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "MacroDescriptionHeading";
            properties.Add(property.Id, property);

            // Add the Caption property.
            property = new DatabaseLayoutProperty();
            // Caption is kept in listing mode, as in the form, report and module sets.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Caption;
            property.Caption = "Caption";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "MacroCaptionHeading";
            properties.Add(property.Id, property);

            if (!forListing)
            {
                // Add the Actions property.
                property = new DatabaseLayoutProperty();
                // Actions is the only tabular entry in the macro set. Its sub-properties are Name,
                // Arguments, and the editable Description and User Defined.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Actions;
                property.Caption = "Action Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "MacroActionsHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "MacroActionNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Arguments, "Arguments", "MacroActionArgumentsHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "MacroActionDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 5 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "MacroRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 6 with forListing false, 4 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Macros entry in the macro
            // summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the module properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeModuleProperties(bool forListing)
        {
            // Same shape as the macro set with Procs in place of Actions. With forListing false it
            // is Name 1, Description 2, Caption 3, Procs 4, Remarks 5 and User Defined 6. With
            // forListing true it is Name 1, Description 2, Caption 3 and User Defined 4.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Name property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Name;
            property.Caption = "Name";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ModuleNameHeading";
            properties.Add(property.Id, property);

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ModuleDescriptionHeading";
            properties.Add(property.Id, property);

            // Add the Caption property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Caption;
            property.Caption = "Caption";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ModuleCaptionHeading";
            properties.Add(property.Id, property);

            if (!forListing)
            {
                // Add the Procs property.
                property = new DatabaseLayoutProperty();
                // Procs carries Name, then the editable Description and User Defined
                // sub-properties. The default module settings split Name and Description 50 and
                // 50.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Procs;
                property.Caption = "Procedure Listing";
                property.Display = LayoutPropertyDisplay.Table;
                property.DefaultOrder = defaultIndex++;
                property.HeadingTextId = "ModuleProcsHeading";
                property.AddProperty(DatabaseLayoutPropertyType.Name, "Name", "ModuleProcNameHeading");
                property.AddProperty(DatabaseLayoutPropertyType.Description, "Description", "ModuleProcDescriptionHeading", true);
                property.AddProperty(DatabaseLayoutPropertyType.UserDefined, "User Defined", null, true);
                properties.Add(property.Id, property);

                // Add the Remarks property.
                property = new DatabaseLayoutProperty();
                // Remarks: 5 with forListing false.
                property.DatabasePropertyType = DatabaseLayoutPropertyType.Remarks;
                property.Caption = "Remarks";
                property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
                property.DefaultOrder = defaultIndex++;
                property.CanEdit = true;
                property.HeadingTextId = "ModuleRemarksHeading";
                properties.Add(property.Id, property);
            }

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            // Final entry: 6 with forListing false, 4 with true.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            // The forListing true result becomes the nested set of the Modules entry in the module
            // summary set.
            return properties;
        }

        /// <summary>
        /// Initializes the table summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeTableSummaryProperties()
        {
            // Every summary set in this class has the same three entries, Description 1, a listing
            // entry 2 and User Defined 3, and none has a Name entry.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            // Summary Description entries use topic-level heading ids, not the per-object ones of
            // the detail sets.
            property.HeadingTextId = "TablesTopicDescription";
            properties.Add(property.Id, property);

            // Add the Tables property.
            property = new DatabaseLayoutProperty();
            // The listing entry gets its nested set by assigning a whole dictionary to Properties,
            // not by calling AddProperty.
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Tables;
            property.Caption = "Table Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "TablesTopicTitle";
            // Calls the table initializer again in listing mode, so the nested set is Name 1,
            // Description 2, Record Count 3 and User Defined 4. It is a separate object from
            // mTableLayoutProperties, and the call does not rely on that field already being set.
            property.Properties = InitializeTableProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            // User Defined closes the summary set as 3.
            properties.Add(property.Id, property);

            // Stored as mTableSummaryLayoutProperties.
            return properties;
        }

        /// <summary>
        /// Initializes the view summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeViewSummaryProperties()
        {
            // Same three-entry pattern as the table summary set, with View-specific heading ids.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ViewsTopicDescription";
            properties.Add(property.Id, property);

            // Add the Views property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Views;
            property.Caption = "View Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ViewsTopicTitle";
            // The nested set is the view listing: Name 1, Description 2 and User Defined 3.
            property.Properties = InitializeViewProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the function summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeFunctionSummaryProperties()
        {
            // Same three-entry pattern, wrapping the function listing.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "FunctionsTopicDescription";
            properties.Add(property.Id, property);

            // Add the Functions property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Functions;
            property.Caption = "Function Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "FunctionsTopicTitle";
            // The nested set is Name 1, Description 2 and User Defined 3; Return Value, Parameters
            // and the other detail entries are absent in listing mode.
            property.Properties = InitializeFunctionProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the procedure summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeProcedureSummaryProperties()
        {
            // Same three-entry pattern, wrapping the procedure listing.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ProceduresTopicDescription";
            properties.Add(property.Id, property);

            // Add the Procedures property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Procedures;
            property.Caption = "Procedure Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ProceduresTopicTitle";
            // The nested set is Name 1, Description 2 and User Defined 3.
            property.Properties = InitializeProcedureProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the query summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeQuerySummaryProperties()
        {
            // Same three-entry pattern, wrapping the query listing.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "QueriesTopicDescription";
            properties.Add(property.Id, property);

            // Add the Queries property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Queries;
            property.Caption = "Query Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "QueriesTopicTitle";
            // The nested set is Name 1, Description 2 and User Defined 3.
            property.Properties = InitializeQueryProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the form summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeFormSummaryProperties()
        {
            // Same three-entry pattern. The Description heading id here is singular
            // (FormTopicDescription) while the listing heading id is plural (FormsTopicTitle); the
            // report, macro and module summary sets follow the same split.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "FormTopicDescription";
            properties.Add(property.Id, property);

            // Add the Forms property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Forms;
            property.Caption = "Form Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "FormsTopicTitle";
            // The nested form listing is larger than most: Name 1, Description 2, Caption 3,
            // Record Source 4 and User Defined 5.
            property.Properties = InitializeFormProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the report summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeReportSummaryProperties()
        {
            // Same three-entry pattern, wrapping the report listing.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ReportTopicDescription";
            properties.Add(property.Id, property);

            // Add the Reports property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Reports;
            property.Caption = "Report Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ReportsTopicTitle";
            // The nested set is Name 1, Description 2, Caption 3, Record Source 4 and User Defined
            // 5.
            property.Properties = InitializeReportProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the macro summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeMacroSummaryProperties()
        {
            // Same three-entry pattern, wrapping the macro listing.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();
            
            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "MacroTopicDescription";
            properties.Add(property.Id, property);

            // Add the Macros property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Macros;
            property.Caption = "Macro Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "MacrosTopicTitle";
            // The nested set is Name 1, Description 2, Caption 3 and User Defined 4.
            property.Properties = InitializeMacroProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the module summary properties.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> InitializeModuleSummaryProperties()
        {
            // Same three-entry pattern, wrapping the module listing.
            OrderedDictionary<string, LayoutProperty> properties = new OrderedDictionary<string, LayoutProperty>();

            DatabaseLayoutProperty property;
            int defaultIndex = 1;

            // Add the Description property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Description;
            property.Caption = "Description";
            property.Display = LayoutPropertyDisplay.HeadingOrListOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            property.HeadingTextId = "ModuleTopicDescription";
            properties.Add(property.Id, property);

            // Add the Modules property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.Modules;
            property.Caption = "Module Listing";
            property.Display = LayoutPropertyDisplay.Table;
            property.DefaultOrder = defaultIndex++;
            property.HeadingTextId = "ModulesTopicTitle";
            // The nested set is Name 1, Description 2, Caption 3 and User Defined 4.
            property.Properties = InitializeModuleProperties(true);
            properties.Add(property.Id, property);

            // Add the User Defined property.
            property = new DatabaseLayoutProperty();
            property.DatabasePropertyType = DatabaseLayoutPropertyType.UserDefined;
            property.Caption = "User Defined";
            property.Display = LayoutPropertyDisplay.HeadingOrTable;
            property.DefaultOrder = defaultIndex++;
            property.CanEdit = true;
            properties.Add(property.Id, property);

            return properties;
        }

        /// <summary>
        /// Initializes the default database settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultDatabaseSettings()
        {
            // Each settings list is created new per call. Every default settings list in this
            // class starts with Description, and none names the Name or User Defined top-level
            // entries.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            // A setting is identified by the property type passed to its constructor, not by an
            // entry's Id or caption.
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Add the See Also setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.SeeAlso);
            // The database set's Name and User Defined entries have no default setting.
            layoutSettings.Add(setting);

            // Stored as mDefaultDatabaseSettings. The list is returned by reference from
            // GetDefaultDatabaseSettings, so every caller sees the same list.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default table settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultTableSettings()
        {
            // The order of this list (Description, Columns, Relationships, Indexes, Constraints,
            // Remarks) differs from the DefaultOrder numbering of the table set, where Indexes
            // comes before Relationships.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Columns setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Columns);
            // AddSetting names a sub-property type of the matching layout entry together with a
            // number. Here Name 25, Native Type 25 and Description 50 add up to 100, and Nullable,
            // Default Value and User Defined get no setting.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.NativeType, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 50);
            layoutSettings.Add(setting);

            // Add the Relationships setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Relationships);
            // Four sub-settings of 25 each total 100 and cover both ends of the relationship.
            setting.AddSetting(DatabaseLayoutPropertyType.PrimaryTable, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.PrimaryColumns, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.ForeignTable, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.ForeignColumns, 25);
            layoutSettings.Add(setting);

            // Add the Indexes setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Indexes);
            // Indexes also uses four values of 25, totalling 100; its User Defined sub-property is
            // not named.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Type, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Columns, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 25);
            layoutSettings.Add(setting);

            // Add the Constraints setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Constraints);
            // Name 25 and Condition 75 total 100.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Condition, 75);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            // Record Count, Referenced By, Triggers and Definition from the table set are not in
            // the default list.
            layoutSettings.Add(setting);

            // Stored as mDefaultTableSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default view settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultViewSettings()
        {
            // Default view settings: Description, Columns, Definition and Remarks. References,
            // Referenced By and Triggers are not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Columns setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Columns);
            // The same 25, 25 and 50 split as the table Columns setting.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.NativeType, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 50);
            layoutSettings.Add(setting);

            // Add the Definition setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Definition);
            // Definition and Remarks are added without sub-settings, since their layout entries
            // have no sub-properties.
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultViewSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default function settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultFunctionSettings()
        {
            // Default function settings: Description, Parameters, Return Value and Remarks.
            // Definition is not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Parameters setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Parameters);
            // Name 25, Native Type 25 and Description 50 total 100. The Direction sub-property of
            // the function Parameters entry has no setting here.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.NativeType, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 50);
            layoutSettings.Add(setting);

            // Add the Return Value setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.ReturnValue);
            // Return Value has no sub-properties, so it gets no sub-settings.
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultFunctionSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default procedure settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultProcedureSettings()
        {
            // Default procedure settings: Description, Parameters and Remarks.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Parameters setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Parameters);
            // The procedure Parameters setting uses four values, Name 35, Native Type 20,
            // Direction 20 and Description 45, and is the only parameter setting that names
            // Direction.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.NativeType, 20);
            setting.AddSetting(DatabaseLayoutPropertyType.Direction, 20);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 45);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultProcedureSettings.
            return layoutSettings;
        
        }

        /// <summary>
        /// Initializes the default query settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultQuerySettings()
        {
            // Default query settings: Description, Parameters, Columns, Definition and Remarks.
            // References and Referenced By are not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Parameters setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Parameters);
            // Query parameters have no Direction sub-property, and the setting names the three
            // that remain at 25, 25 and 50.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.NativeType, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 50);
            layoutSettings.Add(setting);

            // Add the Columns setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Columns);
            // Same 25, 25 and 50 split as the table and view column settings.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.NativeType, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 50);
            layoutSettings.Add(setting);
            
            // Add the Definition setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Definition);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultQuerySettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default form settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultFormSettings()
        {
            // Default form settings: Description, Screenshot, Controls, References and Remarks.
            // Caption, Record Source, Procs and Referenced By are not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Screenshot setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Screenshot);
            layoutSettings.Add(setting);

            // Add the Controls setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Controls);
            // Name 25, Caption 25, Control Type 20 and Description 30 total 100. Their order
            // differs from the order in which the Controls entry adds its sub-properties, and
            // Control Source is left out.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.Caption, 25);
            setting.AddSetting(DatabaseLayoutPropertyType.ControlType, 20);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 30);
            layoutSettings.Add(setting);

            // Add the References setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.References);
            // Name 50 and Type 50; the References layout entry adds these two sub-properties in
            // the opposite order.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 50);
            setting.AddSetting(DatabaseLayoutPropertyType.Type, 50);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultFormSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default report settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultReportSettings()
        {
            // Default report settings: Description, Record Source, References and Remarks. Caption
            // and Referenced By are not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Record Source setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.RecordSource);
            // Record Source has no sub-properties in the report set, so it takes no sub-settings.
            layoutSettings.Add(setting);

            // Add the References setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.References);
            // Same 50 and 50 split as the form References setting.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 50);
            setting.AddSetting(DatabaseLayoutPropertyType.Type, 50);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultReportSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default macro settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultMacroSettings()
        {
            // Default macro settings: Description, Actions and Remarks. Caption is not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Actions setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Actions);
            // Name 30, Arguments 30 and Description 40 total 100; User Defined gets no setting.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 30);
            setting.AddSetting(DatabaseLayoutPropertyType.Arguments, 30);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 40);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultMacroSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default module settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultModuleSettings()
        {
            // Default module settings: Description, Procs and Remarks. Caption is not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Procs setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Procs);
            // Name 50 and Description 50; the module Procs entry has no other non-editable
            // sub-property.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 50);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 50);
            layoutSettings.Add(setting);

            // Add the Remarks setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Remarks);
            layoutSettings.Add(setting);

            // Stored as mDefaultModuleSettings.
            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default table summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultTableSummarySettings()
        {
            // Every summary settings list in this class has the same shape: Description, then the
            // listing entry with Name 35 and Description 65, which total 100.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Tables setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Tables);
            // Name and Description both survive listing mode in the nested table set, so these
            // sub-settings name entries that exist there. Record Count, also present in that set,
            // is not named.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default view summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultViewSummarySettings()
        {
            // Same shape as the table summary settings.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Views setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Views);
            // Name and Description are two of the three entries in the nested view listing.
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default function summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultFunctionSummarySettings()
        {
            // Same shape, for the Functions listing.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Functions setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Functions);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default procedure summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultProcedureSummarySettings()
        {
            // Same shape, for the Procedures listing.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Procedures setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Procedures);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default query summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultQuerySummarySettings()
        {
            // Same shape, for the Queries listing.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Queries setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Queries);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default form summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultFormSummarySettings()
        {
            // Same shape, for the Forms listing. Caption and Record Source, kept in the nested
            // form listing, are not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Forms setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Forms);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default report summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultReportSummarySettings()
        {
            // Same shape, for the Reports listing. Caption and Record Source are left unnamed here
            // as well.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Reports setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Reports);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default macro summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultMacroSummarySettings()
        {
            // Same shape, for the Macros listing. Caption is not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Macros setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Macros);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            return layoutSettings;
        }

        /// <summary>
        /// Initializes the default Module summary settings.
        /// </summary>
        private static List<LayoutSetting> InitializeDefaultModuleSummarySettings()
        {
            // Same shape, for the Modules listing. Caption is not named.
            List<LayoutSetting> layoutSettings = new List<LayoutSetting>();

            // Add the Description setting.
            DatabaseLayoutSetting setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Description);
            layoutSettings.Add(setting);

            // Add the Modules setting.
            setting = new DatabaseLayoutSetting(DatabaseLayoutPropertyType.Modules);
            setting.AddSetting(DatabaseLayoutPropertyType.Name, 35);
            setting.AddSetting(DatabaseLayoutPropertyType.Description, 65);
            layoutSettings.Add(setting);

            // Stored as mDefaultModuleSummarySettings, the last static field initialized.
            return layoutSettings;
        }
        #endregion Initialize Methods

        #region Get Methods

        /// <summary>
        /// Returns the properties that are found in a database layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetDatabaseLayoutProperties()
        {
            // Returns the one dictionary built during type initialization, not a copy, so entries
            // a caller adds, removes or edits are seen by every later caller.
            return mDatabaseLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a table layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetTableLayoutProperties()
        {
            // The stored table set holds all twelve entries, unlike the four-entry set nested in
            // the table summary layout.
            return mTableLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a view layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetViewLayoutProperties()
        {
            // The stored view set is the full nine-entry form built with forListing false.
            return mViewLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a function layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetFunctionLayoutProperties()
        {
            // Same shared instance rule as the other getters; this set holds seven entries.
            return mFunctionLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a procedure layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetProcedureLayoutProperties()
        {
            // Six entries: Name, Description, Parameters, Definition, Remarks, User Defined.
            return mProcedureLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a query layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetQueryLayoutProperties()
        {
            // Nine entries, including both Parameters and Columns.
            return mQueryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a form layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetFormLayoutProperties()
        {
            // Eleven entries, the full form set.
            return mFormLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a report layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetReportLayoutProperties()
        {
            // Eight entries, the full report set.
            return mReportLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a macro layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetMacroLayoutProperties()
        {
            // Six entries, with Actions as the only tabular entry.
            return mMacroLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a Module layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetModuleLayoutProperties()
        {
            // Six entries, with Procs as the only tabular entry.
            return mModuleLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a table summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetTableSummaryLayoutProperties()
        {
            // Three entries. The second one carries the four-entry table listing as its nested
            // Properties, separate from the dictionary behind GetTableLayoutProperties.
            return mTableSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a view summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetViewSummaryLayoutProperties()
        {
            // Three entries, with the three-entry view listing nested in the second.
            return mViewSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a function summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetFunctionSummaryLayoutProperties()
        {
            // Three entries, with the three-entry function listing nested in the second.
            return mFunctionSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a procedure summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetProcedureSummaryLayoutProperties()
        {
            // Three entries, with the three-entry procedure listing nested in the second.
            return mProcedureSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a query summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetQuerySummaryLayoutProperties()
        {
            // Three entries, with the three-entry query listing nested in the second.
            return mQuerySummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a form summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetFormSummaryLayoutProperties()
        {
            // Three entries, with the five-entry form listing nested in the second.
            return mFormSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a report summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetReportSummaryLayoutProperties()
        {
            // Three entries, with the five-entry report listing nested in the second.
            return mReportSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a macro summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetMacroSummaryLayoutProperties()
        {
            // Three entries, with the four-entry macro listing nested in the second.
            return mMacroSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns the properties that are found in a Module summary layout.
        /// </summary>
        public static OrderedDictionary<string, LayoutProperty> GetModuleSummaryLayoutProperties()
        {
            // Three entries, with the four-entry module listing nested in the second.
            return mModuleSummaryLayoutProperties;
        }

        /// <summary>
        /// Returns list of default database settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultDatabaseSettings()
        {
            // Returns the stored list itself; adding or removing settings through it changes the
            // defaults every later caller receives.
            return mDefaultDatabaseSettings;
        }

        /// <summary>
        /// Returns list of default table settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultTableSettings()
        {
            // Six settings, four of them with sub-settings.
            return mDefaultTableSettings;
        }

        /// <summary>
        /// Returns list of default view settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultViewSettings()
        {
            // Four settings; only Columns has sub-settings.
            return mDefaultViewSettings;
        }

        /// <summary>
        /// Returns list of default function settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultFunctionSettings()
        {
            // Four settings; only Parameters has sub-settings.
            return mDefaultFunctionSettings;
        }

        /// <summary>
        /// Returns list of default procedure settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultProcedureSettings()
        {
            // Three settings; the Parameters setting has four sub-settings.
            return mDefaultProcedureSettings;
        }

        /// <summary>
        /// Returns list of default query settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultQuerySettings()
        {
            // Five settings; Parameters and Columns have sub-settings.
            return mDefaultQuerySettings;
        }

        /// <summary>
        /// Returns list of default form settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultFormSettings()
        {
            // Five settings; Controls and References have sub-settings.
            return mDefaultFormSettings;
        }

        /// <summary>
        /// Returns list of default report settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultReportSettings()
        {
            // Four settings; only References has sub-settings.
            return mDefaultReportSettings;
        }

        /// <summary>
        /// Returns list of default macro settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultMacroSettings()
        {
            // Three settings; only Actions has sub-settings.
            return mDefaultMacroSettings;
        }

        /// <summary>
        /// Returns list of default Module settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultModuleSettings()
        {
            // Three settings; only Procs has sub-settings.
            return mDefaultModuleSettings;
        }

        /// <summary>
        /// Returns list of default table summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultTableSummarySettings()
        {
            // Two settings, the second naming Name 35 and Description 65.
            return mDefaultTableSummarySettings;
        }

        /// <summary>
        /// Returns list of default view summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultViewSummarySettings()
        {
            // Same shared list rule; two settings.
            return mDefaultViewSummarySettings;
        }

        /// <summary>
        /// Returns list of default function summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultFunctionSummarySettings()
        {
            // Two settings, for Description and the Functions listing.
            return mDefaultFunctionSummarySettings;
        }

        /// <summary>
        /// Returns list of default procedure summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultProcedureSummarySettings()
        {
            // Two settings, for Description and the Procedures listing.
            return mDefaultProcedureSummarySettings;
        }

        /// <summary>
        /// Returns list of default query summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultQuerySummarySettings()
        {
            // Two settings, for Description and the Queries listing.
            return mDefaultQuerySummarySettings;
        }

        /// <summary>
        /// Returns list of default form summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultFormSummarySettings()
        {
            // Two settings, for Description and the Forms listing.
            return mDefaultFormSummarySettings;
        }

        /// <summary>
        /// Returns list of default report summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultReportSummarySettings()
        {
            // Two settings, for Description and the Reports listing.
            return mDefaultReportSummarySettings;
        }

        /// <summary>
        /// Returns list of default macro summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultMacroSummarySettings()
        {
            // Two settings, for Description and the Macros listing.
            return mDefaultMacroSummarySettings;
        }

        /// <summary>
        /// Returns list of default module summary settings.
        /// </summary>
        public static List<LayoutSetting> GetDefaultModuleSummarySettings()
        {
            // Two settings, for Description and the Modules listing.
            return mDefaultModuleSummarySettings;
        }

        #endregion Get Methods

        #region Member Variables

        /// <summary>
        /// These initializers run in textual order during type initialization, before any of the
        /// fields is first read. If any Initialize method throws, the type cannot be initialized
        /// and every later use of this class throws TypeInitializationException.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> mDatabaseLayoutProperties = InitializeDatabaseProperties(false);
        /// <summary>
        /// No initializer reads another field, so reordering these declarations does not change the
        /// results.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> mTableLayoutProperties = InitializeTableProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mViewLayoutProperties = InitializeViewProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mFunctionLayoutProperties = InitializeFunctionProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mProcedureLayoutProperties = InitializeProcedureProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mQueryLayoutProperties = InitializeQueryProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mFormLayoutProperties = InitializeFormProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mReportLayoutProperties = InitializeReportProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mMacroLayoutProperties = InitializeMacroProperties(false);
        private static OrderedDictionary<string, LayoutProperty> mModuleLayoutProperties = InitializeModuleProperties(false);
        /// <summary>
        /// The summary initializers call the detail initializers again in listing mode instead of
        /// reading the fields above, so they build their own nested objects.
        /// </summary>
        private static OrderedDictionary<string, LayoutProperty> mTableSummaryLayoutProperties = InitializeTableSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mViewSummaryLayoutProperties = InitializeViewSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mFunctionSummaryLayoutProperties = InitializeFunctionSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mProcedureSummaryLayoutProperties = InitializeProcedureSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mQuerySummaryLayoutProperties = InitializeQuerySummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mFormSummaryLayoutProperties = InitializeFormSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mReportSummaryLayoutProperties = InitializeReportSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mMacroSummaryLayoutProperties = InitializeMacroSummaryProperties();
        private static OrderedDictionary<string, LayoutProperty> mModuleSummaryLayoutProperties = InitializeModuleSummaryProperties();
        /// <summary>
        /// Each default settings list is built once and then shared through its getter.
        /// </summary>
        private static List<LayoutSetting> mDefaultDatabaseSettings = InitializeDefaultDatabaseSettings();
        private static List<LayoutSetting> mDefaultTableSettings = InitializeDefaultTableSettings();
        private static List<LayoutSetting> mDefaultViewSettings = InitializeDefaultViewSettings();
        private static List<LayoutSetting> mDefaultFunctionSettings = InitializeDefaultFunctionSettings();
        private static List<LayoutSetting> mDefaultProcedureSettings = InitializeDefaultProcedureSettings();
        private static List<LayoutSetting> mDefaultQuerySettings = InitializeDefaultQuerySettings();
        private static List<LayoutSetting> mDefaultFormSettings = InitializeDefaultFormSettings();
        private static List<LayoutSetting> mDefaultReportSettings = InitializeDefaultReportSettings();
        private static List<LayoutSetting> mDefaultMacroSettings = InitializeDefaultMacroSettings();
        private static List<LayoutSetting> mDefaultModuleSettings = InitializeDefaultModuleSettings();
        /// <summary>
        /// The summary settings lists name sub-property types that exist in the nested listing sets
        /// built for the summary fields above.
        /// </summary>
        private static List<LayoutSetting> mDefaultTableSummarySettings = InitializeDefaultTableSummarySettings();
        private static List<LayoutSetting> mDefaultViewSummarySettings = InitializeDefaultViewSummarySettings();
        private static List<LayoutSetting> mDefaultFunctionSummarySettings = InitializeDefaultFunctionSummarySettings();
        private static List<LayoutSetting> mDefaultProcedureSummarySettings = InitializeDefaultProcedureSummarySettings();
        private static List<LayoutSetting> mDefaultQuerySummarySettings = InitializeDefaultQuerySummarySettings();
        private static List<LayoutSetting> mDefaultFormSummarySettings = InitializeDefaultFormSummarySettings();
        private static List<LayoutSetting> mDefaultReportSummarySettings = InitializeDefaultReportSummarySettings();
        private static List<LayoutSetting> mDefaultMacroSummarySettings = InitializeDefaultMacroSummarySettings();
        /// <summary>
        /// Last field initialized; after this point every getter returns a fully built instance.
        /// </summary>
        private static List<LayoutSetting> mDefaultModuleSummarySettings = InitializeDefaultModuleSummarySettings();
        #endregion Member Variables
    }
}
