/*
 * Exercises the action-setup controls and the folder browser form against shared test data. Each
 * test loads data through NewData or AddUsers, builds a control, calls SetUp or SetUpControl, then
 * reads the result back through GetDetails and ValidateControl. Inner editors are reached by
 * member name through Field, so a test can tick items or clear text as a user would. Refused
 * validation is checked in pairs: ValidateControl must return false, and the call made through
 * Modal must yield exactly the expected message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ActionsShared.Classes;
using AdminLib.Actions.Controls;
using AdminLib.Actions.Controls.Schedule_Types;
using AdminLib.Actions.Forms;
using CustomControls;
using DevExpress.XtraEditors;
using Entities;
using Entities.PolicyAlerts;
using Reports.Shared.Controls;
using Xunit;
using static AdminLib.Tests.TestSupport;

namespace AdminLib.Tests
{
    public class ActionsTests
    {
        /// <summary>
        /// Fresh Guids each run; tests compare users only against these values, so the actual
        /// values never matter.
        /// </summary>
        static readonly Guid Alice = Guid.NewGuid(), Bob = Guid.NewGuid(), Carl = Guid.NewGuid();

        /// <summary>
        /// Loads a new data set with three users out of name order, Carl inactive. The tests expect
        /// user lists to show only Alice and Bob, sorted by display name.
        /// </summary>
        static void AddUsers()
        {
            var data = NewData();
            data.Users.Add(new UsersView { UID = Bob, DisplayName = "Bob" });
            data.Users.Add(new UsersView { UID = Alice, DisplayName = "Alice" });
            data.Users.Add(new UsersView { UID = Carl, DisplayName = "Carl", Active = false });
        }

        [Fact]
        public void AlertTrigger_ListsTypesByDescriptionTicksSavedCodesAndValidates()
        {
            var data = NewData();
            data.ActivityNoteTypes.Add(new ActivityNoteType { Code = "R", Description = "Renewal" });
            data.ActivityNoteTypes.Add(new ActivityNoteType { Code = "C", Description = "Claim" });
            data.ActivityNoteTypes.Add(new ActivityNoteType { Code = "A", Description = "Audit" });
            using (var control = new AlertTriggerControl())
            {
                // Worked case: the list is sorted by description (Audit, Claim, Renewal), so the
                // saved R ticks Renewal. The saved X matches no type and is expected to be
                // dropped.
                control.SetUpControl(new TriggerDetails { ItemList = { "R", "X" } });
                var combo = Field<CustomCheckedComboBox>(control, "typeCustomCheckedComboBox");

                Assert.Equal(new[] { "Audit", "Claim", "Renewal" }, combo.Properties.Items.Select(i => i.Description));
                // Ticking index 0 (Audit) joins the saved Renewal. Codes come back in list order,
                // A then R, with no X.
                combo.Properties.Items[0].CheckState = CheckState.Checked;
                Assert.Equal(new object[] { "A", "R" }, control.GetDetails().ItemList);
                Assert.True(control.ValidateControl());

                // An empty EditValue unticks everything, which is the case ValidateControl
                // refuses.
                combo.EditValue = "";
                bool valid = true;
                var said = Modal(() => valid = control.ValidateControl());
                Assert.False(valid);
                Assert.Equal(new[] { "Please select at least one alert type" }, said);
            }
        }

        [Fact]
        public void PolicyTransactionTrigger_NeverOffersPchAndValidates()
        {
            var data = NewData();
            data.AL3TransactionCodes.Add(new AL3CoverageCodesView { AL3CodeValue = "NBS", AL3CodeDescription = "New Business" });
            data.AL3TransactionCodes.Add(new AL3CoverageCodesView { AL3CodeValue = "PCH", AL3CodeDescription = "Policy Change" });
            data.AL3TransactionCodes.Add(new AL3CoverageCodesView { AL3CodeValue = "RWL", AL3CodeDescription = "Renewal" });
            using (var control = new PolicyTransactionTriggerControl())
            {
                // PCH is saved but never offered, so only RWL survives into the ticks, the details
                // and EditValue.
                control.SetUpControl(new TriggerDetails { ItemList = { "PCH", "RWL" } });
                var combo = Field<CustomCheckedComboBox>(control, "typeCustomCheckedComboBox");

                Assert.Equal(new[] { "NBS", "RWL" }, combo.Properties.Items.Select(i => i.Value));
                Assert.Equal(new object[] { "RWL" }, control.GetDetails().ItemList);
                Assert.Equal("RWL", combo.EditValue);

                // In the two-item list (NBS, RWL), index 1 is RWL; unticking it leaves nothing
                // chosen.
                combo.Properties.Items[1].CheckState = CheckState.Unchecked;
                bool valid = true;
                var said = Modal(() => valid = control.ValidateControl());
                Assert.False(valid);
                Assert.Equal(new[] { "Please select at least one transaction type" }, said);
            }
        }

        [Fact]
        public void AssignedUser_DialogMode_ListsRolesAndActiveUsersAndRestoresDetails()
        {
            AddUsers();
            using (var control = new AssignedUserControl())
            {
                int changes = 0;
                control.SelectionChanged += (s, e) => changes++;
                // Dialog mode with no details and Bob passed in. The role falls back to Customer
                // CSR and Bob is preselected, which raises SelectionChanged at least once.
                control.SetUp(null, true, false, Bob);
                var roles = Field<TrimComboBoxEdit>(control, "trimComboBoxEdit1");
                var users = Field<CustomCheckedComboBox>(control, "customCheckedComboBox1");

                Assert.Equal(new object[] { "Customer CSR", "Customer Producer", "Policy CSR", "Policy Producer(s)", "Specific Users" }, roles.Properties.Items);
                Assert.Equal(new[] { "Alice", "Bob" }, users.Properties.Items.Select(i => i.Description));
                Assert.Equal(new[] { Bob }, control.SelectedUserUids);
                Assert.True(changes > 0);
                var details = control.GetDetails();
                // SpecificUsers stays empty because the chosen role is Customer CSR, even though
                // Bob is ticked in the user list.
                Assert.True(details.CustomerCSR);
                Assert.Empty(details.SpecificUsers);
            }

            using (var control = new AssignedUserControl())
            {
                control.SetUp(new AssignedUserDetails { PolicyCSR = true }, true);
                Assert.True(control.GetDetails().PolicyCSR);
            }

            using (var control = new AssignedUserControl())
            {
                // Saved specific users select option index 4 and tick those users, here Alice
                // alone.
                control.SetUp(new AssignedUserDetails { SpecificUsers = { Alice } }, true);
                Assert.Equal(4, control.OptionIndex);
                Assert.Equal(new[] { Alice }, control.GetDetails().SpecificUsers);
                Assert.Equal(new[] { "Alice" }, control.SelectedUserItems.Select(i => i.Description));
            }
        }

        [Fact]
        public void AssignedUser_ValidateRefusesNoChoiceAndNoSpecificUser()
        {
            AddUsers();
            using (var control = new AssignedUserControl())
            {
                // Non-dialog mode with no details starts with no role chosen, so validation stops
                // on the role message.
                control.SetUp(null, false);
                var roles = Field<TrimComboBoxEdit>(control, "trimComboBoxEdit1");
                bool valid = true;
                Assert.Equal(new[] { "Please choose user option." }, Modal(() => valid = control.ValidateControl()));
                Assert.False(valid);

                // Index 4 in this mode reads Specific User, singular. With no user ticked,
                // validation moves on to the user message.
                roles.SelectedIndex = 4;
                Assert.Equal("Specific User", roles.Text);
                Assert.Equal(new[] { "Please choose user(s)." }, Modal(() => valid = control.ValidateControl()));
                Assert.False(valid);

                // One selected user is enough to pass, and it becomes the only specific user in
                // the details.
                control.SelectUser(Alice);
                Assert.True(control.ValidateControl());
                Assert.Equal(new[] { Alice }, control.GetDetails().SpecificUsers);
            }
        }

        [Fact]
        public void AssignedUser_SingleUserMode_TickingInTheDropDownUnticksTheOthers()
        {
            AddUsers();
            using (var form = new Form())
            using (var control = new AssignedUserControl())
            {
                form.Controls.Add(control);
                // The control sits in a shown form so ShowPopup can open the drop-down whose
                // checked list the test reaches below.
                form.Show();
                control.SetUp(null, false);
                var users = Field<CustomCheckedComboBox>(control, "customCheckedComboBox1");
                users.ShowPopup();
                // The list is found by walking the popup window: its PopupContainerControl first,
                // then that container's CheckedListBoxControl.
                var list = users.PopupWindow.Controls.OfType<PopupContainerControl>().First().Controls.OfType<CheckedListBoxControl>().First();

                // Alice is index 0 and Bob index 1. The expected result is that ticking Bob
                // unticks Alice, leaving Bob alone and EditValue holding his Guid as a string.
                list.SetItemChecked(0, true);
                list.SetItemChecked(1, true);
                users.ClosePopup();

                Assert.Equal(new[] { Bob }, control.SelectedUserUids);
                Assert.Equal(Bob.ToString(), users.EditValue);
            }
        }

        [Fact]
        public void AssignedUser_ListMode_LocksASingleUserAndRemovesOthers()
        {
            NewData();
            using (var control = new AssignedUserControl())
            {
                // List mode with a single item and option 4. The user is locked in and the combo
                // disabled; the uid is selected, yet SelectedUserItems stays empty.
                control.SetUp(new List<Item> { new Item("Zed", Carl) }, 4);
                var users = Field<CustomCheckedComboBox>(control, "customCheckedComboBox1");
                Assert.False(users.Enabled);
                Assert.Equal(new[] { Carl }, control.SelectedUserUids);
                Assert.Empty(control.SelectedUserItems);
                // A second SetUp replaces the locked user instead of adding to it.
                control.SetUp(new List<Item> { new Item("Amy", Alice) }, 4);
                Assert.Equal(new[] { Alice }, control.SelectedUserUids);
            }

            using (var control = new AssignedUserControl())
            {
                var items = new List<Item> { new Item("Carl", Carl), new Item("Alice", Alice), new Item("Bob", Bob) };
                // With several items the combo stays enabled and the saved Bob is ticked.
                control.SetUp(items, 4, new AssignedUserDetails { SpecificUsers = { Bob } });
                var users = Field<CustomCheckedComboBox>(control, "customCheckedComboBox1");
                Assert.True(users.Enabled);
                Assert.Equal(new[] { "Bob" }, control.SelectedUserItems.Select(i => i.Description));

                // After RemoveUsers the list is expected to hold just Alice and Bob, by name, with
                // Carl gone.
                control.RemoveUsers(new List<Guid> { Alice, Bob });
                Assert.Equal(new[] { "Alice", "Bob" }, users.Properties.Items.Select(i => i.Description));
            }
        }

        [Fact]
        public void PhoneNumber_OffersPhoneChoicesAndValidatesTheSpecificNumber()
        {
            using (var control = new PhoneNumberControl())
            {
                // No saved details leaves no option chosen, which validation refuses.
                control.SetUp(null);
                var options = Field<TrimComboBoxEdit>(control, "optionsTrimComboBoxEdit");
                var number = Field<TrimEdit>(control, "specificTrimEdit");
                Assert.Equal(new object[] { "Customer's Primary Phone", "Specific Phone" }, options.Properties.Items);
                bool valid = true;
                Assert.Equal(new[] { "Please choose user option." }, Modal(() => valid = control.ValidateControl()));
                Assert.False(valid);

                // A saved specific number picks that option and enables the number box.
                control.SetUp(new PhoneNumberDetails { SpecificPhone = "555-0100" });
                Assert.True(number.Enabled);
                Assert.Equal("555-0100", control.GetDetails().SpecificPhone);
                // Once the number is emptied, validation refuses again.
                number.Text = "";
                Assert.Equal(new[] { "Please enter an phone number." }, Modal(() => valid = control.ValidateControl()));
                Assert.False(valid);

                // The customer's phone option disables the box and passes validation without a
                // number.
                control.SetUp(new PhoneNumberDetails { CustomerPhone = true });
                Assert.False(number.Enabled);
                Assert.True(control.GetDetails().CustomerPhone);
                Assert.True(control.ValidateControl());
            }
        }

        [Fact]
        public void ReportSchedule_RoundTripsReportAndUsersAndReselectsOnShown()
        {
            AddUsers();
            var first = new ReportsView { UID = Guid.NewGuid(), Name = "Aging" };
            var second = new ReportsView { UID = Guid.NewGuid(), Name = "Production" };
            // Production is added before Aging. The null setup below still picks Aging, so the
            // report list does not keep insertion order.
            ProxyManager().Reports.AddRange(new[] { second, first });
            // Details travel as XML: SetUpControl reads this serialized ReportDetails and
            // GetDetails writes the same shape back.
            var xml = Common.Methods.SerializeObjectToXML(new ReportDetails { ReportUID = second.UID, UserDetails = new AssignedUserDetails { SpecificUsers = { Alice } } });
            using (var control = new ReportScheduleControl())
            {
                control.SetUpControl(xml);
                var back = Common.Methods.DeserializeXMLToObject<ReportDetails>(control.GetDetails());
                Assert.Equal(second.UID, back.ReportUID);
                Assert.Equal(new[] { Alice }, back.UserDetails.SpecificUsers);
                Assert.True(control.ValidateControl());

                var reports = Field<ReportSelectionControl>(control, "reportSelectionControl1");
                // ResetControl moves the report list to Aging. ControlShown is expected to put
                // back the report the control was set up with.
                reports.ResetControl(first.UID);
                control.ControlShown();
                Assert.Equal(second.UID, reports.SelectedReport.UID);
            }

            using (var control = new ReportScheduleControl())
            {
                // A null setup chooses no users, so validation stops on the user message.
                control.SetUpControl(null);
                bool valid = true;
                Assert.Equal(new[] { "Please choose user(s)." }, Modal(() => valid = control.ValidateControl()));
                Assert.False(valid);
                // With no saved report, the first listed one is chosen.
                Assert.Equal(first.UID, Common.Methods.DeserializeXMLToObject<ReportDetails>(control.GetDetails()).ReportUID);
            }
        }

        [Fact]
        public void RocketReferralSchedule_RoundTripsTimeDetails()
        {
            var details = new SpecificTimeDetails { Time = new DateTime(2026, 1, 1, 10, 30, 0), Days = { DayOfWeek.Monday, DayOfWeek.Friday } };
            using (var control = new RocketReferralScheduleControl())
            {
                control.SetUpControl(Common.Methods.SerializeObjectToXML(details));
                var back = Common.Methods.DeserializeXMLToObject<SpecificTimeDetails>(control.GetDetails());
                // Only the time of day is compared; the date part is not expected to survive the
                // round trip.
                Assert.Equal(details.Time.TimeOfDay, back.Time.TimeOfDay);
                Assert.Equal(details.Days, back.Days);
                Assert.True(control.ValidateControl());

                // An empty string leaves no day ticked, which validation refuses.
                control.SetUpControl("");
                bool valid = true;
                Assert.Equal(new[] { "Please select at least one day" }, Modal(() => valid = control.ValidateControl()));
                Assert.False(valid);
            }
        }

        [Fact]
        public void FolderBrowser_SelectingPutsThePathAndOkNeedsOne()
        {
            var root = new TreeNode(@"C:\");
            var data = root.Nodes.Add("Data");
            var other = root.Nodes.Add("Other");
            using (var form = new CustomFolderBrowserForm())
            {
                // The given path is kept when the form starts.
                form.SetupForm(new List<TreeNode> { root }, @"C:\Given");
                form.Show();
                var tree = Field<TreeView>(form, "folderTreeView");
                var ok = Field<OkCancelControl>(form, "okCancelControl1").Controls.OfType<Button>().First(b => b.Text == "OK");

                // Showing the tree selects its first node: that first selection is skipped.
                Assert.NotNull(tree.SelectedNode);
                Assert.Equal(@"C:\Given", form.Path);
                // Worked case: root text C:\ and node text Other join into C:\Other, with a single
                // separator.
                tree.SelectedNode = other;
                Assert.Equal(@"C:\Other", form.Path);

                // Emptying the path box makes OK show the message, leave DialogResult at None and
                // keep the form visible.
                Field<TrimEdit>(form, "pathTrimEdit").Text = "";
                Assert.Equal(new[] { "No path selected" }, Modal(() => ok.PerformClick()));
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.True(form.Visible);

                // Selecting a node refills the path, so OK now closes with DialogResult.OK.
                tree.SelectedNode = data;
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(@"C:\Data", form.Path);
            }

            using (var form = new CustomFolderBrowserForm())
            {
                // Null nodes and a null path still give a form whose Cancel button works.
                form.SetupForm(null, null);
                form.Show();
                Field<OkCancelControl>(form, "okCancelControl1").Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
        }

        /// <summary>
        /// Gives the data service proxy, used here to add reports directly.
        /// </summary>
        static Proxies.DataService ProxyManager() => Proxies.ProxyManager.ThinDataServiceProxy;
    }
}
