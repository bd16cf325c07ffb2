/*
 * Loads the rater setting when constructed, shows its Url in a trimmed edit box under a label, and
 * on OK writes the box's value back into that setting and saves it through the data service;
 * Cancel just closes.
 */
using System;
using System.Windows.Forms;
using CustomControls;
using Entities;
using Proxies;

namespace AdminLib.RalsaTia.Forms
{
    /// <summary>Edits the RalsaTia rater's setting; OK saves it through the data service.</summary>
    public class RalsaTiaRaterSettingForm : Form
    {
        private readonly RaterSetting setting = Raters.Classes.RalsaTia.GetSettings();
        private readonly TrimEdit urlTrimEdit = new TrimEdit { Dock = DockStyle.Top };
        private readonly OkCancelControl okCancelControl1 = new OkCancelControl { Dock = DockStyle.Bottom };

        public RalsaTiaRaterSettingForm()
        {
            this.Text = "RalsaTia Rater Settings";
            this.Height = 140;
            this.urlTrimEdit.EditValue = this.setting.Url;
            this.okCancelControl1.OkClick += okCancelControl1_OkClick;
            this.okCancelControl1.CancelClick += (s, e) => Close();
            // The label follows the edit in the collection so that, with both docked Top, it is
            // docked first and sits above the edit box.
            this.Controls.AddRange(new Control[] { this.urlTrimEdit, new Label { Text = "Rater address", Dock = DockStyle.Top }, this.okCancelControl1 });
        }

        private void okCancelControl1_OkClick(object sender, EventArgs e)
        {
            // An empty or null EditValue stores a null Url.
            this.setting.Url = (string)this.urlTrimEdit.EditValue;
            ProxyManager.ThinDataServiceProxy.SaveRaterSettings(this.setting);
            Close();
        }
    }
}
