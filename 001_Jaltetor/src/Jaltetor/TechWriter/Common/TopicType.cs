namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Each topic kind is followed by its Subtopic variant; member order sets the numeric values.
    /// </summary>
    public enum TopicType
    {
        DocumentOverview,
        DocumentOverviewSubtopic,
        SourceOverview,
        SourceOverviewSubtopic,
        ItemSummary,
        ItemSummarySubtopic,
        Item,
        ItemSubtopic
    }
}
