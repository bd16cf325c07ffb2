using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CustomControls
{
    public partial class CustomCheckEdit : CheckEdit { }

    public partial class CustomLabel : Label { }

    public partial class TrimEdit
    {
        ErrorProvider _errorProvider;

        public bool ReadOnly
        {
            get => Properties.ReadOnly;
            set => Properties.ReadOnly = value;
        }

        /// <summary>The error shown beside the edit; empty for none.</summary>
        public string ErrorText
        {
            get => _errorProvider?.GetError(this) ?? string.Empty;
            set => (_errorProvider ?? (_errorProvider = new ErrorProvider())).SetError(this, value);
        }
    }

    public static partial class Constants
    {
        public static class AppearanceFonts
        {
            public static readonly Font SystemBold = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        }
    }

    /// <summary>
    /// A control that edits the record in DataSource through the bindings of bindingSource.
    /// </summary>
    public class BaseDataContainerControl : UserControl
    {
        protected BindingSource bindingSource = new BindingSource();

        /// <summary>The record edited; assigning it shows it in the bound edits, then calls OnDataSourceAssigned.</summary>
        public object DataSource
        {
            get => bindingSource.DataSource;
            set
            {
                bindingSource.DataSource = value;
                OnDataSourceAssigned(this, EventArgs.Empty);
            }
        }

        /// <summary>Called once the record is assigned and the bindings show it.</summary>
        protected virtual void OnDataSourceAssigned(object sender, EventArgs e) { }

        /// <summary>Ends the edit of the record; false when it is not valid.</summary>
        public virtual bool ValidateData()
        {
            bindingSource.EndEdit();
            return true;
        }
    }
}
