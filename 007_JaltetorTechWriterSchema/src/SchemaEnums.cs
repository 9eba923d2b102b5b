/*
 * Defines enumerations that classify schemas, derivations, content, compositors, layout topics and
 * layout properties, plus internal restriction, whitespace and add-subtract values. The public
 * members carry EnumMember for data-contract serialization, which writes enum values by name, so
 * renaming a member changes the serialized form. Where only the first member is numbered, the rest
 * count up from it. SchemaLayoutSetting converts SchemaLayoutPropertyType names to strings and
 * back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Jaltetor.TechWriter.Schema
{
    public enum SchemaType
    {
        /// <summary>
        /// None is 0, the default for an unset field; Xsd, Xml and Dtd take 1, 2 and 3, so
        /// inserting a member would renumber every member after it.
        /// </summary>
        [EnumMember]
        None = 0,
        [EnumMember]
        Xsd,
        [EnumMember]
        Xml,
        [EnumMember]
        Dtd,
    }

    public enum SchemaDerivationType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Extension,
        [EnumMember]
        Restriction,
        [EnumMember]
        Union,
        [EnumMember]
        Substitution,
        [EnumMember]
        List,
        [EnumMember]
        New
    }

    public enum SchemaContentType
    {
        [EnumMember]
        Empty = 0,
        [EnumMember]
        TextOnly,
        [EnumMember]
        ElementOnly,
        [EnumMember]
        Mixed,
        [EnumMember]
        SoapArray
    }

    public enum SchemaCompositorType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Sequence,
        [EnumMember]
        Choice,
        [EnumMember]
        All
    }

    public enum SchemaLayoutTopic
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Overview,
        [EnumMember]
        ElementSummary,
        [EnumMember]
        Element,
        [EnumMember]
        AttributeSummary,
        [EnumMember]
        Attribute,
        [EnumMember]
        ComplexTypeSummary,
        [EnumMember]
        ComplexType,
        [EnumMember]
        SimpleTypeSummary,
        [EnumMember]
        SimpleType
    }

    /// <summary>
    /// Member names double as layout setting strings: SchemaLayoutSetting returns them from
    /// PropertyType and parses them back with Enum.Parse, so a rename breaks saved names.
    /// </summary>
    public enum SchemaLayoutPropertyType
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Elements,
        [EnumMember]
        Attributes,
        [EnumMember]
        SimpleTypes,
        [EnumMember]
        ComplexTypes,
        [EnumMember]
        Name,
        [EnumMember]
        NameReference,
        [EnumMember]
        Description,
        [EnumMember]
        Definition,
        [EnumMember]
        Remarks,
        [EnumMember]
        SeeAlso,
        [EnumMember]
        Default,
        [EnumMember]
        DefaultValue,
        [EnumMember]
        Type,
        [EnumMember]
        Enumerations,
        [EnumMember]
        Example,
        [EnumMember]
        Restrictions,
        [EnumMember]
        ReferencedBy,
        [EnumMember]
        Required,
        [EnumMember]
        ContentModel,
        [EnumMember]
        Compositors,
        [EnumMember]
        Nillable,
        [EnumMember]
        Occurrences,
        [EnumMember]
        Namespace,
        [EnumMember]
        Prefix,
        [EnumMember]
        Component,
        [EnumMember]
        Value,
        /// <summary>
        /// UserDefined makes SchemaLayoutSetting.Id return the inherited UserDefined value instead
        /// of the type name.
        /// </summary>
        [EnumMember]
        UserDefined,
        [EnumMember]
        AttributeName,
        [EnumMember]
        ParticleName,
        [EnumMember]
        References
    }

    /// <summary>
    /// Each value is its own bit, so several restrictions fit in one value; for example, Length |
    /// Pattern is 1 + 8 = 9, and a bitwise AND or HasFlag tests for one of them.
    /// </summary>
    [Flags]
    internal enum RestrictionFlags
    {
        Length = 1,
        MinLength = 2,
        MaxLength = 4,
        Pattern = 8,
        Enumeration = 16,
        WhiteSpace = 32,
        MaxInclusive = 64,
        MaxExclusive = 128,
        MinInclusive = 256,
        MinExclusive = 512,
        TotalDigits = 1024,
        FractionDigits = 2048
    }

    /// <summary>
    /// These members are unnumbered, so Preserve is 0 and is therefore the default.
    /// </summary>
    internal enum XmlSchemaWhiteSpace
    {
        Preserve,
        Replace,
        Collapse
    }
    internal enum AddSubtractState
    {
        StartPlusInc,
        StartMinusInc,
        MaxMinusInc,
        MinPlusInc
    }
}
