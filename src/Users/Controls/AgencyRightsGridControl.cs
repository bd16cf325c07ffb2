using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Entities;
using Proxies;

namespace AdminLib.Users.Controls
{
    /// <summary>
    /// Lists the agencies with a tick for each one that the user has rights to.
    /// </summary>
    public class AgencyRightsGridControl : UserControl
    {
        private readonly CheckedListBoxControl agencyCheckedListBoxControl = new CheckedListBoxControl { Dock = DockStyle.Fill };

        public AgencyRightsGridControl()
        {
            Controls.Add(agencyCheckedListBoxControl);
        }

        /// <summary>Lists the agencies, ticking those among the user's agencies.</summary>
        public void SetAgencies(IEnumerable<Agency> userAgencies)
        {
            agencyCheckedListBoxControl.Items.Clear();
            foreach (var agency in ProxyManager.ThinDataServiceProxy.GetAgencies(false))
            {
                int index = agencyCheckedListBoxControl.Items.Add(agency, agency.Name);
                agencyCheckedListBoxControl.SetItemChecked(index, userAgencies.Any(a => a.UID == agency.UID));
            }
        }

        /// <summary>The agencies ticked.</summary>
        public List<Agency> GetSelected() => agencyCheckedListBoxControl.Items.GetCheckedValues().Cast<Agency>().ToList();
    }
}
