/*
 * Edits time settings for the "RCKT" schedule type through one time-details control that fills the
 * whole area. Incoming XML is deserialized into SpecificTimeDetails for that control, and its
 * result is serialized back to XML. Validation is left entirely to the inner control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActionsShared.Classes;

namespace AdminLib.Actions.Controls.Schedule_Types
{
	public class RocketReferralScheduleControl : UserControl, IScheduleControl
	{
		private IContainer components;
		private TimeDetailsControl timeDetailsControl1;

		public string Code { get; private set; }

		public RocketReferralScheduleControl()
		{
			InitializeComponent();

			Code = "RCKT";
		}

		#region IScheduleControl Members

		public void SetUpControl(string details, Guid? headerUID = null) 
		{
			SpecificTimeDetails timeDetails = new SpecificTimeDetails();
			// Null or empty details fall back to a new SpecificTimeDetails, so the inner control
			// is still initialized.
			if (!string.IsNullOrEmpty(details))
			{
				timeDetails = Common.Methods.DeserializeXMLToObject<SpecificTimeDetails>(details);
			}
			timeDetailsControl1.SetUpControl(timeDetails);
		}

		public string GetDetails()
		{
			return Common.Methods.SerializeObjectToXML(timeDetailsControl1.GetDetails());
		}

		public bool ValidateControl()
		{
			return timeDetailsControl1.ValidateControl();
		}

		#endregion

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
			timeDetailsControl1 = new TimeDetailsControl();
			SuspendLayout();
			// 
			// timeDetailsControl1
			// 
			timeDetailsControl1.Dock = DockStyle.Fill;
			timeDetailsControl1.Location = new Point(0, 0);
			timeDetailsControl1.Name = "timeDetailsControl1";
			timeDetailsControl1.Size = new Size(297, 295);
			timeDetailsControl1.TabIndex = 0;
			// 
			// RocketReferralScheduleControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(timeDetailsControl1);
			Name = "ThirdPartyScheduleControl";
			Size = new Size(297, 295);
			ResumeLayout(false);
		}
	}
}
