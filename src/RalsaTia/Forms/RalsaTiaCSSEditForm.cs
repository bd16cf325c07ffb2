/*
 * Shows the rater setting's style sheet text in a multiline box and, on OK, writes the edited text
 * back into that same setting object and saves it through the data service before closing; Cancel
 * closes without saving.
 */
using System;
using System.Windows.Forms;
using CustomControls;
using Entities;
using Proxies;

namespace AdminLib.RalsaTia.Forms
{
    /// <summary>Edits the style sheet of the rater's pages, kept with the rater's setting; OK saves it.</summary>
    public class RalsaTiaCSSEditForm : Form
    {
        /// <summary>
        /// Fetched once per form instance, so OK sends back this copy with only its CSS altered by
        /// the form.
        /// </summary>
        private readonly RaterSetting setting = Raters.Classes.RalsaTia.GetSettings();
        private readonly TextBox cssTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false };
        private readonly OkCancelControl okCancelControl1 = new OkCancelControl { Dock = DockStyle.Bottom };

        public RalsaTiaCSSEditForm()
        {
            this.Text = "RalsaTia Style Sheet";
            this.cssTextBox.Text = this.setting.CSS;
            this.okCancelControl1.OkClick += okCancelControl1_OkClick;
            this.okCancelControl1.CancelClick += (s, e) => Close();
            this.Controls.AddRange(new Control[] { this.cssTextBox, this.okCancelControl1 });
        }

        private void okCancelControl1_OkClick(object sender, EventArgs e)
        {
            this.setting.CSS = this.cssTextBox.Text;
            ProxyManager.ThinDataServiceProxy.SaveRaterSettings(this.setting);
            Close();
        }
    }
}
