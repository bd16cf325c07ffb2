/*
 * Adds users, email hosts, agencies and a folder, then pairs the grid of active users with an
 * editor of full User entities built from them, keyed by UID. Moving the grid's focus swaps the
 * editor's record, and a button swaps the grid between users and a one-item profile list. The
 * editor starts on the first user returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AdminLib.Users.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Entities;
using Proxies;

namespace AdminLib.Example
{
    static partial class Program
    {
        static TabPage UsersPage()
        {
            var data = ProxyManager.ThinDataServiceProxy;
            // These two cover the grayed and unchecked online states; the users seeded in Main
            // leave it null.
            data.Users.Add(new UsersView { UID = Guid.NewGuid(), DisplayName = "Carol Clark", IsActiveOnline = "2" });
            data.Users.Add(new UsersView { UID = Guid.NewGuid(), DisplayName = "Dan Dale", IsActiveOnline = "0" });
            data.EmailHosts.Add(new EmailHostsView { UID = Guid.NewGuid(), Host = "smtp.example.com", Port = 587 });
            // This host has a fixed UID rather than a new one.
            data.EmailHosts.Add(new EmailHostsView { UID = Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"), Host = "Microsoft 365", Port = 587 });
            data.Agencies.Add(new Agency { UID = Guid.NewGuid(), Name = "North Agency" });
            data.Agencies.Add(new Agency { UID = Guid.NewGuid(), Name = "South Agency" });
            data.FileFolders.Add(new FileFolder { UID = Guid.NewGuid(), Code = "C", Name = "Customers" });
            var users = data.GetUsers(true);
            // The login is the lower-cased first word of the display name: "Bob Brown" splits to
            // "Bob" and gives "bob"; a name with no space gives the whole name. ToDictionary
            // throws on duplicate UIDs.
            var entities = users.ToDictionary(u => u.UID, u => new User { UID = u.UID, Login = u.DisplayName.Split(' ')[0].ToLower(), DisplayName = u.DisplayName });
            var profiles = new List<ProfilesView> { new ProfilesView { UID = Guid.NewGuid(), DisplayName = "Administrators", IsRole = true } };

            var grid = new UserGridControl { Dock = DockStyle.Left, Width = 220, DataSource = users };
            // Throws if GetUsers returned no users.
            var editor = new UserEditControl { Dock = DockStyle.Fill, DataSource = entities[users[0].UID] };
            // Single throws unless exactly one GridControl is a direct child; BaseGridControl adds
            // one.
            var gridControl = grid.Controls.OfType<GridControl>().Single();
            ((ColumnView)gridControl.MainView).FocusedRowChanged += (s, e) =>
            {
                // Only acts while the grid shows users and a row is focused; the focused UID must
                // be in the dictionary or the lookup throws.
                if (grid.UserView && grid.UserSelected() != null) editor.DataSource = entities[grid.UserSelected().UID];
            };
            var switchButton = new Button { Text = "Users / Profiles", Dock = DockStyle.Bottom };
            // The cast to object gives both branches of the conditional one type.
            switchButton.Click += (s, e) => grid.DataSource = grid.IsUserViewDisplayed() ? (object)users : profiles;
            var left = new Panel { Dock = DockStyle.Left, Width = 220 };
            left.Controls.AddRange(new Control[] { grid, switchButton });
            var page = new TabPage("Users");
            // Added before the left panel so it docks last and fills the remaining space.
            page.Controls.AddRange(new Control[] { editor, left });
            return page;
        }
    }
}
