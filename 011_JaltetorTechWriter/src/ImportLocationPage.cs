/*
 * A wizard page collects the path of the file to import annotations from. The Select button fills
 * the text box through an open-file dialog. IsValid accepts a non-empty path only if the file
 * loads as XML with an Annotations root element or reads as delimited annotation data. Layout and
 * Resize keep the text box and button stretching with the page width.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public partial class ImportLocationPage : WizardPageBase
    {
        /// <summary>
        /// Zero until the first Layout pass records the baseline sizes.
        /// </summary>
        private int mOriginalHeight = 0;
        private int mOriginalWidth = 0;
        private int mOriginalButtonLeft;
        private int mOriginalBoxWidth;

        public string SelectedLocation
        {
            get
            {
                return mLocationBox.Text;
            }
        }

        public ImportLocationPage()
        {
            InitializeComponent();
        }

        public override bool IsValid(bool suppressMessages)
        {
            // An empty path is rejected before any file access.
            if (SelectedLocation.Length == 0)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("Import file must be specified.", "Missing Import File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }

            // IO failures from either check, such as a missing file or folder, are IOException
            // subclasses and land in the catch below, which shows the system message.
            try
            {
                // The XML check runs first, and the CSV check is only tried when the XML check
                // fails.
                if (!IsValidXmlFile(SelectedLocation) && !IsValidCsvFile(SelectedLocation))
                {
                    if (!suppressMessages)
                    {
                        MessageBox.Show("File does not appear to be a TechWriter Import File.", "Invalid Import File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return false;
                }
            }
            catch (IOException ex)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show(ex.Message, "Unable to Read Import File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// The file counts as delimited data unless Annotation.ReadAsDelimited throws
        /// InvalidDataException. The using block disposes the reader in either case, and other
        /// exceptions propagate to the caller.
        /// </summary>
        public static bool IsValidCsvFile(string fileName)
        {
            using (StreamReader rdr = new StreamReader(fileName))
            {
                try
                {
					Annotation anno = new Annotation();
					anno.ReadAsDelimited(rdr);
                }
                catch (InvalidDataException)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsValidXmlFile(string fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(fileName);
                // Only the root element's local name is checked, so any namespace is accepted and
                // the content is not validated.
                if (doc.DocumentElement.LocalName != "Annotations")
                {
                    return false;
                }
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        private void ImportLocationPage_Resize(object sender, EventArgs e)
        {
            if (mOriginalHeight != 0)
            {
                int changeInHeight = this.Height - mOriginalHeight;
                int changeInWidth = this.Width - mOriginalWidth;

                // Example: if the width grows from 350 to 450, the button moves from left 282 to
                // 382 and the box widens from 270 to 370. The height change is computed but not
                // applied.
                mSelectButton.Left = mOriginalButtonLeft + changeInWidth;
                mLocationBox.Width = mOriginalBoxWidth + changeInWidth;
            }
        }

        private void ImportLocationPage_Layout(object sender, LayoutEventArgs e)
        {
            // Runs once, because the baseline is only recorded while mOriginalHeight is still
            // zero.
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
                mOriginalButtonLeft = mSelectButton.Left;
                mOriginalBoxWidth = mLocationBox.Width;
           }
        }

        private void mSelectButton_Click(object sender, EventArgs e)
        {
            // The dialog opens on the XML filter (FilterIndex 2). Cancelling leaves the current
            // text unchanged.
            DialogResult result = mOpenFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                mLocationBox.Text = mOpenFileDialog.FileName;
            }
        }
    }
}
