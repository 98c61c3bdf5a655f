/*
 * Holds the colors for thumbnails in a shared static instance and can copy itself field by field.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;

namespace Talrenix.Cfm.Imaging
{
    public class ThumbColors : ICloneable
    {
        public static ThumbColors Singleton = new ThumbColors();
        public Color BackColor = Color.FromArgb(-1);
        public Color HoverColor = Color.FromArgb(-8323073);
        public Color CurvePass = Color.FromArgb(-16711936);
        public Color CurveFail = Color.FromArgb(-65536);
        public Color HighlightColor = Color.FromArgb(-1907998);
        public Color ATCSampleColor = Color.FromArgb(-855621);
        public Color LearnColor = Color.FromArgb(-2448096);
        public Color ArrowColor = Color.FromArgb(-16744256);
        /// <summary>
        /// Copies every public field that reflection reports from this object into a new instance;
        /// Color is a struct, so the clone's colors can change without affecting this object.
        /// </summary>
        public object Clone()
        {
            ThumbColors clone = new ThumbColors();
            FieldInfo[] pInfos;
            pInfos = typeof (ThumbColors).GetFields();
            for (int i = 0; i < pInfos.Length; i++)
                pInfos[i].SetValue(clone, pInfos[i].GetValue(this));
            return clone;
        }
    }
}
