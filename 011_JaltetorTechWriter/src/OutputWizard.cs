/*
 * Asks for the type and name of a new output on a single page. On finish it creates the output
 * through OutputFactory and gives it a file name that no existing output of the project uses.
 * OnFinish needs the Project constructor, because the project supplies the base name, the sources
 * and the existing outputs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Jaltetor.TechWriter.Common;
using System.IO;

namespace Jaltetor.TechWriter
{
    public class OutputWizard : WizardDialog
    {
        private IContainer components = null;

        private AddOutputPage mAddOutputPage;

        private Project mProject;
        private Output mOutput;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AddDatabaseWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 354);
            this.Name = "AddDatabaseWizard";
            this.Text = "AddDatabaseWizard";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The chained constructor runs first, so mAddOutputPage already exists when it is bound to
        /// the project's outputs.
        /// </summary>
        public OutputWizard(Project project)
            : this()
        {
            mProject = project;
            mAddOutputPage.Bind(mProject.Outputs);
        }

        public OutputWizard()
        {
            InitializeComponent();

            mAddOutputPage = new AddOutputPage();

            this.Pages = new List<WizardPageBase>();
            this.Pages.Add(mAddOutputPage);

            this.FinishEnabled = true;
            this.CurrentPageIndex = 0;

            this.Text = "Add New Output Definition";
        }

        public override void OnFinish()
        {
            // The base name falls back from the project name to the first source's name, and then
            // to "output". Only null counts as missing, so an empty project name is kept.
            string name = mProject.Name;
            if (mProject.Name == null)
            {
                if (mProject.Sources.Count > 0)
                {
                    name = mProject.Sources[0].Name;
                }
                else
                {
                    name = "output";
                }
            }

            mOutput = OutputFactory.CreateOutputPublisher(
                mAddOutputPage.OutputType,
                mAddOutputPage.ItemName,
                name);

            string n = Path.GetFileNameWithoutExtension(mOutput.FileName);
            // Only the extension of the factory's file name is kept; the loop below rebuilds the
            // stem from name.
            string x = Path.GetExtension(mOutput.FileName);

            mOutput.FileName = String.Empty;

            // An empty FileName marks a candidate that has not been accepted yet. Attempt 1 uses
            // name + x, and later attempts use name_N + x. With name "Guide", x ".pdf" and an
            // existing "Guide.pdf", attempt 1 clashes and attempt 2 gives "Guide_2.pdf". Matching
            // is exact and case-sensitive. The loop ends because the list of outputs is finite.
            int count = 0;
            while (mOutput.FileName.Length == 0)
            {
                count++;

                if (count > 1)
                {
                    mOutput.FileName = name + "_" + count + x;
                }
                else
                {
                    mOutput.FileName = name + x;
                }

                foreach (Output output in mProject.Outputs)
                {
                    if (output.FileName == mOutput.FileName)
                    {
                        mOutput.FileName = String.Empty;
                        break;
                    }
                }
            }

            base.OnFinish();
        }

        public Output Output
        {
            get
            {
                return mOutput;
            }
            set
            {
                mOutput = value;
            }
        }
    }
}
