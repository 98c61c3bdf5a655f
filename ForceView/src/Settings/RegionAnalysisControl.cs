/*
 * Hosts the region analysis settings and exposes a RegionAnalysisController built around it
 * through IController. When the control's font changes, it rebuilds the header and cutoff label
 * fonts from the new font.
 */
using System;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;

namespace ForceView.Settings
{
    public partial class RegionAnalysisControl : UserControl, IController
    {
        // The settings controller
        private RegionAnalysisController _c;

        public ControllerBase Controller
        {
            get { return _c; }
        }


        public RegionAnalysisControl()
        {
            InitializeComponent();
            _c = new RegionAnalysisController(this);
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            Control[] underlineLabels = { _lblAlignment, _lblHRegion, _lblVRegion, _lblPeak };
            SettingsForm.DisposeFonts(underlineLabels);
            // A new Font object is built on every font change, and the four header labels share
            // one underlined copy of the control's current font.
            System.Drawing.Font underFont = new System.Drawing.Font(Font, System.Drawing.FontStyle.Underline);
            SettingsForm.SetFonts(underFont, underlineLabels);

            Control[] cutoffFontLabels = { _lblHLimit1, _lblHLimit2, _lblVLimit1, _lblVLimit2 };
            SettingsForm.DisposeFonts(cutoffFontLabels);
            // The cutoff labels get a regular font two points smaller than the control's, so the
            // designer's 10-point font gives them 8 points.
            System.Drawing.Font regularFont = new System.Drawing.Font(Font.Name, Font.Size - 2, System.Drawing.FontStyle.Regular);
            SettingsForm.SetFonts(regularFont, cutoffFontLabels);
        }

    }
}
