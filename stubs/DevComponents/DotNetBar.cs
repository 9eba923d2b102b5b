// Stand-in for DevComponents DotNetBar (commercial WinForms control suite): tool bars, buttons, tab strips, panels
// and style settings, on the plain Windows Forms ToolStrip, TabControl/TabPage and Panel. Styles are plain values.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eCornerType { Default, Square, Rounded, Diagonal }
    public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, Etched }
    public enum eDotNetBarStyle { OfficeXP, Office2003, VS2005, Office2007, Office2010, Windows7, Metro, StyleManagerControlled }
    public enum eStyle { Office2007Blue, Office2007Silver, Office2007Black, Office2010Blue, Office2010Silver, Office2010Black, Windows7Blue, Metro }

    public class ElementStyle
    {
        public string Class { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public eCornerType CornerType { get; set; }
        public int CornerDiameter { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public int BackColorGradientAngle { get; set; }
        public Color BorderColor { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
    }

    public class StyleManager : Component
    {
        public StyleManager(IContainer container) { container.Add(this); }
        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    /// <summary>An item of a bar or tab strip.</summary>
    public class BaseItem : ToolStripButton
    {
        public bool GlobalItem { get; set; }
        public bool BeginGroup { get; set; }
    }

    public class ButtonItem : BaseItem
    {
        Icon mIcon;
        public Icon Icon { get => mIcon; set { mIcon = value; Image = value?.ToBitmap(); } }
        public string Tooltip { get => ToolTipText; set => ToolTipText = value; }
    }

    public class Bar : ToolStrip, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public bool AntiAlias { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    public class SubItemsCollection : Collection<BaseItem>
    {
        readonly Action mChanged;
        internal SubItemsCollection(Action changed) { mChanged = changed; }
        public void AddRange(BaseItem[] items) { foreach (BaseItem item in items) Items.Add(item); mChanged?.Invoke(); }
        protected override void InsertItem(int index, BaseItem item) { base.InsertItem(index, item); mChanged?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); mChanged?.Invoke(); }
    }

    public class SuperTabControlBox : BaseItem
    {
        public BaseItem MenuBox { get; } = new BaseItem();
        public BaseItem CloseBox { get; } = new BaseItem();
        /// <summary>
        /// No change callback is passed, so items added here are only held in the list and never
        /// drawn, unlike DotNetBar, which shows them in the tab strip's control box.
        /// </summary>
        public SubItemsCollection SubItems { get; } = new SubItemsCollection(null);
    }

    /// <summary>A tab: its page is AttachedControl; hiding it takes the page off the strip.</summary>
    public class SuperTabItem : BaseItem
    {
        bool mVisible = true;
        internal SuperTabControl Owner;
        public Control AttachedControl { get; set; }
        public new bool Visible { get => mVisible; set { if (mVisible == value) return; mVisible = value; Owner?.ShowTabs(); } }
        public override string Text { get => base.Text; set { base.Text = value; Owner?.ShowTabs(); } }
        public new int ImageIndex { get => base.ImageIndex; set { base.ImageIndex = value; Owner?.ShowTabs(); } }
    }

    public class SuperTabControlPanel : TabPage
    {
        public SuperTabItem TabItem { get; set; }
    }

    public class SuperTabStripSelectedTabChangedEventArgs : EventArgs
    {
        public SuperTabStripSelectedTabChangedEventArgs(BaseItem oldValue, BaseItem newValue) { OldValue = oldValue; NewValue = newValue; }
        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
    }

    /// <summary>Tab strip whose pages follow Tabs: order, text, image index and visibility.</summary>
    public class SuperTabControl : TabControl, ISupportInitialize
    {
        bool mShowing;
        int mPendingIndex = -1;
        SuperTabItem mSelected;
        public SuperTabControl() { Tabs = new SubItemsCollection(ShowTabs); }
        public SubItemsCollection Tabs { get; }
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public bool ReorderTabsEnabled { get; set; }
        public Font SelectedTabFont { get; set; }
        public event EventHandler<SuperTabStripSelectedTabChangedEventArgs> SelectedTabChanged;

        public new SuperTabItem SelectedTab
        {
            get => (base.SelectedTab as SuperTabControlPanel)?.TabItem;
            set { if (value?.AttachedControl is TabPage page) base.SelectedTab = page; }
        }
        public int SelectedTabIndex
        {
            get => Tabs.IndexOf(SelectedTab);
            // An index set before its tab is added is applied when the tab arrives.
            set { if (value >= 0 && value < Tabs.Count) SelectedTab = Tabs[value] as SuperTabItem; else mPendingIndex = value; }
        }

        internal void ShowTabs()
        {
            SuperTabItem selected = mPendingIndex >= 0 && mPendingIndex < Tabs.Count ? Tabs[mPendingIndex] as SuperTabItem : SelectedTab;
            if (selected != null) mPendingIndex = -1;
            mShowing = true;
            SuspendLayout();
            // Mono's TabControl keeps its selected index while it takes the pages off; if the focus leaves the
            // last page meanwhile, it enters the tab control and reads that page. No index is kept past its page.
            SelectedIndex = -1;
            TabPages.Clear();
            foreach (BaseItem item in Tabs)
                // Every tab learns its owner, so a page attached after the tab was added still shows.
                if (item is SuperTabItem tab && (tab.Owner = this) != null && tab.Visible && tab.AttachedControl is TabPage page)
                {
                    page.Text = tab.Text;
                    page.ImageIndex = tab.ImageIndex;
                    TabPages.Add(page);
                }
            if (selected != null && selected.Visible) SelectedTab = selected;
            ResumeLayout();
            mShowing = false;
            // Not while the form is still being built (its handlers' state is not there yet).
            if (IsHandleCreated) OnSelectedIndexChanged(EventArgs.Empty);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (mShowing) return;
            base.OnSelectedIndexChanged(e);
            SuperTabItem old = mSelected;
            mSelected = SelectedTab;
            if (old != mSelected) SelectedTabChanged?.Invoke(this, new SuperTabStripSelectedTabChangedEventArgs(old, mSelected));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public class MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor) { CanvasColor = canvasColor; BaseColor = baseColor; }
        public Color CanvasColor { get; }
        public Color BaseColor { get; }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    // The code only imports this namespace.
    internal static class Namespace { }
}
