using System.ComponentModel;
using System.Windows.Forms;
using CustomControls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Entities;

namespace AdminLib.Users.Controls {
    partial class UserGridControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private GridView profileView;
        private GridColumn colIsRole;
        private GridColumn colDisplayName;
        private GridColumn colDisplayName1;
        private GridColumn colActive;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private ImageList imageList;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminLib.Users.Controls.UserGridControl));
            this.profileView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIsRole = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDisplayName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(UsersView);
            // 
            // gridControl
            // 
            ((DevExpress.XtraEditors.Container.EditorContainer)(this.gridControl)).RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.profileView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDisplayName1,
            this.colActive});
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsBehavior.ReadOnly = true;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView.OptionsView.EnableAppearanceOddRow = true;
            this.gridView.OptionsView.ShowColumnHeaders = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.Tag = "Users";
            // 
            // profileView
            // 
            this.profileView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.profileView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIsRole,
            this.colDisplayName});
            this.profileView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.profileView.GridControl = this.gridControl;
            this.profileView.Name = "profileView";
            this.profileView.OptionsBehavior.Editable = false;
            this.profileView.OptionsBehavior.ReadOnly = true;
            this.profileView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.profileView.OptionsSelection.UseIndicatorForSelection = false;
            this.profileView.OptionsView.EnableAppearanceEvenRow = true;
            this.profileView.OptionsView.EnableAppearanceOddRow = true;
            this.profileView.OptionsView.ShowGroupPanel = false;
            this.profileView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.profileView.OptionsView.ShowIndicator = false;
            this.profileView.Tag = "Profile";
            // 
            // colIsRole
            // 
            this.colIsRole.FieldName = "IsRole";
            this.colIsRole.Name = "colIsRole";
            this.colIsRole.Visible = true;
            this.colIsRole.VisibleIndex = 1;
            this.colIsRole.Width = 76;
            // 
            // colDisplayName
            // 
            this.colDisplayName.FieldName = "DisplayName";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.Visible = true;
            this.colDisplayName.VisibleIndex = 0;
            this.colDisplayName.Width = 567;
            // 
            // colDisplayName1
            // 
            this.colDisplayName1.FieldName = "DisplayName";
            this.colDisplayName1.Name = "colDisplayName1";
            this.colDisplayName1.Visible = true;
            this.colDisplayName1.VisibleIndex = 1;
            this.colDisplayName1.Width = 613;
            // 
            // colActive
            // 
            this.colActive.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colActive.FieldName = "IsActiveOnline";
            this.colActive.Name = "colActive";
            this.colActive.OptionsColumn.FixedWidth = true;
            this.colActive.OptionsColumn.ShowCaption = false;
            this.colActive.Visible = true;
            this.colActive.VisibleIndex = 0;
            this.colActive.Width = 30;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AllowGrayed = true;
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.repositoryItemCheckEdit1.ImageIndexChecked = 0;
            this.repositoryItemCheckEdit1.ImageIndexGrayed = 1;
            this.repositoryItemCheckEdit1.Images = this.imageList;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "New.png");
            this.imageList.Images.SetKeyName(1, "New1.png");
            // 
            // UserGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.DataSource = typeof(UsersView);
            this.Name = "UserGridControl";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.profileView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
