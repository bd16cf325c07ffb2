/*
 * Edits a schedule's time of day and weekdays with a time picker in up-down mode and a checked
 * combo of the seven days. SetUpControl copies a SpecificTimeDetails into the editors, GetDetails
 * builds a new one from them, and ValidateControl requires at least one checked day. Only the time
 * of day is kept in either direction.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ActionsShared.Classes;
using CustomControls;

namespace AdminLib.Actions.Controls.Schedule_Types
{
    /// <summary>Edits a SpecificTimeDetails: the time of day and the days of the week.</summary>
    public class TimeDetailsControl : UserControl
    {
        readonly DateTimePicker timeDateTimePicker = new DateTimePicker { Dock = DockStyle.Top, Format = DateTimePickerFormat.Time, ShowUpDown = true };
        readonly CustomCheckedComboBox daysCustomCheckedComboBox = new CustomCheckedComboBox { Dock = DockStyle.Top };

        public TimeDetailsControl()
        {
            // Both dock to the top and the last added docks first, so the picker sits above the
            // combo.
            Controls.Add(daysCustomCheckedComboBox);
            Controls.Add(timeDateTimePicker);
            // Sunday through Saturday, each item's value the DayOfWeek and its text the day's
            // name.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                daysCustomCheckedComboBox.Properties.Items.Add(day, day.ToString());
        }

        /// <summary>
        /// Details and its Days list must be non-null.
        /// </summary>
        public void SetUpControl(SpecificTimeDetails details)
        {
            // The stored date is dropped: 08:00 on any date shows as today at 08:00.
            timeDateTimePicker.Value = DateTime.Today.Add(details.Time.TimeOfDay);
            // Every item is set, so a day missing from details is unchecked instead of keeping an
            // earlier check.
            foreach (var item in daysCustomCheckedComboBox.Properties.Items)
                item.CheckState = details.Days.Contains((DayOfWeek)item.Value) ? CheckState.Checked : CheckState.Unchecked;
        }

        public SpecificTimeDetails GetDetails()
        {
            var details = new SpecificTimeDetails();
            // The date part is whatever day GetDetails runs; only the time of day matters.
            details.Time = DateTime.Today.Add(timeDateTimePicker.Value.TimeOfDay);
            // The checked values are boxed DayOfWeek, and Cast unboxes them.
            details.Days = daysCustomCheckedComboBox.Properties.Items.GetCheckedValues().Cast<DayOfWeek>().ToList();
            return details;
        }

        public bool ValidateControl()
        {
            if (!daysCustomCheckedComboBox.Properties.Items.GetCheckedValues().Any())
            {
                MessageBox.Show("Please select at least one day");
                // Moves focus to the combo so the missing day can be picked.
                ActiveControl = daysCustomCheckedComboBox;
                return false;
            }
            return true;
        }
    }
}
