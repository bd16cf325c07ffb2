/*
 * Drives the RalsaTia desktop, which edits one stored rater setting named XanaR and the default
 * coverage for each line and state. Setup builds data with that setting and a current user, and
 * Add stores master coverages. Editing and Filtered host the desktop in a shown form, open its
 * coverage tab, press Edit, then choose a line and state and filter. Tests check what lands in the
 * data service: the rating states and lines saved when their drop-downs close, and the
 * DefaultValue flags Save changes. The setting, CSS and admin items open separate forms that tests
 * find through Application.OpenForms.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AdminLib.RalsaTia.Controls;
using AdminLib.RalsaTia.Forms;
using CustomControls;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Entities;
using Entities.Quotes;
using Proxies;
using SystemShared;
using Xunit;
using static AdminLib.Tests.TestSupport;

namespace AdminLib.Tests
{
    public class RalsaTiaTests
    {
        /// <summary>
        /// Super user status depends on the current user's UID matching SuperUserUID. A fresh,
        /// unrelated Guid otherwise keeps the user from being super.
        /// </summary>
        static DataService Setup(string lobs = "PersonalAuto", bool superUser = false)
        {
            var data = NewData();
            // States and lines are stored as comma-and-space lists; the tests expect the same
            // format when the desktop saves them.
            data.RaterSettings.Add(new RaterSetting { Name = "XanaR", RalsaTiaRatingStates = "OH, TX", RalsaTiaLOBs = lobs, Url = "http://old", CSS = "a {}" });
            SystemGlobals.User = new User { UID = Guid.NewGuid() };
            SystemGlobals.SuperUserUID = superUser ? SystemGlobals.User.UID : Guid.NewGuid();
            return data;
        }

        /// <summary>
        /// Coverages default to line AUTOP, which the tests expect the PersonalAuto choice to show.
        /// A HOME coverage in the same state is expected to stay out of that view.
        /// </summary>
        static RalsaTiaMasterCoverage Add(DataService data, string state, string code, string display, bool isDefault = false, string line = "AUTOP")
        {
            var coverage = new RalsaTiaMasterCoverage { UID = Guid.NewGuid(), Line = line, State = state, Code = code, Display = display, DefaultValue = isDefault };
            data.RalsaTiaMasterCoverages.Add(coverage);
            return coverage;
        }

        static T F<T>(RalsaTiaDesktop desktop, string name) => Field<T>(desktop, name);

        static void Click(RalsaTiaDesktop desktop, string item) => F<BarItem>(desktop, item).PerformClick();

        /// <summary>Shows the desktop and opens its coverage tab for editing.</summary>
        static RalsaTiaDesktop Editing(Form form)
        {
            var desktop = new RalsaTiaDesktop();
            form.Controls.Add(desktop);
            form.Show();
            // The coverage tab is selected before Edit is clicked, so the editing controls tested
            // later are the coverage ones.
            F<TabbedControlGroup>(desktop, "ralsaTiaTabbedGroup").SelectedTabPage = F<LayoutControlGroup>(desktop, "coverageControlGroup");
            Click(desktop, "editButtonItem");
            return desktop;
        }

        /// <summary>Opens the coverage tab for editing, chooses the line and state and filters.</summary>
        static RalsaTiaDesktop Filtered(Form form, string line, string state)
        {
            var desktop = Editing(form);
            F<CustomLookUpEdit>(desktop, "selectedLOBLookUpEdit").EditValue = line;
            F<CustomLookUpEdit>(desktop, "selectedStateLookUpEdit").EditValue = state;
            F<CustomSimpleButton>(desktop, "filterButton").PerformClick();
            return desktop;
        }

        [Fact]
        public void Open_ListsStatesAndLinesTicksTheSettingAndChoosesASingleEntry()
        {
            Setup();
            using (var desktop = new RalsaTiaDesktop())
            {
                var states = F<CustomCheckedComboBox>(desktop, "ratingStateCheckedComboBox");
                var lines = F<CustomCheckedComboBox>(desktop, "insuranceLineCheckedComboBox");
                // 51 entries with Alabama first; the pseudo-values None, All, Other, US and PR
                // must not be listed.
                Assert.Equal(51, states.Properties.Items.Count);
                Assert.Equal("Alabama", states.Properties.Items[0].Description);
                Assert.DoesNotContain(states.Properties.Items, i => new[] { "None", "All", "Other", "US", "PR" }.Contains(i.Value));
                // Lines keep this fixed order rather than alphabetical, with descriptions spaced
                // (Personal Auto).
                Assert.Equal(new object[] { "PersonalAuto", "Homeowners", "DwellingFire", "CommercialAuto" }, lines.Properties.Items.Select(i => i.Value));
                Assert.Equal("Personal Auto", lines.Properties.Items[0].Description);
                Assert.Equal("OH, TX", states.EditValue);
                Assert.Equal("PersonalAuto", lines.EditValue);

                var state = F<CustomLookUpEdit>(desktop, "selectedStateLookUpEdit");
                // One saved line lets the line lookup pick it. Two saved states leave the state
                // lookup empty while still listing Ohio and Texas.
                Assert.Equal("PersonalAuto", F<CustomLookUpEdit>(desktop, "selectedLOBLookUpEdit").EditValue);
                Assert.Null(state.EditValue);
                Assert.Equal(new object[] { "Ohio", "Texas" }, new[] { 0, 1 }.Select(i => state.Properties.GetDataSourceValue("Description", i)));
                Assert.Equal(BarItemVisibility.Never, F<BarItem>(desktop, "telneniaUseOnlyButtonItem").Visibility);
            }

            // Setup is called again so the same user is now the super user, which makes the
            // restricted item visible.
            Setup(superUser: true);
            using (var desktop = new RalsaTiaDesktop())
                Assert.Equal(BarItemVisibility.Always, F<BarItem>(desktop, "telneniaUseOnlyButtonItem").Visibility);
        }

        [Fact]
        public void ClosingTheDropDown_SavesTheTicks_AndCancelGoesBackToTheSavedOnes()
        {
            var data = Setup();
            using (var desktop = new RalsaTiaDesktop())
            {
                var states = F<CustomCheckedComboBox>(desktop, "ratingStateCheckedComboBox");
                var lines = F<CustomCheckedComboBox>(desktop, "insuranceLineCheckedComboBox");
                // Ticking AL and then closing the drop-down is what saves; the tick alone is not
                // asserted to save.
                states.Properties.Items.First(i => Equals(i.Value, "AL")).CheckState = CheckState.Checked;
                states.ClosePopup();
                lines.Properties.Items.First(i => Equals(i.Value, "Homeowners")).CheckState = CheckState.Checked;
                lines.ClosePopup();

                var saved = data.GetRaterSettings("XanaR");
                // AL joins in list order, giving AL, OH, TX. Lines also keep list order,
                // PersonalAuto then Homeowners.
                Assert.Equal("AL, OH, TX", saved.RalsaTiaRatingStates);
                Assert.Equal("PersonalAuto, Homeowners", saved.RalsaTiaLOBs);
                Assert.Equal("AL, OH, TX", states.EditValue);
                // With two lines saved, the line lookup no longer has a single entry and is
                // cleared.
                Assert.Null(F<CustomLookUpEdit>(desktop, "selectedLOBLookUpEdit").EditValue);

                states.Properties.Items.First(i => Equals(i.Value, "WY")).CheckState = CheckState.Checked;
                // Closing with Cancel drops the WY tick, and both the editor and the stored
                // setting keep the last saved states.
                states.ClosePopup(PopupCloseMode.Cancel);
                Assert.Equal("AL, OH, TX", states.EditValue);
                Assert.Equal("AL, OH, TX", data.GetRaterSettings("XanaR").RalsaTiaRatingStates);
            }
        }

        [Fact]
        public void Edit_EnablesTheControls_AndCancelDisablesThem()
        {
            Setup();
            using (var desktop = new RalsaTiaDesktop())
            {
                // These four controls stay disabled until Edit is pressed.
                var controls = new Control[] { F<CustomCheckedComboBox>(desktop, "ratingStateCheckedComboBox"), F<CustomCheckedComboBox>(desktop, "insuranceLineCheckedComboBox"), F<CustomLookUpEdit>(desktop, "selectedStateLookUpEdit"), F<CustomSimpleButton>(desktop, "filterButton") };
                Assert.All(controls, c => Assert.False(c.Enabled));
                Click(desktop, "editButtonItem");
                Assert.All(controls, c => Assert.True(c.Enabled));
                Assert.True(F<BarItem>(desktop, "saveButtonItem").Enabled);
                Assert.False(F<BarItem>(desktop, "editButtonItem").Enabled);

                Click(desktop, "cancelButtonItem");
                Assert.All(controls, c => Assert.False(c.Enabled));
                Assert.True(F<BarItem>(desktop, "editButtonItem").Enabled);
            }
        }

        [Fact]
        public void Filter_ShowsTheStatesCoveragesWithTheirOptionsAndDefaults_AndAnotherLineNone()
        {
            var data = Setup("PersonalAuto, Homeowners");
            // Eight TX BI options with the third as default, and one HOME BI that PersonalAuto
            // must not list. Two COLL options have the first as default, and an OH PD is expected
            // to be hidden by the TX filter.
            var bi = Enumerable.Range(1, 8).Select(i => Add(data, "TX", "BI", "BI " + i, i == 3)).ToList();
            Add(data, "TX", "BI", "Home BI", line: "HOME");
            var coll = Add(data, "TX", "COLL", "Coll 500", true);
            Add(data, "TX", "COLL", "Coll 1000");
            Add(data, "OH", "PD", "PD 25");
            using (var form = new Form())
            {
                var desktop = Filtered(form, "PersonalAuto", "TX");
                var biEdit = F<CustomLookUpEdit>(desktop, "biLookUpEdit");
                var collEdit = F<CustomLookUpEdit>(desktop, "collLookUpEdit");
                Assert.Equal(LayoutVisibility.Always, F<LayoutControlItem>(desktop, "biLayoutControlItem").Visibility);
                Assert.Equal(LayoutVisibility.Always, F<LayoutControlItem>(desktop, "collLayoutControlItem").Visibility);
                Assert.Equal(LayoutVisibility.Never, F<LayoutControlItem>(desktop, "pdLayoutControlItem").Visibility);
                // Reads up to nine data-source rows and stops at the first null, so a ninth row
                // such as Home BI would make the lists differ.
                Assert.Equal(bi.Select(c => (object)c.UID), Enumerable.Range(0, 9).Select(i => biEdit.Properties.GetDataSourceValue("UID", i)).TakeWhile(v => v != null));
                // i == 3 marked the third option as default, which is bi[2].
                Assert.Equal(bi[2].UID, biEdit.EditValue);
                // Eight BI options are expected to give 7 drop-down rows, while two COLL options
                // give 2.
                Assert.Equal(7, biEdit.Properties.DropDownRows);
                Assert.Equal(2, collEdit.Properties.DropDownRows);
                Assert.Equal(coll.UID, collEdit.EditValue);
                Assert.Equal(new[] { "Display" }, biEdit.Properties.Columns.Where(c => c.Visible).Select(c => c.FieldName));

                // Filtering on Homeowners is expected to hide both personal auto groups.
                F<CustomLookUpEdit>(desktop, "selectedLOBLookUpEdit").EditValue = "Homeowners";
                F<CustomSimpleButton>(desktop, "filterButton").PerformClick();
                Assert.Equal(LayoutVisibility.Never, F<LayoutControlGroup>(desktop, "personalAutoPolicyGroup").Visibility);
                Assert.Equal(LayoutVisibility.Never, F<LayoutControlGroup>(desktop, "personalAutoVehicleGroup").Visibility);
            }
        }

        [Fact]
        public void Save_SendsTheNewDefaultAndUnsetsTheOld_LeavesUnchangedOnes_AndClosesEditing()
        {
            var data = Setup();
            // BI 1 is the old default and BI 2 the new one. Coll 500 is a default left untouched,
            // and UM 1 has no default before saving.
            var oldBi = Add(data, "TX", "BI", "BI 1", true);
            var newBi = Add(data, "TX", "BI", "BI 2");
            var coll = Add(data, "TX", "COLL", "Coll 500", true);
            var um = Add(data, "TX", "UM", "UM 1");
            using (var form = new Form())
            {
                var desktop = Filtered(form, "PersonalAuto", "TX");
                F<CustomLookUpEdit>(desktop, "biLookUpEdit").EditValue = newBi.UID;
                F<CustomLookUpEdit>(desktop, "umLookUpEdit").EditValue = um.UID;
                Click(desktop, "saveButtonItem");

                // Save sets the chosen BI, unsets the old BI, leaves COLL as it was and marks UM,
                // which had no default.
                Assert.True(newBi.DefaultValue);
                Assert.False(oldBi.DefaultValue);
                Assert.True(coll.DefaultValue);
                Assert.True(um.DefaultValue);
                // Saving also ends editing: lookups disabled, Edit back on, Save off.
                Assert.False(F<CustomLookUpEdit>(desktop, "biLookUpEdit").Enabled);
                Assert.False(F<CustomLookUpEdit>(desktop, "collLookUpEdit").Enabled);
                Assert.True(F<BarItem>(desktop, "editButtonItem").Enabled);
                Assert.False(F<BarItem>(desktop, "saveButtonItem").Enabled);
                // A second Edit must bring Save and Cancel back both visible and enabled.
                Click(desktop, "editButtonItem");
                Assert.All(new[] { "saveButtonItem", "cancelButtonItem" }, item =>
                    Assert.Equal((BarItemVisibility.Always, true), (F<BarItem>(desktop, item).Visibility, F<BarItem>(desktop, item).Enabled)));
            }
        }

        [Fact]
        public void SaveBeforeAnyFilter_SendsNothingAndClosesEditing()
        {
            var data = Setup();
            var bi = Add(data, "TX", "BI", "BI 1", true);
            using (var form = new Form())
            {
                var desktop = Editing(form);
                // Saving with no filter applied changes no default and still ends editing.
                Click(desktop, "saveButtonItem");
                Assert.True(bi.DefaultValue);
                Assert.False(F<CustomSimpleButton>(desktop, "filterButton").Enabled);
                Assert.True(F<BarItem>(desktop, "editButtonItem").Enabled);
            }
        }

        [Fact]
        public void Refilter_HidesWhatTheNewStateLacksAndSaveLeavesTheOldStatesDefaults()
        {
            var data = Setup();
            var txBi = Add(data, "TX", "BI", "TX BI", true);
            var ohPd = Add(data, "OH", "PD", "OH PD", true);
            var ohPd2 = Add(data, "OH", "PD", "OH PD 2");
            using (var form = new Form())
            {
                var desktop = Filtered(form, "PersonalAuto", "TX");
                // Refiltering from TX to OH is expected to hide the TX-only BI editor.
                F<CustomLookUpEdit>(desktop, "selectedStateLookUpEdit").EditValue = "OH";
                F<CustomSimpleButton>(desktop, "filterButton").PerformClick();
                Assert.Equal(LayoutVisibility.Never, F<LayoutControlItem>(desktop, "biLayoutControlItem").Visibility);
                // Only OH PD is changed before saving.
                F<CustomLookUpEdit>(desktop, "pdLookUpEdit").EditValue = ohPd2.UID;
                Click(desktop, "saveButtonItem");
                // The TX default stays set, although its editor was hidden by the refilter.
                Assert.True(txBi.DefaultValue);
                Assert.True(ohPd2.DefaultValue);
                Assert.False(ohPd.DefaultValue);
            }
        }

        [Fact]
        public void TheItems_OpenTheRaterForms_AndTheSettingAndCssFormsSave()
        {
            var data = Setup();
            using (var desktop = new RalsaTiaDesktop())
            {
                // The settings form opens with the stored Url, and OK is expected to save the
                // edited one.
                Click(desktop, "raterSettingsBarLargeButtonItem");
                var settings = Application.OpenForms.OfType<RalsaTiaRaterSettingForm>().Single();
                Assert.Equal("http://old", Field<TrimEdit>(settings, "urlTrimEdit").Text);
                Field<TrimEdit>(settings, "urlTrimEdit").Text = "http://new";
                Ok(settings);

                Click(desktop, "cssBarLargeButtonItem");
                var css = Application.OpenForms.OfType<RalsaTiaCSSEditForm>().Single();
                Assert.Equal("a {}", Field<TextBox>(css, "cssTextBox").Text);
                Field<TextBox>(css, "cssTextBox").Text = "b {}";
                Ok(css);

                Assert.Equal("http://new", data.GetRaterSettings("XanaR").Url);
                Assert.Equal("b {}", data.GetRaterSettings("XanaR").CSS);
                // OK closes the CSS form, so none remains open.
                Assert.Empty(Application.OpenForms.OfType<RalsaTiaCSSEditForm>());

                Click(desktop, "itcAdminBarLargeButtonItem");
                var admin = Application.OpenForms.OfType<Raters.Forms.RalsaTiaForm>().Single();
                // Closing the admin form removes it from Application.OpenForms, where the Single
                // lookups expect exactly one form of each type.
                admin.Close();
            }
        }

        [Fact]
        public void WithNoStoredSetting_OpensWithNothingTicked_AndTheSettingFormStoresIt()
        {
            var data = Setup();
            // With no stored setting the desktop has nothing to tick.
            data.RaterSettings.Clear();
            using (var desktop = new RalsaTiaDesktop())
            {
                // Convert.ToString turns a null EditValue into an empty string, so null and empty
                // both pass.
                Assert.Equal("", Convert.ToString(F<CustomCheckedComboBox>(desktop, "ratingStateCheckedComboBox").EditValue));
                Click(desktop, "raterSettingsBarLargeButtonItem");
                var settings = Application.OpenForms.OfType<RalsaTiaRaterSettingForm>().Single();
                Field<TrimEdit>(settings, "urlTrimEdit").Text = "http://new";
                Ok(settings);
                // OK on the settings form is expected to create the XanaR setting with the new
                // Url.
                Assert.Equal("http://new", data.RaterSettings.Single(s => s.Name == "XanaR").Url);
            }
        }

        /// <summary>
        /// Finds the OK button by its text inside the form's OkCancelControl and clicks it.
        /// </summary>
        static void Ok(Form form) => Field<OkCancelControl>(form, "okCancelControl1").Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
    }
}
