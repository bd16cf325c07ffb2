/*
 * Seeds one stamp per section, calls Methods.ConvertStampToRTF, and builds a page with a frame
 * showing the first NOTE stamp, a grid of all stamps and a menu of NOTE stamps. Choosing a menu
 * item puts its Tag into the frame's Entity, so the menu drives what the frame edits.
 */
using System;
using System.Windows.Forms;
using AdminLib.Stamps.Classes;
using AdminLib.Stamps.Controls;
using Entities;
using Proxies;

namespace AdminLib.Example
{
    static partial class Program
    {
        static TabPage StampsPage()
        {
            var data = ProxyManager.ThinDataServiceProxy;
            // The text has a line break and braces, characters that RTF treats as markup and has
            // to escape.
            data.Stamps.Add(new Stamp { UID = Guid.NewGuid(), Section = "NOTE", Description = "Left message", Text = "Left a message;\r\nwill call {back}." });
            data.Stamps.Add(new Stamp { UID = Guid.NewGuid(), Section = "TASK", Description = "Send quote", Text = "Send the quote." });
            data.Stamps.Add(new Stamp { UID = Guid.NewGuid(), Section = "APPT", Description = "Annual review", Text = "Review the policies." });
            // Called after the three stamps are in the proxy.
            Methods.ConvertStampToRTF();

            // Indexing [0] throws when no NOTE stamp exists; one is added above.
            var frame = new StampFrameControl { Dock = DockStyle.Fill, Entity = data.GetStampsBySection("NOTE")[0] };
            var grid = new StampGridControl { Dock = DockStyle.Left, Width = 360, DataSource = data.GetStamps() };
            var menu = new ToolStripMenuItem("Stamps");
            // Casts the sender to ToolStripItem and assigns its Tag to the frame's Entity.
            Methods.PopulateStamps(menu, "NOTE", (s, e) => frame.Entity = ((ToolStripItem)s).Tag);
            var page = new TabPage("Stamps");
            // The frame comes first so it docks last: WinForms docks the last-added control first,
            // so the menu takes the top, the grid the left, and the frame fills what is left.
            page.Controls.AddRange(new Control[] { frame, grid, new MenuStrip { Items = { menu } } });
            return page;
        }
    }
}
