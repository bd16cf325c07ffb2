/*
 * Shows a dialog where the user picks a folder from a tree of nodes the caller supplies, and
 * returns the chosen path. The caller fills the tree and an optional starting path through
 * SetupForm before showing the form. Selecting a node writes its full path into a disabled text
 * box, which Path reads back. OK closes with DialogResult.OK only when that text is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using DevExpress.XtraLayout;

namespace AdminLib.Actions.Forms
{
    public class CustomFolderBrowserForm : Form
    {
        /// <summary>
        /// Set by SetupForm when a starting path is given, so the next tree selection does not
        /// overwrite it. That selection clears it again.
        /// </summary>
        private bool _ignoreFirst = false;

        private System.ComponentModel.IContainer components;
        private CustomLayoutControl customLayoutControl1;
        private OkCancelControl okCancelControl1;
        private TrimEdit pathTrimEdit;
        private TreeView folderTreeView;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;

        #region constructor/setup

        public CustomFolderBrowserForm()
        {
            InitializeComponent();
        }

        public void SetupForm(List<TreeNode> nodes, string path)
        {
            if (nodes != null)
            {
                foreach (TreeNode node in nodes)
                {
                    folderTreeView.Nodes.Add(node);
                }
            }

            _ignoreFirst = !string.IsNullOrEmpty(path);

            pathTrimEdit.Text = path;
        }

        #endregion

        #region control event methods

        private void okCancelControl1_OkClick(object sender, EventArgs e)
        {
            // Keeps OK from closing with no path, and puts focus back on the tree so a folder can
            // be picked.
            if (string.IsNullOrEmpty(pathTrimEdit.Text))
            {
                MessageBox.Show("No path selected");
                ActiveControl = folderTreeView;
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void okCancelControl1_CancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void folderTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_ignoreFirst)
            {
                _ignoreFirst = false;
                return;
            }

            // FullPath joins node texts with the tree's separator, so a root text ending in a
            // backslash doubles it. For example, "C:\" then "Temp" gives "C:\\Temp", which becomes
            // "C:\Temp" here.
            pathTrimEdit.Text = folderTreeView.SelectedNode.FullPath.Replace(@"\\", @"\");
        }

        #endregion

        #region properties
        public string Path => pathTrimEdit.Text;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region designer

        /// <summary>
        /// The path editor is disabled, so its text changes only through SetupForm and tree
        /// selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.customLayoutControl1 = new CustomLayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.folderTreeView = new TreeView();
            this.layoutControlItem1 = new LayoutControlItem();
            this.pathTrimEdit = new TrimEdit();
            this.layoutControlItem2 = new LayoutControlItem();
            this.okCancelControl1 = new OkCancelControl();
            this.layoutControlItem3 = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.customLayoutControl1)).BeginInit();
            this.customLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pathTrimEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            //
            // customLayoutControl1
            //
            this.customLayoutControl1.AllowCustomization = false;
            this.customLayoutControl1.Controls.Add(this.okCancelControl1);
            this.customLayoutControl1.Controls.Add(this.pathTrimEdit);
            this.customLayoutControl1.Controls.Add(this.folderTreeView);
            this.customLayoutControl1.Dock = DockStyle.Fill;
            this.customLayoutControl1.Location = new Point(0, 0);
            this.customLayoutControl1.Name = "customLayoutControl1";
            this.customLayoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2665, 170, 450, 400);
            this.customLayoutControl1.Root = this.layoutControlGroup1;
            this.customLayoutControl1.Size = new Size(320, 355);
            this.customLayoutControl1.TabIndex = 0;
            this.customLayoutControl1.Text = "customLayoutControl1";
            //
            // layoutControlGroup1
            //
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItem1,
                this.layoutControlItem2,
                this.layoutControlItem3});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new Size(320, 355);
            this.layoutControlGroup1.TextVisible = false;
            //
            // folderTreeView
            //
            this.folderTreeView.Location = new Point(12, 12);
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.Size = new Size(296, 267);
            this.folderTreeView.TabIndex = 4;
            this.folderTreeView.AfterSelect += new TreeViewEventHandler(this.folderTreeView_AfterSelect);
            //
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.folderTreeView;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.MaxSize = new Size(0, 271);
            this.layoutControlItem1.MinSize = new Size(24, 271);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(300, 271);
            this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            //
            // pathTrimEdit
            //
            this.pathTrimEdit.Enabled = false;
            this.pathTrimEdit.Location = new Point(12, 283);
            this.pathTrimEdit.Name = "pathTrimEdit";
            this.pathTrimEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.pathTrimEdit.Size = new Size(296, 20);
            this.pathTrimEdit.StyleController = this.customLayoutControl1;
            this.pathTrimEdit.TabIndex = 5;
            //
            // layoutControlItem2
            //
            this.layoutControlItem2.Control = this.pathTrimEdit;
            this.layoutControlItem2.Location = new Point(0, 271);
            this.layoutControlItem2.MaxSize = new Size(0, 24);
            this.layoutControlItem2.MinSize = new Size(54, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(300, 24);
            this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            //
            // okCancelControl1
            //
            this.okCancelControl1.Location = new Point(12, 307);
            this.okCancelControl1.Name = "okCancelControl1";
            this.okCancelControl1.Size = new Size(296, 36);
            this.okCancelControl1.TabIndex = 6;
            this.okCancelControl1.OkClick += new EventHandler(this.okCancelControl1_OkClick);
            this.okCancelControl1.CancelClick += new EventHandler(this.okCancelControl1_CancelClick);
            //
            // layoutControlItem3
            //
            this.layoutControlItem3.Control = this.okCancelControl1;
            this.layoutControlItem3.Location = new Point(0, 295);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(300, 40);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            //
            // CustomFolderBrowserForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 355);
            this.Controls.Add(this.customLayoutControl1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomFolderBrowserForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Folder";
            ((System.ComponentModel.ISupportInitialize)(this.customLayoutControl1)).EndInit();
            this.customLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pathTrimEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
