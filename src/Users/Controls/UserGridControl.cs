using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using Entities;

namespace AdminLib.Users.Controls {
    /// <summary>
    /// This class provides a grid control containing records
    /// for users and profiles.
    /// </summary>
    public partial class UserGridControl : CustomControls.BaseGridControl {
        /// <summary>
        /// This property indicates if the User or Profile View
        /// option is to be displayed.
        /// </summary>
        public bool UserView { get; set; }

        /// <summary>
        /// Default class constructor
        /// </summary>
        public UserGridControl() {
            InitializeComponent();

            // Default view is Users...
            UserView = true;

            repositoryItemCheckEdit1.QueryCheckStateByValue += RepositoryItemCheckEdit1_QueryCheckStateByValue;
        }

        /// <summary>
        /// Maps the stored online state to the check box: null and "1" show checked (image 0), "0"
        /// unchecked, "2" indeterminate (grayed image 1). Any other value leaves CheckState as the
        /// event supplied it.
        /// </summary>
        private void RepositoryItemCheckEdit1_QueryCheckStateByValue(object sender, QueryCheckStateByValueEventArgs e) {
            if (e.Value == null)
                e.CheckState = CheckState.Checked;
            else
            {
                switch (e.Value.ToString())
                {
                    case "1":
                        e.CheckState = CheckState.Checked;
                        break;
                    case "0":
                        e.CheckState = CheckState.Unchecked;
                        break;
                    case "2":
                        e.CheckState = CheckState.Indeterminate;
                        break;
                }
            }
            // Marks the event handled so the editor shows the state set here instead of its own
            // value comparison.
            e.Handled = true;
        }

        /// <summary>
        /// This method returns the current selected user if any.
        /// </summary>
        /// <returns>
        /// User record corresponding to the currently selected user.
        /// </returns>
        public UsersView UserSelected() {
            return Selected<UsersView>();
        }

        /// <summary>
        /// This method returns the current selected profile if any.
        /// </summary>
        /// <returns>
        /// Profile record corresponding to the currently selected profile.
        /// </returns>
        public ProfilesView ProfileSelected() {
            return Selected<ProfilesView>();
        }

        /// <summary>
        /// This method returns the GUID associated with the 
        /// current selection.
        /// </summary>
        /// <returns>GUID value.</returns>
        public override Guid SelectedUID() {
            // Relies on UserView matching the displayed view, which IsUserViewDisplayed keeps in
            // step with MainView.
            return UserView ? UserSelected().UID : ProfileSelected().UID;
        }

        /// <summary>
        /// This method switches the display from
        /// Users view to Profile view and vice versa.
        /// </summary>
        /// <returns>An indicator whether users view is visible.</returns>
        public bool IsUserViewDisplayed() {
            // Every call flips the view, so calling it only to ask which view is shown also
            // switches the display.
            if (gridControl.MainView == gridView) {
                // Toggle to Profile View
                UserView = false;
                gridControl.MainView = profileView;
            }
            else {
                // Toggle to Users View
                UserView = true;
                gridControl.MainView = gridView;
            }
            return gridControl.MainView == gridView;
        }
    }
}
