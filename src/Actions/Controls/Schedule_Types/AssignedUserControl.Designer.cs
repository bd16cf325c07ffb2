namespace AdminLib.Actions.Controls.Schedule_Types
{
    partial class AssignedUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.customCheckedComboBox1 = new CustomControls.CustomCheckedComboBox();
            this.trimComboBoxEdit1 = new CustomControls.TrimComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.customCheckedComboBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trimComboBoxEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // customCheckedComboBox1
            // 
            this.customCheckedComboBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.customCheckedComboBox1.EditValue = "";
            this.customCheckedComboBox1.Enabled = false;
            this.customCheckedComboBox1.Location = new System.Drawing.Point(0, 20);
            this.customCheckedComboBox1.Name = "customCheckedComboBox1";
            this.customCheckedComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.customCheckedComboBox1.Properties.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
            this.customCheckedComboBox1.Size = new System.Drawing.Size(290, 20);
            this.customCheckedComboBox1.TabIndex = 7;
            this.customCheckedComboBox1.Popup += new System.EventHandler(this.customCheckedComboBox1_Popup);
            this.customCheckedComboBox1.EditValueChanged += new System.EventHandler(this.customCheckedComboBox1_EditValueChanged);
            // 
            // trimComboBoxEdit1
            // 
            this.trimComboBoxEdit1.Dock = System.Windows.Forms.DockStyle.Top;
            this.trimComboBoxEdit1.Location = new System.Drawing.Point(0, 0);
            this.trimComboBoxEdit1.Name = "trimComboBoxEdit1";
            this.trimComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.trimComboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.trimComboBoxEdit1.Size = new System.Drawing.Size(290, 20);
            this.trimComboBoxEdit1.TabIndex = 6;
            this.trimComboBoxEdit1.SelectedIndexChanged += new System.EventHandler(this.trimComboBoxEdit1_SelectedIndexChanged);
            // 
            // AssignedUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customCheckedComboBox1);
            this.Controls.Add(this.trimComboBoxEdit1);
            this.MinimumSize = new System.Drawing.Size(0, 45);
            this.Name = "AssignedUserControl";
            this.Size = new System.Drawing.Size(290, 45);
            ((System.ComponentModel.ISupportInitialize)(this.customCheckedComboBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trimComboBoxEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CustomControls.CustomCheckedComboBox customCheckedComboBox1;
        private CustomControls.TrimComboBoxEdit trimComboBoxEdit1;
    }
}
