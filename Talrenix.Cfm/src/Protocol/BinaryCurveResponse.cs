/*
 * Wraps a binary curve reply, which is a header of fixed-offset fields followed by 16-bit samples.
 * The constructor pads the buffer to at least 96 bytes. It then copies every two-byte word from
 * offset 89 onward into Data, so the sample array is a snapshot taken at construction. Each
 * property reads its field straight from the shared byte buffer through the base parsers. The few
 * setters write back into that same buffer, so later reads see the change. WriteXmlElements and
 * WriteFriendlyFormat render the header fields, not the samples, as XML or as "name, value" lines.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;

namespace Talrenix.Cfm.Protocol
{
	public class BinaryCurveResponse : BinaryResponse, ICurveResponse
	{
		/// <summary>
		/// Defaults to 4095 and callers may change it; the parsing and output methods in this class
		/// do not read it.
		/// </summary>
		int _fullscaleadc = 4095;
		public int FullScaleAdc
		{
			get { return _fullscaleadc; }
			set { _fullscaleadc = value; }
		}

		/// <summary>
		/// Samples are decoded once in the constructor. The array itself is returned, so changing
		/// its elements changes this instance's copy but never the raw byte buffer.
		/// </summary>
		ushort[] _data;
		public ushort[] Data { get { return _data; } }

		/// <summary>
		/// Raised by the boolean Set overload when it actually changes a byte.
		/// </summary>
		bool _modified;

		/// <summary>
		/// Example: a 40-byte reply is copied into a fresh 96-byte array whose last 56 bytes are
		/// zero. Fields beyond the reply then read as 0, and the sample loop finds three zero
		/// samples instead of indexing past the end.
		/// </summary>
		public BinaryCurveResponse(byte[] data)
			: base(data)
		{
			// make sure pre-allocated 96 byte array contains all data
			if (data.Length < 96)
			{
				byte[] olddata = this.data;
				this.data = new byte[96];
				Buffer.BlockCopy(olddata, 0, this.data, 0, Math.Min(olddata.Length, this.data.Length));
			}

			// convert binary data to ushort array representation
			_data = new ushort[(this.data.Length - 89) / 2];									// available bytes divided by two = ushort count
			// Samples are two bytes each, starting at offset 89. With 96 bytes, (96 - 89) / 2 = 3
			// samples at offsets 89, 91 and 93; integer division drops the odd trailing byte at
			// 95.
			for (int i = 0; i < this._data.Length; i++)
				this._data[i] = ParseUInt16(this.data, 89 + i * 2);
		}

		// binary method for ushort
		protected void Set(ushort newData, int index, int count)
		{
			// BitConverter emits bytes in machine order, so the value is reversed first; on a
			// little-endian host the buffer then receives the most significant byte first.
			newData = SwapEndian(newData);														// convert to big endian
			byte[] bytes = BitConverter.GetBytes(newData);
			// count limits how many of the two bytes are copied; every setter in this class passes
			// 2, so the whole field is replaced.
			for (int pos = 0; pos < count; pos++)
				data[index + pos] = bytes[pos];
		}

		// text method for booleans
		protected void Set(bool value, int index)
		{
			// Booleans are stored as an ASCII '1' or '0' in one byte. The byte is rewritten and
			// the flag raised only when the stored character differs, so setting the same value
			// twice leaves the flag as it was.
			char newValue = value ? '1' : '0';
			if (data[index] != newValue)
			{
				data[index] = (byte)newValue;
				_modified = true;
			}
		}

		/// <summary>
		/// Each header property reads a fixed byte offset of the buffer. Channel is the single raw
		/// byte at offset 0, 16-bit fields take two bytes, and counters take four. The layout ends
		/// with ChannelGain at bytes 83-84, before the samples at 89.
		/// </summary>
		public byte Channel
		{ get { return data[0]; } }

		/// <summary>
		/// The read-write fields (ActPeak, the converted target and the gross tolerances) write
		/// through Set into the same bytes their getters read. A set is therefore visible to every
		/// later read, including both output methods.
		/// </summary>
		public ushort ActPeak
		{
			get { return ParseUInt16(data, 1); }
			set { Set(value, 1, 2); }
		}
		public ushort ActArea { get { return ParseUInt16(data, 3); } }
		public ushort ActAFact { get { return ParseUInt16(data, 5); } }

		/// <summary>
		/// The 16-bit field is cast straight to the enum, so a number with no named member still
		/// yields a TestResult value rather than an error.
		/// </summary>
		public TestResult TestResult { get { return (TestResult)ParseUInt16(data, 7); } }

		/// <summary>
		/// Counters are 32-bit and occupy four bytes each, which is why the offsets step by 4 from
		/// 9 through 21.
		/// </summary>
		public uint CtrPass { get { return ParseUInt32(data, 9); } }
		public uint CtrFailSigma { get { return ParseUInt32(data, 13); } }
		public uint CtrFailGross { get { return ParseUInt32(data, 17); } }
		public ushort FSTime { get { return ParseUInt16(data, 21); } }
		public ushort TargPeakRaw { get { return ParseUInt16(data, 23); } }
		public ushort TargPeakConv
		{
			get { return ParseUInt16(data, 25); }
			set { Set(value, 25, 2); }
		}
		public ushort TolGPeakCoL
		{
			get { return ParseUInt16(data, 27); }
			set { Set(value, 27, 2); }
		}
		public ushort TolGPeakCoU
		{
			get { return ParseUInt16(data, 29); }
			set { Set(value, 29, 2); }
		}
		public ushort TolGAreaCoL
		{
			get { return ParseUInt16(data, 31); }
			set { Set(value, 31, 2); }
		}
		public ushort TolGAreaCoU
		{
			get { return ParseUInt16(data, 33); }
			set { Set(value, 33, 2); }
		}
		public ushort TolGAFactCoL
		{
			get { return ParseUInt16(data, 35); }
			set { Set(value, 35, 2); }
		}
		public ushort TolGAFactCoU
		{
			get { return ParseUInt16(data, 37); }
			set { Set(value, 37, 2); }
		}
		public ushort TolSPeakCoL { get { return ParseUInt16(data, 39); } }
		public ushort TolSPeakCoU { get { return ParseUInt16(data, 41); } }
		public ushort TolSAreaCoL { get { return ParseUInt16(data, 43); } }
		public ushort TolSAreaCoU { get { return ParseUInt16(data, 45); } }
		public ushort TolSAFactCoL { get { return ParseUInt16(data, 47); } }
		public ushort TolSAFactCoU { get { return ParseUInt16(data, 49); } }
		public ushort VrLoc1_COLoc1 { get { return ParseUInt16(data, 51); } }
		public ushort VrLoc2_COLoc2 { get { return ParseUInt16(data, 53); } }
		public ushort HrLoc1_COLoc3 { get { return ParseUInt16(data, 55); } }
		public ushort HrLoc2_COLoc4 { get { return ParseUInt16(data, 57); } }
		/// <summary>
		/// This is the only signed header field. It is read through the signed parser, so a value
		/// with the top bit set comes out negative.
		/// </summary>
		public short AlignOffset { get { return ParseInt16(data, 59); } }
		public ushort AlignHeight { get { return ParseUInt16(data, 61); } }
		public ushort TargHrNorm { get { return ParseUInt16(data, 63); } }
		public ushort TargVrNorm { get { return ParseUInt16(data, 65); } }
		public ushort ActA1CDALwr { get { return ParseUInt16(data, 67); } }
		public ushort ActAreaCDALwr { get { return ParseUInt16(data, 69); } }
		public ushort ActAFactCDALwr { get { return ParseUInt16(data, 71); } }
		public ushort CPK { get { return ParseUInt16(data, 73); } }
		public ushort VR_0 { get { return ParseUInt16(data, 75); } }
		public ushort VR_100 { get { return ParseUInt16(data, 77); } }
		public uint CtrFailHiInsul { get { return ParseUInt32(data, 79); } }
		public ushort ChannelGain { get { return ParseUInt16(data, 83); } }

		/// <summary>
		/// Writes one BinaryCurveResponse element with a child per header field; numeric values are
		/// written as decimal text.
		/// </summary>
		public void WriteXmlElements(XmlWriter w)
		{
			w.WriteStartElement("BinaryCurveResponse");
			w.WriteElementString("Channel", Channel.ToString());
			w.WriteElementString("ActPeak", ActPeak.ToString());
			w.WriteElementString("ActAFact", ActAFact.ToString());
			// TestResult is expanded into one true/false child per listed member. Each child is
			// "true" only when the stored value equals that member, so a value matching none of
			// them produces all "false".
			w.WriteStartElement("TestResult");
			// ToString(InvariantCulture) gives "True" or "False", and ToLower turns it into the
			// lowercase form written here.
			w.WriteElementString("None", (TestResult == TestResult.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossPeakUT", (TestResult == TestResult.GrossPeakUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossPeakLT", (TestResult == TestResult.GrossPeakLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossHRegionUT", (TestResult == TestResult.GrossHRegionUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossHRegionLT", (TestResult == TestResult.GrossHRegionLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossVRegionUT", (TestResult == TestResult.GrossVRegionUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossVRegionLT", (TestResult == TestResult.GrossVRegionLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaPeakUT", (TestResult == TestResult.SigmaPeakUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaPeakLT", (TestResult == TestResult.SigmaPeakLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaHRegionUT", (TestResult == TestResult.SigmaHRegionUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaHRegionLT", (TestResult == TestResult.SigmaHRegionLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaVRegionUT", (TestResult == TestResult.SigmaVRegionUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaVRegionLT", (TestResult == TestResult.SigmaVRegionLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("HighInsulation", (TestResult == TestResult.HighInsulation).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossUT", (TestResult == TestResult.GrossUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("GrossLT", (TestResult == TestResult.GrossLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaUT", (TestResult == TestResult.SigmaUT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SigmaLT", (TestResult == TestResult.SigmaLT).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("CtrPass", CtrPass.ToString());
			w.WriteElementString("CtrFailSigma", CtrFailSigma.ToString());
			w.WriteElementString("CtrFailGross", CtrFailGross.ToString());
			w.WriteElementString("FSTime", FSTime.ToString());
			w.WriteElementString("TargPeakRaw", TargPeakRaw.ToString());
			w.WriteElementString("TargPeakConv", TargPeakConv.ToString());
			w.WriteElementString("TolGPeakCoL", TolGPeakCoL.ToString());
			w.WriteElementString("TolGPeakCoU", TolGPeakCoU.ToString());
			w.WriteElementString("TolGAreaCoL", TolGAreaCoL.ToString());
			w.WriteElementString("TolGAreaCoU", TolGAreaCoU.ToString());
			w.WriteElementString("TolGAFactCoL", TolGAFactCoL.ToString());
			w.WriteElementString("TolGAFactCoU", TolGAFactCoU.ToString());
			w.WriteElementString("TolSPeakCoL", TolSPeakCoL.ToString());
			w.WriteElementString("TolSPeakCoU", TolSPeakCoU.ToString());
			w.WriteElementString("TolSAreaCoL", TolSAreaCoL.ToString());
			w.WriteElementString("TolSAreaCoU", TolSAreaCoU.ToString());
			w.WriteElementString("TolSAFactCoL", TolSAFactCoL.ToString());
			w.WriteElementString("TolSAFactCoU", TolSAFactCoU.ToString());
			w.WriteElementString("VrLoc1_COLoc1", VrLoc1_COLoc1.ToString());
			w.WriteElementString("VrLoc2_COLoc2", VrLoc2_COLoc2.ToString());
			w.WriteElementString("HrLoc1_COLoc3", HrLoc1_COLoc3.ToString());
			w.WriteElementString("HrLoc2_COLoc4", HrLoc2_COLoc4.ToString());
			w.WriteElementString("AlignOffset", AlignOffset.ToString());
			w.WriteElementString("AlignHeight", AlignHeight.ToString());
			w.WriteElementString("TargHrNorm", TargHrNorm.ToString());
			w.WriteElementString("TargVrNorm", TargVrNorm.ToString());
			w.WriteElementString("ActA1CDALwr", ActA1CDALwr.ToString());
			w.WriteElementString("ActAreaCDALwr", ActAreaCDALwr.ToString());
			w.WriteElementString("ActAFactCDALwr", ActAFactCDALwr.ToString());
			w.WriteElementString("CPK", CPK.ToString());
			w.WriteElementString("VR_0", VR_0.ToString());
			w.WriteElementString("VR_100", VR_100.ToString());
			w.WriteElementString("CtrFailHiInsul", CtrFailHiInsul.ToString());
			w.WriteElementString("ChannelGain", ChannelGain.ToString());
			w.WriteEndElement();
		}

		/// <summary>
		/// Writes a section heading and then one "name, value" line per header field. It returns
		/// true with error null when every line is written. Any exception from the writer or a
		/// getter is caught and handed back in error, the method returns false, and lines already
		/// written stay in the stream.
		/// </summary>
		public bool WriteFriendlyFormat(StreamWriter writer, out Exception error)
		{
			bool result = false;
			error = null;
			try
			{
				writer.WriteLine();
				writer.WriteLine("CURVE DATA SETTINGS ----------, -------------------");
				writer.WriteLine();
				writer.WriteLine(string.Format("{0}, {1}", "Channel", Channel));
				writer.WriteLine(string.Format("{0}, {1}", "ActPeak", ActPeak));
				writer.WriteLine(string.Format("{0}, {1}", "ActAFact", ActAFact));
				// The enum's ToString is used here, so a named value appears as its name and any
				// other number appears as digits.
				writer.WriteLine(string.Format("{0}, {1}", "TestResult", TestResult));
				writer.WriteLine(string.Format("{0}, {1}", "CtrPass", CtrPass));
				writer.WriteLine(string.Format("{0}, {1}", "CtrFailSigma", CtrFailSigma));
				writer.WriteLine(string.Format("{0}, {1}", "CtrFailGross", CtrFailGross));
				writer.WriteLine(string.Format("{0}, {1}", "FSTime", FSTime));
				writer.WriteLine(string.Format("{0}, {1}", "TargPeakRaw", TargPeakRaw));
				writer.WriteLine(string.Format("{0}, {1}", "TargPeakConv", TargPeakConv));
				// Gross peak tolerances are stored in hundredths and printed with one decimal: a
				// stored 1234 becomes 12.34, shown as 12.3.
				writer.WriteLine(string.Format("{0}, {1:0.0}", "TolGPeakCoL", TolGPeakCoL / 100.0f));
				writer.WriteLine(string.Format("{0}, {1:0.0}", "TolGPeakCoU", TolGPeakCoU / 100.0f));
				// Area tolerances are stored in tenths of a percent, so a stored 255 prints as
				// 25.5%.
				writer.WriteLine(string.Format("{0}, {1:0.0}%", "TolGAreaCoL", TolGAreaCoL / 10.0f));
				writer.WriteLine(string.Format("{0}, {1:0.0}%", "TolGAreaCoU", TolGAreaCoU / 10.0f));
				// Gross A-factor tolerances are tenths without a percent sign, so 15 prints as
				// 1.5. The sigma A-factor values further down are printed unscaled.
				writer.WriteLine(string.Format("{0}, {1:0.0}", "TolGAFactCoL", TolGAFactCoL / 10.0f));
				writer.WriteLine(string.Format("{0}, {1:0.0}", "TolGAFactCoU", TolGAFactCoU / 10.0f));
				writer.WriteLine(string.Format("{0}, {1}", "TolSPeakCoL", TolSPeakCoL));
				writer.WriteLine(string.Format("{0}, {1}", "TolSPeakCoU", TolSPeakCoU));
				// The sigma area tolerances use the same tenths-of-a-percent scaling as the gross
				// ones, while the sigma peak values just above are printed raw.
				writer.WriteLine(string.Format("{0}, {1:0.0}%", "TolSAreaCoL", TolSAreaCoL / 10.0f));
				writer.WriteLine(string.Format("{0}, {1:0.0}%", "TolSAreaCoU", TolSAreaCoU / 10.0f));
				writer.WriteLine(string.Format("{0}, {1}", "TolSAFactCoL", TolSAFactCoL));
				writer.WriteLine(string.Format("{0}, {1}", "TolSAFactCoU", TolSAFactCoU));
				writer.WriteLine(string.Format("{0}, {1}", "VrLoc1_COLoc1", VrLoc1_COLoc1));
				writer.WriteLine(string.Format("{0}, {1}", "VrLoc2_COLoc2", VrLoc2_COLoc2));
				writer.WriteLine(string.Format("{0}, {1}", "HrLoc1_COLoc3", HrLoc1_COLoc3));
				writer.WriteLine(string.Format("{0}, {1}", "HrLoc2_COLoc4", HrLoc2_COLoc4));
				writer.WriteLine(string.Format("{0}, {1}", "AlignOffset", AlignOffset));
				writer.WriteLine(string.Format("{0}, {1}", "AlignHeight", AlignHeight));
				writer.WriteLine(string.Format("{0}, {1}", "TargHrNorm", TargHrNorm));
				writer.WriteLine(string.Format("{0}, {1}", "TargVrNorm", TargVrNorm));
				writer.WriteLine(string.Format("{0}, {1}", "ActA1CDALwr", ActA1CDALwr));
				writer.WriteLine(string.Format("{0}, {1}", "ActAreaCDALwr", ActAreaCDALwr));
				writer.WriteLine(string.Format("{0}, {1}", "ActAFactCDALwr", ActAFactCDALwr));
				writer.WriteLine(string.Format("{0}, {1}", "CPK", CPK));
				writer.WriteLine(string.Format("{0}, {1}", "VR_0", VR_0));
				writer.WriteLine(string.Format("{0}, {1}", "VR_100", VR_100));
				writer.WriteLine(string.Format("{0}, {1}", "CtrFailHiInsul", CtrFailHiInsul));
				writer.WriteLine(string.Format("{0}, {1}", "ChannelGain", ChannelGain));
				result = true;
			}
			catch(Exception ex)
			{
				error = ex;
			}
			return result;
		}
	}
}
