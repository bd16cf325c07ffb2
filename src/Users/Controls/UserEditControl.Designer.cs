using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Entities;

namespace AdminLib.Users.Controls
{
    partial class UserEditControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            emailHostBindingSource = new BindingSource(components);
            agencyBindingSource = new BindingSource(components);
            csrBindingSource = new BindingSource(components);
            producerBindingSource = new BindingSource(components);
            sigRightsBindingSource = new BindingSource(components);
            defaultLOBBindingSource = new BindingSource(components);
            defaultStateBindingSource = new BindingSource(components);
            ralsaTiaUserBindingSource = new BindingSource(components);
            customLayoutControl1 = new CustomLayoutControl { Dock = DockStyle.Fill, Name = "customLayoutControl1" };
            LoginTrimEdit = new TrimEdit { Name = "LoginTrimEdit" };
            PasswordTrimEdit = new TrimEdit { Name = "PasswordTrimEdit" };
            customSimpleButton5 = new CustomSimpleButton { Name = "customSimpleButton5", Text = "Change Password" };
            resetAuthenticationCustomSimpleButton = new CustomSimpleButton { Name = "resetAuthenticationCustomSimpleButton", Text = "Reset Authentication" };
            DisplayNameTrimEdit = new TrimEdit { Name = "DisplayNameTrimEdit" };
            authenticationOverrideTrimComboBoxEdit = new TrimComboBoxEdit { Name = "authenticationOverrideTrimComboBoxEdit" };
            userPictureEdit = new PictureEdit { Name = "userPictureEdit", Size = new Size(120, 160), BorderStyle = BorderStyle.FixedSingle };
            sigPictureEdit = new PictureEdit { Name = "sigPictureEdit", Size = new Size(240, 80), BorderStyle = BorderStyle.FixedSingle };
            emailHostLookUpEdit = new CustomLookUpEdit { Name = "emailHostLookUpEdit" };
            trimEdit1 = new TrimEdit { Name = "trimEdit1" };
            trimEdit2 = new TrimEdit { Name = "trimEdit2" };
            trimEdit3 = new TrimEdit { Name = "trimEdit3" };
            emailTenantIdTrimEdit = new TrimEdit { Name = "emailTenantIdTrimEdit" };
            customSimpleButton3 = new CustomSimpleButton { Name = "customSimpleButton3", Text = "Verify Email Settings", Width = 200 };
            outlookComboBoxEdit = new ComboBoxEdit { Name = "outlookComboBoxEdit" };
            textHostLookUpEdit = new CustomLookUpEdit { Name = "textHostLookUpEdit" };
            trimEdit6 = new TrimEdit { Name = "trimEdit6" };
            trimEdit4 = new TrimEdit { Name = "trimEdit4" };
            trimEdit5 = new TrimEdit { Name = "trimEdit5" };
            textTenantIdTrimEdit = new TrimEdit { Name = "textTenantIdTrimEdit" };
            customSimpleButton4 = new CustomSimpleButton { Name = "customSimpleButton4", Text = "Verify Text Settings", Width = 200 };
            imagePrintPortTrimEdit = new TrimEdit { Name = "imagePrintPortTrimEdit" };
            signatureRightsCheckList = new CheckedListBoxControl { Name = "signatureRightsCheckList", Height = 120 };
            agencyRightsCheckEdit = new CustomCheckEdit { Name = "agencyRightsCheckEdit", Text = "Show restricted customers" };
            agencyRightsGridControl1 = new AgencyRightsGridControl { Name = "agencyRightsGridControl1", Height = 200 };
            customSimpleButton2 = new CustomSimpleButton { Name = "customSimpleButton2", Text = "Grant Customer Folder Rights", Width = 200 };
            customSimpleButton1 = new CustomSimpleButton { Name = "customSimpleButton1", Text = "Grant Report Folder Rights", Width = 200 };
            raterSetupAddDeleteGridControl1 = new RaterSetupAddDeleteGridControl { Name = "raterSetupAddDeleteGridControl1", Height = 120 };
            defaultLOBLookUpEdit = new CustomLookUpEdit { Name = "defaultLOBLookUpEdit" };
            defaultStateLookUpEdit = new CustomLookUpEdit { Name = "defaultStateLookUpEdit" };
            ralsaTiaCustomLookUpEdit = new CustomLookUpEdit { Name = "ralsaTiaCustomLookUpEdit" };
            eulaCustomSimpleButton = new CustomSimpleButton { Name = "eulaCustomSimpleButton", Text = "License Agreement", Width = 200 };
            customCheckEdit1 = new CustomCheckEdit { Name = "customCheckEdit1" };
            SuspendLayout();

