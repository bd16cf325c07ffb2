/*
 * Holds a stamp and shows its description, section and text in three editors laid out in one
 * group. Callers set DataSource, call ValidateData, and only when it returns true call SaveStamp,
 * which writes the editors back into the same stamp object. The section list is loaded from the
 * data service on the first assignment of DataSource.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Entities;
using Proxies;

namespace AdminLib.Stamps.Controls
{
	/// <summary>
	/// Edits a stamp's description, section and text; SaveStamp copies them into the stamp.
	/// </summary>
	public class StampEditControl : UserControl
	{
		private IContainer components;
		private CustomLayoutControl customLayoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private TrimEdit descriptionTrimEdit;
		private TrimComboBoxEdit sectionTrimComboBoxEdit;
		private TextBox textTextBox;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private Stamp stamp;

		public StampEditControl()
		{
			InitializeComponent();
		}

		/// <summary>The stamp shown; the section list is filled from the service the first time.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Stamp DataSource
		{
			get { return stamp; }
			set
			{
				stamp = value;
				// Only an empty list triggers the service call, so later stamps reuse the loaded
				// sections.
				if (sectionTrimComboBoxEdit.Properties.Items.Count <= 0)
				{
					sectionTrimComboBoxEdit.Properties.Items.AddRange(ProxyManager.ThinDataServiceProxy.GetStampSections());
				}
				descriptionTrimEdit.EditValue = stamp?.Description;
				// FindIndex yields -1 when the stamp is null or no item's Value equals its
				// Section, leaving the combo with no selection.
				sectionTrimComboBoxEdit.SelectedIndex = sectionTrimComboBoxEdit.Properties.Items
					.Cast<Item>().ToList().FindIndex(i => Equals(i.Value, stamp?.Section));
				textTextBox.Text = stamp?.Text;
			}
		}

		public bool ValidateData()
		{
			if (string.IsNullOrEmpty(Convert.ToString(descriptionTrimEdit.EditValue)))
			{
				MessageBox.Show("Please enter a description.");
				ActiveControl = descriptionTrimEdit;
				return false;
			}

			// A stamp whose section was not found in the list also lands here.
			if (sectionTrimComboBoxEdit.SelectedIndex < 0)
			{
				MessageBox.Show("Please choose a section.");
				ActiveControl = sectionTrimComboBoxEdit;
				return false;
			}

			return true;
		}

		public void SaveStamp()
		{
			stamp.Description = Convert.ToString(descriptionTrimEdit.EditValue);
			// Relies on ValidateData having passed: with no selection SelectedItem is null and the
			// cast throws.
			stamp.Section = (string)((Item)sectionTrimComboBoxEdit.SelectedItem).Value;
			stamp.Text = textTextBox.Text;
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
			descriptionTrimEdit = new TrimEdit();
			sectionTrimComboBoxEdit = new TrimComboBoxEdit();
			textTextBox = new TextBox();
			layoutControlItem1 = new LayoutControlItem();
			layoutControlItem2 = new LayoutControlItem();
			layoutControlItem3 = new LayoutControlItem();
			((ISupportInitialize)customLayoutControl1).BeginInit();
			customLayoutControl1.SuspendLayout();
			SuspendLayout();
			// 
			// customLayoutControl1
			// 
			customLayoutControl1.AllowCustomization = false;
			customLayoutControl1.Controls.Add(descriptionTrimEdit);
			customLayoutControl1.Controls.Add(sectionTrimComboBoxEdit);
			customLayoutControl1.Controls.Add(textTextBox);
			customLayoutControl1.Dock = DockStyle.Fill;
			customLayoutControl1.Name = "customLayoutControl1";
			customLayoutControl1.Root = layoutControlGroup1;
			customLayoutControl1.TabIndex = 0;
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3 });
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.TextVisible = false;
			// 
			// descriptionTrimEdit
			// 
			descriptionTrimEdit.Name = "descriptionTrimEdit";
			descriptionTrimEdit.StyleController = customLayoutControl1;
			descriptionTrimEdit.TabIndex = 4;
			// 
			// sectionTrimComboBoxEdit
			// 
			sectionTrimComboBoxEdit.Name = "sectionTrimComboBoxEdit";
			sectionTrimComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			sectionTrimComboBoxEdit.StyleController = customLayoutControl1;
			sectionTrimComboBoxEdit.TabIndex = 5;
			// 
			// textTextBox
			// 
			textTextBox.AcceptsReturn = true;
			textTextBox.Multiline = true;
			textTextBox.Name = "textTextBox";
			textTextBox.ScrollBars = ScrollBars.Vertical;
			textTextBox.Size = new Size(400, 200);
			textTextBox.TabIndex = 6;
			// 
			// layoutControlItems
			// 
			layoutControlItem1.Control = descriptionTrimEdit;
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Text = "Description";
			layoutControlItem1.TextSize = new Size(60, 13);
			layoutControlItem2.Control = sectionTrimComboBoxEdit;
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Text = "Section";
			layoutControlItem2.TextSize = new Size(60, 13);
			layoutControlItem3.Control = textTextBox;
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Text = "Text";
			layoutControlItem3.TextSize = new Size(60, 13);
			// 
			// StampEditControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(customLayoutControl1);
			Name = "StampEditControl";
			Size = new Size(523, 339);
			((ISupportInitialize)customLayoutControl1).EndInit();
			customLayoutControl1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
