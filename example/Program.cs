/*
 * Main seeds the data-service proxy with users, activity note types, AL3 transaction codes and a
 * report, then builds a tab control from four page builders declared across the partial Program
 * files and runs it in one form. Each page builder also adds its own records to the proxy before
 * creating its controls. The Actions page is the only one that gets an argument: the first seeded
 * user, whose UID sets up the assigned-user control.
 */
using System;
using System.Windows.Forms;
using ActionsShared.Classes;
using AdminLib.Actions.Controls;
using AdminLib.Actions.Controls.Schedule_Types;
using Entities;
using Entities.PolicyAlerts;
using Proxies;

namespace AdminLib.Example
{
    /// <summary>Fills the data-service stand-in with a few records and shows the library's controls, a tab per area.</summary>
    static partial class Program
    {
        /// <summary>
        /// Windows Forms expects its UI thread to run in a single-threaded apartment; clipboard and
        /// common dialogs depend on it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any control is created, or the controls keep the classic look.
            Application.EnableVisualStyles();
            var data = ProxyManager.ThinDataServiceProxy;
            // Kept in a variable because ActionsPage needs this user's UID.
            var alice = new UsersView { UID = Guid.NewGuid(), DisplayName = "Alice Adams" };
            data.Users.AddRange(new[] { alice, new UsersView { UID = Guid.NewGuid(), DisplayName = "Bob Brown" } });
            data.ActivityNoteTypes.Add(new ActivityNoteType { Code = "CLM", Description = "Claim" });
            data.ActivityNoteTypes.Add(new ActivityNoteType { Code = "REN", Description = "Renewal" });
            data.AL3TransactionCodes.Add(new AL3CoverageCodesView { AL3CodeValue = "NBS", AL3CodeDescription = "New Business" });
            data.AL3TransactionCodes.Add(new AL3CoverageCodesView { AL3CodeValue = "RWL", AL3CodeDescription = "Renewal" });
            data.Reports.Add(new ReportsView { UID = Guid.NewGuid(), Name = "Production" });

            var tabs = new TabControl { Dock = DockStyle.Fill };
            // Tabs appear in the order they are added here.
            tabs.TabPages.Add(ActionsPage(alice));
            tabs.TabPages.Add(StampsPage());
            tabs.TabPages.Add(RalsaTiaPage());
            tabs.TabPages.Add(UsersPage());
            var form = new Form { Text = "AdminLib example", Width = 900, Height = 650 };
            form.Controls.Add(tabs);
            // Blocks until the form closes, running the message loop meanwhile.
            Application.Run(form);
        }

        /// <summary>
        /// Creates each action control, sets it up with sample details, and stacks all six in one
        /// scrolling flow panel.
        /// </summary>
        static TabPage ActionsPage(UsersView user)
        {
            var alert = new AlertTriggerControl();
            // The item list starts with "CLM", the code of the Claim note type seeded in Main.
            alert.SetUpControl(new TriggerDetails { ItemList = { "CLM" } });
            var transaction = new PolicyTransactionTriggerControl();
            // Empty details: the item list has no codes.
            transaction.SetUpControl(new TriggerDetails());
            var assigned = new AssignedUserControl();
            // Passes the UID of the user handed to the page.
            assigned.SetUp(null, true, false, user.UID);
            var phone = new PhoneNumberControl();
            // CustomerPhone is set and SpecificPhone stays null.
            phone.SetUp(new PhoneNumberDetails { CustomerPhone = true });
            var report = new ReportScheduleControl();
            report.SetUpControl(null);
            var rocket = new RocketReferralScheduleControl();
            rocket.SetUpControl(null);
            var page = new TabPage("Actions");
            // AutoScroll lets the panel scroll when the six controls overflow the page.
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            flow.Controls.AddRange(new Control[] { alert, transaction, assigned, phone, report, rocket });
            page.Controls.Add(flow);
            return page;
        }
    }
}
