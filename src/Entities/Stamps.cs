using System;

namespace Entities
{
	/// <summary>A ready text of a section (NOTE, TASK, EMAIL, APPT), kept also as RTF.</summary>
	public partial class Stamp
	{
		public Guid UID { get; set; }
		public string Section { get; set; }
		public string Description { get; set; }
		public string Text { get; set; }
		public string RTF { get; set; }
	}

	public class StampsView
	{
		public Guid UID { get; set; }
		public string Description { get; set; }
		public string SectionDescription { get; set; }
	}
}

namespace Entities.Merge
{
	public class MergeTemplateView
	{
		public string TemplateCategoryName { get; set; }
		public string DisplayName { get; set; }
	}
}
