/*
 * Declares the handler signature for events that report an annotation change.
 */
using System.Windows.Forms;

namespace Jaltetor.TechWriter.XmlEditor
{
    public delegate void AnnotationChangedHandler(object sender, AnnotationChangedEventArgs e);
}
