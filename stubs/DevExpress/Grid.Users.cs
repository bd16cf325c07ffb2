// Stand-in for the DevExpress WinForms suite (no registry here serves it): the check editor that
// the user grid's online column shows, a three-state check box whose state its handlers decide.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles { Standard, UserDefined }

    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);

    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public QueryCheckStateByValueEventArgs(object value) { Value = value; }
        public object Value { get; }
        public CheckState CheckState { get; set; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;

        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public int ImageIndexChecked { get; set; } = -1;
        public int ImageIndexGrayed { get; set; } = -1;
        public ImageList Images { get; set; }

        protected internal override DataGridViewColumn CreateGridColumn() => new DataGridViewCheckBoxColumn { ThreeState = AllowGrayed };

        /// <summary>The state that QueryCheckStateByValue gives the value, else checked for true.</summary>
        protected internal override object GetGridValue(object value)
        {
            var e = new QueryCheckStateByValueEventArgs(value);
            QueryCheckStateByValue?.Invoke(this, e);
            if (e.Handled) return e.CheckState;
            return Equals(value, true) ? CheckState.Checked : value == null && AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }
    }
}
