/*
 * Declares a source that lists its references and carries schema namespaces.
 */
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Schema
{
    public interface IReferencesSchema
    {
        List<Jaltetor.TechWriter.Common.ItemReferer> GetReferences();
        List<SchemaNamespace> Namespaces { get; set; }
    }
}
