namespace AdminLib.RalsaTia.Controls
{
    using System.Windows.Forms;
    using CustomControls;
    using DevExpress.XtraBars;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;

    partial class RalsaTiaDesktop
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.customLayoutControl1 = new CustomLayoutControl { Dock = DockStyle.Fill };
            this.ratingStateCheckedComboBox = new CustomCheckedComboBox();
            this.insuranceLineCheckedComboBox = new CustomCheckedComboBox();
            this.selectedLOBBindingSource = new BindingSource(this.components);
            this.selectedStateBindingSource = new BindingSource(this.components);
            this.selectedLOBLookUpEdit = this.Selector(this.selectedLOBBindingSource);
            this.selectedStateLookUpEdit = this.Selector(this.selectedStateBindingSource);
            this.filterButton = new CustomSimpleButton { Text = "Filter" };
            this.customLayoutControl1.Controls.AddRange(new Control[] { this.ratingStateCheckedComboBox, this.insuranceLineCheckedComboBox, this.filterButton });

            this.layoutControlItem2 = new LayoutControlItem { Text = "Rating States", Control = this.ratingStateCheckedComboBox };
            this.layoutControlItem1 = new LayoutControlItem { Text = "Insurance Lines", Control = this.insuranceLineCheckedComboBox };
            this.layoutControlGroup2 = new LayoutControlGroup { Name = "settingsControlGroup", Text = "Settings" };
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem2, this.layoutControlItem1 });

            this.selectedLOBLayoutControl = new LayoutControlItem { Text = "Line", Control = this.selectedLOBLookUpEdit };
            this.selectedStateLayoutControl = new LayoutControlItem { Text = "State", Control = this.selectedStateLookUpEdit };
            this.layoutControlItem3 = new LayoutControlItem { TextVisible = false, Control = this.filterButton };
            this.personalAutoPolicyGroup = new LayoutControlGroup { Text = "Policy Coverages", Visibility = LayoutVisibility.Never };
            this.personalAutoVehicleGroup = new LayoutControlGroup { Text = "Vehicle Coverages", Visibility = LayoutVisibility.Never };
            var policy = this.personalAutoPolicyGroup;
            var vehicle = this.personalAutoVehicleGroup;
            this.biLayoutControlItem = this.Coverage(policy, "BI", this.biBindingSource = new BindingSource(this.components), out this.biLookUpEdit);
            this.pdLayoutControlItem = this.Coverage(policy, "PD", this.pdBindingSource = new BindingSource(this.components), out this.pdLookUpEdit);
            this.umLayoutControlItem = this.Coverage(policy, "UM", this.umBindingSource = new BindingSource(this.components), out this.umLookUpEdit);
            this.adbLayoutControlItem = this.Coverage(policy, "ADB", this.adbBindingSource = new BindingSource(this.components), out this.adbLookUpEdit);
            this.medpmLayoutControlItem = this.Coverage(policy, "MEDPM", this.medpmBindingSource = new BindingSource(this.components), out this.medpmLookUpEdit);
            this.undumLayoutControlItem = this.Coverage(policy, "UNDUM", this.undumBindingSource = new BindingSource(this.components), out this.undumLookUpEdit);
            this.umpdLayoutControlItem = this.Coverage(policy, "UMPD", this.umpdBindingSource = new BindingSource(this.components), out this.umpdLookUpEdit);
            this.pipLayoutControlItem = this.Coverage(policy, "PIP", this.pipBindingSource = new BindingSource(this.components), out this.pipLookUpEdit);
            this.undpdLayoutControlItem = this.Coverage(policy, "UNDPD", this.undpdBindingSource = new BindingSource(this.components), out this.undpdLookUpEdit);
            this.wlbLayoutControlItem = this.Coverage(policy, "WLB", this.wlbBindingSource = new BindingSource(this.components), out this.wlbLookUpEdit);
            this.febLayoutControlItem = this.Coverage(policy, "FEB", this.febBindingSource = new BindingSource(this.components), out this.febLookUpEdit);
            this.pipwLayoutControlItem = this.Coverage(policy, "PIP-W", this.pipwBindingSource = new BindingSource(this.components), out this.pipwLookUpEdit);
            this.addaLayoutControlItem = this.Coverage(policy, "ADDA", this.addaBindingSource = new BindingSource(this.components), out this.addaLookUpEdit);
            this.apipLayoutControlItem = this.Coverage(policy, "APIP", this.apipBindingSource = new BindingSource(this.components), out this.apipLookUpEdit);
            this.exmedLayoutControlItem = this.Coverage(policy, "EXMED", this.exmedBindingSource = new BindingSource(this.components), out this.exmedLookUpEdit);
            this.pipppoLayoutControlItem = this.Coverage(policy, "PIP-PPO", this.pipppoBindingSource = new BindingSource(this.components), out this.pipppoLookUpEdit);
            this.addgLayoutControlItem = this.Coverage(policy, "ADDG", this.addgBindingSource = new BindingSource(this.components), out this.addgLookUpEdit);
            this.cfpbLayoutControlItem = this.Coverage(policy, "CFPB", this.cfpbBindingSource = new BindingSource(this.components), out this.cfpbLookUpEdit);
            this.cwaivLayoutControlItem = this.Coverage(policy, "CWAIV", this.cwaivBindingSource = new BindingSource(this.components), out this.cwaivLookUpEdit);
            this.fpbLayoutControlItem = this.Coverage(policy, "FPB", this.fpbBindingSource = new BindingSource(this.components), out this.fpbLookUpEdit);
            this.medexLayoutControlItem = this.Coverage(policy, "MEDEX", this.medexBindingSource = new BindingSource(this.components), out this.medexLookUpEdit);
            this.milliLayoutControlItem = this.Coverage(policy, "MILLI", this.milliBindingSource = new BindingSource(this.components), out this.milliLookUpEdit);
            this.optbiLayoutControlItem = this.Coverage(policy, "OPTBI", this.optbiBindingSource = new BindingSource(this.components), out this.optbiLookUpEdit);
            this.pipdiLayoutControlItem = this.Coverage(policy, "PIP-DI", this.pipdiBindingSource = new BindingSource(this.components), out this.pipdiLookUpEdit);
            this.pipgLayoutControlItem = this.Coverage(policy, "PIP-G", this.pipgBindingSource = new BindingSource(this.components), out this.pipgLookUpEdit);
            this.pipmedexLayoutControlItem = this.Coverage(policy, "PIP-MEDEX", this.pipmedexBindingSource = new BindingSource(this.components), out this.pipmedexLookUpEdit);
            this.pipobelLayoutControlItem = this.Coverage(policy, "PIP-OBEL", this.pipobelBindingSource = new BindingSource(this.components), out this.pipobelLookUpEdit);
            this.pippLayoutControlItem = this.Coverage(policy, "PIP-P", this.pippBindingSource = new BindingSource(this.components), out this.pippLookUpEdit);
            this.pipvtLayoutControlItem = this.Coverage(policy, "PIP-VT", this.pipvtBindingSource = new BindingSource(this.components), out this.pipvtLookUpEdit);
            this.ppiLayoutControlItem = this.Coverage(policy, "PPI", this.ppiBindingSource = new BindingSource(this.components), out this.ppiLookUpEdit);
            this.tortLayoutControlItem = this.Coverage(policy, "TORT", this.tortBindingSource = new BindingSource(this.components), out this.tortLookUpEdit);
            this.pipDedLayoutControlItem = this.Coverage(policy, "PIPDED", this.pipdedBindingSource = new BindingSource(this.components), out this.pipdedLookUpEdit);
            this.umpdDedLayoutControlItem = this.Coverage(policy, "UMPDDED", this.umpddedBindingSource = new BindingSource(this.components), out this.umpddedLookUpEdit);
            this.undpdDedLayoutControlItem = this.Coverage(policy, "UNDPDDED", this.undpddedBindingSource = new BindingSource(this.components), out this.undpddedLookUpEdit);
            this.avLayoutControlItem = this.Coverage(vehicle, "AV", this.avBindingSource = new BindingSource(this.components), out this.avLookUpEdit);
            this.collLayoutControlItem = this.Coverage(vehicle, "COLL", this.collBindingSource = new BindingSource(this.components), out this.collLookUpEdit);
            this.compLayoutControlItem = this.Coverage(vehicle, "COMP", this.compBindingSource = new BindingSource(this.components), out this.compLookUpEdit);
            this.rreimLayoutControlItem = this.Coverage(vehicle, "RREIM", this.rreimBindingSource = new BindingSource(this.components), out this.rreimLookUpEdit);
            this.tlLayoutControlItem = this.Coverage(vehicle, "TL", this.tlBindingSource = new BindingSource(this.components), out this.tlLookUpEdit);
            this.gapLayoutControlItem = this.Coverage(vehicle, "GAP", this.gapBindingSource = new BindingSource(this.components), out this.gapLookUpEdit);
            this.fgLayoutControlItem = this.Coverage(vehicle, "FG", this.fgBindingSource = new BindingSource(this.components), out this.fgLookUpEdit);
            this.lcolLayoutControlItem = this.Coverage(vehicle, "LCOL", this.lcolBindingSource = new BindingSource(this.components), out this.lcolLookUpEdit);
            this.coverageControlGroup = new LayoutControlGroup { Name = "coverageControlGroup", Text = "Default Coverages" };
            this.coverageControlGroup.Items.AddRange(new BaseLayoutItem[] { this.selectedLOBLayoutControl, this.selectedStateLayoutControl, this.layoutControlItem3, policy, vehicle });
            this.coverageControlGroup.Enabled = false;

            this.ralsaTiaTabbedGroup = new TabbedControlGroup();
            this.ralsaTiaTabbedGroup.TabPages.AddRange(new BaseLayoutItem[] { this.layoutControlGroup2, this.coverageControlGroup });
            this.layoutControlGroup1 = new LayoutControlGroup { GroupBordersVisible = false };
            this.layoutControlGroup1.Items.Add(this.ralsaTiaTabbedGroup);
            this.customLayoutControl1.Root = this.layoutControlGroup1;

            this.editButtonItem = new BarLargeButtonItem { Caption = "Edit" };
            this.saveButtonItem = new BarLargeButtonItem { Caption = "Save" };
            this.cancelButtonItem = new BarLargeButtonItem { Caption = "Cancel" };
            this.raterSettingsBarLargeButtonItem = new BarLargeButtonItem { Caption = "Rater Settings" };
            this.coverageBarLargeButtonItem = new BarLargeButtonItem { Caption = "Coverages" };
            this.cssBarLargeButtonItem = new BarLargeButtonItem { Caption = "CSS" };
            this.telneniaUseOnlyButtonItem = new BarButtonItem { Caption = "Internal Use Only:", Visibility = BarItemVisibility.Never };
            this.itcAdminBarLargeButtonItem = new BarLargeButtonItem { Caption = "Rater Admin" };
            this.toolBar.AddItems(new BarItem[] { this.editButtonItem, this.saveButtonItem, this.cancelButtonItem, this.raterSettingsBarLargeButtonItem, this.coverageBarLargeButtonItem, this.cssBarLargeButtonItem, this.telneniaUseOnlyButtonItem, this.itcAdminBarLargeButtonItem });
            this.editButtonItem.ItemClick += this.editButtonItem_ItemClick;
            this.saveButtonItem.ItemClick += this.saveButtonItem_ItemClick;
            this.cancelButtonItem.ItemClick += this.cancelButtonItem_ItemClick;
            this.raterSettingsBarLargeButtonItem.ItemClick += this.raterSettingsBarLargeButtonItem_ItemClick;
            this.coverageBarLargeButtonItem.ItemClick += this.coverageBarLargeButtonItem_ItemClick;
            this.cssBarLargeButtonItem.ItemClick += this.cssBarLargeButtonItem_ItemClick;
            this.itcAdminBarLargeButtonItem.ItemClick += this.itcAdminBarLargeButtonItem_ItemClick;

            this.ratingStateCheckedComboBox.CloseUp += this.ratingStateCheckedComboBox_CloseUp;
            this.insuranceLineCheckedComboBox.CloseUp += this.insuranceLineCheckedComboBox_CloseUp;
            this.selectedLOBLookUpEdit.EditValueChanged += this.selectedLOBLookUpEdit_EditValueChanged;
            this.selectedStateLookUpEdit.EditValueChanged += this.selectedStateLookUpEdit_EditValueChanged;
            this.filterButton.Click += this.filterButton_Click;
            this.Load += this.RalsaTiaDesktop_Load;
            this.Controls.Add(this.customLayoutControl1);
            this.customLayoutControl1.BringToFront();
            this.Size = new System.Drawing.Size(700, 500);
        }

        private CustomLookUpEdit Selector(BindingSource bindingSource)
        {
            var lookUpEdit = new CustomLookUpEdit();
            lookUpEdit.Properties.DataSource = bindingSource;
            lookUpEdit.Properties.ValueMember = "Value";
            lookUpEdit.Properties.DisplayMember = "Description";
            this.customLayoutControl1.Controls.Add(lookUpEdit);
            return lookUpEdit;
        }

        private LayoutControlItem Coverage(LayoutControlGroup group, string tag, BindingSource bindingSource, out CustomLookUpEdit lookUpEdit)
        {
            lookUpEdit = new CustomLookUpEdit();
            lookUpEdit.Properties.DataSource = bindingSource;
            this.customLayoutControl1.Controls.Add(lookUpEdit);
            var item = new LayoutControlItem { Tag = tag, Text = tag, Control = lookUpEdit };
            group.Items.Add(item);
            return item;
        }
    }
}
