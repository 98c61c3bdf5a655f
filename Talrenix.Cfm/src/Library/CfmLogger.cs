/*
 * Loads stored measurement logs into lists of CfmLogEntry, choosing a reader from the text of the
 * path. The XML log reader walks the document node by node and builds one entry between the start
 * of a node and its end tag. Each element either carries bin-hex response bytes or names an
 * earlier entry by index, and that entry's response for the element's command is copied in.
 * CfmLogEntry keeps one slot per response kind, filled through Set and read by two-letter command
 * through Get. CfmMemory and ChannelMemory hold the device-level and channel-level responses that
 * a live entry is built from.
 */
namespace Talrenix.Cfm.Library
{
	using System;
	using System.Collections.Generic;
	using System.Data.SQLite;
	using System.Xml;
	using System.Windows.Forms;
	using System.IO;

	using Talrenix.Utilities;
	using Talrenix.Cfm.Protocol;

	public static class CfmLogger
	{
		/// <summary>
		/// Matched as a substring anywhere in the path, not only at its end.
		/// </summary>
		public const string LogExtension = ".fvdb";
		
		public const string CommentName = "Comment";
		public const string EntryName = "Entry";
		public const string IndexName = "Index";
		public const string IndexOffsetName = "IndexOffset";
		public const string DateTimeName = "DateTime";

		/// <summary>
		/// Checks run in a fixed order: ".cfmlog" first, then LogExtension, then ".mdb", so a path
		/// holding more than one of them goes to the first match. maxRecs stays -1 unless the query
		/// reader sets it, and an unrecognised path yields an empty list.
		/// </summary>
		public static List<CfmLogEntry> Read(string path, out int maxRecs, string query = null, Object sender = null, int numRecs = -1)
		{
			maxRecs = -1;

			if (path.IndexOf(".cfmlog") > -1)
				return ReadCfmLog(path);

			if (path.IndexOf(LogExtension) > -1)
			{
				if (query == null)
					return CfmDbLog.Read(path, sender);
				else
					return CfmDbLog.ReadQuery(path, query, out maxRecs, sender, numRecs);
			}

			if (path.IndexOf(".mdb") > -1)
				return CfmMdbLog.Read(path);

			return new List<CfmLogEntry>(0);
		}

		/// <summary>
		/// Entry Ids are numbered from 1, but index attributes in the file are zero-based positions
		/// in the entries list, shifted by the running offset.
		/// </summary>
		private static List<CfmLogEntry> ReadCfmLog(string path)
		{
			List<CfmLogEntry> entries = new List<CfmLogEntry>(1000);
			Dictionary<int, string> comments = new Dictionary<int, string>();

			try
			{
				using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					XmlNameTable nametable = new NameTable();
					XmlParserContext context = new XmlParserContext(nametable, null, "", XmlSpace.None);
					using (XmlTextReader doc = new XmlTextReader(s, XmlNodeType.Element, context))
					{
						doc.XmlResolver = null;

						// The entry is created at the first node after each end tag, so a Text or
						// Element node always has an entry to fill.
						CfmLogEntry current = null;
						int commentIndex = -1;
						// Running total of every IndexOffset value read so far: after offsets 100
						// and 50, an attribute of "3" refers to entries[153].
						int indexOffset = 0;
						bool isIndexOffset = false;
						int curId = 1;

						while (doc.Read())
						{
							if (current == null)
							{
								current = new CfmLogEntry();
								current.Id = curId++;
							}
							switch (doc.NodeType)
							{
								case XmlNodeType.Text:
									// A Text node is read by the pending state in priority order:
									// offset value, then comment text, otherwise response data.
									if (isIndexOffset)
									{
										isIndexOffset = false;
										indexOffset += doc.ReadContentAsInt();
										break;
									}

									if (commentIndex >= 0)
									{
										comments[commentIndex] = doc.ReadContentAsString();
										commentIndex = -1;
										break;
									}

									// Bin-hex uses two characters per byte, so a value of "0A1B"
									// gives a 2-byte buffer.
									byte[] data = new byte[doc.Value.Length / 2];
									doc.ReadContentAsBinHex(data, 0, data.Length);
									current.Set(ResponseParser.AutoParse(data));
									break;
								case XmlNodeType.Element:
									if (doc.Name.Equals(CommentName))
									{
										// An empty Comment element sets no target, so commentIndex
										// stays -1 and later text is treated as data.
										if (!doc.IsEmptyElement)
											commentIndex = int.Parse(doc.GetAttribute(0)) + indexOffset;
									}
									else if (doc.Name.Equals(IndexOffsetName))
									{
										if (!doc.IsEmptyElement)
											isIndexOffset = true;
									}
									else
									{
										// Any other element is a command name, and its first
										// attribute picks an earlier entry whose response for that
										// command is copied into the current one. An index not yet
										// in the list copies nothing.
										int index = int.Parse(doc.GetAttribute(0)) + indexOffset;
										if (index < entries.Count)
										{
											IResponse last = entries[index].Get(doc.Name);
											if (last != null)
												current.Set(last);
										}

										// A second attribute, when present, is parsed as the
										// entry's time, and a value that does not parse ends the
										// read.
										if (doc.AttributeCount > 1)
											current.DateTime = DateTime.Parse(doc.GetAttribute(1));
									}
									break;
								// Each end tag commits the current entry and clears it, so the
								// next node starts a new one.
								case XmlNodeType.EndElement:
									entries.Add(current);
									current = null;
									break;
							}
						}
					}
				}

				// Comments are applied after parsing because they may name entries that are read
				// later. A comment naming an entry beyond the list is skipped, so the rest still
				// apply.
				foreach (int i in comments.Keys)
					if (i < entries.Count)
						entries[i].Comment = comments[i];
			}
			catch { }

