/*
 * A WinForms control for choosing who a scheduled item is assigned to. An upper option combo lists
 * role choices (customer or policy CSR/producer) followed by one "Specific User(s)" entry. A lower
 * checked combo lists users and is enabled only while that last entry is selected. One of two
 * SetUp overloads fills both lists and restores a saved AssignedUserDetails, and GetDetails and
 * ValidateControl read the result back. In single-select mode, the first popup of the user list
 * attaches a handler so that checking one user unchecks the rest. Both combos raise
 * SelectionChanged.
 */
using ActionsShared.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Entities;
using Proxies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AdminLib.Actions.Controls.Schedule_Types
{
    public partial class AssignedUserControl : UserControl
    {
        /// <summary>
        /// Starts in multi-select mode. Only SetUp switches it to single-select.
        /// </summary>
        public AssignedUserControl()
        {
            InitializeComponent();

            //set single choice as false
            _singleSelectUser = false;
            SkipSetup = false;
        }

        /// <summary>
        /// Returns the checked user UIDs even while the user combo is disabled. SelectedUserItems
        /// does not do this.
        /// </summary>
        public List<Guid> SelectedUserUids
        {
            get
            {
                // multiple selection
                List<Guid> uids = new List<Guid>();
                for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
                {
                    if (customCheckedComboBox1.Properties.Items[i].CheckState == CheckState.Checked)
                        uids.Add((Guid)customCheckedComboBox1.Properties.Items[i].Value);
                }
                return uids;
            }
        }

        /// <summary>
        /// Yields an empty list whenever the user combo is disabled. For example, after list SetUp
        /// with exactly one user, that user is checked but disabled, so nothing is returned here.
        /// </summary>
        public List<Item> SelectedUserItems
        {
            get
            {
                var users = new List<Item>();
                if (customCheckedComboBox1.Enabled)
                {
                    for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
                    {
                        if (customCheckedComboBox1.Properties.Items[i].CheckState == CheckState.Checked)
                        {
                            var user = new Item(customCheckedComboBox1.Properties.Items[i].Description, (Guid)customCheckedComboBox1.Properties.Items[i].Value);
                            users.Add(user);
                        }
                    }
                }

                return users;
            }
        }

        /// <summary>
        /// -1 while no option is selected.
        /// </summary>
        public int OptionIndex
        {
            get { return trimComboBoxEdit1.SelectedIndex; }
        }

        // For setting up from Assigned User Dialog
        public void SetUp(AssignedUserDetails details, bool allowMoreThanOne, bool onlySpecific = false, Guid? defaultUserUID = null)
        {
            // The four role entries come first, so the specific entry lands at index 4. With
            // onlySpecific it is the only entry, at index 0.
            if (!onlySpecific)
            {
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.CustCSR);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.CustProducer);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.PolicyCSR);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.PolicyProducers);
            }

            // Single mode uses the singular label and arms the popup hook. Multi mode selects
            // index 0 at once, which fires SelectedIndexChanged and leaves the user combo
            // disabled.
            if (!allowMoreThanOne)
            {
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.SpecificUser);
                _singleSelectUser = true;
            }
            else
            {
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.SpecificUsers);
                trimComboBoxEdit1.SelectedIndex = 0;
            }

            // Users load only once. Each item's Value is the UID and its Description is the
            // display name, sorted by name.
            if (customCheckedComboBox1.Properties.Items.Count <= 0)
            {
                foreach (UsersView user in ProxyManager.ThinDataServiceProxy.GetUsers(true).OrderBy(a => a.DisplayName).ToList())
                    customCheckedComboBox1.Properties.Items.Add(user.UID, user.DisplayName);
            }

            // A default UID that matches no user checks nothing.
            if (defaultUserUID.HasValue)
            {
                for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
                {
                    if ((Guid)customCheckedComboBox1.Properties.Items[i].Value == defaultUserUID)
                        customCheckedComboBox1.Properties.Items[i].CheckState = CheckState.Checked;
                }
            }

            // Returning here skips the lock at the end, so the option combo stays enabled even
            // with onlySpecific.
            if (details == null)
                return;

            // Saved UIDs that are not in the user list are ignored.
            foreach (var userUid in details.SpecificUsers)
            {
                for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
                {
                    if ((Guid)customCheckedComboBox1.Properties.Items[i].Value == userUid)
                        customCheckedComboBox1.Properties.Items[i].CheckState = CheckState.Checked;
                }
            }

            // The first true flag wins, from CustomerCSR down to PolicyProducers, and otherwise
            // the specific entry (4) is chosen. Each assignment fires SelectedIndexChanged, which
            // sets whether the user combo is enabled.
            if (onlySpecific || details.CustomerCSR)
                trimComboBoxEdit1.SelectedIndex = 0;
            else if (details.CustomerProducer)
                trimComboBoxEdit1.SelectedIndex = 1;
            else if (details.PolicyCSR)
                trimComboBoxEdit1.SelectedIndex = 2;
            else if (details.PolicyProducers)
                trimComboBoxEdit1.SelectedIndex = 3;
            else
                trimComboBoxEdit1.SelectedIndex = 4;

            // Stops the option from being changed when only specific users are allowed.
            trimComboBoxEdit1.Enabled = !onlySpecific;
        }

        // For setting up from Assigned User List
        public void SetUp(List<Item> userItems, int trimComboIndex, AssignedUserDetails details = null)
        {
            // The five entries are added once. This overload always offers the singular "Specific
            // User", so single-select is forced below.
            if (trimComboBoxEdit1.Properties.Items.Count <= 0)
            {
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.CustCSR);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.CustProducer);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.PolicyCSR);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.PolicyProducers);
                trimComboBoxEdit1.Properties.Items.Add(UserDropDown.SpecificUser);
            }

            this._singleSelectUser = true;
            trimComboBoxEdit1.SelectedIndex = trimComboIndex;
            trimComboBoxEdit1.Enabled = false;

            // The sorted list is rebuilt from Description. A lone user is checked up front, since
            // there is nothing to choose.
            if (userItems != null && userItems.Any())
            {
                // A repeated call replaces the earlier list.
                customCheckedComboBox1.Properties.Items.Clear();
                foreach (var user in userItems.OrderBy(u => u.Description))
                    customCheckedComboBox1.Properties.Items.Add((Guid)user.Value, user.Description);
                
                if (userItems.Count == 1)
                    customCheckedComboBox1.Properties.Items[0].CheckState = CheckState.Checked;
            }
            else
            {
                // A null or empty list leaves no users to pick.
                customCheckedComboBox1.Properties.Items.Clear();
            }

            // The user combo is enabled only with two or more users. For example, index 4 with one
            // user comes out disabled but checked.
            customCheckedComboBox1.Enabled = userItems != null && userItems.Count > 1;

            // set up the actual assigned users
            if (details == null)
                return;

            // Checks each saved user present in the supplied list.
            foreach (var userGuid in details.SpecificUsers)
            {
                for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
                {
                    if ((Guid)customCheckedComboBox1.Properties.Items[i].Value == userGuid)
                        customCheckedComboBox1.Properties.Items[i].CheckState = CheckState.Checked;
                }
            }

            // Same precedence as the other SetUp. These assignments fire the handler again, so the
            // user-count rule is reapplied afterwards.
            if (details.CustomerCSR)
                trimComboBoxEdit1.SelectedIndex = 0;
            else if (details.CustomerProducer)
                trimComboBoxEdit1.SelectedIndex = 1;
            else if (details.PolicyCSR)
                trimComboBoxEdit1.SelectedIndex = 2;
            else if (details.PolicyProducers)
                trimComboBoxEdit1.SelectedIndex = 3;
            else
                trimComboBoxEdit1.SelectedIndex = 4;

            customCheckedComboBox1.Enabled = userItems != null && userItems.Count > 1;
        }

        /// <summary>
        /// Checked users are gathered first. A role option then replaces them with a single flag.
        /// </summary>
        public AssignedUserDetails GetDetails()
        {
            AssignedUserDetails details = new AssignedUserDetails();

            // set up specific users in the details
            for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
            {
                if (customCheckedComboBox1.Properties.Items[i].CheckState == CheckState.Checked)
                    details.SpecificUsers.Add((Guid)customCheckedComboBox1.Properties.Items[i].Value);
            }

            // Both specific labels contain "Specific", so their checked users are kept. For index
            // -1 or 4 the switch matches no case and the users stay as well.
            if (!trimComboBoxEdit1.Text.Contains("Specific"))
            {
                switch (trimComboBoxEdit1.SelectedIndex)
                {
                    case 0:
                        details.CustomerCSR = true;
                        details.SpecificUsers.Clear();
                        break;
                    case 1:
                        details.CustomerProducer = true;
                        details.SpecificUsers.Clear();
                        break;
                    case 2:
                        details.PolicyCSR = true;
                        details.SpecificUsers.Clear();
                        break;
                    case 3:
                        details.PolicyProducers = true;
                        details.SpecificUsers.Clear();
                        break;
                }
            }

            return details;
        }

        #region nested class UserDropDown

        /// <summary>
        /// Each static property builds a throwaway instance and returns its text, so these act as
        /// string constants. ValidateControl compares against them, and GetDetails looks for
        /// "Specific" in them, so label changes must keep both working.
        /// </summary>
        private class UserDropDown
        {
            private UserDropDown(string value)
            {
                Value = value;
            }

            public string Value { get; set; }

            public static string CustCSR { get { return new UserDropDown("Customer CSR").Value; } }
            public static string CustProducer { get { return new UserDropDown("Customer Producer").Value; } }
            public static string PolicyCSR { get { return new UserDropDown("Policy CSR").Value; } }
            public static string PolicyProducers { get { return new UserDropDown("Policy Producer(s)").Value; } }
            public static string SpecificUser { get { return new UserDropDown("Specific User").Value; } }
            public static string SpecificUsers { get { return new UserDropDown("Specific Users").Value; } }
        }

        #endregion

        #region events

        /// <summary>
        /// Raised with the inner editor as sender, not this control.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        /// <summary>
        /// Adds a check without clearing the others.
        /// </summary>
        public void SelectUser(Guid userUID)
        {
            for (int i = 0; i < customCheckedComboBox1.Properties.Items.Count; i++)
            {
                if ((Guid)customCheckedComboBox1.Properties.Items[i].Value == userUID)
                    customCheckedComboBox1.Properties.Items[i].CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift items not yet visited. For example,
        /// removing index 3 of 5 leaves indices 0–2 intact for the next steps.
        /// </summary>
        public void RemoveUsers(List<Guid> usersToRemain)
        {
            for (int i = customCheckedComboBox1.Properties.Items.Count - 1; i >= 0; i--)
            {
                if (!usersToRemain.Contains((Guid)customCheckedComboBox1.Properties.Items[i].Value))
                    customCheckedComboBox1.Properties.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// On failure it shows a message, focuses the editor at fault and returns false. Specific
        /// entries need at least one checked user.
        /// </summary>
        public bool ValidateControl()
        {
            if (trimComboBoxEdit1.SelectedIndex < 0)
            {
                MessageBox.Show("Please choose user option.");
                this.ActiveControl = trimComboBoxEdit1;
                return false;
            }

            if (trimComboBoxEdit1.SelectedItem.ToString() == UserDropDown.SpecificUsers
                || trimComboBoxEdit1.SelectedItem.ToString() == UserDropDown.SpecificUser)
            {
                if (!customCheckedComboBox1.Properties.Items.GetCheckedValues().Any())
                {
                    MessageBox.Show("Please choose user(s).");
                    this.ActiveControl = customCheckedComboBox1;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True means the next popup must attach the single-check handler. It is cleared after
        /// attaching so the handler is added only once.
        /// </summary>
        private bool _singleSelectUser;

        private void trimComboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The last entry is the specific one in every layout SetUp builds, so only it enables
            // the user list.
            customCheckedComboBox1.Enabled = trimComboBoxEdit1.SelectedIndex == trimComboBoxEdit1.Properties.Items.Count - 1;

            if (SelectionChanged != null)
                SelectionChanged(sender, e);
        }

        /// <summary>
        /// The checked list lives inside the popup window. First throws if either container is
        /// missing.
        /// </summary>
        private void customCheckedComboBox1_Popup(object sender, EventArgs e)
        {
            if (_singleSelectUser)
            {
                var popup = sender as DevExpress.Utils.Win.IPopupControl;
                var checklist = popup.PopupWindow.Controls.OfType<PopupContainerControl>().First().Controls.OfType<CheckedListBoxControl>().First();
                checklist.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(list_ItemCheck);
                _singleSelectUser = false;
            }
        }

        /// <summary>
        /// Only a new check triggers clearing, so unchecking is left alone. For example, with items
        /// 1 and 3 checked, checking 5 unchecks 1 and 3.
        /// </summary>
        private void list_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (e.State == CheckState.Checked)
            {
                var list = sender as CheckedListBoxControl;
                var itemsToUncheck = new List<CheckedListBoxItem>();
                // Collected first so CheckedIndices is not changed while it is enumerated. The
                // index guard spares the new item whether or not it is already listed.
                foreach (int i in list.CheckedIndices)
                {
                    if (i != e.Index)
                        itemsToUncheck.Add(list.Items[i]);
                }

                foreach (var item in itemsToUncheck)
                {
                    item.CheckState = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Forwards each change to the checked users so that listeners can refresh.
        /// </summary>
        private void customCheckedComboBox1_EditValueChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(sender, e);
        }

        /// <summary>
        /// The constructor starts it at false.
        /// </summary>
        public bool SkipSetup { get; set; }
    }
}
