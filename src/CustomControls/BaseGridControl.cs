using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace CustomControls
{
    /// <summary>
    /// A grid bound through bindingSource; subclasses add the columns of their records to gridView.
    /// </summary>
    public class BaseGridControl : UserControl
    {
        protected BindingSource bindingSource;
        protected GridControl gridControl;
        protected GridView gridView;

        public BaseGridControl()
        {
            bindingSource = new BindingSource();
            gridControl = new GridControl { Dock = DockStyle.Fill, Name = "gridControl" };
            gridView = new GridView(gridControl) { Name = "gridView" };
            gridControl.MainView = gridView;
            gridControl.DataSource = bindingSource;
            Controls.Add(gridControl);
        }

        /// <summary>The records that the grid shows.</summary>
        public object DataSource
        {
            get => bindingSource.DataSource;
            set => bindingSource.DataSource = value;
        }

        /// <summary>The focused record of the view shown, or null.</summary>
        public T Selected<T>() where T : class => (gridControl.MainView as ColumnView)?.GetFocusedRow() as T;

        public virtual Guid SelectedUID() => Guid.Empty;
    }
}
