/*
 * Runs an admin panel for one rater's settings. Two checked combos choose the rating states and
 * insurance lines; the choices are written into a RaterSetting and saved through
 * ThinDataServiceProxy, and the saved choices feed single-value lookups for the working state and
 * line. The constructor loads the settings and fills both combos, each combo close-up saves and
 * reloads only its own half through RetrieveDataSource, and CheckDataSource preselects a lookup
 * that holds exactly one entry. DisplayControlItems fills one coverage group's lookups with master
 * coverage options for a line and state, and records each preselected default in
 * OrigDefaultCoverage.
 */
namespace AdminLib.RalsaTia.Controls
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;
    using AdminLib.Shared;
    using CustomControls;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using Entities;
    using Entities.Quotes;
    using IMSGlyphs;
    using Proxies;
    using Raters.Classes;
    using SystemShared;
    using TurboRater;
    using TurboRater.Insurance;

    #endregion

    public partial class RalsaTiaDesktop : BaseDesktopControl
    {
        #region Fields

        /// <summary>
        /// Each coverage has a lookup edit, a binding source and a layout item that share a name
        /// prefix. DisplayControlItems does not use these names: it finds the matching source and
        /// edit through dictionaries keyed by the layout item's Tag.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CustomLayoutControl customLayoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private BarButtonItem editBarButtonItem1;
        private BarButtonItem saveBarButtonItem2;
        private BarButtonItem cancelBarButtonItem3;
        private BarButtonItem editBarButtonItem;
        private CustomCheckedComboBox ratingStateCheckedComboBox;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem2;
        private CustomCheckedComboBox insuranceLineCheckedComboBox;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem1;
        private BarButtonItem barButtonItem1;
        private CustomLookUpEdit selectedLOBLookUpEdit;
        private CustomLookUpEdit selectedStateLookUpEdit;
        private BindingSource selectedLOBBindingSource;
        private BindingSource selectedStateBindingSource;
        private CustomLookUpEdit undpdLookUpEdit;
        private CustomLookUpEdit pipLookUpEdit;
        private CustomLookUpEdit umpdLookUpEdit;
        private CustomLookUpEdit undumLookUpEdit;
        private CustomLookUpEdit medpmLookUpEdit;
        private CustomLookUpEdit adbLookUpEdit;
        private CustomLookUpEdit umLookUpEdit;
        private CustomLookUpEdit pdLookUpEdit;
        private CustomLookUpEdit biLookUpEdit;
        private CustomLookUpEdit pipgLookUpEdit;
        private CustomLookUpEdit pipmedexLookUpEdit;
        private CustomLookUpEdit pipobelLookUpEdit;
        private CustomLookUpEdit pippLookUpEdit;
        private CustomLookUpEdit pipvtLookUpEdit;
        private CustomLookUpEdit ppiLookUpEdit;
        private CustomLookUpEdit pipdiLookUpEdit;
        private CustomLookUpEdit medexLookUpEdit;
        private CustomLookUpEdit milliLookUpEdit;
        private CustomLookUpEdit optbiLookUpEdit;
        private CustomLookUpEdit fpbLookUpEdit;
        private CustomLookUpEdit tortLookUpEdit;
        private CustomLookUpEdit addgLookUpEdit;
        private CustomLookUpEdit pipppoLookUpEdit;
        private CustomLookUpEdit cfpbLookUpEdit;
        private CustomLookUpEdit exmedLookUpEdit;
        private CustomLookUpEdit apipLookUpEdit;
        private CustomLookUpEdit cwaivLookUpEdit;
        private CustomLookUpEdit addaLookUpEdit;
        private CustomLookUpEdit pipwLookUpEdit;
        private CustomLookUpEdit febLookUpEdit;
        private CustomLookUpEdit wlbLookUpEdit;
        private CustomLookUpEdit collLookUpEdit;
        private CustomLookUpEdit compLookUpEdit;
        private CustomLookUpEdit rreimLookUpEdit;
        private CustomLookUpEdit tlLookUpEdit;
        private CustomLookUpEdit gapLookUpEdit;
        private CustomLookUpEdit fgLookUpEdit;
        private CustomLookUpEdit lcolLookUpEdit;
        private CustomLookUpEdit avLookUpEdit;
        private BindingSource lcolBindingSource;
        private BindingSource biBindingSource;
        private BindingSource pdBindingSource;
        private BindingSource umBindingSource;
        private BindingSource adbBindingSource;
        private BindingSource medpmBindingSource;
        private BindingSource undumBindingSource;
        private BindingSource umpdBindingSource;
        private BindingSource pipBindingSource;
        private BindingSource undpdBindingSource;
        private BindingSource wlbBindingSource;
        private BindingSource febBindingSource;
        private BindingSource pipwBindingSource;
        private BindingSource addaBindingSource;
        private BindingSource apipBindingSource;
        private BindingSource exmedBindingSource;
        private BindingSource pipppoBindingSource;
        private BindingSource addgBindingSource;
        private BindingSource cfpbBindingSource;
        private BindingSource cwaivBindingSource;
        private BindingSource fpbBindingSource;
        private BindingSource medexBindingSource;
        private BindingSource milliBindingSource;
        private BindingSource optbiBindingSource;
        private BindingSource pipdiBindingSource;
        private BindingSource pipgBindingSource;
        private BindingSource pipmedexBindingSource;
        private BindingSource pipobelBindingSource;
        private BindingSource pippBindingSource;
        private BindingSource pipvtBindingSource;
        private BindingSource ppiBindingSource;
        private BindingSource tortBindingSource;
        private BindingSource avBindingSource;
        private BindingSource collBindingSource;
        private BindingSource compBindingSource;
        private BindingSource rreimBindingSource;
        private BindingSource tlBindingSource;
        private BindingSource gapBindingSource;
        private BindingSource fgBindingSource;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem5;
        private TabbedControlGroup ralsaTiaTabbedGroup;
        private LayoutControlGroup coverageControlGroup;
        private LayoutControlGroup personalAutoPolicyGroup;
        private LayoutControlItem biLayoutControlItem;
        private LayoutControlItem pdLayoutControlItem;
        private LayoutControlItem umLayoutControlItem;
        private LayoutControlItem adbLayoutControlItem;
        private LayoutControlItem medpmLayoutControlItem;
        private LayoutControlItem undumLayoutControlItem;
        private LayoutControlItem umpdLayoutControlItem;
        private LayoutControlItem pipLayoutControlItem;
        private LayoutControlItem undpdLayoutControlItem;
        private LayoutControlItem wlbLayoutControlItem;
        private LayoutControlItem febLayoutControlItem;
        private LayoutControlItem pipwLayoutControlItem;
        private LayoutControlItem addaLayoutControlItem;
        private LayoutControlItem apipLayoutControlItem;
        private LayoutControlItem exmedLayoutControlItem;
        private LayoutControlItem pipppoLayoutControlItem;
        private LayoutControlItem addgLayoutControlItem;
        private LayoutControlItem cfpbLayoutControlItem;
        private LayoutControlItem cwaivLayoutControlItem;
        private LayoutControlItem fpbLayoutControlItem;
        private LayoutControlItem medexLayoutControlItem;
        private LayoutControlItem milliLayoutControlItem;
        private LayoutControlItem optbiLayoutControlItem;
        private LayoutControlItem pipdiLayoutControlItem;
        private LayoutControlItem pipgLayoutControlItem;
        private LayoutControlItem pipmedexLayoutControlItem;
        private LayoutControlItem pipobelLayoutControlItem;
        private LayoutControlItem pippLayoutControlItem;
        private LayoutControlItem pipvtLayoutControlItem;
        private LayoutControlItem ppiLayoutControlItem;
        private LayoutControlItem tortLayoutControlItem;
        private LayoutControlGroup personalAutoVehicleGroup;
        private LayoutControlItem collLayoutControlItem;
        private LayoutControlItem compLayoutControlItem;
        private LayoutControlItem rreimLayoutControlItem;
        private LayoutControlItem tlLayoutControlItem;
        private LayoutControlItem avLayoutControlItem;
        private LayoutControlItem gapLayoutControlItem;
        private LayoutControlItem fgLayoutControlItem;
        private LayoutControlItem lcolLayoutControlItem;
        private LayoutControlItem selectedLOBLayoutControl;
        private LayoutControlItem selectedStateLayoutControl;
        private CustomSimpleButton filterButton;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlItem layoutControlItem3;
        private EmptySpaceItem emptySpaceItem1;
        private BarLargeButtonItem saveButtonItem;
        private BarLargeButtonItem cancelButtonItem;
        private BarLargeButtonItem editButtonItem;
        private EmptySpaceItem emptySpaceItem4;
        private CustomLookUpEdit undpddedLookUpEdit;
        private CustomLookUpEdit pipdedLookUpEdit;
        private CustomLookUpEdit umpddedLookUpEdit;
        private LayoutControlItem pipDedLayoutControlItem;
        private LayoutControlItem umpdDedLayoutControlItem;
        private LayoutControlItem undpdDedLayoutControlItem;
        private BindingSource pipdedBindingSource;
        private BindingSource umpddedBindingSource;
        private BindingSource undpddedBindingSource;
        private BarButtonItem telneniaUseOnlyButtonItem;
        private BarButtonItem activateButtonItem;
        private BarLargeButtonItem raterSettingsBarLargeButtonItem;
        private BarLargeButtonItem itcAdminBarLargeButtonItem;
        private BarLargeButtonItem coverageBarLargeButtonItem;
        private BarLargeButtonItem cssBarLargeButtonItem;

        #endregion

        #region Properties

        /// <summary>
        /// Loaded once in the constructor. The close-up handlers change this same instance in place
        /// and send it back with SaveRaterSettings, so the object here always mirrors what was last
        /// saved.
        /// </summary>
        public RaterSetting Setting { get; set; }

        /// <summary>
        /// LOBValue and StateValue hold the last non-null choice from the two lookups. Clearing a
        /// lookup to null leaves the earlier value in place, because the change handlers return
        /// early on null.
        /// </summary>
        public string LOBValue { get; set; }

        public string StateValue { get; set; }

        /// <summary>
        /// Tags of the coverages to show. DisplayControlItems hides every layout item whose Tag is
        /// missing from this list and loads options only for the tags found in it.
        /// </summary>
        public List<string> CodeList { get; set; }

        /// <summary>
        /// Filled by DisplayControlItems with the preselected option UID of each coverage. It starts
        /// empty, so a Save before any Filter finds nothing changed.
        /// </summary>
        public DefaultCoverage OrigDefaultCoverage { get; set; } = new DefaultCoverage();

        public DefaultCoverage NewDefaultCoverage { get; set; }

        public JavaScriptSerializer JSSerializer { get; set; }

        #endregion

        #region Loads

        /// <summary>
        /// Order matters here: the controls must exist before glyphs are set and before edit mode
        /// is turned off. Settings must also be loaded before RetrieveDataSource, which reads the
        /// state and line strings from Setting.
        /// </summary>
        public RalsaTiaDesktop()
        {
            this.InitializeComponent();
            this.SetupGlyphs();
            ToggleControlsForEdit(false);
            // The proxy calls run only when the control is not hosted in the designer, so opening
            // the form at design time makes no service call.
            if (!CustomControlMethods.IsDesignerHosted(this))
            {
                Setting = ProxyManager.ThinDataServiceProxy.GetRaterSettings("XanaR");
                RetrieveDataSource(RetrieveType.Both);
                // The extra button is shown only to the user whose UID equals
                // SystemGlobals.SuperUserUID. Every other user gets whatever visibility the button
                // already had.
                if (SystemGlobals.User.UID == SystemGlobals.SuperUserUID) telneniaUseOnlyButtonItem.Visibility = BarItemVisibility.Always;
            }
        }

        #region Methods: Private

        /// <summary>
        /// Assigns a shared glyph to each ribbon button; both settings buttons use the same
        /// Settings image.
        /// </summary>
        private void SetupGlyphs()
        {
            this.raterSettingsBarLargeButtonItem.ImageOptions.Image = GlyphManager.Settings;
            this.itcAdminBarLargeButtonItem.ImageOptions.Image = GlyphManager.Templates;
            this.cssBarLargeButtonItem.ImageOptions.Image = GlyphManager.Settings;
            this.coverageBarLargeButtonItem.ImageOptions.Image = GlyphManager.Favorites;
            this.saveButtonItem.ImageOptions.Image = GlyphManager.Save;
            this.editButtonItem.ImageOptions.Image = GlyphManager.Edit;
            this.cancelButtonItem.ImageOptions.Image = GlyphManager.Cancel;
        }
        
        /// <summary>
        /// With true, this enables the combos, the lookups, the policy coverage group, Save, Cancel
        /// and Filter, and disables Edit. With false it reverses each of them, so Edit and Save are
        /// never enabled together.
        /// </summary>
        private void ToggleControlsForEdit(bool edit)
        {
            this.ratingStateCheckedComboBox.Enabled = edit;
            this.insuranceLineCheckedComboBox.Enabled = edit;
            this.selectedLOBLookUpEdit.Enabled = edit;
            this.selectedStateLookUpEdit.Enabled = edit;
            this.personalAutoPolicyGroup.Enabled = edit;
            this.saveButtonItem.Enabled = edit;
            this.cancelButtonItem.Enabled = edit;
            this.filterButton.Enabled = edit;
            this.editButtonItem.Enabled = !edit;
        }
        
        /// <summary>
        /// Rebuilds the state half, the LOB half or both, always in the same order: fill the list,
        /// bind the display and value members, reset the checks to the saved setting string, and
        /// then rebind the single-choice lookup from the saved selection.
        /// </summary>
        private void RetrieveDataSource(RetrieveType type)
        {
            if (type == RetrieveType.Both || type == RetrieveType.State)
            {
                this.ratingStateCheckedComboBox.Properties.DataSource = CreateStateList();
                this.ratingStateCheckedComboBox.Properties.DisplayMember = "Description";
                this.ratingStateCheckedComboBox.Properties.ValueMember = "Value";
                // The checks are first set to an empty value, and only then to the stored list
                // from Setting.
                this.ratingStateCheckedComboBox.SetEditValue(string.Empty);
                this.ratingStateCheckedComboBox.SetEditValue(this.Setting.RalsaTiaRatingStates);
                // The state lookup lists only the states saved in Setting, not the full list that
                // was just bound to the combo.
                this.selectedStateBindingSource.DataSource = AdminLib.Shared.RalsaTia.GetSelectedStates(this.Setting);
            }
            if (type == RetrieveType.Both || type == RetrieveType.LOB)
            {
                this.insuranceLineCheckedComboBox.Properties.DataSource = CreateInsuranceLineList();
                this.insuranceLineCheckedComboBox.Properties.DisplayMember = "Description";
                this.insuranceLineCheckedComboBox.Properties.ValueMember = "Value";
                this.insuranceLineCheckedComboBox.SetEditValue(string.Empty);
                this.insuranceLineCheckedComboBox.SetEditValue(this.Setting.RalsaTiaLOBs);
                this.selectedLOBBindingSource.DataSource = AdminLib.Shared.RalsaTia.GetSelectedLOBs(this.Setting);
            }
            // Runs after either half so that a lookup whose source now has one entry gets
            // preselected, and a lookup with zero or several entries gets cleared.
            CheckDataSource();
        }

        /// <summary>
        /// Builds one Item per USState member, skipping five members that are not rateable states.
        /// The display text comes from ITCConstants.StateNames, indexed by the member's integer
        /// value, and the stored value is the member name from ToString.
        /// </summary>
        private static List<Item> CreateStateList()
        {
            var items = new List<Item>();
            foreach (USState state in Enum.GetValues(typeof(USState)))
            {
                if (state == USState.None
                    || state == USState.All
                    || state == USState.Other
                    || state == USState.US
                    || state == USState.PR)
                {
                    continue;
                }

                var stateCode = (int)state;
                // The array is indexed by the enum's integer, so every kept member needs a
                // matching slot in StateNames.
                var item = new Item(ITCConstants.StateNames[stateCode], state.ToString());
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Same pattern as CreateStateList for InsuranceLine. It leaves out four members, takes the
        /// display text from the member's description, and stores the member name as the value.
        /// </summary>
        private static List<Item> CreateInsuranceLineList()
        {
            var items = new List<Item>();
            foreach (InsuranceLine insuranceLine in Enum.GetValues(typeof(InsuranceLine)))
            {
                if (insuranceLine == InsuranceLine.Bond
                    || insuranceLine == InsuranceLine.InlandMarine
                    || insuranceLine == InsuranceLine.None
                    || insuranceLine == InsuranceLine.Umbrella)
                {
                    continue;
                }

                var item = new Item(EnumHelper.GetDescription(insuranceLine), insuranceLine.ToString());
                items.Add(item);
            }

            return items;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// On any close except Cancel, the checked states are copied into Setting and saved at
        /// once; no Save button is needed. After a Cancel nothing is saved, but the reload still
        /// runs and resets the checks to the stored setting.
        /// </summary>
        private void ratingStateCheckedComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (e.CloseMode != PopupCloseMode.Cancel)
            {
                // A new rater object is made for each close only to turn the checked items into
                // the string form that Setting stores.
                var raterObj = new Raters.Classes.RalsaTia();
                this.Setting.RalsaTiaRatingStates = raterObj.SelectCheckedItems(this.ratingStateCheckedComboBox);
                ProxyManager.ThinDataServiceProxy.SaveRaterSettings(this.Setting);
            }
            // Reloads only the state half, so the LOB combo and its lookup keep whatever they
            // currently show.
            RetrieveDataSource(RetrieveType.State);
        }

        /// <summary>
        /// Mirrors the state handler for insurance lines: it saves on any non-cancel close and
        /// always reloads the LOB half.
        /// </summary>
        private void insuranceLineCheckedComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (e.CloseMode != PopupCloseMode.Cancel)
            {
                var raterObj = new Raters.Classes.RalsaTia();
                this.Setting.RalsaTiaLOBs = raterObj.SelectCheckedItems(this.insuranceLineCheckedComboBox);
                ProxyManager.ThinDataServiceProxy.SaveRaterSettings(this.Setting);
            }
            RetrieveDataSource(RetrieveType.LOB);
        }

        /// <summary>
        /// Runs the single-entry preselection once more when the control loads.
        /// </summary>
        private void RalsaTiaDesktop_Load(object sender, EventArgs e)
        {
            CheckDataSource();
        }

        #endregion

        /// <summary>
        /// When a source holds exactly one row, its value is read from row 0 and selected;
        /// otherwise the lookup is set to null. For example, one saved state is picked
        /// automatically and fires the change handler that sets StateValue. Two saved states clear
        /// the lookup, and StateValue keeps its earlier value.
        /// </summary>
        private void CheckDataSource()
        {
            this.selectedStateLookUpEdit.EditValue = this.selectedStateBindingSource.Count == 1 ? this.selectedStateLookUpEdit.Properties.GetDataSourceValue(this.selectedStateLookUpEdit.Properties.ValueMember, 0) : null;
            this.selectedLOBLookUpEdit.EditValue = this.selectedLOBBindingSource.Count == 1 ? this.selectedLOBLookUpEdit.Properties.GetDataSourceValue(this.selectedLOBLookUpEdit.Properties.ValueMember, 0) : null;
        }
        /// <summary>
        /// A null EditValue, such as the one set by CheckDataSource, is ignored here. The stored
        /// value is the lookup's value member turned into a string.
        /// </summary>
        private void selectedLOBLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (this.selectedLOBLookUpEdit.EditValue == null) return;
            this.LOBValue = this.selectedLOBLookUpEdit.EditValue.ToString();
        }
        private void selectedStateLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (this.selectedStateLookUpEdit.EditValue == null) return;
            this.StateValue = this.selectedStateLookUpEdit.EditValue.ToString();
        }
        /// <summary>
        /// Makes the group visible and then processes each of its layout items by Tag. For each tag
        /// it hides the item if the tag is not in CodeList, loads the master coverage options for
        /// al3Line and stateAbb, binds them to the matching lookup, and preselects the option
        /// flagged as the default.
        /// </summary>
        private void DisplayControlItems(LayoutControlGroup group, string al3Line, string stateAbb)
        {
            group.Visibility = LayoutVisibility.Always;
            var currBindingSources = CreateBindingSourceDict();
            var currLookUpEdits = CreateLookUpEditDict();
            var currDefaultCovs = CreateDefaultCoverageDict();
            // Items are handled one at a time inside the try, so an exception on one item is
            // swallowed and the loop goes on to the next. For example, an item with a null Tag
            // throws on ToString, and its visibility is left as it was.
            foreach (LayoutControlItem item in group.Items)
            {
                try
                {
                    var tag = item.Tag.ToString();
                    // Hidden items get no service call, so their binding sources keep whatever
                    // data they held before.
                    if (!this.CodeList.Contains(tag))
                    {
                        item.Visibility = LayoutVisibility.Never;
                        continue;
                    }
                    item.Visibility = LayoutVisibility.Always;
                    // A visible tag that has no binding source entry stays shown but gets no
                    // options and no default.
                    var bs = currBindingSources.Where(a => a.Key == tag).Select(a => a.Value).FirstOrDefault();
                    if (bs == null) continue;
                    // One service call is made for each visible tag, using that item's Tag as the
                    // coverage code.
                    var list = ProxyManager.ThinDataServiceProxy.GetRalsaTiaMasterCoveragesList(al3Line, stateAbb, tag);
                    bs.DataSource = list;
                    var lookUpEdit = currLookUpEdits.Where(a => a.Key == tag).Select(a => a.Value).FirstOrDefault();
                    // The key in OrigDefaultCoverage is the uppercased value from the
                    // default-coverage dictionary, not the tag itself; if that dictionary has no
                    // entry for the tag, the key is null.
                    var tagKey = currDefaultCovs.Where(b => b.Key == tag).Select(b => b.Value).FirstOrDefault()?.ToUpper();
                    if (lookUpEdit != null)
                    {
                        // The data source is set to null first and then to the new list, so the
                        // columns are rebuilt from the new rows. Only then is PopulateColumns
                        // called, and after that the Display and UID members are set.
                        lookUpEdit.Properties.DataSource = null;
                        lookUpEdit.Properties.DataSource = bs.DataSource;
                        lookUpEdit.Properties.ForceInitialize();
                        lookUpEdit.Properties.PopulateColumns();
                        lookUpEdit.Properties.DisplayMember = "Display";
                        lookUpEdit.Properties.ValueMember = "UID";
                        // The drop-down grows with the list up to seven rows: three options show
                        // three rows, and twelve options show seven rows with scrolling.
                        lookUpEdit.Properties.DropDownRows = list.Count < 7 ? list.Count : 7;

                        // PopulateColumns adds one column per field of the row type. All of them
                        // except Display are hidden, so the list shows only the text.
                        foreach (LookUpColumnInfo column in lookUpEdit.Properties.Columns)
                        {
                            if (column.FieldName != "Display") column.Visible = false;
                        }

                        // Picks the UID of the first row with DefaultValue set. If no row is
                        // flagged, FirstOrDefault gives the default value of the UID type, and
                        // that value becomes the edit value.
                        var defaultCov = list.AsEnumerable().Where(a => a.DefaultValue).Select(a => a.UID).FirstOrDefault();
                        lookUpEdit.EditValue = defaultCov;
                        // The same value placed in the lookup is stored as the original, so a
                        // later comparison sees a change only when the user picks a different
                        // option.
                        this.OrigDefaultCoverage[tagKey] = defaultCov;
                    }
                }
                catch (Exception) { }
            }
        }
        #endregion
    }
}
