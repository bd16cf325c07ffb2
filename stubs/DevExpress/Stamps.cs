// Stand-in for the DevExpress WinForms suite (no registry here serves it): the menu items, the
// rich-edit document server and pop-up menu, and the scrollable panel that the Stamps area calls.
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
	/// <summary>A menu item; Collection is the item list that holds it.</summary>
	public partial class DXMenuItem
	{
		public event EventHandler Click;

		public DXMenuItem() { }

		public DXMenuItem(string caption, EventHandler click)
		{
			Caption = caption;
			Click += click;
		}

		public string Caption { get; set; }
		public object Tag { get; set; }
		public DXMenuItemCollection Collection { get; internal set; }
	}

	public class DXMenuItemCollection : Collection<DXMenuItem>
	{
		protected override void InsertItem(int index, DXMenuItem item)
		{
			base.InsertItem(index, item);
			item.Collection = this;
		}
	}

	public partial class DXSubMenuItem : DXMenuItem
	{
		public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
	}

	public partial class DXPopupMenu : DXSubMenuItem { }
}

namespace DevExpress.XtraRichEdit.Menu
{
	public partial class RichEditPopupMenu : Utils.Menu.DXPopupMenu { }
}

namespace DevExpress.XtraRichEdit
{
	/// <summary>A plain-text document that gives itself as RTF.</summary>
	public partial class RichEditDocumentServer : IDisposable
	{
		public string Text { get; set; }

		/// <summary>The stand-in holds nothing that needs releasing.</summary>
		public void Dispose() { }

		/// <summary>The text as RTF: \, { and } escaped, line breaks as \par, other than ASCII as \uN?.</summary>
		public string RtfText
		{
			get
			{
				var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\uc1\pard\f0\fs20 ");
				foreach (char c in (Text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n'))
				{
					if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
					else if (c == '\n') rtf.Append(@"\par ");
					else if (c > 127) rtf.Append(@"\u").Append((short)c).Append('?');
					else rtf.Append(c);
				}
				return rtf.Append('}').ToString();
			}
		}
	}
}

namespace DevExpress.XtraEditors
{
	/// <summary>A panel that scrolls its contents.</summary>
	public partial class XtraScrollableControl : ScrollableControl
	{
		public XtraScrollableControl() { AutoScroll = true; }
	}
}
