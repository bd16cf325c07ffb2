/*
 * A fixed-size modal dialog that collects a new password, typed twice when confirm is true. OK
 * checks the input and sets DialogResult to OK only when it passes, which closes the dialog;
 * Cancel closes it through its DialogResult. The caller reads NewPassword after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AdminLib.Password
{
    /// <summary>
    /// Asks for a user's new password, typed twice when it is to be confirmed.
    /// </summary>
    public class PasswordPrompt : Form
    {
        private readonly Guid _userUID;
        /// <summary>
        /// Decides whether the second box is shown and compared.
        /// </summary>
        private readonly bool _confirm;
        /// <summary>
        /// UseSystemPasswordChar masks the typed characters.
        /// </summary>
        private readonly TextBox newPasswordTextBox = new TextBox { Location = new Point(130, 12), Width = 180, UseSystemPasswordChar = true };
        private readonly TextBox confirmPasswordTextBox = new TextBox { Location = new Point(130, 40), Width = 180, UseSystemPasswordChar = true };

        /// <param name="userUID">The user whose password is changed.</param>
        /// <param name="confirm">Whether the password is typed a second time to confirm it.</param>
        public PasswordPrompt(Guid userUID, bool confirm)
        {
            _userUID = userUID;
            _confirm = confirm;
            var okButton = new Button { Location = new Point(154, 72), Text = "OK" };
            // With a DialogResult set, clicking Cancel closes the modal dialog without a handler.
            var cancelButton = new Button { Location = new Point(235, 72), Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so the handler decides whether the dialog closes.
            okButton.Click += okButton_Click;
            Controls.AddRange(new Control[] {
                new Label { Location = new Point(12, 15), AutoSize = true, Text = "New password:" }, newPasswordTextBox,
                new Label { Location = new Point(12, 43), AutoSize = true, Text = "Confirm password:", Visible = confirm }, confirmPasswordTextBox,
                okButton, cancelButton });
            // Kept in step with the confirm label's visibility.
            confirmPasswordTextBox.Visible = confirm;
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(322, 106);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Change Password";
        }

        /// <summary>The password typed.</summary>
        public string NewPassword => newPasswordTextBox.Text;

        private void okButton_Click(object sender, EventArgs e)
        {
            // An empty password is refused first; then, only when confirming, the two entries must
            // match exactly, with case ("abc" and "ABC" differ). Without confirm the second box is
            // ignored.
            if (NewPassword.Length == 0)
                MessageBox.Show("Enter the new password.");
            else if (_confirm && NewPassword != confirmPasswordTextBox.Text)
                MessageBox.Show("The passwords do not match.");
            else
                DialogResult = DialogResult.OK;
        }
    }
}
