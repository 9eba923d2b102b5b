/*
 * Declares a project holding a read-write list of schema namespaces.
 */
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Schema
{
    public interface ISchemaProject
    {
        List<SchemaNamespace> Namespaces {get; set;}
    }
}
