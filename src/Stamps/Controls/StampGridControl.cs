/*
 * Read-only grid of StampsView rows with Description and Section columns, sorted by Description
 * ascending, with editing, grouping and column moving turned off. Selected returns the current row
 * as a StampsView, and SelectedUID reads its UID.
 */
using System;
using System.Windows.Forms;
using Entities;
using CustomControls;
using DevExpress.XtraGrid.Columns;

namespace AdminLib.Stamps.Controls
{
	public class StampGridControl : BaseGridControl
	{
		public StampGridControl()
		{
			InitializeComponent();
		}

		public StampsView Selected()
		{
			return base.Selected<StampsView>();
		}

		public override Guid SelectedUID()
		{
			return this.Selected().UID;
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) { components.Dispose(); }
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSectionDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Entities.StampsView);
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 0;
            this.colDescription.Width = 520;
            // 
            // colSectionDescription
            // 
            this.colSectionDescription.Caption = "Section";
            this.colSectionDescription.FieldName = "SectionDescription";
            this.colSectionDescription.Name = "colSectionDescription";
            this.colSectionDescription.Visible = true;
            this.colSectionDescription.VisibleIndex = 1;
            this.colSectionDescription.Width = 123;
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDescription,
            this.colSectionDescription});
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsBehavior.ReadOnly = true;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView.OptionsView.EnableAppearanceOddRow = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDescription, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // StampGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DataSource = typeof(Entities.StampsView);
            this.Name = "StampGridControl";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colSectionDescription;
		#endregion
	}
}
