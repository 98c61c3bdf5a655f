using System;
using System.Drawing;

namespace Talrenix.Cfm.Imaging
{
    /// <summary>
    /// Stores the color scheme to use for the <see cref="CurveImage"/>s.
    /// </summary>
    public class CurveImageColors : ICloneable
    {
        /// <summary>
        /// Metod to clone the structure.
        /// </summary>
        /// <returns>Cloned structure.</returns>
        public object Clone()
        {
            // Every public field is copied by reflection, so a new Color field is cloned with no
            // change needed here; Color is a value type, so the copy is independent of the
            // original.
            CurveImageColors o = new CurveImageColors();
            // GetFields with no arguments returns only public instance and static fields; a
            // private field would not be copied.
            System.Reflection.FieldInfo[] fs = typeof(CurveImageColors).GetFields();

            for (int i = 0; i < fs.Length; i++)
                fs[i].SetValue(o, fs[i].GetValue(this));

            return o;
        }

        #region -Color Fields-

        /// <summary>Color of the Y axis</summary>
        public Color YAxis = Color.FromArgb(-16777216);
        /// <summary>Color of the background</summary>
        public Color Background = Color.FromArgb(-1);
        /// <summary>Color of the background during a test failure</summary>
        public Color FailFlash = Color.FromArgb(-32640);

        /// <summary>Color of the background during a learn failure</summary>
        public Color LearnBackground = Color.FromArgb(-128);

        /// <summary>Color of the curve</summary>
        public Color RunCurve = Color.FromArgb(-16711936);
        /// <summary>Color of the curve when there is a gross failure</summary>
        public Color RunCurveGrossFail = Color.FromArgb(-65536);
        /// <summary>Color of the curve when there is a sigma failure</summary>
        public Color RunCurveSigmaFail = Color.FromArgb(-32704);
        /// <summary>Color of the curve when there is an insulation failure</summary>
        public Color RunCurveInsulationFail = Color.FromArgb(-65408);

        /// <summary>Color of the learned curve</summary>
        public Color LearnCurve = Color.FromArgb(-8355585);

        /// <summary>Color of the horizontal region lines</summary>
        public Color HRegion = Color.FromArgb(-12582912);
        /// <summary>Color of the vertical region lines</summary>
        public Color VRegion = Color.FromArgb(-16760832);

        /// <summary>Color of the Peak in the peak text</summary>
        public Color Peak = Color.FromArgb(-12582848);

        /// <summary>Color of the mode text (learn, no learn, shut down, etc.)</summary>
        public Color ModeText = Color.FromArgb(-16113332);

        /// <summary>Color of the communication status text</summary>
        public Color CommStatus = Color.FromArgb(-16777216);

        /// <summary>Color of the grid</summary>
        public Color Grid = Color.FromArgb(-4144960);
        /// <summary>Color of the X axis</summary>
        public Color XAxis = Color.FromArgb(-12582912);
        /// <summary>Color of the difference region</summary>
        public Color DifferenceOutline = Color.FromArgb(-16777088);
        /// <summary>Color of the difference region</summary>
        public Color DifferenceFill = Color.FromArgb(-8323073);

        /// <summary>Color of the difference region</summary>
        public Color DifferenceBackground = Color.FromArgb(-1966111);

        /// <summary>Color of the seperator around some numbers (such as the mode text)</summary>
        public Color Seperator = Color.FromArgb(-16777216);

        /// <summary>Color of the horizontal drag marker.</summary>
        public Color DragHBorder = Color.FromArgb(-11393255);
        /// <summary>Color of the vertical drag marker.</summary>
        public Color DragVBorder = Color.FromArgb(-16758466);

        /// <summary>Color of sample area highlight on the graph</summary>
        public Color SampleFill = Color.FromArgb(-986896);

        /// <summary>Color of the Run # and Total runs</summary>
        public Color Counters = Color.FromArgb(-1);

        #endregion
    }
}
