using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace CustomControls
{
    /// <summary>A text edit whose value drops leading and trailing white space.</summary>
    public partial class TrimEdit : TextEdit
    {
        protected override object ParseText(string text) => text?.Trim();
    }

    public partial class TrimComboBoxEdit : ComboBoxEdit { }

    public partial class CustomCheckedComboBox : CheckedComboBoxEdit { }

    public partial class CustomLayoutControl : LayoutControl { }
}

namespace CustomControls
{
    public partial class CustomSimpleButton : DevExpress.XtraEditors.SimpleButton { }

    /// <summary>A look-up edit that also gives the data-source row of its EditValue.</summary>
    public partial class CustomLookUpEdit : DevExpress.XtraEditors.LookUpEdit
    {
        public object SelectedItem => Properties.GetDataSourceRowByKeyValue(EditValue);
    }
}
