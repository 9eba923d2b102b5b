namespace Jaltetor.TechWriter
{
    /// <summary>
    /// What the source wizard does with an unresolved dependency: add it as a source of its own,
    /// merge it into the new source, or leave it out.
    /// </summary>
    public enum DependencyAction
    {
        Add,
        Merge,
        Ignore
    }
}