            PasswordTrimEdit.Properties.PasswordChar = trimEdit3.Properties.PasswordChar = trimEdit5.Properties.PasswordChar = '*';
            userPictureEdit.Properties.SizeMode = sigPictureEdit.Properties.SizeMode = PictureSizeMode.Zoom;
            foreach (var (lookUp, source, display, value) in new[] {
                (emailHostLookUpEdit, emailHostBindingSource, "Host", "UID"), (textHostLookUpEdit, emailHostBindingSource, "Host", "UID"),
                (defaultLOBLookUpEdit, defaultLOBBindingSource, "Description", "Value"), (defaultStateLookUpEdit, defaultStateBindingSource, "Description", "Value"),
                (ralsaTiaCustomLookUpEdit, ralsaTiaUserBindingSource, "Name", "UserId") })
            {
                lookUp.Properties.DataSource = source;
                lookUp.Properties.DisplayMember = display;
                lookUp.Properties.ValueMember = value;
            }
            // Read by index: 0 neither, 1 the sent box, 2 the profile.
            outlookComboBoxEdit.Properties.Items.AddRange(new object[] { "Do not use Outlook", "Save sent mail to the Outlook Sent Box", "Send through the Outlook profile" });

            bindingSource.DataSource = typeof(User);
            foreach (var (edit, member) in new (Control, string)[] {
                (LoginTrimEdit, "Login"), (PasswordTrimEdit, "Password"), (DisplayNameTrimEdit, "DisplayName"),
                (userPictureEdit, "Photo"), (sigPictureEdit, "Signature"),
                (emailHostLookUpEdit, "EmailHostUID"), (trimEdit1, "EmailLogin"), (trimEdit2, "ReturnEmail"), (trimEdit3, "EmailPassword"),
                (textHostLookUpEdit, "TextHostUID"), (trimEdit6, "TextLogin"), (trimEdit4, "TextReturnEmail"), (trimEdit5, "TextPassword") })
                edit.DataBindings.Add("EditValue", bindingSource, member, true, DataSourceUpdateMode.OnPropertyChanged);

            emailUserInfoLayoutControlGroup = Group(null, Item(trimEdit1, "Email Login"), Item(trimEdit2, "Return Email"), Item(trimEdit3, "Email Password"));
            emailTenantIdLayoutControlItem = Item(emailTenantIdTrimEdit, "Tenant ID");
            textUserInfoLayoutControlGroup = Group(null, Item(trimEdit6, "Text Login"), Item(trimEdit4, "Text Return Email"), Item(trimEdit5, "Text Password"));
            textTenantIdLayoutControlItem = Item(textTenantIdTrimEdit, "Text Tenant ID");
            emailTenantIdLayoutControlItem.Visibility = textTenantIdLayoutControlItem.Visibility = LayoutVisibility.Never;
            signatureRightsControlGroup = Group("Signature Rights", Item(signatureRightsCheckList, null));
            layoutControlGroup2 = Group("Settings",
                Item(emailHostLookUpEdit, "Email Host"), emailUserInfoLayoutControlGroup, emailTenantIdLayoutControlItem, Item(customSimpleButton3, null),
                Item(outlookComboBoxEdit, "Outlook"),
                Item(textHostLookUpEdit, "Text Host"), textUserInfoLayoutControlGroup, textTenantIdLayoutControlItem, Item(customSimpleButton4, null),
                Item(imagePrintPortTrimEdit, "Image Print Port"), signatureRightsControlGroup);
            layoutControlGroup3 = Group("Agency Rights", Item(agencyRightsCheckEdit, null), Item(agencyRightsGridControl1, null));
            layoutControlGroup5 = Group("Support Rights", Item(customSimpleButton2, null), Item(customSimpleButton1, null));
            ralsaTiaControlGroup10 = Group("RalsaTia", Item(defaultLOBLookUpEdit, "Default Line"), Item(defaultStateLookUpEdit, "Default State"),
                Item(ralsaTiaCustomLookUpEdit, "RalsaTia User"), Item(eulaCustomSimpleButton, null));
            ralsaTiaControlGroup10.Visibility = LayoutVisibility.Never;
            layoutControlGroup9 = Group("Portal Rights", Item(raterSetupAddDeleteGridControl1, "Rater Setups"), ralsaTiaControlGroup10);
            tabbedControlGroup1 = new TabbedControlGroup { Name = "tabbedControlGroup1" };
            tabbedControlGroup1.TabPages.AddRange(new BaseLayoutItem[] { layoutControlGroup2, layoutControlGroup3, layoutControlGroup5, layoutControlGroup9 });
            layoutControlGroup1 = Group(null,
                Item(LoginTrimEdit, "Login"), Item(PasswordTrimEdit, "Password"), Item(customSimpleButton5, null), Item(resetAuthenticationCustomSimpleButton, null),
                Item(authenticationOverrideTrimComboBoxEdit, "Re-authentication"), Item(DisplayNameTrimEdit, "Display Name"),
                Item(userPictureEdit, "Photo"), Item(sigPictureEdit, "Signature"), tabbedControlGroup1);

