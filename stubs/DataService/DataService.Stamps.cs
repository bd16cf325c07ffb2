// Stand-in for the data service (see DataService.cs): the stamps and their sections. Like a
// service, it hands out and keeps copies, so a change counts only once it is saved.
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;

namespace Proxies
{
	public partial class DataService
	{
		public List<Stamp> Stamps { get; } = new List<Stamp>();

		/// <summary>The sections' lookup table: description and code.</summary>
		public List<Item> StampSections { get; } = new List<Item>
		{
			new Item("Appointment", "APPT"), new Item("Email", "EMAIL"), new Item("Note", "NOTE"), new Item("Task", "TASK")
		};

		public List<Item> GetStampSections() => StampSections.ToList();

		/// <summary>The section's stamps; as in the database, the code is compared without regard to case.</summary>
		public List<Stamp> GetStampsBySection(string section) =>
			Stamps.Where(s => string.Equals(s.Section, section, StringComparison.OrdinalIgnoreCase)).Select(Copy).ToList();

		public List<StampsView> GetStamps() => Stamps.Select(s => new StampsView
		{
			UID = s.UID,
			Description = s.Description,
			SectionDescription = StampSections.FirstOrDefault(i => Equals(i.Value, s.Section))?.Description ?? s.Section
		}).ToList();

		public void SaveStamp(Stamp stamp)
		{
			int index = Stamps.FindIndex(s => s.UID == stamp.UID);
			if (index < 0) Stamps.Add(Copy(stamp));
			else Stamps[index] = Copy(stamp);
		}

		static Stamp Copy(Stamp s) => new Stamp { UID = s.UID, Section = s.Section, Description = s.Description, Text = s.Text, RTF = s.RTF };
	}
}
