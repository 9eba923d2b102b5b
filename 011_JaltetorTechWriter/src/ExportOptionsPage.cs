/*
 * Wizard page where the user picks the export file format, the comment model and whether to export
 * only modified annotations. Bind presets the comment-model radio from the sources. It shows a
 * native-format option only when all sources share one runtime type that supports one. The public
 * properties read the radios and checkbox back, and IsValid refuses to continue until both a
 * comment model and a file format are chosen. The CheckedChanged handlers tie the groups together:
 * CSV locks the comment model to plain text and forces modified-only, and native disables the
 * modified-only box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Jaltetor.TechWriter.Schema;
using Jaltetor.TechWriter.WebService;

namespace Jaltetor.TechWriter
{
    public partial class ExportOptionsPage : WizardPageBase
    {
        public ExportOptionsPage()
        {
            InitializeComponent();
        }

        #region private data

        /// <summary>
        /// Page size captured on the first layout pass; zero height marks it as not yet recorded.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;

        /// <summary>
        /// Returned by FileFormat when the native radio is checked; assigned through
        /// NativeFileFormat, which Bind calls.
        /// </summary>
        private FileFormat mNativeFileFormat;
        private CommentModel mCommentModel;
        /// <summary>
        /// Set by Bind when some source's comment model differs from the first source's.
        /// </summary>
        protected string mWarning;
        #endregion

        #region public properties

        public bool NativeFormatSelected
        {
            get { return mNativeFormat.Checked; }
        }

        public bool ModifiedOnly
        {
            get { return mModifiedOnly.Checked; }
        }

        /// <summary>
        /// Only AccessModule, SqlScript, MergedXsd and WsdlFile make the native button visible; every
        /// other value hides it.
        /// </summary>
        public FileFormat NativeFileFormat
        {
            get { return mNativeFileFormat; }
            set 
            { 
                mNativeFileFormat = value;
                switch (mNativeFileFormat)
                {
                    case FileFormat.AccessModule:
                        mNativeFormat.Visible = true;
                        mNativeFormat.Text = "Access Module";
                        break;
                    case FileFormat.SqlScript:
                        mNativeFormat.Visible = true;
                        mNativeFormat.Text = "SQL Script";
                        break;
                    case FileFormat.MergedXsd:
                    case FileFormat.WsdlFile:
                        mNativeFormat.Visible = true;
                        mNativeFormat.Text = "XSD with merged annotations";
                        break;
                    default:
                        mNativeFormat.Visible = false;
                        break;
                }
            }
        }

        public CommentModel CommentModel
        {
            get
            {
                // Returns the first checked radio in this fixed order; the four share a panel, so
                // normally at most one is checked. None checked gives NotSpecified, which IsValid
                // rejects.
                if (mXhtmlFormat.Checked)
                    return CommentModel.XHTML;

                if (mXmlCommentsFormat.Checked)
                    return CommentModel.XmlComments;

                if (mJavaDocFormat.Checked)
                    return CommentModel.JavaDoc;

                if (mPlainTextFormat.Checked)
                    return CommentModel.PlainText;

                return CommentModel.NotSpecified;
            }
        }

        public FileFormat FileFormat
        {
            get
            {
                // The three format radios share a panel and XML starts checked, so this yields Xml
                // until the user changes it; a checked native radio yields whatever
                // mNativeFileFormat holds.
                if (mCsvFile.Checked)
                    return FileFormat.CommaDelimited;

                if (mXmlFile.Checked)
                    return FileFormat.Xml;

                if (mNativeFormat.Checked)
                    return mNativeFileFormat;

                return FileFormat.NotSpecified;
            }
        }
        #endregion

        #region public methods
        public void Bind(List<Source> sources)
        {
            bool b;

            // The first source's comment model becomes the default; with no sources the field
            // keeps its previous value.
            if (sources.Count > 0)
            {
                mCommentModel = sources[0].CommentModel;
            }

            if (sources.Count > 1)
            {
                for (int i = 1; i < sources.Count; i++)
                {
                    if (sources[i].CommentModel != mCommentModel)
                    {
                        mWarning = "Multiple CommentModels detected.";
                        break;
                    }
                }
            }

            // HTML maps onto the XHTML radio and HtmlDoc onto the JavaDoc radio; any other model
            // clears all four radios, so the user must choose one.
            switch (mCommentModel)
            {
                case CommentModel.XHTML:
                case CommentModel.HTML:
                    mXhtmlFormat.Checked = true;
                    break;
                case CommentModel.XmlComments:
                    mXmlCommentsFormat.Checked = true;
                    break;
                case CommentModel.JavaDoc:
                case CommentModel.HtmlDoc:
                    mJavaDocFormat.Checked = true;
                    break;
                case CommentModel.PlainText:
                    mPlainTextFormat.Checked = true;
                    break;
                default:
                    mXhtmlFormat.Checked = false;
                    mXmlCommentsFormat.Checked = false;
                    mJavaDocFormat.Checked = false;
                    mPlainTextFormat.Checked = false;
                    break;
            }

            // b ends true only when each source has the same runtime type as the one before it.
            // For example, three XsdSource objects pass, but an XsdSource followed by an
            // AccessSource fails; an empty list fails.
            if (sources.Count == 0)
                b = false;
            else
            {
                b = true;
                for (int i = 1; i < sources.Count; i++)
                {
                    if (sources[i].GetType() != sources[i-1].GetType())
                    {
                        b = false;
                        break;
                    }
                }
            }

            if (b)
            {
                mNativeFormat.Visible = true;
                if (sources[0] is AccessSource)
                {
                    // The setter writes its own label, so the text is assigned afterwards to
                    // replace it; swapping these lines would leave the setter's wording.
                    NativeFileFormat = FileFormat.AccessModule;
                    mNativeFormat.Text = "Access module that updates annotations";
                }
                else if (sources[0] is XsdSource)
                {
                    NativeFileFormat = FileFormat.MergedXsd;
                    mNativeFormat.Text = "XSDs with merged annotations";
                }
                else if (sources[0] is WsdlSource)
                {
                    NativeFileFormat = FileFormat.WsdlFile;
                    mNativeFormat.Text = "XSDs with merged annotations";
                }
                else if ((sources[0] is DatabaseSource) &&
                    (sources[0] as DatabaseSource).CanWriteAnnotationsToScript)
                {
                    NativeFileFormat = FileFormat.SqlScript;
                    mNativeFormat.Text = "SQL script that updates annotations";
                }
                else
                {
                    mNativeFormat.Visible = false;
                }
            }
            else
                mNativeFormat.Visible = false;
        }

        public override bool IsValid(bool suppressMessages)
        {
            // The comment model is checked first and each failure returns at once, so at most one
            // message appears per call.
            if (CommentModel == CommentModel.NotSpecified)
            {
                if (!suppressMessages)
                     MessageBox.Show("Comment model must be specified.", "Missing Comment Model",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return false;
            }


            if (FileFormat == FileFormat.NotSpecified)
            {
                if (!suppressMessages)
                     MessageBox.Show("Export file format must be specified.", "Missing Export File Format",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return false;
            }

            return true;
        }
        #endregion
        #region event dispatching
        private void ExportOptionsPage_Resize(object sender, EventArgs e)
        {
        }

        private void ExportOptionsPage_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = this.Height;
                mOriginalWidth = this.Width;
            }
        }

        private void mCsvFile_CheckedChanged(object sender, EventArgs e)
        {
            // Checking CSV checks plain text, and unchecking CSV clears it, so leaving CSV leaves
            // no comment model selected until one is picked.
            mPlainTextFormat.Checked = mCsvFile.Checked;

            mXhtmlFormat.Enabled = !mCsvFile.Checked;
            mXmlCommentsFormat.Enabled = !mCsvFile.Checked;
            mJavaDocFormat.Enabled = !mCsvFile.Checked;
            mModifiedOnly.Enabled = !mCsvFile.Checked;
            // The box stays checked after CSV is cleared but becomes editable again.
            if (mCsvFile.Checked)
                mModifiedOnly.Checked = true;
        }

        private void mNativeFormat_CheckedChanged(object sender, EventArgs e)
        {
            // Only the enabled state changes, so ModifiedOnly still reports the box's last checked
            // value.
            mModifiedOnly.Enabled = !mNativeFormat.Checked;
        }
        #endregion

    }
}
