/*
 * Lets the user pick either the customer's primary phone or a specific phone number, and converts
 * that choice to and from PhoneNumberDetails. SetUp loads the two options and selects one from the
 * details. GetDetails reads the selected index back into a new object. ValidateControl is meant to
 * pass before GetDetails is used. The EditValueChanged handler keeps the number box enabled only
 * for the specific-phone option, so the option order must match the indices 0 and 1 used in every
 * method.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActionsShared.Classes;
using CustomControls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

namespace AdminLib.Actions.Controls.Schedule_Types
{
	public class PhoneNumberControl : UserControl
	{
		private IContainer components;
		private CustomLayoutControl customLayoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private TrimEdit specificTrimEdit;
		private TrimComboBoxEdit optionsTrimComboBoxEdit;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;

		public PhoneNumberControl()
		{
			InitializeComponent();
		}

		public void SetUp(PhoneNumberDetails details)
		{
			// Options are added only while the list is empty, so repeated SetUp calls do not
			// duplicate them; the order fixes index 0 as customer phone and 1 as specific phone.
			if (optionsTrimComboBoxEdit.Properties.Items.Count <= 0)
			{
				optionsTrimComboBoxEdit.Properties.Items.Add("Customer's Primary Phone");
				optionsTrimComboBoxEdit.Properties.Items.Add("Specific Phone");
			}

			// With null details the options are loaded but this call selects nothing; on a fresh
			// control SelectedIndex stays -1 and ValidateControl rejects it.
			if (details == null)
			{
				return;
			}

			if (details.CustomerPhone)
			{
				optionsTrimComboBoxEdit.SelectedIndex = 0;
			}
			else
			{
				optionsTrimComboBoxEdit.SelectedIndex = 1;
				specificTrimEdit.Text = details.SpecificPhone;
			}
		}

		public PhoneNumberDetails GetDetails()
		{
			var details = new PhoneNumberDetails();
			// With no selection (index -1) neither case runs and the returned details keep their
			// default values.
			switch (optionsTrimComboBoxEdit.SelectedIndex)
			{
				case 0:
						details.CustomerPhone = true;
						details.SpecificPhone = string.Empty;
						break;
				case 1:
						details.CustomerPhone = false;
						details.SpecificPhone = specificTrimEdit.Text;
						break;
			}
			return details;
		}

		public bool ValidateControl()
		{
			if (optionsTrimComboBoxEdit.SelectedIndex < 0)
			{
				MessageBox.Show("Please choose user option.");
				ActiveControl = optionsTrimComboBoxEdit;
				return false;
			}

			// Text is required only for the specific-phone option; null or empty text fails.
			if (optionsTrimComboBoxEdit.SelectedIndex == 1 && string.IsNullOrEmpty(specificTrimEdit.Text))
			{
				MessageBox.Show("Please enter an phone number.");
				ActiveControl = specificTrimEdit;
				return false;
			}

			return true;
		}

		

		private void optionsTrimComboBoxEdit_EditValueChanged(object sender, EventArgs e)
		{
			// Runs on every selection change, including the SelectedIndex assignments in SetUp.
			specificTrimEdit.Enabled = optionsTrimComboBoxEdit.SelectedIndex == 1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			customLayoutControl1 = new CustomLayoutControl();
			layoutControlGroup1 = new LayoutControlGroup();
			optionsTrimComboBoxEdit = new TrimComboBoxEdit();
			layoutControlItem1 = new LayoutControlItem();
			specificTrimEdit = new TrimEdit();
			layoutControlItem2 = new LayoutControlItem();
			((ISupportInitialize)customLayoutControl1).BeginInit();
			customLayoutControl1.SuspendLayout();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)optionsTrimComboBoxEdit.Properties).BeginInit();
			((ISupportInitialize)layoutControlItem1).BeginInit();
			((ISupportInitialize)specificTrimEdit.Properties).BeginInit();
			((ISupportInitialize)layoutControlItem2).BeginInit();
			SuspendLayout();
			// 
			// customLayoutControl1
			// 
			customLayoutControl1.AllowCustomization = false;
			customLayoutControl1.Controls.Add(specificTrimEdit);
			customLayoutControl1.Controls.Add(optionsTrimComboBoxEdit);
			customLayoutControl1.Dock = DockStyle.Fill;
			customLayoutControl1.Location = new Point(0, 0);
			customLayoutControl1.Name = "customLayoutControl1";
			customLayoutControl1.Root = layoutControlGroup1;
			customLayoutControl1.Size = new Size(255, 48);
			customLayoutControl1.TabIndex = 0;
			customLayoutControl1.Text = "customLayoutControl1";
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2 });
			layoutControlGroup1.Location = new Point(0, 0);
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			layoutControlGroup1.Size = new Size(255, 48);
			layoutControlGroup1.TextVisible = false;
			// 
			// optionsTrimComboBoxEdit
			// 
			optionsTrimComboBoxEdit.Location = new Point(2, 2);
			optionsTrimComboBoxEdit.Name = "optionsTrimComboBoxEdit";
			optionsTrimComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			optionsTrimComboBoxEdit.Size = new Size(251, 20);
			optionsTrimComboBoxEdit.StyleController = customLayoutControl1;
			optionsTrimComboBoxEdit.TabIndex = 4;
			optionsTrimComboBoxEdit.EditValueChanged += new EventHandler(optionsTrimComboBoxEdit_EditValueChanged);
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = optionsTrimComboBoxEdit;
			layoutControlItem1.Location = new Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(255, 24);
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			// 
			// specificTrimEdit
			// 
			specificTrimEdit.Location = new Point(2, 26);
			specificTrimEdit.Name = "specificTrimEdit";
			specificTrimEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			specificTrimEdit.Size = new Size(251, 20);
			specificTrimEdit.StyleController = customLayoutControl1;
			specificTrimEdit.TabIndex = 5;
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = specificTrimEdit;
			layoutControlItem2.Location = new Point(0, 24);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new Size(255, 24);
			layoutControlItem2.TextSize = new Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// 
			// PhoneNumberControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(customLayoutControl1);
			Name = "PhoneNumberControl";
			Size = new Size(255, 48);
			((ISupportInitialize)customLayoutControl1).EndInit();
			customLayoutControl1.ResumeLayout(false);
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)optionsTrimComboBoxEdit.Properties).EndInit();
			((ISupportInitialize)layoutControlItem1).EndInit();
			((ISupportInitialize)specificTrimEdit.Properties).EndInit();
			((ISupportInitialize)layoutControlItem2).EndInit();
			ResumeLayout(false);
		}
	}
}
