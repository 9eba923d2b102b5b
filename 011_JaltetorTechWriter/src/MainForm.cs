/*
 * Main window of a desktop application that loads data sources into a project, lets the user
 * annotate the items found and builds output files from them; one constructor reuses the class as
 * a console build tool that never shows a window. The GUI constructors validate the license,
 * upgrade user settings and show a splash, and the Shown handler then opens the given project file
 * or starts a new project. All project state lives in mProject, and the tab controls are bound to
 * it through Rebind and the tab-change handler. Long operations set mWorkerTask and related
 * fields, start the single BackgroundWorker and pump messages in a sleep loop until it finishes,
 * then read mWorkerException to show any error. UpdateUI recomputes the title, menus, toolbar
 * visibility and the per-output Build entries from the project, license and spinner state, and
 * formatting commands from the menus and toolbar are forwarded to the annotation tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.ProductUpdate;
using Jaltetor.TechWriter.Properties;
using Settings=Jaltetor.TechWriter.Properties.Settings;

namespace Jaltetor.TechWriter
{
    /// <summary>
    /// LicenseManager.Validate, called by the constructors with typeof(MainForm), reads this
    /// attribute to find the provider that produces the TechWriterLicense.
    /// </summary>
    [LicenseProvider(typeof(TechWriterLicenseProvider))]
    public class MainForm : Form, ILicensedProduct
    {
        #region Designer definitions
        /// <summary>
        /// Container that owns designer-created components such as the image list and style
        /// manager; Dispose disposes it with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Icons for tabs and the build button; the build button uses index 3, and the constructor
        /// sets the Sources tab image index from ProductConfiguration.SourceTabImage.
        /// </summary>
        private System.Windows.Forms.ImageList mImageList;
        private DevComponents.DotNetBar.PanelEx mMainPanel;
        /// <summary>
        /// Moved by MainTabs_Resize together with the cancel button; UpdateUI hides it while the
        /// spinner is visible or no project is open.
        /// </summary>
        private System.Windows.Forms.Button mBuildButton;
        private System.Windows.Forms.MenuStrip mMainMenu;
        private System.Windows.Forms.ToolStripMenuItem mFileMenu;
        private System.Windows.Forms.ToolStripMenuItem mNewProjectItem;
        private System.Windows.Forms.ToolStripMenuItem mOpenProjectItem;
        private System.Windows.Forms.ToolStripMenuItem mCloseProjectItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mSaveProjectItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        /// <summary>
        /// Its drop-down is cleared and rebuilt from mRecentProjects on every UpdateUI, with one
        /// entry for each non-blank path.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mRecentProjectsItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mExitItem;
        private System.Windows.Forms.ToolStripMenuItem mBuildMenu;
        private System.Windows.Forms.ToolStripMenuItem mBuildProjectItem;
        /// <summary>
        /// UpdateUI finds this separator by its Name and inserts one "Build &lt;output&gt;" item
        /// after it for each project output, so renaming it breaks that lookup.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator mSeparator1;
        /// <summary>
        /// This item and mBuildWebItem lie between the two build-menu separators, so the first
        /// UpdateUI removes them together with any older per-output entries.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mBuildHelpItem;
        private System.Windows.Forms.ToolStripMenuItem mBuildWebItem;
        private System.Windows.Forms.ToolStripMenuItem mHelpMenu;
        private System.Windows.Forms.ToolStripMenuItem mSearchItem;
        private System.Windows.Forms.ToolStripMenuItem mContentsItem;
        private System.Windows.Forms.ToolStripMenuItem mIndexItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mAboutItem;
        private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
        private System.Windows.Forms.SaveFileDialog mSaveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem mSaveProjectAsItem;
        /// <summary>
        /// Set by SetStatus, which pumps messages so the text repaints while the UI thread waits on
        /// the worker.
        /// </summary>
        private System.Windows.Forms.Label mStatus;
        /// <summary>
        /// One worker shared by every long task; RunWorkerAsync throws if the worker is already
        /// busy, so each caller waits in a loop until IsBusy is false before returning.
        /// </summary>
        private System.ComponentModel.BackgroundWorker mWorker;
        /// <summary>
        /// Marks the end of the per-output build items; UpdateUI keeps the items after it, such as
        /// the preferences entry.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator mSeparator2;
        /// <summary>
        /// From its first separator onward, UpdateUI shows these toolbar items only on the
        /// Annotations tab; the file and build buttons before that separator stay visible.
        /// </summary>
        private System.Windows.Forms.ToolStrip mMainBar;
        private System.Windows.Forms.ToolStripButton mBarSave;
        private System.Windows.Forms.ToolStripButton mBarOpen;
        private System.Windows.Forms.ToolStripButton mBarBuild;
        private System.Windows.Forms.ToolStripButton mBarNew;
        /// <summary>
        /// Made visible by UpdateUI only while the license type is Trial.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mBuyItem;
        /// <summary>
        /// UpdateUI changes its text to an upgrade wording when the license type is Site.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mActivateLicenseItem;
        private System.Windows.Forms.ToolStripSeparator mLicenseSeparator;
        private System.Windows.Forms.ToolStripMenuItem mUpdateItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mImportItem;
        private System.Windows.Forms.ToolStripMenuItem mExportItem;
        private System.Windows.Forms.OpenFileDialog mImportFileDialog;
        private System.Windows.Forms.SaveFileDialog mExportFileDialog;
        private System.Windows.Forms.ToolStripMenuItem mContactSupportItem;
        private System.Windows.Forms.ToolStripMenuItem mVisitJaltetorItem;
        private System.Windows.Forms.ToolStripButton mBarRefresh;
        private System.Windows.Forms.ToolStripMenuItem mRefreshProjectItem;
        /// <summary>
        /// Its Visible flag doubles as the busy indicator: UpdateUI disables the menu, toolbar and
        /// tabs and hides the build button while it is shown.
        /// </summary>
        private LoadingCircle mSpinner;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton mBoldButton;
        private System.Windows.Forms.ToolStripButton mItalicsButton;
        private System.Windows.Forms.ToolStripButton mClearFormattingButton;
        private System.Windows.Forms.ToolStripButton mBulletedListButton;
        private System.Windows.Forms.ToolStripButton mLinkButton;
        private System.Windows.Forms.ToolStripButton mIndentButton;
        private System.Windows.Forms.ToolStripMenuItem mFormatMenu;
        private System.Windows.Forms.ToolStripMenuItem mBoldItem;
        private System.Windows.Forms.ToolStripMenuItem mItalicItem;
        private System.Windows.Forms.ToolStripMenuItem mBulletsItem;
        private System.Windows.Forms.ToolStripMenuItem mNumberingItem;
        private System.Windows.Forms.ToolStripMenuItem mRemoveFormattingItem;
        private System.Windows.Forms.ToolStripMenuItem mEditMenu;
        private System.Windows.Forms.ToolStripMenuItem mCutItem;
        private System.Windows.Forms.ToolStripMenuItem mCopyItem;
        private System.Windows.Forms.ToolStripMenuItem mPasteItem;
        private System.Windows.Forms.ToolStripMenuItem mDeleteItem;
        private System.Windows.Forms.ToolStripMenuItem mIndentItem;
        private System.Windows.Forms.ToolStripMenuItem mHyperlinkItem;
        private System.Windows.Forms.ToolStripButton mOutdentButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton mCutButton;
        private System.Windows.Forms.ToolStripButton mCopyButton;
        private System.Windows.Forms.ToolStripButton mPasteButton;
        private System.Windows.Forms.ToolStripMenuItem mOutdentItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mRemoveAnnotationItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mSelectAllItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem mFindItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem mPrintItem;
        /// <summary>
        /// Visible only while a source load, project open or refresh runs; clicking it asks the
        /// source in mSource to cancel.
        /// </summary>
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.ToolStripMenuItem mTableMenu;
        private System.Windows.Forms.ToolStripMenuItem mInsertTableItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem mTableInsertMenu;
        private System.Windows.Forms.ToolStripMenuItem mColumnsLeftItem;
        private System.Windows.Forms.ToolStripMenuItem mColumnsRightItem;
        private System.Windows.Forms.ToolStripMenuItem mRowsAboveItem;
        private System.Windows.Forms.ToolStripMenuItem mRowsBelowItem;
        private System.Windows.Forms.ToolStripMenuItem mTableDeleteMenu;
        private System.Windows.Forms.ToolStripMenuItem mDeleteTableItem;
        private System.Windows.Forms.ToolStripMenuItem mDeleteColumnsItem;
        private System.Windows.Forms.ToolStripMenuItem mDeleteRowsItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem mTablePropertiesItem;
        private System.Windows.Forms.ToolStripMenuItem mInsertMenu;
        private System.Windows.Forms.ToolStripMenuItem mInsertImageItem;
        private System.Windows.Forms.ToolStripMenuItem mInsertReferenceTableItem;
        private System.Windows.Forms.ToolStripButton mLeftButton;
        private System.Windows.Forms.ToolStripButton mCenterButton;
        private System.Windows.Forms.ToolStripButton mRightButton;
        private System.Windows.Forms.ToolStripButton mSuperscriptButton;
        private System.Windows.Forms.ToolStripButton mSubscriptButton;
        private System.Windows.Forms.ToolStripDropDownButton mNumberedListTypeButton;
        private System.Windows.Forms.ToolStripMenuItem mArabicStyleList;
        private System.Windows.Forms.ToolStripMenuItem mUpperRomanStyleList;
        private System.Windows.Forms.ToolStripMenuItem mLowerRomanStyleList;
        private System.Windows.Forms.ToolStripMenuItem mUpperAlphaStyleList;
        private System.Windows.Forms.ToolStripMenuItem mLowerAlphaStyleList;
        private System.Windows.Forms.ToolStripButton mNumberedListButton;
        private System.Windows.Forms.ToolStripMenuItem mSuperscriptItem;
        private System.Windows.Forms.ToolStripMenuItem mSubscriptItem;
        private System.Windows.Forms.ToolStripMenuItem mAlignItem;
        private System.Windows.Forms.ToolStripMenuItem mLeftItem;
        private System.Windows.Forms.ToolStripMenuItem mCenterItem;
        private System.Windows.Forms.ToolStripMenuItem mRightItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Kept in step with the editor's paragraph style by mAnnotateTab_SelectionChanged and
        /// mStyleComboBox_SelectedIndexChanged, with mIgnoreStyleSelect stopping the two from
        /// feeding each other.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox mStyleComboBox;
        private System.Windows.Forms.ToolStripMenuItem mInsertFieldItem;
        private System.Windows.Forms.ToolStripMenuItem mCurrentDateShortItem;
        private System.Windows.Forms.ToolStripMenuItem mCurrentDateLongItem;
        private System.Windows.Forms.ToolStripMenuItem mCurrentTimeShortItem;
        private System.Windows.Forms.ToolStripMenuItem mCurrentTimeLongItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem mDocumentTitleItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem mPageCountItem;
        private System.Windows.Forms.ToolStripMenuItem mPageNumberItem;
        private DevComponents.DotNetBar.SuperTabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.SuperTabItem mSourcePage;
        private DevComponents.DotNetBar.SuperTabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.SuperTabItem mFilterPage;
        private FilterTab mFilterTab;
        private SourceTab mSourceTab;
        private DevComponents.DotNetBar.SuperTabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.SuperTabItem mAnnotatePage;
        private DevComponents.DotNetBar.SuperTabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.SuperTabItem mOptionsPage;
        private AnnotateTab mAnnotateTab;
        private DevComponents.DotNetBar.SuperTabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.SuperTabItem mOutputPage;
        private OutputTab mOutputTab;
        private OptionsTab mOptionsTab;
        /// <summary>
        /// UpdateUI hides the whole control when no project is open and hides every tab except
        /// Sources while the project has no sources.
        /// </summary>
        private DevComponents.DotNetBar.SuperTabControl mMainTabs;
        private ToolStripMenuItem mBuildPreferences;
        #endregion
        #region Private members

        /// <summary>
        /// The project being edited, or null when none is open; CloseProject sets it to null, and
        /// OpenProjectTask may replace it with an upgraded instance or set it to null when the user
        /// gives up on a failing source.
        /// </summary>
        private Project mProject;

        /// <summary>
        /// Form text captured after InitializeComponent; UpdateUI builds the window title from it,
        /// e.g. "Orders* - " followed by this text for an unsaved project named Orders.
        /// </summary>
        private string mProgramTitle;

        /// <summary>
        /// These six values are captured once by MainForm_Layout; a zero height means they are not
        /// yet captured, and MainTabs_Resize does nothing until then.
        /// </summary>
        private int mOriginalHeight;
        private int mOriginalWidth;
        private int mOriginalButtonTop;
        private int mOriginalButtonLeft;
        private int mOriginalSpinnerTop;
        private int mOriginalStatusTop;

        /// <summary>
        /// Source the worker is loading; the UI thread reads it in the wait loops for the status
        /// text and in mCancelButton_Click, and it is set back to null once the wait ends.
        /// </summary>
        private Source mSource;
        /// <summary>
        /// Names the task mWorker_DoWork runs and must be set before RunWorkerAsync; StopSpinning
        /// also reads it to decide whether to rebind after an open or refresh.
        /// </summary>
        private string mWorkerTask;
        /// <summary>
        /// Output name that BuildOneTask builds, set by BuildOne before starting the worker.
        /// </summary>
        private string mWorkerOutput;
        /// <summary>
        /// Message text, not an exception object, that worker tasks record for the UI thread to
        /// show; DoWork resets it to null first, so it reflects only the latest task.
        /// </summary>
        private string mWorkerException;

        /// <summary>
        /// Holds five slots after LoadOptions, with blank strings for empty slots;
        /// UpdateRecentProjects keeps at most five and SaveOptions writes each slot to the
        /// RecentProject0 to RecentProject4 settings.
        /// </summary>
        private List<string> mRecentProjects;

        /// <summary>
        /// Startup splash shown before InitializeComponent; automatic update checks write status
        /// text to it and StopSplash closes it.
        /// </summary>
        private SplashForm mSplash;
        /// <summary>
        /// Static so the License property can expose it to other classes; every constructor assigns
        /// it from LicenseManager.Validate.
        /// </summary>
        private static TechWriterLicense mLicense;
        /// <summary>
        /// Project path passed to the GUI constructor; MainForm_Shown opens it and clears it, and
        /// null means a new project is started instead.
        /// </summary>
        private string mProjectFile;
        /// <summary>
        /// Set in the settings-upgrade block to whether no settings from an earlier application
        /// version were found.
        /// </summary>
        private bool mFirstTime;
        /// <summary>
        /// True while the selection handler sets the style box text, so the SelectedIndexChanged
        /// handler does not push that style back into the editor.
        /// </summary>
        private bool mIgnoreStyleSelect;
        /// <summary>
        /// Output names chosen in the build dialog for BuildAllTask; null means every output is
        /// built.
        /// </summary>
        private List<string> mBuildList;
        /// <summary>
        /// Starts at -1 before any tab change, then holds the index recorded at the end of each
        /// change.
        /// </summary>
        private int mCurrentTabIndex = -1;
        #endregion
        #region Components
        /// <summary>
        /// Disposes the designer container along with the form; when called from a finalizer
        /// (disposing false) only the base class runs, following the standard dispose pattern.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-generated setup of the menus, toolbar, tabs, dialogs and worker, and the wiring
        /// of the handlers below to their controls; layout is suspended until every control is
        /// added, and the constructor later replaces the open and save dialog filters and the
        /// Sources tab image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevComponents.DotNetBar.StyleManager dotNetBarStyleManager;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mImageList = new System.Windows.Forms.ImageList(this.components);
            this.mMainPanel = new DevComponents.DotNetBar.PanelEx();
            this.mMainTabs = new DevComponents.DotNetBar.SuperTabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.mSourceTab = new Jaltetor.TechWriter.SourceTab();
            this.mSourcePage = new DevComponents.DotNetBar.SuperTabItem();
            this.tabControlPanel5 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.mOutputTab = new Jaltetor.TechWriter.OutputTab();
            this.mOutputPage = new DevComponents.DotNetBar.SuperTabItem();
            this.tabControlPanel3 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.mAnnotateTab = new Jaltetor.TechWriter.AnnotateTab();
            this.mAnnotatePage = new DevComponents.DotNetBar.SuperTabItem();
            this.tabControlPanel4 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.mOptionsTab = new Jaltetor.TechWriter.OptionsTab();
            this.mOptionsPage = new DevComponents.DotNetBar.SuperTabItem();
            this.tabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.mFilterTab = new Jaltetor.TechWriter.FilterTab();
            this.mFilterPage = new DevComponents.DotNetBar.SuperTabItem();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mSpinner = new Jaltetor.TechWriter.Common.LoadingCircle();
            this.mStatus = new System.Windows.Forms.Label();
            this.mBuildButton = new System.Windows.Forms.Button();
            this.mMainMenu = new System.Windows.Forms.MenuStrip();
            this.mFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mNewProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mOpenProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCloseProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mRefreshProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mImportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mSaveProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSaveProjectAsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mExportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mRecentProjectsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.mPrintItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mBuyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mActivateLicenseItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mLicenseSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mExitItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mEditMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mCutItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCopyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mPasteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mRemoveAnnotationItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mSelectAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.mFindItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mBuildMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mBuildProjectItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mBuildHelpItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mBuildWebItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mBuildPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.mInsertMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mInsertImageItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mInsertReferenceTableItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mInsertFieldItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCurrentDateShortItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCurrentDateLongItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCurrentTimeShortItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCurrentTimeLongItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.mPageNumberItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mPageCountItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.mDocumentTitleItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mFormatMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mBoldItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mItalicItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mIndentItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mOutdentItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mBulletsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mNumberingItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mHyperlinkItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mRemoveFormattingItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSuperscriptItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mSubscriptItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mAlignItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mLeftItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mCenterItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mRightItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mTableMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mInsertTableItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.mTableInsertMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mColumnsLeftItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mColumnsRightItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mRowsAboveItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mRowsBelowItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mTableDeleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mDeleteTableItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mDeleteColumnsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mDeleteRowsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.mTablePropertiesItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mSearchItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mContentsItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mIndexItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mUpdateItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mContactSupportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mVisitJaltetorItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mAboutItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mWorker = new System.ComponentModel.BackgroundWorker();
            this.mMainBar = new System.Windows.Forms.ToolStrip();
            this.mBarNew = new System.Windows.Forms.ToolStripButton();
            this.mBarOpen = new System.Windows.Forms.ToolStripButton();
            this.mBarSave = new System.Windows.Forms.ToolStripButton();
            this.mBarBuild = new System.Windows.Forms.ToolStripButton();
            this.mBarRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mCutButton = new System.Windows.Forms.ToolStripButton();
            this.mCopyButton = new System.Windows.Forms.ToolStripButton();
            this.mPasteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mBoldButton = new System.Windows.Forms.ToolStripButton();
            this.mItalicsButton = new System.Windows.Forms.ToolStripButton();
            this.mClearFormattingButton = new System.Windows.Forms.ToolStripButton();
            this.mBulletedListButton = new System.Windows.Forms.ToolStripButton();
            this.mNumberedListButton = new System.Windows.Forms.ToolStripButton();
            this.mNumberedListTypeButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.mArabicStyleList = new System.Windows.Forms.ToolStripMenuItem();
            this.mUpperRomanStyleList = new System.Windows.Forms.ToolStripMenuItem();
            this.mLowerRomanStyleList = new System.Windows.Forms.ToolStripMenuItem();
            this.mUpperAlphaStyleList = new System.Windows.Forms.ToolStripMenuItem();
            this.mLowerAlphaStyleList = new System.Windows.Forms.ToolStripMenuItem();
            this.mLinkButton = new System.Windows.Forms.ToolStripButton();
            this.mIndentButton = new System.Windows.Forms.ToolStripButton();
            this.mOutdentButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mLeftButton = new System.Windows.Forms.ToolStripButton();
            this.mCenterButton = new System.Windows.Forms.ToolStripButton();
            this.mRightButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mSuperscriptButton = new System.Windows.Forms.ToolStripButton();
            this.mSubscriptButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mStyleComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.mImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.mExportFileDialog = new System.Windows.Forms.SaveFileDialog();
            dotNetBarStyleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.mMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mMainTabs)).BeginInit();
            this.mMainTabs.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.mMainMenu.SuspendLayout();
            this.mMainBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // dotNetBarStyleManager
            // 
            dotNetBarStyleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2010Black;
            dotNetBarStyleManager.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(163)))), ((int)(((byte)(26))))));
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mImageList.Images.SetKeyName(0, "DatabaseSources.png");
            this.mImageList.Images.SetKeyName(1, "Output.png");
            this.mImageList.Images.SetKeyName(2, "Annotations.png");
            this.mImageList.Images.SetKeyName(3, "Build.png");
            this.mImageList.Images.SetKeyName(4, "Filtering.png");
            this.mImageList.Images.SetKeyName(5, "Options.png");
            this.mImageList.Images.SetKeyName(6, "SchemaSources.png");
            this.mImageList.Images.SetKeyName(7, "WebServiceSources.png");
            this.mImageList.Images.SetKeyName(8, "WebsiteSources.png");
            // 
            // mMainPanel
            // 
            this.mMainPanel.CanvasColor = System.Drawing.Color.Gainsboro;
            this.mMainPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.mMainPanel.Controls.Add(this.mMainTabs);
            this.mMainPanel.Controls.Add(this.mCancelButton);
            this.mMainPanel.Controls.Add(this.mSpinner);
            this.mMainPanel.Controls.Add(this.mStatus);
            this.mMainPanel.Controls.Add(this.mBuildButton);
            this.mMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMainPanel.Location = new System.Drawing.Point(0, 49);
            this.mMainPanel.Name = "mMainPanel";
            this.mMainPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 44);
            this.mMainPanel.Size = new System.Drawing.Size(784, 553);
            this.mMainPanel.TabIndex = 2;
            // 
            // mMainTabs
            // 
            this.mMainTabs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            // 
            // 
            // 
            // 
            // 
            // 
            this.mMainTabs.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.mMainTabs.ControlBox.MenuBox.Name = "";
            this.mMainTabs.ControlBox.Name = "";
            this.mMainTabs.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mMainTabs.ControlBox.MenuBox,
            this.mMainTabs.ControlBox.CloseBox});
            this.mMainTabs.Controls.Add(this.tabControlPanel1);
            this.mMainTabs.Controls.Add(this.tabControlPanel5);
            this.mMainTabs.Controls.Add(this.tabControlPanel3);
            this.mMainTabs.Controls.Add(this.tabControlPanel4);
            this.mMainTabs.Controls.Add(this.tabControlPanel2);
            this.mMainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mMainTabs.ImageList = this.mImageList;
            this.mMainTabs.Location = new System.Drawing.Point(0, 0);
            this.mMainTabs.Name = "mMainTabs";
            this.mMainTabs.ReorderTabsEnabled = false;
            this.mMainTabs.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.mMainTabs.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.mMainTabs.SelectedTabIndex = 0;
            this.mMainTabs.Size = new System.Drawing.Size(784, 509);
            this.mMainTabs.TabIndex = 6;
            this.mMainTabs.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mSourcePage,
            this.mFilterPage,
            this.mAnnotatePage,
            this.mOptionsPage,
            this.mOutputPage});
            this.mMainTabs.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.mMainTabs_SelectedTabChanged);
            this.mMainTabs.Resize += new System.EventHandler(this.MainTabs_Resize);
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.mSourceTab);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 30);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(8);
            this.tabControlPanel1.Size = new System.Drawing.Size(784, 479);
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.mSourcePage;
            // 
            // mSourceTab
            // 
            this.mSourceTab.BackColor = System.Drawing.Color.Transparent;
            this.mSourceTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mSourceTab.Location = new System.Drawing.Point(8, 8);
            this.mSourceTab.Name = "mSourceTab";
            this.mSourceTab.Size = new System.Drawing.Size(768, 463);
            this.mSourceTab.TabIndex = 0;
            // 
            // mSourcePage
            // 
            this.mSourcePage.AttachedControl = this.tabControlPanel1;
            this.mSourcePage.GlobalItem = false;
            this.mSourcePage.Image = global::Jaltetor.TechWriter.Properties.Resources.plug;
            this.mSourcePage.Name = "mSourcePage";
            this.mSourcePage.Text = "Sources";
            // 
            // tabControlPanel5
            // 
            this.tabControlPanel5.Controls.Add(this.mOutputTab);
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 0);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(8);
            this.tabControlPanel5.Size = new System.Drawing.Size(784, 509);
            this.tabControlPanel5.TabIndex = 5;
            this.tabControlPanel5.TabItem = this.mOutputPage;
            // 
            // mOutputTab
            // 
            this.mOutputTab.BackColor = System.Drawing.Color.Transparent;
            this.mOutputTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mOutputTab.Location = new System.Drawing.Point(8, 8);
            this.mOutputTab.Name = "mOutputTab";
            this.mOutputTab.Size = new System.Drawing.Size(768, 493);
            this.mOutputTab.TabIndex = 0;
            // 
            // mOutputPage
            // 
            this.mOutputPage.AttachedControl = this.tabControlPanel5;
            this.mOutputPage.GlobalItem = false;
            this.mOutputPage.Image = global::Jaltetor.TechWriter.Properties.Resources.Output;
            this.mOutputPage.Name = "mOutputPage";
            this.mOutputPage.Text = "Output";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.mAnnotateTab);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 0);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(8);
            this.tabControlPanel3.Size = new System.Drawing.Size(784, 509);
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.mAnnotatePage;
            // 
            // mAnnotateTab
            // 
            this.mAnnotateTab.BackColor = System.Drawing.Color.Transparent;
            this.mAnnotateTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mAnnotateTab.Location = new System.Drawing.Point(8, 8);
            this.mAnnotateTab.Name = "mAnnotateTab";
            this.mAnnotateTab.Size = new System.Drawing.Size(768, 493);
            this.mAnnotateTab.TabIndex = 0;
            this.mAnnotateTab.AnnotationChanged += new System.EventHandler(this.mAnnotateTab_AnnotationChanged);
            this.mAnnotateTab.SourceChanged += new System.EventHandler<System.EventArgs>(this.mAnnotateTab_SourceChanged);
            this.mAnnotateTab.SelectionChanged += new System.EventHandler<System.EventArgs>(this.mAnnotateTab_SelectionChanged);
            // 
            // mAnnotatePage
            // 
            this.mAnnotatePage.AttachedControl = this.tabControlPanel3;
            this.mAnnotatePage.GlobalItem = false;
            this.mAnnotatePage.Image = global::Jaltetor.TechWriter.Properties.Resources.Annotations;
            this.mAnnotatePage.Name = "mAnnotatePage";
            this.mAnnotatePage.Text = "Annotations";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.mOptionsTab);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 0);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(8);
            this.tabControlPanel4.Size = new System.Drawing.Size(784, 509);
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.mOptionsPage;
            // 
            // mOptionsTab
            // 
            this.mOptionsTab.BackColor = System.Drawing.Color.Transparent;
            this.mOptionsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mOptionsTab.Location = new System.Drawing.Point(8, 8);
            this.mOptionsTab.Name = "mOptionsTab";
            this.mOptionsTab.Size = new System.Drawing.Size(768, 493);
            this.mOptionsTab.TabIndex = 0;
            // 
            // mOptionsPage
            // 
            this.mOptionsPage.AttachedControl = this.tabControlPanel4;
            this.mOptionsPage.GlobalItem = false;
            this.mOptionsPage.Image = global::Jaltetor.TechWriter.Properties.Resources.Options;
            this.mOptionsPage.Name = "mOptionsPage";
            this.mOptionsPage.Text = "Options";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.mFilterTab);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 0);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(8);
            this.tabControlPanel2.Size = new System.Drawing.Size(784, 509);
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.mFilterPage;
            // 
            // mFilterTab
            // 
            this.mFilterTab.BackColor = System.Drawing.Color.Transparent;
            this.mFilterTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mFilterTab.Location = new System.Drawing.Point(8, 8);
            this.mFilterTab.Name = "mFilterTab";
            this.mFilterTab.Size = new System.Drawing.Size(768, 493);
            this.mFilterTab.TabIndex = 0;
            // 
            // mFilterPage
            // 
            this.mFilterPage.AttachedControl = this.tabControlPanel2;
            this.mFilterPage.GlobalItem = false;
            this.mFilterPage.Image = global::Jaltetor.TechWriter.Properties.Resources.Filtering;
            this.mFilterPage.Name = "mFilterPage";
            this.mFilterPage.Text = "Filters";
            // 
            // mCancelButton
            // 
            this.mCancelButton.Location = new System.Drawing.Point(693, 517);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(83, 28);
            this.mCancelButton.TabIndex = 5;
            this.mCancelButton.Text = "Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Visible = false;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mSpinner
            // 
            this.mSpinner.Active = false;
            this.mSpinner.Color = System.Drawing.Color.CornflowerBlue;
            this.mSpinner.InnerCircleRadius = 5;
            this.mSpinner.Location = new System.Drawing.Point(8, 511);
            this.mSpinner.Name = "mSpinner";
            this.mSpinner.NumberSpoke = 12;
            this.mSpinner.OuterCircleRadius = 11;
            this.mSpinner.RotationSpeed = 80;
            this.mSpinner.Size = new System.Drawing.Size(38, 38);
            this.mSpinner.SpokeThickness = 2;
            this.mSpinner.StylePreset = Jaltetor.TechWriter.Common.LoadingCircle.StylePresets.MacOSX;
            this.mSpinner.TabIndex = 4;
            this.mSpinner.Visible = false;
            // 
            // mStatus
            // 
            this.mStatus.AutoSize = true;
            this.mStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.mStatus.Location = new System.Drawing.Point(46, 520);
            this.mStatus.Name = "mStatus";
            this.mStatus.Size = new System.Drawing.Size(0, 20);
            this.mStatus.TabIndex = 3;
            // 
            // mBuildButton
            // 
            this.mBuildButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mBuildButton.ImageIndex = 3;
            this.mBuildButton.ImageList = this.mImageList;
            this.mBuildButton.Location = new System.Drawing.Point(637, 517);
            this.mBuildButton.Name = "mBuildButton";
            this.mBuildButton.Size = new System.Drawing.Size(139, 28);
            this.mBuildButton.TabIndex = 1;
            this.mBuildButton.Text = "Build Documentation";
            this.mBuildButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mBuildButton.UseVisualStyleBackColor = true;
            this.mBuildButton.Click += new System.EventHandler(this.mBuildButton_Click);
            // 
            // mMainMenu
            // 
            this.mMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFileMenu,
            this.mEditMenu,
            this.mBuildMenu,
            this.mInsertMenu,
            this.mFormatMenu,
            this.mTableMenu,
            this.mHelpMenu});
            this.mMainMenu.Location = new System.Drawing.Point(0, 0);
            this.mMainMenu.Name = "mMainMenu";
            this.mMainMenu.Size = new System.Drawing.Size(784, 24);
            this.mMainMenu.TabIndex = 1;
            this.mMainMenu.Text = "menuStrip1";
            // 
            // mFileMenu
            // 
            this.mFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mNewProjectItem,
            this.mOpenProjectItem,
            this.mCloseProjectItem,
            this.mRefreshProjectItem,
            this.mImportItem,
            this.toolStripMenuItem1,
            this.mSaveProjectItem,
            this.mSaveProjectAsItem,
            this.mExportItem,
            this.toolStripMenuItem3,
            this.mRecentProjectsItem,
            this.toolStripMenuItem8,
            this.mPrintItem,
            this.toolStripMenuItem2,
            this.mBuyItem,
            this.mActivateLicenseItem,
            this.mLicenseSeparator,
            this.mExitItem});
            this.mFileMenu.Name = "mFileMenu";
            this.mFileMenu.Size = new System.Drawing.Size(37, 20);
            this.mFileMenu.Text = "&File";
            // 
            // mNewProjectItem
            // 
            this.mNewProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.New;
            this.mNewProjectItem.Name = "mNewProjectItem";
            this.mNewProjectItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mNewProjectItem.Size = new System.Drawing.Size(195, 22);
            this.mNewProjectItem.Text = "&New Project...";
            this.mNewProjectItem.Click += new System.EventHandler(this.mNewProjectItem_Click);
            // 
            // mOpenProjectItem
            // 
            this.mOpenProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Open;
            this.mOpenProjectItem.Name = "mOpenProjectItem";
            this.mOpenProjectItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mOpenProjectItem.Size = new System.Drawing.Size(195, 22);
            this.mOpenProjectItem.Text = "&Open Project...";
            this.mOpenProjectItem.Click += new System.EventHandler(this.mOpenProjectItem_Click);
            // 
            // mCloseProjectItem
            // 
            this.mCloseProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Close;
            this.mCloseProjectItem.Name = "mCloseProjectItem";
            this.mCloseProjectItem.Size = new System.Drawing.Size(195, 22);
            this.mCloseProjectItem.Text = "&Close Project";
            this.mCloseProjectItem.Click += new System.EventHandler(this.mCloseProjectItem_Click);
            // 
            // mRefreshProjectItem
            // 
            this.mRefreshProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.refresh;
            this.mRefreshProjectItem.Name = "mRefreshProjectItem";
            this.mRefreshProjectItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mRefreshProjectItem.Size = new System.Drawing.Size(195, 22);
            this.mRefreshProjectItem.Text = "&Refresh Project";
            this.mRefreshProjectItem.Click += new System.EventHandler(this.mRefreshProjectItem_Click);
            // 
            // mImportItem
            // 
            this.mImportItem.Name = "mImportItem";
            this.mImportItem.Size = new System.Drawing.Size(195, 22);
            this.mImportItem.Text = "Import Annotations...";
            this.mImportItem.Click += new System.EventHandler(this.mImportItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(192, 6);
            // 
            // mSaveProjectItem
            // 
            this.mSaveProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Save;
            this.mSaveProjectItem.Name = "mSaveProjectItem";
            this.mSaveProjectItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mSaveProjectItem.Size = new System.Drawing.Size(195, 22);
            this.mSaveProjectItem.Text = "Save Project";
            this.mSaveProjectItem.Click += new System.EventHandler(this.mSaveProjectItem_Click);
            // 
            // mSaveProjectAsItem
            // 
            this.mSaveProjectAsItem.Name = "mSaveProjectAsItem";
            this.mSaveProjectAsItem.Size = new System.Drawing.Size(195, 22);
            this.mSaveProjectAsItem.Text = "Save Project As...";
            this.mSaveProjectAsItem.Click += new System.EventHandler(this.mSaveProjectAsItem_Click);
            // 
            // mExportItem
            // 
            this.mExportItem.Name = "mExportItem";
            this.mExportItem.Size = new System.Drawing.Size(195, 22);
            this.mExportItem.Text = "Export Annotations...";
            this.mExportItem.Click += new System.EventHandler(this.mExportItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(192, 6);
            // 
            // mRecentProjectsItem
            // 
            this.mRecentProjectsItem.Name = "mRecentProjectsItem";
            this.mRecentProjectsItem.Size = new System.Drawing.Size(195, 22);
            this.mRecentProjectsItem.Text = "Recent Projects";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(192, 6);
            // 
            // mPrintItem
            // 
            this.mPrintItem.Name = "mPrintItem";
            this.mPrintItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mPrintItem.Size = new System.Drawing.Size(195, 22);
            this.mPrintItem.Text = "Print Topic...";
            this.mPrintItem.Click += new System.EventHandler(this.mPrintItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(192, 6);
            // 
            // mBuyItem
            // 
            this.mBuyItem.Name = "mBuyItem";
            this.mBuyItem.Size = new System.Drawing.Size(195, 22);
            this.mBuyItem.Text = "Buy License...";
            this.mBuyItem.Visible = false;
            this.mBuyItem.Click += new System.EventHandler(this.mBuyItem_Click);
            // 
            // mActivateLicenseItem
            // 
            this.mActivateLicenseItem.Name = "mActivateLicenseItem";
            this.mActivateLicenseItem.Size = new System.Drawing.Size(195, 22);
            this.mActivateLicenseItem.Text = "Activate License...";
            this.mActivateLicenseItem.Click += new System.EventHandler(this.mActivateLicenseItem_Click);
            // 
            // mLicenseSeparator
            // 
            this.mLicenseSeparator.Name = "mLicenseSeparator";
            this.mLicenseSeparator.Size = new System.Drawing.Size(192, 6);
            // 
            // mExitItem
            // 
            this.mExitItem.Name = "mExitItem";
            this.mExitItem.Size = new System.Drawing.Size(195, 22);
            this.mExitItem.Text = "E&xit";
            this.mExitItem.Click += new System.EventHandler(this.mExitItem_Click);
            // 
            // mEditMenu
            // 
            this.mEditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCutItem,
            this.mCopyItem,
            this.mPasteItem,
            this.mDeleteItem,
            this.toolStripSeparator3,
            this.mRemoveAnnotationItem,
            this.toolStripMenuItem5,
            this.mSelectAllItem,
            this.toolStripMenuItem7,
            this.mFindItem});
            this.mEditMenu.Name = "mEditMenu";
            this.mEditMenu.Size = new System.Drawing.Size(39, 20);
            this.mEditMenu.Text = "&Edit";
            // 
            // mCutItem
            // 
            this.mCutItem.Image = global::Jaltetor.TechWriter.Properties.Resources.cut;
            this.mCutItem.Name = "mCutItem";
            this.mCutItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.mCutItem.Size = new System.Drawing.Size(179, 22);
            this.mCutItem.Text = "Cut";
            this.mCutItem.Click += new System.EventHandler(this.mCutItem_Click);
            // 
            // mCopyItem
            // 
            this.mCopyItem.Image = global::Jaltetor.TechWriter.Properties.Resources.copy;
            this.mCopyItem.Name = "mCopyItem";
            this.mCopyItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mCopyItem.Size = new System.Drawing.Size(179, 22);
            this.mCopyItem.Text = "Copy";
            this.mCopyItem.Click += new System.EventHandler(this.mCopyItem_Click);
            // 
            // mPasteItem
            // 
            this.mPasteItem.Image = global::Jaltetor.TechWriter.Properties.Resources.paste;
            this.mPasteItem.Name = "mPasteItem";
            this.mPasteItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.mPasteItem.Size = new System.Drawing.Size(179, 22);
            this.mPasteItem.Text = "Paste";
            this.mPasteItem.Click += new System.EventHandler(this.mPasteItem_Click);
            // 
            // mDeleteItem
            // 
            this.mDeleteItem.Name = "mDeleteItem";
            this.mDeleteItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mDeleteItem.Size = new System.Drawing.Size(179, 22);
            this.mDeleteItem.Text = "Delete";
            this.mDeleteItem.Click += new System.EventHandler(this.mDeleteItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(176, 6);
            // 
            // mRemoveAnnotationItem
            // 
            this.mRemoveAnnotationItem.Name = "mRemoveAnnotationItem";
            this.mRemoveAnnotationItem.Size = new System.Drawing.Size(179, 22);
            this.mRemoveAnnotationItem.Text = "Restore Default Text";
            this.mRemoveAnnotationItem.Click += new System.EventHandler(this.mRemoveAnnotationItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(176, 6);
            // 
            // mSelectAllItem
            // 
            this.mSelectAllItem.Name = "mSelectAllItem";
            this.mSelectAllItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.mSelectAllItem.Size = new System.Drawing.Size(179, 22);
            this.mSelectAllItem.Text = "Select All";
            this.mSelectAllItem.Click += new System.EventHandler(this.mSelectAllItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(176, 6);
            // 
            // mFindItem
            // 
            this.mFindItem.Name = "mFindItem";
            this.mFindItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mFindItem.Size = new System.Drawing.Size(179, 22);
            this.mFindItem.Text = "Find";
            this.mFindItem.Click += new System.EventHandler(this.mFindItem_Click);
            // 
            // mBuildMenu
            // 
            this.mBuildMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mBuildProjectItem,
            this.mSeparator1,
            this.mBuildHelpItem,
            this.mBuildWebItem,
            this.mSeparator2,
            this.mBuildPreferences});
            this.mBuildMenu.Name = "mBuildMenu";
            this.mBuildMenu.Size = new System.Drawing.Size(46, 20);
            this.mBuildMenu.Text = "&Build";
            // 
            // mBuildProjectItem
            // 
            this.mBuildProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Build;
            this.mBuildProjectItem.Name = "mBuildProjectItem";
            this.mBuildProjectItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.mBuildProjectItem.Size = new System.Drawing.Size(203, 22);
            this.mBuildProjectItem.Text = "Build All";
            this.mBuildProjectItem.Click += new System.EventHandler(this.mBuildProjectItem_Click);
            // 
            // mSeparator1
            // 
            this.mSeparator1.Name = "mSeparator1";
            this.mSeparator1.Size = new System.Drawing.Size(200, 6);
            // 
            // mBuildHelpItem
            // 
            this.mBuildHelpItem.Name = "mBuildHelpItem";
            this.mBuildHelpItem.Size = new System.Drawing.Size(203, 22);
            this.mBuildHelpItem.Text = "Build Help File Output";
            // 
            // mBuildWebItem
            // 
            this.mBuildWebItem.Name = "mBuildWebItem";
            this.mBuildWebItem.Size = new System.Drawing.Size(203, 22);
            this.mBuildWebItem.Text = "Build Web Pages Output";
            // 
            // mSeparator2
            // 
            this.mSeparator2.Name = "mSeparator2";
            this.mSeparator2.Size = new System.Drawing.Size(200, 6);
            // 
            // mBuildPreferences
            // 
            this.mBuildPreferences.Name = "mBuildPreferences";
            this.mBuildPreferences.Size = new System.Drawing.Size(203, 22);
            this.mBuildPreferences.Text = "Edit Build Preferences...";
            this.mBuildPreferences.Click += new System.EventHandler(this.mBuildPreferences_Click);
            // 
            // mInsertMenu
            // 
            this.mInsertMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInsertImageItem,
            this.mInsertReferenceTableItem,
            this.mInsertFieldItem});
            this.mInsertMenu.Name = "mInsertMenu";
            this.mInsertMenu.Size = new System.Drawing.Size(48, 20);
            this.mInsertMenu.Text = "&Insert";
            // 
            // mInsertImageItem
            // 
            this.mInsertImageItem.Name = "mInsertImageItem";
            this.mInsertImageItem.Size = new System.Drawing.Size(116, 22);
            this.mInsertImageItem.Text = "Image...";
            this.mInsertImageItem.Click += new System.EventHandler(this.mInsertImageItem_Click);
            // 
            // mInsertReferenceTableItem
            // 
            this.mInsertReferenceTableItem.Name = "mInsertReferenceTableItem";
            this.mInsertReferenceTableItem.Size = new System.Drawing.Size(116, 22);
            this.mInsertReferenceTableItem.Text = "Table...";
            this.mInsertReferenceTableItem.Click += new System.EventHandler(this.mInsertReferenceTableItem_Click);
            // 
            // mInsertFieldItem
            // 
            this.mInsertFieldItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCurrentDateShortItem,
            this.mCurrentDateLongItem,
            this.mCurrentTimeShortItem,
            this.mCurrentTimeLongItem,
            this.toolStripMenuItem11,
            this.mPageNumberItem,
            this.mPageCountItem,
            this.toolStripMenuItem12,
            this.mDocumentTitleItem});
            this.mInsertFieldItem.Name = "mInsertFieldItem";
            this.mInsertFieldItem.Size = new System.Drawing.Size(116, 22);
            this.mInsertFieldItem.Text = "Field";
            // 
            // mCurrentDateShortItem
            // 
            this.mCurrentDateShortItem.Name = "mCurrentDateShortItem";
            this.mCurrentDateShortItem.Size = new System.Drawing.Size(224, 22);
            this.mCurrentDateShortItem.Text = "Current Date (Short Format)";
            this.mCurrentDateShortItem.Click += new System.EventHandler(this.mCurrentDateShortItem_Click);
            // 
            // mCurrentDateLongItem
            // 
            this.mCurrentDateLongItem.Name = "mCurrentDateLongItem";
            this.mCurrentDateLongItem.Size = new System.Drawing.Size(224, 22);
            this.mCurrentDateLongItem.Text = "Current Date (Long Format)";
            this.mCurrentDateLongItem.Click += new System.EventHandler(this.mCurrentDateLongItem_Click);
            // 
            // mCurrentTimeShortItem
            // 
            this.mCurrentTimeShortItem.Name = "mCurrentTimeShortItem";
            this.mCurrentTimeShortItem.Size = new System.Drawing.Size(224, 22);
            this.mCurrentTimeShortItem.Text = "Current Time (Short Format)";
            this.mCurrentTimeShortItem.Click += new System.EventHandler(this.mCurrentTimeShortItem_Click);
            // 
            // mCurrentTimeLongItem
            // 
            this.mCurrentTimeLongItem.Name = "mCurrentTimeLongItem";
            this.mCurrentTimeLongItem.Size = new System.Drawing.Size(224, 22);
            this.mCurrentTimeLongItem.Text = "Current Time (Long Format)";
            this.mCurrentTimeLongItem.Click += new System.EventHandler(this.mCurrentTimeLongItem_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(221, 6);
            // 
            // mPageNumberItem
            // 
            this.mPageNumberItem.Name = "mPageNumberItem";
            this.mPageNumberItem.Size = new System.Drawing.Size(224, 22);
            this.mPageNumberItem.Text = "Current Page Number";
            this.mPageNumberItem.Click += new System.EventHandler(this.mPageNumberItem_Click);
            // 
            // mPageCountItem
            // 
            this.mPageCountItem.Name = "mPageCountItem";
            this.mPageCountItem.Size = new System.Drawing.Size(224, 22);
            this.mPageCountItem.Text = "Total Page Count";
            this.mPageCountItem.Click += new System.EventHandler(this.mPageCountItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(221, 6);
            // 
            // mDocumentTitleItem
            // 
            this.mDocumentTitleItem.Name = "mDocumentTitleItem";
            this.mDocumentTitleItem.Size = new System.Drawing.Size(224, 22);
            this.mDocumentTitleItem.Text = "Document Title";
            this.mDocumentTitleItem.Click += new System.EventHandler(this.mDocumentTitleItem_Click);
            // 
            // mFormatMenu
            // 
            this.mFormatMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mBoldItem,
            this.mItalicItem,
            this.mIndentItem,
            this.mOutdentItem,
            this.mBulletsItem,
            this.mNumberingItem,
            this.mHyperlinkItem,
            this.mRemoveFormattingItem,
            this.mSuperscriptItem,
            this.mSubscriptItem,
            this.mAlignItem});
            this.mFormatMenu.Name = "mFormatMenu";
            this.mFormatMenu.Size = new System.Drawing.Size(57, 20);
            this.mFormatMenu.Text = "&Format";
            // 
            // mBoldItem
            // 
            this.mBoldItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Bold;
            this.mBoldItem.Name = "mBoldItem";
            this.mBoldItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.mBoldItem.Size = new System.Drawing.Size(221, 22);
            this.mBoldItem.Text = "Bold";
            this.mBoldItem.Click += new System.EventHandler(this.mBoldItem_Click);
            // 
            // mItalicItem
            // 
            this.mItalicItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Italics;
            this.mItalicItem.Name = "mItalicItem";
            this.mItalicItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.mItalicItem.Size = new System.Drawing.Size(221, 22);
            this.mItalicItem.Text = "Italic";
            this.mItalicItem.Click += new System.EventHandler(this.mItalicItem_Click);
            // 
            // mIndentItem
            // 
            this.mIndentItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Indent;
            this.mIndentItem.Name = "mIndentItem";
            this.mIndentItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.mIndentItem.Size = new System.Drawing.Size(221, 22);
            this.mIndentItem.Text = "Indent";
            this.mIndentItem.Click += new System.EventHandler(this.mIndentItem_Click);
            // 
            // mOutdentItem
            // 
            this.mOutdentItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Outdent;
            this.mOutdentItem.Name = "mOutdentItem";
            this.mOutdentItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J)));
            this.mOutdentItem.Size = new System.Drawing.Size(221, 22);
            this.mOutdentItem.Text = "Outdent";
            this.mOutdentItem.Click += new System.EventHandler(this.mOutdentItem_Click);
            // 
            // mBulletsItem
            // 
            this.mBulletsItem.Image = global::Jaltetor.TechWriter.Properties.Resources.BulletedList;
            this.mBulletsItem.Name = "mBulletsItem";
            this.mBulletsItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.B)));
            this.mBulletsItem.Size = new System.Drawing.Size(221, 22);
            this.mBulletsItem.Text = "Bullets";
            this.mBulletsItem.Click += new System.EventHandler(this.mBulletsItem_Click);
            // 
            // mNumberingItem
            // 
            this.mNumberingItem.Image = global::Jaltetor.TechWriter.Properties.Resources.NumberedList;
            this.mNumberingItem.Name = "mNumberingItem";
            this.mNumberingItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.N)));
            this.mNumberingItem.Size = new System.Drawing.Size(221, 22);
            this.mNumberingItem.Text = "Numbering";
            this.mNumberingItem.Click += new System.EventHandler(this.mNumberingItem_Click);
            // 
            // mHyperlinkItem
            // 
            this.mHyperlinkItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Link;
            this.mHyperlinkItem.Name = "mHyperlinkItem";
            this.mHyperlinkItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K)));
            this.mHyperlinkItem.Size = new System.Drawing.Size(221, 22);
            this.mHyperlinkItem.Text = "Hyperlink";
            this.mHyperlinkItem.Click += new System.EventHandler(this.mHyperlinkItem_Click);
            // 
            // mRemoveFormattingItem
            // 
            this.mRemoveFormattingItem.Image = global::Jaltetor.TechWriter.Properties.Resources.ClearFormatting;
            this.mRemoveFormattingItem.Name = "mRemoveFormattingItem";
            this.mRemoveFormattingItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.mRemoveFormattingItem.Size = new System.Drawing.Size(221, 22);
            this.mRemoveFormattingItem.Text = "Remove Formatting";
            this.mRemoveFormattingItem.Click += new System.EventHandler(this.mRemoveFormattingItem_Click);
            // 
            // mSuperscriptItem
            // 
            this.mSuperscriptItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Superscript;
            this.mSuperscriptItem.Name = "mSuperscriptItem";
            this.mSuperscriptItem.Size = new System.Drawing.Size(221, 22);
            this.mSuperscriptItem.Text = "Superscript";
            this.mSuperscriptItem.Click += new System.EventHandler(this.mSuperscriptButton_Click);
            // 
            // mSubscriptItem
            // 
            this.mSubscriptItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Subscript;
            this.mSubscriptItem.Name = "mSubscriptItem";
            this.mSubscriptItem.Size = new System.Drawing.Size(221, 22);
            this.mSubscriptItem.Text = "Subscript";
            this.mSubscriptItem.Click += new System.EventHandler(this.mSubscriptButton_Click);
            // 
            // mAlignItem
            // 
            this.mAlignItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mLeftItem,
            this.mCenterItem,
            this.mRightItem});
            this.mAlignItem.Name = "mAlignItem";
            this.mAlignItem.Size = new System.Drawing.Size(221, 22);
            this.mAlignItem.Text = "Align";
            // 
            // mLeftItem
            // 
            this.mLeftItem.Image = global::Jaltetor.TechWriter.Properties.Resources.LeftText;
            this.mLeftItem.Name = "mLeftItem";
            this.mLeftItem.Size = new System.Drawing.Size(109, 22);
            this.mLeftItem.Text = "Left";
            this.mLeftItem.Click += new System.EventHandler(this.mLeftItem_Click);
            // 
            // mCenterItem
            // 
            this.mCenterItem.Image = global::Jaltetor.TechWriter.Properties.Resources.CenterText;
            this.mCenterItem.Name = "mCenterItem";
            this.mCenterItem.Size = new System.Drawing.Size(109, 22);
            this.mCenterItem.Text = "Center";
            this.mCenterItem.Click += new System.EventHandler(this.mCenterItem_Click);
            // 
            // mRightItem
            // 
            this.mRightItem.Image = global::Jaltetor.TechWriter.Properties.Resources.RightText;
            this.mRightItem.Name = "mRightItem";
            this.mRightItem.Size = new System.Drawing.Size(109, 22);
            this.mRightItem.Text = "Right";
            this.mRightItem.Click += new System.EventHandler(this.mRightItem_Click);
            // 
            // mTableMenu
            // 
            this.mTableMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mInsertTableItem,
            this.toolStripMenuItem9,
            this.mTableInsertMenu,
            this.mTableDeleteMenu,
            this.toolStripMenuItem10,
            this.mTablePropertiesItem});
            this.mTableMenu.Name = "mTableMenu";
            this.mTableMenu.Size = new System.Drawing.Size(48, 20);
            this.mTableMenu.Text = "T&able";
            // 
            // mInsertTableItem
            // 
            this.mInsertTableItem.Name = "mInsertTableItem";
            this.mInsertTableItem.Size = new System.Drawing.Size(168, 22);
            this.mInsertTableItem.Text = "In&sert Table";
            this.mInsertTableItem.Click += new System.EventHandler(this.mInsertTableItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(165, 6);
            // 
            // mTableInsertMenu
            // 
            this.mTableInsertMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mColumnsLeftItem,
            this.mColumnsRightItem,
            this.mRowsAboveItem,
            this.mRowsBelowItem});
            this.mTableInsertMenu.Name = "mTableInsertMenu";
            this.mTableInsertMenu.Size = new System.Drawing.Size(168, 22);
            this.mTableInsertMenu.Text = "Insert";
            // 
            // mColumnsLeftItem
            // 
            this.mColumnsLeftItem.Image = global::Jaltetor.TechWriter.Properties.Resources.column_add_before;
            this.mColumnsLeftItem.Name = "mColumnsLeftItem";
            this.mColumnsLeftItem.Size = new System.Drawing.Size(187, 22);
            this.mColumnsLeftItem.Text = "Columns to the Left";
            this.mColumnsLeftItem.Click += new System.EventHandler(this.mColumnsLeftItem_Click);
            // 
            // mColumnsRightItem
            // 
            this.mColumnsRightItem.Image = global::Jaltetor.TechWriter.Properties.Resources.column_add_after;
            this.mColumnsRightItem.Name = "mColumnsRightItem";
            this.mColumnsRightItem.Size = new System.Drawing.Size(187, 22);
            this.mColumnsRightItem.Text = "Columns to the Right";
            this.mColumnsRightItem.Click += new System.EventHandler(this.mColumnsRightItem_Click);
            // 
            // mRowsAboveItem
            // 
            this.mRowsAboveItem.Image = global::Jaltetor.TechWriter.Properties.Resources.row_add_before;
            this.mRowsAboveItem.Name = "mRowsAboveItem";
            this.mRowsAboveItem.Size = new System.Drawing.Size(187, 22);
            this.mRowsAboveItem.Text = "Rows Above";
            this.mRowsAboveItem.Click += new System.EventHandler(this.mRowsAboveItem_Click);
            // 
            // mRowsBelowItem
            // 
            this.mRowsBelowItem.Image = global::Jaltetor.TechWriter.Properties.Resources.row_add_after;
            this.mRowsBelowItem.Name = "mRowsBelowItem";
            this.mRowsBelowItem.Size = new System.Drawing.Size(187, 22);
            this.mRowsBelowItem.Text = "Rows Below";
            this.mRowsBelowItem.Click += new System.EventHandler(this.mRowsBelowItem_Click);
            // 
            // mTableDeleteMenu
            // 
            this.mTableDeleteMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mDeleteTableItem,
            this.mDeleteColumnsItem,
            this.mDeleteRowsItem});
            this.mTableDeleteMenu.Name = "mTableDeleteMenu";
            this.mTableDeleteMenu.Size = new System.Drawing.Size(168, 22);
            this.mTableDeleteMenu.Text = "Delete";
            // 
            // mDeleteTableItem
            // 
            this.mDeleteTableItem.Name = "mDeleteTableItem";
            this.mDeleteTableItem.Size = new System.Drawing.Size(158, 22);
            this.mDeleteTableItem.Text = "Delete Table";
            this.mDeleteTableItem.Click += new System.EventHandler(this.mDeleteTableItem_Click);
            // 
            // mDeleteColumnsItem
            // 
            this.mDeleteColumnsItem.Image = global::Jaltetor.TechWriter.Properties.Resources.column_delete;
            this.mDeleteColumnsItem.Name = "mDeleteColumnsItem";
            this.mDeleteColumnsItem.Size = new System.Drawing.Size(158, 22);
            this.mDeleteColumnsItem.Text = "Delete Columns";
            this.mDeleteColumnsItem.Click += new System.EventHandler(this.mDeleteColumnsItem_Click);
            // 
            // mDeleteRowsItem
            // 
            this.mDeleteRowsItem.Image = global::Jaltetor.TechWriter.Properties.Resources.row_delete;
            this.mDeleteRowsItem.Name = "mDeleteRowsItem";
            this.mDeleteRowsItem.Size = new System.Drawing.Size(158, 22);
            this.mDeleteRowsItem.Text = "Delete Rows";
            this.mDeleteRowsItem.Click += new System.EventHandler(this.mDeleteRowsItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(165, 6);
            // 
            // mTablePropertiesItem
            // 
            this.mTablePropertiesItem.Image = global::Jaltetor.TechWriter.Properties.Resources.table_edit;
            this.mTablePropertiesItem.Name = "mTablePropertiesItem";
            this.mTablePropertiesItem.Size = new System.Drawing.Size(168, 22);
            this.mTablePropertiesItem.Text = "Table Properties...";
            this.mTablePropertiesItem.Click += new System.EventHandler(this.mTablePropertiesItem_Click);
            // 
            // mHelpMenu
            // 
            this.mHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mSearchItem,
            this.mContentsItem,
            this.mIndexItem,
            this.toolStripMenuItem6,
            this.mUpdateItem,
            this.mContactSupportItem,
            this.mVisitJaltetorItem,
            this.toolStripMenuItem4,
            this.mAboutItem});
            this.mHelpMenu.Name = "mHelpMenu";
            this.mHelpMenu.Size = new System.Drawing.Size(44, 20);
            this.mHelpMenu.Text = "&Help";
            // 
            // mSearchItem
            // 
            this.mSearchItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Search;
            this.mSearchItem.Name = "mSearchItem";
            this.mSearchItem.Size = new System.Drawing.Size(171, 22);
            this.mSearchItem.Text = "Search";
            this.mSearchItem.Click += new System.EventHandler(this.mSearchItem_Click);
            // 
            // mContentsItem
            // 
            this.mContentsItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Help2;
            this.mContentsItem.Name = "mContentsItem";
            this.mContentsItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.mContentsItem.Size = new System.Drawing.Size(171, 22);
            this.mContentsItem.Text = "Contents";
            this.mContentsItem.Click += new System.EventHandler(this.mContentsItem_Click);
            // 
            // mIndexItem
            // 
            this.mIndexItem.Image = global::Jaltetor.TechWriter.Properties.Resources.HelpIndex;
            this.mIndexItem.Name = "mIndexItem";
            this.mIndexItem.Size = new System.Drawing.Size(171, 22);
            this.mIndexItem.Text = "Index";
            this.mIndexItem.Click += new System.EventHandler(this.mIndexItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(168, 6);
            // 
            // mUpdateItem
            // 
            this.mUpdateItem.Name = "mUpdateItem";
            this.mUpdateItem.Size = new System.Drawing.Size(171, 22);
            this.mUpdateItem.Text = "Check for Updates";
            this.mUpdateItem.Click += new System.EventHandler(this.mUpdateItem_Click);
            // 
            // mContactSupportItem
            // 
            this.mContactSupportItem.Name = "mContactSupportItem";
            this.mContactSupportItem.Size = new System.Drawing.Size(171, 22);
            this.mContactSupportItem.Text = "Contact Support";
            this.mContactSupportItem.Click += new System.EventHandler(this.mContactSupportItem_Click);
            // 
            // mVisitJaltetorItem
            // 
            this.mVisitJaltetorItem.Name = "mVisitJaltetorItem";
            this.mVisitJaltetorItem.Size = new System.Drawing.Size(171, 22);
            this.mVisitJaltetorItem.Text = "Visit Jaltetor Online";
            this.mVisitJaltetorItem.Click += new System.EventHandler(this.mVisitJaltetorItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(168, 6);
            // 
            // mAboutItem
            // 
            this.mAboutItem.Name = "mAboutItem";
            this.mAboutItem.Size = new System.Drawing.Size(171, 22);
            this.mAboutItem.Text = "About TechWriter";
            this.mAboutItem.Click += new System.EventHandler(this.mAboutItem_Click);
            // 
            // mOpenFileDialog
            // 
            this.mOpenFileDialog.Filter = "TechWriter database projects (*.dbproj)|*.dbproj";
            // 
            // mSaveFileDialog
            // 
            this.mSaveFileDialog.Filter = "TechWriter database projects (*.dbproj)|*.dbproj";
            this.mSaveFileDialog.Title = "Save Project As";
            // 
            // mWorker
            // 
            this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
            this.mWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mWorker_RunWorkerCompleted);
            // 
            // mMainBar
            // 
            this.mMainBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mBarNew,
            this.mBarOpen,
            this.mBarSave,
            this.mBarBuild,
            this.mBarRefresh,
            this.toolStripSeparator1,
            this.mCutButton,
            this.mCopyButton,
            this.mPasteButton,
            this.toolStripSeparator2,
            this.mBoldButton,
            this.mItalicsButton,
            this.mClearFormattingButton,
            this.mBulletedListButton,
            this.mNumberedListButton,
            this.mNumberedListTypeButton,
            this.mLinkButton,
            this.mIndentButton,
            this.mOutdentButton,
            this.toolStripSeparator4,
            this.mLeftButton,
            this.mCenterButton,
            this.mRightButton,
            this.toolStripSeparator5,
            this.mSuperscriptButton,
            this.mSubscriptButton,
            this.toolStripSeparator6,
            this.mStyleComboBox});
            this.mMainBar.Location = new System.Drawing.Point(0, 24);
            this.mMainBar.Name = "mMainBar";
            this.mMainBar.Size = new System.Drawing.Size(784, 25);
            this.mMainBar.TabIndex = 4;
            this.mMainBar.Text = "toolStrip1";
            // 
            // mBarNew
            // 
            this.mBarNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarNew.Image = global::Jaltetor.TechWriter.Properties.Resources.New;
            this.mBarNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarNew.Name = "mBarNew";
            this.mBarNew.Size = new System.Drawing.Size(23, 22);
            this.mBarNew.Text = "New Project";
            this.mBarNew.Click += new System.EventHandler(this.mBarNew_Click);
            // 
            // mBarOpen
            // 
            this.mBarOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarOpen.Image = global::Jaltetor.TechWriter.Properties.Resources.Open;
            this.mBarOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarOpen.Name = "mBarOpen";
            this.mBarOpen.Size = new System.Drawing.Size(23, 22);
            this.mBarOpen.Text = "Open Project";
            this.mBarOpen.Click += new System.EventHandler(this.mBarOpen_Click);
            // 
            // mBarSave
            // 
            this.mBarSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarSave.Image = global::Jaltetor.TechWriter.Properties.Resources.Save;
            this.mBarSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarSave.Name = "mBarSave";
            this.mBarSave.Size = new System.Drawing.Size(23, 22);
            this.mBarSave.Text = "Save Project";
            this.mBarSave.Click += new System.EventHandler(this.mBarSave_Click);
            // 
            // mBarBuild
            // 
            this.mBarBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarBuild.Image = global::Jaltetor.TechWriter.Properties.Resources.Build;
            this.mBarBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarBuild.Name = "mBarBuild";
            this.mBarBuild.Size = new System.Drawing.Size(23, 22);
            this.mBarBuild.Text = "Build";
            this.mBarBuild.Click += new System.EventHandler(this.mBarBuild_Click);
            // 
            // mBarRefresh
            // 
            this.mBarRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBarRefresh.Image = global::Jaltetor.TechWriter.Properties.Resources.refresh;
            this.mBarRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBarRefresh.Name = "mBarRefresh";
            this.mBarRefresh.Size = new System.Drawing.Size(23, 22);
            this.mBarRefresh.Text = "Refresh";
            this.mBarRefresh.Click += new System.EventHandler(this.mBarRefresh_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // mCutButton
            // 
            this.mCutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mCutButton.Image = global::Jaltetor.TechWriter.Properties.Resources.cut;
            this.mCutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mCutButton.Name = "mCutButton";
            this.mCutButton.Size = new System.Drawing.Size(23, 22);
            this.mCutButton.Text = "Cut";
            this.mCutButton.Click += new System.EventHandler(this.mCutButton_Click);
            // 
            // mCopyButton
            // 
            this.mCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mCopyButton.Image = global::Jaltetor.TechWriter.Properties.Resources.copy;
            this.mCopyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mCopyButton.Name = "mCopyButton";
            this.mCopyButton.Size = new System.Drawing.Size(23, 22);
            this.mCopyButton.Text = "Copy";
            this.mCopyButton.Click += new System.EventHandler(this.mCopyButton_Click);
            // 
            // mPasteButton
            // 
            this.mPasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mPasteButton.Image = global::Jaltetor.TechWriter.Properties.Resources.paste;
            this.mPasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mPasteButton.Name = "mPasteButton";
            this.mPasteButton.Size = new System.Drawing.Size(23, 22);
            this.mPasteButton.Text = "Paste";
            this.mPasteButton.Click += new System.EventHandler(this.mPasteButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // mBoldButton
            // 
            this.mBoldButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBoldButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Bold;
            this.mBoldButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBoldButton.Name = "mBoldButton";
            this.mBoldButton.Size = new System.Drawing.Size(23, 22);
            this.mBoldButton.Text = "Bold";
            this.mBoldButton.Click += new System.EventHandler(this.mBoldButton_Click);
            // 
            // mItalicsButton
            // 
            this.mItalicsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mItalicsButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Italics;
            this.mItalicsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mItalicsButton.Name = "mItalicsButton";
            this.mItalicsButton.Size = new System.Drawing.Size(23, 22);
            this.mItalicsButton.Text = "Italic";
            this.mItalicsButton.Click += new System.EventHandler(this.mItalicsButton_Click);
            // 
            // mClearFormattingButton
            // 
            this.mClearFormattingButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mClearFormattingButton.Image = global::Jaltetor.TechWriter.Properties.Resources.ClearFormatting;
            this.mClearFormattingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mClearFormattingButton.Name = "mClearFormattingButton";
            this.mClearFormattingButton.Size = new System.Drawing.Size(23, 22);
            this.mClearFormattingButton.Text = "Remove Formatting";
            this.mClearFormattingButton.Click += new System.EventHandler(this.mClearFormattingButton_Click);
            // 
            // mBulletedListButton
            // 
            this.mBulletedListButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mBulletedListButton.Image = global::Jaltetor.TechWriter.Properties.Resources.BulletedList;
            this.mBulletedListButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mBulletedListButton.Name = "mBulletedListButton";
            this.mBulletedListButton.Size = new System.Drawing.Size(23, 22);
            this.mBulletedListButton.Text = "Bullets";
            this.mBulletedListButton.Click += new System.EventHandler(this.mBulletedListButton_Click);
            // 
            // mNumberedListButton
            // 
            this.mNumberedListButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mNumberedListButton.Image = global::Jaltetor.TechWriter.Properties.Resources.NumberedList;
            this.mNumberedListButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mNumberedListButton.Name = "mNumberedListButton";
            this.mNumberedListButton.Size = new System.Drawing.Size(23, 22);
            this.mNumberedListButton.Text = "Numbering";
            this.mNumberedListButton.Click += new System.EventHandler(this.mNumberedListButton_Click);
            // 
            // mNumberedListTypeButton
            // 
            this.mNumberedListTypeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.mNumberedListTypeButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mArabicStyleList,
            this.mUpperRomanStyleList,
            this.mLowerRomanStyleList,
            this.mUpperAlphaStyleList,
            this.mLowerAlphaStyleList});
            this.mNumberedListTypeButton.Image = global::Jaltetor.TechWriter.Properties.Resources.NumberedList;
            this.mNumberedListTypeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mNumberedListTypeButton.Name = "mNumberedListTypeButton";
            this.mNumberedListTypeButton.Size = new System.Drawing.Size(13, 22);
            this.mNumberedListTypeButton.Text = "Numbering";
            // 
            // mArabicStyleList
            // 
            this.mArabicStyleList.Name = "mArabicStyleList";
            this.mArabicStyleList.Size = new System.Drawing.Size(109, 22);
            this.mArabicStyleList.Text = "1, 2, 3";
            this.mArabicStyleList.Click += new System.EventHandler(this.mArabicStyleList_Click);
            // 
            // mUpperRomanStyleList
            // 
            this.mUpperRomanStyleList.Name = "mUpperRomanStyleList";
            this.mUpperRomanStyleList.Size = new System.Drawing.Size(109, 22);
            this.mUpperRomanStyleList.Text = "I, II, III";
            this.mUpperRomanStyleList.Click += new System.EventHandler(this.mUpperRomanStyleList_Click);
            // 
            // mLowerRomanStyleList
            // 
            this.mLowerRomanStyleList.Name = "mLowerRomanStyleList";
            this.mLowerRomanStyleList.Size = new System.Drawing.Size(109, 22);
            this.mLowerRomanStyleList.Text = "i, ii, iii";
            this.mLowerRomanStyleList.Click += new System.EventHandler(this.mLowerRomanStyleList_Click);
            // 
            // mUpperAlphaStyleList
            // 
            this.mUpperAlphaStyleList.Name = "mUpperAlphaStyleList";
            this.mUpperAlphaStyleList.Size = new System.Drawing.Size(109, 22);
            this.mUpperAlphaStyleList.Text = "A, B, C";
            this.mUpperAlphaStyleList.Click += new System.EventHandler(this.mUpperAlphaStyleList_Click);
            // 
            // mLowerAlphaStyleList
            // 
            this.mLowerAlphaStyleList.Name = "mLowerAlphaStyleList";
            this.mLowerAlphaStyleList.Size = new System.Drawing.Size(109, 22);
            this.mLowerAlphaStyleList.Text = "a, b, c";
            this.mLowerAlphaStyleList.Click += new System.EventHandler(this.mLowerAlphaStyleList_Click);
            // 
            // mLinkButton
            // 
            this.mLinkButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mLinkButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Link;
            this.mLinkButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mLinkButton.Name = "mLinkButton";
            this.mLinkButton.Size = new System.Drawing.Size(23, 22);
            this.mLinkButton.Text = "Hyperlink";
            this.mLinkButton.Click += new System.EventHandler(this.mLinkButton_Click);
            // 
            // mIndentButton
            // 
            this.mIndentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mIndentButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Indent;
            this.mIndentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mIndentButton.Name = "mIndentButton";
            this.mIndentButton.Size = new System.Drawing.Size(23, 22);
            this.mIndentButton.Text = "Indent";
            this.mIndentButton.Click += new System.EventHandler(this.mIndentButton_Click);
            // 
            // mOutdentButton
            // 
            this.mOutdentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mOutdentButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Outdent;
            this.mOutdentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mOutdentButton.Name = "mOutdentButton";
            this.mOutdentButton.Size = new System.Drawing.Size(23, 22);
            this.mOutdentButton.Text = "Outdent";
            this.mOutdentButton.Click += new System.EventHandler(this.mOutdentButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // mLeftButton
            // 
            this.mLeftButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mLeftButton.Image = global::Jaltetor.TechWriter.Properties.Resources.LeftText;
            this.mLeftButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mLeftButton.Name = "mLeftButton";
            this.mLeftButton.Size = new System.Drawing.Size(23, 22);
            this.mLeftButton.Text = "Left";
            this.mLeftButton.ToolTipText = "Align Left";
            this.mLeftButton.Click += new System.EventHandler(this.mLeftButton_Click);
            // 
            // mCenterButton
            // 
            this.mCenterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mCenterButton.Image = global::Jaltetor.TechWriter.Properties.Resources.CenterText;
            this.mCenterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mCenterButton.Name = "mCenterButton";
            this.mCenterButton.Size = new System.Drawing.Size(23, 22);
            this.mCenterButton.Text = "Center";
            this.mCenterButton.Click += new System.EventHandler(this.mCenterButton_Click);
            // 
            // mRightButton
            // 
            this.mRightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mRightButton.Image = global::Jaltetor.TechWriter.Properties.Resources.RightText;
            this.mRightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mRightButton.Name = "mRightButton";
            this.mRightButton.Size = new System.Drawing.Size(23, 22);
            this.mRightButton.Text = "Right";
            this.mRightButton.ToolTipText = "Align Right";
            this.mRightButton.Click += new System.EventHandler(this.mRightButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // mSuperscriptButton
            // 
            this.mSuperscriptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mSuperscriptButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Superscript;
            this.mSuperscriptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mSuperscriptButton.Name = "mSuperscriptButton";
            this.mSuperscriptButton.Size = new System.Drawing.Size(23, 22);
            this.mSuperscriptButton.Text = "Superscript";
            this.mSuperscriptButton.Click += new System.EventHandler(this.mSuperscriptButton_Click);
            // 
            // mSubscriptButton
            // 
            this.mSubscriptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mSubscriptButton.Image = global::Jaltetor.TechWriter.Properties.Resources.Subscript;
            this.mSubscriptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mSubscriptButton.Name = "mSubscriptButton";
            this.mSubscriptButton.Size = new System.Drawing.Size(23, 22);
            this.mSubscriptButton.Text = "Subscript";
            this.mSubscriptButton.Click += new System.EventHandler(this.mSubscriptButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // mStyleComboBox
            // 
            this.mStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mStyleComboBox.Items.AddRange(new object[] {
            "Heading 1",
            "Heading 2",
            "Heading 3",
            "Heading 4",
            "Subheading",
            "Code Listing",
            "Document Title",
            "Normal"});
            this.mStyleComboBox.Name = "mStyleComboBox";
            this.mStyleComboBox.Size = new System.Drawing.Size(121, 25);
            this.mStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.mStyleComboBox_SelectedIndexChanged);
            // 
            // mImportFileDialog
            // 
            this.mImportFileDialog.Filter = "CSV (Comma delimited) (*.csv)|*.csv|XML file (*.xml)|*.xml";
            this.mImportFileDialog.SupportMultiDottedExtensions = true;
            this.mImportFileDialog.Title = "Import Annotations";
            // 
            // mExportFileDialog
            // 
            this.mExportFileDialog.Filter = "Comma Delimited, Plain Text (*.csv)|*.csv|XML, XHTML (*.xml)|*.xml|XML, JavaDoc (*" +
                ".xml)|*.xml|XML, XML Comments (*.xml)|*.xml";
            this.mExportFileDialog.Title = "Export Annotations As";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(784, 602);
            this.Controls.Add(this.mMainPanel);
            this.Controls.Add(this.mMainBar);
            this.Controls.Add(this.mMainMenu);
            this.MinimumSize = new System.Drawing.Size(800, 640);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TechWriter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.MainForm_Layout);
            this.mMainPanel.ResumeLayout(false);
            this.mMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mMainTabs)).EndInit();
            this.mMainTabs.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel5.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.mMainMenu.ResumeLayout(false);
            this.mMainMenu.PerformLayout();
            this.mMainBar.ResumeLayout(false);
            this.mMainBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Gets the license information for this product.
        /// </summary>
        /// <value>Returns <see cref="Common.TechWriterLicense"/> that contains license information for
        /// TechWriter.</value>
        internal static TechWriterLicense License
        {
            // Returns the shared static license, which is null until a constructor has validated
            // one.
            get { return mLicense; }
        }

        /// <summary>
        /// Builds an existing TechWriter project from the command line without
        /// showing the main window.
        /// </summary>
        /// <param name="projectFile">TechWriter project file to build</param>
        /// <param name="buildType">Name of the output to build, or null to build all outputs</param>
        /// <param name="refresh">True to reload all sources before building</param>
        public MainForm(string projectFile, string buildType, bool refresh)
        {
            // This constructor runs a whole build without showing a window; every failure writes
            // to standard error and ends the process through Environment.Exit with the nonzero
            // code given at that point, so no step after a failure runs.
            try
            {
                // Validate throws LicenseException when no valid license is found, caught below;
                // the trial check returns a message that is printed only when the license turns
                // out expired or cancelled.
                mLicense = LicenseManager.Validate(typeof(MainForm), this) as TechWriterLicense;
                string message = TechWriterLicenseProvider.EnforceTrialPeriod(mLicense);
                if (mLicense.Expired || mLicense.Cancelled)
                {
                    Console.Error.WriteLine(message);
                    Environment.Exit(86);
                }
            }
            catch (LicenseException)
            {
                Console.Error.WriteLine("Product license is invalid.");
                Environment.Exit(10);
            }

            try
            {
                // Unlike the GUI open, this path calls neither Load nor the per-source upgrade and
                // cache steps; sources are reloaded only when refresh is true.
                mProject = ProductConfiguration.OpenProject(projectFile);
                if (mProject == null)
                {
                    Console.Error.WriteLine("Unable to open the project.  The project file appears to be corrupted.");
                    Environment.Exit(13);
                }
            }
            catch (NotSupportedException ex2)
            {
                Console.Error.WriteLine("Unable to open the project.  " + ex2.Message);
                Environment.Exit(4);
            }
            catch (IOException ex3)
            {
                Console.Error.WriteLine("Unable to open the project.  " + ex3.Message);
                Environment.Exit(4);
            }
            catch (UnauthorizedAccessException ex4)
            {
                Console.Error.WriteLine("Unable to open the project.  " + ex4.Message);
                Environment.Exit(5);
            }

            // Custom language and stylesheet references are checked before building; a file that
            // cannot be loaded ends the process, where the GUI open instead removes the reference
            // and continues.
            if (mProject.Language != null && mProject.Language.Length > 0)
            {
                try
                {
                    mProject.GetLanguageText(mProject.Language);
                }
                catch (ApplicationException)
                {
                    Console.Error.WriteLine("The following custom language file could not be loaded: " + mProject.Language);
                    Environment.Exit(4);
                }
            }
            if (mProject.OutputStyles != null && mProject.OutputStyles.Length > 0)
            {
                try
                {
                    mProject.GetOutputStyles();
                }
                catch (ApplicationException)
                {
                    Console.Error.WriteLine("The following custom stylesheet could not be loaded: " + mProject.OutputStyles);
                    Environment.Exit(4);
                }
            }

            // With refresh, each source is reloaded in order and its name written to standard
            // output; the first source that is missing or fails with a DataException ends the
            // process.
            if (refresh)
            {
                foreach (Source item in mProject.Sources)
                {
                    try
                    {
                        Console.Write("Opening ");
                        Console.WriteLine(item.Name);
                        item.Load(mProject);
                    }
                    catch (FileNotFoundException)
                    {
                        Console.Error.Write("Unable to refresh ");
                        Console.Error.WriteLine(item.Name);
                        Environment.Exit(55);
                    }
                    catch (DataException)
                    {
                        Console.Error.Write("Unable to refresh ");
                        Console.Error.WriteLine(item.Name);
                        Environment.Exit(55);
                    }
                }
            }

            try
            {
                // A null buildType builds every output; otherwise Build returns false when no
                // output has that name, which ends the process. The false argument fills the slot
                // the GUI fills from the ViewOutputAfterBuild setting.
                if (buildType == null)
                {
                    Console.WriteLine("Generating all outputs");
                    mProject.Build((IProductLicense)mLicense, false);
                }
                else
                {
                    Console.Write("Generating output ");
                    Console.WriteLine(buildType);
                    bool found = mProject.Build((IProductLicense)mLicense, buildType, false);
                    if (!found)
                    {
                        Console.Error.WriteLine("Specified output type not found");
                        Environment.Exit(1);
                    }
                }
                Console.WriteLine("TechWriter build successfully completed");
                // Reached only after a successful build; the constructor then returns normally
                // with the form never shown.
                mProject.Close();
            }
            catch (ApplicationException ex)
            {
                Console.Error.WriteLine(ex.Message);
                Environment.Exit(32);
            }
        }

        /// <summary>
        /// Initializes a new TechWriter project
        /// </summary>
        public MainForm()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new TechWriter project form instance based on an
        /// existing TechWriter project
        /// </summary>
        /// <param name="projectFile">TechWriter project file that the new
        /// TechWriter project will be based on</param>
        public MainForm(string projectFile)
        {
            // CallUpgrade is true in fresh settings; Upgrade copies values from the previous
            // application version's settings, so afterwards the flag reads false if such settings
            // existed and stays true on a real first run, which is what mFirstTime records.
            // Clearing it stops later starts from upgrading again.
            mFirstTime = false;
            if ((bool)Settings["CallUpgrade"])
            {
                Settings.Upgrade();
                mFirstTime = (bool)Settings["CallUpgrade"];
                Settings["CallUpgrade"] = false;

                //Ensures that a tracking code and trial start date are set.
                if (Settings["TrackingCode"].ToString().Trim().Length == 0)
                {
                    // Falls back to the install-time tracking code when the user-level one is
                    // blank.
                    Settings["TrackingCode"] = Settings["InstallTrackingCode"];
                }
                try
                {
                    // The install trial start date is stored as encrypted XML date text; if it
                    // cannot be decrypted or parsed, or lies before a fixed cutoff, both the
                    // install and user trial start dates are reset to the current time.
                    DateTime date = XmlConvert.ToDateTime(Common.Encryption.Decrypt(Settings["InstallTrialStartDate"].ToString()), XmlDateTimeSerializationMode.Utc);
                    if (date < new DateTime(2012, 12, 29))
                    {
                        Settings["InstallTrialStartDate"] = Common.Encryption.Encrypt(XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Utc));
                        Settings["TrialStartDate"] = Settings["InstallTrialStartDate"];
                    }
                }
                catch (Exception)
                {
                    Settings["InstallTrialStartDate"] = Common.Encryption.Encrypt(XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Utc));
                    Settings["TrialStartDate"] = Settings["InstallTrialStartDate"];
                }
                // A blank user trial date, or the fixed text compared here, is replaced by the
                // install date before the settings are saved.
                if (Settings["TrialStartDate"].ToString().Trim().Length == 0 || Settings["TrialStartDate"].ToString() == "1/1/1900") Settings["TrialStartDate"] = Settings["InstallTrialStartDate"];
                Settings.Save();
            }
            try
            {
                // On an invalid license the user is told, the feature codes are set to Trial and
                // validation runs again outside any try, so a second failure propagates out of the
                // constructor.
                mLicense = LicenseManager.Validate(typeof(MainForm), this) as TechWriterLicense;
            }
            catch (LicenseException)
            {
                MessageBox.Show("Product license is invalid.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Settings["FeatureCodes"] = "Trial";
                mLicense = LicenseManager.Validate(typeof(MainForm), this) as TechWriterLicense;
            }
            // The splash is shown before InitializeComponent so it is visible while the controls
            // are built.
            mSplash = StartSplash();
            InitializeComponent();

			// All three source-tab events lead to handlers that rebuild the annotation cache and
			// mark the project dirty.
			mSourceTab.SourceAdded += new EventHandler<EventArgs>(mSourceTab_SourceAdded);
			mSourceTab.SourceRemoved += new EventHandler<EventArgs>(mSourceTab_SourceRemoved);
			mSourceTab.SourceChanged += new EventHandler<EventArgs>(mSourceTab_SourceChanged);

			Assembly assembly = Assembly.GetExecutingAssembly();

            // These runtime values replace the designer ones: the open dialog accepts the current
            // project extension and a group of older ones, while the save dialog offers only the
            // current one.
            mSourcePage.Text = "Sources";
            mOpenFileDialog.Filter = "TechWriter projects (*.techwriter)|*.techwriter|TechWriter 2009 projects (*.dbwriter;*.wbwriter;*.wswriter;*.xswriter)|*.dbwriter;*.wbwriter;*.wswriter;*.xswriter";
            mSaveFileDialog.Filter = "TechWriter projects (*.techwriter)|*.techwriter";
            mSourcePage.ImageIndex = ProductConfiguration.SourceTabImage;

            // The form icon is read from an embedded resource by its manifest name, and the stream
            // is closed once the Icon is created.
            Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.TechWriterIcon.ico");
            this.Icon = new Icon(stream);
            stream.Close();

            // Captured before any project changes the title, so UpdateUI can rebuild "name -
            // title" from it.
            mProgramTitle = this.Text;
            // LoadOptions must run before the first UpdateUI, which indexes mRecentProjects.
            LoadOptions();
            // The file is not opened here; MainForm_Shown opens it once the window is visible.
            mProjectFile = projectFile;

        }
		/// <summary>
		/// After a source is removed the annotation cache is rebuilt, the project is marked dirty
		/// and the filter tab is rebound so it lists only the remaining sources, then menus and
		/// title are refreshed.
		/// </summary>
		private void mSourceTab_SourceRemoved(object sender, EventArgs e)
		{
			mProject.BuildAnnotationCache();
			mProject.IsDirty = true;
			mFilterTab.Bind(mProject);
			UpdateUI();
		}

		/// <summary>
		/// Runs the same four steps as removal after a source is added.
		/// </summary>
		private void mSourceTab_SourceAdded(object sender, EventArgs e)
		{
			mProject.BuildAnnotationCache();
			mProject.IsDirty = true;
			mFilterTab.Bind(mProject);
			UpdateUI();
		}

		/// <summary>
		/// Same steps again; the tab-change handler also calls this with null arguments whenever
		/// the Sources tab is selected, so selecting that tab marks the project dirty.
		/// </summary>
		private void mSourceTab_SourceChanged(object sender, EventArgs e)
		{
			mProject.BuildAnnotationCache();
			mProject.IsDirty = true;
			mFilterTab.Bind(mProject);
			UpdateUI();
		}
		#region ILicensedProduct Members

		/// <summary>
		/// Gets the product code for this product
		/// </summary>
		/// <value>A string that represents the internal product code for this product.</value>
		public string ProductCode
		{
			// Fixed product code returned through ILicensedProduct; CheckForUpdates also sends it
			// in its version request.
			get { return "TECHWRITER"; }
		}

		/// <summary>
		/// Gets the store code for this product.
		/// </summary>
		/// <value>A string that contains the internal store code for this product.</value>
		/// <remarks>
		/// This code is used to identify the unique product within the series.
		/// </remarks>
		public string StoreCode
		{
			// Fixed string returned through ILicensedProduct for the licensing code to use.
			get { return "STORE-CODE-PLACEHOLDER"; }
		}

        /// <summary>
        /// Gets the publisher key for this product.
        /// </summary>
        /// <value>A string that contains the publisher key for this product.</value>
        public string PublisherKey
        {
            get { return "PUBLISHER-KEY-PLACEHOLDER"; }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Loads user settings from XML file to private members
        /// </summary>
        private void LoadOptions()
        {
            // Reads the five RecentProject settings; a slot becomes blank when its value is
            // missing, repeats an earlier slot or names a file that no longer exists. For settings
            // A, A, B (deleted), C and nothing, the list becomes A, blank, blank, C, blank.
            mRecentProjects = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                string value = Jaltetor.TechWriter.Properties.Settings.Default["RecentProject" + i] as string;
                if (value != null && !mRecentProjects.Contains(value) && File.Exists(value))
                {
                    mRecentProjects.Add(value);
                }
                else
                {
                    mRecentProjects.Add(string.Empty);
                }
            }
        }

        /// <summary>
        /// Saves user settings from private members to XML file
        /// </summary>
        private void SaveOptions()
        {
            // Writes every slot back by index, blanks included, so a path that dropped out
            // overwrites its old setting before the settings are saved.
            for (int i = 0; i < mRecentProjects.Count; i++)
            {
                Jaltetor.TechWriter.Properties.Settings.Default["RecentProject" + i] = mRecentProjects[i];
            }
            Jaltetor.TechWriter.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Updates widths of controls when main form is resized
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void MainTabs_Resize(object sender, EventArgs e)
        {
            // Shifts the bottom controls by how much the form has changed since the first layout.
            // If the form grows 200 pixels wider, both buttons move from the captured left of 637
            // to 837; the cancel button also uses the build button's captured left, so the two
            // share one position. Height changes move only the tops.
            if (mOriginalHeight != 0)
            {
                int width = Width - mOriginalWidth;
                mBuildButton.Left = mOriginalButtonLeft + width;
                mCancelButton.Left = mOriginalButtonLeft + width;
                int height = Height - mOriginalHeight;
                mBuildButton.Top = mOriginalButtonTop + height;
                mCancelButton.Top = mOriginalButtonTop + height;
                mSpinner.Top = mOriginalSpinnerTop + height;
                mStatus.Top = mOriginalStatusTop + height;
            }
        }

        /// <summary>
        /// Launches the open project dialog as a menu OnClick event
        /// </summary>
        /// <param name="sender">Control or menu launching the event</param>
        /// <param name="e">Event arguments</param>
        private void mOpenProjectItem_Click(object sender, EventArgs e)
        {
            OpenProject();
        }

        /// <summary>
        /// Opens a project from a project file
        /// </summary>
        private void OpenProject()
        {
            // The current project is closed before the dialog appears, so cancelling the file
            // dialog leaves no project open, while cancelling the save prompt stops before the
            // dialog.
            if (!CloseProject())
            {
                return;
            }

            DialogResult result = mOpenFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                OpenProject(mOpenFileDialog.FileName);
            }
        }

        /// <summary>
        /// Loads one source with the same worker pattern as opening a project and returns false
        /// after showing the error and switching to the Sources tab; the source tab is rebound
        /// before the load so its Processing status shows.
        /// </summary>
        public bool LoadSource(Source source)
        {
            mSource = source;
            source.Status = "Processing";
            mSourceTab.Bind(mProject);
            // Both {1} slots take "source", e.g. "Accessing Orders source and retrieving source
            // information..." for a source named Orders.
            SetStatus(string.Format("Accessing {0} {1} and retrieving {1} information...", mSource.Name, "source"));

            StartSpinning();

            mCancelButton.Visible = true;
            mWorkerTask = "LoadSourceTask";
            mWorker.RunWorkerAsync();
            // Blocks this method while pumping messages every 200 ms so the form repaints and
            // Cancel can be clicked; the menus, toolbar and tabs stay disabled meanwhile through
            // the UpdateUI call in StartSpinning.
            while (mWorker.IsBusy)
            {
                Thread.Sleep(200);
                Application.DoEvents();
            }
            // Cleared so that a later Cancel click has no source to cancel.
            mSource = null;

            SetStatus("");
            StopSpinning();
            mCancelButton.Visible = false;
            // LoadSourceTask records handled failures here; a DuplicateNameException it rethrows
            // goes to mWorker_RunWorkerCompleted instead and leaves this null.
            if (mWorkerException != null)
            {
                MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mMainTabs.SelectedTab = mSourcePage;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a project from a project file
        /// </summary>
        /// <param name="fileName">Path and file name of project file</param>
        private void OpenProject(string fileName)
        {
            // The old project is closed first; if the user cancels the save prompt nothing
            // changes, otherwise every failure below leaves no project open.
            if (!CloseProject())
            {
                return;
            }

            SetStatus("Opening project...");
            StartSpinning();

            try
            {
                // A null result means the file content could not be read as a project; the catches
                // cover unsupported paths, I/O and permission errors, and each clears the spinner
                // and status before returning.
                mProject = ProductConfiguration.OpenProject(fileName);
                if (mProject == null)
                {
                    MessageBox.Show("Unable to open the project.\n\nThe project file appears to be corrupted.", "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    StopSpinning();
                    SetStatus("");
                    return;
                }
            }
            catch (NotSupportedException ex1)
            {
                MessageBox.Show("Unable to open the project.\n\n" + ex1.Message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                StopSpinning();
                SetStatus("");
                return;
            }
            catch (IOException ex)
            {
                MessageBox.Show("Unable to open the project.\n\n" + ex.Message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                StopSpinning();
                SetStatus("");
                return;
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show("Unable to open the project.\n\n" + ex.Message, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                StopSpinning();
                SetStatus("");
                return;
            }
            SetStatus("Opening project...");

            // Cleared before the worker starts so the loop below shows a source name only after
            // OpenProjectTask sets one.
            mSource = null;
            mCancelButton.Visible = true;
            mWorkerTask = "OpenProjectTask";

            mWorker.RunWorkerAsync();

            // Each pass refreshes the status with the source OpenProjectTask is loading, e.g.
            // "Accessing Orders source and retrieving source information...".
            while (mWorker.IsBusy)
            {
                Thread.Sleep(200);
                if (mSource != null)
                {
                    SetStatus(string.Format("Accessing {0} {1} and retrieving {1} information...", mSource.Name, "source"));
                }
                Application.DoEvents();
            }
            mSource = null;

            // The file is recorded as recent even when loading reported an error.
            UpdateRecentProjects(fileName);
            SetStatus("");
            StopSpinning();
            mCancelButton.Visible = false;

            if (mWorkerException != null)
            {
                MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mMainTabs.SelectedTab = mSourcePage;
            }
            // OpenProjectTask sets mProject to null when the user declines to go on without a
            // failing source, so these checks run only for a project that survived.
            if (mProject != null)
            {
                // 12 is the version SaveProject writes, so a larger number comes from a newer
                // format whose extra settings may not be kept.
                if (mProject.Version > 12)
                {
                    MessageBox.Show("This project was created with a newer version of TechWriter. Some project settings may have been lost.\n\nTo access all of the project settings upgrade to the latest version of TechWriter.", "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Stops at the first source with mismatched annotations; selecting the Annotations
                // tab fires the tab-change handler, which binds that tab before ShowMismatches
                // runs.
                foreach (Source source in mProject.Sources)
                {
                    if (source.GetMismatchedAnnotations().Count > 0)
                    {
                        mMainTabs.SelectedTab = mAnnotatePage;
                        mAnnotateTab.ShowMismatches();
                        MessageBox.Show("Your project contains one or more mismatched annotations. Please review these mismatches and remove or reassign them.", "Mismatched annotations found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves fileName to the front and keeps at most five entries. For A, B, C, D, E, opening C
        /// gives C, A, B, D, E; opening F gives F, A, B, C, D, E and the last entry E is dropped.
        /// </summary>
        private void UpdateRecentProjects(string fileName)
        {
            for (int i = mRecentProjects.Count - 1; i >= 0; i--)
            {
                if (mRecentProjects[i] == fileName)
                {
                    mRecentProjects.RemoveAt(i);
                }
            }
            mRecentProjects.Insert(0, fileName);
            if (mRecentProjects.Count > 5)
            {
                mRecentProjects.RemoveAt(mRecentProjects.Count - 1);
            }
            // Persisted at once, so the list survives even if the program ends abnormally later.
            SaveOptions();
        }

        /// <summary>
        /// Builds the selected or all outputs after making sure the project is saved, has at least
        /// one output and has an existing output folder; any refusal along the way returns without
        /// building.
        /// </summary>
        private void BuildAll()
        {
            // A second RunWorkerAsync on a busy worker would throw, so a build request during any
            // running task is ignored.
            if (mWorker.IsBusy) return;
            // Pending editor changes are written into the annotations before building, so the
            // build sees the latest text.
            mProject.AnnotationManager.FlushPendingChanges();
            // A null Name means the project was never saved; output file names below are derived
            // from the project path, so a path is required.
            if (mProject.Name == null)
            {
                DialogResult result = MessageBox.Show("Project must be saved before it can be built. Would you like to save the project and continue?", "Project needs saved", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    SaveProjectAs();
                    // Save As can be cancelled, which leaves Name null and stops the build.
                    if (mProject.Name == null) return;
                }
                else
                {
                    return;
                }
            }
            // Blank output file names default to the project file name without extension, e.g.
            // "Orders" for a project saved as Orders.techwriter.
            foreach (Output output in mProject.Outputs)
            {
                if (output.FileName == null || output.FileName.Trim().Length == 0)
                    output.FileName = Path.GetFileNameWithoutExtension(mProject.Path);
            }

            // With no outputs the wizard must supply one; the Output tab is rebound only when it
            // is showing, since otherwise selecting it binds it.
            if (mProject.Outputs.Count == 0)
            {
                OutputWizard wizardForm = new OutputWizard(mProject);
                DialogResult result = wizardForm.ShowDialog();
                wizardForm.Dispose();
                if (result == DialogResult.OK)
                {
                    mProject.Outputs.Add(wizardForm.Output);
                    mProject.IsDirty = true;
                    if (mMainTabs.SelectedTab == mOutputPage) Rebind();
                    UpdateUI();
                }
                else
                {
                    return;
                }
            }

            //Check that the build folder exists.
            if (!Directory.Exists(mProject.OutputPath))
            {
                // A missing output folder is offered for creation; declining, or any of the three
                // listed exceptions, switches to the Output tab and stops.
                DialogResult result = MessageBox.Show("Output folder " + mProject.OutputPath + " does not exist.\nWould you like TechWriter to create it for you?", "Create output folder?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(mProject.OutputPath);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is NotSupportedException)
                    {
                        string info = "TechWriter was unable to create your output path due to the following system error: \n\n" + ex.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update your\nOutput Path and try the build again.";
                        MessageBox.Show(info, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mMainTabs.SelectedTab = mOutputPage;
                        return;
                    }
                }
                else
                {
                    mMainTabs.SelectedTab = mOutputPage;
                    return;
                }
            }

            // Reset so a selection from an earlier build is never reused; without the dialog, null
            // makes BuildAllTask build everything.
            mBuildList = null;
            if ((bool)Jaltetor.TechWriter.Properties.Settings.Default["ShowDialogBeforeBuild"])
            {
                BuildDialog buildDialog = new BuildDialog(mProject);
                if (buildDialog.ShowDialog() == DialogResult.Cancel)
                {
                    buildDialog.Dispose();
                    return;
                }
                mBuildList = buildDialog.GetSelectedOutputs();
                buildDialog.Dispose();
            }
            SetStatus("Building project...");
            StartSpinning();

            {
                // BuildAllTask records ApplicationException messages in mWorkerException, read
                // after the wait loop.
                mWorkerTask = "BuildAllTask";
                mWorker.RunWorkerAsync();
                while (mWorker.IsBusy)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                }
                SetStatus("");
                StopSpinning();
                if (mWorkerException != null)
                {
                    MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    mMainTabs.SelectedTab = mOutputPage;
                    return;
                }
            }

            // Process.Start with a folder path opens it in the shell; this runs only after a
            // successful build because failures returned above.
            if ((bool)Jaltetor.TechWriter.Properties.Settings.Default["OpenOutputFolderAfterBuild"])
            {
                Process.Start(mProject.OutputPath);
            }
        }

        /// <summary>
        /// Builds one output named by a build-menu item's Tag, with the same save and output-folder
        /// checks as BuildAll but no busy check, output wizard or build dialog.
        /// </summary>
        private void BuildOne(string outputName)
        {
            mProject.AnnotationManager.FlushPendingChanges();
            if (mProject.Name == null)
            {
                DialogResult result = MessageBox.Show("Project must be saved before it can be built. Would you like to save the project and continue?", "Project needs saved", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    SaveProjectAs();
                    if (mProject.Name == null) return;
                }
                else
                {
                    return;
                }
            }
            foreach (Output output in mProject.Outputs)
            {
                if (output.FileName == null || output.FileName.Trim().Length == 0)
                    output.FileName = Path.GetFileNameWithoutExtension(mProject.Path);
            }
            //Check that the build folder exists.
            if (!Directory.Exists(mProject.OutputPath))
            {
                DialogResult result = MessageBox.Show("Output folder " + mProject.OutputPath + " does not exist.\nWould you like TechWriter to create it for you?", "Create output folder?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(mProject.OutputPath);
                    }
                    catch (NotSupportedException ex2)
                    {
                        string info = "TechWriter was unable to create your output path due to the following system error: \n\n" + ex2.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update\nyour Output Path and try the build again.";
                        MessageBox.Show(info, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mMainTabs.SelectedTab = mOutputPage;
                        return;
                    }
                    catch (UnauthorizedAccessException ex1)
                    {
                        string info = "TechWriter was unable to create your output path due to the following system error: \n\n" + ex1.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update\nyour Output Path and try the build again.";
                        MessageBox.Show(info, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mMainTabs.SelectedTab = mOutputPage;
                        return;
                    }
                    catch (IOException ex)
                    {
                        string info = "TechWriter was unable to create your output path due to the following system error: \n\n" + ex.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update\nyour Output Path and try the build again.";
                        MessageBox.Show(info, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        mMainTabs.SelectedTab = mOutputPage;
                        return;
                    }
                }
                else
                {
                    mMainTabs.SelectedTab = mOutputPage;
                    return;
                }
            }

            // Shows the output name, e.g. "Building Web Pages..." for an output named Web Pages.
            SetStatus(string.Format("Building {0}...", outputName));
            StartSpinning();

            {
                // mWorkerOutput must be set before the worker starts, because BuildOneTask reads
                // it on the worker thread.
                mWorkerOutput = outputName;
                mWorkerTask = "BuildOneTask";
                mWorker.RunWorkerAsync();
                while (mWorker.IsBusy)
                {
                    Thread.Sleep(200);
                    Application.DoEvents();
                }
                SetStatus("");
                StopSpinning();
                if (mWorkerException != null)
                {
                    MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    mMainTabs.SelectedTab = mOutputPage;
                    return;
                }
            }

            if ((bool)Jaltetor.TechWriter.Properties.Settings.Default["OpenOutputFolderAfterBuild"])
            {
                Process.Start(mProject.OutputPath);
            }
        }

        /// <summary>
        /// BackgroundWorker process main entry point to dispatch
        /// activities from the main screen to tasks that are
        /// conducted in a worker thread.
        /// </summary>
        /// <param name="sender">Object that sends this event</param>
        /// <param name="e">Event arguments that support the BackgroundWorker framework</param>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread; clearing the previous message first means a task that
            // succeeds leaves it null, and an unknown task name does nothing.
            mWorkerException = null;

            switch (mWorkerTask)
            {
                case "OpenProjectTask":
                    OpenProjectTask();
                    break;
                case "SaveProjectTask":
                    SaveProjectTask();
                    break;
                case "BuildAllTask":
                    BuildAllTask();
                    break;
                case "BuildOneTask":
                    BuildOneTask();
                    break;
                case "LoadSourceTask":
                    LoadSourceTask();
                    break;
            }
        }

        /// <summary>
        /// Times the load and stores whole seconds, e.g. 2.6 seconds becomes 3 (Convert.ToInt32
        /// rounds to nearest, with ties to even); OpenProjectTask later sums these values to decide
        /// whether to warn about a slow refresh.
        /// </summary>
        private void LoadSourceTask()
        {
            try
            {
                DateTime start = DateTime.Now;
                mSource.Load(mProject);
                DateTime stop = DateTime.Now;
                mSource.SecondsToLoad = Convert.ToInt32(stop.Subtract(start).TotalSeconds);
            }
            catch (ApplicationException ex)
            {
                mWorkerException = ex.Message;
            }
            catch (DuplicateNameException)
            {
                // DuplicateNameException derives from DataException, so this catch must stay
                // before the DataException one; rethrowing sends it to mWorker_RunWorkerCompleted.
                throw;
            }
            catch (DataException ex)
            {
                // The inner exception's message, when present, is appended after a blank line.
                mWorkerException = ex.Message;
                if (ex.InnerException != null)
                {
                    mWorkerException += "\n\n" + ex.InnerException.Message;
                }
            }
            catch (FileNotFoundException)
            {
                // Yields "...unable to connect to your source because a required component is not
                // installed.".
                mWorkerException = string.Format("TechWriter was unable to connect to your {0} because a required component is not installed.", "source");
            }
        }

        /// <summary>
        /// ViewOutputAfterBuild is passed to Build; only ApplicationException becomes a message,
        /// and other exceptions reach mWorker_RunWorkerCompleted.
        /// </summary>
        private void BuildOneTask()
        {
            try
            {
                mProject.Build((IProductLicense)mLicense, mWorkerOutput, (bool)Settings["ViewOutputAfterBuild"]);
            }
            catch (ApplicationException ex)
            {
                mWorkerException = ex.Message;
            }
        }

        /// <summary>
        /// Outputs from the build dialog are built one at a time in their listed order; since the
        /// catch is outside the loop, the first ApplicationException skips the remaining outputs.
        /// </summary>
        private void BuildAllTask()
        {
            try
            {
                if (mBuildList != null)
                {
                    foreach (string outputName in mBuildList)
                    {
                        mProject.Build((IProductLicense)mLicense, outputName, (bool)Settings["ViewOutputAfterBuild"]);
                    }
                }
                else
                {
                    mProject.Build((IProductLicense)mLicense, (bool)Settings["ViewOutputAfterBuild"]);
                }
            }
            catch (ApplicationException ex)
            {
                mWorkerException = ex.Message;
            }
        }

        /// <summary>
        /// Saves to the path SaveProject has already settled on, turning permission and I/O
        /// failures into messages for the UI thread.
        /// </summary>
        private void SaveProjectTask()
        {
            mWorkerException = null;
            try
            {
                mProject.Save(mProject.Path);
            }
            catch (UnauthorizedAccessException ex1)
            {
                mWorkerException = ex1.Message;
            }
            catch (IOException ex)
            {
                mWorkerException = ex.Message;
            }
        }

        /// <summary>
        /// Shared by opening and refreshing: loads the project, reloads each source with per-source
        /// error prompts, upgrades the project, checks custom language and style files and rebuilds
        /// caches. It may set mProject to null (abandoned open) or to an upgraded instance.
        /// </summary>
        private void OpenProjectTask()
        {
            // offline records a "yes to all" choice that silences later source prompts; cancelled
            // skips the remaining sources.
            bool offline = false;
            bool cancelled = false;

            mProject.Load();

            // Adds every source's last recorded load time; for sources at 120, 100 and 90 seconds
            // the total of 310 exceeds 300 and triggers the prompt for version-12 projects.
            int averageSecondsToLoad = 0;
            foreach (Source item in mProject.Sources)
            {
                averageSecondsToLoad += item.SecondsToLoad;
            }

            // Declining marks every source Offline and skips reloading, but the upgrade and cache
            // steps after the loop still run.
            if (mProject.Version == 12 && averageSecondsToLoad > 300)
            {
                DialogResult confirmed = MessageBox.Show("The refresh operation could take several minutes to complete.  Would you like to refresh your project?", "Refreshing your project", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (confirmed == DialogResult.No)
                {
                    foreach (Source item in mProject.Sources)
                    {
                        item.Status = "Offline";
                    }
                    cancelled = true;
                }
            }

            // The cancelled flag ends the loop early when the user declines the refresh or cancels
            // mid-load.
            for (int index = 0; !cancelled && index < mProject.Sources.Count; index++)
            {
                Source source = mProject.Sources[index];

                try
                {
                    // Publishing the source lets the UI thread show its name and cancel it;
                    // binding before and after the load makes the source tab show Processing and
                    // then the result.
                    mSource = source;
                    source.Status = "Processing";
                    mSourceTab.Bind(mProject);
                    source.Load(mProject);
                    mSourceTab.Bind(mProject);
                    // A cancel during a load marks every source Offline and stops loading the
                    // rest.
                    if (source.CancelInprogress)
                    {
                        foreach (Source item in mProject.Sources)
                        {
                            item.Status = "Offline";
                        }
                        cancelled = true;
                        break;
                    }
                    // Each source is upgraded only after it loads successfully.
                    mProject.UpgradeSource(source);
                }
                catch (DataException ex)
                {
                    // For projects below version 12 any failing source abandons the whole open by
                    // setting mProject to null.
                    if (mProject.Version < 12)
                    {
                        MessageBox.Show(string.Format("Unable to open {0} {2} at the following location:\n\n{3}\n\n{1}", source.Name, ex.Message, "source", source.Location), "Source Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        mProject = null;
                        return;
                    }
                    // Newer projects ask whether to work offline unless the user already chose yes
                    // to all: No abandons the open, Yes continues without this source, and
                    // YesToAll also silences later prompts.
                    if (!offline)
                    {
                        MessageDialog dlg = new MessageDialog(string.Format("Unable to open {0} {2} at the following location:\n\n{3}\n\n{1}\n\nWould you like to work offline?", source.Name, ex.Message, "source", source.Location), "Source Unavailable");
                        MessageDialogResult result = dlg.ShowDialog();
                        dlg.Dispose();
                        if (result == MessageDialogResult.No)
                        {
                            mProject = null;
                            return;
                        }
                        if (result == MessageDialogResult.YesToAll)
                        {
                            offline = true;
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    // Same handling for a missing component, except that this prompt is shown even
                    // after a yes-to-all choice.
                    string message = string.Format("TechWriter was unable to connect to your {0} because a required component is not installed.", "source");
                    if (mProject.Version < 12)
                    {
                        MessageBox.Show(string.Format("Unable to open {0} {2} at the following location:\n\n{3}\n\n{1}", source.Name, message, "source", source.Location), "Source Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        mProject = null;
                        return;
                    }
                    MessageDialog dlg = new MessageDialog(string.Format("Unable to open {0} {2} at the following location:\n\n{3}\n\n{1}\n\nWould you like to work offline?", source.Name, message, "source", source.Location), "Source Unavailable");
                    MessageDialogResult result = dlg.ShowDialog();
                    dlg.Dispose();
                    if (result == MessageDialogResult.No)
                    {
                        mProject = null;
                        return;
                    }
                    if (result == MessageDialogResult.YesToAll)
                    {
                        offline = true;
                    }
                }
            }
            // A completed load marks the project dirty; a null project here means the user
            // abandoned it, so nothing further runs.
            if (!cancelled)
            {
                if (mProject == null) return;
                mProject.IsDirty = true;
            }

            // A project of another type is replaced by an upgraded TechWriterProject instance, so
            // mProject may point to a new object after this task.
            if (!(mProject is TechWriterProject))
            {
                mProject = TechWriterProject.Upgrade(mProject);
            }
            else
            {
                mProject.Upgrade();
            }

            foreach (Source source in mProject.Sources)
            {
                source.MinimizeAnnotations();
            }

            // A custom language or style file that fails to load is reported and its reference
            // removed, so the project still opens.
            if (mProject.Language != null && mProject.Language.Length > 0)
            {
                try
                {
                    mProject.GetLanguageText(mProject.Language);
                }
                catch (ApplicationException)
                {
                    MessageBox.Show("The following custom language file could not be loaded and its reference has been removed from the project:\n\n" + mProject.Language, "Invalid language file", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    mProject.Language = null;
                }
            }
            if (mProject.OutputStyles != null && mProject.OutputStyles.Length > 0)
            {
                try
                {
                    mProject.GetOutputStyles();
                }
                catch (ApplicationException)
                {
                    MessageBox.Show("The following custom output style sheet could not be loaded and its reference has been removed from the project:\n\n" + mProject.OutputStyles, "Invalid language file", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    mProject.OutputStyles = null;
                }
            }

            // Caches are rebuilt last so they reflect the loaded sources and any upgrades.
            mProject.BuildAnnotationCache();
            mProject.BuildItemCache();
        }
        #endregion
        #region Project Methods
        /// <summary>
        /// Closes the current project if one is loaded and resets
        /// the screen for a new project. If the current project has
        /// pending changes, the user is prompted to save them
        /// before continuing.
        /// </summary>
        /// <returns><see cref="bool"/> True if the tasks completes successfully.
        /// False if canceled by the user.</returns>
        private bool CloseProject()
        {
            // Returns false only when the user cancels the save prompt or the save fails; with no
            // project open it just refreshes the UI and returns true.
            if (mProject != null)
            {
                if (mProject.IsDirty)
                {
                    // The prompt names the project, or "(Untitled)" when it was never saved.
                    DialogResult result = MessageBox.Show(string.Format("Do you want to save the changes to {0}?", mProject.Name == null ? "(Untitled)" : mProject.Name), "TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                    else if (result == DialogResult.Yes)
                    {
                        if (!SaveProject())
                        {
                            return false;
                        }
                    }
                }

                // Every tab is unbound before Close is called on the project.
                mOptionsTab.Unbind();
                mAnnotateTab.Unbind();
                mFilterTab.Unbind();
                mOutputTab.Unbind();
                mSourceTab.Unbind();
                mProject.Close();
            }
            mProject = null;
            UpdateUI();
            return true;
        }

        /// <summary>
        /// Saves the current project to it's project file. If the project
        /// does not have a project file the user is asked to select one.
        /// </summary>
        /// <returns><see cref="bool"/> True if the tasks completes successfully.
        /// False if canceled by the user.
        /// </returns>
        public bool SaveProject()
        {
			// Any pending path question is settled first, then the save runs on the worker; the
			// finally block resets status and spinner on every exit, including early returns.
			try
			{
				SetStatus("Saving project...");
				StartSpinning();
				Application.DoEvents();

				// Pending editor text is written into the annotations so it is part of the save.
				mProject.AnnotationManager.FlushPendingChanges();

				// A project below version 12 that already has a file is warned, its folder kept
				// for the dialog and its path cleared, so it is saved to a new file instead of
				// over the old one.
				if (mProject.Version < 12 && mProject.Path != null)
				{
					MessageBox.Show(string.Format("The saved project will no longer be accessible by TechWriter 200{0}. Please save your project to a new file.", (int)mProject.Version), "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					mSaveFileDialog.InitialDirectory = Path.GetDirectoryName(mProject.Path);
					mProject.Path = null;
				}
				if (mProject.Path == null)
				{
					// A new file name defaults to the first source's name with invalid characters
					// replaced.
					if (mProject.Sources.Count > 0)
					{
						mSaveFileDialog.FileName = CleanseFileName(mProject.Sources[0].Name);
					}
					DialogResult result = mSaveFileDialog.ShowDialog();
					if (result == DialogResult.OK)
					{
						// The chosen file is recorded as recent as soon as it is picked.
						mProject.Path = mSaveFileDialog.FileName;
						UpdateRecentProjects(mProject.Path);
					}
				}

				// Skipped when the dialog was cancelled, which makes the method return false
				// below.
				if (mProject.Path != null)
				{
					// The version is raised to 12 before saving, so the file is written in the
					// current format.
					mProject.Version = 12;

					mWorkerTask = "SaveProjectTask";
					mWorker.RunWorkerAsync();
					while (mWorker.IsBusy)
					{
						Thread.Sleep(200);
						Application.DoEvents();
					}

					if (mWorkerException != null)
					{
						MessageBox.Show(mWorkerException, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
				}
				UpdateUI();
				// True only when the project now has a path, i.e. the save was not cancelled.
				return mProject.Path != null;
			}
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
			catch (IOException ex2)
			{
				MessageBox.Show(ex2.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				SetStatus("");
				StopSpinning();
				Application.DoEvents();
			}
        }

        /// <summary>
        /// Remove invalid file name characters from the default project file name.
        /// </summary>
        /// <param name="name">Default project file name.</param>
        /// <returns>String with invalid characters cleansed.</returns>
        private string CleanseFileName(string name)
        {
            // Replaces each character that Path.GetInvalidFileNameChars lists with a space, e.g.
            // "Sales/Orders" becomes "Sales Orders"; an empty name gives an empty string.
            string separators = new String(Path.GetInvalidFileNameChars());
            StringBuilder buffer = new StringBuilder();
            char[] chars = name.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                if (separators.IndexOf(chars[i]) != -1)
                {
                    buffer.Append(' ');
                }
                else
                {
                    buffer.Append(chars[i]);
                }
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Saves the current project to a new project file. The user is
        /// prompted to provide the new file name.
        /// </summary>
        private void SaveProjectAs()
        {
			
			// Unlike SaveProject, this saves on the UI thread without the worker or spinner;
			// permission and I/O errors are shown and the project keeps its previous path.
			try
			{
				mProject.AnnotationManager.FlushPendingChanges();

				// An existing path makes the dialog start in the project's folder with the project
				// name; otherwise the first source's cleaned name is offered.
				if (mProject.Path != null && mProject.Path.Trim().Length > 0)
				{
					mSaveFileDialog.InitialDirectory = Path.GetDirectoryName(mProject.Path);
					mSaveFileDialog.FileName = mProject.Name;
				}
				else
				{
					if (mProject.Sources.Count > 0)
					{
						mSaveFileDialog.FileName = CleanseFileName(mProject.Sources[0].Name);
					}
				}
				DialogResult result = mSaveFileDialog.ShowDialog();
				// Saves under the chosen name, then records mProject.Path as recent and refreshes
				// the title.
				if (result == DialogResult.OK && mSaveFileDialog.FileName != null)
				{
					mProject.Version = 12;
					mProject.Save(mSaveFileDialog.FileName);
					UpdateRecentProjects(mProject.Path);
					UpdateUI();
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				MessageBox.Show(ex.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (IOException ex2)
			{
				MessageBox.Show(ex2.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			
        }

        /// <summary>
        /// Re-binds all of the project definition settings to their controls
        /// on the screen and then updates labels and other UI indicators.
        /// </summary>
        public void Rebind()
        {
            // Output and Annotations tabs are bound only when selected; otherwise the tab-change
            // handler binds them when they are chosen.
            mSourceTab.Bind(mProject);
            if (mMainTabs.SelectedTab == mOutputPage)
            {
                mOutputTab.Bind(mProject);
            }
            mFilterTab.Bind(mProject);
            if (mMainTabs.SelectedTab == mAnnotatePage)
            {
                mAnnotateTab.Bind(mProject);
            }
            mOptionsTab.Bind(mProject);
        }

        /// <summary>
        /// Marks the project as dirty and calls UpdateUI.
        /// </summary>
        public void UpdateProject()
        {
            // Does nothing when no project is open.
            if (mProject != null)
            {
                mProject.IsDirty = true;
                UpdateUI();
            }
        }

        /// <summary>
        /// Updates text and titles to match current data values. Enables and
        /// disables menu and toolbar items depending upon what makes sense
        /// in the current state of the project.
        /// </summary>
        public void UpdateUI()
        {
            // Rebuilds menus, toolbar, tab visibility and title from the license, recent list,
            // project and spinner state; it is safe to call repeatedly because each step replaces
            // what the previous call set.
            if(License.LicenseType == LicenseType.Site)
            {
                mActivateLicenseItem.Text = "Upgrade License...";
            }
            else
            {
                mActivateLicenseItem.Text = "Activate License...";
            }
            // The recent-projects menu is recreated each time, so its handlers never pile up on
            // old items.
            mRecentProjectsItem.DropDownItems.Clear();
            for (int i = 0; i < mRecentProjects.Count; i++)
            {
                if (mRecentProjects[i].Trim().Length > 0)
                {
                    ToolStripItem item = new ToolStripMenuItem(mRecentProjects[i]);
                    item.Click += new EventHandler(OpenRecentProject);
                    mRecentProjectsItem.DropDownItems.Add(item);
                }
            }

            // Walks the build menu backwards: items before mSeparator2 in that walk (such as
            // preferences) are kept, everything between the two separators is removed, and at
            // mSeparator1 one item per output is inserted. Inserting outputs Help then Web in
            // reverse at the same index leaves "Build Help" above "Build Web", and with no project
            // the region stays empty.
            bool afterSeparator = false;
            for (int i = mBuildMenu.DropDownItems.Count - 1; i >= 0; i--)
            {
                ToolStripItem item = mBuildMenu.DropDownItems[i];
                if (item.Name == "mSeparator2")
                {
                    afterSeparator = true;
                }
                else if (item.Name == "mSeparator1")
                {
                    if (mProject == null) break;
                    for (int j = mProject.Outputs.Count - 1; j >= 0; j--)
                    {
                        Output output = mProject.Outputs[j];
                        item = new ToolStripMenuItem("Build " + output.Name);
                        item.Tag = output.Name;
                        item.Click += new EventHandler(BuildOutput);
                        mBuildMenu.DropDownItems.Insert(i + 1, item);
                    }
                    break;
                }
                else
                {
                    if (afterSeparator)
                    {
                        mBuildMenu.DropDownItems.RemoveAt(i);
                    }
                }
            }

            // While the spinner shows, menus, toolbar and tabs are disabled so no other command
            // can start during a wait loop.
            mMainMenu.Enabled = !mSpinner.Visible;
            mMainBar.Enabled = !mSpinner.Visible;
            mMainTabs.Enabled = !mSpinner.Visible;
            // Build, refresh and import/export start disabled and are enabled below only when the
            // project state allows.
            mBuildProjectItem.Enabled = false;
            mBuildButton.Enabled = false;
            mBarBuild.Enabled = false;
            mBarRefresh.Enabled = false;
            mRefreshProjectItem.Enabled = false;
            mBuildMenu.Enabled = false;
            mImportItem.Enabled = false;
            mExportItem.Enabled = false;

            // Editing, format, insert and table menus are shown only when the enabled Annotations
            // tab is selected, matched by its Name.
            if (mMainTabs.Enabled && mMainTabs.SelectedTab != null && mMainTabs.SelectedTab.Name == "mAnnotatePage")
            {
                mEditMenu.Visible = true;
                mSelectAllItem.Enabled = true;
                mFindItem.Enabled = true;
                mCopyItem.Enabled = true;
                mCutItem.Enabled = true;
                mPasteItem.Enabled = true;
                mDeleteItem.Enabled = true;
                mFormatMenu.Visible = true;
                mInsertMenu.Visible = true;
                mTableMenu.Visible = true;

                afterSeparator = false;
                // Every toolbar item from the first separator onward (exact type match) follows
                // the same visibility, so the file and build buttons before it are never hidden.
                foreach (ToolStripItem item in mMainBar.Items)
                {
                    if (item.GetType() == typeof(ToolStripSeparator)) afterSeparator = true;
                    if (afterSeparator)
                    {
                        item.Visible = true;
                    }
                }
            }
            else
            {
                mEditMenu.Visible = false;
                mSelectAllItem.Enabled = false;
                mFindItem.Enabled = false;
                mCopyItem.Enabled = false;
                mCutItem.Enabled = false;
                mPasteItem.Enabled = false;
                mDeleteItem.Enabled = false;
                mFormatMenu.Visible = false;
                mInsertMenu.Visible = false;
                mTableMenu.Visible = false;

                afterSeparator = false;
                foreach (ToolStripItem item in mMainBar.Items)
                {
                    if (item.GetType() == typeof(ToolStripSeparator)) afterSeparator = true;
                    if (afterSeparator)
                    {
                        item.Visible = false;
                    }
                }
            }
            // With no project the tabs and build button are hidden and the title falls back to the
            // program title.
            if (mProject == null)
            {
                mMainTabs.Visible = false;
                mBuildButton.Visible = false;
                this.Text = mProgramTitle;
                mBarSave.Enabled = false;
                mSaveProjectAsItem.Enabled = false;
                mSaveProjectItem.Enabled = false;
                mCloseProjectItem.Enabled = false;
            }
            else
            {
                mMainTabs.Visible = true;
                mBuildButton.Visible = !mSpinner.Visible;
                mBarSave.Enabled = true;
                mSaveProjectAsItem.Enabled = true;
                mSaveProjectItem.Enabled = true;
                mCloseProjectItem.Enabled = true;
                mBarRefresh.Enabled = true;
                mRefreshProjectItem.Enabled = true;

                // Until the project has a source, only the Sources tab is shown and building,
                // import and export stay disabled.
                if (mProject.Sources.Count == 0)
                {
                    mFilterPage.Visible = false;
                    mAnnotatePage.Visible = false;
                    mOptionsPage.Visible = false;
                    mOutputPage.Visible = false;
                }
                else
                {
                    mImportItem.Enabled = true;
                    mExportItem.Enabled = true;
                    mBuildButton.Enabled = true;
                    mBuildMenu.Enabled = true;
                    mBarBuild.Enabled = true;
                    mBuildProjectItem.Enabled = true;

                    mFilterPage.Visible = true;
                    mAnnotatePage.Visible = true;
                    mOptionsPage.Visible = true;
                    mOutputPage.Visible = true;
                }

                // E.g. an unsaved project named Orders gives "Orders* - " plus the program title.
                string title = mProject.Name ?? "(Untitled)";
                this.Text = title + (mProject.IsDirty ? "*" : "") + " - " + mProgramTitle;
            }

            // A trial license shows the Buy item and appends " (TRIAL)" to the title once.
            if (mLicense.LicenseType == LicenseType.Trial)
            {
                mBuyItem.Visible = true;
                if (!this.Text.EndsWith(" (TRIAL)")) this.Text = this.Text + " (TRIAL)";
            }
            else
            {
                mBuyItem.Visible = false;
            }
            if (mProject == null)
            {
                mExportItem.Visible = false;
            }
            else
            {
                mExportItem.Visible = true;
            }

            // Printing is allowed only from the Annotations tab of an open project.
            if (mProject != null && mMainTabs.SelectedTab == mAnnotatePage)
            {
                mPrintItem.Enabled = true;
            }
            else
            {
                mPrintItem.Enabled = false;
            }

        }

        /// <summary>
        /// The Tag holds the output name UpdateUI stored when it created this menu item.
        /// </summary>
        private void BuildOutput(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            BuildOne(item.Tag as string);
        }

        /// <summary>
        /// Each recent-project item's Text is the full path, so it is used directly as the file to
        /// open.
        /// </summary>
        private void OpenRecentProject(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            OpenProject(item.Text);
        }

        /// <summary>
        /// Queries the current project for pending changes. If there are pending
        /// changes then the user is asked if he/she would like to save them. 
        /// </summary>
        /// <returns><see cref="bool"/> True if there are no pending results or the pending results are
        /// saved successfully.  Otherwise returns false information processing
        /// should not continue.
        /// </returns>
        private bool Exit()
        {
            // Returns true when nothing is open or the project closed; mExitItem_Click then calls
            // Close, and FormClosing runs this again, which passes without a prompt because
            // mProject is already null.
            if (mProject != null && !CloseProject())
            {
                return false;
            }
            return true;
        }

        #endregion
        #region Event handlers for menu and tool bar events
        /// <summary>
        /// Save the current project as a menu OnClick event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mSaveProjectItem_Click(object sender, EventArgs e)
        {
            SaveProject();
        }

        private void mSaveProjectAsItem_Click(object sender, EventArgs e)
        {
            SaveProjectAs();
        }

        /// <summary>
        /// Trial or expired licenses get a second, modal splash before the startup splash is
        /// closed.
        /// </summary>
        internal void StopSplash()
        {
            if (mLicense.LicenseType == LicenseType.Trial || mLicense.LicenseType == LicenseType.Expired)
            {
                SplashForm splashForm = new SplashForm(this, mLicense, false);
                splashForm.ShowDialog();
                splashForm.Dispose();
            }

            if (mSplash != null) mSplash.Close();
        }

        /// <summary>
        /// The splash is shown modelessly and painted at once with Update, since no message loop
        /// runs yet during construction.
        /// </summary>
        private SplashForm StartSplash()
        {
            SplashForm splashForm = new SplashForm(this, mLicense, true);
            splashForm.Show();
            splashForm.Update();
            splashForm.Visible = true;
            splashForm.BringToFront();
            return splashForm;
        }

        /// <summary>
        /// The spinner is made larger than its designer size and shown before UpdateUI, so UpdateUI
        /// sees it and disables the menus, toolbar and tabs.
        /// </summary>
        internal void StartSpinning()
        {
            mSpinner.OuterCircleRadius = 17;
            mSpinner.SpokeThickness = 3;
            mSpinner.Active = true;
            mSpinner.Visible = true;
            Cursor = Cursors.WaitCursor;
            UpdateUI();
            Application.DoEvents();
        }

        /// <summary>
        /// After an open or refresh task with a surviving project, every tab is rebound to it and
        /// the UI refreshed again.
        /// </summary>
        internal void StopSpinning()
		{
			
			mSpinner.Active = false;
            mSpinner.Visible = false;
            Cursor = Cursors.Default;
            UpdateUI();
            if (mProject != null && mWorkerTask == "OpenProjectTask")
            {
                Rebind();
                UpdateUI();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Pumps messages so the new text paints before the caller continues.
        /// </summary>
        internal void SetStatus(string text)
        {
            mStatus.Text = text;
            Application.DoEvents();
        }

        private void mAboutItem_Click(object sender, EventArgs e)
        {
            AboutDialog dlg = new AboutDialog(mLicense, this);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// If the close is refused the current project stays; otherwise a new project from
        /// ProductConfiguration is bound to every tab.
        /// </summary>
        private void NewProject()
        {
            if (!CloseProject())
            {
                return;
            }

            mProject = ProductConfiguration.NewProject();
            Rebind();
            UpdateUI();
        }

        private void mNewProjectItem_Click(object sender, EventArgs e)
        {
            NewProject();
        }

        private void mCloseProjectItem_Click(object sender, EventArgs e)
        {
            CloseProject();
        }

        private void mBuildButton_Click(object sender, EventArgs e)
        {
            BuildAll();
        }

        private void mExitItem_Click(object sender, EventArgs e)
        {
            if (Exit())
            {
                Close();
            }
        }

        private void mBuildProjectItem_Click(object sender, EventArgs e)
        {
            BuildAll();
        }

        private void mBarSave_Click(object sender, EventArgs e)
        {
            SaveProject();
        }

        private void mBarOpen_Click(object sender, EventArgs e)
        {
            OpenProject();
        }

        private void mBarBuild_Click(object sender, EventArgs e)
        {
            BuildAll();
        }

        private void mBarNew_Click(object sender, EventArgs e)
        {
            NewProject();
        }

        private void mSearchItem_Click(object sender, EventArgs e)
        {
            // The help file is looked up in the program's startup folder; Find opens its search
            // page.
            Help.ShowHelp(this, Application.StartupPath + "\\UserGuide.chm", HelpNavigator.Find, "");
        }

        private void mContentsItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Application.StartupPath + "\\UserGuide.chm", HelpNavigator.TableOfContents);
        }

        private void mIndexItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Application.StartupPath + "\\UserGuide.chm", HelpNavigator.Index);
        }

        /// <summary>
        /// Binds the newly selected tab to the project, unbinding the Annotations tab first when
        /// leaving it, then refreshes the UI and records the new index.
        /// </summary>
        private void mMainTabs_SelectedTabChanged(object sender, DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs e)
        {
            // Leaving the Annotations tab hands its state back to the project through Unbind.
            if (e.OldValue == mAnnotatePage)
            {
                mAnnotateTab.Unbind(mProject);
            }

            if (mMainTabs.SelectedTab == mAnnotatePage)
            {
                // The item cache is rebuilt before binding so the annotation tab sees current
                // items.
                mProject.BuildItemCache();
                mAnnotateTab.Bind(mProject);
                mAnnotateTab_SourceChanged(null, null);
            }
            else if (mMainTabs.SelectedTab == mOutputPage)
            {
                mOutputTab.Bind(mProject);
            }
            else if (mMainTabs.SelectedTab == mSourcePage)
            {
                // Reuses the source-change handler, which marks the project dirty.
                mSourceTab_SourceChanged(null, null);
            }
            else if (mMainTabs.SelectedTab == mFilterPage)
            {
                mFilterTab_SourceChanged(null, null);
            }
            else if (e.NewValue == mOptionsPage)
            {
                mOptionsTab.Bind(mProject);
            }
            UpdateUI();
            mCurrentTabIndex = mMainTabs.SelectedTabIndex;
        }

        /// <summary>
        /// Inside this class the name Settings resolves to this property rather than the using
        /// alias, so every Settings["..."] call goes through Settings.Default.
        /// </summary>
        public System.Configuration.ApplicationSettingsBase Settings
        {
            get { return Jaltetor.TechWriter.Properties.Settings.Default; }
        }

        /// <summary>
        /// Processes the OnClick event for the Buy button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mBuyItem_Click(object sender, EventArgs e)
        {
            // 0 refreshes the UI, -1 means no browser could be launched, and one other fixed code
            // leads straight into the activation wizard; other values do nothing.
            int result = TechWriterLicenseProvider.Buy(this, "Standard", mLicense);
            if (result == 0)
            {
                UpdateUI();
            }
            else if (result == 1928)
            {
                mActivateLicenseItem_Click(sender, e);
            }
            else if (result == -1)
            {
                MessageBox.Show("Unable to launch web browser.\n\nPlease visit www.vendor.example and click on the Buy Now link to start the order process.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Processes the OnClick event for the Activate button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mActivateLicenseItem_Click(object sender, EventArgs e)
        {
            // The same wizard is shown again after each failed save until the user cancels or the
            // license updates.
            using (ActivationWizard dlg = new ActivationWizard())
            while (true)
            {
                DialogResult result = dlg.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }
                // Passes the wizard's values with a fixed version argument; success refreshes the
                // title and menus.
                if (mLicense.Update(this, dlg.LicenseKey, 2, dlg.EmailAddress, dlg.ProductCode, dlg.FeatureCodes, dlg.SupportExpires))
                {
                    UpdateUI();
                    return;
                }
                MessageBox.Show("Failed to save license.");
            }
        }

        /// <summary>
        /// Cancels closing when the user cancels the save prompt or the save fails.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!Exit())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// e.Error is set when DoWork threw, such as the DuplicateNameException LoadSourceTask
        /// rethrows.
        /// </summary>
        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // Handed to Application.ThreadException directly: Mono drops exceptions thrown here.
                Application.OnThreadException(new BackgroundException(e.Error));
            }
        }

        private void mUpdateItem_Click(object sender, EventArgs e)
        {
            CheckForUpdates(false);
        }

        /// <summary>
        /// Asks the update service for the latest version and, if newer, downloads and starts an
        /// updater and exits; automatic checks run at most once a day and stay silent on errors.
        /// </summary>
        public void CheckForUpdates(bool automatic)
        {
            try
            {
                DateTime lastCheck;
                try
                {
                    // A missing or unreadable last-check time becomes DateTime.MinValue, which
                    // always counts as old enough.
                    lastCheck = XmlConvert.ToDateTime(Settings["LastUpdate"].ToString(), XmlDateTimeSerializationMode.Local);
                }
                catch (FormatException)
                {
                    lastCheck = DateTime.MinValue;
                }

                TimeSpan age = DateTime.Now - lastCheck;
                // Days counts whole days, so a check 23 hours ago gives 0 and is skipped when
                // automatic; manual checks always continue.
                if (age.Days < 1)
                {
                    if (automatic) return;
                }

                // Expired trials never check.
                if (mLicense.LicenseType == LicenseType.Trial && mLicense.Expired) return;

                Jaltetor.TechWriter.ProductUpdate.ProductUpdate pu = new Jaltetor.TechWriter.ProductUpdate.ProductUpdate();
                // Without a proxy the system default is used, and any proxy gets the current
                // user's credentials.
                if (pu.Proxy == null)
                {
                    pu.Proxy = WebRequest.DefaultWebProxy;
                }
                if (pu.Proxy != null)
                {
                    pu.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                }

                GetLatestVersionRequestType request = new GetLatestVersionRequestType();
                request.GetLatestVersionProductCode = ProductCode;
                request.GetLatestVersionFeatureCodes = License.FeatureCodes;
                request.GetLatestVersionLicenseKey = License.LicenseKey;
                request.GetLatestVersionMachineID = MachineFingerPrint.Value(License.LicenseVersion);
                request.GetLatestVersionRegisteredEmail = License.UserName;
                request.GetLatestVersionSupportExpires = Settings["SupportExpires"] as string;
                // Reports "Win64" or "Win32" depending on the process bitness.
                request.GetLatestVersionPlatform = string.Format("Win{0}", Environment.Is64BitProcess ? 64 : 32);
                if (automatic)
                {
                    mSplash.Status = "Checking for updates to TechWriter ...";
                    Application.DoEvents();
                }
                // Timeout in milliseconds, i.e. 20 seconds.
                pu.Timeout = 20000;
                // Trial days are rounded up, e.g. 12.3 becomes 13 and the user agent ends
                // "TRIAL-13".
                int d = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(mLicense.TrialDays)));

                if (mLicense.LicenseType == LicenseType.Trial)
                {
                    pu.UserAgent = "TECHWRITER TRIAL-" + d;
                }
                else
                {
                    pu.UserAgent = "TECHWRITER " + mLicense.LicenseKey;
                }
                // A non-blank tracking code is appended to the user agent after a space.
                if (Jaltetor.TechWriter.Properties.Settings.Default.TrackingCode.Trim().Length > 0)
                {
                    pu.UserAgent += " " + Jaltetor.TechWriter.Properties.Settings.Default.TrackingCode.Trim();
                }
                // The check time is saved before the request, so a failed request still counts for
                // the daily limit.
                Settings["LastUpdate"] = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local);
                Settings.Save();

                GetLatestVersionResponseType response = pu.GetLatestVersion(request);
                Version ver = Assembly.GetExecutingAssembly().GetName().Version;
                bool currentVersion = true;
                // A returned license key updates the license; the versions are compared field by
                // field in the order major, minor, revision, build, and the first larger field
                // marks an update.
                if (response.GetLatestVersionSuccessful)
                {
                    if(response.GetLatestVersionLicenseKey != null)
                    {
                        mLicense.Update(this, response.GetLatestVersionLicenseKey, mLicense.LicenseVersion, mLicense.UserName, ProductCode, response.GetLatestVersionFeatureCodes, response.GetLatestVersionSupportExpires);
                    }
                    if (response.GetLatestVersionMajor > ver.Major)
                    {
                        currentVersion = false;
                    }
                    else if (response.GetLatestVersionMajor == ver.Major)
                    {
                        if (response.GetLatestVersionMinor > ver.Minor)
                        {
                            currentVersion = false;
                        }
                        else if (response.GetLatestVersionMinor == ver.Minor)
                        {
                            if (response.GetLatestVersionRevision > ver.Revision)
                            {
                                currentVersion = false;
                            }
                            else if (response.GetLatestVersionRevision == ver.Revision)
                            {
                                if (response.GetLatestVersionBuild > ver.Build)
                                {
                                    currentVersion = false;
                                }
                            }
                        }
                    }
                }

                if (!currentVersion)
                {
                    // The update dialog also edits the CheckForUpdates setting, which is saved
                    // whatever the answer.
                    UpdateDialog dlg = new UpdateDialog(string.Format("Version {0}.{1}.{2} Build {3} of TechWriter 20{0} is now available.", response.GetLatestVersionMajor, response.GetLatestVersionMinor, response.GetLatestVersionRevision, response.GetLatestVersionBuild, "Standard"), "Would you like to download and install the update?", true);
                    dlg.CheckForUpdates = (bool)Settings["CheckForUpdates"];
                    DialogResult result = dlg.ShowDialog();
                    Settings["CheckForUpdates"] = dlg.CheckForUpdates;
                    Settings.Save();
                    if (result != DialogResult.Yes) return ;
                    // An unsaved project must be saved or discarded first; Cancel or a failed save
                    // aborts the update.
                    if (mProject != null && mProject.IsDirty)
                    {
                        result = MessageBox.Show(string.Format("TechWriter will need to close your project during the update process.\nDo you want to save the changes to {0}?", mProject.Name == null ? "(Untitled)" : mProject.Name), "TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (result == DialogResult.Yes)
                        {
                            if (!SaveProject())
                            {
                                return;
                            }
                        }
                    }

                    GetLatestDownloadRequestType downloadRequest = new GetLatestDownloadRequestType();
                    downloadRequest.GetLatestDownloadProductCode = "TECHWRITER";
                    downloadRequest.GetLatestDownloadFeatureCodes = License.FeatureCodes;
                    downloadRequest.GetLatestDownloadLicenseKey = License.LicenseKey;
                    downloadRequest.GetLatestDownloadMachineID = MachineFingerPrint.Value(License.LicenseVersion);
                    downloadRequest.GetLatestDownloadRegisteredEmail = License.UserName;
                    downloadRequest.GetLatestDownloadSupportExpires = Settings["SupportExpires"] as string;
                    downloadRequest.GetLatestDownloadPlatform = string.Format("Win{0}", Environment.Is64BitProcess ? 64 : 32);

                    GetLatestDownloadResponseType downloadResponse = pu.GetLatestDownload(downloadRequest);
                    if (downloadResponse.GetLatestDownloadSuccessful)
                    {
                        string downloadUrl = downloadResponse.GetLatestDownloadUrl;
                        if (downloadUrl != null)
                        {
                            // Quotes are percent-encoded so the URL stays one quoted argument.
                            downloadUrl = downloadUrl.Replace("\"", "%22");
                        }

                        string appName = Application.ExecutablePath;
                        // GetTempFileName creates a uniquely named file; it is deleted and the
                        // updater is copied to that name plus ".exe".
                        string temp = Path.GetTempFileName();
                        string arguments = null;
                        if (mProject != null)
                        {
                            arguments = string.Format("\"{0}\" \"{1}\" \"{2}\"", downloadUrl, appName, mProject.Path);
                        }
                        else
                        {
                            arguments = string.Format("\"{0}\" \"{1}\"", downloadUrl, appName);
                        }
                        File.Delete(temp);
                        CopyResource("ProductUpdater.exe", temp + ".exe");
                        // The updater gets the download URL, this executable's path and, when a
                        // project is open, its path, then this process exits.
                        Process.Start(temp + ".exe", arguments);
                        Environment.Exit(-1);
                    }
                    else
                    {
                        // Thrown so the catch below reports the failure.
                        throw new InvalidOperationException("Failed to retrieve download information: " + downloadResponse.GetLatestDownloadStatus);
                    }
                }
                else if (!automatic)
                {
                    // Only a manual check reports that no update is available.
                    UpdateDialog dlg = new UpdateDialog("TechWriter Updates", "There are no new updates at this time.", false);
                    dlg.CheckForUpdates = (bool)Settings["CheckForUpdates"];
                    dlg.ShowDialog();
                    Settings["CheckForUpdates"] = dlg.CheckForUpdates;
                    Settings.Save();
                }
            }
            catch (InvalidOperationException ex)
            {
                // WebException derives from InvalidOperationException, so network failures land
                // here too; automatic checks ignore them.
                if (!automatic)
                {
                    UpdateDialog dlg1 = new UpdateDialog("TechWriter Updates", "Unable to check server for updates at this time:\n\n" + ex.Message, false);
                    dlg1.CheckForUpdates = (bool)Settings["CheckForUpdates"];
                    dlg1.ShowDialog();
                    Settings["CheckForUpdates"] = dlg1.CheckForUpdates;
                    Settings.Save();
                }
            }
        }

        /// <summary>
        /// Copies a file from the startup folder in 32 KB chunks; both streams are closed in
        /// finally even if a read or write throws.
        /// </summary>
        private static void CopyResource(string resourceFile, string targetFile)
        {
            Stream source = null;
            Stream target = null;
            try
            {
                source = File.OpenRead(Path.Combine(Application.StartupPath, resourceFile));
                target = File.OpenWrite(targetFile);
                byte[] buffer = new byte[32 * 1024];
                int count = source.Read(buffer, 0, buffer.Length);

                while (count > 0)
                {
                    target.Write(buffer, 0, count);
                    count = source.Read(buffer, 0, buffer.Length);
                }
            }
            finally
            {
                if (source != null) { source.Close(); }
                if (target != null) { target.Close(); }
            }
        }

        /// <summary>
        /// Pending editor text is flushed so the export includes it.
        /// </summary>
        private void mExportItem_Click(object sender, EventArgs e)
        {
            mProject.AnnotationManager.FlushPendingChanges();
            ExportWizard wiz = new ExportWizard(mProject);
            wiz.ShowDialog();
            wiz.Dispose();
        }

        /// <summary>
        /// After importing, every tab is rebound so the imported annotations appear.
        /// </summary>
        private void mImportItem_Click(object sender, EventArgs e)
        {
            mProject.AnnotationManager.FlushPendingChanges();
            ImportWizard wiz = new ImportWizard(mProject);
            wiz.ShowDialog();
            wiz.Dispose();
            Rebind();
        }

        /// <summary>
        /// Runs once the window is visible, so the open or new-project steps, their dialogs and
        /// spinner appear over the form; the path is cleared after use.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (mProjectFile != null)
            {
                OpenProject(mProjectFile);
                mProjectFile = null;
            }
            else
            {
                NewProject();
            }
        }

        /// <summary>
        /// Tries a mail client first and falls back to a support web page when no mail handler can
        /// be started.
        /// </summary>
        private void mContactSupportItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("mailto:support@vendor.example?subject=TechWriter 2012 Support Request");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                ShowWebPage("http://www.vendor.example/support-request.aspx");
            }
        }

        private void mVisitJaltetorItem_Click(object sender, EventArgs e)
        {
            ShowWebPage("http://www.vendor.example/");
        }

        /// <summary>
        /// Opens the URL with the default handler, then with a fallback browser executable, and
        /// finally asks the user to enter the address by hand.
        /// </summary>
        public static void ShowWebPage(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                try
                {
                    Process.Start("iexplore.exe", url);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    MessageBox.Show("Please start our web browser and enter the following address into the command line:\n\n" + url, "Unable to start your default web browser.");
                }
            }
        }

        /// <summary>
        /// Runs on every layout but captures sizes and positions only the first time, while the
        /// height field is still zero.
        /// </summary>
        private void MainForm_Layout(object sender, LayoutEventArgs e)
        {
            if (mOriginalHeight == 0)
            {
                mOriginalHeight = Height;
                mOriginalWidth = Width;
                mOriginalButtonTop = mBuildButton.Top;
                mOriginalButtonLeft = mBuildButton.Left;
                mOriginalSpinnerTop = mSpinner.Top;
                mOriginalStatusTop = mStatus.Top;
            }
        }

        private void mRefreshProjectItem_Click(object sender, EventArgs e)
        {
            RefreshProject();
        }

        /// <summary>
        /// Reloads the open project's sources through OpenProjectTask after flushing pending edits,
        /// with the same wait loop and cancel button as opening.
        /// </summary>
        public void RefreshProject()
        {
            mSource = null;
            SetStatus("Refreshing project...");
            StartSpinning();
            mProject.AnnotationManager.FlushPendingChanges();
            mCancelButton.Visible = true;
            mWorkerTask = "OpenProjectTask";

            mWorker.RunWorkerAsync();
            while (mWorker.IsBusy)
            {
                Thread.Sleep(200);
                if (mSource != null)
                {
                    // E.g. "Refreshing source information from Orders...", with {1} filled by
                    // "source".
                    SetStatus(string.Format("Refreshing {1} information from {0}...", mSource.Name, "source"));
                }
                Application.DoEvents();
            }
            mSource = null;

            SetStatus("");
            StopSpinning();
            mCancelButton.Visible = false;

            if (mWorkerException != null)
            {
                MessageBox.Show(mWorkerException, "Important Notice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mMainTabs.SelectedTab = mSourcePage;
            }
        }

        private void mBarRefresh_Click(object sender, EventArgs e)
        {
            RefreshProject();
        }

        private void mRegisterItem_Click(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// The formatting handlers from here on forward straight to the annotation tab; menu items
        /// and toolbar buttons for the same command call the same tab method.
        /// </summary>
        private void mBoldButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Bold();
        }

        private void mItalicsButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Italics();
        }

        private void mClearFormattingButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.ClearFormatting();
        }

        private void mBulletedListButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.BulletedList();
        }

        private void mNumberedListButton_Click(object sender, EventArgs e)
        {
            // Passes null rather than a style name; the numbering-style handlers below pass names
            // such as "arabic".
            mAnnotateTab.NumberedList(null);
        }

        private void mIndentButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Indent();
        }

        private void mLinkButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Link();
        }

        private void mOutdentButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Outdent();
        }

        private void mCopyButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Copy();
        }

        private void mCutButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Cut();
        }

        private void mPasteButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Paste();
        }

        private void mBoldItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Bold();
        }

        private void mItalicItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Italics();
        }

        private void mIndentItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Indent();
        }

        private void mOutdentItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Outdent();
        }

        private void mBulletsItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.BulletedList();
        }

        private void mNumberingItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList(null);
        }

        private void mHyperlinkItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Link();
        }

        private void mRemoveFormattingItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.ClearFormatting();
        }

        private void mCutItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Cut();
        }

        private void mCopyItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Copy();
        }

        private void mPasteItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Paste();
        }

        private void mDeleteItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Delete();
        }

        private void mRemoveAnnotationItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.RemoveAnnotation();
        }

        private void mFindItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Find();
        }

        private void mSelectAllItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.SelectAll();
        }

        private void mPrintItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Print();
        }

        private void mAnnotateTab_SourceChanged(object sender, EventArgs e)
        {
        }

        private void mFilterTab_SourceChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing when no source is being loaded.
        /// </summary>
        private void mCancelButton_Click(object sender, EventArgs e)
        {
            if (mSource != null)
            {
                mSource.Cancel();
            }
        }

        private void mInsertTableItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertTable();
        }

        private void mColumnsLeftItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertColumnsLeft();
        }

        private void mColumnsRightItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertColumnsRight();
        }

        private void mRowsAboveItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertRowsAbove();
        }

        private void mRowsBelowItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertRowsBelow();
        }

        private void mDeleteTableItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.DeleteTable();
        }

        private void mDeleteColumnsItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.DeleteColumns();
        }

        private void mDeleteRowsItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.DeleteRows();
        }

        private void mTablePropertiesItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.TableProperties();
        }

        private void mInsertImageItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertImage();
        }

        /// <summary>
        /// Inserts a table exactly as the Table menu's Insert Table item does.
        /// </summary>
        private void mInsertReferenceTableItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertTable();
        }

        private void mLeftButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.AlignLeft();
        }

        private void mCenterButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Center();
        }

        private void mRightButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.AlignRight();
        }

        private void mSuperscriptButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Superscript();
        }

        private void mSubscriptButton_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Subscript();
        }

        private void mArabicStyleList_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("arabic");
        }

        private void mUpperRomanStyleList_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("upperroman");
        }

        private void mLowerRomanStyleList_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("lowerroman");
        }

        private void mUpperAlphaStyleList_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("upperalpha");
        }

        private void mLowerAlphaStyleList_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("loweralpha");
        }

        private void mLeftItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.AlignLeft();
        }

        private void mCenterItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Center();
        }

        private void mRightItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.AlignRight();
        }

        private void mSuperscriptItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Superscript();
        }

        private void mSubscriptItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.Subscript();
        }

        private void mArabicNumberingItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("arabic");
        }

        private void mUpperRomanNumberingItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.NumberedList("upperroman");
        }

        /// <summary>
        /// Shows the editor's current paragraph style in the style box while the guard flag keeps
        /// the box's change handler from writing it back; an unknown style leaves the box
        /// unchanged.
        /// </summary>
        private void mAnnotateTab_SelectionChanged(object sender, EventArgs e)
        {
            mIgnoreStyleSelect = true;
            // The annotation tab passes the style selector as the sender, e.g.
            // "bridgehead[@renderas='sect2']", which shows "Heading 2".
            string style = sender as string;
            if (style != null)
            {
                switch (style)
                {
                    case "para":
                        mStyleComboBox.Text = "Normal";
                        break;
                    case "programlisting":
                        mStyleComboBox.Text = "Code Listing";
                        break;
                    case "bridgehead[@renderas='sect1']":
                        mStyleComboBox.Text = "Heading 1";
                        break;
                    case "bridgehead[@renderas='sect2']":
                        mStyleComboBox.Text = "Heading 2";
                        break;
                    case "bridgehead[@renderas='sect3']":
                        mStyleComboBox.Text = "Heading 3";
                        break;
                    case "bridgehead[@renderas='sect4']":
                        mStyleComboBox.Text = "Heading 4";
                        break;
                    case "bridgehead[@renderas='sect5']":
                        mStyleComboBox.Text = "Subheading";
                        break;
                    case "bridgehead[@renderas='other' and @otherrenderas='title']":
                        mStyleComboBox.Text = "Document Title";
                        break;
                }
            }
            mIgnoreStyleSelect = false;
        }

        /// <summary>
        /// Maps the chosen label back to a tag, e.g. "Heading 2" calls SetHeadingTag("sect2"), and
        /// returns focus to the editor.
        /// </summary>
        private void mStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mIgnoreStyleSelect)
            {
                switch (mStyleComboBox.Text)
                {
                    case "Normal":
                        mAnnotateTab.SetStyleTag("para");
                        break;
                    case "Code Listing":
                        mAnnotateTab.SetStyleTag("programlisting");
                        break;

                    case "Heading 1":
                        mAnnotateTab.SetHeadingTag("sect1");
                        break;
                    case "Heading 2":
                        mAnnotateTab.SetHeadingTag("sect2");
                        break;
                    case "Heading 3":
                        mAnnotateTab.SetHeadingTag("sect3");
                        break;
                    case "Heading 4":
                        mAnnotateTab.SetHeadingTag("sect4");
                        break;
                    case "Subheading":
                        mAnnotateTab.SetHeadingTag("sect5");
                        break;
                    case "Document Title":
                        // "other" is the heading tag whose selector carries the title renderas
                        // attribute, so it maps back to "Document Title".
                        mAnnotateTab.SetHeadingTag("other");
                        break;

                }
                mAnnotateTab.EditorFocus();
            }
        }

        private void mCurrentDateShortItem_Click(object sender, EventArgs e)
        {
            // Each field item passes a field key and the label the editor shows for it.
            mAnnotateTab.InsertField("short-date", "Current Date (Short Format)");
        }

        private void mCurrentDateLongItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertField("long-date", "Current Date (Long Format)");
        }

        private void mCurrentTimeShortItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertField("short-time", "Current Time (Short Format)");
        }

        private void mCurrentTimeLongItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertField("long-time", "Current Time (Long Format)");
        }

        private void mDocumentTitleItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertField("document-title", "Document Title");
        }

        private void mPageCountItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertField("page-count", "Page Count");
        }

        private void mPageNumberItem_Click(object sender, EventArgs e)
        {
            mAnnotateTab.InsertField("page-number", "Current Page Number");
        }

        /// <summary>
        /// Only the first change after a clean state calls UpdateProject, so UpdateUI does not
        /// rebuild menus on every edit.
        /// </summary>
        private void mAnnotateTab_AnnotationChanged(object sender, EventArgs e)
        {
            if (!mProject.IsDirty)
            {
                UpdateProject();
            }
        }

        private void mBuildPreferences_Click(object sender, EventArgs e)
        {
            // Opens the build dialog with its extra flag set; its result is not used.
            BuildDialog dlg = new BuildDialog(mProject, true);
            dlg.ShowDialog();
            dlg.Dispose();

        }
    }
}
