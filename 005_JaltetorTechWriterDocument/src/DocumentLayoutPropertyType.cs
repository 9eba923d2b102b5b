namespace Jaltetor.TechWriter.Document
{
    /// <summary> 
    /// Defines the types of properties stored within a document layout.
    /// </summary> 
    public enum DocumentLayoutPropertyType
    {
        /// <summary>
        /// None is the default value of an unset field of this type.
        /// </summary>
        None = 0,
        Name = 1,
        Contents = 2,
        UserDefined = 3,
    }
}
