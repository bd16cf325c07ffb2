/*
 * Adds a rater setting and master coverage options for two states, makes sure a current user
 * exists, then hosts a RalsaTiaDesktop filling the page. The settings keep states and lines in the
 * "A, B" form that RaterSetting uses.
 */
using System;
using System.Windows.Forms;
using AdminLib.RalsaTia.Controls;
using Entities;
using Entities.Quotes;
using Proxies;
using SystemShared;

namespace AdminLib.Example
{
    static partial class Program
    {
        static TabPage RalsaTiaPage()
        {
            var data = ProxyManager.ThinDataServiceProxy;
            data.RaterSettings.Add(new RaterSetting { Name = "XanaR", RalsaTiaRatingStates = "OH, TX", RalsaTiaLOBs = "PersonalAuto", CSS = "body { font-family: sans-serif; }" });
            // Two states times five options gives ten coverages; in each state BI has three
            // options with 50/100 as default and COLL two with the 500 deductible as default, so
            // each code has one default per state.
            foreach (var state in new[] { "OH", "TX" })
                foreach (var (code, display, isDefault) in new[] { ("BI", "25/50", false), ("BI", "50/100", true), ("BI", "100/300", false), ("COLL", "500 deductible", true), ("COLL", "1000 deductible", false) })
                    data.RalsaTiaMasterCoverages.Add(new RalsaTiaMasterCoverage { UID = Guid.NewGuid(), Line = "AUTOP", State = state, Code = code, Display = display, DefaultValue = isDefault });
            // An existing user is kept; one with a new UID is set only when none is set.
            if (SystemGlobals.User == null) SystemGlobals.User = new User { UID = Guid.NewGuid() };
            var page = new TabPage("RalsaTia");
            page.Controls.Add(new RalsaTiaDesktop { Dock = DockStyle.Fill });
            return page;
        }
    }
}
