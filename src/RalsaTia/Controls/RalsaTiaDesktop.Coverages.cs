/*
 * Drives the coverage tab of the desktop control: choosing a line of business and state, loading
 * that state's coverage codes, and saving which master coverage each visible lookup selects.
 * Filter resets the layout, fetches CodeList for the state's abbreviation and starts a fresh
 * OrigDefaultCoverage before DisplayControlItems is asked to show the personal auto groups. Save
 * reads each visible lookup's Guid into NewDefaultCoverage by the item's tag, compares it column
 * by column with OrigDefaultCoverage and sends the changed flags to the data service. The edit,
 * save and cancel handlers move the coverage group between read-only and editable, and the other
 * bar and button handlers open separate settings forms.
 */
using AdminLib.RalsaTia.Forms;
using CustomControls;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Entities;
using Proxies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TurboRater;
using TurboRater.Insurance;

namespace AdminLib.RalsaTia.Controls
{
	public partial class RalsaTiaDesktop : BaseDesktopControl
	{
		/// <summary>
		/// Maps each coverage code to the binding source behind its lookup. The keys are the same
		/// as in CreateLookUpEditDict and CreateDefaultCoverageDict, so a new code needs an entry
		/// in all three.
		/// </summary>
		private Dictionary<string, BindingSource> CreateBindingSourceDict()
		{
			return new Dictionary<string, BindingSource>()
			{
				//PA
				{ "BI", biBindingSource },
				{ "PD", pdBindingSource },
				{ "UM", umBindingSource },
				{ "ADB", adbBindingSource },
				{ "MEDPM", medpmBindingSource },
				{ "UNDUM", undumBindingSource },
				{ "UMPD", umpdBindingSource },
				{ "PIP", pipBindingSource },
				{ "UNDPD", undpdBindingSource },
				{ "WLB", wlbBindingSource },
				{ "FEB", febBindingSource },
				{ "PIP-W", pipwBindingSource },
				{ "ADDA", addaBindingSource },
				{ "APIP", apipBindingSource },
				{ "EXMED", exmedBindingSource },
				{ "PIP-PPO", pipppoBindingSource },
				{ "ADDG", addgBindingSource },
				{ "CFPB", cfpbBindingSource },
				{ "CWAIV", cwaivBindingSource },
				{ "FPB", fpbBindingSource },
				{ "MEDEX", medexBindingSource },
				{ "MILLI", milliBindingSource },
				{ "OPTBI", optbiBindingSource },
				{ "PIP-DI", pipdiBindingSource },
				{ "PIP-G", pipgBindingSource },
				{ "PIP-MEDEX", pipmedexBindingSource },
				{ "PIP-OBEL", pipobelBindingSource },
				{ "PIP-P", pippBindingSource },
				{ "PIP-VT", pipvtBindingSource },
				{ "PPI", ppiBindingSource },
				{ "TORT", tortBindingSource },
				//PH
				{ "AV", avBindingSource },
				{ "COLL", collBindingSource },
				{ "COMP", compBindingSource },
				{ "RREIM", rreimBindingSource },
				{ "TL", tlBindingSource },
				{ "GAP", gapBindingSource },
				{ "FG", fgBindingSource },
				//New for XR Ded
				{ "LCOL", lcolBindingSource },
				{ "PIPDED", pipdedBindingSource },
				{ "UMPDDED", umpddedBindingSource },
				{ "UNDPDDED", undpddedBindingSource },
			};
		}

		/// <summary>
		/// Maps the same coverage codes, in the same order, to their lookup editors.
		/// </summary>
		private Dictionary<string, LookUpEdit> CreateLookUpEditDict()
		{
			return new Dictionary<string, LookUpEdit>()
			{
				{ "BI", biLookUpEdit },
				{ "PD", pdLookUpEdit },
				{ "UM", umLookUpEdit },
				{ "ADB", adbLookUpEdit },
				{ "MEDPM", medpmLookUpEdit },
				{ "UNDUM", undumLookUpEdit },
				{ "UMPD", umpdLookUpEdit },
				{ "PIP", pipLookUpEdit },
				{ "UNDPD", undpdLookUpEdit },
				{ "WLB", wlbLookUpEdit },
				{ "FEB", febLookUpEdit },
				{ "PIP-W", pipwLookUpEdit },
				{ "ADDA", addaLookUpEdit },
				{ "APIP", apipLookUpEdit },
				{ "EXMED", exmedLookUpEdit },
				{ "PIP-PPO", pipppoLookUpEdit },
				{ "ADDG", addgLookUpEdit },
				{ "CFPB", cfpbLookUpEdit },
				{ "CWAIV", cwaivLookUpEdit },
				{ "FPB", fpbLookUpEdit },
				{ "MEDEX", medexLookUpEdit },
				{ "MILLI", milliLookUpEdit },
				{ "OPTBI", optbiLookUpEdit },
				{ "PIP-DI", pipdiLookUpEdit },
				{ "PIP-G", pipgLookUpEdit },
				{ "PIP-MEDEX", pipmedexLookUpEdit },
				{ "PIP-OBEL", pipobelLookUpEdit },
				{ "PIP-P", pippLookUpEdit },
				{ "PIP-VT", pipvtLookUpEdit },
				{ "PPI", ppiLookUpEdit },
				{ "TORT", tortLookUpEdit },
				{ "AV", avLookUpEdit },
				{ "COLL", collLookUpEdit },
				{ "COMP", compLookUpEdit },
				{ "RREIM", rreimLookUpEdit },
				{ "TL", tlLookUpEdit },
				{ "GAP", gapLookUpEdit },
				{ "FG", fgLookUpEdit },
				//New for XR Ded
				{ "LCOL", lcolLookUpEdit },
				{ "PIPDED", pipdedLookUpEdit },
				{ "UMPDDED", umpddedLookUpEdit },
				{ "UNDPDDED", undpddedLookUpEdit },
			};
		}

