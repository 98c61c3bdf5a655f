using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talrenix.Utilities;
using Talrenix.Communications;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Protocol
{
  /// <summary>
  /// Static class that provides communications instructions to the driver
  /// when performing operations.
  /// </summary>
  /// <remarks>
  /// The classes pass back valid communications commands (commands compliant
  /// with the <see cref="CommandStructure"/> class.  The transaction handler is
  /// set to respond when the expected command appears in the return.  This means
  /// two things: 
  /// <para>1. Sending a command to the a CFM device will always cause the device 
  /// to return with a response.  If the response isn't the expected one, then it 
  /// will affect the next transaction.</para>
  /// <para>2.  Calls to <see cref="DeviceBase.Send()"/> methods need some kind of 
  /// error handling from the calling object because the error code is never set in
  /// the <see cref="CommandStructure"/> response.  The <see cref="CfmDriver"/> class
  /// handles comm errors for its DeviceBase's.</para>
  /// <para>This is a static class, and all of its members must be static.</para>
  /// <para>Methods in this class that return a <see cref="CfmInstructionCollection"/>
  /// use a handler that produce warnings if the return values are not those expected.
  /// The <see cref="CfmDriver"/> class anticipates those return warnings and handles
  /// them appropriately.</para>
  /// </remarks>
  public static class InstructionGenerator
  {
    /// <summary>
    /// The class constants for protocol ids for <see cref="ProtocolStyle"/>.
    /// </summary>
    internal static readonly string[] ProtocolIds = new string[] { "", "FF", "FFFF", };

    /// <summary>
    /// The class constants for STX bytes for <see cref="ProtocolStyle"/>.
    /// </summary>
    internal static readonly char[] ProtocolStxs = new char[] { '\u0001', '\u0002', '\u0003' };

    /// <summary>
    /// Generate the instruction for the data.
    /// </summary>
    /// <param name="handler">The predicate handler for the response.</param>
    /// <param name="command">The command string in ASCII.</param>
    /// <param name="style">The protocol style.</param>
    /// <param name="data">The data for the command.</param>
    /// <returns><see cref="CfmInstruction"/></returns>
    static CfmInstruction GenerateInstruction(PredicateEventHandler<ResponseEventArgs> handler, string command, ProtocolStyle style, string data)
    {
      // The overloads share this framing step, so the bytes sent always match the Structure kept
      // for matching the reply.
      CommandStructure cs = new CommandStructure(command, style, data);

      // The handler decides which reply completes the transaction. A wrong handler would leave the
      // reply to be consumed by the next instruction.
      return new CfmInstruction(handler)
      {
        Command = CommOps.GetBytes(cs.Message),
        Structure = cs,
      };
    }

    /// <summary>
    /// Used for those command sets that return a CfmInstructionCollection.  Take
    /// the information passed in and put it into the collection.
    /// </summary>
    /// <param name="command">The command string.</param>
    /// <param name="style">The <see cref="ProtocolStyle"/>.</param>
    /// <param name="data">The data for the command.</param>
    /// <param name="i">The instruction colleciton to store the info.</param>
    static void GenerateInstruction(string command, ProtocolStyle style, string data, CfmInstructionCollection i)
    {
      // This fills an existing collection instead of returning a new instruction, so the
      // collection keeps its multi-response handler.
      CommandStructure cs = new CommandStructure(command, style, data);

      i.Command = CommOps.GetBytes(cs.Message);
      // Structure and Command must come from the same CommandStructure, or the response check
      // compares against a command that was not sent.
      i.Structure = cs;
    }

    /// <summary>
    /// Generates the command (with data bytes) to send device settings to the meter.
    /// </summary>
    /// <remarks>
    /// On writing the device settings, the next transaction is going to yield the next command
    /// from the queue (possible 2118, 2218).  This has the potential for setting the handler up
    /// for defaults (ResetDefaultHandler).  Using a Queue and just throwing responses at the
    /// handler as they came in was considered.
    /// However, there's a timing issue that the handler is maintained, very specifically set
    /// up for the chain of commands following the one initiated.
    /// </remarks>
    /// <param name="style">Protocol Style to communicate with the device.</param>
    /// <param name="type">The type of device.</param>
    /// <param name="settings">The device parameter's settings.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteDeviceSettings(ProtocolStyle style, CfmType type, IDeviceSettings settings)
    {
      CfmInstruction inst;

      // The 2100 uses "DS"; every other type uses "SD". The data string is the same for both.
      if (type == CfmType.Cfm2100)
      {
        inst = GenerateInstruction(CommHandlers.ErrorCodeExpected, "DS", style, settings.ToString());
      }
      else
      {
        inst = GenerateInstruction(CommHandlers.ErrorCodeExpected, "SD", style, settings.ToString());
      }

      // The settings object is kept so the reply handler can record which values were written.
      inst.Settings = settings;

      return inst;
    }

    /// <summary>
    /// Generate the command to send hardware settings to the device.
    /// </summary>
    /// <param name="style">The protocol style to send the commandt o the device.</param>
    /// <param name="settings">The <see cref="Settings"/> containing the hardware settings.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteHardwareSettings(ProtocolStyle style, Settings settings)
    {
      // The reply to a hardware write is checked as a hardware settings message, not as an error
      // code.
      CfmInstruction inst = GenerateInstruction(CommHandlers.HardwareSettingsExpected, "SH", style, settings.ToString());
      inst.Settings = settings;
      return inst;
    }

    /// <summary>
    /// Read calibration settings from the device.
    /// </summary>
    /// <param name="style">The protocol style.</param>
    /// <param name="deviceID">The device id from 1-15.</param>
    /// <param name="channel">Channel number.</param>
    /// <param name="slope">Slope value, as an 8 length hex number.</param>
    /// <param name="intercept">Intercept value, as an 8 length hex number.</param>
    /// <param name="expiryDays">Expiration, 8 length hex number</param>
    /// <param name="dateStamp">Date stamp, 8 length string.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadCalibrationSettings(ProtocolStyle style, int deviceID, int channel, int slope, int intercept, int expiryDays, string dateStamp = null)
    {
      // deviceID, expiryDays and dateStamp are accepted but not encoded. Only channel, slope and
      // intercept go into the data.
      var sb = new StringBuilder();

      // Channel is unpadded hex, so channels 0-15 take one character. Slope and intercept are
      // zero-padded to 8 hex digits, e.g. channel 2, slope 0x1A, intercept 255 gives "2000000
      // 1A000000FF" without the space.
      sb.Append(channel.ToString("X"));
      sb.Append(slope.ToString("X").PadLeft(8, '0'));
      sb.Append(intercept.ToString("X").PadLeft(8, '0'));

      return GenerateInstruction(CommHandlers.CalibrationExpected, "Q5", style, sb.ToString());
    }

    /// <summary>
    /// Write calibration settings to the device.
    /// </summary>
    /// <param name="style">The protocol style to use.</param>
    /// <param name="deviceID">The device id, 1-15.</param>
    /// <param name="channel">The channel number.</param>
    /// <param name="slope">The slope value, 8 length hex string.</param>
    /// <param name="intercept">The intercept value, 8 length hex string.</param>
    /// <param name="expiryDays">The number of days to expiragion, 8 length hex string.</param>
    /// <param name="dateStamp">Timestamp.</param>
    /// <returns></returns>
    public static Instruction WriteCalibrationSettings(ProtocolStyle style, int deviceID, int channel, int slope, int intercept, int expiryDays, string dateStamp = null)
    {
      // Same data layout as the read command; only the command code differs ("P5" writes, "Q5"
      // reads).
      var sb = new StringBuilder();

      sb.Append(channel.ToString("X"));
      sb.Append(slope.ToString("X").PadLeft(8, '0'));
      sb.Append(intercept.ToString("X").PadLeft(8, '0'));

      return GenerateInstruction(CommHandlers.CalibrationExpected, "P5", style, sb.ToString());
    }

    /// <summary>
    /// Generates the command (with data bytes) to send channel settings to the meter.
    /// </summary>
    /// <param name="style">Protocol Style to communicate with the device.</param>
    /// <param name="type">The type of device.</param>
    /// <param name="settings">Channel setting configuration.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteChannelSettings(ProtocolStyle style, CfmType type, IChannelSettings settings)
    {
      CfmInstruction inst;

      // As with device settings, the 2100 reverses the letters: "CS" instead of "SC".
      if (type == CfmType.Cfm2100)
      {
        inst = GenerateInstruction(CommHandlers.ChannelSettingsExpected, "CS", style, settings.ToString());
      }
      else
      {
        inst = GenerateInstruction(CommHandlers.ChannelSettingsExpected, "SC", style, settings.ToString());
      }

      inst.Settings = settings;

      return inst;
    }

    #region Learn/Run/Realtime Curves
    /// <summary>
    /// Sends a curve response to a channel on the device.
    /// </summary>
    /// <param name="style">Protocol Style to communicate with the device.</param>
    /// <param name="curve">The curve to send</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction Send(ProtocolStyle style, ICurveResponse curve)
    {
      var sb = new StringBuilder();

      sb.Append(curve.Channel);
      // Any 'R' anywhere in the curve's command marks a Run curve; everything else is sent as
      // Learn.
      if (curve.Command.IndexOf('R') > -1)
      {
        sb.Append('R');
      }
      else
      {
        sb.Append('L');
      }

      // Gain is two hex digits and each data point four, e.g. gain 10 and points {1, 300} give
      // "0A" + "0001" + "012C". Values above 0xFFFF are not truncated and would widen the field.
      sb.Append(curve.ChannelGain.ToString("X").PadLeft(2, '0'));

      for (int i = 0; i < curve.Data.Length; i++)
      {
        sb.Append(curve.Data[i].ToString("X").PadLeft(4, '0'));
      }

      return GenerateInstruction(CommHandlers.AnyResponseExpected, "LC", style, sb.ToString());
    }
    #endregion

    #region System Commands

    /// <summary>
    /// Get the ID from the device.  Will generate a protocol style correct command.
    /// </summary>
    /// <param name="style">The protocol to use.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadId(ProtocolStyle style)
    {
      // Only Network keeps its own style. Serial and FF both build a Serial structure, and FF
      // instead sends the fixed byte sequence below.
      var cs = style == ProtocolStyle.Network ? new CommandStructure("ID", ProtocolStyle.Network, "") : new CommandStructure("ID", ProtocolStyle.Serial, "");
      var i = new CfmInstruction(CommHandlers.IdExpected);

      // It's the style that's passed that really matters for this case.
      // The device will send back exactly what it's supposed to.
      if (style == ProtocolStyle.FF)
      {
        // FF style sends two frames back to back in one write: an "ID" query framed with "FF" and
        // a second one framed with "FFFFFF". Each frame ends with a carriage return.
        i.Command = new byte[18] {
          0x02, 0x49, 0x44, 0x46, 0x46, 0x3B, 0x0D, 0x02, // STX, I, D, F, F, ;, CR, STX
          0x46, 0x46, 0x46, 0x46, 0x46, 0x46, 0x49, 0x44, // F, F, F, F, F, F, I, D
          0x33, 0x0D                                      // 3, CR
        };
      }
      else
      {
        i.Command = CommOps.GetBytes(cs.Message);
      }

      // Structure is set even for the FF case, so the handler matches the reply against the
      // Serial-style "ID" command.
      i.Structure = cs;

      return i;
    }

    /// <summary>
    /// Clear a channel's counters.
    /// </summary>
    /// <param name="style">Protocol style to use.</param>
    /// <param name="channel">Channel number.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ClearCounters(ProtocolStyle style, int channel)
    {
      // PadLeft(1) pads with a space and only affects empty strings. Channel hex is always at
      // least one character, so this adds nothing.
      return GenerateInstruction(CommHandlers.EitherCurveExpected, "CC", style, channel.ToString("X").PadLeft(1));
    }

    ///<summary>
    ///Generates commands to a CFM device (either firmware v2 or v3).
    ///</summary>
    /// <remarks>
    /// Channel IDs are saved in the struct as character data from '1'..'4'.  Firmware v2 doesn't need
    /// ApplyChannelAdjust which converts character data to '0'..'3' as it does for firmware v3 (where
    /// the rest of the commands are based from 0 index).
    /// </remarks>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="type">The type of device, CFM2200, CFM2100, etc.</param>
    /// <param name="channel">Channel id</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadChannelSettings(ProtocolStyle style, CfmType type, int channel)
    {
      // CFM/2 and CFM/N devices query appropriately
      if (type == CfmType.Cfm2100)
      {
        // The 2100 takes a two-digit zero-padded channel, e.g. channel 3 gives "03". Other types
        // take bare hex, "3".
        return GenerateInstruction(CommHandlers.ChannelSettingsExpected, "CQ", style, channel.ToString("X").PadLeft(2, '0'));
      }
      else
      {
        return GenerateInstruction(CommHandlers.ChannelSettingsExpected, "QC", style, channel.ToString("X"));
      }
    }

    /// <summary>
    /// Read device settings from the CFM meter.
    /// </summary>
    /// <remarks>
    /// MAN hints that the 2100 uses "DQ", but the 2200 uses "QD".  Since we're now
    /// concerned with binary (and 2100 doesn't do binary), we'll go with QD.  MAN
    /// should be updated to reflect that.
    /// </remarks>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="type">The type of the device.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadDeviceSettings(ProtocolStyle style, CfmType type)
    {
      if (type == CfmType.Cfm2100)
      {
        // The 2100 query is "DQ"; all other types use "QD".
        return GenerateInstruction(CommHandlers.DeviceSettingsExpected, "DQ", style, "");
      }
      else
      {
        return GenerateInstruction(CommHandlers.DeviceSettingsExpected, "QD", style, "");
      }
    }

    ///<summary>
    ///Generates commands to a CFM device (either firmware v2 or v3).
    ///</summary>
    /// <remarks>
    /// Channel IDs are saved in the struct as character data from '1'..'4'.  Firmware v2 doesn't need
    /// ApplyChannelAdjust which converts character data to '0'..'3' as it does for firmware v3 (where
    /// the rest of the commands are based from 0 index).
    /// </remarks>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">Channel id</param>
    /// <param name="mode">The mode the curve was generated in.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadLastCurve(ProtocolStyle style, int channel, Mode mode)
    {
      // Only Run and Learn are valid. Any other Mode throws ArgumentException after the switch.
      switch (mode)
      {
        case Mode.Run:
          return GenerateInstruction(CommHandlers.EitherCurveExpected, "QV", style, channel.ToString("X").PadLeft(1) + "R");

        case Mode.Learn:
          return GenerateInstruction(CommHandlers.EitherCurveExpected, "QV", style, channel.ToString("X").PadLeft(1) + "L");
      }
      throw new ArgumentException("Must pass in Mode.Run or Mode.Learn");
    }

    /// <summary>
    /// Get a channel's Run/Learn mode.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">Channel id</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadMode(ProtocolStyle style, int channel)
    {
      return GenerateInstruction(CommHandlers.ModeExpected, "QM", style, channel.ToString("X").PadLeft(1));
    }

    /// <summary>
    /// Write a channel's mode.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">Channel id</param>
    /// <param name="mode"><see cref="Mode"/></param>
    /// <returns><see cref="Instruction"/></returns>
    /// <seealso cref="InstructionGenerator.ReadMode"/>
    public static Instruction WriteMode(ProtocolStyle style, int channel, Mode mode)
    {
      // Run is encoded as '0' and every other mode as '1'. The read handler must map replies the
      // same way.
      var m = (mode == Mode.Run) ? '0' : '1';
      return GenerateInstruction(CommHandlers.ModeExpected, "SM", style, channel.ToString("X").PadLeft(1) + m.ToString());
    }

    /// <summary>
    /// Reads the profile name for a tool.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">Channel id</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadProfileName(ProtocolStyle style, int channel)
    {
      return GenerateInstruction(CommHandlers.ProfileNameExpected, "QP", style, channel.ToString("X").PadLeft(1));
    }

    /// <summary>
    /// Read the profile's hardware map.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">Channel id</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadHardwareConfig(ProtocolStyle style, int channel)
    {
      return GenerateInstruction(CommHandlers.HardwareSettingsExpected, "QH", style, channel.ToString("X"));
    }

    /// <summary>
    /// Write all profile settings to the flash.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction BurnSettingsToFlash(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "SF", style, "");
    }

    /// <summary>
    /// Read the device I/O settings.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <remarks>
    /// This requested command was not delineated in the original spec.
    /// The Get Device IO Status is:
    /// {STX}0QIII.
    /// </remarks>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadIOStatus(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.IoStatusExpected, "QI", style, "");
    }

    /// <summary>
    /// Reset the maximum defaults.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="data">Data for the command.</param>
    /// <remarks>
    /// Allows for setting only certain of the maximum paramters.
    /// </remarks>
    /// <returns><see cref="CfmInstructionCollection"/></returns>
    public static CfmInstructionCollection ResetDefault(ProtocolStyle style, string data)
    {
      // A collection is returned because the device answers a default reset with more than one
      // message. ResetDefaultHandler adds each reply as it arrives.
      var c = new CfmInstructionCollection(CommHandlers.ResetDefaultHandler);

      GenerateInstruction("DF", style, data, c);

      return c;
    }

    /// <summary>
    /// Reset the maximum defaults.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="index">The maximum index to reset.</param>
    /// <remarks>This one allows for more US flexibilty in what they're using. This should
    /// not be used in v3.
    /// </remarks>
    /// <param name="scope">The scope of defaults.</param>
    /// <returns><see cref="CfmInstructionCollection"/></returns>
    public static CfmInstructionCollection ResetDefault(ProtocolStyle style, int index, DefaultScope scope)
    {
      var c = new CfmInstructionCollection(CommHandlers.ResetDefaultHandler);

      // The index uses decimal, not hex, unlike the channel fields. A trailing flag is "1" for
      // global defaults and "0" otherwise, e.g. index 4, global gives "41".
      GenerateInstruction("DF", style, index.ToString().PadLeft(1) + ((scope == DefaultScope.GlobalDefaults) ? "1" : "0"), c);

      return c;
    }
    #endregion

    #region Realtime Mode
    /// <summary>
    /// Generates a <see cref="CommandStructure"/> when starting realtime mode.
    /// </summary>
    /// <param name="channel">Channel id</param>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="gainLevel">Channel gain.</param>
    /// <param name="sampleTime">Sample time.</param>
    /// <param name="samplingPeriod">Sampling period.</param>
    /// <param name="triggerLevel">Trigger level.</param>
    /// <param name="adcScale">ADC scale.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction StartRealtimeMode(ProtocolStyle style, int channel, int gainLevel, int sampleTime, int samplingPeriod, int triggerLevel, int adcScale)
    {
      var sb = new StringBuilder();

      // Field widths are fixed: channel 1, gain 1, sample time 4, sampling period 8, trigger 4,
      // ADC scale 4, then 4 spaces, 26 characters in total when values fit. Channel or gain above
      // 15 takes two characters and shifts every later field.
      sb.Append(channel.ToString("X").PadLeft(1));
      sb.Append(gainLevel.ToString("X").PadLeft(1));
      sb.Append(sampleTime.ToString("X").PadLeft(4, '0'));
      sb.Append(samplingPeriod.ToString("X").PadLeft(8, '0'));
      sb.Append(triggerLevel.ToString("X").PadLeft(4, '0'));
      sb.Append(adcScale.ToString("X").PadLeft(4, '0'));
      sb.Append("    "); // 4 spaces

      return GenerateInstruction(CommHandlers.RealtimeInfoExpected, "RS", style, sb.ToString());
    }

    /// <summary>
    /// A RD command with no arguments.  Will return a curve response.
    /// </summary>
    /// <param name="style">Protocol Style to communicate with the device.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadRealtimeData(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.RealtimeDataExpected, "RD", style, "");
    }

    /// <summary>
    /// Generates a <see cref="CommandStructure"/> when sending ACK to the meter
    /// for more data.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="samplesRemaining">Remaining number of samples available.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction RealtimeAcknowledgment(ProtocolStyle style, uint samplesRemaining)
    {
      // The remaining count is unpadded hex, so the data length varies, e.g. 300 gives "12C".
      return GenerateInstruction(CommHandlers.AnyResponseExpected, "RA", style, samplesRemaining.ToString("X"));
    }

    /// <summary>
    /// Generates a <see cref="CommandStructure"/> when the exit realtimemode
    /// application subroutine is called.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ExitRealtimeMode(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.AnyResponseExpected, "RX", style, "");
    }
    #endregion

    #region New Command Generators (as of 11/9/2012)
    
    /// <summary>
    /// Read the profile of the given number.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The number of the profile ot read.</param>
    /// <returns><see cref="CfmInstructionCollection"/></returns>
    public static CfmInstructionCollection ReadProfile(ProtocolStyle style, int number)
    {
      var i = new CfmInstructionCollection(CommHandlers.ReadProfileHandler);
      
      // Profile reads and the profile count share "PQ". Number 0 asks for the count (see
      // ReadNumberOfProfiles), so profiles start at 1 here.
      GenerateInstruction("PQ", style, number.ToString("X").PadLeft(1), i);

      return i;
    }

    /// <summary>
    /// Read the number of profiles that are located on the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadNumberOfProfiles(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.ProfileInfoExpected, "PQ", style, "0");
    }

    /// <summary>
    /// Clear all the profiles on the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ClearProfiles(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "PH", style, "");
    }

    /// <summary>
    /// Write the specified number (0-7) with the new profile name.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The profile number.</param>
    /// <param name="name">The new profile name.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteProfileName(ProtocolStyle style, int number, string name)
    {
      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "PN", style, number.ToString("X").PadLeft(1) + name);
    }

    /// <summary>
    /// Write a non-tunable profile to the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The profile number from 0-7.</param>
    /// <param name="settings">The command's settings.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteNTProfile(ProtocolStyle style, int number, ChannelSettingsNT settings)
    {
      // The number is decimal, two digits, zero-padded. It replaces the first two characters of
      // the settings string, which are dropped by Substring(2).
      var data = number.ToString().PadLeft(2, '0');

      data += settings.ToString().Substring(2);

      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "PS", style, data);
    }

    /// <summary>
    /// Write theI/O mapping to the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The profile number from 0-7.</param>
    /// <param name="settings">The <see cref="ChannelSettings"/>.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteProfileChannelConfig(ProtocolStyle style, int number, IChannelSettings settings)
    {
      // The profile number replaces the first character of the settings string. A settings string
      // that is empty throws from Substring(1).
      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "PC", style, number.ToString("X").PadLeft(1) + settings.ToString().Substring(1));
    }

    /// <summary>
    /// Write the device hardware to the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The profile number from 0-7.</param>
    /// <param name="settings">The <see cref="Settings"/>.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteProfileHardwareConfig(ProtocolStyle style, int number, Settings settings)
    {
      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "PR", style, number.ToString("X").PadLeft(1) + settings.ToString().Substring(1));
    }

    /// <summary>
    /// Writes the device settings to the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The profile number from 0-7.</param>
    /// <param name="settings">The <see cref="Settings"/>.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteProfileDeviceConfig(ProtocolStyle style, int number, Settings settings)
    {
      return GenerateInstruction(CommHandlers.ErrorCodeExpected, "PD", style, number.ToString("X").PadLeft(1) + settings.ToString().Substring(1));
    }

    /// <summary>
    /// Read the validation mode a channel is operating in.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">The channel id.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadValidationMode(ProtocolStyle style, int channel)
    {
      return GenerateInstruction(CommHandlers.ValidationModeExpected, "VQ", style, channel.ToString("X").PadLeft(1));
    }

    /// <summary>
    /// Write the validation mode of the channel.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">The channel id.</param>
    /// <param name="mode"><see cref="Talrenix.Utilities.ValidationMode"/></param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction WriteValidateMode(ProtocolStyle style, int channel, ValidationMode mode)
    {
      var sb = new StringBuilder();
      sb.Append(channel.ToString("X").PadLeft(1));
      sb.Append(((int)mode).ToString("X").PadLeft(1));
      return GenerateInstruction(CommHandlers.ValidationModeExpected, "VM", style, sb.ToString());
    }

    /// <summary>
    /// Reset the CPK on the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="channel">The channel id.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ResetCpk(ProtocolStyle style, int channel)
    {
      return GenerateInstruction(CommHandlers.EitherCurveExpected, "QQ", style, channel.ToString("X").PadLeft(1));
    }

    /// <summary>
    /// Read the interface settings where data goes out and comes in from.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <returns><see cref="Instruction"/></returns>
    public static Instruction ReadInterfaceSettings(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.InterfaceInfoExpected, "HQ", style, "");
    }

    /// <summary>
    /// Write an external interface output configuration.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="os">The <see cref="OutputSettingsNT"/> settings.</param>
    /// <returns><see cref="CfmInstruction"/></returns>
    /// <remarks>
    /// The number in the settings struct designates which external interface configuration to post to.
    /// </remarks>
    public static Instruction WriteOutputSettings(ProtocolStyle style, OutputSettingsNT os)
    {
      var inst = GenerateInstruction(CommHandlers.OutputSettingsExpectedHandler, "HR", style, os.ToString());

      // Tag carries the interface number so the shared output handler can tell which interface a
      // reply belongs to.
      inst.Tag = os.Number;
      return inst;
    }

    /// <summary>
    /// Write an input interface output configuration.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="ins">The <see cref="InputSettingsNT"/>.</param>
    /// <returns><see cref="Instruction"/></returns>
    /// <remarks>
    /// The number in the settings struct designates which external interface configuration to post to.
    /// </remarks>
    public static Instruction WriteInputSettings(ProtocolStyle style, InputSettingsNT ins)
    {
      var inst = GenerateInstruction(CommHandlers.InputSettingsExpectedHandler, "HI", style, ins.ToString());

      inst.Tag = ins.Number;
      return inst;
    }

    /// <summary>
    /// Read an external interface's output settings.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The number of the output interface to read.</param>
    /// <returns><see cref="CfmInstruction"/></returns>
    /// <remarks>
    /// Device responses are somewhat different for this command, so a custom
    /// predicate handler and response is required.
    /// </remarks>
    public static Instruction ReadOutputSettings(ProtocolStyle style, int number)
    {
      // Reads and writes of output settings share one handler; Tag keeps the requested number for
      // it.
      var inst = GenerateInstruction(CommHandlers.OutputSettingsExpectedHandler, "RQ", style, number.ToString("X").PadLeft(1));
      inst.Tag = number;
      return inst;
    }

    /// <summary>
    /// Read an input interface's settings.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="number">The number of the input interface to read.</param>
    /// <returns><see cref="CfmInstruction"/></returns>
    public static Instruction ReadInputSettings(ProtocolStyle style, int number)
    {
      var inst = GenerateInstruction(CommHandlers.InputSettingsExpectedHandler, "IQ", style, number.ToString("X").PadLeft(1));
      inst.Tag = number;
      return inst;
    }

    /// <summary>
    /// Read the device information.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <returns><see cref="CfmInstruction"/></returns>
    public static Instruction ReadDeviceInfo(ProtocolStyle style)
    {
      return GenerateInstruction(CommHandlers.DeviceInfoExpected, "SN", style, "");
    }

    /// <summary>
    /// Write the device information to the device.
    /// </summary>
    /// <param name="style">Protocol type, ASCII or Binary and Serial or Network.</param>
    /// <param name="serialnumber">The serial number.</param>
    /// <param name="macaddress">The MAC address.</param>
    /// <returns><see cref="CfmInstruction"/></returns>
    public static Instruction WriteDeviceInfo(ProtocolStyle style, string serialnumber, string macaddress)
    {
      var sb = new StringBuilder();
      // The serial number is fixed at 14 characters, space-padded and cut off if longer. The MAC
      // address is fixed at 12, so the data is always 26 characters, e.g. "AB12" gives "AB12" plus
      // 10 spaces.
      for (int i = 0; i < 14; i++)
      {
        if (i < serialnumber.Length)
        {
          sb.Append(serialnumber[i]);
        }
        else
        {
          sb.Append(' ');
        }
      }
      for (int i = 0; i < 12; i++)
      {
        if (i < macaddress.Length)
        {
          sb.Append(macaddress[i]);
        }
        else
        {
          sb.Append(' ');
        }
      }
      return GenerateInstruction(CommHandlers.DeviceInfoExpected, "WS", style, sb.ToString());
    }
    #endregion
  }
}
