/*
 * Declares the handler signature for events that report a selection change.
 */
namespace Jaltetor.TechWriter.XmlEditor
{
    public delegate void SelectionChangedHandler(object sender, SelectionChangedEventArgs e);
}
