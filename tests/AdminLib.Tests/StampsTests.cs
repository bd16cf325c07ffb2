/*
 * Checks the stamp helpers and controls against stamps stored in test data: the Methods helpers
 * that build menus from stamps and merge templates, ConvertStampToRTF, and the stamp frame and
 * grid controls. AddStamps seeds the data from SECTION:Description strings. Menu items are clicked
 * through PerformClick or, for DX items, through Choose, and each handler is expected to get the
 * clicked item as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AdminLib.Stamps.Classes;
using AdminLib.Stamps.Controls;
using CustomControls;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit.Menu;
using Entities;
using Entities.Merge;
using Proxies;
using Xunit;
using static AdminLib.Tests.TestSupport;

namespace AdminLib.Tests
{
	public class StampsTests
	{
		/// <summary>
		/// Each string is split on colons into section and description, and Text keeps the whole
		/// string. For example, NOTE:Called gives Section NOTE, Description Called and Text
		/// NOTE:Called.
		/// </summary>
		static DataService AddStamps(params string[] sectionAndDescription)
		{
			var data = NewData();
			foreach (var s in sectionAndDescription)
				data.Stamps.Add(new Stamp { UID = Guid.NewGuid(), Section = s.Split(':')[0], Description = s.Split(':')[1], Text = s });
			return data;
		}

		static string[] Texts(ToolStripItemCollection items) => items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();

		/// <summary>Raises the item's Click, as choosing it in the shown menu does.</summary>
		static void Choose(DXMenuItem item) => Field<EventHandler>(item, "Click")(item, EventArgs.Empty);

		[Fact]
		public void PopulateStamps_NoteAndAppointmentMenus()
		{
			AddStamps("NOTE:Called", "NOTE:Left message", "TASK:Follow up", "APPT:Review");
			object clicked = null;
			EventHandler handler = (s, e) => clicked = s;

			var note = new ToolStripMenuItem();
			// NOTE is expected to build Notes, Tasks and Emails submenus, with Emails present even
			// though no EMAIL stamp exists.
			Methods.PopulateStamps(note, "NOTE", handler);
			Assert.Equal(new[] { "Notes", "Tasks", "Emails" }, Texts(note.DropDownItems));
			var notes = ((ToolStripMenuItem)note.DropDownItems[0]).DropDownItems;
			Assert.Equal(new[] { "Called", "Left message" }, Texts(notes));
			Assert.Equal(new[] { "Follow up" }, Texts(((ToolStripMenuItem)note.DropDownItems[1]).DropDownItems));
			// Each stamp item carries its Stamp in Tag, and clicking it passes the item itself to
			// the handler.
			Assert.Equal("Left message", ((Stamp)notes[1].Tag).Description);
			notes[1].PerformClick();
			Assert.Same(notes[1], clicked);

			var appt = new ToolStripMenuItem();
			Methods.PopulateStamps(appt, "APPT", handler);
			Assert.Equal(new[] { "Appointments" }, Texts(appt.DropDownItems));
			Assert.Equal(new[] { "Review" }, Texts(((ToolStripMenuItem)appt.DropDownItems[0]).DropDownItems));

			var other = new ToolStripMenuItem();
			// TASK as the menu's section is expected to add nothing at the top level.
			Methods.PopulateStamps(other, "TASK", handler);
			Assert.Empty(other.DropDownItems);
		}

		[Fact]
		public void AddStampMenuItems_AddsTheSectionsStampsBesideTheItem()
		{
			AddStamps("TASK:Call back", "NOTE:Called", "TASK:Send quote");
			object clicked = null;
			var menu = new DXPopupMenu();
			var anchor = new DXMenuItem { Caption = "Insert" };
			menu.Items.Add(anchor);

			// The section's stamps go right after the anchor, in stored order. The NOTE stamp is
			// left out.
			Methods.AddStampMenuItems(anchor, "TASK", (s, e) => clicked = s);

			Assert.Equal(new[] { "Insert", "Call back", "Send quote" }, menu.Items.Select(i => i.Caption));
			Choose(menu.Items[2]);
			Assert.Same(menu.Items[2], clicked);
		}

		[Fact]
		public void AddStampMenuItems_SkipsStampsTheServiceMatchedOnlyWithoutCase()
		{
			// Stamps whose section differs from NOTE only in case are expected to be dropped,
			// leaving Called alone.
			AddStamps("note:Old", "NOTE:Called", "note:Older");
			var item = new ToolStripMenuItem();
			Methods.AddStampMenuItems(item, "NOTE", null);
			Assert.Equal(new[] { "Called" }, Texts(item.DropDownItems));

			var menu = new DXSubMenuItem();
			menu.Items.Add(new DXMenuItem());
			// For a DX item the stamps are added after it in the parent's items.
			Methods.AddStampMenuItems(menu.Items[0], "NOTE", null);
			Assert.Equal(new[] { null, "Called" }, menu.Items.Select(i => i.Caption));
		}

		[Fact]
		public void PopulateStamps_RichEditMenusGroupTemplatesByCategory()
		{
			var templates = new List<MergeTemplateView>
			{
				new MergeTemplateView { TemplateCategoryName = "Letters", DisplayName = "Welcome" },
				new MergeTemplateView { TemplateCategoryName = "Forms", DisplayName = "Claim" },
				new MergeTemplateView { TemplateCategoryName = "Letters", DisplayName = "Renewal" },
				new MergeTemplateView { TemplateCategoryName = "Letters", DisplayName = "Cancel" },
			};
			object clicked = null;
			var richMenu = new RichEditPopupMenu();
			// Templates are grouped by category in first-seen order (Letters, Forms), with names
			// sorted within each group. Each item's Tag is its template.
			Methods.PopulateStamps(richMenu, new List<string> { "NOTE" }, templates, (s, e) => clicked = s);

			Assert.Equal(new[] { "Stamps", "Templates" }, richMenu.Items.Select(i => i.Caption));
			var groups = ((DXSubMenuItem)richMenu.Items[1]).Items.Cast<DXSubMenuItem>().ToList();
			Assert.Equal(new[] { "Letters", "Forms" }, groups.Select(g => g.Caption));
			Assert.Equal(new[] { "Cancel", "Renewal", "Welcome" }, groups[0].Items.Select(i => i.Caption));
			Assert.Same(templates[3], groups[0].Items[0].Tag);
			Choose(groups[1].Items[0]);
			Assert.Same(groups[1].Items[0], clicked);

			var popup = new DXPopupMenu();
			Methods.PopulateStamps(popup, null, templates, null);
			// Calling twice on the same popup must not duplicate the top items.
			Methods.PopulateStamps(popup, null, templates, null);
			Assert.Equal(new[] { "Stamps", "Templates" }, popup.Items.Select(i => i.Caption));
			// Empty templates with null sections are expected to add nothing.
			Methods.PopulateStamps(richMenu = new RichEditPopupMenu(), null, new List<MergeTemplateView>(), null);
			Assert.Empty(richMenu.Items);
		}

		[Fact]
		public void ConvertStampToRTF_GivesTextAsRtfToStampsWithout()
		{
			var data = AddStamps("NOTE:a", "TASK:b", "EMAIL:c", "OTHER:d");
			// The text mixes CR LF breaks, braces, backslashes and non-ASCII characters.
			data.Stamps[0].Text = "Dear {Name},\r\nC:\\Files\\ caf\u00e9 \u20ac5\r\n\r\nEnd";
			data.Stamps[1].RTF = "kept";

			Methods.ConvertStampToRTF();

			// The generated RTF is read back through a RichTextBox. Text must survive except that
			// line breaks come back as a bare LF.
			using (var box = new RichTextBox { Rtf = data.Stamps[0].RTF })
				Assert.Equal("Dear {Name},\nC:\\Files\\ caf\u00e9 \u20ac5\n\nEnd", box.Text);
			// Existing RTF is kept, the EMAIL stamp gets RTF too, and a stamp in an unlisted
			// section is left without RTF.
			Assert.Equal("kept", data.Stamps[1].RTF);
			Assert.StartsWith(@"{\rtf1", data.Stamps[2].RTF);
			Assert.Null(data.Stamps[3].RTF);
		}

		[Fact]
		public void StampFrame_ShowsTheEntityAndSavesTheEditThroughTheService()
		{
			var data = AddStamps("NOTE:Called");
			using (var frame = new StampFrameControl())
			{
				frame.Entity = data.GetStampsBySection("NOTE")[0];
				var edit = Field<StampEditControl>(frame, "stampEditControl1");
				var description = Field<TrimEdit>(edit, "descriptionTrimEdit");
				var section = Field<TrimComboBoxEdit>(edit, "sectionTrimComboBoxEdit");
				var save = Field<BarButtonItem>(frame, "saveBarButtonItem");
				Assert.Equal("Called", description.EditValue);
				Assert.Equal("Note", section.Text);
				Assert.Equal("NOTE:Called", Field<TextBox>(edit, "textTextBox").Text);

				description.EditValue = "";
				// An empty description is refused with this message, and nothing is saved.
				Assert.Equal(new[] { "Please enter a description." }, Modal(save.PerformClick));
				Assert.Equal("Called", data.Stamps[0].Description);

				description.EditValue = "Called back";
				// Index 3 in the section list is expected to save as TASK.
				section.SelectedIndex = 3;
				Field<TextBox>(edit, "textTextBox").Text = "Rang them";
				// A valid edit shows no message and saves all three fields through the service.
				Assert.Empty(Modal(save.PerformClick));
				Assert.Equal(new[] { "TASK", "Called back", "Rang them" }, new[] { data.Stamps[0].Section, data.Stamps[0].Description, data.Stamps[0].Text });
			}
		}

		[Fact]
		public void StampGrid_ShowsStampsByDescriptionAndGivesTheFocusedRow()
		{
			var data = AddStamps("NOTE:Zed", "TASK:Alpha", "EMAIL:Mid");
			using (var grid = new StampGridControl())
			{
				grid.DataSource = data.GetStamps();
				var view = Field<GridView>(grid, "gridView");
				var rows = grid.Controls.OfType<GridControl>().Single().Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>();
				// Rows are sorted by description, and the section is shown as a display name such
				// as Task.
				Assert.Equal(new object[] { "Alpha", "Mid", "Zed" }, rows.Select(r => r.Cells[0].Value));
				Assert.Equal("Task", rows.First().Cells[1].Value);

				// Row handle 2 is Zed, which is the first stored stamp, so both lookups resolve to
				// it.
				view.FocusedRowHandle = 2;
				Assert.Equal("Zed", grid.Selected().Description);
				Assert.Equal(data.Stamps[0].UID, grid.SelectedUID());
			}
		}
	}
}
