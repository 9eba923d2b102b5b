using System;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Common
{
    /// <summary>
    /// Asks for a folder. It opens at SelectedPath, or else at InitialFolder (a folder path or the
    /// name of an Environment.SpecialFolder such as "Desktop").
    /// </summary>
    public class OpenFolderDialog
    {
        public string InitialFolder { get; set; }
        public string SelectedPath { get; set; }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                Environment.SpecialFolder special;
                dialog.SelectedPath = !string.IsNullOrEmpty(SelectedPath) ? SelectedPath
                    : Enum.TryParse(InitialFolder, out special) ? Environment.GetFolderPath(special) : InitialFolder;
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
