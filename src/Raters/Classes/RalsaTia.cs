using System.Linq;
using CustomControls;
using Entities;
using Proxies;

namespace Raters.Classes
{
    /// <summary>The program's side of the RalsaTia rater.</summary>
    public partial class RalsaTia
    {
        /// <summary>The rater's setting, as the data service holds it.</summary>
        public static RaterSetting GetSettings() => ProxyManager.ThinDataServiceProxy.GetRaterSettings("XanaR");

        /// <summary>The ticked values of the combo, as "A, B".</summary>
        public string SelectCheckedItems(CustomCheckedComboBox comboBox) =>
            string.Join(", ", comboBox.Properties.Items.GetCheckedValues().Select(v => v.ToString()));
    }
}
