/*
 * Builds the DocBook "Database Reference" content for one named database source and supplies the
 * options tabs for editing its layout. Map finds the source by name and writes the whole topic
 * tree, while GetTopics lists the same tree as database, per-type summaries and items.
 * GenerateItemTopic and GenerateSummaryTopic first store the source in a field, then create a
 * LayoutGenerator whose callbacks read that field. The callbacks fill in the properties the
 * generator leaves to this class: See Also, Referenced By, return values, and the column, trigger
 * and reference listings.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Xml;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Database
{
    /// <summary>
    /// Generates the DocBook topics of a database source: the database topic, a summary topic
    /// per item type and a topic per item, laid out by the project's DatabaseReferenceSettings.
    /// </summary>
    public class DatabaseReferenceContent : Content
    {
        /// <summary>
        /// Name of the source to map; Map throws until it is set through Source.
        /// </summary>
        private string mSourceName;
        /// <summary>
        /// The database currently being written; it is set at the start of each topic-generation
        /// call and read by every layout callback, so the callbacks are only valid during such a
        /// call.
        /// </summary>
        private DatabaseSource mSource;
        private Project mProject;
        /// <summary>
        /// The first DatabaseReferenceSettings found among the project's output settings;
        /// AreTopicsMerged defers to it.
        /// </summary>
        private DatabaseReferenceSettings mSettings;
        /// <summary>
        /// Localized labels keyed by strings such as an item type followed by "TopicTitle"; the
        /// indexer throws KeyNotFoundException when a key is absent.
        /// </summary>
        private SortedDictionary<string, string> mTextMap;

        public DatabaseReferenceContent(Project project)
            : base(project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            // Output settings may hold other kinds, so each one is tried with "as" until one of
            // the expected type turns up.
            foreach (object o in project.GetOutputSettings())
            {
                mSettings = o as DatabaseReferenceSettings;
                if (mSettings != null)
                {
                    break;
                }
            }
            // The loop leaves mSettings null when no setting matched, and the content cannot be
            // laid out without one.
            if (mSettings == null)
            {
                throw new ArgumentException("Could not locate settings in project.", "project");
            }
            Name = "Database Reference";
            AutonumberTopics = false;
            mProject = project;
            // The text map depends on the project language, so a project whose language changes
            // later keeps the map read here unless TextMap is reassigned.
            mTextMap = DatabaseSource.GetLanguageText(project.Language);
        }

        public override SortedDictionary<string, string> TextMap
        {
            get { return mTextMap; }
            set { mTextMap = value; }
        }

        /// <summary>
        /// The name of the source the content maps.
        /// </summary>
        public override string Source
        {
            get { return mSourceName; }
            set { mSourceName = value; }
        }

        /// <summary>
        /// Adds the Database options tab when there is a database source, and a tab for each item
        /// type that some database source holds.
        /// </summary>
        public static new void GetOptionsControls(List<Source> sources, List<IOptionsControl> options)
        {
            // Collects each item type once, no matter how many database sources contain it.
            List<string> itemTypes = new List<string>();
            foreach (Source source in sources)
            {
                DatabaseSource db = source as DatabaseSource;
                if (db != null)
                {
                    // Any database source at all brings in the tab for the database itself.
                    if (!itemTypes.Contains(DatabaseSource.SourceItems))
                    {
                        itemTypes.Add(DatabaseSource.SourceItems);
                    }
                    foreach (string itemType in db.GetTopLevelItemTypes())
                    {
                        if (!itemTypes.Contains(itemType))
                        {
                            itemTypes.Add(itemType);
                        }
                    }
                }
            }
            // Tabs are added in this fixed order, not in the order the types were found. For
            // example, a single database holding tables and views yields the Database, Table and
            // View tabs in that order. Types that match none of these constants get no tab.
            if (itemTypes.Contains(DatabaseSource.SourceItems)) { options.Add(new DatabaseOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.TableItems)) { options.Add(new TableOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.ViewItems)) { options.Add(new ViewOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.FunctionItems)) { options.Add(new FunctionOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.ProcedureItems)) { options.Add(new ProcedureOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.QueryItems)) { options.Add(new QueryOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.FormItems)) { options.Add(new FormOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.ReportItems)) { options.Add(new ReportOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.MacroItems)) { options.Add(new MacroOptionsControl()); }
            if (itemTypes.Contains(DatabaseSource.ModuleItems)) { options.Add(new ModuleOptionsControl()); }
        }

        /// <summary>
        /// The column's native type with its size, e.g. "varchar(50)", "decimal(10,2)" or
        /// "numeric(8)"; other types give the bare native name.
        /// </summary>
        public static string FormatColumnType(DatabaseColumn column)
        {
            string nativeType = column.NativeType;
            // Any OleDbType not listed below returns the bare native name unchanged.
            switch (column.DataType)
            {
                case OleDbType.Char:
                case OleDbType.WChar:
                case OleDbType.VarChar:
                case OleDbType.VarWChar:
                case OleDbType.VarBinary:
                    // Character and varbinary types carry their size when it is known.
                    if (column.SizeSpecified && column.Size > 0)
                    {
                        // For example, a varchar column of size 50 gives "varchar(50)", while a
                        // size of 0 or an unspecified size leaves "varchar".
                        nativeType = nativeType + "(" + column.Size + ")";
                    }
                    break;
                case OleDbType.Decimal:
                case OleDbType.Numeric:
                    // Precision is only appended when it is known and positive, scale only inside
                    // it; without a precision a positive size is used instead.
                    if (column.PrecisionSpecified && column.Precision > 0)
                    {
                        // Trace: precision 10 and scale 2 give "decimal(10,2)"; precision 10 with
                        // scale 0 gives "decimal(10)", because a zero scale is dropped.
                        nativeType = nativeType + "(" + column.Precision;
                        if (column.ScaleSpecified && column.Scale > 0)
                        {
                            nativeType = nativeType + "," + column.Scale;
                        }
                        nativeType = nativeType + ")";
                    }
                    else if (column.SizeSpecified && column.Size > 0)
                    {
                        // For example, a numeric column with no precision but size 8 gives
                        // "numeric(8)".
                        nativeType = nativeType + "(" + column.Size + ")";
                    }
                    break;
            }
            return nativeType;
        }

        public override void Map(List<Source> sources, XmlWriter writer)
        {
            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            // Source must be set before mapping, because the name is the only way to pick a source
            // out of the list.
            if (mSourceName == null)
            {
                throw new InvalidOperationException("Source property must be set.");
            }
            foreach (Source source in sources)
            {
                // Every source whose name matches is mapped in turn, so a duplicated name produces
                // a topic tree for each one.
                if (source.Name == mSourceName)
                {
                    Map(source as DatabaseSource, writer);
                }
            }
        }

        /// <summary>
        /// The database topic holds a summary topic per item type, each holding its item topics;
        /// excluded items are left out. The topics are those of GetTopics, which defines their ids.
        /// </summary>
        public void Map(DatabaseSource source, XmlWriter writer)
        {
            // GenerateAllTopics writes the topics in the order GetTopics lists them. The
            // WriteEndElement that follows closes the element still open after it returns; without
            // it, the writer's element nesting would stay unbalanced.
            GenerateAllTopics(writer, source);
            writer.WriteEndElement();
        }

        private LayoutGenerator CreateGenerator(List<LayoutSetting> settings, OrderedDictionary<string, LayoutProperty> properties)
        {
            // The generator receives the current mSource, so callers must assign it before this
            // call.
            LayoutGenerator generator = new LayoutGenerator(mProject, mSource, settings, properties, mTextMap);
            // These callbacks let the generator ask this class about properties it cannot resolve
            // itself. Each one reads mSource, mProject and mTextMap.
            generator.GetPropertyStatusDelegate = GetPropertyStatus;
            generator.WritePropertyDelegate = WriteProperty;
            generator.GetListingLengthDelegate = GetListingLength;
            generator.GetListingPropertyStatusDelegate = GetListingPropertyStatus;
            generator.WriteListingPropertyDelegate = WriteListingProperty;
            return generator;
        }

        /// <summary>
        /// Writes the topic of the source itself or of one of its items; the topic's section is
        /// left open for the caller's subtopics unless forEditing.
        /// </summary>
        public override string GenerateItemTopic(XmlWriter writer, Source source, IDescribable item, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
        {
            // Stored first because CreateGenerator and every layout callback read mSource.
            mSource = source as DatabaseSource;
            string itemType = mSource.GetTypeOfItem(item);
            // The source itself uses the id built from SourceItems, while an item's id is built
            // from its name and type. These are the same arguments GetTopics uses, so links and
            // the topic list agree.
            string topicId = item is Source ? mProject.LinkManager.GenerateIdRef(DatabaseSource.SourceItems, mSource)
                : mProject.LinkManager.GenerateIdRef(item.Name, itemType, mSource);
            LayoutGenerator generator = CreateGenerator(mSource.GetItemSettings(mProject, itemType), mSource.GetItemProperties(itemType));
            generator.EnableEditing = forEditing;
            generator.BoundAnnotationIds = boundAnnotationIds;
            generator.BoundAnnotations = boundAnnotations;
            generator.GenerateTopic(writer, this, item, topicId, null, null);
            // When editing, the topic is closed here and stands alone. Otherwise its element stays
            // open so that the caller can nest subtopics, and the caller must close it.
            if (forEditing)
            {
                writer.WriteEndElement();
            }
            return topicId;
        }

        /// <summary>
        /// Writes the summary topic of an item type, e.g. "Tables", listing its items.
        /// </summary>
        public override string GenerateSummaryTopic(XmlWriter writer, Source source, string itemType, bool forEditing, Dictionary<string, int> boundAnnotationIds, Dictionary<int, Annotation> boundAnnotations)
        {
            mSource = source as DatabaseSource;
            // The layout runs against a clone whose description is cleared and whose title is the
            // type's localized title (for example the value stored under "TablesTopicTitle"). The
            // source's own Title and Description are not assigned here.
            DatabaseSource summary = source.Clone() as DatabaseSource;
            summary.Description = DocBookFragment.Empty;
            summary.Title = mTextMap[itemType + "TopicTitle"];
            string topicId = mProject.LinkManager.GenerateIdRef(itemType, mSource);
            LayoutGenerator generator = CreateGenerator(mSource.GetSummarySettings(mProject, itemType), mSource.GetSummaryProperties(itemType));
            // IsSummary tells the generator the topic lists the items of itemType, which is also
            // passed to GenerateTopic.
            generator.IsSummary = true;
            generator.EnableEditing = forEditing;
            generator.BoundAnnotationIds = boundAnnotationIds;
            generator.BoundAnnotations = boundAnnotations;
            generator.GenerateTopic(writer, this, summary, topicId, itemType, null);
            if (forEditing)
            {
                // As in GenerateItemTopic, the element is closed only in editing mode.
                writer.WriteEndElement();
            }
            return topicId;
        }

        public override bool AreTopicsMerged(string itemType)
        {
            return mSettings.AreTopicsMerged(itemType);
        }

        /// <summary>
        /// The topic tree: the database, then each item type's summary with its items.
        /// </summary>
        public override List<Topic> GetTopics(Source source, bool showFiltered)
        {
            DatabaseSource db = source as DatabaseSource;
            List<Topic> topics = new List<Topic>();
            // The database topic is level 0, summaries are level 1 and items are level 2; Level
            // records the nesting that the flat list cannot show.
            topics.Add(CreateTopic(db, db, db.Title, mProject.LinkManager.GenerateId(DatabaseSource.SourceItems, db), 0, TopicType.Source));
            foreach (string itemType in db.GetTopLevelItemTypes())
            {
                // Unless filtered topics are requested, a type whose items are all filtered gets
                // no summary and none of its items appear.
                if (!showFiltered && db.AllItemsFiltered(itemType))
                {
                    continue;
                }
                topics.Add(CreateTopic(db, itemType, mTextMap[itemType + "TopicTitle"], mProject.LinkManager.GenerateId(itemType, db), 1, TopicType.Summary));
                foreach (IDescribable item in db.GetTopLevelItems(itemType))
                {
                    // Excluded items are listed only when showFiltered is true.
                    if (!item.Exclude || showFiltered)
                    {
                        topics.Add(CreateTopic(db, item, item.Title, mProject.LinkManager.GenerateId(item.Name, itemType, db), 2, TopicType.Item));
                    }
                }
            }
            return topics;
        }

        /// <summary>
        /// The context is the item, or the item type for a summary topic.
        /// </summary>
        private static Topic CreateTopic(Source source, object context, string title, string id, int level, TopicType topicType)
        {
            Topic topic = new Topic();
            topic.Title = title;
            topic.Context = context;
            topic.Source = source;
            topic.Id = id;
            topic.Level = level;
            topic.TopicType = topicType;
            return topic;
        }

        #region Layout delegates

        private SortedDictionary<string, ItemReferer> GetReferencedBy(IDescribable item)
        {
            // Referers come from the project's item cache, keyed by the item's type, name and
            // source.
            return mProject.ItemCache.GetReferencedBy(mSource.GetTypeOfItem(item), item.Name, mSource);
        }

        /// <summary>
        /// The properties no item holds: See Also, Referenced By and the return value.
        /// </summary>
        private LayoutGenerator.PropertyStatus GetPropertyStatus(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            // Only these three property types are handled; any other reports NotDefined.
            switch (setting.PropertyType)
            {
                case "SeeAlso":
                    // See Also always exists, because its content is the list of summary links
                    // that WriteProperty writes.
                    return LayoutGenerator.PropertyStatus.Exists;
                case "ReferencedBy":
                    SortedDictionary<string, ItemReferer> referers = GetReferencedBy(item);
                    // Exists only when the cache returns a non-empty set; both null and empty give
                    // NotExists.
                    return referers != null && referers.Count > 0 ? LayoutGenerator.PropertyStatus.Exists : LayoutGenerator.PropertyStatus.NotExists;
                case "ReturnValue":
                    // The cast assumes that only procedure items carry a ReturnValue setting.
                    return ((DatabaseProcedure)item).ReturnValue != null ? LayoutGenerator.PropertyStatus.Exists : LayoutGenerator.PropertyStatus.NotExists;
            }
            return LayoutGenerator.PropertyStatus.NotDefined;
        }

        private LayoutGenerator.PropertyStatus WriteProperty(LayoutGenerator generator, XmlWriter writer, Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            switch (setting.PropertyType)
            {
                case "SeeAlso":
                    // A link to each item type's summary topic.
                    writer.WriteStartElement("simplelist");
                    writer.WriteAttributeString("type", "inline");
                    // Skips the same types that GetTopics drops when showFiltered is false, so
                    // each link points at a summary topic that is generated.
                    foreach (string itemType in mSource.GetTopLevelItemTypes())
                    {
                        if (!mSource.AllItemsFiltered(itemType))
                        {
                            WriteLinkMember(writer, mTextMap[itemType + "TopicTitle"], mProject.LinkManager.GenerateIdRef(itemType, mSource));
                        }
                    }
                    writer.WriteEndElement();
                    return LayoutGenerator.PropertyStatus.Exists;
                case "ReturnValue":
                    // Only reached after GetPropertyStatus reported Exists, which guarantees
                    // ReturnValue is not null.
                    writer.WriteElementString("para", ((DatabaseProcedure)item).ReturnValue.NativeType);
                    return LayoutGenerator.PropertyStatus.Exists;
            }
            return LayoutGenerator.PropertyStatus.NotDefined;
        }

        private int GetListingLength(Content content, LayoutSetting setting, LayoutProperty property, IDescribable item)
        {
            if (setting.PropertyType == "ReferencedBy")
            {
                SortedDictionary<string, ItemReferer> referers = GetReferencedBy(item);
                // The count must match the indexes WriteListingProperty uses, because both read
                // the same sorted referer collection.
                return referers == null ? 0 : referers.Count;
            }
            // A return of -1 marks listings whose length this class does not supply.
            return -1;
        }

        private LayoutGenerator.PropertyStatus GetListingPropertyStatus(Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            if (listingSetting.PropertyType == "ReferencedBy" || listingSetting.PropertyType == "References")
            {
                return LayoutGenerator.PropertyStatus.Exists;
            }
            return LayoutGenerator.PropertyStatus.NotDefined;
        }

        /// <summary>
        /// The trigger's firing time and events, e.g. "Trigger After Row Insert, Update and Delete".
        /// </summary>
        private static string FormatTrigger(DatabaseTrigger trigger)
        {
            // Indexed by the trigger type's integer value, so the order of this array must follow
            // the order of that enum.
            string[] times = { "After Row ", "After ", "Before Row ", "Before ", "Instead Of " };
            List<string> events = new List<string>();
            if (trigger.OnInsert) { events.Add("Insert"); }
            if (trigger.OnUpdate) { events.Add("Update"); }
            if (trigger.OnDelete) { events.Add("Delete"); }
            string text = "Trigger " + times[(int)trigger.TriggerType];
            for (int i = 0; i < events.Count; i++)
            {
                // Events are joined with commas and a final "and". Trace: Insert alone gives
                // "Insert"; Insert with Delete gives "Insert and Delete"; all three give "Insert,
                // Update and Delete". With no events, the result ends at the time prefix.
                text += (i == 0 ? "" : i == events.Count - 1 ? " and " : ", ") + events[i];
            }
            return text;
        }

        /// <summary>
        /// References and Referenced By entries are links to the named items; a column's type is
        /// written with its size, its Required as "Yes" or "No", a trigger's type with its events.
        /// </summary>
        private LayoutGenerator.PropertyStatus WriteListingProperty(LayoutGenerator generator, XmlWriter writer, Content content, LayoutSetting listingSetting, LayoutProperty listingProperty, int listingIndex, LayoutSetting columnSetting, LayoutProperty columnProperty, IDescribable item)
        {
            string name = null;
            string type = null;
            switch (listingSetting.PropertyType)
            {
                case "ReferencedBy":
                    // The referers are copied into a list in the dictionary's sorted key order on
                    // each call, so listingIndex selects the same entry that GetListingLength
                    // counted.
                    ItemReferer referer = new List<ItemReferer>(GetReferencedBy(item).Values)[listingIndex];
                    name = referer.RefererName;
                    type = referer.RefererType;
                    break;
                case "References":
                    // References is read through reflection, so any item type exposing a
                    // List<ItemReference> property with that name works; the property must exist
                    // on the item.
                    ItemReference reference = ((List<ItemReference>)item.GetType().GetProperty("References").GetValue(item, null))[listingIndex];
                    name = reference.Name;
                    type = reference.Type;
                    break;
                case "Columns":
                    // Columns and Triggers are read as a plain IList, so any list type holding
                    // DatabaseColumn or DatabaseTrigger elements works.
                    DatabaseColumn column = (DatabaseColumn)((System.Collections.IList)item.GetType().GetProperty("Columns").GetValue(item, null))[listingIndex];
                    if (columnSetting.PropertyType == "NativeType")
                    {
                        writer.WriteString(FormatColumnType(column));
                        return LayoutGenerator.PropertyStatus.Exists;
                    }
                    if (columnSetting.PropertyType == "Nullable")
                    {
                        // The heading reads "Required", so the answer is the inverse of Nullable.
                        writer.WriteString(column.Nullable ? "No" : "Yes");
                        return LayoutGenerator.PropertyStatus.Exists;
                    }
                    // Other column fields of a Columns listing are left to the generator's default
                    // handling through NotDefined.
                    return LayoutGenerator.PropertyStatus.NotDefined;
                case "Triggers":
                    if (columnSetting.PropertyType == "TriggerType")
                    {
                        writer.WriteString(FormatTrigger((DatabaseTrigger)((System.Collections.IList)item.GetType().GetProperty("Triggers").GetValue(item, null))[listingIndex]));
                        return LayoutGenerator.PropertyStatus.Exists;
                    }
                    return LayoutGenerator.PropertyStatus.NotDefined;
                default:
                    return LayoutGenerator.PropertyStatus.NotDefined;
            }
            // Only References and Referenced By reach this point with a name and type set. The
            // Name column becomes a link to the item's topic, and every other column shows the
            // item type's label.
            if (columnSetting.PropertyType == "Name")
            {
                WriteLinkElement(writer, name, mProject.LinkManager.GenerateIdRef(name, type, mSource));
            }
            else
            {
                writer.WriteString(mSource.GetItemTypeLabel(type));
            }
            return LayoutGenerator.PropertyStatus.Exists;
        }

        #endregion
    }
}
