using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
    public static class CustomControlMethods
    {
        /// <summary>Whether the control, or a parent of it, is hosted in a designer.</summary>
        public static bool IsDesignerHosted(this Control control)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return true;
            for (var c = control; c != null; c = c.Parent)
                if (c.Site != null && c.Site.DesignMode) return true;
            return false;
        }
    }
}
