/*
 * Adds a rater's page address and style sheet to RaterSetting, and defines the RalsaTia coverage
 * data: one default option UID per coverage code, and the master coverage options those UIDs point
 * to. The string indexer lets code read or write a default by a column name held at run time.
 */
using System;

namespace Entities
{
    public partial class RaterSetting
    {
        /// <summary>The address of the rater's pages.</summary>
        public string Url { get; set; }

        /// <summary>The style sheet that the rater's pages use.</summary>
        public string CSS { get; set; }
    }

    /// <summary>The default option (a master coverage UID) of each RalsaTia coverage, by upper-case column name.</summary>
    public class DefaultCoverage
    {
        /// <summary>
        /// Each property is named for a coverage code and holds the UID of that code's default
        /// master coverage; an unset one reads Guid.Empty.
        /// </summary>
        public Guid BI { get; set; }
        public Guid PD { get; set; }
        public Guid UM { get; set; }
        public Guid ADB { get; set; }
        public Guid MEDPM { get; set; }
        public Guid UNDUM { get; set; }
        public Guid UMPD { get; set; }
        public Guid PIP { get; set; }
        public Guid UNDPD { get; set; }
        public Guid WLB { get; set; }
        public Guid FEB { get; set; }
        public Guid PIPW { get; set; }
        public Guid ADDA { get; set; }
        public Guid APIP { get; set; }
        public Guid EXMED { get; set; }
        public Guid PIPPPO { get; set; }
        public Guid ADDG { get; set; }
        public Guid CFPB { get; set; }
        public Guid CWAIV { get; set; }
        public Guid FPB { get; set; }
        public Guid MEDEX { get; set; }
        public Guid MILLI { get; set; }
        public Guid OPTBI { get; set; }
        public Guid PIPDI { get; set; }
        public Guid PIPG { get; set; }
        public Guid PIPMEDEX { get; set; }
        public Guid PIPOBEL { get; set; }
        public Guid PIPP { get; set; }
        public Guid PIPVT { get; set; }
        public Guid PPI { get; set; }
        public Guid TORT { get; set; }
        public Guid AV { get; set; }
        public Guid COLL { get; set; }
        public Guid COMP { get; set; }
        public Guid RREIM { get; set; }
        public Guid TL { get; set; }
        public Guid GAP { get; set; }
        public Guid FG { get; set; }
        public Guid LCOL { get; set; }
        public Guid PIPDED { get; set; }
        public Guid UMPDDED { get; set; }
        public Guid UNDPDDED { get; set; }

        /// <summary>The column of that name.</summary>
        public object this[string column]
        {
            // The name must match a property exactly and with its case; otherwise GetProperty
            // returns null and this throws NullReferenceException. The result is a boxed Guid.
            get => GetType().GetProperty(column).GetValue(this);
            // The value must be a Guid: this["COLL"] = uid sets COLL, while a string value makes
            // SetValue throw ArgumentException.
            set => GetType().GetProperty(column).SetValue(this, value);
        }
    }
}

namespace Entities.Quotes
{
    /// <summary>An option of a RalsaTia coverage, for a line (AL3 code), state and coverage code.</summary>
    public class RalsaTiaMasterCoverage
    {
        /// <summary>
        /// The UID that DefaultCoverage properties hold.
        /// </summary>
        public Guid UID { get; set; }
        public string Line { get; set; }
        public string State { get; set; }
        public string Code { get; set; }
        public string Display { get; set; }
        /// <summary>
        /// Marks the option preselected; the example seeds one per code and state.
        /// </summary>
        public bool DefaultValue { get; set; }
    }
}
