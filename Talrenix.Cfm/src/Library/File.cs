/*
 * Reads and writes the CFM program's own file formats: XML settings files whose device blocks are
 * stored as BinHex under short element names, realtime capture files, profile lists,
 * comma-separated connection lists, and plain-text and structured XML dumps of a device's state.
 * Each save method has a matching loader that finds blocks by element name, so the names the
 * savers write must stay in step with the names the loaders switch on. Settings objects are stored
 * as the bytes of their string form and rebuilt from that string on load. RealtimeIndices supplies
 * the text of the Config elements in realtime files. SaveToXml also records the device type in the
 * static CfmType property.
 */
using System;
using System.IO;
using System.Xml;
using Talrenix.Communications;
using Talrenix.Cfm.Protocol;
using System.Collections.Generic;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Library
{
  /// <summary>
  /// Each method opens and closes its own file from the path it is given; the only state kept
  /// between calls is the CfmType property.
  /// </summary>
  public static class CfmFiles
  {
    public const string SettingExt = ".settings";
    public const string ProfileExt = ".profile";
    public const string ProfilesExt = ".profiles";
    public const string RealTimeExt = ".realtime";

    /// <summary>
    /// Each filter is a label and a pattern separated by a bar, the form file dialogs expect;
    /// several patterns are joined with semicolons.
    /// </summary>
    public const string ConnectionListFilter = "Connection List|*.clist";
    public const string SettingsFilter = "CFM Settings File|*.settings";
    public const string ProfileOrSettingsFilter = "Profile/Configuration File|*.profile;*.settings";
    public const string ProfileFilter = "Profile File|*.profile";
    public const string ProfileListFilter = "CFM Profile List|*.profiles";
    public const string LogAllFileFilter = "ForceView Log File|*.fvdb;*.cfmlog;*.mdb";
    public const string LogDbFileFilter = "ForceView Database|*.fvdb";
    public const string RealtimeFilter = "Real-time File|*.realtime";
    public const string CsvFilter = "Comma Separated Value|*.csv";
    public const string ProfilerNoneText = "<NONE>";

    /// <summary>
    /// LoadRealtime matches elements by these names, so the RS and RD constants must equal the
    /// Command names of the info and packet responses that SaveRealtime writes.
    /// </summary>
    private const string RealtimeLog = "Realtime";
    private const string RealtimeInfo = "RS";
    private const string RealtimePacket = "RD";
    private const string Timestamp = "Timestamp";
    private const string Description = "Description";
    private const string Index = "Index";
    private const string Config = "Config";
    private const string Settings = "Settings";

    /// <summary>
    /// Writes a file that holds only the channel settings block.
    /// </summary>
    public static void SaveSettings(string path, CfmType type, IChannelSettings cs)
    {
      SaveSettings(path, type, null, cs, null, null);
    }

    /// <summary>
    /// Writes everything except the input and output setting blocks.
    /// </summary>
    public static void SaveSettings(string path, CfmType type, ICurveResponse learn, IChannelSettings cs, ISettings hs, IDeviceSettings ds)
    {
      SaveSettings(path, type, learn, cs, hs, ds, null, null);
    }

    /// <summary>
    /// Writes each non-null block as a BinHex element under Settings. Any exception is passed on
    /// to the caller.
    /// </summary>
    public static void SaveSettings(string path, CfmType type, ICurveResponse learn, IChannelSettings cs, ISettings hs, IDeviceSettings ds, InputSettingsResponse[] inputs, OutputSettingsResponse[] outputs)
    {
      try
      {
        XmlTextWriter stream = new XmlTextWriter(path, System.Text.Encoding.UTF8);
        stream.Formatting = Formatting.Indented;
        stream.WriteStartDocument();

        //write start element
        stream.WriteStartElement(Settings);

        //write channel settigns hex to file
        if (cs != null)
        {
          // The tag decides which class LoadSettings builds: CS is read back as ChannelSettingsNT
          // and SC as ChannelSettings.
          if (type == CfmType.Cfm2100)
            Write(stream, "CS", cs);
          else
            Write(stream, "SC", cs);
        }

        //write hardware settings hex to file
        if (hs != null)
          Write(stream, "SH", hs);

        //write device settings hex to file
        if (ds != null)
        {
          // As with channel settings, DS is read back as DeviceSettingsNT and SD as
          // DeviceSettings.
          if (type == CfmType.Cfm2100)
            Write(stream, "DS", ds);
          else
            Write(stream, "SD", ds);
        }

        // Save learn curve
        if (learn != null)
          Write(stream, learn.Command, learn.ToBytes());

        // Each input becomes its own HI element in array order, and LoadSettings gathers them back
        // into an array in that same order; outputs do the same under HR.
        if (inputs != null)
        {
          foreach (InputSettingsResponse isr in inputs)
            Write(stream, "HI", isr.ToBytes());
        }

        if (outputs != null)
        {
          foreach (OutputSettingsResponse osr in outputs)
            Write(stream, "HR", osr.ToBytes());
        }

        //write end element
        stream.WriteEndElement();
        // Close flushes the writer, so the file is complete only once this runs.
        stream.WriteEndDocument();
        stream.Close();
      }
      catch { throw; }
    }

    /// <summary>
    /// Stores the bytes of the settings' string form, which is why the loaders pass
    /// CommOps.GetString of the decoded bytes to each settings constructor.
    /// </summary>
    private static void Write(XmlTextWriter w, string name, ISettings settings)
    {
      Write(w, name, CommOps.GetBytes(settings.ToString()));
    }

    /// <summary>
    /// BinHex writes two hex characters per byte, so 3 bytes become 6 characters; the loaders size
    /// their buffers as half the text length because of this.
    /// </summary>
    private static void Write(XmlTextWriter w, string name, byte[] data)
    {
      w.WriteStartElement(name);
      w.WriteBinHex(data, 0, data.Length);
      w.WriteEndElement();
    }

    /// <summary>
    /// Reads the whole file but hands back only the channel settings.
    /// </summary>
    public static void LoadSettings(string path, ushort channelSel, out IChannelSettings cs)
    {
      HardwareSettings hs;
      IDeviceSettings ds;
      ICurveResponse learn;
      string learnHex;

      LoadSettings(path, channelSel, out learnHex, out learn, out cs, out hs, out ds);
    }

    public static void LoadSettings(string path, ushort channelSel, out string learnHex, out ICurveResponse learn, out IChannelSettings cs, out HardwareSettings hs, out IDeviceSettings ds)
    {
      InputSettingsResponse[] inputs;
      OutputSettingsResponse[] outputs;
      LoadSettings(path, channelSel, out learnHex, out learn, out cs, out hs, out ds, out inputs, out outputs);
    }

    public static void LoadSettings(string path, ushort channelSel, out string learnHex, out ICurveResponse learn, out IChannelSettings cs, out HardwareSettings hs, out IDeviceSettings ds, out InputSettingsResponse[] inputs, out OutputSettingsResponse[] outputs)
    {
      // A block missing from the file leaves its output null and learnHex at "\0"; inputs and
      // outputs come back as empty arrays, never null.
      learn = null;
      learnHex = "\0";
      cs = null;
      hs = null;
      ds = null;
      List<InputSettingsResponse> isr = new List<InputSettingsResponse>();
      List<OutputSettingsResponse> osr = new List<OutputSettingsResponse>();

      using (XmlTextReader stream = new XmlTextReader(path))
      {
        while (stream.Read())
        {
          string name = stream.Name;
          switch (name)
          {
            case "CL":
            case "VL":
            case "CS":
            case "DS":
            case "HI":
            case "HR":
            case "SC":
            case "SH":
            case "SD":

              // Moves from the start tag forward to the text node that carries the hex.
              while (stream.NodeType != XmlNodeType.Text)
                stream.Read();

              // Only a non-empty CL block also keeps its raw hex text; a VL block leaves learnHex
              // unchanged.
              if (name == "CL" && stream.Value.Length > 0)
                learnHex = stream.Value;

              // Two hex digits per byte: a 40-character value gives a 20-byte buffer.
              byte[] data = new byte[stream.Value.Length / 2];
              stream.ReadContentAsBinHex(data, 0, data.Length);

              // A later block of the same kind replaces an earlier one; only HI and HR add to
              // lists.
              switch (name)
              {
                case "SC":
                  cs = new ChannelSettings(CommOps.GetString(data));
                  // The channel number comes from the caller's channelSel, not from the file.
                  cs.Channel = channelSel;
                  break;
                case "CS":
                  cs = new ChannelSettingsNT(CommOps.GetString(data));
                  cs.Channel = channelSel;
                  break;
                case "SH":
                  hs = new HardwareSettings(CommOps.GetString(data));
                  // Hardware settings take the channel as a byte, so a channelSel above 255 keeps
                  // only its low eight bits (256 becomes 0).
                  hs.Channel = (byte)channelSel;
                  break;
                case "SD":
                  ds = new DeviceSettings(CommOps.GetString(data));
                  break;
                case "DS":
                  ds = new DeviceSettingsNT(CommOps.GetString(data));
                  break;
                case "CL":
                case "VL":
                  // CL and VL are both parsed as curves, so whichever comes last in the file is
                  // returned.
                  learn = ResponseParser.Curve(data);
                  break;
                case "HI":
                  isr.Add(new InputSettingsResponse(CommOps.GetString(data)));
                  break;
                case "HR":
                  osr.Add(new OutputSettingsResponse(CommOps.GetString(data)));
                  break;
              }
              break;
          }
        }
      }
      // With no HI or HR elements present these are empty arrays.
      inputs = isr.ToArray();
      outputs = osr.ToArray();
    }

    /// <summary>
    /// Writes the timestamp, the description, the info block under its Command name, each packet
    /// under its Command name with an Index attribute, and then one Config element per index set.
    /// </summary>
    public static void SaveRealtime(string path, string description, DateTime timestamp, TextResponse rtinfo, List<RealtimePacketResponse> rtpackets, List<RealtimeIndices> configs)
    {
      byte[] data;

      using (XmlTextWriter stream = new XmlTextWriter(path, System.Text.Encoding.UTF8))
      {
        stream.Formatting = Formatting.Indented;
        stream.WriteStartDocument();
        stream.WriteStartElement(RealtimeLog);

        stream.WriteStartElement(Timestamp);
        stream.WriteValue(timestamp);
        stream.WriteEndElement();

        stream.WriteStartElement(Description);
        stream.WriteString(description);
        stream.WriteEndElement();

        stream.WriteStartElement(rtinfo.Command);
        data = rtinfo.ToBytes();
        stream.WriteBinHex(data, 0, data.Length);
        stream.WriteEndElement();

        // The Index attribute records position, but LoadRealtime does not read it and keeps
        // packets in document order.
        for (int i = 0; i < rtpackets.Count; i++)
        {
          stream.WriteStartElement(rtpackets[i].Command);
          stream.WriteStartAttribute(Index);
          stream.WriteValue(i);
          stream.WriteEndAttribute();
          data = rtpackets[i].ToBytes();
          stream.WriteBinHex(data, 0, data.Length);
          stream.WriteEndElement();
        }

        // The Config text is RealtimeIndices.ToString, which RealtimeIndices.Parse reads back.
        for (int i = 0; i < configs.Count; i++)
        {
          stream.WriteStartElement(Config);
          stream.WriteString(configs[i].ToString());
          stream.WriteEndElement();
        }

        stream.WriteEndElement();
        stream.WriteEndDocument();
      }
    }

    public static void LoadRealtime(string path, out DateTime timestamp, out string description, out RealtimeInfoResponse info, out List<RealtimePacketResponse> packets, out List<RealtimeIndices> configs)
    {
      // One 2048-byte buffer is reused for every block; only the byte count returned by each read
      // is converted, so leftover bytes from a longer earlier block are not included.
      byte[] raw = new byte[2048];
      info = null;
      description = "";
      // A file without a Timestamp element yields the time of loading.
      timestamp = DateTime.Now;
      packets = new List<RealtimePacketResponse>();
      configs = new List<RealtimeIndices>();
      int size;

      using (var reader = new XmlTextReader(path))
      {
        while (reader.Read())
        {
          if (reader.NodeType == XmlNodeType.Element)
          {
            switch (reader.Name)
            {
              // Each RS element replaces info, so the last one wins, and info stays null if there
              // is none.
              case RealtimeInfo:
                // ReadElementContentAsBinHex consumes the element, so the next Read starts after
                // its end tag.
                size = reader.ReadElementContentAsBinHex(raw, 0, raw.Length);
                info = new RealtimeInfoResponse(CommOps.GetString(raw, 0, size));
                break;
              case RealtimePacket:
                size = reader.ReadElementContentAsBinHex(raw, 0, raw.Length);
                packets.Add(new RealtimePacketResponse(CommOps.GetString(raw, 0, size)));
                break;
              case Timestamp:
                timestamp = DateTime.Parse(reader.ReadElementContentAsString());
                break;
              case Description:
                description = reader.ReadElementContentAsString();
                break;
              case Config:
                configs.Add(RealtimeIndices.Parse(reader.ReadElementContentAsString()));
                break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Each Entry holds two children in a fixed order, the name block and then the config block,
    /// each under its own Command name.
    /// </summary>
    public static void SaveProfiles(ProfileEntry[] entries, string path)
    {
      using (var stream = new XmlTextWriter(path, System.Text.Encoding.UTF8))
      {
        stream.WriteStartDocument();
        stream.WriteStartElement("Entries");

        // LoadProfiles tells the two blocks apart only by position, taking the first text as the
        // name and the second as the config, so this order must not change.
        for (int i = 0; i < entries.Length; i++)
        {
          stream.WriteStartElement("Entry");
          stream.WriteStartAttribute(Index);
          stream.WriteValue(i);
          stream.WriteEndAttribute();
          stream.WriteStartElement(entries[i].ProfileName.Command);
          byte[] data = entries[i].ProfileName.ToBytes();
          stream.WriteBinHex(data, 0, data.Length);
          stream.WriteEndElement();
          stream.WriteStartElement(entries[i].ProfileConfig.Command);
          data = entries[i].ProfileConfig.ToBytes();
          stream.WriteBinHex(data, 0, data.Length);
          stream.WriteEndElement();
          stream.WriteEndElement();
        }

        stream.WriteEndElement();
        stream.WriteEndDocument();
      }
    }

    public static ProfileEntry[] LoadProfiles(string path)
    {
      var entries = new List<ProfileEntry>();

      using (var reader = new XmlTextReader(path))
      {
        while (reader.Read())
        {
          // The name must equal Entry exactly, so the Entries root element does not match.
          if (string.Equals(reader.Name, "Entry"))
          {
            var entry = new ProfileEntry();
            int textCount = 0;
            while (reader.Read())
            {
              if (reader.NodeType == XmlNodeType.Text)
              {
                var data = new byte[reader.Value.Length / 2];
                reader.ReadContentAsBinHex(data, 0, data.Length);
                textCount++;

                // The as casts give null when AutoParse returns another type, and an entry with a
                // null part is not added.
                if (textCount == 1)
                  entry.ProfileName = ResponseParser.AutoParse(data) as ProfileNameResponse;
                else if (textCount == 2)
                  entry.ProfileConfig = ResponseParser.AutoParse(data) as ProfileChannelConfigResponse;

                // An entry is kept only after both parts are set, and the break ends the scan of
                // that entry.
                if (entry.ProfileName != null && entry.ProfileConfig != null)
                {
                  entries.Add(entry);
                  break;
                }
              }
            }
          }
        }
      }

      return entries.ToArray();
    }

    /// <summary>
    /// Writes one line per connection: "TCP,style,address,port", "Serial,style,port,baud" or
    /// "PCI,style".
    /// </summary>
    public static void SaveConnectionList(string path, ConnectEventArgs[] connections, ProtocolStyle[] styles)
    {
      // The two arrays pair up by index, so connections[i] is written with styles[i].
      if (connections.Length != styles.Length)
        throw new ArgumentException("The length of the 2 arrays do not match.");

      using (StreamWriter stream = new StreamWriter(path))
      {
        for (int i = 0; i < connections.Length; i++)
        {
          ConnectEventArgs ce = connections[i];
          ProtocolStyle style = styles[i];

          // A connection type not listed here writes no line at all.
          switch (ce.ConnectionType)
          {
            case Talrenix.Communications.ConnectionType.Tcp:
              stream.Write("TCP,");
              stream.Write(style);
              stream.Write(",");
              stream.Write(ce.ConnectionInfo.IPAddress.ToString());
              stream.Write(",");
              stream.WriteLine(ce.ConnectionInfo.TcpPort);
              break;
            case Talrenix.Communications.ConnectionType.Serial:
              stream.Write("Serial,");
              stream.Write(style);
              stream.Write(",");
              stream.Write(ce.ConnectionInfo.ComPort);
              stream.Write(",");
              stream.WriteLine(ce.ConnectionInfo.BaudRate);
              break;
            case Talrenix.Communications.ConnectionType.Pci:
              stream.Write("PCI,");
              stream.WriteLine(style);
              break;
          }
        }
      }
    }

    public static void LoadConnectionList(string path, out object[] descriptors, out ProtocolStyle[] styles)
    {
      List<object> objs = new List<object>();
      List<ProtocolStyle> _styles = new List<ProtocolStyle>();

      using (StreamReader sr = new StreamReader(path))
      {
        string line;
        while ((line = sr.ReadLine()) != null)
        {
          string[] _infos = line.Split(',');

          switch (_infos[0])
          {
            // A single USB line aborts the whole load, and neither output is assigned.
            case "USB":
              throw new NotSupportedException("USB connections are not supported.");
            case "PCI":
              // continue also skips the style parsing below, so a PCI line adds to neither list
              // and the two outputs stay the same length.
              continue;
            case "TCP":
              // For TCP, field 2 is the address and field 3 is the port number.
              objs.Add(new TcpDescriptor(_infos[2], int.Parse(_infos[3])));
              break;
            case "Serial":
              // The baud rate is read by its enum name, ignoring case; an unknown name throws.
              objs.Add(new SerialDescriptor(_infos[2], (SerialBaudRate)Enum.Parse(typeof(SerialBaudRate), _infos[3], true)));
              break;
          }

          // The style is field 1 of every line, parsed ignoring case; Enum.Parse throws on a name
          // that is not in ProtocolStyle.
          ProtocolStyle style = (ProtocolStyle)Enum.Parse(typeof(ProtocolStyle), _infos[1], true);
          _styles.Add(style);
        }
      }

      descriptors = objs.ToArray();
      styles = _styles.ToArray();
    }

    /// <summary>
    /// On a 64-bit OS this returns the 32-bit system folder, otherwise the normal system folder;
    /// rootDrive is that folder's root, for example "C:\" for "C:\Windows\SysWOW64".
    /// </summary>
    public static string GetSystemDirectory(out string rootDrive)
    {
      string dir;

      //check if this is a 64bit os
      if (Environment.Is64BitOperatingSystem)
        dir = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
      else
        dir = Environment.GetFolderPath(Environment.SpecialFolder.System);

      rootDrive = Path.GetPathRoot(dir);
      return dir;
    }


    #region CFM Xml Files

    /// <summary>
    /// Only SaveToXml sets this property, so it holds the type from the most recent call to
    /// SaveToXml.
    /// </summary>
    public static CfmType CfmType { get; private set; }

    /// <summary>
    /// Each WriteFriendlyFormat call assigns error, so on return error reflects the last section
    /// written, or the exception if one was thrown; writing goes on after a section reports an
    /// error.
    /// </summary>
    public static void SaveToFriendlyFormat(string fileName, string partNum, string softVer, string channelName,
      ICurveResponse runCurve, IChannelSettings channelSettings, IDeviceSettings ds, InputSettingsResponse[] inputs, OutputSettingsResponse[] outputs,
      ICalibrationSettings calib, InterfaceInfoResponse infs, string origPartFile, out Exception error)
    {
      error = null;
      try
      {
        using (StreamWriter sw = new StreamWriter(fileName))
        {
          sw.WriteLine("FoceView2 (version {0}", softVer);
          // Uses the local time of the call, on a 12-hour clock with an AM/PM marker.
          sw.WriteLine("Capture Date, {0}", DateTime.Now.ToString("yyyy-MMM-dd hh:mm:ss tt"));
          sw.WriteLine("ChannelName, {0}", channelName);
          sw.WriteLine();

          // A null, empty or whitespace-only origPartFile prints "No file loaded".
          sw.WriteLine("Originated from settings file: {0}", string.IsNullOrWhiteSpace(origPartFile) ? "No file loaded" : origPartFile);

          if (ds != null)
            ds.WriteFriendlyFormat(sw, out error);
          if (runCurve != null)
            runCurve.WriteFriendlyFormat(sw, out error);
          if (channelSettings != null)
            channelSettings.WriteFriendlyFormat(sw, out error);
          if (calib != null)
            calib.WriteFriendlyFormat(sw, out error);
          if (infs != null)
            infs.WriteFriendlyFormat(sw, out error);
          if (inputs != null)
          {
            for (int i = 0; i < inputs.Length; i++)
              inputs[i].Settings.WriteFriendlyFormat(sw, out error);
          }
          if (outputs != null)
          {
            for (int i = 0; i < outputs.Length; i++)
              outputs[i].Settings.WriteFriendlyFormat(sw, out error);
          }

          sw.Close();
        }
      }
      catch (Exception ex)
      {
        error = ex;
      }
    }

    /// <summary>
    /// Returns true only when the whole document was written; an XmlException goes to xmlError and
    /// any other exception to error, and the other out value stays null.
    /// </summary>
    public static bool SaveToXml(string path, CfmType cfmType, ICurveResponse runCurve, IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds,
      InputSettingsResponse[] inputs, OutputSettingsResponse[] outputs,
      out XmlException xmlError, out Exception error)
    {
      CfmType = cfmType;
      xmlError = null;
      error = null;
      bool ret = false;

      try
      {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;

        using (XmlWriter w = XmlWriter.Create(path, settings))
        {
          w.WriteStartDocument();
          // The root element is named after the device type, so Cfm2100 gives
          // "Cfm2100_Current_State".
          w.WriteStartElement(cfmType.ToString() + "_Current_State");

          if (cs != null)
            cs.WriteXmlElements(w);
          if (runCurve != null)
            runCurve.WriteXmlElements(w);
          if (ds != null)
            ds.WriteXmlElements(w);
          if (inputs != null)
          {
            foreach (InputSettingsResponse isr in inputs)
            {
              if (isr != null)
              {
                // Each input is wrapped in an element named after its number, such as
                // InputSettings_3; null entries in the array are skipped.
                w.WriteStartElement("InputSettings_" + isr.Settings.Number.ToString());
                isr.Settings.WriteXmlElements(w);
                w.WriteEndElement();
              }
            }
          }
          if (outputs != null)
          {
            foreach (OutputSettingsResponse osr in outputs)
            {
              if (osr != null)
              {
                w.WriteStartElement("OutputSettings_" + osr.Settings.Number.ToString());
                osr.Settings.WriteXmlElements(w);
                w.WriteEndElement();
              }
            }
          }

          w.WriteEndElement();
          w.WriteEndDocument();
          ret = true;
        }
      }
      catch (XmlException x_ex)
      {
        xmlError = x_ex;
      }
      catch (Exception ex)
      {
        error = ex;
      }

      return ret;
    }

    /// <summary>
    /// Same storage as the XmlTextWriter overload: the settings' string form as bytes.
    /// </summary>
    private static void Write(XmlWriter w, string name, Settings settings)
    {
      Write(w, name, CommOps.GetBytes(settings.ToString()));
    }

    private static void Write(XmlWriter w, string name, byte[] data)
    {
      // Unlike the XmlTextWriter overload, this one lower-cases the element name, so "SC" is
      // written as "sc".
      w.WriteStartElement(name.ToLower());
      w.WriteBinHex(data, 0, data.Length);
      w.WriteEndElement();
    }

    #endregion
  }

  /// <summary>
  /// Four positions for one realtime capture, stored in a realtime file as a single comma-separated
  /// Config value.
  /// </summary>
  public struct RealtimeIndices
  {
    public int Start;
    public int End;
    public int Trigger;
    public int Pulse;

    /// <summary>
    /// Leaves the value equal to a default-constructed instance.
    /// </summary>
    public void Clear()
    {
      Start = 0;
      End = 0;
      Trigger = 0;
      Pulse = 0;
    }

    /// <summary>
    /// The argument is cast directly, so any other type throws InvalidCastException and null throws
    /// NullReferenceException instead of returning false.
    /// </summary>
    public override bool Equals(object obj)
    {
      var other = (RealtimeIndices)obj;
      return other.End == End && other.Pulse == Pulse && other.Start == Start && other.Trigger == Trigger;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public static bool operator ==(RealtimeIndices a, RealtimeIndices b)
    {
      return a.Equals(b);
    }

    public static bool operator !=(RealtimeIndices a, RealtimeIndices b)
    {
      return !a.Equals(b);
    }

    /// <summary>
    /// The fields are written in the order Pulse, Start, End, Trigger, which is not the order they
    /// are declared in: Start=10, End=20, Trigger=15, Pulse=3 gives "3,10,20,15".
    /// </summary>
    public override string ToString()
    {
      return Pulse.ToString() + "," + Start.ToString() + "," + End.ToString() + "," + Trigger.ToString();
    }

    /// <summary>
    /// Reads the same order that ToString writes; fewer than four fields throws
    /// IndexOutOfRangeException, any extra fields are ignored, and a non-numeric field throws
    /// FormatException.
    /// </summary>
    public static RealtimeIndices Parse(string s)
    {
      RealtimeIndices r = new RealtimeIndices();

      string[] strs = s.Split(',');
      r.Pulse = int.Parse(strs[0]);
      r.Start = int.Parse(strs[1]);
      r.End = int.Parse(strs[2]);
      r.Trigger = int.Parse(strs[3]);

      return r;
    }
  }
}
