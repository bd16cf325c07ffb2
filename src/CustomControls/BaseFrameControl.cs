using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace CustomControls
{
	/// <summary>
	/// A frame that edits one entity: a work area between a main toolbar with a Save button and a
	/// status toolbar. Save validates the data, then runs the subclass's SaveAction on the entity.
	/// </summary>
	public partial class BaseFrameControl : XtraUserControl
	{
		protected BarManager barManager;
		protected StyleController styleController;
		protected XtraScrollableControl workAreaScrollableControl;
		protected Bar mainToolbar;
		protected Bar statusToolbar;
		protected BarButtonItem saveBarButtonItem;
		object _entity;

		public BaseFrameControl()
		{
			styleController = new StyleController();
			workAreaScrollableControl = new XtraScrollableControl { Dock = DockStyle.Fill, Name = "workAreaScrollableControl" };
			Controls.Add(workAreaScrollableControl);
			barManager = new BarManager();
			mainToolbar = new Bar(barManager) { DockStyle = BarDockStyle.Top };
			statusToolbar = new Bar(barManager) { DockStyle = BarDockStyle.Bottom };
			saveBarButtonItem = new BarButtonItem { Caption = "Save", Name = "saveBarButtonItem" };
			barManager.Items.Add(saveBarButtonItem);
			mainToolbar.AddItem(saveBarButtonItem);
			saveBarButtonItem.ItemClick += (s, e) => { if (ValidateData()) SaveAction?.Invoke(Entity); };
			barManager.Form = this;
		}

		/// <summary>The record being edited; assigning it raises OnEntityAssigned.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Entity
		{
			get => _entity;
			set
			{
				_entity = value;
				OnEntityAssigned(this, EventArgs.Empty);
			}
		}

		/// <summary>What Save runs on the entity once the data validates.</summary>
		protected Action<object> SaveAction { get; set; }

		protected virtual void OnEntityAssigned(object sender, EventArgs e) { }

		public virtual bool ValidateData() => true;
	}
}
