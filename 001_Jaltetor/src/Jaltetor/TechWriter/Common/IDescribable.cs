namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Interface for something we describe
    /// </summary>
    public interface IDescribable
    {
        /// <summary>
        /// Full descript on
        /// </summary>
        DocBookFragment Description
        {
            // Only a getter is required, so consumers of this interface read descriptions but
            // cannot set them through it.
            get;
        }

        /// <summary>
        /// A short title
        /// </summary>
        string Title
        {
            get;
        }

        /// <summary>
        /// The name of the element
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// Set to true to exclude the member from the document
        /// </summary>
        bool Exclude
        {
            // Only a getter is required. Implementers decide whether and how exclusion can be
            // changed.
            get;
        }

        /// <summary>
        /// The name that identifies the element across sources
        /// </summary>
        string GlobalName
        {
            get;
        }

        /// <summary>
        /// Comment sections whose tags the user defined, by tag name
        /// </summary>
        DocBookFragmentMap UserDefinedComments
        {
            get;
        }

        /// <summary>
        /// A copy of the element
        /// </summary>
        IDescribable Clone();
    }
}
