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
    /// How layout properties are shown; None is zero and so the default.
    /// </summary>
    public enum LayoutPropertyDisplay
    {
        None,
        Grid,
        Section,
        List,
        UserDefined
    }
}
