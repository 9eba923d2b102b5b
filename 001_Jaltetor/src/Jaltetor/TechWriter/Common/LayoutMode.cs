/*
 * Layout enums: LayoutMode picks edit, display or design (Edit is 0 and so the default value), and
 * LayoutPropertyDisplay names how properties are shown, with many alias names sharing five base
 * values.
 */
using System.Collections.Generic;

namespace Jaltetor.TechWriter.Common
{
    public enum LayoutMode
    {
        Edit,
        Display,
        Design,
    }

    /// <summary>
    /// An alias holds its base value, so Table == Grid and Row == Grid are true, a switch cannot
    /// list both, and ToString on such a value may return any name that shares it.
    /// </summary>
    public enum LayoutPropertyDisplay
    {
        None,
        Grid,
        Section,
        List,
        UserDefined,

        // Names the parts use for the same kinds.
        HeadingOrListOrTable = Section,
        InheritedFromReader = Section,
        CaptionAndValue = Section,
        Required = Section,
        RequiredOnly = Section,
        Table = Grid,
        Row = Grid,
        DisplayAlways = Grid,
        CaptionAndLayout = Grid,
        LayoutAndUserProperties = Grid,
        Detail = Grid,
        Custom = List,
        Subheading = List,
        Basic = List,
        InlineCaption = List,
        Text = UserDefined,
        Vertical = UserDefined,
        Advanced = UserDefined,
        HeadingOrTable = UserDefined,
        CaptionAndUserProperties = UserDefined,
        Optional = UserDefined
    }
}
