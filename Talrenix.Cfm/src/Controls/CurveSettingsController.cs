/*
 * Binds a curve display settings dialog to the shared CfmSettings.Instance. The constructor fills
 * the parent's controls from the stored settings and sets their text from resources. Clicking save
 * copies the control states back, closes the parent form and saves the settings. The controls are
 * never created here: their fields are assigned by ReflectionCache.SetFields from the parent. The
 * parent must be a Form for the save path to close it.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Talrenix.Cfm.Library;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Controls {
	public class CurveSettingsController : ITranslatable {
		Button				_btnSave		=	null;
		Button				_btnCancel		=	null;
		GroupBox			_groupX			=	null;
		GroupBox			_groupY			=	null;
		RadioButton			_rdoXAxisSamples=	null;
		RadioButton			_rdoXAxisOff	=	null;
		RadioButton			_rdoXAxisPercent=	null;
		RadioButton			_rdoYeu			=	null;
		RadioButton			_rdoYOff		=	null;
		RadioButton			_rdoYPercent	=	null;
		CheckBox			_chkAlignmentHeight = null;
		CheckBox			_chkXAxisGrid	=	null;
		CheckBox			_chkYAxisGrid	=	null;
		CheckBox			_chkVRLines		=	null;
		CheckBox			_chkHRLines		=	null;
		CheckBox			_chkScaleHeight =	null;
		NumericUpDown		_numThickness	=	null;
		Control				_parent			=	null;
		public CurveSettingsController(Control parent) {
			// Every field starts as null and is dereferenced right below, so this call must assign
			// them all from parent first.
			ReflectionCache.SetFields(this, parent);
			_parent			= parent;
			_btnSave.Click	+= OnSave;

			CfmSettings settings		= CfmSettings.Instance;
			_chkHRLines.Checked			= settings.HRegionLines;
			_chkVRLines.Checked			= settings.VRegionLines;
			// Off is checked first as the fallback. Checking one radio button in a group clears
			// its siblings, so if XAxisPercent and XAxisSamples are both false, Off stays
			// selected. If both are true, Samples wins because it is set last.
			_rdoXAxisOff.Checked		= true;
			_rdoXAxisPercent.Checked	= settings.XAxisPercent;
			_rdoXAxisSamples.Checked	= settings.XAxisSamples;
			_chkYAxisGrid.Checked		= settings.YGrid;
			_chkXAxisGrid.Checked		= settings.XGrid;
			// The Y legend group uses the same fallback: with YAxisEuLegend and YAxisPercentLegend
			// both false, Off stays checked.
			_rdoYOff.Checked				= true;
			_rdoYeu.Checked				= settings.YAxisEuLegend;
			_rdoYPercent.Checked		= settings.YAxisPercentLegend;
			_chkAlignmentHeight.Checked	= settings.AlignmentHeight;
			_chkScaleHeight.Checked		= settings.AutoScaleHeight;
			// Setting NumericUpDown.Value throws if the stored thickness lies outside the
			// control's Minimum to Maximum range.
			_numThickness.Value			= settings.LineThickness;

			Translate(CfmOps.RM, ResourceManager.CultureInfo);
		}


		void OnSave(object sender, EventArgs e) {
			CfmSettings settings			= CfmSettings.Instance;
			settings.HRegionLines			= _chkHRLines.Checked;
			settings.VRegionLines			= _chkVRLines.Checked;
			settings.AlignmentHeight		= _chkAlignmentHeight.Checked;
			// The Off test makes each axis flag false when Off is chosen. For example, Off
			// selected writes XAxisSamples = false and XAxisPercent = false, and the constructor
			// then restores Off.
			settings.XAxisSamples			= _rdoXAxisSamples.Checked && !_rdoXAxisOff.Checked;
			settings.XAxisPercent			= _rdoXAxisPercent.Checked && !_rdoXAxisOff.Checked;
			settings.YGrid					= _chkYAxisGrid.Checked;
			settings.XGrid					= _chkXAxisGrid.Checked;
			settings.YAxisEuLegend			= _rdoYeu.Checked && !_rdoYOff.Checked;
			settings.YAxisPercentLegend		= _rdoYPercent.Checked && !_rdoYOff.Checked;
			settings.AutoScaleHeight		= _chkScaleHeight.Checked;
			// The decimal value is cast to int, which drops any fractional part.
			settings.LineThickness			= (int)_numThickness.Value;
			// The values are already copied into CfmSettings.Instance, so closing the dialog
			// loses nothing before Save.
			((Form)_parent).Close();
			CfmSettings.Instance.Save();
		}

		public void Translate(ResourceManager resources, CultureInfo culture) {
			_btnCancel.Text					= resources.GetString("CP_Cancel", culture);
			_btnSave.Text					= resources.GetString("PO_Apply");
			_chkAlignmentHeight.Text		= resources.GetString("CD_AlignmentHeight");
			_chkHRLines.Text				= resources.GetString("CD_HRLines");
			_chkVRLines.Text				= resources.GetString("CD_VRLines");
			_chkXAxisGrid.Text				= resources.GetString("CD_XAxisGrid");
			_chkYAxisGrid.Text				= resources.GetString("CD_YAxisGrid");
			_chkScaleHeight.Text			= resources.GetString("CD_ScaleHeight");
			_rdoXAxisOff.Text				= resources.GetString("CD_Off");
			_rdoXAxisPercent.Text			= resources.GetString("CD_Percent");
			_rdoXAxisSamples.Text			= resources.GetString("CD_Samples");
			_rdoYeu.Text					= resources.GetString("CD_EU");
			_rdoYOff.Text					= resources.GetString("CD_Off");
			_rdoYPercent.Text				= resources.GetString("CD_Percent");
			_groupX.Text					= resources.GetString("CD_XAxis");
			_groupY.Text					= resources.GetString("CD_YAxis");
			_parent.Text					= resources.GetString("CD_CurveDisplaySettings");
		}
	}
}
