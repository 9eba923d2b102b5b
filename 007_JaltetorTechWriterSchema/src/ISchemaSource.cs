/*
 * Declares a schema source with read-write lists of attributes, complex types, elements, simple
 * types and namespaces, plus a read-only name.
 */
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter.Schema
{
    public interface ISchemaSource
    {
        List<SchemaAttribute> Attributes { get; set; }
        List<SchemaComplexType> ComplexTypes { get; set; }
        List<SchemaElement> Elements { get; set; }
        List<SchemaSimpleType> SimpleTypes { get; set; }
        List<SchemaNamespace> Namespaces { get; set; }
        string Name { get; }
    }
}
