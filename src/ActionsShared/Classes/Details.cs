using System;
using System.Collections.Generic;

namespace ActionsShared.Classes
{
    /// <summary>The codes that a trigger fires on.</summary>
    public class TriggerDetails
    {
        public List<object> ItemList { get; set; } = new List<object>();
    }

    /// <summary>Who an action goes to: one role, or the specific users.</summary>
    public class AssignedUserDetails
    {
        public List<Guid> SpecificUsers { get; set; } = new List<Guid>();
        public bool CustomerCSR { get; set; }
        public bool CustomerProducer { get; set; }
        public bool PolicyCSR { get; set; }
        public bool PolicyProducers { get; set; }
    }

    /// <summary>The customer's own phone number, or a specific one.</summary>
    public class PhoneNumberDetails
    {
        public bool CustomerPhone { get; set; }
        public string SpecificPhone { get; set; }
    }

    /// <summary>The report that a schedule runs and the users who receive it.</summary>
    public class ReportDetails
    {
        public Guid ReportUID { get; set; }
        public AssignedUserDetails UserDetails { get; set; } = new AssignedUserDetails();
    }

    /// <summary>A time of day and the days of the week that a schedule runs on.</summary>
    public class SpecificTimeDetails
    {
        public DateTime Time { get; set; } = DateTime.Today.AddHours(8);
        public List<DayOfWeek> Days { get; set; } = new List<DayOfWeek>();
    }
}
