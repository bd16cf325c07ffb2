/*
 * Edits report schedule settings stored as XML: it deserializes them into ReportDetails, feeds the
 * report picker and the user picker from them, and serializes the user's choices back to XML.
 * SetUpControl stores the details so ControlShown can reapply the report selection when the
 * control is displayed. Code "RPRT" identifies this schedule type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActionsShared.Classes;
using CustomControls;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using Reports.Shared.Controls;

namespace AdminLib.Actions.Controls.Schedule_Types
{
	public class ReportScheduleControl : UserControl, IScheduleControl
	{
		bool _isLoaded;
		ReportDetails _details;

		private IContainer components;
		private ReportSelectionControl reportSelectionControl1;
		private AssignedUserControl assignedUserControl1;
		private CustomLayoutControl customLayoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private EmptySpaceItem emptySpaceItem1;

		public string Code { get; private set; }

		public ReportScheduleControl()
		{
			InitializeComponent();

			Code = "RPRT";
			_isLoaded = false;
		}

		public void SetUpControl(string details, Guid? headerUID = null)
		{
			ReportDetails reportDetails = new ReportDetails();
			// Null or empty details fall back to a new ReportDetails, so both pickers are still
			// set up with defaults.
			if (!string.IsNullOrEmpty(details))
			{
				reportDetails = Common.Methods.DeserializeXMLToObject<ReportDetails>(details);
			}

			// Kept for ControlShown; until SetUpControl runs it is null and ControlShown does
			// nothing.
			_details = reportDetails;

			assignedUserControl1.SetUp(reportDetails.UserDetails, true, true);
			reportSelectionControl1.SetUpControl(true, false);
			reportSelectionControl1.ResetControl(reportDetails.ReportUID);
		}

		public string GetDetails()
		{
			ReportDetails details = new ReportDetails();
			details.ReportUID = reportSelectionControl1.SelectedReport.UID;
			// Builds a new object rather than updating _details, so only the report UID and user
			// details reach the XML.
			details.UserDetails = assignedUserControl1.GetDetails();
			return Common.Methods.SerializeObjectToXML(details);
		}

		public bool ValidateControl()
		{
			// Only the user selection is checked here; focus moves to the user picker when it
			// fails.
			if (!assignedUserControl1.ValidateControl())
			{
				ActiveControl = assignedUserControl1;
				return false;
			}
			return true;
		}

		public void ControlShown()
		{
			if (_details != null)
			{
				reportSelectionControl1.ResetControl(_details.ReportUID);
			}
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
			reportSelectionControl1 = new ReportSelectionControl();
			assignedUserControl1 = new AssignedUserControl();
			customLayoutControl1 = new CustomLayoutControl();
			layoutControlGroup1 = new LayoutControlGroup();
			layoutControlItem1 = new LayoutControlItem();
			layoutControlItem2 = new LayoutControlItem();
			emptySpaceItem1 = new EmptySpaceItem();
			((ISupportInitialize)customLayoutControl1).BeginInit();
			customLayoutControl1.SuspendLayout();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)layoutControlItem1).BeginInit();
			((ISupportInitialize)layoutControlItem2).BeginInit();
			((ISupportInitialize)emptySpaceItem1).BeginInit();
			SuspendLayout();
			// 
			// reportSelectionControl1
			// 
			reportSelectionControl1.FindEnabled = false;
			reportSelectionControl1.Location = new Point(2, 2);
			reportSelectionControl1.Name = "reportSelectionControl1";
			reportSelectionControl1.Size = new Size(282, 252);
			reportSelectionControl1.TabIndex = 0;
			// 
			// assignedUserControl1
			// 
			assignedUserControl1.Location = new Point(2, 274);
			assignedUserControl1.MaximumSize = new Size(0, 60);
			assignedUserControl1.MinimumSize = new Size(0, 60);
			assignedUserControl1.Name = "assignedUserControl1";
			assignedUserControl1.Size = new Size(282, 60);
			assignedUserControl1.TabIndex = 1;
			// 
			// customLayoutControl1
			// 
			customLayoutControl1.AllowCustomization = false;
			customLayoutControl1.Controls.Add(assignedUserControl1);
			customLayoutControl1.Controls.Add(reportSelectionControl1);
			customLayoutControl1.Dock = DockStyle.Fill;
			customLayoutControl1.Location = new Point(0, 0);
			customLayoutControl1.Name = "customLayoutControl1";
			customLayoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2882, 39, 450, 400);
			customLayoutControl1.Root = layoutControlGroup1;
			customLayoutControl1.Size = new Size(286, 351);
			customLayoutControl1.TabIndex = 2;
			customLayoutControl1.Text = "customLayoutControl1";
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem1 });
			layoutControlGroup1.Location = new Point(0, 0);
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			layoutControlGroup1.Size = new Size(286, 351);
			layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = reportSelectionControl1;
			layoutControlItem1.Location = new Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(286, 256);
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = assignedUserControl1;
			layoutControlItem2.Location = new Point(0, 256);
			layoutControlItem2.MinSize = new Size(163, 85);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new Size(286, 85);
			layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItem2.Text = "Select User(s) To Receive Report";
			layoutControlItem2.TextLocation = Locations.Top;
			layoutControlItem2.TextSize = new Size(159, 13);
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new Point(0, 341);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new Size(286, 10);
			emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// ReportScheduleControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(customLayoutControl1);
			Name = "ReportScheduleControl";
			Size = new Size(286, 351);
			((ISupportInitialize)customLayoutControl1).EndInit();
			customLayoutControl1.ResumeLayout(false);
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)layoutControlItem1).EndInit();
			((ISupportInitialize)layoutControlItem2).EndInit();
			((ISupportInitialize)emptySpaceItem1).EndInit();
			ResumeLayout(false);
		}
	}
}
