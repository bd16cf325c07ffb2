// Stand-in for the data service (see DataService.cs): the rater settings and the RalsaTia coverages.
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using Entities.Quotes;

namespace Proxies
{
    public partial class DataService
    {
        public List<RaterSetting> RaterSettings { get; } = new List<RaterSetting>();
        public List<RalsaTiaMasterCoverage> RalsaTiaMasterCoverages { get; } = new List<RalsaTiaMasterCoverage>();

        /// <summary>The stored setting of that name, or a new one with nothing ticked when none is stored.</summary>
        public RaterSetting GetRaterSettings(string name) => RaterSettings.FirstOrDefault(s => s.Name == name) ?? new RaterSetting { Name = name };

        public void SaveRaterSettings(RaterSetting setting)
        {
            RaterSettings.RemoveAll(s => s.Name == setting.Name);
            RaterSettings.Add(setting);
        }

        /// <summary>The codes of the coverages that the state has.</summary>
        public List<string> GetRalsaTiaStateCoverages(string stateAbbreviation) =>
            RalsaTiaMasterCoverages.Where(c => c.State == stateAbbreviation).Select(c => c.Code).Distinct().ToList();

        public List<RalsaTiaMasterCoverage> GetRalsaTiaMasterCoveragesList(string line, string state, string code) =>
            RalsaTiaMasterCoverages.Where(c => c.Line == line && c.State == state && c.Code == code).ToList();

        /// <summary>Marks the option as its coverage's default, or not.</summary>
        public void UpdateRalsaTiaMasterCoverage(Guid uid, bool isDefault)
        {
            foreach (var coverage in RalsaTiaMasterCoverages.Where(c => c.UID == uid)) coverage.DefaultValue = isDefault;
        }
    }
}
