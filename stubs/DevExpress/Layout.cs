// Stand-in for the DevExpress WinForms suite (no registry here serves it): a layout control that
// stacks its items' controls top to bottom, hides an item or group whose Visibility is Never and
// shows only the selected page of a tabbed group.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>
    /// Builds one column from a tree of layout items. OnLayout walks from Root, places each item's
    /// control beneath the one before it with any side label to its left, and records group
    /// captions and tab headers. OnPaint draws those captions and headers, and a click on an
    /// enabled header selects that page, which lays everything out again. Adding an item to a group
    /// sets its parent and hands it the group's owning control, so later changes to Text,
    /// Visibility, Control or the selected page re-run the layout through that owner. Setting
    /// Enabled or PageEnabled passes the combined enabled state down to the item controls.
    /// </summary>
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left, Right, Top, Bottom;
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public partial class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        const int Gap = 4;
        LayoutControlGroup _root;
        readonly List<(Rectangle Bounds, string Text)> _labels = new List<(Rectangle, string)>();
        readonly List<(Rectangle Bounds, TabbedControlGroup Group, LayoutControlGroup Page)> _tabs = new List<(Rectangle, TabbedControlGroup, LayoutControlGroup)>();

        public LayoutControl()
        {
            AutoScroll = true;
        }

        public bool AllowCustomization { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public LayoutControlGroup Root
        {
            get => _root;
            set { _root = value; if (value != null) value.SetOwner(this); PerformLayout(); }
        }

        public void BeginInit() { }
        public void EndInit() => PerformLayout();

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_root == null) return;
            _labels.Clear();
            _tabs.Clear();
            int y = Gap + AutoScrollPosition.Y;
            Arrange(_root, true, Gap, ClientSize.Width - 2 * Gap, ref y);
            Invalidate();
        }

        void Arrange(BaseLayoutItem item, bool visible, int x, int width, ref int y)
        {
            // Only Never hides an item in this stub, so OnlyInCustomization items are shown at run
            // time, unlike DevExpress, which shows them only while the layout is being customized.
            visible &= item.Visibility != LayoutVisibility.Never;
            switch (item)
            {
                case TabbedControlGroup tabs:
                    if (visible)
                    {
                        int tx = x;
                        foreach (var page in tabs.TabPages.OfType<LayoutControlGroup>())
                        {
                            int w = TextRenderer.MeasureText(page.Text ?? string.Empty, Font).Width + 12;
                            _tabs.Add((new Rectangle(tx, y, w, Font.Height + 6), tabs, page));
                            tx += w;
                        }
                        y += Font.Height + 6 + Gap;
                    }
                    foreach (var page in tabs.TabPages.OfType<LayoutControlGroup>())
                        Arrange(page, visible && page == tabs.SelectedTabPage, x, width, ref y);
                    break;
                case LayoutControlGroup group:
                    if (visible && group != _root && group.TextVisible && !string.IsNullOrEmpty(group.Text) && !(group.Parent is TabbedControlGroup))
                    {
                        _labels.Add((new Rectangle(x, y, width, Font.Height), group.Text));
                        y += Font.Height + Gap;
                    }
                    foreach (var child in group.Items)
                        Arrange(child, visible, x, width, ref y);
                    break;
                case LayoutControlItem control:
                    if (control.Control == null) break;
                    control.Control.Visible = visible;
                    if (!visible) break;
                    int labelWidth = 0;
                    if (control.TextVisible && !string.IsNullOrEmpty(control.Text))
                    {
                        if (control.TextLocation == Locations.Top)
                        {
                            _labels.Add((new Rectangle(x, y, width, Font.Height), control.Text));
                            y += Font.Height + 2;
                        }
                        else
                        {
                            labelWidth = Math.Max(control.TextSize.Width, TextRenderer.MeasureText(control.Text, Font).Width) + Gap;
                            _labels.Add((new Rectangle(x, y + 3, labelWidth, Font.Height), control.Text));
                        }
                    }
                    control.Control.Bounds = new Rectangle(x + labelWidth, y, Math.Max(width - labelWidth, 20), control.Control.Height);
                    y += control.Control.Height + Gap;
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var label in _labels)
                TextRenderer.DrawText(e.Graphics, label.Text, Font, label.Bounds, ForeColor, TextFormatFlags.Left);
            foreach (var tab in _tabs)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.Bounds);
                var font = tab.Page == tab.Group.SelectedTabPage ? new Font(Font, FontStyle.Bold) : Font;
                TextRenderer.DrawText(e.Graphics, tab.Page.Text, font, tab.Bounds, tab.Page.PageEnabled ? ForeColor : SystemColors.GrayText);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var tab = _tabs.FirstOrDefault(t => t.Bounds.Contains(e.Location));
            if (tab.Page != null && tab.Page.PageEnabled) tab.Group.SelectedTabPage = tab.Page;
        }
    }

    public abstract partial class BaseLayoutItem : Component, ISupportInitialize
    {
        LayoutVisibility _visibility;
        string _text;

        internal LayoutControl Owner { get; private set; }
        public LayoutControlGroup Parent { get; internal set; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public Locations TextLocation { get; set; }
        public bool AllowHotTrack { get; set; }
        public Utils.Padding Padding { get; set; }

        public string Text
        {
            get => _text;
            set { _text = value; Relayout(); }
        }

        public LayoutVisibility Visibility
        {
            get => _visibility;
            set { _visibility = value; Relayout(); }
        }

        internal virtual void SetOwner(LayoutControl owner) => Owner = owner;

        protected void Relayout() => Owner?.PerformLayout();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public partial class LayoutControlItem : BaseLayoutItem
    {
        Control _control;

        public Control Control
        {
            get => _control;
            set { _control = value; Relayout(); }
        }
    }

    public partial class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
    }

    public class LayoutItemCollection : System.Collections.ObjectModel.Collection<BaseLayoutItem>
    {
        readonly LayoutControlGroup _group;

        internal LayoutItemCollection(LayoutControlGroup group) { _group = group; }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            _group.Adopt(item);
        }
    }

    public partial class LayoutControlGroup : BaseLayoutItem
    {
        bool _enabled = true;
        bool _pageEnabled = true;

        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(this);
        }

        public LayoutItemCollection Items { get; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;

        /// <summary>Enables or disables the controls of every item in the group.</summary>
        public bool Enabled
        {
            get => _enabled;
            set { _enabled = value; ApplyEnabled(); }
        }

        /// <summary>As a tab page: whether its controls can be used.</summary>
        public bool PageEnabled
        {
            get => _pageEnabled;
            set { _pageEnabled = value; ApplyEnabled(); }
        }

        internal bool IsEnabled => _enabled && _pageEnabled && (Parent == null || Parent.IsEnabled);

        internal void ApplyEnabled()
        {
            foreach (var item in Items)
            {
                if (item is LayoutControlGroup group) group.ApplyEnabled();
                else if (item is LayoutControlItem ci && ci.Control != null) ci.Control.Enabled = IsEnabled;
            }
            Owner?.Invalidate();
        }

        internal void Adopt(BaseLayoutItem item)
        {
            item.Parent = this;
            if (Owner != null) item.SetOwner(Owner);
            Relayout();
        }

        internal override void SetOwner(LayoutControl owner)
        {
            base.SetOwner(owner);
            foreach (var item in Items) item.SetOwner(owner);
        }
    }

    public partial class TabbedControlGroup : LayoutControlGroup
    {
        LayoutControlGroup _selected;

        public TabbedControlGroup()
        {
            TabPages = Items;
        }

        public LayoutItemCollection TabPages { get; }

        public LayoutControlGroup SelectedTabPage
        {
            get => _selected ?? Items.OfType<LayoutControlGroup>().FirstOrDefault();
            set
            {
                if (_selected == value) return;
                _selected = value;
                Relayout();
            }
        }

        public int SelectedTabPageIndex
        {
            get => Items.IndexOf(SelectedTabPage);
            set => SelectedTabPage = (LayoutControlGroup)Items[value];
        }
    }
}
