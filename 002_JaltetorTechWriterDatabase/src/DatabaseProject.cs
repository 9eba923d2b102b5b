/*
 * A legacy version 7.0 database project is read from and written to XML, then turned into a
 * TechWriter reference layout. Open and Serialize both use the same attribute overrides from
 * GetSerializationOverrides, so each source round-trips under the element name its type is
 * registered with. After loading, Upgrade has nothing to do, and UpgradeSettings turns the Include
 * flags into layout lists by removing entries through Drop and DropColumns. Name, Title and
 * Description are computed from the file path and sources instead of being stored, and Build
 * always throws, so the project only ever serves as input to the upgrade.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database {
    /// <summary>
    /// The legacy database project (.dbwriter, version 7.0): its sources and the flat Include
    /// flags that chose what the reference shows. It is opened to be upgraded into a TechWriter
    /// project, whose layouts UpgradeSettings builds from the flags; it does not build itself.
    /// The defaults are those the version 7.0 project started with.
    /// </summary>
    [Serializable]
    public class DatabaseProject : Project, IDatabaseReferenceSettings {
        /// <summary>
        /// Backing list for Sources, read by Title and GetOptionsControls; the Sources setter
        /// replaces the list object itself rather than copying its items.
        /// </summary>
        private List<Source> mSources = new List<Source>();

        public DatabaseProject() {
            // New instances, including those XmlSerializer creates while reading, start out marked
            // as version 7.0.
            Version = 7.0;
        }

        #region Include flags
        /// <summary>
        /// XmlSerializer builds the object through the parameterless constructor, so these
        /// initializers run first and any flag missing from the file keeps the default shown here.
        /// </summary>
        public bool IncludeDatabaseComments { get; set; } = true;
        public bool IncludeDatabaseRemarks { get; set; } = true;
        public int IncludeDatabaseCommentsOrder { get; set; }
        public int IncludeDatabaseRemarksOrder { get; set; }
        public bool IncludeColumnComments { get; set; } = true;
        public bool IncludeIndexComments { get; set; }
        public int IncludeColumnCommentsOrder { get; set; }
        public int IncludeIndexCommentsOrder { get; set; }
        public bool IncludeCheckConstraintComments { get; set; }
        public bool IncludeForeignKeyComments { get; set; }
        public bool IncludeTableComments { get; set; } = true;
        public bool IncludeViewComments { get; set; } = true;
        public bool IncludeViewRemarks { get; set; } = true;
        public bool IncludeTableViews { get; set; } = true;
        public int IncludeCheckConstraintCommentsOrder { get; set; }
        public int IncludeForeignKeyCommentsOrder { get; set; }
        public int IncludeTableCommentsOrder { get; set; }
        public int IncludeViewCommentsOrder { get; set; }
        public int IncludeViewRemarksOrder { get; set; }
        public int IncludeTableViewsOrder { get; set; }
        public bool IncludeParameterComments { get; set; }
        public int IncludeParameterCommentsOrder { get; set; }
        public bool IncludeConstraints { get; set; } = true;
        public int IncludeConstraintsOrder { get; set; }
        public bool IncludeTableDefinitions { get; set; }
        public int IncludeTableDefinitionsOrder { get; set; }
        public bool IncludeProcedureDefinitions { get; set; }
        public int IncludeProcedureDefinitionsOrder { get; set; }
        public bool IncludeProcedureComments { get; set; } = true;
        public int IncludeProcedureCommentsOrder { get; set; }
        public bool IncludeProcedureRemarks { get; set; } = true;
        public int IncludeProcedureRemarksOrder { get; set; }
        public bool IncludeIndexes { get; set; } = true;
        public int IncludeIndexesOrder { get; set; }
        public bool IncludeForeignKeys { get; set; } = true;
        public int IncludeForeignKeysOrder { get; set; }
        public bool IncludeTableRemarks { get; set; } = true;
        public int IncludeTableRemarksOrder { get; set; }
        public bool IncludeRecordCount { get; set; }
        public int IncludeRecordCountOrder { get; set; }
        public bool IncludeTableTriggers { get; set; }
        public int IncludeTableTriggersOrder { get; set; }
        public bool IncludeTableColumns { get; set; } = true;
        public bool SortTableColumns { get; set; }
        public bool MergeFunctionTopics { get; set; }
        public bool MergeProcedureTopics { get; set; }
        public bool MergeTableTopics { get; set; }
        public bool MergeViewTopics { get; set; }
        public bool IncludeColumnDataType { get; set; } = true;
        public int IncludeColumnDataTypeOrder { get; set; }
        public bool IncludeColumnNullability { get; set; }
        public int IncludeColumnNullabilityOrder { get; set; }
        public bool IncludeColumnDefault { get; set; }
        public int IncludeColumnDefaultOrder { get; set; }
        public bool IncludeParameterType { get; set; } = true;
        public int IncludeParameterTypeOrder { get; set; }
        public bool IncludeParameterDirection { get; set; } = true;
        public int IncludeParameterDirectionOrder { get; set; }
        public bool IncludeViewDefinitions { get; set; } = true;
        public int IncludeViewDefinitionsOrder { get; set; }
        public bool IncludeViewTriggers { get; set; }
        public int IncludeViewTriggersOrder { get; set; }
        public bool IncludeViewTables { get; set; } = true;
        public int IncludeViewTablesOrder { get; set; }
        public bool SortViewColumns { get; set; }
        public bool ApplyDefinitionStyles { get; set; }
        public bool IncludeFormCaption { get; set; } = true;
        public bool IncludeFormComments { get; set; } = true;
        public bool IncludeFormRemarks { get; set; } = true;
        public bool IncludeFormSource { get; set; }
        public int IncludeFormCaptionOrder { get; set; }
        public int IncludeFormCommentsOrder { get; set; }
        public int IncludeFormRemarksOrder { get; set; }
        public int IncludeFormSourceOrder { get; set; }
        public bool IncludeQueryColumnComments { get; set; } = true;
        public bool IncludeMacroComments { get; set; } = true;
        public bool IncludeMacroRemarks { get; set; } = true;
        public bool IncludeModuleComments { get; set; } = true;
        public bool IncludeModuleRemarks { get; set; } = true;
        public bool IncludeQueryComments { get; set; } = true;
        public bool IncludeQueryRemarks { get; set; } = true;
        public bool IncludeReportComments { get; set; } = true;
        public bool IncludeReportRemarks { get; set; } = true;
        public int IncludeQueryColumnCommentsOrder { get; set; }
        public int IncludeMacroCommentsOrder { get; set; }
        public int IncludeMacroRemarksOrder { get; set; }
        public int IncludeModuleCommentsOrder { get; set; }
        public int IncludeModuleRemarksOrder { get; set; }
        public int IncludeQueryCommentsOrder { get; set; }
        public int IncludeQueryRemarksOrder { get; set; }
        public int IncludeReportCommentsOrder { get; set; }
        public int IncludeReportRemarksOrder { get; set; }
        public bool IncludeViewColumnComments { get; set; } = true;
        public bool IncludeViewColumnDataType { get; set; } = true;
        public bool IncludeViewColumnNullability { get; set; }
        public bool IncludeViewColumnDefault { get; set; }
        public int IncludeViewColumnCommentsOrder { get; set; }
        public int IncludeViewColumnDataTypeOrder { get; set; }
        public int IncludeViewColumnNullabilityOrder { get; set; }
        public int IncludeViewColumnDefaultOrder { get; set; }
        public int IncludeQueryColumnNullabilityOrder { get; set; }
        public int IncludeQueryColumnDataTypeOrder { get; set; }
        public int IncludeQueryColumnDefaultOrder { get; set; }
        public bool MergeQueryTopics { get; set; }
        public bool MergeFormTopics { get; set; }
        public bool MergeReportTopics { get; set; }
        public bool MergeMacroTopics { get; set; }
        public bool MergeModuleTopics { get; set; }
        public bool IncludeQueryColumnNullability { get; set; }
        public bool IncludeQueryColumnDefault { get; set; }
        public bool IncludeQueryDefinitions { get; set; } = true;
        public bool IncludeQueryColumnDataType { get; set; } = true;
        public bool IncludeQueryTables { get; set; }
        public int IncludeQueryDefinitionsOrder { get; set; }
        public int IncludeQueryTablesOrder { get; set; }
        public bool SortQueryColumns { get; set; }
        #endregion

        [XmlIgnore]
        [Browsable(false)]
        public override string Name {
            // Computed from the file path and never stored: a path ending in "Sales.dbwriter"
            // gives "Sales", and a project with no path gives null.
            get { return Path == null ? null : System.IO.Path.GetFileNameWithoutExtension(Path); }
        }

        [XmlIgnore]
        public override string Title {
            // With exactly one source, the source's name is used: a source named "Northwind" gives
            // "Northwind Database Reference". With zero or several sources, the project's file
            // name is used instead, and the result is null when there is no path.
            get {
                if (mSources.Count == 1) {
                    return mSources[0].Name + " Database Reference";
                }
                return Name == null ? null : Name + " Database Reference";
            }
            // Assignments are discarded, so Title always reflects the current sources and path.
            set {
            }
        }

        [XmlIgnore]
        public override DocBookFragment Description {
            // A new fragment with fixed text is built on every read, and the empty setter discards
            // any assigned value.
            get { return new DocBookFragment("This document contains database references for the following databases."); }
            set {
            }
        }

        [Browsable(false)]
        public override List<Source> Sources {
            // The list is returned directly, so callers that add or remove items change the
            // project's own sources.
            get { return mSources; }
            set { mSources = value; }
        }

        public override string ToString() {
            // With a path ending in "Sales.dbwriter" this returns "Project 'Sales'"; it returns
            // null when no path is set.
            return Name == null ? null : "Project '" + Name + "'";
        }

        public override IOptionsControl[] GetOptionsControls() {
            List<IOptionsControl> list = new List<IOptionsControl>();
            // DatabaseReferenceContent adds the option controls for the given sources into the
            // list, which is then returned as an array.
            DatabaseReferenceContent.GetOptionsControls(Sources, list);
            return list.ToArray();
        }

        /// <summary>
        /// Version 7.0 holds nothing to rewrite before the settings are upgraded.
        /// </summary>
        public override void Upgrade() {
        }

        public override void Serialize(XmlWriter writer) {
            if (writer == null)
                throw new ArgumentNullException("writer");
            // Serializing against the runtime type, with the same overrides Open uses, makes a
            // file written here readable by Open.
            new XmlSerializer(GetType(), GetSerializationOverrides()).Serialize(writer, this);
        }

        /// <summary>
        /// Each source is stored under its kind's tag, e.g. "SqlServerSource", as the factory
        /// names it, so Open and Serialize read and write the same elements.
        /// </summary>
        private static XmlAttributeOverrides GetSerializationOverrides() {
            XmlAttributeOverrides options = new XmlAttributeOverrides();
            XmlAttributes overrides = new XmlAttributes();
            overrides.XmlArray = new XmlArrayAttribute("Sources");
            // Each source type from the factory contributes one element name mapped to its
            // provider type, so the factory's list decides which kinds of source can be written
            // and read back.
            foreach (SourceType type in DatabaseSourceFactory.GetSourceTypes().Values) {
                overrides.XmlArrayItems.Add(new XmlArrayItemAttribute(type.Tag, type.ProviderType));
            }
            // The overrides are registered for the Sources member on the base Project type.
            options.Add(typeof(Project), "Sources", overrides);
            return options;
        }

        public static DatabaseProject Open(string path) {
            // The cast uses as, so any result that is not a DatabaseProject comes back as null
            // instead of throwing.
            return Project.Open(path, typeof(DatabaseProject), GetSerializationOverrides()) as DatabaseProject;
        }

        public override IDescribable Clone() {
            // MemberwiseClone makes a shallow copy, so the clone and the original share one
            // Sources list object; adding a source to either shows up in both.
            return MemberwiseClone() as IDescribable;
        }

        public override bool Build(IProductLicense license, string outputName, bool view) {
            // Throws for every argument combination, because this project is only meant to be
            // upgraded, never built directly.
            throw new NotSupportedException();
        }

        public override SortedDictionary<string, string> GetLanguageText(string customFile) {
            // Language text comes from the shared DatabaseSource lookup; nothing in this project
            // affects it.
            return DatabaseSource.GetLanguageText(customFile);
        }

        /// <summary>
        /// Starts from the default layouts and drops each section, listing or listing column
        /// whose Include flag is off; the sort and merge flags carry over.
        /// </summary>
        public DatabaseReferenceSettings UpgradeSettings() {
            // Every section starts out present. Each Drop call then removes the section whose flag
            // is false; for example, with IncludeIndexes false the "Indexes" entry disappears from
            // the table layout.
            DatabaseReferenceSettings options = DatabaseReferenceSettings.CreateDefaultSettings();

            Drop(options.DatabaseLayoutSettings, IncludeDatabaseComments, "Description");
            Drop(options.DatabaseLayoutSettings, IncludeDatabaseRemarks, "Remarks");

            Drop(options.TableLayoutSettings, IncludeTableComments, "Description");
            Drop(options.TableLayoutSettings, IncludeTableColumns, "Columns");
            Drop(options.TableLayoutSettings, IncludeIndexes, "Indexes");
            Drop(options.TableLayoutSettings, IncludeForeignKeys, "Relationships");
            Drop(options.TableLayoutSettings, IncludeConstraints, "Constraints");
            Drop(options.TableLayoutSettings, IncludeTableTriggers, "Triggers");
            Drop(options.TableLayoutSettings, IncludeTableDefinitions, "Definition");
            Drop(options.TableLayoutSettings, IncludeTableRemarks, "Remarks");
            Drop(options.TableLayoutSettings, IncludeRecordCount, "RecordCount");
            // This runs after the "Columns" section may already have been dropped; if
            // IncludeTableColumns is false, DropColumns finds no "Columns" entry and changes
            // nothing.
            DropColumns(options.TableLayoutSettings, IncludeColumnComments, IncludeColumnDataType, IncludeColumnNullability, IncludeColumnDefault);

            Drop(options.ViewLayoutSettings, IncludeViewComments, "Description");
            Drop(options.ViewLayoutSettings, IncludeViewDefinitions, "Definition");
            Drop(options.ViewLayoutSettings, IncludeViewTriggers, "Triggers");
            Drop(options.ViewLayoutSettings, IncludeViewTables, "References");
            Drop(options.ViewLayoutSettings, IncludeViewRemarks, "Remarks");
            DropColumns(options.ViewLayoutSettings, IncludeViewColumnComments, IncludeViewColumnDataType, IncludeViewColumnNullability, IncludeViewColumnDefault);

            // Procedures and functions share the same Procedure and Parameter flags, so a single
            // loop applies them to both layout lists.
            foreach (List<LayoutSetting> routine in new List<LayoutSetting>[] { options.ProcedureLayoutSettings, options.FunctionLayoutSettings }) {
                Drop(routine, IncludeProcedureComments, "Description");
                Drop(routine, IncludeProcedureDefinitions, "Definition");
                Drop(routine, IncludeProcedureRemarks, "Remarks");
                // Only the nested Settings list of each entry is changed while iterating over
                // routine itself, so the enumeration is not disturbed.
                foreach (LayoutSetting setting in routine) {
                    if (setting.PropertyType == "Parameters") {
                        Drop(setting.Settings, IncludeParameterComments, "Description");
                        Drop(setting.Settings, IncludeParameterType, "NativeType");
                        Drop(setting.Settings, IncludeParameterDirection, "Direction");
                    }
                }
            }

            // The sort and merge flags are copied directly and do not depend on which sections
            // were dropped above.
            options.SortTableColumns = SortTableColumns;
            options.SortViewColumns = SortViewColumns;
            options.MergeTableTopics = MergeTableTopics;
            options.MergeViewTopics = MergeViewTopics;
            options.MergeProcedureTopics = MergeProcedureTopics;
            options.MergeFunctionTopics = MergeFunctionTopics;
            options.ApplyDefinitionStyles = ApplyDefinitionStyles;
            return options;
        }

        /// <summary>
        /// When the flag is false, every entry with a matching PropertyType is removed, duplicates
        /// included. When no entry matches, or the flag is true, the list is left unchanged.
        /// </summary>
        private static void Drop(List<LayoutSetting> settings, bool include, string propertyType) {
            if (!include) {
                settings.RemoveAll(delegate(LayoutSetting setting) { return setting.PropertyType == propertyType; });
            }
        }

        /// <summary>
        /// Trims the nested column settings of each "Columns" entry. Only those nested lists are
        /// changed while the loop enumerates the outer list, and a list with no "Columns" entry is
        /// left as it is.
        /// </summary>
        private static void DropColumns(List<LayoutSetting> settings, bool comments, bool dataType, bool nullability, bool defaultValue) {
            foreach (LayoutSetting setting in settings) {
                if (setting.PropertyType == "Columns") {
                    Drop(setting.Settings, comments, "Description");
                    Drop(setting.Settings, dataType, "NativeType");
                    Drop(setting.Settings, nullability, "Nullable");
                    Drop(setting.Settings, defaultValue, "DefaultValue");
                }
            }
        }
    }
}