			// Runs on whatever entries were read, including a partial list when parsing stopped on
			// an error.
			CfmDbLog.FillAdcValue(entries);
			return entries;
		}
	}

	/// <summary>
	/// One log snapshot holding a reference to each response kind for a channel, plus comment,
	/// class, units and time.
	/// </summary>
	public class CfmLogEntry : IChannelResponses, ILogComment
	{
		private int _id;

		private IdResponse _firm;

		private IChannelSettings _csr;
		private HardwareSettings _hr;
		private IDeviceSettings _dr;

		private ICurveResponse _rc;
		private ICurveResponse _lc;

		private ModeResponse _mr;

		private string _comment;
		private int _classID;

		private string _sensorUnits;

		private DateTime _dt;
		private string _rawDate;

		public int Id { get { return _id; } set { _id = value; } }

		public IdResponse Firmware { get { return _firm; } set { _firm = value; } }

		public IChannelSettings ChannelSettings { get { return _csr; } set { _csr = value; } }
		public HardwareSettings HardwareSettings { get { return _hr; } set { _hr = value; } }
		public IDeviceSettings DeviceSettings { get { return _dr; } set { _dr = value; } }

		public ICurveResponse RunCurve { get { return _rc; } set { _rc = value; } }
		public ICurveResponse LearnCurve { get { return _lc; } set { _lc = value; } }

		public ModeResponse Mode { get { return _mr; } set { _mr = value; } }

		public string Comment { get { return _comment; } set { _comment = value; } }
		public int ClassID { get { return _classID; } set { _classID = value; } }

		public string SensorUnits { get { return _sensorUnits; } set { _sensorUnits = value; } }

		public DateTime DateTime { get { return _dt; } set { _dt = value; } }
		public string DateTimeRaw { get { return _rawDate; } set { _rawDate = value; } }

		public CfmLogEntry() { }

		/// <summary>
		/// Copies references from the live memory objects; later changes to those response objects
		/// are seen through this entry.
		/// </summary>
		public CfmLogEntry(CfmMemory cfmMemory, ChannelMemory chanMemory, string sensorUnits)
		{
			Firmware = cfmMemory.Id;
			ChannelSettings = chanMemory.ChannelSettings;
			HardwareSettings = chanMemory.HardwareSettings;
			DeviceSettings = cfmMemory.DeviceSettings;
			RunCurve = chanMemory.RunCurve;
			LearnCurve = chanMemory.LearnCurve;
			Mode = chanMemory.Mode;
			SensorUnits = sensorUnits;
		}

		/// <summary>
		/// Routes a response by its runtime type, checking IdResponse first, so a response matching
		/// several types fills only the first slot that matches. Types not listed are ignored.
		/// </summary>
		public void Set(IResponse r)
		{
			ChannelSettingsResponse csr = r as ChannelSettingsResponse;
			HardwareConfigResponse hcr = r as HardwareConfigResponse;
			DeviceSettingsResponse dsr = r as DeviceSettingsResponse;
			ModeResponse mr = r as ModeResponse;
			ICurveResponse cr = r as ICurveResponse;
			IdResponse ir = r as IdResponse;

			if (ir != null)
				Firmware = ir;
			else if (csr != null)
				ChannelSettings = csr.Settings;
			else if (hcr != null)
				HardwareSettings = hcr.Settings;
			else if (dsr != null)
				DeviceSettings = dsr.Settings;
			else if (mr != null)
				Mode = mr;
			else if (cr != null)
			{
				// A curve whose command contains 'R' is treated as a run curve and any other as a
				// learn curve: "VR" goes to RunCurve, "CL" to LearnCurve.
				if (cr.Command.IndexOf('R') > -1)
					RunCurve = cr;
				else
					LearnCurve = cr;
			}
		}

		/// <summary>
		/// Maps the element names used in the XML log back to stored responses. "SH", "SC" and "SD"
		/// read Response from the settings object, so that object must be set; an unknown command
		/// returns null, which the reader treats as nothing to copy.
		/// </summary>
		public IResponse Get(string command)
		{
			switch (command)
			{
                case "SH":
					return HardwareSettings.Response;

                case "SC":
					return ChannelSettings.Response;
          
                case "SD":
					return DeviceSettings.Response;

                case "SM":
					return Mode;

                case "VR":
				case "CR":
				case "RC":
					return RunCurve;

                case "VL":
				case "CL":
				case "LC":
					return LearnCurve;

				case "ID":
					return Firmware;

				default:
					return null;

			}
		}
	}

	public class ProfileEntry
	{
		public ProfileNameResponse ProfileName;
		public ProfileChannelConfigResponse ProfileConfig;
	}

	public class CfmMemory
	{
		public IDeviceSettings DeviceSettings;
		public IdResponse Id;
		public DeviceInfoResponse DeviceInfo;
		public InterfaceInfoResponse InterfaceInfo;
		public OutputSettingsResponse[] OutputSettings;
		public InputSettingsResponse[] InputSettings;

		/// <summary>
		/// Clears all six fields.
		/// </summary>
		internal void Nullify()
		{
			DeviceSettings = null;
			DeviceInfo = null;
			Id = null;
			InterfaceInfo = null;
			OutputSettings = null;
			InputSettings = null;
		}
	}

	public class ChannelMemory : ICloneable, IChannelResponses, ILogComment
	{
		private string _comment;
		private string _className;
		private int _classID;
		private bool _noclass;

		private System.Drawing.Color _classColor;

		private ICurveResponse _rc;
		private ICurveResponse _lc;

		private ModeResponse _mr;

		private IChannelSettings _csr;
		private ICalibrationSettings _cal;
		private HardwareSettings _hr;

		private bool _isDeleted;

        private bool _isATCMode;

		public ICurveResponse RunCurve { get { return _rc; } set { _rc = value; } }
		public ICurveResponse LearnCurve { get { return _lc; } set { _lc = value; } }

		public ModeResponse Mode { get { return _mr; } set { _mr = value; } }

        public IChannelSettings ChannelSettings { get { return _csr; } set { _csr = value; } }

        public ICalibrationSettings CalibrationSettings { get { return _cal; } set { _cal = value; } }
		public HardwareSettings HardwareSettings { get { return _hr; } set { _hr = value; } }

        public System.Drawing.Color ClassColor { get { return _classColor; } set { _classColor = value; } }
        public string ClassName { get { return _className; } set { _className = value; } }

        public string Comment { get { return _comment; } set { _comment = value; } }
        public int ClassID { get { return _classID; } set { _classID = value; } }

		public bool IsATCDeleted { get { return _isDeleted; } set { _isDeleted = value; } }
      
        public bool IsATCMode { get { return _isATCMode; } set { _isATCMode = value; } }

        private int _id = -1;
        public int Id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Copies references, not the response objects. CalibrationSettings, IsATCDeleted and
        /// IsATCMode are not copied and stay at their defaults in the clone.
        /// </summary>
        public object Clone()
        {
            return new ChannelMemory()
            {
                RunCurve = this.RunCurve,
                LearnCurve = this.LearnCurve,
                Mode = this.Mode,
                ChannelSettings = this.ChannelSettings,
                HardwareSettings = this.HardwareSettings,
                Comment = this.Comment,
                ClassID = this.ClassID,
                ClassName = this.ClassName,
                ClassColor = this.ClassColor,
				Id = this.Id
            };
        }

		/// <summary>
		/// True only when both curves, the mode and the channel settings are all set.
		/// </summary>
		public bool ContainsCurves { get { return RunCurve != null && LearnCurve != null && Mode != null && ChannelSettings != null; } }
	}
}