		/// <summary>
		/// Maps each coverage code, as stored in layout item tags, to a lowercase column name. This
		/// is the only table Save reads: it upper-cases the value, so the tag "PIP-W" becomes the
		/// DefaultCoverage column "PIPW". A code missing here is neither collected nor compared.
		/// </summary>
		private Dictionary<string, string> CreateDefaultCoverageDict()
		{
			return new Dictionary<string, string>()
			{
				//PA
				{ "BI", "bi" },
				{ "PD", "pd" },
				{ "UM", "um" },
				{ "ADB", "adb" },
				{ "MEDPM", "medpm" },
				{ "UNDUM", "undum" },
				{ "UMPD", "umpd" },
				{ "PIP", "pip" },
				{ "UNDPD", "undpd" },
				{ "WLB", "wlb" },
				{ "FEB", "feb" },
				{ "PIP-W", "pipw" },
				{ "ADDA", "adda" },
				{ "APIP", "apip" },
				{ "EXMED", "exmed" },
				{ "PIP-PPO", "pipppo" },
				{ "ADDG", "addg" },
				{ "CFPB", "cfpb" },
				{ "CWAIV", "cwaiv" },
				{ "FPB", "fpb" },
				{ "MEDEX", "medex" },
				{ "MILLI", "milli" },
				{ "OPTBI", "optbi" },
				{ "PIP-DI", "pipdi" },
				{ "PIP-G", "pipg" },
				{ "PIP-MEDEX", "pipmedex" },
				{ "PIP-OBEL", "pipobel" },
				{ "PIP-P", "pipp" },
				{ "PIP-VT", "pipvt" },
				{ "PPI", "ppi" },
				{ "TORT", "tort" },
				//PH
				{ "AV", "av" },
				{ "COLL", "coll" },
				{ "COMP", "comp" },
				{ "RREIM", "rreim" },
				{ "TL", "tl" },
				{ "GAP", "gap" },
				{ "FG", "fg" },
				//New for XR Ded
				{ "LCOL", "lcol" },
				{ "PIPDED", "pipded" },
				{ "UMPDDED", "umpdded" },
				{ "UNDPDDED", "undpdded" },
			};
		}

		private void Filter()
		{
			// Nothing happens unless the coverage tab is the selected page.
			if (ralsaTiaTabbedGroup.SelectedTabPage.Name == "coverageControlGroup")
			{
				// All three are hidden first, so a changed line or state never leaves earlier
				// groups showing; only the branches below turn them back on.
				personalAutoPolicyGroup.Visibility = LayoutVisibility.Never;
				personalAutoVehicleGroup.Visibility = LayoutVisibility.Never;
				selectedStateLayoutControl.Visibility = LayoutVisibility.Never;

				if (!string.IsNullOrWhiteSpace(LOBValue))
				{
					// The line value is parsed ignoring case, and only PersonalAuto brings back
					// the state selector.
					switch (EnumHelper.Parse(typeof(InsuranceLine), LOBValue, true, null).ToString())
					{
						case "PersonalAuto":
							selectedStateLayoutControl.Visibility = LayoutVisibility.Always;
							break;
					}
				}

				if (!string.IsNullOrWhiteSpace(StateValue))
				{
					// A state that fails to parse falls back to default(USState), and the enum's
					// numeric value indexes ITCConstants.StateAbbreviations to get the
					// abbreviation passed to the service.
					var usState = EnumHelper.Parse(typeof(USState), StateValue, true, default(USState));
					var stateSelectedState = ITCConstants.StateAbbreviations[(int)usState];

					CodeList = ProxyManager.ThinDataServiceProxy.GetRalsaTiaStateCoverages(stateSelectedState);
					// A fresh baseline here means the next Save compares against this object, not
					// against anything loaded for an earlier state.
					OrigDefaultCoverage = new DefaultCoverage();

					// Here the raw string is compared, not the parsed enum, so only the exact text
					// PersonalAuto shows the two groups.
					if (LOBValue == "PersonalAuto")
					{
						DisplayControlItems(personalAutoPolicyGroup, "AUTOP", stateSelectedState);
						DisplayControlItems(personalAutoVehicleGroup, "AUTOP", stateSelectedState);
					}
				}
			}
		}