            customLayoutControl1.Controls.AddRange(new Control[] {
                LoginTrimEdit, PasswordTrimEdit, customSimpleButton5, resetAuthenticationCustomSimpleButton, authenticationOverrideTrimComboBoxEdit,
                DisplayNameTrimEdit, userPictureEdit, sigPictureEdit, emailHostLookUpEdit, trimEdit1, trimEdit2, trimEdit3, emailTenantIdTrimEdit,
                customSimpleButton3, outlookComboBoxEdit, textHostLookUpEdit, trimEdit6, trimEdit4, trimEdit5, textTenantIdTrimEdit, customSimpleButton4,
                imagePrintPortTrimEdit, signatureRightsCheckList, agencyRightsCheckEdit, agencyRightsGridControl1, customSimpleButton2, customSimpleButton1,
                raterSetupAddDeleteGridControl1, defaultLOBLookUpEdit, defaultStateLookUpEdit, ralsaTiaCustomLookUpEdit, eulaCustomSimpleButton });
            customLayoutControl1.Root = layoutControlGroup1;

            LoginTrimEdit.ParseEditValue += LoginTrimEdit_ParseEditValue;
            customSimpleButton5.Click += customSimpleButton5_Click;
            resetAuthenticationCustomSimpleButton.Click += resetAuthenticationCustomSimpleButton_Click;
            userPictureEdit.Click += userPictureEdit_Click;
            sigPictureEdit.Click += sigPictureEdit_Click;
            emailHostLookUpEdit.EditValueChanged += emailHostLookUpEdit_EditValueChanged;
            customSimpleButton3.Click += customSimpleButton3_Click;
            outlookComboBoxEdit.SelectedIndexChanged += outlookComboBoxEdit_SelectedIndexChanged;
            textHostLookUpEdit.EditValueChanged += textHostLookUpEdit_EditValueChanged;
            customSimpleButton4.Click += customSimpleButton4_Click;
            customSimpleButton2.Click += customSimpleButton2_Click;
            customSimpleButton1.Click += customSimpleButton1_Click;
            eulaCustomSimpleButton.Click += eulaCustomSimpleButton_Click;
            customCheckEdit1.CheckedChanged += customCheckEdit1_CheckedChanged;

            Controls.Add(customLayoutControl1);
            Name = "UserEditControl";
            Size = new Size(520, 720);
            ResumeLayout(false);
        }

        private static LayoutControlItem Item(Control control, string text) =>
            new LayoutControlItem { Control = control, Text = text, TextVisible = text != null, TextSize = new Size(110, 13) };

        private static LayoutControlGroup Group(string text, params BaseLayoutItem[] items)
        {
            var group = new LayoutControlGroup { Text = text, TextVisible = text != null };
            group.Items.AddRange(items);
            return group;
        }

        #endregion
    }
}
