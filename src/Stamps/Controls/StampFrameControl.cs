/*
 * Edits a single Stamp inside the base frame by hosting a StampEditControl. Assigning an entity
 * hands it to the editor as a Stamp, and validation is delegated to the editor. The save action
 * registered in the constructor saves through the data proxy.
 */
using CustomControls;
using Entities;
using Proxies;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AdminLib.Stamps.Controls
{
    public class StampFrameControl : BaseFrameControl
    {
        public StampFrameControl() {
            InitializeComponent();
            this.SaveAction = SaveStamp;
        }

        public override bool ValidateData() {
            return this.stampEditControl1.ValidateData();
        }

        protected override void OnEntityAssigned(object sender, EventArgs e) {
            if (!CustomControlMethods.IsDesignerHosted(this)) {
                this.stampEditControl1.DataSource = this.Entity as Stamp;
                base.OnEntityAssigned(sender, e);
            }
        }

        private void SaveStamp(object item) {
            // The editor's SaveStamp runs before the proxy call, so whatever it does to the entity
            // is done before the entity is saved.
            this.stampEditControl1.SaveStamp();
            var proxy = ProxyManager.ThinDataServiceProxy;
            proxy.SaveStamp(this.Entity as Stamp);
        }


        protected override void Dispose(bool disposing) {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.stampEditControl1 = new StampEditControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).BeginInit();
            this.workAreaScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // STYLECONTROLLER
            // 
            this.styleController.Appearance.BackColor = System.Drawing.Color.White;
            this.styleController.Appearance.ForeColor = System.Drawing.Color.Black;
            this.styleController.Appearance.Options.UseBackColor = true;
            this.styleController.Appearance.Options.UseForeColor = true;
            this.styleController.AppearanceFocused.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.styleController.AppearanceFocused.ForeColor = System.Drawing.Color.Blue;
            this.styleController.AppearanceFocused.Options.UseBackColor = true;
            this.styleController.AppearanceFocused.Options.UseForeColor = true;
            this.styleController.AppearanceReadOnly.BackColor = System.Drawing.Color.White;
            this.styleController.AppearanceReadOnly.ForeColor = System.Drawing.Color.DarkGray;
            this.styleController.AppearanceReadOnly.Options.UseBackColor = true;
            this.styleController.AppearanceReadOnly.Options.UseForeColor = true;
            // 
            // BASE
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            // 
            // stampEditControl1
            // 
            this.stampEditControl1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.stampEditControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stampEditControl1.Location = new System.Drawing.Point(0, 0);
            this.stampEditControl1.Name = "stampEditControl1";
            this.stampEditControl1.Size = new System.Drawing.Size(523, 339);
            this.stampEditControl1.TabIndex = 0;
            // 
            // MAINTOOLBAR
            // 
            this.mainToolbar.OptionsBar.AllowQuickCustomization = false;
            this.mainToolbar.OptionsBar.DrawDragBorder = false;
            this.mainToolbar.OptionsBar.UseWholeRow = true;
            // 
            // STATUSTOOLBAR
            // 
            this.statusToolbar.OptionsBar.AllowQuickCustomization = false;
            this.statusToolbar.OptionsBar.DrawDragBorder = false;
            this.statusToolbar.OptionsBar.UseWholeRow = true;
            // 
            // WORKAREASCROLLEDCONTROL
            // 
            this.workAreaScrollableControl.Controls.Add(this.stampEditControl1);
            this.workAreaScrollableControl.Size = new System.Drawing.Size(523, 339);
            // 
            // StampFrameControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StampFrameControl";
            this.Size = new System.Drawing.Size(523, 394);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).EndInit();
            this.workAreaScrollableControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private StampEditControl stampEditControl1;
        private IContainer components;
    }
}
