using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Entities;
using Proxies;

namespace Reports.Shared.Controls
{
    /// <summary>
    /// Lists the reports that the data service holds, with a find box above the list when
    /// FindEnabled is set.
    /// </summary>
    public class ReportSelectionControl : UserControl
    {
        readonly TrimEdit findTrimEdit = new TrimEdit { Dock = DockStyle.Top };
        readonly ListBox reportListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", IntegralHeight = false };
        List<ReportsView> _reports = new List<ReportsView>();

        public ReportSelectionControl()
        {
            Controls.Add(reportListBox);
            Controls.Add(findTrimEdit);
            findTrimEdit.EditValueChanged += (s, e) => ShowReports();
        }

        public bool FindEnabled
        {
            get => findTrimEdit.Visible;
            set => findTrimEdit.Visible = value;
        }

        public ReportsView SelectedReport => reportListBox.SelectedItem as ReportsView;

        /// <summary>Loads the reports, the active ones alone when activeOnly is set.</summary>
        public void SetUpControl(bool activeOnly, bool findEnabled)
        {
            FindEnabled = findEnabled;
            _reports = ProxyManager.ThinDataServiceProxy.GetReports(activeOnly);
            ShowReports();
        }

        /// <summary>
        /// Clears the find box and selects the report with that UID, or the first listed report
        /// when that one is not listed, so the list always holds a selection while it lists reports.
        /// </summary>
        public void ResetControl(Guid reportUID)
        {
            findTrimEdit.EditValue = null;
            ShowReports();
            reportListBox.SelectedItem = _reports.FirstOrDefault(r => r.UID == reportUID) ?? _reports.FirstOrDefault();
        }

        void ShowReports()
        {
            var find = Convert.ToString(findTrimEdit.EditValue) ?? string.Empty;
            reportListBox.Items.Clear();
            reportListBox.Items.AddRange(_reports.Where(r => (r.Name ?? string.Empty).IndexOf(find, StringComparison.OrdinalIgnoreCase) >= 0).ToArray());
        }
    }
}
