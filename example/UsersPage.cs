using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AdminLib.Users.Controls;
using AdminLib.Users.Forms;
using Entities;
using Proxies;

namespace AdminLib.Example
{
    static partial class Program
    {
        static TabPage UsersPage()
        {
            var data = ProxyManager.ThinDataServiceProxy;
            data.Users.Add(new UsersView { UID = Guid.NewGuid(), DisplayName = "Carol Clark", IsActiveOnline = "2" });
            data.Users.Add(new UsersView { UID = Guid.NewGuid(), DisplayName = "Dan Dale", IsActiveOnline = "0" });
            var users = data.GetUsers(true);
            var profiles = new List<ProfilesView> { new ProfilesView { UID = Guid.NewGuid(), DisplayName = "Administrators", IsRole = true } };

            var grid = new UserGridControl { Dock = DockStyle.Left, Width = 250, DataSource = users };
            var switchButton = new Button { Text = "Users / Profiles", Dock = DockStyle.Top };
            switchButton.Click += (s, e) => grid.DataSource = grid.IsUserViewDisplayed() ? (object)users : profiles;
            var photoButton = new Button { Text = "Photo...", Dock = DockStyle.Top };
            photoButton.Click += (s, e) =>
            {
                using (var form = new ImageSelectionForm(new User(), ImageField.Photo, 120, 160)) form.ShowDialog();
            };
            var page = new TabPage("Users");
            page.Controls.AddRange(new Control[] { photoButton, switchButton, grid });
            return page;
        }
    }
}
