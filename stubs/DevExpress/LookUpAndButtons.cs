// Stand-in for the DevExpress WinForms suite (no registry here serves it): the look-up editor,
// the button, the style controller and appearances that the project's files call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Keeps the appearances that editors take; the stand-in's editors keep their own look.</summary>
    public partial class StyleController : Component, ISupportInitialize, IStyleController
    {
        public StyleController() { }
        public StyleController(IContainer container) { container.Add(this); }

        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject AppearanceFocused { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject AppearanceReadOnly { get; } = new Utils.AppearanceObject();

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A user control with an appearance.</summary>
    public partial class XtraUserControl : UserControl
    {
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
    }

    public partial class SimpleButton : Button { }

    /// <summary>
    /// Shows the DisplayMember of each row of its data source and keeps, as EditValue, the
    /// ValueMember of the row chosen.
    /// </summary>
    public partial class LookUpEdit : BaseEdit
    {
        readonly ComboBox _box = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        bool _syncing;

        public LookUpEdit()
        {
            Controls.Add(_box);
            _box.DropDown += (s, e) => SyncBox();
            _box.SelectedIndexChanged += (s, e) =>
            {
                if (_syncing) return;
                var rows = Properties.Rows();
                EditValue = _box.SelectedIndex < 0 || _box.SelectedIndex >= rows.Count ? null : Properties.ValueOf(rows[_box.SelectedIndex]);
            };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        public override string Text
        {
            get => Convert.ToString(Properties.DisplayOf(Properties.GetDataSourceRowByKeyValue(EditValue))) ?? string.Empty;
            set { }
        }

        protected override void OnEditValueChanged()
        {
            SyncBox();
            base.OnEditValueChanged();
        }

        void SyncBox()
        {
            _syncing = true;
            var rows = Properties.Rows();
            _box.Items.Clear();
            _box.Items.AddRange(rows.Select(r => (object)(Convert.ToString(Properties.DisplayOf(r)) ?? string.Empty)).ToArray());
            _box.SelectedIndex = rows.FindIndex(r => Equals(Properties.ValueOf(r), EditValue));
            _syncing = false;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public int DropDownRows { get; set; } = 7;
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

        internal List<object> Rows() => (DataSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();

        internal object ValueOf(object row) => Member(row, ValueMember);
        internal object DisplayOf(object row) => Member(row, DisplayMember);

        /// <summary>The data-source row whose ValueMember equals the value.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue) =>
            keyValue == null ? null : Rows().FirstOrDefault(r => Equals(ValueOf(r), keyValue));

        /// <summary>The value of a field in the row at that index.</summary>
        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = Rows();
            return rowIndex >= 0 && rowIndex < rows.Count ? Member(rows[rowIndex], fieldName) : null;
        }

        /// <summary>Takes the data source as it stands now.</summary>
        public void ForceInitialize() { }

        /// <summary>Makes a column for each field of the data source's rows.</summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            var first = Rows().FirstOrDefault();
            if (first == null) return;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(first))
                Columns.Add(new LookUpColumnInfo(property.Name));
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; }
        public bool Visible { get; set; } = true;
    }

    public class LookUpColumnInfoCollection : NotifyingCollection<LookUpColumnInfo> { }
}
