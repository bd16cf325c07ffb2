// Stand-in for the DevExpress WinForms suite (no registry here serves it): a grid that shows its
// data source's rows in its main view's visible columns, sorted as the view's sort info says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (var item in items) Add(item); }
    }

    public partial class RepositoryItem
    {
        /// <summary>The table column that shows a grid column edited by this item.</summary>
        protected internal virtual DataGridViewColumn CreateGridColumn() => new DataGridViewTextBoxColumn();

        /// <summary>What a grid cell edited by this item shows for the value.</summary>
        protected internal virtual object GetGridValue(object value) => value;
    }
}

namespace DevExpress.XtraEditors.Container
{
    public partial class EditorContainer : UserControl
    {
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl : XtraEditors.Container.EditorContainer, ISupportInitialize
    {
        /// <summary>
        /// Read-only always, so OptionsBehavior.Editable, OptionsBehavior.ReadOnly and the column
        /// editors never let a cell be edited. A DevExpress grid view is editable by default.
        /// </summary>
        internal readonly DataGridView Table = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            AutoGenerateColumns = false, RowHeadersVisible = false, MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.SystemColors.Window
        };
        object _dataSource;
        BaseView _mainView;

        public GridControl()
        {
            Controls.Add(Table);
            Table.CurrentCellChanged += (s, e) => (_mainView as ColumnView)?.OnTableCurrentChanged();
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is IBindingList old) old.ListChanged -= OnListChanged;
                _dataSource = value;
                if (_dataSource is IBindingList list) list.ListChanged += OnListChanged;
                RefreshDataSource();
            }
        }

        public BaseView MainView
        {
            get => _mainView;
            set
            {
                _mainView = value;
                if (value != null) value.GridControl = this;
                RefreshDataSource();
            }
        }

        void OnListChanged(object sender, ListChangedEventArgs e) => RefreshDataSource();

        internal List<object> Rows() => (_dataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();

        /// <summary>Shows the data source's rows again in the main view.</summary>
        public void RefreshDataSource() => (_mainView as ColumnView)?.Populate();

        public void BeginInit() { }
        public void EndInit() => RefreshDataSource();
    }

    public class ViewRepositoryCollection : System.Collections.ObjectModel.Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (var view in views) Add(view); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    public partial class GridColumn
    {
        string _caption;

        public string Name { get; set; }
        public string FieldName { get; set; }
        public bool Visible { get; set; }
        /// <summary>
        /// Visible and VisibleIndex are kept apart here: only Visible decides whether a column
        /// shows, and VisibleIndex orders the shown ones. In DevExpress, a VisibleIndex of zero or
        /// more makes the column visible, and -1 hides it.
        /// </summary>
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public string Caption
        {
            get => _caption ?? FieldName;
            set => _caption = value;
        }
    }

    public class GridColumnCollection : System.Collections.ObjectModel.Collection<GridColumn>
    {
        public void AddRange(GridColumn[] columns) { foreach (var column in columns) Add(column); }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : System.Collections.ObjectModel.Collection<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] infos) { foreach (var info in infos) Add(info); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract partial class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class OptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class OptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    /// <summary>
    /// Kept only, except ShowColumnHeaders, which Populate reads. No group panel, row indicator,
    /// row colors or lines are drawn from these here. DevExpress shows the group panel and the
    /// indicator by default.
    /// </summary>
    public class OptionsView
    {
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public Utils.DefaultBoolean ShowHorizontalLines { get; set; }
    }

    public class OptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    /// <summary>A view of rows in columns, with a focused row.</summary>
    public abstract partial class ColumnView : BaseView
    {
        List<object> _rows = new List<object>();
        int _focusedRowHandle = -1;
        bool _populating;

        public event EventHandler FocusedRowChanged;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsCustomization OptionsCustomization { get; } = new OptionsCustomization();

        public int FocusedRowHandle
        {
            get => _focusedRowHandle;
            set
            {
                if (value < -1 || value >= _rows.Count) value = _rows.Count > 0 ? _rows.Count - 1 : -1;
                var table = GridControl?.Table;
                if (table != null && GridControl.MainView == this && value >= 0 && table.Columns.Count > 0 && table.CurrentCell?.RowIndex != value)
                {
                    _populating = true;
                    table.CurrentCell = table.Rows[value].Cells[0];
                    _populating = false;
                }
                SetFocus(value);
            }
        }

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;

        public object GetFocusedRow() => GetRow(_focusedRowHandle);

        void SetFocus(int handle)
        {
            if (_focusedRowHandle == handle) return;
            _focusedRowHandle = handle;
            FocusedRowChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnTableCurrentChanged()
        {
            if (!_populating && GridControl.Table.CurrentCell != null) SetFocus(GridControl.Table.CurrentCell.RowIndex);
        }

        /// <summary>Fills the grid's table with the data source's rows in this view's columns.</summary>
        internal void Populate()
        {
            var table = GridControl?.Table;
            if (table == null) return;
            var focused = GetFocusedRow();
            IEnumerable<object> rows = GridControl.Rows();
            IOrderedEnumerable<object> sorted = null;
            foreach (var info in SortInfo.Where(i => i.SortOrder != ColumnSortOrder.None))
            {
                Func<object, object> key = r => RepositoryItem.Member(r, info.Column.FieldName);
                bool ascending = info.SortOrder == ColumnSortOrder.Ascending;
                sorted = sorted == null
                    ? (ascending ? rows.OrderBy(key, Comparer<object>.Default) : rows.OrderByDescending(key, Comparer<object>.Default))
                    : (ascending ? sorted.ThenBy(key, Comparer<object>.Default) : sorted.ThenByDescending(key, Comparer<object>.Default));
            }
            _rows = (sorted ?? rows).ToList();

            _populating = true;
            var columns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            table.Rows.Clear();
            table.Columns.Clear();
            table.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            foreach (var column in columns)
            {
                var tableColumn = column.ColumnEdit?.CreateGridColumn() ?? new DataGridViewTextBoxColumn();
                tableColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : string.Empty;
                tableColumn.Width = column.Width;
                table.Columns.Add(tableColumn);
            }
            if (columns.Count > 0)
            {
                foreach (var row in _rows)
                    table.Rows.Add(columns.Select(c =>
                    {
                        var value = RepositoryItem.Member(row, c.FieldName);
                        return c.ColumnEdit == null ? value : c.ColumnEdit.GetGridValue(value);
                    }).ToArray());
            }
            _populating = false;
            _focusedRowHandle = -1;
            FocusedRowHandle = focused != null && _rows.Contains(focused) ? _rows.IndexOf(focused) : 0;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public partial class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }
    }
}
