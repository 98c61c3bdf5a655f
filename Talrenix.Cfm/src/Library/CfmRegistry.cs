/*
 * Holds the program's stored configuration: per-device XML settings files in one directory,
 * per-channel popup settings, colors saved to an ini file, one global settings object, startup
 * flags, and user permissions. DirPath is resolved on first use from the startup flags and
 * StartupPath, then cached. ForceViewRegistry.Initialize must therefore run before anything
 * touches DirPath, including the static setup of CfmColorRegistry and CfmSettings, which read it.
 * Colors pass between typed color objects and ini keys through reflection over the fields listed
 * by ColorProperties.
 */
namespace Talrenix.Cfm.Library
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.IO;

	using Talrenix.Utilities;
	using Talrenix.PcControls;
	using Talrenix.Cfm.Protocol;
	using Talrenix.Cfm.Imaging;

	using Microsoft.Win32;

	public class CfmRegistry : XmlSettings
    {
        /// <summary>
        /// Cached after the first read, so changing the startup flags or StartupPath afterwards
        /// does not move it.
        /// </summary>
        private static string _dirpath;

		private string _logpath;
		private string _profilepath;

		public static string DirPath
		{
			get
			{
				if (_dirpath == null)
				{
					// With Interop set, the registry user path is used with a trailing backslash
					// added. An empty value falls back to a "configuration" folder under
					// StartupPath: StartupPath "C:\App" gives "C:\App\configuration\".
					if (ForceViewRegistry.Interop)
					{
						_dirpath = ForceViewRegistry.GetCaltavikUserPath();
                        if (_dirpath.Length > 0)
                        {
						    if (_dirpath[_dirpath.Length - 1] != '\\')
							    _dirpath += '\\';
                        }
                        else
                            _dirpath = Path.Combine(ForceViewRegistry.StartupPath, "configuration") + Path.DirectorySeparatorChar;
 					}
					else
						_dirpath = Path.Combine(ForceViewRegistry.StartupPath, "configuration") + Path.DirectorySeparatorChar;

					// The directory is created if missing, so callers can write into it straight
					// away.
					if (!Directory.Exists(_dirpath))
						Directory.CreateDirectory(_dirpath);
				}

				return _dirpath;
			}
		}

        /// <summary>
        /// One file per device Id: Id 7 maps to DirPath + "7.config".
        /// </summary>
        protected override void SetPaths(out string directoryPath, out string filePath)
        {
            directoryPath = CfmRegistry.DirPath;
            filePath = directoryPath + this.Id + ".config";
        }

		private List<CfmChannelRegistry> _channelregs = new List<CfmChannelRegistry>();
		private string _rangeUnits = "LB";

		public CfmRegistry() : base() { }

		public CfmRegistry(int id) : base(id) { }

        public List<CfmChannelRegistry> ChannelSettings { get { return _channelregs; } set { _channelregs = value; } }

        public string LogPath { get { return _logpath; } set { _logpath = value; } }
		public String ProfilePath { get { return _profilepath; } set { _profilepath = value; } }

        public string RangeUnits { get { return _rangeUnits; } set { _rangeUnits = value; } }

        /// <summary>
        /// Collects the Ids of files whose name minus ".config" parses as an integer: "12.config"
        /// gives 12, and names that do not parse are skipped. Order follows Directory.GetFiles,
        /// which does not promise any order.
        /// </summary>
        public static int[] GetDeviceIds()
        {
            List<int> ids = new List<int>();
            if (Directory.Exists(DirPath))
            {
                foreach (string file in Directory.GetFiles(DirPath, "*.config"))
                {
                    string[] splits = file.Split('\\', '/');
                    int id;
                    if (Int32.TryParse(splits[splits.Length - 1].Replace(".config", ""), out id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids.ToArray();
        }
    }

	public class CfmChannelRegistry : IPopupSettings
	{
		public static readonly System.Drawing.Size DefaultPopupSize = new System.Drawing.Size(192, 145);

		private string _name = "";
		private System.Drawing.Point _location = new System.Drawing.Point(0,0);
		private System.Drawing.Point _location2 = new System.Drawing.Point(0,0);
		private System.Drawing.Size _size = DefaultPopupSize;
		private System.Drawing.Size _size2 = DefaultPopupSize;

		private bool _popup;

		private double _opacity = 100;
		private bool _show = true;
		private string _profilepath = "";

		public event EventHandler ProfileChanged;

		public CfmChannelRegistry() { }

		public string Name { get { return _name; } set { _name = value; } }

		public string ProfilePath
		{
			get { return _profilepath; }
			// Raises ProfileChanged on every assignment, even with an unchanged value, passing the
			// new path as the sender and null event data.
			set { _profilepath = value; if (ProfileChanged != null) ProfileChanged(value, null); }
		}

        #region IPopupSettings Members

		public bool UsePopup { get { return _popup; } set { _popup = value; } }
		public System.Drawing.Point PopupLocation { get { return _location; } set { _location = value; } }
		public System.Drawing.Size PopupSize { get { return _size; } set { _size = value; } }
		public double PopupOpacity { get { return _opacity; } set { _opacity = value; } }
		public bool ShowButtons { get { return _show; } set { _show = value; } }

		public System.Drawing.Size PopupSize2 { get { return _size2; } set { _size2 = value; } }
		public System.Drawing.Point PopupLocation2 { get { return _location2; } set { _location2 = value; } }
		public bool IsDoubles { get; set; }
		public bool ReversePlot { get; set; }

        #endregion
    }

	public class CfmColorRegistry : IniConfigurationSource
	{
        public static readonly string FilePath;

		public static readonly CfmColorRegistry ColorConfiguration;

		/// <summary>
		/// Builds the file path from DirPath, so the first use of this class resolves that
		/// directory. It then loads the colors into the static fields.
		/// </summary>
		static CfmColorRegistry()
		{
			FilePath = CfmRegistry.DirPath + "colors.ini";

			ColorConfiguration = new CfmColorRegistry();
			LoadColors();
		}

		private int[] _values;
		private string[] _keys;
		public string[] ColorNames { get { return _keys; } }
		public int[] ColorValues { get { return _values; } }

		public CfmColorRegistry() : base(FilePath) { }

		public CfmColorRegistry(string path) : base(path) { }

		protected override string GetNewConfigurationName()
		{
			return "Colors";
		}

		/// <summary>
		/// Keys and values are parallel arrays by index. Each value goes through int.Parse, so a
		/// non-integer entry in the file throws.
		/// </summary>
		public override void Reload()
		{
			base.Reload();

			_keys = base.GetKeys();
			_values = new int[_keys.Length];

			for (int i = 0; i < _values.Length; ++i)
				_values[i] = int.Parse(this[_keys[i]]);
		}

		private static CurveImageColors _curveColors;
		private static CfmTrendGraphColors[] _trendColors;
		private static ThumbColors _thumbColors;
		private static CfmTrendClassColors _classColors;

		public static CurveImageColors CurveColors { get { return _curveColors; } }
		public static CfmTrendGraphColors[] TrendColors { get { return _trendColors; } }
		public static ThumbColors ThumbColors { get { return _thumbColors; } }
		public static CfmTrendClassColors ClassColors { get { return _classColors; } }

		public static void SaveColors(CurveImageColors curveColors, ThumbColors thumbColors, CfmTrendClassColors classColors, CfmTrendGraphColors[] trendColors)
		{
			SaveColors(ColorConfiguration, curveColors, thumbColors, classColors, trendColors);
		}

		/// <summary>
		/// Writes every color as an ARGB integer under a key whose first character marks its group:
		/// a trend-set index digit, '~' for thumb, 'c' for class, or no prefix for curve. For trend
		/// set 1 and field F the key is "1", the trend type name, ".", then "F". Only leading
		/// digits 0 to 2 are read back as trend sets, so at most three trend sets survive a save
		/// and load.
		/// </summary>
		public static void SaveColors(CfmColorRegistry colors, CurveImageColors curveColors, ThumbColors thumbColors, CfmTrendClassColors classColors, CfmTrendGraphColors[] trendColors)
		{
			System.Reflection.FieldInfo[] TrendFields = ColorProperties.TrendFields;
			System.Reflection.FieldInfo[] CurveFields = ColorProperties.CurveFields;
			System.Reflection.FieldInfo[] ThumbFields = ColorProperties.ThumbFields;
			System.Reflection.FieldInfo[] ClassFields = ColorProperties.ClassFields;

			// Sized for every field of every trend set plus one of each other group; cur moves
			// through it in the same order the loops run.
			string[] colorNames = new string[TrendFields.Length * trendColors.Length + CurveFields.Length + ThumbFields.Length + ClassFields.Length];
			int[] colorValues = new int[colorNames.Length];

			int cur = 0;

			for (int i = 0; i < trendColors.Length; ++i)
			{
				for (int j = 0; j < TrendFields.Length; ++j, ++cur)
				{
					colorNames[cur] = i.ToString() + ColorProperties.TrendType.Name + '.' + TrendFields[j].Name;
					colorValues[cur] = ((System.Drawing.Color)TrendFields[j].GetValue(trendColors[i])).ToArgb();
				}
			}

			for (int i = 0; i < CurveFields.Length; ++i, ++cur)
			{
				colorNames[cur] = ColorProperties.CurveType.Name + '.' + CurveFields[i].Name;
				colorValues[cur] = ((System.Drawing.Color)CurveFields[i].GetValue(curveColors)).ToArgb();
			}

			for (int i = 0; i < ThumbFields.Length; ++i, ++cur)
			{
				colorNames[cur] = '~' + ColorProperties.ThumbType.Name + '.' + ThumbFields[i].Name;
				colorValues[cur] = ((System.Drawing.Color)ThumbFields[i].GetValue(thumbColors)).ToArgb();
			}

			for (int i = 0; i < ClassFields.Length; ++i, ++cur)
			{
				colorNames[cur] = 'c' + ColorProperties.ClassType.Name + '.' + ClassFields[i].Name;
				colorValues[cur] = ((System.Drawing.Color)ClassFields[i].GetValue(classColors)).ToArgb();
			}

			for (int i = 0; i < colorNames.Length; ++i)
				colors[colorNames[i]] = colorValues[i].ToString();

			colors.Save();

			// After saving, the static color objects become the ones passed in, not copies of
			// them.
			_curveColors = curveColors;
			_trendColors = trendColors;
			_thumbColors = thumbColors;
			_classColors = classColors;
		}

		public static void LoadColors()
		{
			LoadColors(ColorConfiguration);
		}

		/// <summary>
		/// The default color objects, including three trend sets, are created only on the first
		/// call. Later loads write into those same objects, so holders of references see the
		/// change. An empty file leaves the defaults untouched.
		/// </summary>
		public static void LoadColors(CfmColorRegistry colors)
		{
			colors.Reload();

			int[] colorValues = colors.ColorValues;
			string[] colorNames = colors.ColorNames;
				
			if (_curveColors == null)
			{
				_curveColors = new CurveImageColors();
				_thumbColors = new ThumbColors();
				_classColors = new CfmTrendClassColors();
				_trendColors = new CfmTrendGraphColors[3];
				for (int i = 0; i < _trendColors.Length; ++i)
					_trendColors[i] = new CfmTrendGraphColors();
			}

			if (colorNames.Length == 0)
				return;

			for (int i = 0; i < colorNames.Length; ++i)
			{
				// The text after the first '.' is the field name. A field not found on the type is
				// skipped.
				string[] splits = colorNames[i].Split('.');
				char type = colorNames[i][0];

				switch (type)
				{
					case '0':
					case '1':
					case '2':
						// The leading digit selects the trend set: a key starting "2" writes into
						// _trendColors[2].
						int index = int.Parse(type.ToString());
						System.Reflection.FieldInfo fi = ColorProperties.TrendType.GetField(splits[1]);
						if (fi != null)
							fi.SetValue(_trendColors[index], System.Drawing.Color.FromArgb(colorValues[i]));
						break;
					case '~':
						fi = ColorProperties.ThumbType.GetField(splits[1]);
						if (fi != null)
							fi.SetValue(_thumbColors, System.Drawing.Color.FromArgb(colorValues[i]));
						break;
					case 'c':
						fi = ColorProperties.ClassType.GetField(splits[1]);
						if (fi != null)
							fi.SetValue(_classColors, System.Drawing.Color.FromArgb(colorValues[i]));
						break;
					default:
						fi = ColorProperties.CurveType.GetField(splits[1]);
						if (fi != null)
							fi.SetValue(_curveColors, System.Drawing.Color.FromArgb(colorValues[i]));
						break;
				}
			}
		}
	}

	/// <summary>
	/// One shared settings object stored as cfmsettings.xml in DirPath.
	/// </summary>
	public sealed class CfmSettings : XmlSettingsFile
	{
		private static readonly CfmSettings _instance = new CfmSettings();

		public static CfmSettings Instance { get { return _instance; } }

		private CfmSettings() : base(CfmRegistry.DirPath + "cfmsettings.xml")
		{
			// Defaults are set before Reload, so values stored in the file replace them.
			// XAxisSamples is left at false.
			this.HRegionLines = true;
			this.VRegionLines = true;
			this.YAxisEuLegend = false;
			this.YAxisPercentLegend = true;
			this.YGrid = false;
			this.XGrid = false;
			this.XAxisPercent = true;
			this.AlignmentHeight = true;
			this.AutoScaleHeight = true;
			this.LineThickness = 1;
			this.CalibrationPassword = "CALIBRATION_PASSWORD";

			Reload();
		}

		public bool HRegionLines;
		public bool VRegionLines;
		public bool YAxisEuLegend;
		public bool YAxisPercentLegend;
		public bool YGrid;
		public bool XAxisSamples;
		public bool AlignmentHeight;
		public bool XAxisPercent;
		public bool XGrid;
		public bool AutoScaleHeight;
		public int LineThickness;
		/// <summary>The password of the built-in calibration user, compared case-sensitively.</summary>
		public string CalibrationPassword;
	}

	public static class ForceViewRegistry
	{
		const String RegKey = @"Software\TALRENIX, Inc\ForceView";

		/// <summary>
		/// Collects words from the registry "startup" value, split on spaces, then the command-line
		/// arguments. Matching is exact and case-sensitive, unknown words are ignored, and flags
		/// are only ever set to true. A missing key or value is caught, leaving just the command
		/// line.
		/// </summary>
		public static void Initialize(string[] arguments, string appStartPath)
		{
			StartupPath = appStartPath;

			List<String> args = new List<String>();

			try
			{
				// The local machine key is opened read-only. Failure is caught,
				// leaving only the command-line arguments.
				using(RegistryKey oesreg = Registry.LocalMachine.OpenSubKey(RegKey))
				{
					string startup = oesreg.GetValue(Keys.Startup, "") as String;
					args.AddRange(startup.Split(' '));
				}
			}
			catch { }

			args.AddRange(arguments);
			
			foreach (string arg in args)
			{
				switch (arg)
				{
					case StartupArgs.Interop:
						_startupinterop = true;
						break;
					case StartupArgs.Interop2:
						_startupinterop2 = true;
						break;
					case StartupArgs.Overlap:
						_startupoverlap = true;
						break;
					case StartupArgs.Interface:
						_startupinterface = true;
						break;
				}
			}
		}

        /// <summary>
        /// True only if the marker file exists under StartupPath, joined with a backslash. Any
        /// error gives false.
        /// </summary>
        public static bool IsUserCaltavik()
        {
            bool isCaltavikUser = false;
            try
            {
                isCaltavikUser = File.Exists(StartupPath + "\\UserCaltavik.ini");
            }
            catch { }
            return isCaltavikUser;
        }

		/// <summary>
		/// Returns an empty string when the key or value is missing or reading fails, which DirPath
		/// treats as the fallback case.
		/// </summary>
		public static string GetCaltavikUserPath()
		{
			string path = "";

			try
			{
				using(RegistryKey key = Registry.LocalMachine.OpenSubKey(RegKey))
				{
					path = key.GetValue(Keys.UserPath, "") as String;
				}
			}
			catch { }

			return path;
		}

		private static class Keys
		{
			public const string Startup = "startup";
			public const string UserPath = "UserPath";
		}

		private static class StartupArgs
		{
			public const string Interop = "interop";
			public const string Interop2 = "interop2";
			public const string Overlap = "overlap";
			public const string Interface = "interface";
		}		
		
		private static bool _startupinterop;
		private static bool _startupoverlap;
		private static bool _startupinterface;
		private static bool _startupinterop2;

		public static bool Interop { get { return _startupinterop; } }
		public static bool Interop2 { get { return _startupinterop2; } }
		public static bool Overlap { get { return _startupoverlap; } }
		public static bool Interface { get { return _startupinterface; } }

		public static string StartupPath { get; set; }
	}

	public class CfmState
	{
        public CfmLogState LogState;

		public CfmState() { }
	}

	public class CfmUser : ICloneable
	{
		public enum Privilege
		{
			Learn,
			Configuration,
			Realtime,
			Username,
			Password,
			Counters,
			Profiler,
			ResetDefaults,
			MovePopups,
            Autogen,
            Connection,
            ProgramOptions,
            Interface,
            SPCGrossAdj,
            ATCBatchLog,
            ShowLearnBtn,
			MaxEnum
		}

		public const string UsernameString = "Username";
		public const string PasswordString = "Password";
		public const string SecurityString = "Security";
		public const string DefaultUsername = "default";
		
		public const string AdminUsername = "admin";
		
		public const string CalibUsername = "calibrate";
		public const string CalibPassword = "<calibration-password>";

		private string _username;
		private string _password;

		/// <summary>
		/// Permission flags, indexed by the properties below, not by the Privilege enum positions:
		/// the enum puts Username and Password at 3 and 4.
		/// </summary>
		private bool[] _perm = new bool[14];

		#region GUI specific items

		/// <summary>
		/// Shared by all users: each Get call overwrites it with the index that was read.
		/// </summary>
		public static int PreviousGetIndex;

		#endregion

		public CfmUser()
		{
			_username = DefaultUsername;
			_password = "";

			for (int i = 0; i < _perm.Length; ++i)
				_perm[i] = false;

			// Only ShowLearnBtn is on by default.
			_perm[13] = true;
		}

		public bool Get(int index)
		{
			PreviousGetIndex = index;
			return _perm[index];
		}

		public string Username { get { return _username; } set { _username = value; } }
		public string Password { get { return _password; } set { _password = value; } }

		public bool Learn { get { return Get(0); } set { _perm[0] = value; } }
		public bool Configuration { get { return Get(1); } set { _perm[1] = value; } }
		public bool Realtime { get { return Get(2); } set { _perm[2] = value; } }
		public bool Counters { get { return Get(3); } set { _perm[3] = value; } }
		public bool Profiler { get { return Get(4); } set { _perm[4] = value; } }
		public bool ResetDefaults { get { return Get(5); } set { _perm[5] = value; } }
		public bool MovePopups { get { return Get(6); } set { _perm[6] = value; } }
		public bool Autogen { get { return Get(7); } set { _perm[7] = value; } }
		public bool Connection { get { return Get(8); } set { _perm[8] = value; } }
		public bool ProgramOptions { get { return Get(9); } set { _perm[9] = value; } }
		public bool Interface { get { return Get(10); } set { _perm[10] = value; } }
		public bool SPCGrossAdj { get { return Get(11); } set { _perm[11] = value; } }
		public bool ATCBatchLog { get { return Get(12); } set { _perm[12] = value; } }
		public bool ShowLearnBtn { get { return Get(13); } set { _perm[13] = value; } }

		/// <summary>
		/// One character per flag in index order: the default user gives thirteen '0' characters
		/// followed by '1'. GenerateUser reads this format back.
		/// </summary>
		public string GenerateString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			for (int i = 0; i < _perm.Length; ++i)
				sb.Append((_perm[i] ? 1 : 0));

			return sb.ToString();
		}

		public object Clone()
		{
			CfmUser c = new CfmUser();

			c._username = this._username;
			c._password = this._password;

			for (int i = 0; i < _perm.Length; ++i)
				c._perm[i] = _perm[i];

			return c;
		}

		public void CopyFrom(CfmUser user)
		{
			this._username = user._username;
			this._password = user._password;

			for (int i = 0; i < _perm.Length; ++i)
				_perm[i] = user._perm[i];
		}

		/// <summary>
		/// values[0] is the username, values[1] the password and values[2] the permission string.
		/// The admin and calibrate usernames, compared exactly, get every flag regardless of that
		/// string. A shorter string leaves the remaining flags at their defaults, so index 13 stays
		/// true. Extra characters are ignored, and any character but '1' clears the flag.
		/// </summary>
		public static CfmUser GenerateUser(object[] values)
		{
			CfmUser user = new CfmUser();

			user._username = values[0] as string;
			user._password = values[1] as string;

			if (user._username.Equals(AdminUsername) || user._username.Equals(CalibUsername))
			{
				for (int i = 0; i < user._perm.Length; ++i)
					user._perm[i] = true;
			}
			else
			{
				string perm = values[2] as string;
				for (int i = 0; i < perm.Length && i < user._perm.Length; ++i)
					user._perm[i] = (perm[i] == '1');
			}

			return user;
		}

		/// <summary>
		/// Builds the admin user with every permission flag set.
		/// </summary>
		public static CfmUser GenerateAdmin()
		{
			CfmUser admin = new CfmUser();

			admin._username = AdminUsername;
			admin._password = "<admin-password>";

			for (int i = 0; i < admin._perm.Length; ++i)
				admin._perm[i] = true;

			return admin;
		}
	}
}
