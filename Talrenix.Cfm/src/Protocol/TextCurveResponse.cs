/*
 * Reads the same curve header as the binary form, but from a text reply. In that reply every byte
 * is two hex characters after a 7-character prefix, so a field at byte n starts at character 7 +
 * 2n. The constructor parses four-character samples from character 185 into Data, and zero-fills
 * the header text if a sample is not valid hex. Getters parse hex substrings of the shared text on
 * every call. Setters rewrite characters in place through Set and mark the instance as modified
 * when a character changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;

namespace Talrenix.Cfm.Protocol
{
	public class TextCurveResponse : TextResponse, ICurveResponse
	{
		/// <summary>
		/// Defaults to 4095 and callers may change it; nothing else in this class reads it.
		/// </summary>
		int _fullscaleadc = 4095;
		public int FullScaleAdc
		{
			get { return _fullscaleadc; }
			set { _fullscaleadc = value; }
		}

		ushort[] _data;
		public ushort[] Data { get { return _data; } }

		bool _modified;

		/// <summary>
		/// Number of characters before the first payload byte. Every offset below is offset + 2 ×
		/// byte position; for example, ActPeak at byte 1 starts at character 9 and spans 4
		/// characters.
		/// </summary>
		const int offset = 7;

		public TextCurveResponse(string buffer)
			: base(buffer)
		{
			// convert text data to ushort array representation
			List<ushort> ushorts = new List<ushort>();
			try
			{
				// Samples begin at character 7 + 89 × 2 = 185. The loop stops while four
				// characters remain, so the last four are never parsed. With 197 characters it
				// reads samples at 185 and 189, then stops at 193.
				for (int pos = offset + 89 * 2; pos < data.Length - 4; pos += 4)
				{
					ushorts.Add(ushort.Parse(data.Substring(pos, 4), NumberStyles.HexNumber));
				}
			}
			catch (Exception)
			{
				// If any sample is not valid hex, the text is replaced by '0' characters up to the
				// first sample, so header getters read zeros. The samples parsed before the failure
				// are still kept.
				StringBuilder sb = new StringBuilder(offset + 89 * 2);
				// sb.Append(0) appends the digit text "0", so the loop builds 185 zero characters,
				// and all text past that point, samples included, is dropped.
				while (sb.Length < offset + 89 * 2)
					sb.Append(0);
				data = sb.ToString();
			}
			finally
			{
				// This runs on both the success and the failure path. Data is empty when no
				// complete sample fits before the final four characters.
				_data = ushorts.ToArray();
			}
		}

		// text method for ushort
		protected void Set(string hex, int index, int count)
		{
			// Pads on the left to count characters and keeps the rightmost count, so a value never
			// spills into the next field. Ushort 0x1A gives "1A", which becomes "001A"; a string
			// like "12345" would be cut to "2345".
			string newData = hex.PadLeft(count, '0');					// add padding zeroes
			newData = newData.Substring(newData.Length - count);		// output in byte boundaries
			// Only characters that differ are replaced, and _modified is raised when one does. The
			// comparison is by character, so a lowercase digit already in the text is rewritten to
			// the uppercase form ToString("X") produces, even when the number is unchanged.
			for (int pos = 0; pos < count; pos++)
			{
				if (data[index + pos] != newData[pos])
				{
					string test = newData[pos].ToString();
					data = data.Remove(index + pos, 1);
					data = data.Insert(index + pos, test);
					_modified = true;
				}
			}
		}

		// text method for booleans
		protected void Set(bool value, int index)
		{
			// Writes a single '1' or '0'. The text is rebuilt and the flag raised only when the
			// stored character differs.
			char newValue = value ? '1' : '0';
			if (data[index] != newValue)
			{
				string test = newValue.ToString();
				data = data.Remove(index, 1);
				data = data.Insert(index, test);
				_modified = true;
			}
		}

		/// <summary>
		/// Each getter parses its substring as hex. A non-hex character there throws
		/// FormatException from the property, and text too short for the field makes Substring
		/// throw.
		/// </summary>
		public byte Channel
		{ get { return Byte.Parse(data.Substring(offset + 0 * 1, 1 * 2), NumberStyles.HexNumber); } }

		public ushort ActPeak { get { return UInt16.Parse(data.Substring(offset + 1 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 1 * 2, 2 * 2); }
		}
		public ushort ActArea { get { return UInt16.Parse(data.Substring(offset + 3 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort ActAFact { get { return UInt16.Parse(data.Substring(offset + 5 * 2, 2 * 2), NumberStyles.HexNumber); } }

		/// <summary>
		/// The four hex digits are cast straight to the enum, so an unnamed number still yields a
		/// TestResult value.
		/// </summary>
		public TestResult TestResult { get { return (TestResult)UInt16.Parse(data.Substring(offset + 7 * 2, 2 * 2), NumberStyles.HexNumber); } }

		/// <summary>
		/// Counters span eight hex characters and parse as 32-bit values.
		/// </summary>
		public uint CtrPass { get { return UInt32.Parse(data.Substring(offset + 9 * 2, 4 * 2), NumberStyles.HexNumber); } }
		public uint CtrFailSigma { get { return UInt32.Parse(data.Substring(offset + 13 * 2, 4 * 2), NumberStyles.HexNumber); } }
		public uint CtrFailGross { get { return UInt32.Parse(data.Substring(offset + 17 * 2, 4 * 2), NumberStyles.HexNumber); } }
		public ushort FSTime { get { return UInt16.Parse(data.Substring(offset + 21 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TargPeakRaw { get { return UInt16.Parse(data.Substring(offset + 23 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TargPeakConv
		{
			get { return UInt16.Parse(data.Substring(offset + 25 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 25 * 2, 2 * 2); }
		}
		public ushort TolGPeakCoL
		{
			get { return UInt16.Parse(data.Substring(offset + 27 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 27 * 2, 2 * 2); }
		}
		public ushort TolGPeakCoU
		{
			get { return UInt16.Parse(data.Substring(offset + 29 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 29 * 2, 2 * 2); }
		}
		public ushort TolGAreaCoL
		{
			get { return UInt16.Parse(data.Substring(offset + 31 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 31 * 2, 2 * 2); }
		}
		public ushort TolGAreaCoU
		{
			get { return UInt16.Parse(data.Substring(offset + 33 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 33 * 2, 2 * 2); }
		}
		public ushort TolGAFactCoL
		{
			get { return UInt16.Parse(data.Substring(offset + 35 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 35 * 2, 2 * 2); }
		}
		public ushort TolGAFactCoU
		{
			get { return UInt16.Parse(data.Substring(offset + 37 * 2, 2 * 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), offset + 37 * 2, 2 * 2); }
		}
		public ushort TolSPeakCoL { get { return UInt16.Parse(data.Substring(offset + 39 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TolSPeakCoU { get { return UInt16.Parse(data.Substring(offset + 41 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TolSAreaCoL { get { return UInt16.Parse(data.Substring(offset + 43 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TolSAreaCoU { get { return UInt16.Parse(data.Substring(offset + 45 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TolSAFactCoL { get { return UInt16.Parse(data.Substring(offset + 47 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TolSAFactCoU { get { return UInt16.Parse(data.Substring(offset + 49 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort VrLoc1_COLoc1 { get { return UInt16.Parse(data.Substring(offset + 51 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort VrLoc2_COLoc2 { get { return UInt16.Parse(data.Substring(offset + 53 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort HrLoc1_COLoc3 { get { return UInt16.Parse(data.Substring(offset + 55 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort HrLoc2_COLoc4 { get { return UInt16.Parse(data.Substring(offset + 57 * 2, 2 * 2), NumberStyles.HexNumber); } }
		/// <summary>
		/// Int16.Parse with HexNumber treats the four digits as a two's-complement bit pattern, so
		/// "FFFF" gives -1 rather than overflowing.
		/// </summary>
		public short AlignOffset { get { return Int16.Parse(data.Substring(offset + 59 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort AlignHeight { get { return UInt16.Parse(data.Substring(offset + 61 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TargHrNorm { get { return UInt16.Parse(data.Substring(offset + 63 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort TargVrNorm { get { return UInt16.Parse(data.Substring(offset + 65 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort ActA1CDALwr { get { return UInt16.Parse(data.Substring(offset + 67 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort ActAreaCDALwr { get { return UInt16.Parse(data.Substring(offset + 69 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort ActAFactCDALwr { get { return UInt16.Parse(data.Substring(offset + 71 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort CPK { get { return UInt16.Parse(data.Substring(offset + 73 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort VR_0 { get { return UInt16.Parse(data.Substring(offset + 75 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public ushort VR_100 { get { return UInt16.Parse(data.Substring(offset + 77 * 2, 2 * 2), NumberStyles.HexNumber); } }
		public uint CtrFailHiInsul { get { return UInt32.Parse(data.Substring(offset + 79 * 2, 4 * 2), NumberStyles.HexNumber); } }
		public ushort ChannelGain { get { return UInt16.Parse(data.Substring(offset + 83 * 2, 2 * 2), NumberStyles.HexNumber); } }

		public void WriteXmlElements(XmlWriter w)
		{

		}

		public bool WriteFriendlyFormat(StreamWriter writer, out Exception error)
		{
			error = null;
			return false;
		}
	}
}
