/*
 * Handles the account-related actions of the user edit control: connecting or verifying the email
 * and text sending accounts, setting a new password, resetting stored authentications, enabling
 * tabs and releasing pictures on disposal. The email and text paths mirror each other. When the
 * chosen host lookup holds one fixed GUID, the control authenticates through
 * MicrosoftAuthentication using a tenant ID and saves the resulting IntegrationAccount through the
 * thin data service proxy. Otherwise it calls VerifyEmailSettings with the credentials stored on
 * the User. The EditValueChanged handlers apply the same GUID test, so the visible layout items
 * and button captions match the branch the click handlers will take.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using System.Windows.Forms;
using Proxies;
using Entities;
using SystemShared;
using Common;
using CustomControls;
using SystemShared.Authentication;

namespace AdminLib.Users.Controls
{
    public partial class UserEditControl : BaseDataContainerControl
    {
        /// <summary>
        /// Depending on the host chosen in emailHostLookUpEdit, either connects the user's
        /// Microsoft email account or verifies ordinary mail settings.
        /// </summary>
        private async void customSimpleButton3_Click(object sender, EventArgs e)
        {
            // The null and empty checks run first so Guid.Parse never receives an empty value;
            // only the one fixed GUID takes the Microsoft branch.
            if (emailHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(emailHostLookUpEdit.EditValue.ToString()) && Guid.Parse(emailHostLookUpEdit.EditValue.ToString()) == Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"))
            {
                if (string.IsNullOrEmpty(emailTenantIdTrimEdit.Text))
                {
                    // Authentication cannot start without a tenant ID, so focus moves to that
                    // field and the handler stops.
                    MessageBox.Show("You must enter a Tenant ID in order to Authenticate with Microsoft.");
                    this.ActiveControl = emailTenantIdTrimEdit;
                    return;
                }

                IntegrationAccount account = (this.DataSource as User).MicrosoftEmailAccount;

                // The flag is taken before any assignment because its negation is passed to
                // SaveIntegrationAccount: an account that already existed is saved with true, a
                // newly built one with false.
                bool newMicrosoftAccountNeeded = account == null;

                if (newMicrosoftAccountNeeded)
                {
                    account = new IntegrationAccount
                    {
                        IntegrationCode = "MSFT_IMS_EMAIL",
                    };
                }

                // The tenant ID reaches the authenticator through the account's ApiKey field.
                account.ApiKey = emailTenantIdTrimEdit.Text;

                var authenticator = new MicrosoftAuthentication(account);
                authenticator.ShowAuthenticationForm = this.ShowAuthenticationForm;
                // Awaiting keeps the UI thread free while authentication runs; the lines below
                // execute only after it completes.
                await authenticator.Authenticate();

                // The account is read back from the authenticator rather than taken from the local
                // variable, then stamped with the user's UID and the email integration code before
                // it is saved.
                var finalAccount = authenticator.IntegrationAccount;
                finalAccount.UserUID = (this.DataSource as User).UID;
                finalAccount.IntegrationCode = "MSFT_IMS_EMAIL";

                ProxyManager.ThinDataServiceProxy.SaveIntegrationAccount(finalAccount, !newMicrosoftAccountNeeded);

                (this.DataSource as User).MicrosoftEmailAccount = finalAccount;

                // trimEdit1 is the same field that emailHostLookUpEdit_EditValueChanged fills with
                // the account id.
                trimEdit1.Text = (this.DataSource as User).MicrosoftEmailAccount.AccountId;
            }
            else
            {
                User user = this.DataSource as User;
                // For any other host, the settings are checked with the return address, login and
                // password held on the User.
                this.VerifyEmailSettings(emailHostLookUpEdit.SelectedItem as EmailHostsView, user.ReturnEmail, user.EmailLogin, user.EmailPassword);
            }
        }
        /// <summary>
        /// Text counterpart of customSimpleButton3_Click. It uses textHostLookUpEdit,
        /// textTenantIdTrimEdit, MicrosoftTextAccount, the MSFT_IMS_TEXT code and trimEdit6 in
        /// place of their email equivalents.
        /// </summary>
        private async void customSimpleButton4_Click(object sender, EventArgs e)
        {
            User u = this.DataSource as User;
            if (textHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(textHostLookUpEdit.EditValue.ToString()) && Guid.Parse(textHostLookUpEdit.EditValue.ToString()) == Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"))
            {
                if (string.IsNullOrEmpty(textTenantIdTrimEdit.Text))
                {
                    MessageBox.Show("You must enter a Tenant ID in order to Authenticate with Microsoft.");
                    this.ActiveControl = textTenantIdTrimEdit;
                    return;
                }

                IntegrationAccount account = (this.DataSource as User).MicrosoftTextAccount;

                bool newMicrosoftAccountNeeded = account == null;

                if (newMicrosoftAccountNeeded)
                {
                    account = new IntegrationAccount
                    {
                        IntegrationCode = "MSFT_IMS_TEXT",
                    };
                }

                account.ApiKey = textTenantIdTrimEdit.Text;

                var authenticator = new MicrosoftAuthentication(account);
                authenticator.ShowAuthenticationForm = this.ShowAuthenticationForm;
                await authenticator.Authenticate();

                var finalAccount = authenticator.IntegrationAccount;
                finalAccount.UserUID = (this.DataSource as User).UID;
                finalAccount.IntegrationCode = "MSFT_IMS_TEXT";

                ProxyManager.ThinDataServiceProxy.SaveIntegrationAccount(finalAccount, !newMicrosoftAccountNeeded);

                (this.DataSource as User).MicrosoftTextAccount = finalAccount;

                trimEdit6.Text = (this.DataSource as User).MicrosoftTextAccount.AccountId;
            }
            else
            {
                // Text settings reuse VerifyEmailSettings, passing the user's text return address,
                // login and password.
                this.VerifyEmailSettings(textHostLookUpEdit.SelectedItem as EmailHostsView, u.TextReturnEmail, u.TextLogin, u.TextPassword);
            }
        }

        /// <summary>
        /// Opens PasswordPrompt for the user's UID. Only an OK result copies the new password into
        /// both the edit and the User, so cancelling leaves both unchanged; the using block
        /// disposes the dialog once it closes.
        /// </summary>
        private void customSimpleButton5_Click(object sender, EventArgs e)
        {
            User u = this.DataSource as User;
            using (AdminLib.Password.PasswordPrompt pp = new AdminLib.Password.PasswordPrompt(u.UID, true))
            {
                if (pp.ShowDialog() == DialogResult.OK)
                {
                    PasswordTrimEdit.Text = pp.NewPassword;
                    u.Password = PasswordTrimEdit.Text;
                }
            }
        }

        private void resetAuthenticationCustomSimpleButton_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show("You are about to reset user authentication for this user. Do you wish to proceed?", "Reset User", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The deletion is keyed only by the user's UID and goes straight to the proxy; the
                // bound User object is not changed here.
                ProxyManager.ThinDataServiceProxy.DeleteUserAuthentications((this.DataSource as User).UID);
                MessageBox.Show("This user has been reset");
            }
        }

        /// <summary>
        /// Sets the enabled state of the password helper buttons and keeps the password edit read-only.
        /// </summary>
        public void SetEnabledStateForPassword(bool enabled)
        {
            resetAuthenticationCustomSimpleButton.Enabled = enabled;
            // The password edit stays read-only whatever the flag, so the password can be changed
            // only through the prompt opened by customSimpleButton5.
            PasswordTrimEdit.ReadOnly = true;
            customSimpleButton5.Enabled = enabled;
        }

        /// <summary>
        /// Sets the enabled state of the tabs.
        /// </summary>
        public void SetEnabledStateForTabs(bool enabled)
        {

            #region Handle Agency Rights Tab
            // Each tab page is cast to LayoutControlGroup and its PageEnabled follows the flag.
            foreach (var i in this.tabbedControlGroup1.TabPages)
                (i as LayoutControlGroup).PageEnabled = enabled;

            // Every call returns the selection to layoutControlGroup2, whether tabs are being
            // enabled or disabled.
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup2;
            this.agencyRightsCheckEdit.Enabled = this.agencyRightsGridControl1.Enabled = enabled;
            #endregion

            #region Handle Support Rights Tab
            this.layoutControlGroup5.Enabled = enabled;
            #endregion
            #region Handle Portal Rights Tab
            this.layoutControlGroup9.Enabled = enabled;
            #endregion

        }

        /// <summary>
        /// Removes every space from typed login text before it becomes the edit value, so "j smith"
        /// parses to "jsmith"; a null value is left as it is.
        /// </summary>
        private void LoginTrimEdit_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value == null)
                return;

            e.Value = e.Value.ToString().Replace(" ", "");
        }

        private void eulaCustomSimpleButton_Click(object sender, EventArgs e)
        {
            // With no rater user chosen there is no agreement to show.
            if (ralsaTiaCustomLookUpEdit.EditValue == null)
                return;
            // The form is shown non-modally and receives the lookup's value as a string.
            new Raters.Forms.RalsaTiaForm(ralsaTiaCustomLookUpEdit.EditValue.ToString()).Show();
        }

        private void emailHostLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Uses the same GUID test as customSimpleButton3_Click, so the layout shown always
            // matches the branch a click will take.
            if (emailHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(emailHostLookUpEdit.EditValue.ToString()) && Guid.Parse(emailHostLookUpEdit.EditValue.ToString()) == Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"))
            {
                // With an existing Microsoft account, its id is shown and trimEdit2 and trimEdit3
                // are blanked; without one, those fields keep their current text.
                if ((this.DataSource as User).MicrosoftEmailAccount != null)
                {
                    trimEdit1.Text = (this.DataSource as User).MicrosoftEmailAccount.AccountId;
                    trimEdit2.Text = "";
                    trimEdit3.Text = "";
                }
                // The credential fields are hidden and the tenant ID field is shown, because the
                // Microsoft branch reads only the tenant ID.
                emailUserInfoLayoutControlGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                emailTenantIdLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                customSimpleButton3.Text = "Connect to Microsoft Account";
            }
            else
            {
                // For other hosts the credential fields return and the tenant ID field is hidden.
                emailUserInfoLayoutControlGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                emailTenantIdLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                customSimpleButton3.Text = "Verify Email Settings";
            }
        }

        private void textHostLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Text counterpart of emailHostLookUpEdit_EditValueChanged, driving trimEdit4 to
            // trimEdit6, the text layout items and customSimpleButton4's caption.
            if (textHostLookUpEdit.EditValue != null && !string.IsNullOrEmpty(textHostLookUpEdit.EditValue.ToString()) && Guid.Parse(textHostLookUpEdit.EditValue.ToString()) == Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0"))
            {
                if ((this.DataSource as User).MicrosoftTextAccount != null)
                {
                    trimEdit6.Text = (this.DataSource as User).MicrosoftTextAccount.AccountId;
                    trimEdit4.Text = "";
                    trimEdit5.Text = "";
                }
                textUserInfoLayoutControlGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                textTenantIdLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                customSimpleButton4.Text = "Connect to Microsoft Account";
            }
            else
            {
                textUserInfoLayoutControlGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                textTenantIdLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                customSimpleButton4.Text = "Verify Text Settings";
            }
        }

        /// <summary>
        /// Detaches the button, picture and combo handlers, and disposes both picture edits
        /// together with their images, before the designer components and the base class are
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception raised during this cleanup is swallowed, so disposal of the components
            // and the base class still runs.
            try
            {
                customSimpleButton4.Click -= customSimpleButton4_Click;
                customSimpleButton3.Click -= customSimpleButton3_Click;
                outlookComboBoxEdit.SelectedIndexChanged -= outlookComboBoxEdit_SelectedIndexChanged;
                customSimpleButton1.Click -= customSimpleButton1_Click;
                customSimpleButton2.Click -= customSimpleButton2_Click;
                sigPictureEdit.Click -= sigPictureEdit_Click;
                userPictureEdit.Click -= userPictureEdit_Click;

                // Each image is disposed on its own, before its picture edit.
                if (userPictureEdit.Image != null)
                    userPictureEdit.Image.Dispose();
                userPictureEdit.Dispose();

                if (sigPictureEdit.Image != null)
                    sigPictureEdit.Image.Dispose();
                sigPictureEdit.Dispose();
            }
            catch (Exception)
            {
            }

            // The components container is disposed only when disposing is true.
            if (disposing && components != null)
                components.Dispose();

            // The base class dispose runs last, after the control's own cleanup.
            base.Dispose(disposing);
        }
    }
}
