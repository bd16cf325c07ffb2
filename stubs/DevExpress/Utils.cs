// Stand-in for the DevExpress WinForms suite (no registry here serves it): the utility types
// that the project's files call, built on System.Windows.Forms.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public enum Locations { Default, Top, Bottom, Left, Right }
}

namespace DevExpress.Utils.Win
{
    /// <summary>An editor that shows a drop-down window.</summary>
    public interface IPopupControl
    {
        Form PopupWindow { get; }
    }
}
