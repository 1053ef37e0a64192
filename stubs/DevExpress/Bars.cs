// Stand-in for the DevExpress WinForms suite (XtraBars), own code written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom }
    public enum BarItemVisibility { Always, Never }
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarMdiMenuMergeStyle { Always, Never }
    [Flags] public enum BarLinkUserDefines { None = 0, Width = 8 }

    public partial class BarShortcut
    {
        internal static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public override string ToString() => Key == Keys.None ? "" : Key.ToString().Replace(", ", "+");
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public partial class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    /// <summary>A toolbar item; shown as a ToolStripItem once its bar is built.</summary>
    public partial class BarItem : Component
    {
        string caption = ""; bool enabled = true; BarItemVisibility visibility; Image glyph; BarItemPaintStyle paintStyle; BarItemLinkAlignment alignment;
        internal readonly List<ToolStripItem> Shown = new List<ToolStripItem>();
        public BarManager Manager { get; internal set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; Refresh(); } }
        public bool Enabled { get => enabled; set { enabled = value; Refresh(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Refresh(); } }
        public Image Glyph { get => glyph; set { glyph = value; Refresh(); } }
        public BarItemPaintStyle PaintStyle { get => paintStyle; set { paintStyle = value; Refresh(); } }
        public BarItemLinkAlignment Alignment { get => alignment; set { alignment = value; Refresh(); } }
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;

        public event ItemClickEventHandler ItemClick;

        /// <summary>Clicks the item as the user would (nothing when it is disabled).</summary>
        public void PerformClick()
        {
            if (!Enabled) return;
            var e = new ItemClickEventArgs(this, new BarItemLink(this));
            ItemClick?.Invoke(this, e);
        }

        /// <summary>
        /// Item types other than BarButtonItem and BarEditItem return null here and are left off
        /// the bar in this stub, whereas XtraBars shows every kind of bar item.
        /// </summary>
        internal virtual ToolStripItem CreateToolStripItem(int width) => null;
        internal void Refresh() { foreach (var t in Shown) Update(t); }
        internal virtual void Update(ToolStripItem t)
        {
            t.Enabled = enabled;
            t.Visible = visibility == BarItemVisibility.Always;
            t.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            t.ToolTipText = caption + (ItemShortcut.Key != Keys.None ? " (" + ItemShortcut + ")" : "");
        }
    }

    public partial class BarButtonItem : BarItem
    {
        internal override ToolStripItem CreateToolStripItem(int width)
        {
            var b = new ToolStripButton();
            b.Click += (s, e) => PerformClick();
            return b;
        }
        internal override void Update(ToolStripItem t)
        {
            base.Update(t);
            t.Text = Caption;
            t.Image = Glyph;
            // The glyphs are blank placeholders (no art ships), so the caption always shows.
            t.DisplayStyle = Glyph == null || PaintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
        }
    }

    /// <summary>An editor on a bar: Edit (a repository item) builds the editor; EditValue/EditValueChanged follow it.</summary>
    public partial class BarEditItem : BarItem
    {
        RepositoryItem edit; object editValue; bool syncing;
        internal readonly List<BaseEdit> Editors = new List<BaseEdit>();
        public int EditWidth { get; set; } = 100;
        public RepositoryItem Edit { get => edit; set { edit = value; } }
        public event EventHandler EditValueChanged;
        /// <summary>The editor shown on the bar (null before the bar is built).</summary>
        public BaseEdit Editor => Editors.Count > 0 ? Editors[0] : null;
        public object EditValue
        {
            get => editValue;
            set
            {
                bool same = Equals(editValue, value) && (value == null) == (editValue == null);
                editValue = value;
                syncing = true;
                try { foreach (var ed in Editors) { ed.EditValue = value; editValue = ed.EditValue; } }
                finally { syncing = false; }
                if (!same) EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        internal override ToolStripItem CreateToolStripItem(int width)
        {
            if (edit == null) return null;
            var ed = edit.CreateEditor();
            ed.Width = width > 0 ? width : EditWidth;
            syncing = true;
            try { ed.EditValue = editValue; } finally { syncing = false; }
            ed.EditValueChanged += (s, e) => { if (!syncing) EditValue = ed.EditValue; };
            Editors.Add(ed);
            var host = new ToolStripControlHost(ed) { AutoSize = false, Size = new Size(ed.Width, 22) };
            return host;
        }
        internal override void Update(ToolStripItem t)
        {
            base.Update(t);
            if (t is ToolStripControlHost h) h.Control.Enabled = Enabled;
        }
    }

    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; Visible = true; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string keyTip, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
        { UserDefine = userDefine; Item = item; KeyTip = keyTip; BeginGroup = beginGroup; Visible = visible; MostRecentlyUsed = mostRecentlyUsed; Width = width; }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; }
        public bool MostRecentlyUsed { get; set; }
        public string KeyTip { get; set; }
        public int Width { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
    }

    public partial class LinksInfo : DevExpress.Utils.ItemList<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] infos) => list.AddRange(infos);
    }

    public partial class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A toolbar: its links become a ToolStrip in the manager's dock control.</summary>
    public partial class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public Size FloatSize { get; set; }
        public bool Visible { get; set; } = true;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarManager Manager { get; internal set; }
        /// <summary>The ToolStrip showing this bar (null before the manager builds it).</summary>
        public ToolStrip ToolStrip { get; internal set; }

        /// <summary>
        /// Bars become plain WinForms ToolStrips in this stub, and DockCol, DockRow, FloatSize and
        /// most OptionsBar settings are ignored; XtraBars paints its own bars and uses these to lay
        /// them out.
        /// </summary>
        internal ToolStrip Build()
        {
            var ts = new ToolStrip { Dock = System.Windows.Forms.DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Text = Text, Name = BarName,
                LayoutStyle = OptionsBar.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow, CanOverflow = true };
            bool first = true;
            foreach (var li in LinksPersistInfo)
            {
                if (li.Item == null || !li.Visible) continue;
                var t = li.Item.CreateToolStripItem((li.UserDefine & BarLinkUserDefines.Width) != 0 ? li.Width : 0);
                if (t == null) continue;
                if (li.BeginGroup && !first) ts.Items.Add(new ToolStripSeparator());
                li.Item.Shown.Add(t);
                li.Item.Update(t);
                ts.Items.Add(t);
                first = false;
            }
            ToolStrip = ts;
            return ts;
        }
    }

    public partial class Bars : DevExpress.Utils.ItemList<Bar>
    {
        internal BarManager Manager;
        public void Add(Bar bar) { bar.Manager = Manager; list.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
    }

    public partial class BarItems : DevExpress.Utils.ItemList<BarItem>
    {
        internal BarManager Manager;
        public void Add(BarItem item) { item.Manager = Manager; if (!list.Contains(item)) list.Add(item); }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
    }

    public partial class BarDockControls : DevExpress.Utils.ItemList<BarDockControl>
    {
        public void Add(BarDockControl c) => list.Add(c);
    }

    /// <summary>The strip of the form where bars of one side are docked (holds their ToolStrips).</summary>
    public partial class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
        internal void Fit()
        {
            int h = 0;
            foreach (Control c in Controls) h += c.Height;
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = h;
        }
    }

    /// <summary>Puts its bars as ToolStrips on Form (at EndInit or when Form is set) and handles item shortcuts.</summary>
    public partial class BarManager : Component, ISupportInitialize
    {
        Control form; int initCount; bool built;
        public BarManager() { Bars = new Bars { Manager = this }; Items = new BarItems { Manager = this }; }
        public BarManager(IContainer container) : this() { container?.Add(this); }
        public Bars Bars { get; }
        public BarItems Items { get; }
        public BarDockControls DockControls { get; } = new BarDockControls();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public Bar MainMenu { get; set; }
        public int MaxItemId { get; set; }
        public BarMdiMenuMergeStyle MdiMenuMergeStyle { get; set; }
        /// <summary>
        /// This is stored but never read in this stub, so users get no bar customization, which
        /// XtraBars offers when it is true.
        /// </summary>
        public bool AllowCustomization { get; set; } = true;
        public bool ShowFullMenus { get; set; }

        public Control Form
        {
            get => form;
            set
            {
                if (form is Form f0) f0.KeyDown -= FormKeyDown;
                form = value;
                if (form is Form f) { f.KeyPreview = true; f.KeyDown += FormKeyDown; }
                Build();
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled || e.KeyData == Keys.None) return;
            foreach (var item in Items)
                if (item.ItemShortcut.Key == e.KeyData && item.Enabled && item.Visibility != BarItemVisibility.Never)
                {
                    e.Handled = true; e.SuppressKeyPress = true;
                    item.PerformClick();
                    return;
                }
        }

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0) initCount--; Build(); }

        void Build()
        {
            // The built flag makes this stub lay bars out only once, so bars or links added later
            // never show; XtraBars displays them when they are added.
            if (initCount > 0 || built || form == null) return;
            built = true;
            foreach (var bar in Bars)
            {
                if (!bar.Visible) continue;
                // BarDockStyle.None docks at the top in this stub, while in XtraBars it makes the
                // bar float.
                var dockStyle = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left
                    : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                BarDockControl dock = null;
                foreach (var d in DockControls) if (d.Dock == dockStyle) { dock = d; break; }
                if (dock == null)
                {
                    dock = new BarDockControl { Dock = dockStyle };
                    DockControls.Add(dock);
                    form.Controls.Add(dock);
                }
                dock.Manager = this;
                var ts = bar.Build();
                if (dockStyle == DockStyle.Left || dockStyle == DockStyle.Right) { ts.Dock = DockStyle.Fill; ts.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow; dock.Width = Math.Max(dock.Width, 40); }
                dock.Controls.Add(ts);
                ts.SizeChanged += (s, e) => dock.Fit();
                dock.Fit();
            }
        }
    }
}
