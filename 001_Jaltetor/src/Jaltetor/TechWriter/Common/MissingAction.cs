namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// How to treat missing data
    /// </summary>
    public enum MissingAction
    {
        /// <summary>
        /// Mark it with a highlighter or such
        /// </summary>
        MarkWithError,

        /// <summary>
        /// Just omit the section
        /// </summary>
        OmitSection,

        /// <summary>
        /// Leave the area blank but not colored and let someone else fill in the data
        /// </summary>
        LeaveBlank
    }
}
