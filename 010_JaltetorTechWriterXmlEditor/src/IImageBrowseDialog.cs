/*
 * Describes a modal image browsing dialog that exposes the chosen image name and a cached image
 * file with its path.
 */
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;


namespace Jaltetor.TechWriter.XmlEditor
{
    public interface IImageBrowseDialog
    {
        DialogResult ShowDialog();
        string SelectedImage { get; }
        ImageFile CachedImageFile { get; }
        string CachedImagePath { get; }
    }
}
