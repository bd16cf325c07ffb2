using System.ComponentModel;
using System.Windows.Forms;
using Entities;

namespace AdminLib.Users.Controls
{
    /// <summary>
    /// Shows the user's rater setups; a row added or deleted here is added to or deleted from them.
    /// </summary>
    public class RaterSetupAddDeleteGridControl : UserControl
    {
        private readonly DataGridView raterDataGridView = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = System.Drawing.SystemColors.Window
        };

        public RaterSetupAddDeleteGridControl()
        {
            Controls.Add(raterDataGridView);
        }

        public void SetUserRaters(User user)
        {
            raterDataGridView.DataSource = new BindingList<UserRater>(user.UserRaters);
        }
    }
}
