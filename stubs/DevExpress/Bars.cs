// Stand-in for the DevExpress WinForms suite (no registry here serves it): bars as tool strips
// whose items are toolbar buttons raising ItemClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItemImageOptions
    {
        readonly BarItem _item;
        Image _image;

        internal BarItemImageOptions(BarItem item) { _item = item; }

        public Image Image
        {
            get => _image;
            set { _image = value; _item.Button.Image = value; }
        }
    }

    public partial class BarItem : Component
    {
        BarItemVisibility _visibility;
        internal readonly ToolStripButton Button = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };

        public event ItemClickEventHandler ItemClick;

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions(this);
            Button.Click += (s, e) => PerformClick();
        }

        internal BarManager Manager { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; }

        public string Caption
        {
            get => Button.Text;
            set => Button.Text = value;
        }

        public bool Enabled
        {
            get => Button.Enabled;
            set => Button.Enabled = value;
        }

        public BarItemVisibility Visibility
        {
            get => _visibility;
            // OnlyInCustomizing shows the button at all times in this stub, unlike DevExpress,
            // which shows such an item only while the bars are being customized.
            set { _visibility = value; Button.Visible = value != BarItemVisibility.Never; }
        }

        /// <summary>Raises ItemClick on the item and then on its manager.</summary>
        public void PerformClick()
        {
            var args = new ItemClickEventArgs(this);
            ItemClick?.Invoke(this, args);
            Manager?.OnItemClick(args);
        }
    }

    public partial class BarButtonItem : BarItem { }
    public partial class BarLargeButtonItem : BarButtonItem { }

    public class OptionsBar
    {
        /// <summary>
        /// These options are stored but never read in this stub, so none of them changes how the
        /// strip looks, unlike DevExpress.
        /// </summary>
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public partial class Bar
    {
        internal readonly ToolStrip Strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        BarDockStyle _dockStyle = BarDockStyle.Top;

        public Bar() { }
        public Bar(BarManager manager) { manager?.Bars.Add(this); }

        public OptionsBar OptionsBar { get; } = new OptionsBar();

        public BarDockStyle DockStyle
        {
            get => _dockStyle;
            // Only Bottom docks to the bottom here; every other style, Left and Right included,
            // docks the strip to the top, whereas DevExpress docks Left and Right bars at those
            // edges.
            set { _dockStyle = value; Strip.Dock = value == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top; }
        }

        internal BarManager Manager { get; set; }

        public void AddItem(BarItem item)
        {
            item.Manager = item.Manager ?? Manager;
            Strip.Items.Add(item.Button);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (var item in items) AddItem(item);
        }
    }

    public class BarsCollection : System.Collections.ObjectModel.Collection<Bar>
    {
        readonly BarManager _manager;
        internal BarsCollection(BarManager manager) { _manager = manager; }
        public void AddRange(Bar[] bars) { foreach (var bar in bars) Add(bar); }
        protected override void InsertItem(int index, Bar item) { base.InsertItem(index, item); item.Manager = _manager; _manager.Attach(); }
    }

    public class BarItemsCollection : System.Collections.ObjectModel.Collection<BarItem>
    {
        readonly BarManager _manager;
        internal BarItemsCollection(BarManager manager) { _manager = manager; }
        public void AddRange(BarItem[] items) { foreach (var item in items) Add(item); }
        protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); item.Manager = _manager; }
    }

    /// <summary>Puts its bars' tool strips on its form and passes on their items' clicks.</summary>
    public partial class BarManager : Component, ISupportInitialize
    {
        Control _form;

        public event ItemClickEventHandler ItemClick;

        public BarManager()
        {
            Bars = new BarsCollection(this);
            Items = new BarItemsCollection(this);
        }

        public BarManager(IContainer container) : this() { container.Add(this); }

        public BarsCollection Bars { get; }
        public BarItemsCollection Items { get; }

        public Control Form
        {
            get => _form;
            set { _form = value; Attach(); }
        }

        internal void OnItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);

        internal void Attach()
        {
            if (_form == null) return;
            foreach (var bar in Bars.Where(b => b.Strip.Parent != _form))
                _form.Controls.Add(bar.Strip);
        }

        public void BeginInit() { }
        public void EndInit() => Attach();
    }
}
