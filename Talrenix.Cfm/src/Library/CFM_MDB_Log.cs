/*
 * Reads the History table of an Access database through the Jet OLE DB provider and turns each row
 * into a CfmLogEntry. Each row is copied by fixed column position into an MdbDataRow, which then
 * feeds a ChannelSettings object and two MdbCurve views, one for the run curve and one for the
 * learn curve. MdbCurve parses that row's hex curve text into ushort samples and presents the
 * row's fields through ICurveResponse properties. Its setters write back into the same row object,
 * so both curves of one entry share state. After every row is read and the connection is closed,
 * CfmDbLog.FillAdcValue is called once on the whole list. MdbCurve.ToBytes builds a binary frame
 * by reflecting over the curve's own properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data.Common;
using System.Xml.Serialization;
using System.Data.SQLite;
using System.Xml;
using System.IO;
using Talrenix.Utilities;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Library
{
    public static class CfmMdbLog
    {
        /// <summary>
        /// The path is appended straight into the connection string. If History has no rows, an
        /// empty list still goes through FillAdcValue and is returned. A NULL in any column that is
        /// read makes its typed getter throw, which ends the whole read with no partial result.
        /// </summary>
        public static List<CfmLogEntry> Read(string path)
        {
            List<CfmLogEntry> retval = new List<CfmLogEntry>();
            using (OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path))
            {
                conn.Open();

                using (DbCommand com = conn.CreateCommand())
                {
                    com.CommandText = "SELECT * FROM History";
                    // CloseConnection ties the connection's lifetime to the reader, so disposing
                    // the reader also closes the connection that the outer using disposes.
                    using (DbDataReader reader = com.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                    {
                        while (reader.Read())
                        {
                            // Ordinals are fixed, so the table's column order must match exactly;
                            // column 1 is never read and Sample keeps its default of 0.
                            MdbDataRow r = new MdbDataRow();
                            r.ID = reader.GetInt32(0);
                            r.TimeStamp = reader.GetString(2);
                            r.DateStamp = reader.GetDateTime(3);
                            r.ActPeakEng = reader.GetInt16(4);
                            r.ActAreaNorm = reader.GetInt16(5);
                            r.ActAFactNorm = reader.GetInt16(6);
                            r.TargPeakEng = reader.GetInt16(7);
                            r.TargPeakRaw = reader.GetInt16(8);
                            r.LimPKGrsLower = reader.GetInt16(9);
                            r.LimPKGrsUpper = reader.GetInt16(10);
                            r.LimPKSigLower = reader.GetInt16(11);
                            r.LimPKSigUpper = reader.GetInt16(12);
                            r.LimARGrsLower = reader.GetInt16(13);
                            r.LimARGrsUpper = reader.GetInt16(14);
                            r.LimARSigLower = reader.GetInt16(15);
                            r.LimARSigUpper = reader.GetInt16(16);
                            r.LimAFGrsLower = reader.GetInt16(17);
                            r.LimAFGrsUpper = reader.GetInt16(18);
                            r.LimAFSigLower = reader.GetInt16(19);
                            r.LimAFSigUpper = reader.GetInt16(20);
                            r.PassStatus = reader.GetInt32(21);
                            r.CtrPass = reader.GetInt32(22);
                            r.CtrFailGrs = reader.GetInt32(23);
                            r.CtrFailSig = reader.GetInt32(24);
                            r.LimLocVR1 = reader.GetInt16(25);
                            r.LimLocVR2 = reader.GetInt16(26);
                            r.LimLocVR3_HR1 = reader.GetInt16(27);
                            r.LimLocVR4_HR2 = reader.GetInt16(28);
                            r.AlignHeight = reader.GetInt16(29);
                            r.AlignOffset = reader.GetInt16(30);
                            r.TimeBase = reader.GetInt16(31);
                            r.SensorRangeEng = reader.GetInt16(32);
                            r.AdcFullScaleRaw = reader.GetInt16(33);
                            r.AreaLimitLower = reader.GetInt32(34);
                            r.AreaLimitUpper = reader.GetInt32(35);
                            r.Comment = reader.GetString(36);
                            r.AnaMethHorRgn = reader.GetByte(37);
                            r.AnaMethVerRgn = reader.GetByte(38);
                            r.EnvBandHorRegUpr = reader.GetInt16(39);
                            r.EnvBandHorRegLwr = reader.GetInt16(40);
                            r.EnvBandVerRegUpr = reader.GetInt16(41);
                            r.EnvBandVerRegLwr = reader.GetInt16(42);
                            r.GrsAnaEnabledMask = reader.GetByte(43);
                            r.SigAnaEnabledMask = reader.GetByte(44);
                            r.FLD_TargHrNorm = reader.GetInt32(45);
                            r.FLD_TargVrNorm = reader.GetInt32(46);
                            r.FLD_ActA1CdaLwr = reader.GetInt32(47);
                            r.FLD_ActAreaCdaLwr = reader.GetInt32(48);
                            r.FLD_ActAFactCdaLwr = reader.GetInt32(49);
                            r.FLD_CPK = reader.GetInt32(50);
                            r.CurveRunRaw = reader.GetString(51);
                            r.CurveLearnRaw = reader.GetString(52);
                            r.ClassID = reader.GetInt32(53);

                            // Conversions here run unchecked by default: a short AdcFullScaleRaw
                            // of -1 becomes uint 4294967295, and an AreaLimitLower of 70000 is
                            // truncated to 70000 - 65536 = 4464. The mask bytes are cast straight
                            // to the flag enums.
                            IChannelSettings setting = new ChannelSettings();
                            setting.AdcFullScaleValueRaw = (uint)r.AdcFullScaleRaw;
                            setting.AreaLimitLower = (ushort)r.AreaLimitLower;
                            setting.AreaLimitUpper = (ushort)r.AreaLimitUpper;
                            setting.GrossAnaEnabled = (GrossAnalysis)r.GrsAnaEnabledMask;
                            setting.SensorRange = (uint)r.SensorRangeEng;
                            setting.SigmaAnaEnabled = (SigmaAnalysis)r.SigAnaEnabledMask;

                            CfmLogEntry entry = new CfmLogEntry();
                            // Both curves wrap the same row and are fixed to channel 1, so a
                            // setter called on either one changes the data seen by the other.
                            entry.RunCurve = new MdbCurve(r, 1, true);
                            entry.LearnCurve = new MdbCurve(r, 1, false);
                            // This copies the comment string at this moment; later assignments to
                            // a curve's Comment update the row but not this field.
                            entry.Comment = r.Comment;
                            entry.ClassID = r.ClassID;
                            entry.DateTime = r.DateStamp;
                            entry.ChannelSettings = new ChannelSettingsResponse(setting).Settings;
                            // Device and hardware settings come from default-constructed objects
                            // rather than from the row, and Mode is always channel 1 in run mode.
                            entry.DeviceSettings = new DeviceSettingsResponse(new DeviceSettings()).Settings;
                            entry.HardwareSettings = new HardwareConfigResponse(new HardwareSettings()).Settings;
                            entry.Id = r.ID;
                            entry.Mode = new ModeResponse(1, Mode.Run);

                            retval.Add(entry);
                        }
                    }
                }
            }
            // Runs only after the reader and connection are disposed, once over the complete list.
            CfmDbLog.FillAdcValue(retval);
            return retval;
        }
    }

    /// <summary>
    /// Holds one History row with fields of the same width as the typed getters used in Read.
    /// ClassID is declared in a different place from its column position, and Sample is never
    /// filled by Read.
    /// </summary>
    public class MdbDataRow
    {
        public int ID;
        public int Sample;
        public string TimeStamp;
        public DateTime DateStamp;
        public short ActPeakEng;
        public short ActAreaNorm;
        public short ActAFactNorm;
        public short TargPeakEng;
        public short TargPeakRaw;
        public short LimPKGrsLower;
        public short LimPKGrsUpper;
        public short LimPKSigLower;
        public short LimPKSigUpper;
        public short LimARGrsLower;
        public short LimARGrsUpper;
        public short LimARSigLower;
        public short LimARSigUpper;
        public short LimAFGrsLower;
        public short LimAFGrsUpper;
        public short LimAFSigLower;
        public short LimAFSigUpper;
        public int PassStatus;
        public int CtrPass;
        public int CtrFailGrs;
        public int CtrFailSig;
        public short LimLocVR1;
        public short LimLocVR2;
        public short LimLocVR3_HR1;
        public short LimLocVR4_HR2;
        public short AlignHeight;
        public short AlignOffset;
        public short TimeBase;
        public short SensorRangeEng;
        public short AdcFullScaleRaw;
        public int AreaLimitLower;
        public int AreaLimitUpper;
        public string Comment;
        public int ClassID;
        public byte AnaMethHorRgn;
        public byte AnaMethVerRgn;
        public short EnvBandHorRegUpr;
        public short EnvBandHorRegLwr;
        public short EnvBandVerRegUpr;
        public short EnvBandVerRegLwr;
        public byte GrsAnaEnabledMask;
        public byte SigAnaEnabledMask;
        public int FLD_TargHrNorm;
        public int FLD_TargVrNorm;
        public int FLD_ActA1CdaLwr;
        public int FLD_ActAreaCdaLwr;
        public int FLD_ActAFactCdaLwr;
        public int FLD_CPK;
        public string CurveRunRaw;
        public string CurveLearnRaw;
    }

    /// <summary>
    /// Presents one stored curve as a live response. Most getters reinterpret the row's signed
    /// fields as unsigned, and the setters cast them back.
    /// </summary>
    public class MdbCurve : ICurveResponse, IResponse
    {
        private MdbDataRow _r;
        /// <summary>
        /// One sample per four hex characters of the chosen raw string.
        /// </summary>
        private ushort[] _data;
        private bool _isrun;
        private byte _channel;
        /// <summary>
        /// Starts false and is only set from outside; the getter clears it.
        /// </summary>
        private bool _isDataNew;

        public int FullScaleAdc { get { return _fullscaleadc; } set { _fullscaleadc = value; } }

        /// <summary>
        /// Defaults to 4095 and is not tied to the row. Because the property is an int, ToBytes
        /// leaves it out.
        /// </summary>
        private int _fullscaleadc = 4095;

        /// <summary>
        /// The string is consumed in four-character hex chunks: "0FFF0010" gives [4095, 16]. An
        /// empty string gives an empty array. A length that is not a multiple of 4 makes Substring
        /// throw, non-hex text makes Parse throw, and a null string throws at Length.
        /// </summary>
        public MdbCurve(MdbDataRow row, byte channel, bool isrun)
        {
            _isrun = isrun;
            _channel = channel;
            _r = row;
            List<ushort> data = new List<ushort>();

            String hexstring = isrun ? row.CurveRunRaw : row.CurveLearnRaw;
            for (int i = 0; i < hexstring.Length; i += 4)
            {
                String one = hexstring.Substring(i, 4);
                data.Add(ushort.Parse(one, System.Globalization.NumberStyles.HexNumber));
            }

            _data = data.ToArray();
        }
        #region CfmChannelHistory Members

        public byte Channel { get { return _channel; } }

        /// <summary>
        /// The ushort cast reinterprets bits, so a stored -1 reads as 65535, and setting 65535
        /// stores -1 again, which lets the value round-trip.
        /// </summary>
        public ushort ActPeak { get { return (ushort)_r.ActPeakEng; } set { _r.ActPeakEng = (short)value; } }

        public ushort ActArea { get { return (ushort)_r.ActAreaNorm; } }

        public ushort ActAFact { get { return (ushort)_r.ActAFactNorm; } }

        /// <summary>
        /// PassStatus is cut to its low 16 bits before the enum conversion.
        /// </summary>
        public TestResult TestResult { get { return (TestResult)((ushort)_r.PassStatus); } }

        public uint CtrPass { get { return (uint)_r.CtrPass; } }

        public uint CtrFailSigma { get { return (uint)_r.CtrFailSig; } }

        public uint CtrFailGross { get { return (uint)_r.CtrFailGrs; } }

        /// <summary>
        /// Always 0, because the row has no source for it.
        /// </summary>
        public ushort FSTime { get { return 0; } }

        public ushort TargPeakRaw { get { return (ushort)_r.TargPeakRaw; } }

        public ushort TargPeakConv { get { return (ushort)_r.TargPeakEng; } set { _r.TargPeakEng = (short)value; } }

        public ushort TolGPeakCoL { get { return (ushort)_r.LimPKGrsLower; } set { _r.LimPKGrsLower = (short)value; } }

        public ushort TolGPeakCoU { get { return (ushort)_r.LimPKGrsUpper; } set { _r.LimPKGrsUpper = (short)value; } }

        public ushort TolGAreaCoL { get { return (ushort)_r.LimARGrsLower; } set { _r.LimARGrsLower = (short)value; } }

        public ushort TolGAreaCoU { get { return (ushort)_r.LimARGrsUpper; } set { _r.LimARGrsUpper = (short)value; } }

        public ushort TolGAFactCoL { get { return (ushort)_r.LimAFGrsLower; } set { _r.LimAFGrsLower = (short)value; } }

        public ushort TolGAFactCoU { get { return (ushort)_r.LimAFGrsUpper; } set { _r.LimAFGrsUpper = (short)value; } }

        public ushort TolSPeakCoL { get { return (ushort)_r.LimPKSigLower; } }

        public ushort TolSPeakCoU { get { return (ushort)_r.LimPKSigUpper; } }

        public ushort TolSAreaCoL { get { return (ushort)_r.LimARSigLower; } }

        public ushort TolSAreaCoU { get { return (ushort)_r.LimARSigUpper; } }

        public ushort TolSAFactCoL { get { return (ushort)_r.LimAFSigLower; } }

        public ushort TolSAFactCoU { get { return (ushort)_r.LimAFSigUpper; } }

        public ushort VrLoc1_COLoc1 { get { return (ushort)_r.LimLocVR1; } }

        public ushort VrLoc2_COLoc2 { get { return (ushort)_r.LimLocVR2; } }

        public ushort HrLoc1_COLoc3 { get { return (ushort)_r.LimLocVR3_HR1; } }

        public ushort HrLoc2_COLoc4 { get { return (ushort)_r.LimLocVR4_HR2; } }

        public short AlignOffset { get { return _r.AlignOffset; } }

        public ushort AlignHeight { get { return (ushort)_r.AlignHeight; } }

        /// <summary>
        /// These int fields are truncated to 16 bits, so 65537 reads as 1.
        /// </summary>
        public ushort TargHrNorm { get { return (ushort)_r.FLD_TargHrNorm; } }

        public ushort TargVrNorm { get { return (ushort)_r.FLD_TargVrNorm; } }

        public ushort ActA1CDALwr { get { return (ushort)_r.FLD_ActA1CdaLwr; } }

        public ushort ActAreaCDALwr { get { return (ushort)_r.FLD_ActAreaCdaLwr; } }

        public ushort ActAFactCDALwr { get { return (ushort)_r.FLD_ActAFactCdaLwr; } }

        public ushort CPK { get { return (ushort)_r.FLD_CPK; } }

        /// <summary>
        /// Divides a location limit by the sample count and truncates the result: LimLocVR1 = 500
        /// over 250 samples gives 2.
        /// </summary>
        public ushort VR_0 { get { return (ushort)((float)_r.LimLocVR1 / (float)_data.Length); ; } }

        public ushort VR_100 { get { return (ushort)((float)_r.LimLocVR2 / (float)_data.Length); } }


        #endregion

        #region CfmChannelHistory Members

        /// <summary>
        /// Fixed at 0, with no row field behind it.
        /// </summary>
        public uint CtrFailHiInsul { get { return 0; ; } }

        public ushort ChannelGain { get { return 0; } }

        public ushort[] Data { get { return _data; } }

        /// <summary>
        /// Writes nothing.
        /// </summary>
        public void WriteXmlElements(XmlWriter w)
        {
        }

        /// <summary>
        /// Always reports false with no error.
        /// </summary>
        public bool WriteFriendlyFormat(StreamWriter writer, out Exception error)
        {
            error = null;
            return false;
        }

        #endregion

        #region ICurveResponse Members


        /// <summary>
        /// Read-once: after IsDataNew = true, the first get returns true and every later get
        /// returns false until it is set again.
        /// </summary>
        public bool IsDataNew
        {
            get
            {
                bool isnew = _isDataNew;
                _isDataNew = false;
                return isnew;
            }
            set
            {
                _isDataNew = value;
            }
        }

        #endregion

        #region ICurveResponse Members

        /// <summary>
        /// Reads and writes go to the shared row, so the run and learn curves of one entry always
        /// agree on this value.
        /// </summary>
        public string Comment
        {
            get
            {
                return _r.Comment;
            }
            set
            {
                _r.Comment = value;
            }
        }

        public int ClassID
        {
            get
            {
                return _r.ClassID;
            }
            set
            {
                _r.ClassID = value;
            }
        }

        #endregion

        #region ICurveResponse Members


        /// <summary>
        /// Chooses between run and learn by the flag given to the constructor.
        /// </summary>
        public string Command
        {
            get
            {
                return _isrun ? "CR" : "CL";
            }
        }

        #endregion

        #region IResponse Members

        /// <summary>
        /// Reading STX, Checksum or MessageData throws, so any generic property walk has to skip
        /// them by type, as ToBytes does.
        /// </summary>
        public char STX
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public char Checksum
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string MessageData
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion

        /// <summary>
        /// The frame holds a six-byte header and then one field per property of a handled type, in
        /// whatever order ReflectionCache returns them. Sample data starts at offset 95 unless the
        /// fields already run past it.
        /// </summary>
        public byte[] ToBytes()
        {
            List<byte> bytes = new List<byte>();
            // The header bytes are constants and do not depend on the instance.
            bytes.Add(0x01);
            bytes.Add(0xff);
            bytes.Add(0xff);
            bytes.Add((byte)'C');
            bytes.Add((byte)'R');
            bytes.Add(0xff);

            // Properties of type string, char, int or bool are skipped. That matters because the char
            // getters (STX, Checksum) throw. Any other unhandled type raises InvalidOperationException.
            foreach (var prop in Talrenix.Utilities.ReflectionCache.GetPublicInstanceProperties(this.GetType()))
            {
                // Channel is the only byte property in this class and adds one byte.
                if (prop.PropertyType == typeof(byte))
                    bytes.Add((byte)prop.GetValue(this, null));
                else if (prop.PropertyType == typeof(uint))
                {
                    // Multi-byte values go through BinaryResponse.SwapEndian before
                    // BitConverter.GetBytes, so their byte order depends on both calls.
                    uint val = BinaryResponse.SwapEndian((uint)prop.GetValue(this, null));
                    bytes.AddRange(BitConverter.GetBytes(val));
                }
                else if (prop.PropertyType == typeof(ushort))
                {
                    ushort val = BinaryResponse.SwapEndian((ushort)prop.GetValue(this, null));
                    bytes.AddRange(BitConverter.GetBytes(val));
                }
                else if (prop.PropertyType == typeof(short))
                {
                    short val = BinaryResponse.SwapEndian((short)prop.GetValue(this, null));
                    bytes.AddRange(BitConverter.GetBytes(val));
                }
                else if (prop.PropertyType == typeof(ushort[]))
                {
                    // Pads with zeros so the samples start at offset 95. If more than 95 bytes are
                    // already written, nothing is added and the samples follow immediately.
                    while (bytes.Count < 95)
                        bytes.Add((byte)0);

                    // Data is assigned in the constructor, so it is never null here; an empty
                    // array adds nothing after the padding.
                    var ary = prop.GetValue(this, null) as ushort[];
                    foreach (ushort val0 in ary)
                    {
                        ushort val = BinaryResponse.SwapEndian(val0);
                        bytes.AddRange(BitConverter.GetBytes(val));
                    }
                }
                else if (prop.PropertyType == typeof(TestResult))
                {
                    // This unboxing cast succeeds only if TestResult's underlying type is ushort;
                    // with any other underlying type it throws InvalidCastException.
                    ushort val = BinaryResponse.SwapEndian((ushort)prop.GetValue(this, null));
                    bytes.AddRange(BitConverter.GetBytes(val));
                }
                else if (prop.PropertyType != typeof(string) && prop.PropertyType != typeof(char)
                    && prop.PropertyType != typeof(int) && prop.PropertyType != typeof(bool))
                    throw new InvalidOperationException();
            }

            return bytes.ToArray();
        }
    }
}
