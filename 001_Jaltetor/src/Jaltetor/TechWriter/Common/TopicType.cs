/*
 * Kinds of generated topic on four levels, document, source, item summary and item, each followed
 * by its subtopic, so a subtopic's value is its topic's plus one (SourceOverview 2,
 * SourceOverviewSubtopic 3).
 */
namespace Jaltetor.TechWriter.Common
{
    public enum TopicType
    {
        DocumentOverview,
        DocumentOverviewSubtopic,
        SourceOverview,
        SourceOverviewSubtopic,
        ItemSummary,
        ItemSummarySubtopic,
        Item,
        ItemSubtopic,

        // Names the parts use for the same kinds.
        StaticText = SourceOverview,
        /// <summary>
        /// Aliases reuse existing values, so Page equals Item (6) and Section equals ItemSubtopic
        /// (7); DocumentOverview and its subtopic have no aliases.
        /// </summary>
        Source = SourceOverview,
        DocumentationDescription = SourceOverview,
        StaticSubtopic = SourceOverviewSubtopic,
        SourceSubtopic = SourceOverviewSubtopic,
        SubtopicSource = SourceOverviewSubtopic,
        Documentation = SourceOverviewSubtopic,
        Summary = ItemSummary,
        Group = ItemSummary,
        DocumentationTopic = ItemSummary,
        SummarySubtopic = ItemSummarySubtopic,
        SubtopicGroup = ItemSummarySubtopic,
        DocumentationTopicSubtopic = ItemSummarySubtopic,
        Page = Item,
        DocumentationDescriptionTopic = Item,
        Subtopic = ItemSubtopic,
        SubtopicItem = ItemSubtopic,
        Section = ItemSubtopic,
        DocumentationDescriptionSubtopic = ItemSubtopic
    }
}
