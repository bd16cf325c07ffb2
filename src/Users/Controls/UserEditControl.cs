/*
 * Edits a single User entity inside a data-container control. The constructor loads lookup lists
 * from the data-service proxy and, when RalsaTia is allowed, its settings. OnDataSourceAssigned
 * then pushes the user's agencies, raters, Outlook mode, port override, authentication override
 * and email/text account IDs into the editors. Signature rights appear as a check list whose row
 * positions match sigRightsBindingSource, so BuildAndShowSignatureRights must run before
 * GetUsersThatHaveRightsToThisSignature or SaveUserSignatureRights read rows by index.
 * ValidateData and ApplyChanges copy the remaining editor state back onto the User.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using AdminLib.Users.Classes;
using Entities;
using AdminLib.Users.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using Proxies;
using Raters.Classes;
using Entities.Enums;
using DevExpress.XtraEditors.Controls;
using AdminLib.Shared;

namespace AdminLib.Users.Controls
{
    public partial class UserEditControl : BaseDataContainerControl
    {
        private System.ComponentModel.IContainer components;
        private CustomControls.CustomLayoutControl customLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private CustomControls.CustomCheckEdit ActiveCustomCheckEdit;
        private CustomControls.TrimEdit LoginTrimEdit;
        private CustomControls.TrimEdit ShortTrimEdit;
        private CustomControls.TrimEdit DisplayNameTrimEdit;
        private CustomControls.TrimEdit PasswordTrimEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private System.Windows.Forms.BindingSource ProfileBindingSource;
        private DevExpress.XtraEditors.PictureEdit sigPictureEdit;
        private DevExpress.XtraEditors.PictureEdit userPictureEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        /// <summary>
        /// Row i of this list always stands for item i of sigRightsBindingSource; reading and
        /// saving both rely on that pairing.
        /// </summary>
        private DevExpress.XtraEditors.CheckedListBoxControl signatureRightsCheckList;
        private DevExpress.XtraLayout.LayoutControlItem signatureRightsLayoutControlItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private CustomControls.TrimEdit trimEdit3;
        private CustomControls.TrimEdit trimEdit2;
        private CustomControls.TrimEdit trimEdit1;
        private DevExpress.XtraLayout.LayoutControlItem returnEmailControlItem;
        private DevExpress.XtraLayout.LayoutControlItem emailUserNameLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem emailPasswordLayoutControlItem;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl1;
        private DevExpress.XtraLayout.LayoutControlItem emailSignatureControlItem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private CustomControls.CustomLookUpEdit emailHostLookUpEdit;
        private DevExpress.XtraLayout.LayoutControlItem emailHostControlItem;
        private System.Windows.Forms.BindingSource emailHostBindingSource;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private System.Windows.Forms.BindingSource agencyBindingSource;
        private CustomControls.CustomLookUpEdit customLookUpEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup settingsControlGroup;
        /// <summary>
        /// Holds every user from GetUsers(true) except the one being edited, in the order the proxy
        /// returned them; that order fixes each row's index in signatureRightsCheckList.
        /// </summary>
        private System.Windows.Forms.BindingSource sigRightsBindingSource;
        private AgencyRightsGridControl agencyRightsGridControl1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlGroup signatureRightsControlGroup;
        private CustomControls.CustomLookUpEdit customLookUpEdit3;
        private CustomControls.CustomLookUpEdit customLookUpEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private System.Windows.Forms.BindingSource producerBindingSource;
        private System.Windows.Forms.BindingSource csrBindingSource;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private CustomControls.CustomSimpleButton customSimpleButton2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private CustomControls.CustomSimpleButton customSimpleButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private CustomControls.CustomCheckEdit agencyRightsCheckEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private RaterSetupAddDeleteGridControl raterSetupAddDeleteGridControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        /// <summary>
        /// Index 0 means neither Outlook flag, 1 means the Outlook sent box, and 2 means the
        /// Outlook profile; OnDataSourceAssigned and outlookComboBoxEdit_SelectedIndexChanged both
        /// use this mapping.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit outlookComboBoxEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private CustomControls.CustomSimpleButton customSimpleButton3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private CustomControls.CustomSimpleButton customSimpleButton4;
        private DevExpress.XtraEditors.MemoEdit memoEdit2;
        private CustomControls.TrimEdit trimEdit5;
        private CustomControls.TrimEdit trimEdit4;
        private CustomControls.CustomLookUpEdit textHostLookUpEdit;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private CustomControls.CustomCheckEdit customCheckEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private CustomControls.CustomCheckEdit customCheckEdit1;
        private CustomControls.TrimEdit trimEdit6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private CustomControls.TrimEdit imagePrintPortTrimEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private CustomControls.CustomLayoutControl customLayoutControl2;
        private CustomControls.CustomCheckEdit customCheckEdit3;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.LayoutControlGroup ralsaTiaControlGroup10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private CustomControls.CustomLookUpEdit defaultLOBLookUpEdit;
        private CustomControls.CustomLookUpEdit defaultStateLookUpEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private System.Windows.Forms.BindingSource defaultLOBBindingSource;
        private System.Windows.Forms.BindingSource defaultStateBindingSource;
        /// <summary>
        /// The constructor fills the items in a fixed order, and that order is the index mapping
        /// used by OnDataSourceAssigned and SetAuthenticationOverride.
        /// </summary>
        private CustomControls.TrimComboBoxEdit authenticationOverrideTrimComboBoxEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private CustomControls.CustomLabel customLabel2;
        private CustomControls.CustomLabel customLabel1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private CustomControls.CustomSimpleButton resetAuthenticationCustomSimpleButton;
        private CustomControls.CustomSimpleButton customSimpleButton5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private CustomControls.CustomSimpleButton eulaCustomSimpleButton;
        private CustomControls.CustomLookUpEdit ralsaTiaCustomLookUpEdit;
        private System.Windows.Forms.BindingSource ralsaTiaUserBindingSource;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private CustomControls.TrimEdit emailTenantIdTrimEdit;
        private DevExpress.XtraLayout.LayoutControlItem emailTenantIdLayoutControlItem;
        private CustomControls.TrimEdit textTenantIdTrimEdit;
        private DevExpress.XtraLayout.LayoutControlGroup emailUserInfoLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlItem textTenantIdLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlGroup textUserInfoLayoutControlGroup;

        public event EventHandler ProfileChanged;

        /// <summary>
        /// Loads the lookup data that the bound editors need before any user is assigned.
        /// </summary>
        public UserEditControl()
        {
            InitializeComponent();
            signatureRightsCheckList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            // When the control is hosted in the designer, no proxy calls are made and the
            // authentication choices are not added.
            if (!this.IsDesignerHosted())
            {
                emailHostBindingSource.DataSource = ProxyManager.ThinDataServiceProxy.GetEmailHosts();
                agencyBindingSource.DataSource = ProxyManager.ThinDataServiceProxy.GetAgencies(false);
                csrBindingSource.DataSource = ProxyManager.ThinDataServiceProxy.GetCSRs(false);
                producerBindingSource.DataSource = ProxyManager.ThinDataServiceProxy.GetProducers(false);
                // The font is set only at run time, so it is not visible in the designer.
                agencyRightsCheckEdit.Font = CustomControls.Constants.AppearanceFonts.SystemBold;

                //RalsaTia information
                if (SystemShared.SystemGlobals.AllowRalsaTia)
                {
                    // Setting has to be loaded first, because the default LOB and state lists on
                    // the next two lines are derived from it.
                    Setting = Raters.Classes.RalsaTia.GetSettings();
                    defaultLOBBindingSource.DataSource = Shared.RalsaTia.GetSelectedLOBs(Setting);
                    defaultStateBindingSource.DataSource = Shared.RalsaTia.GetSelectedStates(Setting);

                    /* We need to initialize the RalsaTiaClient */
                    try
                    {
                        // If this call throws, ralsaTiaUserBindingSource is left without data, and
                        // the rest of the RalsaTia setup still runs.
                        ralsaTiaUserBindingSource.DataSource = new Raters.Classes.RalsaTia().RalsaTiaUser();
                    }
                    catch (Exception) { }

                    // This branch is the only place the RalsaTia group is made visible and the
                    // EULA button is shown.
                    ralsaTiaControlGroup10.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    eulaCustomSimpleButton.Visible = true;
                }
                else
                {
                    eulaCustomSimpleButton.Visible = false;
                }

                // Seven entries in a fixed order. A blank entry is stored as null, "None" as -1,
                // "Each Time" as 0 and "Daily" as 1. The last three are stored as 30, 60 and 90.
                // Reordering or inserting items changes which stored value each index maps to.
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("");
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("None");
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("Each Time");
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("Daily");
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("Every 30 Days");
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("Every 60 Days");
                authenticationOverrideTrimComboBoxEdit.Properties.Items.Add("Every 90 Days");
            }
        }

        /// <summary>
        /// This is assigned here only when RalsaTia is allowed.
        /// </summary>
        public RaterSetting Setting { get; set; }

        /// <summary>
        /// Fills the editors that are not handled by simple binding once a User is assigned, and
        /// then runs the base handler last.
        /// </summary>
        protected override void OnDataSourceAssigned(object sender, EventArgs e)
        {
            if (!this.IsDesignerHosted())
            {
                // The signature-rights list is rebuilt first, because it depends only on the
                // user's UID and signature and not on the editors set below.
                BuildAndShowSignatureRights();

                var user = DataSource as User;
                agencyRightsGridControl1.SetAgencies(user.Agencies);
                // The box is checked only when the profile has customer rights and those rights
                // have ShowRestricted set. ValidateData writes the box back under the same
                // HasCustomerRights condition.
                agencyRightsCheckEdit.CheckState = user.Profile.HasCustomerRights && user.Profile.CustomerRights.ShowRestricted ? CheckState.Checked : CheckState.Unchecked;
                raterSetupAddDeleteGridControl1.SetUserRaters(user);
                // Index 0 is the default. The two checks below then override it in order, so if
                // both flags are set, the sent-box choice (index 1) wins over the profile choice
                // (index 2). The handler is detached meanwhile, so showing the choice leaves the
                // user's flags as they are.
                outlookComboBoxEdit.SelectedIndexChanged -= outlookComboBoxEdit_SelectedIndexChanged;
                outlookComboBoxEdit.SelectedIndex = 0;

                if (user.UseOutlookProfile)
                {
                    outlookComboBoxEdit.SelectedIndex = 2;
                }
                if (user.UseOutlookSentBox == true)
                {
                    outlookComboBoxEdit.SelectedIndex = 1;
                }
                outlookComboBoxEdit.SelectedIndexChanged += outlookComboBoxEdit_SelectedIndexChanged;
                // The two email login fields are disabled only in profile mode (index 2), which
                // matches what the change handler does when the user picks that entry.
                trimEdit2.Enabled = trimEdit3.Enabled = outlookComboBoxEdit.SelectedIndex != 2;

                imagePrintPortTrimEdit.EditValue = user.XanPortOverride;

                // A null override shows the blank first entry.
                if (user.AuthenticationOverride == null)
                    authenticationOverrideTrimComboBoxEdit.SelectedIndex = 0;
                else
                {
                    // Each known stored value selects its matching entry. Any other number falls
                    // to the blank entry. For example, a stored 45 shows blank, and
                    // SetAuthenticationOverride then writes null for that index when changes are
                    // applied.
                    switch (user.AuthenticationOverride)
                    {
                        case -1: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 1; break;
                        case 0: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 2; break;
                        case 1: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 3; break;
                        case 30: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 4; break;
                        case 60: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 5; break;
                        case 90: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 6; break;
                        default: authenticationOverrideTrimComboBoxEdit.SelectedIndex = 0; break;
                    }
                }

                // The selected email host's value is parsed as a GUID and compared with a fixed
                // ID. On a match with a Gmail account, that account's ID is shown and the login
                // and password fields are cleared. If neither branch matches, the three fields
                // keep whatever they already hold.
                if (user.GmailEmailAccount != null && emailHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(emailHostLookUpEdit.EditValue.ToString()) && Guid.Parse( emailHostLookUpEdit.EditValue.ToString()) == Guid.Parse("85385765-9271-4b4c-ad29-53aaf3709f51"))
                {
                    trimEdit1.Text = user.GmailEmailAccount.AccountId;
                    trimEdit2.Text = "";
                    trimEdit3.Text = "";
                }
                else
                if (user.MicrosoftEmailAccount != null && emailHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(emailHostLookUpEdit.EditValue.ToString()) && Guid.Parse(emailHostLookUpEdit.EditValue.ToString()) == Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"))
                {
                    trimEdit1.Text = user.MicrosoftEmailAccount.AccountId;
                    trimEdit2.Text = "";
                    trimEdit3.Text = "";
                    emailTenantIdTrimEdit.Text = user.MicrosoftEmailAccount.ApiKey;
                }

                // This mirrors the email-host logic for the text host, using trimEdit6 for the
                // account ID and clearing trimEdit4 and trimEdit5.
                if (user.GmailTextAccount != null && textHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(textHostLookUpEdit.EditValue.ToString()) && Guid.Parse(textHostLookUpEdit.EditValue.ToString()) == Guid.Parse("85385765-9271-4b4c-ad29-53aaf3709f51"))
                {
                    trimEdit6.Text = user.GmailTextAccount.AccountId;
                    trimEdit4.Text = "";
                    trimEdit5.Text = "";
                }
                else
                if (user.MicrosoftTextAccount != null && textHostLookUpEdit.EditValue !=null && !string.IsNullOrEmpty(textHostLookUpEdit.EditValue.ToString()) && Guid.Parse(textHostLookUpEdit.EditValue.ToString()) == Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"))
                {
                    trimEdit6.Text = user.MicrosoftTextAccount.AccountId;
                    trimEdit4.Text = "";
                    trimEdit5.Text = "";
                    textTenantIdTrimEdit.Text = user.MicrosoftTextAccount.ApiKey;
                }
            }

            // Runs after the editors above are filled.
            base.OnDataSourceAssigned(sender, e);
        }

        /// <summary>
        /// Reloads the candidate users and redraws the signature-rights list from scratch. Any
        /// check changes that have not yet been saved are replaced by the user's stored rights.
        /// </summary>
        private void BuildAndShowSignatureRights()
        {
            var user = bindingSource.Current as User;
            // The list must be emptied here, because GetUsersThatHaveRightsToThisSignature adds
            // rows only when the list has none.
            signatureRightsCheckList.Items.Clear();

            var users = ProxyManager.ThinDataServiceProxy.GetUsers(true);
            // Finds the edited user by UID and removes that entry, so the list never offers the
            // user their own row.
            var sig = users.Where(u => u.UID == user.UID).FirstOrDefault();
            users.Remove(sig);

            sigRightsBindingSource.DataSource = users;

            // The rights group is shown only while the user has a signature image.
            signatureRightsControlGroup.Visibility = user.Signature != null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            GetUsersThatHaveRightsToThisSignature();
        }

        /// <summary>
        /// Opens the photo picker sized to the user photo constants.
        /// </summary>
        private void userPictureEdit_Click(object sender, EventArgs e)
        {
            if (!userPictureEdit.Properties.ReadOnly)
            {
                // The dialog edits the bound User directly, so the binding reads the picture back
                // afterwards. It opens only when the picture editor is not read-only.
                using (var imageForm = new ImageSelectionForm(bindingSource.DataSource as User, ImageField.Photo, Classes.Constants.UserPhotoSize.Width, Classes.Constants.UserPhotoSize.Height))
                    imageForm.ShowDialog();
                userPictureEdit.DataBindings["EditValue"].ReadValue();
            }
        }

        /// <summary>
        /// Opens the signature picker. If a signature exists afterwards, the rights list is rebuilt
        /// so the rights group becomes visible.
        /// </summary>
        private void sigPictureEdit_Click(object sender, EventArgs e)
        {
            if (!sigPictureEdit.Properties.ReadOnly)
            {
                using (var imageForm = new ImageSelectionForm(bindingSource.DataSource as User, ImageField.Signature, Classes.Constants.SignatureSize.Width, Classes.Constants.SignatureSize.Height))
                    imageForm.ShowDialog();
                sigPictureEdit.DataBindings["EditValue"].ReadValue();

                // Reads the signature after the dialog closes, so a newly chosen signature shows
                // the rights group right away.
                if ((bindingSource.DataSource as User).Signature != null)
                {
                    BuildAndShowSignatureRights();
                }
            }
        }

        /// <summary>
        /// Adds one row per entry of sigRightsBindingSource, then checks each row whose user's UID
        /// matches the SignatureUID of one of the edited user's SignatureRights. For example, with
        /// remaining users [A, B, C] and one stored right whose SignatureUID is B's UID, only row 1
        /// is checked.
        /// </summary>
        private void GetUsersThatHaveRightsToThisSignature()
        {
            var signatureRights = (bindingSource.Current as User).SignatureRights;

            // Rows are added only to an empty list, so existing rows and their order stay in step
            // with the binding source.
            if (signatureRightsCheckList.Items.Count == 0)
            {
                foreach (UsersView item in sigRightsBindingSource)
                    signatureRightsCheckList.Items.Add(item, item.DisplayName);
            }

            foreach (SignatureRight sr in signatureRights)
            {
                // The counter i follows the binding-source position, and because of the pairing
                // above it is also the row index.
                int i = 0;
                foreach (UsersView user in sigRightsBindingSource)
                {
                    if (sr.SignatureUID == user.UID)
                    {
                        // Rows that are already checked or indeterminate are left unchanged.
                        if (signatureRightsCheckList.Items[i].CheckState == CheckState.Unchecked)
                        {
                            signatureRightsCheckList.SetItemCheckState(i, CheckState.Checked);
                        }
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Writes the remaining editor state onto the User in this order: signature rights,
        /// print-port override, authentication override, then agency links.
        /// </summary>
        public void ApplyChanges()
        {
            SaveUserSignatureRights();

            //XPort Override
            if (imagePrintPortTrimEdit.EditValue != null && !string.IsNullOrEmpty(imagePrintPortTrimEdit.EditValue.ToString()) && Convert.ToInt32(imagePrintPortTrimEdit.EditValue) > 0)
            {
                (DataSource as User).XanPortOverride = Convert.ToInt32(imagePrintPortTrimEdit.EditValue);
            } else {
                (DataSource as User).XanPortOverride = null;
            }

            SetAuthenticationOverride();

            (DataSource as User).Agencies.UpdateEntityKeyCollection(agencyRightsGridControl1.GetSelected(), "UID", false);
        }

        /// <summary>
        /// Converts the selected authentication entry back to the stored value, the reverse of the
        /// mapping in OnDataSourceAssigned.
        /// </summary>
        private void SetAuthenticationOverride()
        {
            var user = DataSource as User;
            switch (authenticationOverrideTrimComboBoxEdit.SelectedIndex)
            {
                //Empty
                case 0: user.AuthenticationOverride = null; break;
                //None
                case 1: user.AuthenticationOverride = -1; break;
                //Each Time
                case 2: user.AuthenticationOverride = 0; break;
                //Daily
                case 3: user.AuthenticationOverride = 1; break;
                //30 Days
                case 4: user.AuthenticationOverride = 30; break;
                //60 Days
                case 5: user.AuthenticationOverride = 60; break;
                //90 Days
                case 6: user.AuthenticationOverride = 90; break;
                // Any index outside 0 to 6, such as -1 when nothing is selected, leaves the stored
                // value unchanged.
                default: break;
            }
        }

        /// <summary>
        /// Reconciles the check list with the user's SignatureRights collection, row by row, in
        /// binding-source order.
        /// </summary>
        public void SaveUserSignatureRights()
        {
            // When there are no other users, there are no rows to read, so nothing is changed.
            if (sigRightsBindingSource.Count == 0) return;

            int i = 0;
            var u = bindingSource.Current as User;

            foreach (UsersView user in sigRightsBindingSource)
            {
                // Only the first right found for that signature UID is considered.
                var signatureRight = u.SignatureRights.Where(d => d.SignatureUID == user.UID).FirstOrDefault();
                // A checked row with no existing right adds a new right that links the edited user
                // to that row's user's signature.
                if (signatureRightsCheckList.GetItemCheckState(i) == CheckState.Checked && signatureRight == null)
                {
                    SignatureRight sig = new SignatureRight();
                    sig.UserUID = u.UID;
                    sig.SignatureUID = user.UID;
                    u.SignatureRights.Add(sig);
                }

                // An unchecked row with an existing right marks that right as deleted instead of
                // removing it from the collection. Indeterminate rows, and rows whose state
                // already matches, are left alone.
                if (signatureRightsCheckList.GetItemCheckState(i) == CheckState.Unchecked && signatureRight != null)
                {
                    signatureRight.MarkAsDeleted();
                }

                i++;
            }
        }

        private void customCheckEdit1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Both folder buttons fetch folders with a different code and grant all of them through
        /// AddFolderRights.
        /// </summary>
        private void customSimpleButton2_Click(object sender, EventArgs e)
        {
            var folders = ProxyManager.ThinDataServiceProxy.GetFileFolders("C");
            AddFolderRights(folders);
        }

        private void customSimpleButton1_Click(object sender, EventArgs e)
        {
            var folders = ProxyManager.ThinDataServiceProxy.GetFileFolders("R");
            AddFolderRights(folders);
        }

        /// <summary>
        /// Adds a UserFolder link for every listed folder the user is not already linked to, so
        /// pressing the button twice creates no duplicates.
        /// </summary>
        private void AddFolderRights(List<FileFolder> folders)
        {
            User user = DataSource as User;

            foreach (var folder in folders)
            {
                // When DataSource is not a User, no links are added, but the confirmation below is
                // still shown.
                if (user != null && !user.UserFolders.Any(u => u.FolderUID == folder.UID && u.UserUID == user.UID))
                {
                    var userFolder = new UserFolder();
                    userFolder.UserUID = user.UID;
                    userFolder.FolderUID = folder.UID;
                    user.UserFolders.Add(userFolder);
                }
            }

            // The message appears even when every folder was already linked and nothing was added.
            MessageBox.Show("Rights Granted.");
        }

        /// <summary>
        /// Copies the restricted-customer flag onto the profile, then rejects a login that another
        /// user already has.
        /// </summary>
        public override bool ValidateData()
        {
            var user = DataSource as User;
            if (user.Profile.HasCustomerRights)
            {
                // This write happens before the login check, so it stays on the profile even when
                // validation fails.
                user.Profile.CustomerRights.ShowRestricted = agencyRightsCheckEdit.Checked;
            }

            // The user's own UID is passed so that their current login does not count as a
            // duplicate.
            if (ProxyManager.ThinDataServiceProxy.UserLoginExists(LoginTrimEdit.Text, user.UID))
            {
                LoginTrimEdit.ErrorText = "Login already exists.";
                // The base validation is skipped when the login is taken.
                return false;
            }

            return base.ValidateData();
        }

        private void sentBoxCustomCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the two Outlook flags from the selected entry, so that at most one of them is true.
        /// </summary>
        private void outlookComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            User user = DataSource as User;
            // The login fields are enabled by default, and only the profile choice turns them off
            // again.
            trimEdit2.Enabled = trimEdit3.Enabled = true;

            // This also catches -1, when nothing is selected, which clears both flags.
            if (outlookComboBoxEdit.SelectedIndex <= 0)
            {
                user.UseOutlookProfile = false;
                user.UseOutlookSentBox = false;
            }

            if (outlookComboBoxEdit.SelectedIndex == 1)
            {
                user.UseOutlookProfile = false;
                user.UseOutlookSentBox = true;
            }
            if (outlookComboBoxEdit.SelectedIndex == 2)
            {
                trimEdit2.Enabled = trimEdit3.Enabled = false;
                user.UseOutlookProfile = true;
                user.UseOutlookSentBox = false;
            }
        }

        /// <summary>
        /// Shows a warning and stops when no host is given. Otherwise it passes the host's address
        /// and port, together with the given return address and credentials, to the shared
        /// verification routine.
        /// </summary>
        void VerifyEmailSettings(Entities.EmailHostsView host, string returnEmail, string login, string password)
        {
            if (host == null)
            {
                MessageBox.Show("An host must be selected to verify settings.", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SystemShared.SystemMethods.VerifyEmailSettings(returnEmail, host.Host, login, password, host.Port);
        }

        /// <summary>
        /// Shows the code form without blocking, so this method returns as soon as the form is
        /// displayed.
        /// </summary>
        void ShowAuthenticationForm(string code)
        {
            var form = new AuthenticationCodeForm();
            form.SetCode(code);
            form.Show();
        }

    }
}
