namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Which class of annotations
    /// </summary>
    public enum AnnotationType
    {
        /// <summary>
        /// No Annotation type
        /// </summary>
        None,

        /// <summary>
        /// Used as the title of an element
        /// </summary>
        Title,

        /// <summary>
        /// Used as the description of an element
        /// </summary>
        Description  
    }
}
