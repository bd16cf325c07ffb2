// Stand-in for the third-party TurboRater rating library, which no registry here serves: its
// state and insurance-line enums, the state tables indexed by the enum's value, and EnumHelper.
using System;
using System.ComponentModel;
using System.Reflection;

namespace TurboRater
{
    public enum USState
    {
        None, AL, AK, AZ, AR, CA, CO, CT, DE, DC, FL, GA, HI, ID, IL, IN, IA, KS, KY, LA, ME, MD, MA, MI, MN, MS,
        MO, MT, NE, NV, NH, NJ, NM, NY, NC, ND, OH, OK, OR, PA, RI, SC, SD, TN, TX, UT, VT, VA, WA, WV, WI, WY,
        PR, US, All, Other
    }

    public static class ITCConstants
    {
        /// <summary>The state names, indexed by the USState value.</summary>
        public static readonly string[] StateNames =
        {
            "None", "Alabama", "Alaska", "Arizona", "Arkansas", "California", "Colorado", "Connecticut", "Delaware",
            "District of Columbia", "Florida", "Georgia", "Hawaii", "Idaho", "Illinois", "Indiana", "Iowa", "Kansas",
            "Kentucky", "Louisiana", "Maine", "Maryland", "Massachusetts", "Michigan", "Minnesota", "Mississippi",
            "Missouri", "Montana", "Nebraska", "Nevada", "New Hampshire", "New Jersey", "New Mexico", "New York",
            "North Carolina", "North Dakota", "Ohio", "Oklahoma", "Oregon", "Pennsylvania", "Rhode Island",
            "South Carolina", "South Dakota", "Tennessee", "Texas", "Utah", "Vermont", "Virginia", "Washington",
            "West Virginia", "Wisconsin", "Wyoming", "Puerto Rico", "United States", "All", "Other"
        };

        /// <summary>The state abbreviations, indexed by the USState value.</summary>
        public static readonly string[] StateAbbreviations = Enum.GetNames(typeof(USState));
    }

    public static class EnumHelper
    {
        /// <summary>The member's Description attribute, else its name.</summary>
        public static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>The member named by the text, or defaultValue when none is.</summary>
        public static object Parse(Type enumType, string value, bool ignoreCase, object defaultValue)
        {
            try
            {
                return Enum.Parse(enumType, value, ignoreCase);
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
        }
    }
}

namespace TurboRater.Insurance
{
    public enum InsuranceLine
    {
        None,
        [Description("Personal Auto")] PersonalAuto,
        [Description("Homeowners")] Homeowners,
        [Description("Dwelling Fire")] DwellingFire,
        [Description("Umbrella")] Umbrella,
        [Description("Inland Marine")] InlandMarine,
        [Description("Bond")] Bond,
        [Description("Commercial Auto")] CommercialAuto
    }
}
