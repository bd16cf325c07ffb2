// Stand-in for the DevExpress WinForms suite (no registry here serves it): the editors that the
// project's files call, each a WinForms control with its Properties, EditValue and
// EditValueChanged, so that WinForms data binding works on EditValue.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;

namespace DevExpress.XtraEditors
{
    /// <summary>A component that gives editors their look; editors only keep the reference.</summary>
    public interface IStyleController { }

    public partial class BaseEdit : UserControl
    {
        object _editValue;
        RepositoryItem _properties;

        public event EventHandler EditValueChanged;

        public BaseEdit()
        {
            Size = new Size(100, 20);
        }

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();

        [Browsable(false)]
        public RepositoryItem Properties => _properties ?? (_properties = CreateRepositoryItem());

        public IStyleController StyleController { get; set; }

        [Bindable(true)]
        public virtual object EditValue
        {
            get => _editValue;
            set => SetEditValueCore(value);
        }

        protected void SetEditValueCore(object value)
        {
            if (value is DBNull) value = null;
            if (Equals(_editValue, value)) return;
            _editValue = value;
            OnEditValueChanged();
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class TextEdit : BaseEdit
    {
        protected readonly TextBox Box = new TextBox { Dock = DockStyle.Fill };
        bool _syncing, _typing;

        public TextEdit()
        {
            Controls.Add(Box);
            Box.TextChanged += (s, e) =>
            {
                if (_syncing) return;
                _typing = true;
                try { EditValue = OnParseEditValue(ParseText(Box.Text)); }
                finally { _typing = false; }
            };
            Box.Leave += (s, e) => ShowEditValue();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit(this);
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        /// <summary>Turns the typed text into the edit value.</summary>
        protected virtual object ParseText(string text) => text;

        [Browsable(true)]
        public override string Text
        {
            get => Box.Text;
            set => Box.Text = value ?? string.Empty;
        }

        protected override void OnEditValueChanged()
        {
            if (!_typing) ShowEditValue();
            base.OnEditValueChanged();
        }

        void ShowEditValue()
        {
            var text = Convert.ToString(EditValue) ?? string.Empty;
            if (Box.Text == text) return;
            _syncing = true;
            Box.Text = text;
            _syncing = false;
        }

        internal void ApplyReadOnly(bool readOnly) => Box.ReadOnly = readOnly;
    }

    public partial class ComboBoxEdit : BaseEdit
    {
        /// <summary>
        /// A drop-down list, so only the items can be picked, and TextEditStyle is never read. A
        /// DevExpress ComboBoxEdit lets the user type any text in its box by default.
        /// </summary>
        readonly ComboBox _box = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        int _selectedIndex = -1;
        bool _syncing;

        public event EventHandler SelectedIndexChanged;

        public ComboBoxEdit()
        {
            Controls.Add(_box);
            _box.SelectedIndexChanged += (s, e) => { if (!_syncing) SelectedIndex = _box.SelectedIndex; };
            Properties.Items.Changed += (s, e) => SyncBox();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (value < 0 || value >= Properties.Items.Count) value = -1;
                SetSelection(value, value < 0 ? null : Properties.Items[value]);
            }
        }

        public object SelectedItem => _selectedIndex < 0 ? null : Properties.Items[_selectedIndex];

        public override object EditValue
        {
            get => base.EditValue;
            set => SetSelection(Properties.Items.IndexOf(value), value);
        }

        public override string Text
        {
            get => Convert.ToString(EditValue) ?? string.Empty;
            set => EditValue = value;
        }

        void SetSelection(int index, object value)
        {
            bool changed = index != _selectedIndex;
            _selectedIndex = index;
            SyncBox();
            SetEditValueCore(value);
            if (changed) SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        void SyncBox()
        {
            _syncing = true;
            _box.Items.Clear();
            _box.Items.AddRange(Properties.Items.Select(i => (object)(Convert.ToString(i) ?? string.Empty)).ToArray());
            _box.SelectedIndex = _selectedIndex < _box.Items.Count ? _selectedIndex : -1;
            _syncing = false;
        }
    }

    /// <summary>
    /// A list of check boxes over a CheckedListBoxItemCollection; the items are the collection's
    /// own objects, so another editor that holds the same collection sees every tick.
    /// </summary>
    public partial class CheckedListBoxControl : UserControl
    {
        readonly CheckedListBox _box = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        CheckedListBoxItemCollection _items;
        bool _syncing;

        public event ItemCheckEventHandler ItemCheck;

        public CheckedListBoxControl() : this(new CheckedListBoxItemCollection()) { }

        public CheckedListBoxControl(CheckedListBoxItemCollection items)
        {
            Controls.Add(_box);
            _items = items;
            _items.Changed += (s, e) => SyncBox();
            _box.ItemCheck += (s, e) => { if (!_syncing) SetItemCheckState(e.Index, e.NewValue); };
            SyncBox();
        }

        public CheckedListBoxItemCollection Items => _items;

        /// <summary>
        /// Kept only. The inner list draws its own border whatever this says, unlike DevExpress,
        /// where the value decides the control's border.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }

        public List<int> CheckedIndices =>
            Enumerable.Range(0, _items.Count).Where(i => _items[i].CheckState == CheckState.Checked).ToList();

        public CheckState GetItemCheckState(int index) => _items[index].CheckState;

        public void SetItemChecked(int index, bool value) =>
            SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked);

        /// <summary>Sets the item's state, then raises ItemCheck with it.</summary>
        public void SetItemCheckState(int index, CheckState state)
        {
            _items[index].CheckState = state;
            ItemCheck?.Invoke(this, new ItemCheckEventArgs(index, state));
        }

        void SyncBox()
        {
            _syncing = true;
            if (_box.Items.Count != _items.Count || Enumerable.Range(0, _items.Count).Any(i => !Equals(_box.Items[i], _items[i].ToString())))
            {
                _box.Items.Clear();
                foreach (var item in _items) _box.Items.Add(item.ToString());
            }
            for (int i = 0; i < _items.Count; i++)
                _box.SetItemCheckState(i, _items[i].CheckState);
            _syncing = false;
        }
    }

    /// <summary>The panel that a drop-down window shows its content in.</summary>
    public partial class PopupContainerControl : Panel { }

    /// <summary>
    /// A combo of check boxes: EditValue lists the ticked values ("A, B") and follows every tick;
    /// its drop-down shows the same item objects in a CheckedListBoxControl inside a
    /// PopupContainerControl.
    /// </summary>
    public partial class CheckedComboBoxEdit : BaseEdit, IPopupControl
    {
        readonly TextBox _box = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        readonly Button _button = new Button { Dock = DockStyle.Right, Width = 20, Text = "▾" };
        Form _popupWindow;
        bool _syncing;

        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;

        public CheckedComboBoxEdit()
        {
            Controls.Add(_box);
            Controls.Add(_button);
            _button.Click += (s, e) => { if (_popupWindow != null && _popupWindow.Visible) ClosePopup(); else ShowPopup(); };
            Properties.Items.Changed += (s, e) => { if (!_syncing) RefreshEditValue(); };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckedComboBoxEdit();
        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;

        public Form PopupWindow => _popupWindow;

        /// <summary>Ticks the items whose values the text lists and unticks the others.</summary>
        public override object EditValue
        {
            get => base.EditValue;
            set
            {
                var values = (Convert.ToString(value) ?? string.Empty)
                    .Split(Properties.SeparatorChar).Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
                _syncing = true;
                foreach (var item in Properties.Items)
                    item.CheckState = values.Contains(Convert.ToString(item.Value)) ? CheckState.Checked : CheckState.Unchecked;
                _syncing = false;
                RefreshEditValue();
            }
        }

        void RefreshEditValue()
        {
            var ticked = Properties.Items.Where(i => i.CheckState == CheckState.Checked).ToList();
            _box.Text = string.Join(Properties.SeparatorChar + " ", ticked.Select(i => i.Description));
            SetEditValueCore(string.Join(Properties.SeparatorChar + " ", ticked.Select(i => Convert.ToString(i.Value))));
        }

        public void ShowPopup()
        {
            if (_popupWindow == null)
            {
                _popupWindow = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };
                var container = new PopupContainerControl { Dock = DockStyle.Fill };
                container.Controls.Add(new CheckedListBoxControl(Properties.Items) { Dock = DockStyle.Fill });
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
                var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
                ok.Click += (s, e) => ClosePopup(PopupCloseMode.Normal);
                // Cancel only hides the window and raises CloseUp. The ticks made in the list have
                // already changed the shared items and EditValue. DevExpress drops the popup's
                // changes on Cancel.
                cancel.Click += (s, e) => ClosePopup(PopupCloseMode.Cancel);
                _popupWindow.Controls.AddRange(new Control[] { container, ok, cancel });
            }
            _popupWindow.Bounds = new Rectangle(IsHandleCreated ? PointToScreen(new Point(0, Height)) : Point.Empty, new Size(Math.Max(Width, 150), 200));
            Popup?.Invoke(this, EventArgs.Empty);
            _popupWindow.Show();
        }

        public void ClosePopup(PopupCloseMode mode = PopupCloseMode.Normal)
        {
            _popupWindow?.Hide();
            CloseUp?.Invoke(this, new CloseUpEventArgs(mode));
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor.</summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        /// <summary>
        /// Only RepositoryItemTextEdit passes this on to its control. The other editors here keep
        /// the value and still accept input, unlike DevExpress, where any editor turns read-only.
        /// </summary>
        public virtual bool ReadOnly { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The named member of a data-source row; the row itself when no member is named.</summary>
        internal static object Member(object row, string member)
        {
            if (row == null) return null;
            if (string.IsNullOrEmpty(member)) return row;
            return TypeDescriptor.GetProperties(row)[member]?.GetValue(row);
        }
    }

    public partial class RepositoryItemButtonEdit : RepositoryItem
    {
        /// <summary>
        /// Kept only: no editor here draws these buttons or reads ShowButtons. DevExpress shows
        /// them beside the editor's text.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public TextEditStyles TextEditStyle { get; set; }
        public bool ShowButtons { get; set; } = true;
    }

    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        readonly TextEdit _owner;

        public RepositoryItemTextEdit() { }
        internal RepositoryItemTextEdit(TextEdit owner) { _owner = owner; }

        /// <summary>
        /// Typed text is checked against no mask here. In DevExpress, a mask that is set limits
        /// what can be entered.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();

        public override bool ReadOnly
        {
            get => base.ReadOnly;
            set { base.ReadOnly = value; _owner?.ApplyReadOnly(value); }
        }
    }

    public partial class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public partial class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public char SeparatorChar { get; set; } = ',';
        /// <summary>
        /// Kept only: the drop-down window here has no frame to resize by.
        /// </summary>
        public ResizeMode PopupResizeMode { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo, Ellipsis, Glyph, Close, OK }
    public enum ResizeMode { Default, FrameResize, LiveResize }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum PopupCloseMode { Normal, Cancel, Immediate, CloseUpKey, ButtonClick }

    public class EditorButton
    {
        /// <summary>
        /// The kind is dropped, unlike DevExpress, where it becomes the button's Kind and decides
        /// its glyph.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
    }

    public class MaskProperties
    {
        public bool UseMaskAsDisplayFormat { get; set; }
    }

    /// <summary>A list that tells when it changes.</summary>
    public class NotifyingCollection<T> : System.Collections.ObjectModel.Collection<T>
    {
        public event EventHandler Changed;

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items) Add(item);
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class ComboBoxItemCollection : NotifyingCollection<object> { }

    public class CheckedListBoxItem
    {
        CheckState _checkState;
        internal CheckedListBoxItemCollection Owner;

        public CheckedListBoxItem(object value, string description, CheckState checkState = CheckState.Unchecked)
        {
            Value = value;
            Description = description;
            _checkState = checkState;
        }

        public object Value { get; set; }

        public string Description { get; set; }

        public CheckState CheckState
        {
            get => _checkState;
            set
            {
                if (_checkState == value) return;
                _checkState = value;
                Owner?.OnChanged();
            }
        }

        public override string ToString() => Description ?? Convert.ToString(Value);
    }

    public class CheckedListBoxItemCollection : NotifyingCollection<CheckedListBoxItem>
    {
        public int Add(object value, string description)
        {
            Add(new CheckedListBoxItem(value, description));
            return Count - 1;
        }

        public List<object> GetCheckedValues() =>
            this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();

        protected override void InsertItem(int index, CheckedListBoxItem item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; }
        public CheckState State { get; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }

        public PopupCloseMode CloseMode { get; }
    }
}
