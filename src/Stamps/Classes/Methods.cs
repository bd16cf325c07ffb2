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
        /// Only "NOTE" and "APPT" add anything; any other code leaves the menu unchanged.
        /// </summary>
        public static void PopulateStamps(ToolStripMenuItem menuItem, string code, System.EventHandler itemClickEvent)
        {
            switch (code)
            {
                // The NOTE menu also offers task and email stamps, each under its own submenu.
                case "NOTE":

                    ToolStripMenuItem[] _subItems;
                    _subItems = new ToolStripMenuItem[3];

                    ToolStripMenuItem _noteItem = new ToolStripMenuItem();
                    _noteItem.Name = "Note";
                    _noteItem.Text = "Notes";
                    AddStampMenuItems(_noteItem, "NOTE", itemClickEvent);
                    _subItems[0] = _noteItem;

                    ToolStripMenuItem _taskItem = new ToolStripMenuItem();
                    _taskItem.Name = "Task";
                    _taskItem.Text = "Tasks";
                    AddStampMenuItems(_taskItem, "TASK", itemClickEvent);
                    _subItems[1] = _taskItem;

                    ToolStripMenuItem _emailItem = new ToolStripMenuItem();
                    _emailItem.Name = "Email";
                    _emailItem.Text = "Emails";
                    AddStampMenuItems(_emailItem, "EMAIL", itemClickEvent);
                    _subItems[2] = _emailItem;

                    menuItem.DropDownItems.AddRange(_subItems);

                    break;

                case "APPT":

                    ToolStripMenuItem _apptItem = new ToolStripMenuItem();
                    _apptItem.Name = "Appointment";
                    _apptItem.Text = "Appointments";
                    AddStampMenuItems(_apptItem, "APPT", itemClickEvent);
                    menuItem.DropDownItems.Add(_apptItem);

                    break;
            }
        }

        /// <summary>
        /// The service is asked by section and each stamp's Section is checked again, so only exact
        /// matches are added.
        /// </summary>
        public static void AddStampMenuItems(DXMenuItem menuItem, string sectionCode, System.EventHandler itemClickEvent)
        {
            List<Stamp> stamps = ProxyManager.ThinDataServiceProxy.GetStampsBySection(sectionCode);

            foreach (var stamp in stamps)
            {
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
                    // Click handlers read the Stamp from Tag to know which stamp was chosen.
                    items[i].Tag = stamp;
                    items[i].Click += itemClickEvent;
                    i++;
                }
            }

            Array.Resize(ref items, i);
            menuItem.DropDownItems.AddRange(items);
        }

        /// <summary>
        /// Adds the "Stamps" and "Templates" submenus on every call; both are built from the same
        /// templates list and neither uses sections. Empty submenus are left out.
        /// </summary>
        public static void PopulateStamps(RichEditPopupMenu menu, List<string> sections, List<MergeTemplateView> templates, System.EventHandler itemClickEvent)
        {
            DXSubMenuItem insertMenu = new DXSubMenuItem();
            insertMenu.Caption = "Stamps";
            AddStampMenuItems(insertMenu, sections, templates, itemClickEvent);
            if (insertMenu.Items.Count > 0)
                ((DXSubMenuItem)menu).Items.Add(insertMenu);

            DXSubMenuItem insertMenu2 = new DXSubMenuItem();
            insertMenu2.Caption = "Templates";
            AddStampMenuItems(insertMenu2, sections, templates, itemClickEvent);
            if (insertMenu2.Items.Count > 0)
                ((DXSubMenuItem)menu).Items.Add(insertMenu2);
        }

        /// <summary>
        /// Same as the overload above, but skips a submenu whose caption is already in the menu, so
        /// repeated popups don't add duplicates.
        /// </summary>
        public static void PopulateStamps(DXPopupMenu menu, List<string> sections, List<MergeTemplateView> templates, System.EventHandler itemClickEvent)
        {
            if (!((DXSubMenuItem)menu).Items.Where(i => i.Caption == "Stamps").Any())
            {
                DXSubMenuItem insertMenu = new DXSubMenuItem();
                insertMenu.Caption = "Stamps";
                AddStampMenuItems(insertMenu, sections, templates, itemClickEvent);
                if (insertMenu.Items.Count > 0)
                    ((DXSubMenuItem)menu).Items.Add(insertMenu);
            }

            if (!((DXSubMenuItem)menu).Items.Where(i => i.Caption == "Templates").Any())
            {
                DXSubMenuItem insertMenu2 = new DXSubMenuItem();
                insertMenu2.Caption = "Templates";
                AddStampMenuItems(insertMenu2, sections, templates, itemClickEvent);
                if (insertMenu2.Items.Count > 0)
                    ((DXSubMenuItem)menu).Items.Add(insertMenu2);
            }
        }

        /// <summary>
        /// One submenu per distinct TemplateCategoryName in first-seen order, with items sorted by
        /// DisplayName within each. A null category forms its own group. Sections is not read.
        /// </summary>
        public static void AddStampMenuItems(DXSubMenuItem menuItem, List<string> sections, List<MergeTemplateView> templates, System.EventHandler itemClickEvent)
        {
            foreach (string ds in templates.Select(t => t.TemplateCategoryName).Distinct().ToList())
            {
                DXSubMenuItem groupItem = new DXSubMenuItem();
                groupItem.Caption = ds;

                foreach (MergeTemplateView view in templates.Where(t => t.TemplateCategoryName == ds).ToList().OrderBy(t => t.DisplayName))
                {
                    DXMenuItem item = new DXMenuItem();
                    item.Caption = view.DisplayName;
                    // Click handlers read the MergeTemplateView from Tag.
                    item.Tag = view;
                    item.Click += itemClickEvent;
                    groupItem.Items.Add(item);
                }

                menuItem.Items.Add(groupItem);
            }
        }

        /// <summary>
        /// Gives RTF only to stamps whose RTF is null or empty, so running it again leaves
        /// converted stamps alone. Only these four sections are processed.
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
                        // Loading the plain text into a document server lets its RtfText give the
                        // same content as rich text.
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
