using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using TurboRater;
using TurboRater.Insurance;

namespace AdminLib.Shared
{
    /// <summary>Reads the lines and states that a RalsaTia setting holds.</summary>
    public static class RalsaTia
    {
        /// <summary>The description and value of each insurance line that the setting holds.</summary>
        public static List<Item> GetSelectedLOBs(RaterSetting setting) =>
            Values<InsuranceLine>(setting?.RalsaTiaLOBs).Select(l => new Item(EnumHelper.GetDescription(l), l.ToString())).ToList();

        /// <summary>The name and value of each state that the setting holds.</summary>
        public static List<Item> GetSelectedStates(RaterSetting setting) =>
            Values<USState>(setting?.RalsaTiaRatingStates).Select(s => new Item(ITCConstants.StateNames[(int)s], s.ToString())).ToList();

        static IEnumerable<T> Values<T>(string list) where T : struct =>
            (list ?? string.Empty).Split(',').Select(v => v.Trim())
                .Where(v => Enum.TryParse(v, out T _)).Select(v => (T)Enum.Parse(typeof(T), v));
    }
}
