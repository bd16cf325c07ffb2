// Stand-in for the DevExpress WinForms suite (see Editors.cs): a checked combo whose items come from
// its Properties.DataSource, each row's DisplayMember shown and its ValueMember kept.
using System;
using System.Collections;
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class CheckedComboBoxEdit
    {
        /// <summary>Takes the items from the data source when it is new, then ticks the values that the text lists.</summary>
        public void SetEditValue(object value)
        {
            Properties.LoadDataSource();
            EditValue = value;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckedComboBoxEdit
    {
        object _loaded;

        public object DataSource { get; set; }

        internal void LoadDataSource()
        {
            if (DataSource == null || DataSource == _loaded) return;
            _loaded = DataSource;
            Items.Clear();
            Items.AddRange(((IEnumerable)DataSource).Cast<object>().Select(r => new CheckedListBoxItem(Member(r, ValueMember), Convert.ToString(Member(r, DisplayMember)))));
        }
    }
}
