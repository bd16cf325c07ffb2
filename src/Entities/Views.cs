/*
 * List rows that the example seeds: users and reports, whose Active starts true, AL3 code and
 * description pairs, and activity note types.
 */
using System;

namespace Entities
{
    public partial class UsersView
    {
        public Guid UID { get; set; }
        public string DisplayName { get; set; }
        public bool Active { get; set; } = true;
    }

    public class AL3CoverageCodesView
    {
        public string AL3CodeValue { get; set; }
        public string AL3CodeDescription { get; set; }
    }

    public class ReportsView
    {
        public Guid UID { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; } = true;
    }
}

namespace Entities.PolicyAlerts
{
    public class ActivityNoteType
    {
        /// <summary>
        /// The value that trigger item lists hold, as "CLM" in the example.
        /// </summary>
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
