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
