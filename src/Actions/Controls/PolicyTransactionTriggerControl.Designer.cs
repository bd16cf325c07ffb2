namespace AdminLib.Actions.Controls
{
    partial class PolicyTransactionTriggerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.aL3CoverageCodesViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.typeCustomCheckedComboBox = new CustomControls.CustomCheckedComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.aL3CoverageCodesViewBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCustomCheckedComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // aL3CoverageCodesViewBindingSource
            // 
            this.aL3CoverageCodesViewBindingSource.DataSource = typeof(Entities.AL3CoverageCodesView);
            // 
            // typeCustomCheckedComboBox
            // 
            this.typeCustomCheckedComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typeCustomCheckedComboBox.Location = new System.Drawing.Point(0, 0);
            this.typeCustomCheckedComboBox.Name = "typeCustomCheckedComboBox";
            this.typeCustomCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeCustomCheckedComboBox.Properties.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
            this.typeCustomCheckedComboBox.Properties.ShowButtons = false;
            this.typeCustomCheckedComboBox.Size = new System.Drawing.Size(367, 20);
            this.typeCustomCheckedComboBox.TabIndex = 5;
            // 
            // PolicyTransactionTriggerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.typeCustomCheckedComboBox);
            this.MaximumSize = new System.Drawing.Size(0, 24);
            this.Name = "PolicyTransactionTriggerControl";
            this.Size = new System.Drawing.Size(367, 24);
            ((System.ComponentModel.ISupportInitialize)(this.aL3CoverageCodesViewBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCustomCheckedComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.BindingSource aL3CoverageCodesViewBindingSource;
        private CustomControls.CustomCheckedComboBox typeCustomCheckedComboBox;
    }
}
