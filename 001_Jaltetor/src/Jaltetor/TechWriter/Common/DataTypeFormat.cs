namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Style in which data types are shown
    /// </summary>
    public enum DataTypeFormat
    {
        /// <summary>
        /// ADO.NET Format
        /// </summary>
        Ado,

        /// <summary>
        /// Native style
        /// </summary>
        Native,

        /// <summary>
        /// Microsoft .NET Style
        /// </summary>
        DotNet,

        /// <summary>
        /// Microsoft C# style
        /// </summary>
        CSharp,
        
        /// <summary>
        /// Microsoft Visual Basic style
        /// </summary>
        VB,

        /// <summary>
        /// Java style
        /// </summary>
        Java
    }

}
