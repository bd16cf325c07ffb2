using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace CustomControls
{
    /// <summary>A desktop page: a user control whose commands are the items of its toolbar.</summary>
    public class BaseDesktopControl : XtraUserControl
    {
        protected readonly BarManager barManager = new BarManager();
        protected readonly Bar toolBar;

        public BaseDesktopControl()
        {
            toolBar = new Bar(barManager);
            barManager.Form = this;
        }
    }
}
