/*
 * Fills WinForms and DevExpress menus with stamp and merge-template entries, and fills in missing
 * stamp RTF. Stamp lists come from ProxyManager.ThinDataServiceProxy.GetStampsBySection by section
 * code, and each matching stamp becomes one clickable item. Template menus group MergeTemplateView
 * items into category submenus. Every created item is wired to the caller's itemClickEvent, so one
 * handler serves all entries.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Menu;
using Entities;
using Entities.Merge;
using Proxies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AdminLib.Stamps.Classes
{
	public static class Methods
	{
        /// <summary>
        /// Code "NOTE" adds three submenus, Notes, Tasks and Emails, filled from sections NOTE,
        /// TASK and EMAIL. Code "APPT" adds one Appointments submenu. Any other code, including
        /// null, matches no case and leaves menuItem unchanged. A submenu is added even when its
        /// section has no stamps.
        /// </summary>
        public static void PopulateStamps(ToolStripMenuItem menuItem, string code, System.EventHandler itemClickEvent)
        {
            switch (code)
            {
                case "NOTE":

                    ToolStripMenuItem[] subItems = new ToolStripMenuItem[3];

                    ToolStripMenuItem noteItem = new ToolStripMenuItem();
                    noteItem.Name = "Note";
                    noteItem.Text = "Notes";
                    AddStampMenuItems(noteItem, "NOTE", itemClickEvent);
                    subItems[0] = noteItem;

                    ToolStripMenuItem taskItem = new ToolStripMenuItem();
                    taskItem.Name = "Task";
                    taskItem.Text = "Tasks";
                    AddStampMenuItems(taskItem, "TASK", itemClickEvent);
                    subItems[1] = taskItem;

                    ToolStripMenuItem emailItem = new ToolStripMenuItem();
                    emailItem.Name = "Email";
                    emailItem.Text = "Emails";
                    AddStampMenuItems(emailItem, "EMAIL", itemClickEvent);
                    subItems[2] = emailItem;

                    menuItem.DropDownItems.AddRange(subItems);

                    break;

                case "APPT":

                    ToolStripMenuItem apptItem = new ToolStripMenuItem();
                    apptItem.Name = "Appointment";
                    apptItem.Text = "Appointments";
                    AddStampMenuItems(apptItem, "APPT", itemClickEvent);
                    menuItem.DropDownItems.Add(apptItem);

                    break;
            }
        }

        /// <summary>
        /// DevExpress counterpart of the ToolStrip overload: one DXMenuItem per matching stamp,
        /// captioned with its Description. No Tag is set here, so these items differ only by
        /// caption. An empty list adds nothing.
        /// </summary>
        public static void AddStampMenuItems(DXMenuItem menuItem, string sectionCode, System.EventHandler itemClickEvent)
        {
            List<Stamp> stamps = ProxyManager.ThinDataServiceProxy.GetStampsBySection(sectionCode);

            foreach (var stamp in stamps)
            {
                // Keeps only stamps whose Section equals sectionCode exactly, a case-sensitive
                // string comparison.
                if (stamp.Section == sectionCode)
                {
                    menuItem.Collection.Add(new DXMenuItem(stamp.Description, itemClickEvent));
                }
            }
        }

        /// <summary>
        /// The array is sized to every returned stamp, but only matching ones fill it, so it is cut
        /// to the filled items before AddRange.
        /// </summary>
        public static void AddStampMenuItems(ToolStripMenuItem menuItem, string sectionCode, System.EventHandler itemClickEvent)
        {
            List<Stamp> stamps = ProxyManager.ThinDataServiceProxy.GetStampsBySection(sectionCode);

            int i = 0;
            ToolStripMenuItem[] items = new ToolStripMenuItem[stamps.Count];

            foreach (var stamp in stamps)
            {
                if (stamp.Section == sectionCode)
                {
                    items[i] = new ToolStripMenuItem();
                    items[i].Name = stamp.Description;
                    items[i].Text = stamp.Description;
                    // The Stamp entity rides on Tag, so the shared click handler can learn from
                    // the sender which stamp was picked.
                    items[i].Tag = stamp;
                    items[i].Click += itemClickEvent;
                    i++;
                }
            }

            Array.Resize(ref items, i);
            menuItem.DropDownItems.AddRange(items);
        }

        /// <summary>
        /// Attaches each submenu only if it received at least one item, so an empty templates list
        /// leaves the popup unchanged. Both submenus are filled by the same call with the same
        /// arguments, so they get the same category groups.
        /// </summary>
        public static void PopulateStamps(RichEditPopupMenu menu, List<string> sections, List<MergeTemplateView> templates, System.EventHandler itemClickEvent)
        {
            DXSubMenuItem stampsMenu = new DXSubMenuItem();
            stampsMenu.Caption = "Stamps";
            AddStampMenuItems(stampsMenu, sections, templates, itemClickEvent);
            if (stampsMenu.Items.Count > 0)
                menu.Items.Add(stampsMenu);

            DXSubMenuItem templatesMenu = new DXSubMenuItem();
            templatesMenu.Caption = "Templates";
            AddStampMenuItems(templatesMenu, sections, templates, itemClickEvent);
            if (templatesMenu.Items.Count > 0)
                menu.Items.Add(templatesMenu);
        }

        public static void PopulateStamps(DXPopupMenu menu, List<string> sections, List<MergeTemplateView> templates, System.EventHandler itemClickEvent)
        {
            // Skips a submenu whose caption already exists, so calling this again on the same
            // popup adds no second copy. The caption test is an exact string match.
            if (!menu.Items.Where(i => i.Caption == "Stamps").Any())
            {
                DXSubMenuItem stampsMenu = new DXSubMenuItem();
                stampsMenu.Caption = "Stamps";
                AddStampMenuItems(stampsMenu, sections, templates, itemClickEvent);
                if (stampsMenu.Items.Count > 0)
                    menu.Items.Add(stampsMenu);
            }

            if (!menu.Items.Where(i => i.Caption == "Templates").Any())
            {
                DXSubMenuItem templatesMenu = new DXSubMenuItem();
                templatesMenu.Caption = "Templates";
                AddStampMenuItems(templatesMenu, sections, templates, itemClickEvent);
                if (templatesMenu.Items.Count > 0)
                    menu.Items.Add(templatesMenu);
            }
        }

        /// <summary>
        /// Adds one child submenu per distinct TemplateCategoryName, holding that category's
        /// templates ordered by DisplayName. For example, A and C in "Letters" and B in "Forms"
        /// give a Letters group with A then C and a Forms group with B. Each item carries its
        /// MergeTemplateView on Tag.
        /// </summary>
        public static void AddStampMenuItems(DXSubMenuItem menuItem, List<string> sections, List<MergeTemplateView> templates, System.EventHandler itemClickEvent)
        {
            foreach (string category in templates.Select(t => t.TemplateCategoryName).Distinct().ToList())
            {
                DXSubMenuItem groupItem = new DXSubMenuItem();
                groupItem.Caption = category;

                foreach (MergeTemplateView view in templates.Where(t => t.TemplateCategoryName == category).OrderBy(t => t.DisplayName))
                {
                    DXMenuItem item = new DXMenuItem();
                    item.Caption = view.DisplayName;
                    item.Tag = view;
                    item.Click += itemClickEvent;
                    groupItem.Items.Add(item);
                }

                menuItem.Items.Add(groupItem);
            }
        }

        /// <summary>
        /// For sections APPT, TASK, EMAIL and NOTE, any stamp with null or empty RTF gets RTF made
        /// from its plain Text and is saved on its own. Stamps that already have RTF are left
        /// unsaved, so a repeat run touches only those still lacking it.
        /// </summary>
        public static void ConvertStampToRTF()
        {
            List<string> sections = new List<string>();
            sections.Add("APPT");
            sections.Add("TASK");
            sections.Add("EMAIL");
            sections.Add("NOTE");
            foreach (var section in sections)
            {
                List<Stamp> stamps = ProxyManager.ThinDataServiceProxy.GetStampsBySection(section);
                foreach (var stamp in stamps)
                {

                    if (string.IsNullOrEmpty(stamp.RTF))
                    {
                        // Loading Text into a fresh document server and reading RtfText yields the
                        // RTF form of the plain text. A new server is used for each stamp.
                        RichEditDocumentServer server = new RichEditDocumentServer();
                        server.Text = stamp.Text;
                        stamp.RTF = server.RtfText;
                        server.Dispose();
                        ProxyManager.ThinDataServiceProxy.SaveStamp(stamp);
                    }
                }
            }
        }
    }
}
