/*
 * Lets the user pick one or more AL3 transaction codes as policy transaction triggers, each shown
 * in a checked combo box as its code value with its description. SetUpControl loads the codes from
 * SystemTypes once and ticks those found in a saved TriggerDetails. GetDetails collects the ticked
 * code values in list order, and ValidateControl refuses to continue while nothing is selected.
 */
using ActionsShared.Classes;
using Entities;
using Entities.PolicyAlerts;
using Proxies;
using System;
using System.Linq;
using System.Windows.Forms;
using SystemShared;

namespace AdminLib.Actions.Controls
{
    public partial class PolicyTransactionTriggerControl : UserControl, ITriggerControl
    {
        public string Code { get; private set; }

        public PolicyTransactionTriggerControl()
        {
            InitializeComponent();
            this.Code = "POLT";
        }

        /// <summary>
        /// The list is loaded only while the box is empty, which keeps repeated calls from adding
        /// duplicate entries. Existing ticks are never cleared here.
        /// </summary>
        public void SetUpControl(TriggerDetails details, Guid? headerUID = null)
        {
            //set the multi select box content
            if (this.typeCustomCheckedComboBox.Properties.Items.Count <= 0)
            {
                foreach (var tran in SystemTypes.AL3TransactionCodes)
                {
                    // The code value PCH is left out of the list, so it can never be ticked. A
                    // saved PCH value finds no entry, so GetDetails drops it.
                    if(tran.AL3CodeValue == "PCH")
                    {
                        continue;
                    }
                    
                    this.typeCustomCheckedComboBox.Properties.Items.Add(tran.AL3CodeValue, tran.AL3CodeDescription);
                }
            }

            //set the previously selected items state so user will be able to edit them
            foreach (var item in details.ItemList)
            {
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
            //we need at least one transaction type selected

            if (string.IsNullOrEmpty(Convert.ToString(this.typeCustomCheckedComboBox.EditValue)))
            {
                MessageBox.Show("Please select at least one transaction type");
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
