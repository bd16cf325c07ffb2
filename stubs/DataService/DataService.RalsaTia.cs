// Stand-in for the data service (see DataService.cs): the rater settings.
using System.Collections.Generic;
using System.Linq;
using Entities;

namespace Proxies
{
    public partial class DataService
    {
        public List<RaterSetting> RaterSettings { get; } = new List<RaterSetting>();

        public RaterSetting GetRaterSettings(string name) => RaterSettings.FirstOrDefault(s => s.Name == name);

        public void SaveRaterSettings(RaterSetting setting)
        {
            RaterSettings.RemoveAll(s => s.Name == setting.Name);
            RaterSettings.Add(setting);
        }
    }
}
