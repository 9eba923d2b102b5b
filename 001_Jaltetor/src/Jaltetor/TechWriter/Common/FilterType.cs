using System.Xml.Serialization;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Kind of filter
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Not set
        /// </summary>
        None,
        
        /// <summary>
        /// Include
        /// </summary>
        Include,
        
        /// <summary>
        /// Exclude
        /// </summary>
        Exclude
    }
}
