namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// The kind of output with which this project is associated
    /// </summary>
    public enum OutputType
    {
        /// <summary>
        /// Not set
        /// </summary>
        None,
        
        /// <summary>
        /// Compiled help version 1
        /// </summary>
        Help1,
        
        /// <summary>
        /// Compiled help version 2
        /// </summary>
        Help2,
        
        /// <summary>
        /// Adobe PDF
        /// </summary>
        Pdf,
        
        /// <summary>
        /// HMTL for the web
        /// </summary>
        Web,

        /// <summary>
        /// Rich text format
        /// </summary>
        Rtf,

        /// <summary>
        /// DocBook
        /// </summary>
        DocBook
    }
}
