/*
 * Holds application-wide settings as public fields with defaults, backed by an XmlSettingsFile
 * stored as app.config under CfmRegistry.DirPath. The ParseUnknownType override turns the text
 * form of Point and Size values back into structs, and rejects every other type it is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Talrenix.Utilities;
using Talrenix.Cfm.Library;


namespace ForceView
{
    public class GlobalSettings : XmlSettingsFile
    {
        #region GlobalSettings

        public GlobalSettings() : base(CfmRegistry.DirPath + "app.config")
        {
        }

        #endregion
        #region ParseUnknownType

        /// <summary>
        /// Strips braces, member names and equals signs, then splits on the comma. For example
        /// {X=10,Y=-4} becomes 10,-4 and yields Point(10,-4), and {Width=250, Height=250} becomes
        /// 250, 250, where int.Parse accepts the leading space. Text without two numeric parts
        /// throws, either from indexing the split result or from int.Parse.
        /// </summary>
        protected override object ParseUnknownType(string value, Type type)
        {
            if ( typeof(Point) == type )
            {
                // Parse the regex {X=0,Y=0}
                string result = System.Text.RegularExpressions.Regex.Replace(value, "{|}|X|Y|=", "");
                string[] split = result.Split(new char[] { ',' });
                return new Point(int.Parse(split[0]), int.Parse(split[1]));
            }
            else if ( typeof(Size) == type )
            {
                // Parse the regex {Width=250, Height=250}
                string result = System.Text.RegularExpressions.Regex.Replace(value, "{|}|Height|Width|=", "");
                string[] split = result.Split(new char[] { ',' });
                return new Size(int.Parse(split[0]), int.Parse(split[1]));
            }
            throw new ArgumentException("Type not supported");
        }

        #endregion

        #region Fields

        public bool MultiChannel = true;
        public bool ShowStatusBar = true;
        public int Language = 9;
        public int AutoSignOutInterval = 300000;
        public int UserGrossChgLimits = 20;
        public bool IsPopupModeEnabled = true;
        public bool HidePopupTolerances = true;
        public double PopupOpacity = 100d;
        public string DefaultUnitName = "Unit";
        
        /// <summary>
        /// Fields without an initializer start at the type default: Normal window state, no
        /// anchors, false, and an empty Size and Point.
        /// </summary>
        public FormWindowState WindowState;
        public AnchorStyles ToolBarParent;
        public FormBorderStyle PopupBorderStyle = FormBorderStyle.SizableToolWindow;
        public bool AutoStartupPopupMode;
        public bool HidePopupBorder;

        public bool SinglePopupWindow;
        public bool IsPopupDisabled;
        public Size SinglePopupWindowSize;
        public Point SinglePopupWindowLocation;

        public string InterfacePort = "";
        public string ProfileFolder = "";

        public string LogAnalysisAppPath = "";

        public string PreviousLogPath = "";

        #endregion
    }
}
