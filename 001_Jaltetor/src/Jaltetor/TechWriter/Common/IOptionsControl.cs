/*
 * Contract for an options panel: Bind attaches it to a Project, Unbind detaches it, and
 * OptionChanged reports each edit.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace Jaltetor.TechWriter.Common
{
    public interface IOptionsControl
    {
        void Bind(Project project);
        void Unbind();
        event EventHandler<EventArgs> OptionChanged;
        string Heading { get; }
        int Level { get; }
    }
}
