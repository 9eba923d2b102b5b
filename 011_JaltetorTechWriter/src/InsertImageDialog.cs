/*
 * Lists every key in the project's image cache and closes with OK once a key is chosen. A key is
 * chosen by double-clicking a listed entry or pressing OK with one selected, or by browsing for an
 * image file, which is first stored in the cache. The caller reads the chosen key from
 * SelectedImage after ShowDialog returns OK.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Insert > Image: picks an image already in the project's image cache, or imports a file into
    /// the cache ("Imported Images") and picks that one.
    /// </summary>
    public class InsertImageDialog : Form
    {
        private Project mProject;
        private ListBox mImageList = new ListBox();
        /// <summary>
        /// Stays null until Choose finds a selection or Browse stores an image.
        /// </summary>
        private string mSelectedImage;

        public InsertImageDialog(Project project)
        {
            mProject = project;
            Text = "Insert Image";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 260);
            mImageList.SetBounds(12, 12, 336, 200);
            foreach (string key in project.ImageCache.GetAllImageKeys())
                mImageList.Items.Add(key);
            mImageList.DoubleClick += delegate { Choose(); };
            Button browse = new Button(), ok = new Button(), cancel = new Button();
            browse.Text = "&Browse...";
            browse.Location = new Point(12, 225);
            browse.Click += delegate { Browse(); };
            ok.Text = "OK";
            ok.Location = new Point(192, 225);
            // OK has no DialogResult of its own, so with nothing selected the dialog stays open.
            ok.Click += delegate { Choose(); };
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(273, 225);
            Controls.AddRange(new Control[] { mImageList, browse, ok, cancel });
            CancelButton = cancel;
        }

        /// <summary>
        /// The cache key of the chosen image; null when nothing was chosen.
        /// </summary>
        public string SelectedImage { get { return mSelectedImage; } }

        private void Choose()
        {
            mSelectedImage = mImageList.SelectedItem as string;
            // With no selected key the dialog stays open and SelectedImage stays null.
            if (mSelectedImage != null) DialogResult = DialogResult.OK;
        }

        private void Browse()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Images (*.png;*.gif;*.jpg;*.jpeg;*.bmp)|*.png;*.gif;*.jpg;*.jpeg;*.bmp";
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            // The loaded image is disposed as soon as PutImage returns; the dialog keeps only the
            // key that PutImage returns.
            using (Image image = Image.FromFile(dialog.FileName))
            {
                // Stored under the file name without its folder, so a path ending in logo.png
                // gives logo.png, in the Imported Images group. The returned key becomes the
                // selection even though the list does not show it.
                mSelectedImage = mProject.ImageCache.PutImage(image, Path.GetFileName(dialog.FileName), "Imported Images");
            }
            DialogResult = DialogResult.OK;
        }
    }
}
