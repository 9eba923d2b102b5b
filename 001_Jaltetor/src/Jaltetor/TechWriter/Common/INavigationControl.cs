using System;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// A page that runs work of its own (a verify step) and asks its host to turn navigation off
    /// while the work runs.
    /// </summary>
    public interface INavigationControl
    {
        bool IsValid(bool suppressMessages);
        event EventHandler DisableNavigation;
        event EventHandler EnableNavigation;
    }
}
