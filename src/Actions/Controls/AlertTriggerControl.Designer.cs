namespace AdminLib.Actions.Controls
{
    partial class AlertTriggerControl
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
            this.activityNoteTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.typeCustomCheckedComboBox = new CustomControls.CustomCheckedComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.activityNoteTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCustomCheckedComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // activityNoteTypeBindingSource
            // 
            this.activityNoteTypeBindingSource.DataSource = typeof(Entities.PolicyAlerts.ActivityNoteType);
            // 
            // typeCustomCheckedComboBox
            // 
            this.typeCustomCheckedComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typeCustomCheckedComboBox.Location = new System.Drawing.Point(0, 0);
            this.typeCustomCheckedComboBox.Name = "typeCustomCheckedComboBox";
            this.typeCustomCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeCustomCheckedComboBox.Properties.DisplayMember = "Description";
            this.typeCustomCheckedComboBox.Properties.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
            this.typeCustomCheckedComboBox.Properties.ShowButtons = false;
            this.typeCustomCheckedComboBox.Properties.ValueMember = "Code";
            this.typeCustomCheckedComboBox.Size = new System.Drawing.Size(302, 20);
            this.typeCustomCheckedComboBox.TabIndex = 5;
            // 
            // AlertTriggerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.typeCustomCheckedComboBox);
            this.Name = "AlertTriggerControl";
            this.Size = new System.Drawing.Size(302, 22);
            ((System.ComponentModel.ISupportInitialize)(this.activityNoteTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeCustomCheckedComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.BindingSource activityNoteTypeBindingSource;
        private CustomControls.CustomCheckedComboBox typeCustomCheckedComboBox;
    }
}
