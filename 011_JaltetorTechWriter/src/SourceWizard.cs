/*
 * Drives a wizard that adds a new source or edits an existing one across four pages: source type,
 * source settings, missing dependencies and naming. The settings page has its own inner steps, so
 * Next and Back first ask it to move between controls and change page only when it reports that
 * none are left. After the settings step, the project's sources and their merged sources are
 * searched for each dependency, and any that are not found are offered on the dependencies page.
 * The naming page is then reused for the main source and then for each included dependency, with
 * mDependentIndex tracking which one is shown and mNewSources collecting those already named.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;

namespace Jaltetor.TechWriter
{
    public class SourceWizard : WizardDialog
    {
        private System.ComponentModel.IContainer components = null;
        private AddSourcePage mAddSourcePage;
        private SourceNamePage mSourceNamePage;
        private SourcePage mSourcePage;
        private DependenciesPage mDependenciesPage;

        /// <summary>
        /// The source being configured; in edit mode it is a clone of the chosen list entry, so
        /// edits apply to the copy.
        /// </summary>
        private Source mSource;
        /// <summary>
        /// Dependencies chosen for inclusion on the dependencies page; null until that step has
        /// run, and an empty list when nothing was missing.
        /// </summary>
        private List<Source> mIncluded;
        private bool mEditSource;
        private Project mProject;
        /// <summary>
        /// Which source the naming page shows: 0 for the main source, k for mIncluded[k-1], and -1
        /// before the naming step.
        /// </summary>
        private int mDependentIndex;
        private string mOriginalName;
        /// <summary>
        /// Sources already named ahead of the one on the naming page, passed to it on each Bind; it
        /// grows by one with each Next and shrinks on Back.
        /// </summary>
        private List<Source> mNewSources;

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SourceWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 396);
            this.FinishEnabled = true;
            this.HelpButton = true;
            this.Name = "SourceWizard";
            this.Text = "AddDatabaseWizard";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SourceWizard_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SourceWizard_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public properties
        public string OriginalName { get { return mOriginalName; } set { mOriginalName = value; } }
        public bool EditSource { get { return mEditSource; } set { mEditSource = value; } }
        public Source Source { get { return mSource; } set { mSource = value; } }
        public List<Source> Dependencies { get { return mIncluded; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Edit mode clones the listed source, remembers its current name and opens directly on the
        /// settings page, which GoToSourcePage marks as the first page.
        /// </summary>
        public SourceWizard(Project project, List<Source> sources, int index)
            : this(project, sources)
        {
            mSource = sources[index].Clone() as Source;
            mOriginalName = mSource.Name;
            mEditSource = true;
            GoToSourcePage();
            Text = String.Format("Modify {0} Source", mSource.Name);
        }
        public SourceWizard()
            : this(null, null)
        {
        }
        /// <summary>
        /// The page order is type, settings, dependencies, naming, and the navigation code compares
        /// page indexes against this order.
        /// </summary>
        public SourceWizard(Project project, List<Source> sources)
        {
            InitializeComponent();
            mAddSourcePage = new AddSourcePage();
            mProject = project;
            if (sources != null)
            {
                mAddSourcePage.Bind(sources);
            }
            mNewSources = new List<Source>();
            mSourceNamePage = new SourceNamePage();
            mSourcePage = new SourcePage();
            mDependenciesPage = new DependenciesPage();

            Pages = new List<WizardPageBase>();
            Pages.Add(mAddSourcePage);
            Pages.Add(mSourcePage);
            Pages.Add(mDependenciesPage);
            Pages.Add(mSourceNamePage);

            CurrentPageIndex = 0;
            FinishEnabled = false;
            // With only one source type available, the type page is bypassed and a source of that
            // type is created with the LocationNotes comment model.
            if (mAddSourcePage.SourceTypes.Count == 1)
            {
                mSource = SourceFactory.CreateSourceProvider(mAddSourcePage.SourceType);
                mSource.CommentModel = CommentModel.LocationNotes;
                GoToSourcePage();
            }
            Text = "Add New Source";
        }
        #endregion

        #region Public methods
        public override void OnPageBack()
        {
            FinishEnabled = false;
            // On the settings page, Back first steps through its inner controls and leaves the
            // page only when PreviousControl reports that it is already at the first.
            if (Pages[CurrentPageIndex] == mSourcePage)
            {
                if (mSourcePage.PreviousControl())
                {
                    CurrentPageIndex = CurrentPageIndex;
                    return;
                }
            }
            if (Pages[CurrentPageIndex] == mSourceNamePage)
            {
                // Stepping back through dependencies: with mDependentIndex 2 the page shows
                // mIncluded[1], and Back sets the index to 1, removes mIncluded[0] from the named
                // list it joined on the way forward, and shows mIncluded[0] again.
                if (mDependentIndex > 1)
                {
                    mDependentIndex--;
                    mNewSources.Remove(mIncluded[mDependentIndex - 1]);
                    mSourceNamePage.Bind(mProject, mIncluded[mDependentIndex - 1], mNewSources);
                    CurrentPageIndex = CurrentPageIndex;
                    FinishEnabled = true;
                    LastPage = false;
                    return;
                }
                else if (mDependentIndex == 1)
                {
                    // Going back from the first dependency to the main source: the named list held
                    // only the main source, so clearing it restores the state of the first naming
                    // step.
                    mNewSources.Clear();
                    mSourceNamePage.Bind(mProject, mSource, mNewSources);
                    mDependentIndex--;
                    CurrentPageIndex = CurrentPageIndex;
                    FinishEnabled = true;
                    LastPage = false;
                    return;
                }
                else
                {
                    // From the main source's name, the dependency search is run again to decide
                    // where Back lands. It goes to the dependencies page when something is still
                    // missing, and otherwise to the settings page at its last control, through a
                    // recursive Back from the dependencies index.
                    mSource.MergedSources.Clear();
                    var dependency = mSource.GetDependencies();
                    var notFound = new List<Source>();
                    bool found;
                    // A dependency counts as present when any project source, or any source merged
                    // into one, has the same SourceType and Location; the inner break leaves only
                    // the merged loop, so the found check is what exits the outer one.
                    foreach (var source in dependency)
                    {
                        found = false;
                        foreach (var existing in mProject.Sources)
                        {
                            if (existing.SourceType == source.SourceType && existing.Location == source.Location)
                            {
                                found = true;
                                break;
                            }
                            foreach (var merged in existing.MergedSources)
                            {
                                if (merged.SourceType == source.SourceType && merged.Location == source.Location)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found) break;
                        }
                        if (!found)
                        {
                            notFound.Add(source);
                        }
                    }

                    CurrentPageIndex -= 1;
                    if (notFound.Count > 0)
                    {
                        mDependenciesPage.Bind(mSource, notFound);
                        return;
                    }
                    else
                    {
                        mSourcePage.Bind(mProject, mSource);
                        mSourcePage.LastControl();
                        OnPageBack();
                        return;
                    }
                }
            }
            // Elsewhere past the settings page, the index returns to its pre-naming value and the
            // wizard goes back one page, placing the settings page on its last inner control if it
            // lands there; from the settings page itself, Back returns to the type page.
            if (CurrentPageIndex > Pages.IndexOf(mSourcePage))
            {
                mDependentIndex = -1;
                base.OnPageBack();
                if (CurrentPageIndex == Pages.IndexOf(mSourcePage))
                {
                    mSourcePage.LastControl();
                }
            }
            else
            {
                CurrentPageIndex = 0;
            }
        }
        /// <summary>
        /// Binds the current source to the settings page before showing it.
        /// </summary>
        private void GoToSourcePage()
        {
            mSourcePage.Bind(mProject, mSource);
            CurrentPageIndex = Pages.IndexOf(mSourcePage);
            FirstPage = mEditSource;
        }
        /// <summary>
        /// Like the close handler, calls Unbind for the source when the wizard stops on the
        /// settings page.
        /// </summary>
        public override void OnCancel()
        {
            if (Pages[CurrentPageIndex] == mSourcePage)
            {
                mSourcePage.Unbind(mSource);
            }
            base.OnCancel();
        }
        public override void OnPageNext()
        {
            FinishEnabled = false;
            // A new source is created on every pass through the type page, replacing any earlier
            // one.
            if (Pages[CurrentPageIndex] == mAddSourcePage)
            {
                mSource = SourceFactory.CreateSourceProvider(mAddSourcePage.SourceType);
                mSource.CommentModel = CommentModel.LocationNotes;
                GoToSourcePage();
                return;
            }
            else if (Pages[CurrentPageIndex] == mSourcePage)
            {
                // Next advances inside the settings page until NextControl reports that the last
                // control has been passed.
                if (mSourcePage.NextControl())
                {
                    CurrentPageIndex = CurrentPageIndex;
                    return;
                }
            }
            if (Pages[CurrentPageIndex] == mDependenciesPage)
            {
                // Leaving the dependencies page, the chosen sources become the list to name and
                // the merged ones join mSource before the main source's naming step. Finish is
                // offered at once, and LastPage is set when no sources remain to be named after
                // it.
                mIncluded = mDependenciesPage.IncludedSources;
                mSource.MergedSources.AddRange(mDependenciesPage.MergedSources);
                base.OnPageNext();
                SetSourceDefaults(mSource);
                mSourceNamePage.Bind(mProject, mSource, mNewSources);
                mDependentIndex = 0;
                CurrentPageIndex = CurrentPageIndex;
                FinishEnabled = true;
                LastPage = mIncluded.Count == 0;
            }
            else if (Pages[CurrentPageIndex] == mSourceNamePage && mDependentIndex < mIncluded.Count)
            {
                // Each Next on the naming page records the shown source as named and binds the
                // next dependency. With two included sources, index 0 adds mSource and shows
                // mIncluded[0], then index 1 adds mIncluded[0], shows mIncluded[1] and sets
                // LastPage.
                if (mDependentIndex == 0)
                {
                    mNewSources.Add(mSource);
                }
                else
                {
                    mNewSources.Add(mIncluded[mDependentIndex - 1]);
                }
                SetSourceDefaults(mIncluded[mDependentIndex]);
                mSourceNamePage.Bind(mProject, mIncluded[mDependentIndex], mNewSources);
                mDependentIndex++;
                CurrentPageIndex = CurrentPageIndex;
                FinishEnabled = true;
                LastPage = mIncluded.Count == mDependentIndex;
            }
            else
            {
                base.OnPageNext();
                if (Pages[CurrentPageIndex] == mSourceNamePage)
                {
                    SetSourceDefaults(mSource);
                    mSourceNamePage.Bind(mProject, mSource, mNewSources);
                    CurrentPageIndex = CurrentPageIndex;
                    FinishEnabled = true;
                }
                else if (Pages[CurrentPageIndex] == mDependenciesPage)
                {
                    // Entering the dependencies page runs the search again. When nothing is
                    // missing, the page is skipped: the index moves to the naming page with an
                    // empty included list, mDependentIndex rises from -1 to 0, and Next is called
                    // again from there.
                    mSource.MergedSources.Clear();
                    mDependentIndex = -1;
                    var dependency = mSource.GetDependencies();
                    var notFound = new List<Source>();
                    bool found;
                    foreach (var source in dependency)
                    {
                        found = false;
                        foreach (var existing in mProject.Sources)
                        {
                            if (existing.SourceType == source.SourceType && existing.Location == source.Location)
                            {
                                found = true;
                                break;
                            }
                            foreach (var merged in existing.MergedSources)
                            {
                                if (merged.SourceType == source.SourceType && merged.Location == source.Location)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found) break;
                        }
                        if (!found)
                        {
                            notFound.Add(source);
                        }
                    }

                    if (notFound.Count > 0)
                    {
                        mDependenciesPage.Bind(mSource, notFound);
                    }
                    else
                    {
                        mIncluded = new List<Source>();
                        mDependentIndex++;
                        CurrentPageIndex++;
                        OnPageNext();
                    }
                }
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Fills in a name only when the source has none. The suggested name gets an uppercase
        /// first letter and the rest in lowercase, with hyphens and dots turned into spaces, so
        /// "SALES-db.main" becomes "Sales db main"; a one-character name is kept as suggested.
        /// </summary>
        private void SetSourceDefaults(Source source)
        {
            if (source.Name == null || source.Name.Length == 0)
            {
                string name;
                name = source.SuggestName();
                if (name.Length > 1)
                {
                    name = name.Substring(0, 1).ToUpper() + name.Substring(1).ToLower().Replace('-', ' ').Replace('.', ' ');
                }
                if (source.Name != name && source.Name != null)
                {
                    mProject.RenameSource(source.Name, name);
                }
                source.Name = name;
                // Dependencies take the main source's comment model.
                source.CommentModel = mSource.CommentModel;
            }
        }
        private void SourceWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Pages[CurrentPageIndex] == mSourcePage)
            {
                mSourcePage.Unbind(mSource);
            }
        }
        private void SourceWizard_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            if (Pages[CurrentPageIndex] == mSourcePage)
            {
                // Help opens only on the settings page; a type named XsdSource gives the topic
                // TP-TechWriter_User_Guide-XsdSettings_1.html in the UserGuide.chm file in the
                // application's startup folder.
                string topic = "TP-TechWriter_User_Guide-" + mSource.GetType().Name.Replace("Source", "Settings_1.html");
                Help.ShowHelp(this, Application.StartupPath + @"\UserGuide.chm", HelpNavigator.Topic, topic);
            }
        }
        #endregion
    }
}
