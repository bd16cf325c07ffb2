using System.Drawing;
using System.Windows.Forms;

namespace AdminLib.Users.Forms {
    /// <summary>
    /// This form shows the code that the user enters at
    /// the Microsoft sign-in page to connect an account.
    /// </summary>
    public class AuthenticationCodeForm : Form {
        private readonly TextBox codeTextBox = new TextBox {
            Dock = DockStyle.Top, ReadOnly = true, TextAlign = HorizontalAlignment.Center, Font = new Font(FontFamily.GenericMonospace, 16f)
        };

        public AuthenticationCodeForm() {
            var closeButton = new Button { Dock = DockStyle.Bottom, Text = "Close" };
            closeButton.Click += (s, e) => Close();
            Controls.AddRange(new Control[] {
                codeTextBox,
                new Label { Dock = DockStyle.Top, Height = 36, Text = "Open the Microsoft sign-in page in a browser and enter this code to connect the account:" },
                closeButton
            });
            ClientSize = new Size(380, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Microsoft Sign-in";
        }

        /// <summary>
        /// This method shows the code to enter.
        /// </summary>
        /// <param name="code">Sign-in code.</param>
        public void SetCode(string code) {
            codeTextBox.Text = code;
        }
    }
}
