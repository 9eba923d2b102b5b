/*
 * Drives annotation export through four wizard pages. The constructor binds only the sources page,
 * to the project's sources. Each later page is bound in OnPageNext when it is entered, so it sees
 * the choices made on the pages before it. The included sources, the options-page format and the
 * chosen location all reach the process page, which gets the project and every option in one Bind
 * call.
 */
using System.Collections.Generic;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// Four-page wizard: sources, options, location, then process. Like ImportWizard, each page is
    /// bound from the earlier pages' choices when it is entered.
    /// </summary>
    public class ExportWizard : WizardDialog
    {
        private ExportSourcesPage mExportSourcesPage = new ExportSourcesPage();
        private ExportOptionsPage mExportOptionsPage = new ExportOptionsPage();
        private ExportLocationPage mExportLocationPage = new ExportLocationPage();
        private ExportProcessPage mExportProcessPage = new ExportProcessPage();
        /// <summary>
        /// Kept only for the process page, the one page bound with the whole project.
        /// </summary>
        private Project mProject;

        public ExportWizard(Project project)
        {
            mProject = project;
            mExportSourcesPage.Bind(project.Sources);
            Pages = new List<WizardPageBase>();
            Pages.Add(mExportSourcesPage);
            Pages.Add(mExportOptionsPage);
            Pages.Add(mExportLocationPage);
            Pages.Add(mExportProcessPage);
            // Finish starts off and this class never turns it on.
            FinishEnabled = false;
            CurrentPageIndex = 0;
            Text = "Export Annotations";
            ClientSize = new System.Drawing.Size(484, 440);
        }

        public override void OnPageNext()
        {
            // The checks below compare against the page being entered, so they rely on this call
            // having already moved CurrentPageIndex.
            base.OnPageNext();
            // Read again on every Next, so going back and changing the included sources reaches
            // whichever page is entered next.
            List<Source> sources = mExportSourcesPage.IncludedSources;
            if (Pages[CurrentPageIndex] == mExportOptionsPage)
            {
                mExportOptionsPage.Bind(sources);
            }
            else if (Pages[CurrentPageIndex] == mExportLocationPage)
            {
                mExportLocationPage.Bind(mExportOptionsPage.FileFormat, sources);
            }
            else if (Pages[CurrentPageIndex] == mExportProcessPage)
            {
                FileFormat format = mExportOptionsPage.FileFormat;
                // A SQL script is written in the dialect of the (first) database source.
                if (format == FileFormat.SqlScript)
                {
                    // Only sources[0] picks the dialect: an Oracle database source first gives
                    // FileFormat.Oracle, and any other database type gives MsSql. At least one
                    // source must be included and the first must be a DatabaseSource, or the
                    // as-cast gives null and reading DatabaseType throws.
                    format = (sources[0] as DatabaseSource).DatabaseType == DatabaseType.Oracle ? FileFormat.Oracle : FileFormat.MsSql;
                }
                mExportProcessPage.Bind(mProject, mExportLocationPage.SelectedLocation, format,
                    mExportOptionsPage.CommentModel, mExportOptionsPage.ModifiedOnly, sources,
                    mExportSourcesPage.IncludeDocumentOverview, mExportSourcesPage.IncludeCoverPage,
                    mExportSourcesPage.IncludeHeaderFooter);
            }
        }
    }
}