		private void filterButton_Click(object sender, EventArgs e)
		{
			Filter();
		}

		private void saveButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Controls are locked before saving; Save then disables the group and shows the edit
			// button.
			ToggleControlsForEdit(false);

			Save();
		}

		private void Save()
		{

			// A new object on every save, so no selections from an earlier save carry over.
			NewDefaultCoverage = new DefaultCoverage();

			var defaultCoverageDict = CreateDefaultCoverageDict();

			if (ralsaTiaTabbedGroup.SelectedTabPage.Name == "coverageControlGroup")
			{
				foreach (var layoutControlItem in coverageControlGroup.Items)
				{
					if (layoutControlItem is LayoutControlGroup)
					{
						foreach (LayoutControlItem childItem in (layoutControlItem as LayoutControlGroup).Items)
						{
							try
							{
								// Hidden items are skipped, so their columns keep whatever the new
								// DefaultCoverage starts with.
								if (childItem.Visibility == LayoutVisibility.Always)
								{
									// A null tag, a code missing from the table or a value that is
									// not a Guid throws inside this try and is caught below, which
									// skips only this item and lets the loop go on.
									var itemTag = childItem.Tag.ToString();

									var origColName = defaultCoverageDict.Where(b => b.Key == itemTag).Select(b => b.Value).FirstOrDefault()?.ToUpper();

									var val = (childItem.Control as LookUpEdit)?.EditValue;

									if (val != null)
									{
										NewDefaultCoverage[origColName] = (Guid)val;
									}
								}

							}
							catch (Exception)
							{
							}

						}
					}

				}

				// Every code in the table is compared, not just the visible ones. When a column
				// differs, the new Guid is flagged true and the old one false, and an empty Guid
				// on either side is not sent. For example, if PIP goes from Guid A to Guid.Empty,
				// only A is sent, with false.
				foreach (var coveragePair in defaultCoverageDict)
				{
					var col = coveragePair.Value.ToUpper();
					var newGuidVal = (Guid)NewDefaultCoverage[col];
					var origGuidVal = (Guid)OrigDefaultCoverage[col];

					if (newGuidVal != origGuidVal)
					{
						if (newGuidVal != Guid.Empty)
						{
							// The new coverage is flagged before the old one is cleared.
							ProxyManager.ThinDataServiceProxy.UpdateRalsaTiaMasterCoverage(newGuidVal, true);
						}
						if (origGuidVal != Guid.Empty)
						{
							ProxyManager.ThinDataServiceProxy.UpdateRalsaTiaMasterCoverage(origGuidVal, false);
						}
					}
				}
			}
			// This runs whichever tab is selected, leaving the group read-only and offering edit
			// again.
			coverageControlGroup.Enabled = false;
			editButtonItem.Visibility = BarItemVisibility.Always;
		}

		private void editButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ToggleControlsForEdit(true);
			// The controls are toggled on any tab, but the group becomes editable only on the
			// coverage tab.
			if (ralsaTiaTabbedGroup.SelectedTabPage.Name == "coverageControlGroup")
				coverageControlGroup.Enabled = true;
		}

		private void cancelButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ToggleControlsForEdit(false);
			// Nothing is sent to the service; the group is only made read-only again.
			coverageControlGroup.Enabled = false;
		}

		private void barButtonItem3_ItemClick_1(object sender, ItemClickEventArgs e)
		{
			// Each click opens a new non-modal instance. The same form is also opened by
			// customSimpleButton2 and cssBarLargeButtonItem.
			var f = new RalsaTiaCSSEditForm();
			f.Show();
		}

		private void customSimpleButton1_Click(object sender, EventArgs e)
		{
			// Opens a new non-modal rater settings form, as raterSettingsBarLargeButtonItem also
			// does.
			var f = new RalsaTiaRaterSettingForm();
			f.Show();
		}

		private void itcAdminSimpleButton_Click(object sender, EventArgs e)
		{
			// The qualified name picks the RalsaTiaForm in Raters.Forms rather than
			// AdminLib.RalsaTia.Forms.
			var f = new Raters.Forms.RalsaTiaForm();
			f.Show();
		}

		private void customSimpleButton2_Click(object sender, EventArgs e)
		{
			var f = new RalsaTiaCSSEditForm();
			f.Show();
		}

		private void raterSettingsBarLargeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var f = new RalsaTiaRaterSettingForm();
			f.Show();
		}

		private void itcAdminBarLargeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var f = new Raters.Forms.RalsaTiaForm();
			f.Show();
		}

		private void coverageBarLargeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void cssBarLargeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			var f = new RalsaTiaCSSEditForm();
			f.Show();
		}

		private void customSimpleButton3_Click(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// components holds designer-created items and is disposed only on explicit disposal,
			// not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
