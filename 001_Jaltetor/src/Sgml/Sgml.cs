using System;
using System.Text.RegularExpressions;

namespace Sgml {
    #region DTD Types

    /// <summary>
    /// Represents an SGML Literal string.
    /// Used to represent quoted strings in an SGML DTD.
    /// </summary>
    public enum LiteralType {
        CDATA,
        SDATA,
        PI,
        };

    /// <summary>
    /// Content type of an SGML Element, ANY, EMPTY, CDATA or Regex.
    /// </summary>
    public enum DeclaredContent {
        /// <summary>
        /// Default is zero, so a DeclaredContent left unset reads as Default, not EMPTY.
        /// </summary>
        Default,
        CDATA,
        RCDATA,
        EMPTY
        };

    /// <summary>
    /// The occurrence of something in the DTD, for example on an Element.
    /// </summary>
    public enum Occurrence {
        /// <summary>
        /// Required one and only one.
        /// </summary>
        Required,

        /// <summary>
        /// Optional, zero or one.
        /// </summary>
        Optional,

        /// <summary>
        /// Zero or more.
        /// </summary>
        ZeroOrMore,

        /// <summary>
        /// One or more.
        /// </summary>
        OneOrMore,
    }

    /// <summary>
    /// The type of Attribute (CDATA, ENTITY, ID, etc).
    /// </summary>
    public enum AttributeType {
        /// <summary>
        /// Default is zero, kept apart from CDATA so an unset type differs from a declared one.
        /// </summary>
        Default,
        CDATA,
        ENTITY,
        ENTITIES,
        ID,
        IDREF,
        IDREFS,
        NAME,
        NAMES,
        NMTOKEN,
        NMTOKENS,
        NUMBER,
        NUMBERS,
        NUTOKEN,
        NUTOKENS,
        NOTATION,
        ENUMERATION
        };

    /// <summary>
    /// The presence of an Attribute, can be specified by the user, default value is the value specified
    /// in the DTD, FIXED value is the value specified and is constant for any usage of the attribute,
    /// REQUIRED is required to be specified by the user and IMPLIED is assumed.
    /// </summary>
    public enum AttributePresence {
        /// <summary>
        /// Default is zero; per the summary, it means the DTD's default value applies.
        /// </summary>
        Default,
        Fixed,
        Required,
        Implied 
        };

    /// <summary>
    /// The type of Group, normal grouping, AND, OR or sequence.
    /// </summary>
    public enum GroupType {
        /// <summary>
        /// None is zero: a group with no connector set.
        /// </summary>
        None,
        And,
        Or,
        Sequence
        };

    /// <summary>
    /// The type of Case Folding in this DTD.  For example, SGML (anglo-saxon standard) default
    /// behaviour is to fold text to UPPER case, but this implementation defaults to no case folding
    /// (which is technically the XML definition).
    /// </summary>
    public enum CaseFolding {
        /// <summary>
        /// None is zero, which is how this implementation avoids SGML's upper-case folding by
        /// default.
        /// </summary>
        None,
        ToUpper,
        ToLower
        };

    #endregion

    #region internal state machine

    /// <summary>
    /// Internal parser states; Initial is zero, so a new State field starts there.
    /// </summary>
    internal enum State {
        Initial,
        Markup,
        EndTag,
        Attr,
        AttrValue,
        Text,
        PartialTag,
        AutoClose,
        CData,
        PartialText,
        PseudoStartTag,
        Eof,
    }
    #endregion
}
