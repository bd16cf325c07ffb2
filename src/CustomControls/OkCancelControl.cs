/*
 * Two right-docked buttons that re-raise their clicks as OkClick and CancelClick, with this
 * control as sender.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>An OK and a Cancel button that raise OkClick and CancelClick.</summary>
    public class OkCancelControl : UserControl
    {
        public event EventHandler OkClick;
        public event EventHandler CancelClick;

        public OkCancelControl()
        {
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, Width = 75 };
            var ok = new Button { Text = "OK", Dock = DockStyle.Right, Width = 75 };
            ok.Click += (s, e) => OkClick?.Invoke(this, e);
            cancel.Click += (s, e) => CancelClick?.Invoke(this, e);
            // OK is added first and so docks first, at the far right, with Cancel to its left.
            Controls.Add(ok);
            Controls.Add(cancel);
            Height = 36;
        }
    }
}
