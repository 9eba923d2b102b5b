/*
 * Declares read-write boolean options for a schema reference output. Most are Include flags
 * grouped by the schema item they affect: attributes, complex types, content models, elements,
 * enumerations, namespaces, simple types and the schema itself. The rest apply definition styles,
 * merge or omit topics, or sort non-sequenced contents. The interface holds no logic, so defaults
 * and how each flag takes effect rest with implementers and their callers.
 */
namespace Jaltetor.TechWriter.Schema
{
    public interface ISchemaReferenceSettings
    {
        /// <summary>
        /// This is the only flag that neither includes, merges, omits nor sorts.
        /// </summary>
        bool ApplyDefinitionStyles { get; set; }
        bool IncludeAttributeComments { get; set; }
        bool IncludeAttributeDefault { get; set; }
        bool IncludeAttributeDefinition { get; set; }
        bool IncludeAttributeEnumerations { get; set; }
        bool IncludeAttributeReferences { get; set; }
        bool IncludeAttributeRemarks { get; set; }
        bool IncludeAttributeRequired { get; set; }
        bool IncludeAttributeRestrictions { get; set; }
        bool IncludeAttributeType { get; set; }
        bool IncludeComplexTypeBaseType { get; set; }
        bool IncludeComplexTypeComments { get; set; }
        bool IncludeComplexTypeDefinition { get; set; }
        bool IncludeComplexTypeReferences { get; set; }
        bool IncludeComplexTypeRemarks { get; set; }
        bool IncludeContentModelComments { get; set; }
        bool IncludeContentModelCompositor { get; set; }
        bool IncludeContentModelDefault { get; set; }
        bool IncludeContentModelOccurs { get; set; }
        bool IncludeContentModelType { get; set; }
        bool IncludeElementComments { get; set; }
        bool IncludeElementDefault { get; set; }
        bool IncludeElementDefinition { get; set; }
        bool IncludeElementEnumerations { get; set; }
        bool IncludeElementExample { get; set; }
        bool IncludeElementNillable { get; set; }
        bool IncludeElementReferences { get; set; }
        bool IncludeElementRemarks { get; set; }
        bool IncludeElementRestrictions { get; set; }
        bool IncludeElementType { get; set; }
        bool IncludeEnumerationComments { get; set; }
        bool IncludeNamespaceDefinition { get; set; }
        bool IncludeNamespacePrefix { get; set; }
        bool IncludePrefixOnObjects { get; set; }
        bool IncludeSchemaComments { get; set; }
        bool IncludeSchemaRemarks { get; set; }
        bool IncludeSimpleTypeBaseType { get; set; }
        bool IncludeSimpleTypeComments { get; set; }
        bool IncludeSimpleTypeDefinition { get; set; }
        bool IncludeSimpleTypeEnumerations { get; set; }
        bool IncludeSimpleTypeReferences { get; set; }
        bool IncludeSimpleTypeRemarks { get; set; }
        bool IncludeSimpleTypeRestrictions { get; set; }
        /// <summary>
        /// There is one Merge flag per item kind, four in all, while only attributes have an Omit
        /// flag.
        /// </summary>
        bool MergeAttributeTopics { get; set; }
        bool MergeComplexTypeTopics { get; set; }
        bool MergeElementTopics { get; set; }
        bool MergeSimpleTypeTopics { get; set; }
        bool OmitAttributeTopics { get; set; }
        /// <summary>
        /// ComplexTypeOptionsControl binds its sort checkbox to a property of this name on
        /// SchemaReferenceSettings.
        /// </summary>
        bool SortNonSequencedContents { get; set; }
    }
}
