/*
 * Lets the user pick one or more activity note types as alert triggers, loaded from the thin data
 * service into a checked combo box sorted by description. SetUpControl fills the list once and
 * ticks the entries found in a saved TriggerDetails. GetDetails reads the ticked values back into
 * a new TriggerDetails, and ValidateControl rejects an empty selection. SetUpControl must run
 * before GetDetails can return anything, because the box starts with no items.
 */
using ActionsShared.Classes;
using Entities.PolicyAlerts;
using Proxies;
using System;
using System.Linq;
using System.Windows.Forms;
using SystemShared;

namespace AdminLib.Actions.Controls
{
    public partial class AlertTriggerControl : UserControl, ITriggerControl
    {
        public string Code { get; private set; }

        public AlertTriggerControl()
        {
            InitializeComponent();
            this.Code = "ALERT";
        }

        /// <summary>
        /// The Items.Count guard makes repeat calls reuse the loaded list instead of calling the
        /// service again and adding duplicate entries. Ticking here only sets Checked and never
        /// clears a tick, so entries ticked earlier stay ticked.
        /// </summary>
        public void SetUpControl(TriggerDetails details, Guid? headerUID = null)
        {
            //set the multi select box content
            if (this.typeCustomCheckedComboBox.Properties.Items.Count <= 0)
            {
                foreach (var alertType in ProxyManager.ThinDataServiceProxy.GetActivityNoteTypes().OrderBy(a => a.Description))
                {
                    this.typeCustomCheckedComboBox.Properties.Items.Add(alertType.Code, alertType.Description);
                }
            }

            //set the previously selected items state so user will be able to edit them
            foreach (var item in details.ItemList)
            {
                // Entries are matched by string form, so a saved value matches an entry when both
                // ToString results are identical. A saved value with no matching entry is skipped.
                for (int i = 0; i < this.typeCustomCheckedComboBox.Properties.Items.Count; i++)
                {
                    if (this.typeCustomCheckedComboBox.Properties.Items[i].Value.ToString() ==
                        item.ToString())
                    {
                        this.typeCustomCheckedComboBox.Properties.Items[i].CheckState =
                                    CheckState.Checked;
                    }
                }
            }
        }

        public TriggerDetails GetDetails()
        {
            TriggerDetails retVal = new TriggerDetails();

            //get the ticked items
            for (int i = 0; i < this.typeCustomCheckedComboBox.Properties.Items.Count; i++)
            {
                if (this.typeCustomCheckedComboBox.Properties.Items[i].CheckState == CheckState.Checked)
                {
                    retVal.ItemList.Add(this.typeCustomCheckedComboBox.Properties.Items[i].Value);
                }
            }

            return retVal;
        }

        public bool ValidateControl()
        {
            //check if we have enough data for action/action condition
            //we need at least one alert type selected

            if (string.IsNullOrEmpty(Convert.ToString(this.typeCustomCheckedComboBox.EditValue)))
            {
                MessageBox.Show("Please select at least one alert type");
                this.ActiveControl = this.typeCustomCheckedComboBox;

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
