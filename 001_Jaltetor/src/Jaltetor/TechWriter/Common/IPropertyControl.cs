/*
 * Property page component that binds to a Project and a Source, shows a Heading and Summary, and
 * can be validated with or without messages.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Jaltetor.TechWriter.Common
{
    public interface  IPropertyControl : IComponent
    {
       string Heading { get; }
        string Summary { get; }
        void Bind(Project project, Source source);
        bool Skip { get; }
        bool IsValid(bool suppressMessages);
    }
}
