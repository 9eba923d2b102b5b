/*
 * Runs a four-page wizard that imports annotations into a project: the user picks a location, maps
 * imported source ids to project sources, chooses options, and the process page then does the
 * import. The page objects are created once and kept in fields, so choices made on earlier pages
 * can still be read when OnPageNext binds later pages. Each page is bound as it is entered. The
 * mapping page therefore sees the location chosen just before it, and the process page gets a
 * snapshot of every earlier choice.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public class ImportWizard : WizardDialog
    {
        private ImportLocationPage mImportLocationPage;
        private ImportProcessPage mImportProcessPage;
        private ImportOptionsPage mImportOptionsPage;
        private ImportMappingPage mImportMappingPage;
        
        private Project mProject;
        private Output mOutput;

        private IContainer components = null;

        /// <summary>
        /// OnPageNext needs the project. A wizard built with the parameterless constructor has
        /// none, and reaching the mapping page would then fail on mProject.Sources.
        /// </summary>
        public ImportWizard(Project project)
            : this()
        {
            mProject = project;
        }

        public ImportWizard()
        {
            InitializeComponent();

            mImportLocationPage = new ImportLocationPage();
            mImportMappingPage = new ImportMappingPage();
            mImportOptionsPage = new ImportOptionsPage();
            mImportProcessPage = new ImportProcessPage();

            // The order pages are added in is the navigation order, and OnPageNext relies on it:
            // mapping comes after location, and process comes last.
            this.Pages = new List<WizardPageBase>();
            this.Pages.Add(mImportLocationPage);
            this.Pages.Add(mImportMappingPage);
            this.Pages.Add(mImportOptionsPage);
            this.Pages.Add(mImportProcessPage);

            this.FinishEnabled = false;
            this.CurrentPageIndex = 0;

            this.Text = "Import Annotations";
        }
            
        public override void OnFinish()
        {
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

        public override void OnPageNext()
        {
            base.OnPageNext();

            // The current page is checked after base.OnPageNext has run, so each branch binds the
            // page that is being entered.
            if (Pages[CurrentPageIndex] == mImportMappingPage)
            {
                mImportMappingPage.Bind(mImportLocationPage.SelectedLocation, mProject.Sources);
            }
            else if (Pages[CurrentPageIndex] == mImportProcessPage)
            {
                Dictionary<string, string> idMap = mImportMappingPage.SourceMap;
                Dictionary<string, Source> sources = Source.ListToDictionary(mProject.Sources);

                Dictionary<string, Source> map = new Dictionary<string, Source>();

                // Each string value of the mapping page's map is looked up in the project's
                // sources, so the process page gets Source objects rather than ids. A value that
                // is not found makes the dictionary indexer throw KeyNotFoundException.
                foreach (string key in idMap.Keys)
                {
                    map.Add(key, sources[idMap[key]]);
                }

                mImportProcessPage.Bind(
                    mProject,
                    mImportLocationPage.SelectedLocation,
                    mImportOptionsPage.DiscardExisting,
                    mImportOptionsPage.IgnoreBlanks,
                    map,
                    mImportMappingPage.ImportCoverPage,
                    mImportMappingPage.ImportDocumentOverview,
                    mImportMappingPage.ImportHeaderFooter);
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
    }
}
