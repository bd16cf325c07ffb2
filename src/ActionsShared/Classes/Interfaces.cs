using System;

namespace ActionsShared.Classes
{
    /// <summary>A control that edits the details of one kind of action trigger.</summary>
    public interface ITriggerControl
    {
        string Code { get; }
        void SetUpControl(TriggerDetails details, Guid? headerUID = null);
        TriggerDetails GetDetails();
        bool ValidateControl();
    }

    /// <summary>A control that edits the details of one kind of schedule, kept as XML.</summary>
    public interface IScheduleControl
    {
        string Code { get; }
        void SetUpControl(string details, Guid? headerUID = null);
        string GetDetails();
        bool ValidateControl();
    }
}
