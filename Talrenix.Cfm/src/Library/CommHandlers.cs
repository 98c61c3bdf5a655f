/*
 * Splits incoming connection bytes into framed device responses and supplies the predicates that
 * decide when a sent instruction has received its answer. FindResponses appends each received
 * chunk to the connection's ByteBuilder, cuts binary or text frames off its front, checks their
 * checksums, parses them and raises ResponseParsed. Unrecognised leading bytes are skipped up to
 * the next likely frame start. The predicate fields receive a ResponseEventArgs, store the
 * matching response in the instruction's Tag or collection, and return true once the instruction
 * is satisfied. Process sends an instruction with up to three attempts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Talrenix.Communications;
using Talrenix.Utilities;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Library
{
	public static class CommHandlers
	{
		#region Event Sequences
		#region Buffer Handler
		// called when connection receives data
		public static readonly BufferEventHandler BufferHandler = (sender, e) =>
			FindResponses((sender as Connection), (sender as Connection).Builder, e);
		#endregion

		/// <summary>
		/// Only an ErrorCodeResponse ends the wait. Curve, hardware-config and channel-settings
		/// responses are added to the collection and return false, so collecting continues. Without
		/// a CfmInstructionCollection this handler returns false at once.
		/// </summary>
		public static readonly PredicateEventHandler<ResponseEventArgs> ResetDefaultHandler = (sender, e) =>
		{
			var iResponse = e.Object as IResponse;
			var results = e.Instruction as CfmInstructionCollection;
			if (results == null) return false;

			if (iResponse != null)
			{
				if (iResponse is ErrorCodeResponse)
				{
					results.Add(iResponse);
					return true;
				}

				if (iResponse is ICurveResponse)
					results.Add(iResponse);

				if (iResponse is HardwareConfigResponse)
					results.Add(iResponse);

				if (iResponse is ChannelSettingsResponse)
					results.Add(iResponse);
			}
			return false;
		};
		#endregion

		#region Static readonly CommHandlers
		/// <summary>
		/// Each handler below tries to cast the response to one type. A response of another type
		/// casts to null, so AreEqual returns false and the instruction keeps waiting.
		/// </summary>
		public static readonly PredicateEventHandler<ResponseEventArgs> AnyResponseExpected = (sender, e) =>
			AreEqual(e.Object as IResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> CalibrationExpected = (sender, e) =>
			AreEqual(e.Object as CalibrationSettingsResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> ProfileNameExpected = (sender, e) =>
			AreEqual(e.Object as ProfileNameResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> ProfileInfoExpected = (sender, e) =>
			AreEqual(e.Object as ProfileInfoResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> ModeExpected = (sender, e) =>
			AreEqual(e.Object as ModeResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> ErrorCodeExpected = (sender, e) =>
			AreEqual(e.Object as ErrorCodeResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> ValidationModeExpected = (sender, e) =>
			AreEqual(e.Object as ValidationModeResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> IdExpected = (sender, e) =>
			AreEqual(e.Object as IdResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> DeviceSettingsExpected = (sender, e) =>
			AreEqual(e.Object as DeviceSettingsResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> HardwareSettingsExpected = (sender, e) =>
			AreEqual(e.Object as HardwareConfigResponse, ref e);

		public static PredicateEventHandler<ResponseEventArgs> ChannelSettingsExpected = (sender, e)=>
			AreEqual(e.Object as ChannelSettingsResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> EitherCurveExpected = (sender, e) =>
			AreEqual(e.Object as ICurveResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> InterfaceInfoExpected = (sender, e) =>
			AreEqual(e.Object as InterfaceInfoResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> IoStatusExpected = (sender, e) =>
			AreEqual(e.Object as IoStatusResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> RealtimeInfoExpected = (sender, e) =>
			AreEqual(e.Object as RealtimeInfoResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> RealtimeDataExpected = (sender, e) =>
			AreEqual(e.Object as RealtimePacketResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> DeviceInfoExpected = (sender, e) =>
			AreEqual(e.Object as DeviceInfoResponse, ref e);

		public static readonly PredicateEventHandler<ResponseEventArgs> ReadProfileHandler = (sender, e) => {
			var r = e.Object as IResponse;
			var i = e.Instruction as CfmInstructionCollection;
			if(r is ProfileNameResponse)
				i.Add(r);
			if(r is ProfileConfigResponse)
				i.Add(r);
			// This counts every item in the collection, so two responses of the same kind also end
			// the wait.
			return i != null && i.Count >= 2;
		};

		/// <summary>
		/// Tag holds the requested input number as a boxed int on entry. On a match it is replaced
		/// by the response itself, which is how the caller receives the result.
		/// </summary>
		public static readonly PredicateEventHandler<ResponseEventArgs> InputSettingsExpectedHandler = (sender, e) => {
			var r = e.Object as InputSettingsResponse;
			if(r != null && r.Settings.Number == (int)e.Instruction.Tag) {
				e.Instruction.Tag = r;
				return true;			
			}
			return false;
		};

		public static readonly PredicateEventHandler<ResponseEventArgs> OutputSettingsExpectedHandler = (sender, e) => {
			var r = e.Object as OutputSettingsResponse;
			if(r != null && r.Settings.Number == (int)e.Instruction.Tag) {
				e.Instruction.Tag = r;
				return true;			
			}
			return false;
		};
		#endregion
		#region Public static Fields
		/// <summary>
		/// Shared by all connections. When true, frames are parsed without their checksum being
		/// verified.
		/// </summary>
		public static bool IgnoreChecksum = false;
		#endregion

		#region Events
		public static event TypedEventHandler<IResponse> ResponseParsed;
		public static event TypedEventHandler<Instruction> InstructionSent;
		#endregion

		#region Internal static Methods
		internal static bool Process(Connection c, Instruction i, out ProcessError pe) {
			pe = ProcessError.Nothing;
			if(c == null || c.Connected == false)
				return false;
			// The loop makes at most three attempts. InstructionSent fires after every attempt,
			// failed ones included, and pe is left holding the error from the last attempt.
			for(Int32 index = 1; index <= 3; ++index) {
				pe = c.Process(i);
				if(InstructionSent != null)
					InstructionSent(c, i);
				if(pe == ProcessError.Nothing) {
					return true;
				}
			}
			return false;
		}

		internal static bool Process(Connection c, Instruction i) {
			ProcessError pe;
			return Process(c, i, out pe);
		}
		#endregion

		#region Private static Methods
		private static void WrongChecksum(byte[] data) {
			foreach(var b in data) {
				;
			}
		}

		/// <summary>
		/// Because this is an iterator, its body runs only as the returned sequence is enumerated.
		/// Parsing, removal and the ResponseParsed event happen step by step as each response is
		/// yielded.
		/// </summary>
		public static IEnumerable FindResponses(Connection connection, ByteBuilder builder, BufferEventArgs e) {
			IResponse response;
			builder.Append(e.Bytes, e.Offset, e.Count);

			while(builder.Length > 0) {
				var beginSize = builder.Length;
				switch(builder[0]) {
					case (byte)Commands.Binary : {
						// Fewer than four bytes cannot yet hold the lead byte and length field.
						// Breaking here leaves the length unchanged, which ends the loop until
						// more data arrives.
						if(builder.Length <= 3)
							break;
						int length = BinaryResponse.ParseUInt16(builder.ToBytes(1, 2), 0);
						// A zero length cannot frame anything, so the lead byte is dropped and
						// scanning resumes from the next byte.
						if(length == 0) {
							builder.Remove(0, 1);
							break;
						}
						// The length covers the whole frame from index 0. For example, with 10
						// bytes buffered and length 6, the first 6 bytes are cut off and parsed
						// and 4 remain. A length larger than the buffer removes nothing and waits
						// for more data.
						if(length > 0 && length <= builder.Length) {
							var parsed = Remove(builder, 0, length);
							if(IgnoreChecksum == false && !Connection.DefaultBinaryChecksum(parsed)) {
								WrongChecksum(parsed);
							}
							else {
								response = ResponseParser.Curve(parsed);
								if(response != null) {
									ResponseParsedEventThrower(connection, response);
									yield return response;
								}
							}
						}
						// A length over 8192 discards the whole buffer.
						if(length > 8192) {
							builder.Remove(0, builder.Length);
							break;
						}
						break;
					}//end of binary
					case (byte)Controls.STX :
					case (byte)Commands.Text : {
						var etx = FindEtxIndex(builder, (byte)Controls.ETX);
						if(etx > -1) {
							// The frame runs from the start up to the first ETX, including it. On
							// a bad checksum the frame has already been removed, so it is dropped
							// rather than retried.
							var parsed = Remove(builder, 0, etx + 1);
							if(IgnoreChecksum == false && !Connection.DefaultTextChecksum(parsed)) {
								WrongChecksum(parsed);
								break;
							}
							response = ResponseParser.AutoParse(parsed);
							if(response != null) {
								ResponseParsedEventThrower(connection, response);
								yield return response;
							}
						}
						break;
					}//end of text
					// To resynchronise, the scan looks first for a curve command, then for a
					// regular command, then for a text-led curve command. If none is found,
					// everything is discarded. A match at index 0 removes nothing.
					default: {
						var index = FindCurveCmdIndex(builder, (byte)Controls.STX);
						if(index < 0) {
							if((index = FindCmdIndex(builder)) < 0)
								if((index = FindCurveCmdIndex(builder, (byte)Commands.Text)) < 0)
									index = builder.Length;
						}
						if(index > 0)
							builder.Remove(0, index);
						break;
					}//end of default
				}
				// When a pass consumes no bytes the loop stops, so an incomplete frame waits for
				// the next chunk instead of spinning forever.
				if (beginSize == builder.Length)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Copies the range out before deleting it from the builder.
		/// </summary>
		private static Byte[] Remove(ByteBuilder bb, Int32 index, Int32 length) {
			Byte[] data = bb.ToBytes(index, length);
			bb.Remove(index, length);
			return data;
		}

		private static void ResponseParsedEventThrower(Connection c, IResponse r) {
			if(ResponseParsed != null)
				ResponseParsed(c, r);
		}

		// returns -1 for no index of ETX
		private static int FindEtxIndex(ByteBuilder bb, Byte b) {
			int length = bb.Length;
			for(int index = 0; index < length; ++index) {
				if(bb[index] == b)
					return index;
			}
			return -1;
		}

		// returns -1 for no index of char pair
		private static int FindCharPairIndex(ByteBuilder bb, char b1, char b2) {
			// The scan stops one byte short of the end, so the last byte can only be the second
			// byte of a pair.
			int length = bb.Length - 1;
			for(int index = 0; index < length; ++index) {
				if(bb[index] == b1 && bb[index + 1] == b2)
					return index;
			}
			return -1;
		}

		// returns -1 for no STX command pair
		private static int FindCurveCmdIndex(ByteBuilder bb, byte stx) {
			// The scan starts at 3 so that index - 3 is always in range. For example, with STX at
			// 1 and 'C','R' at 4 and 5, the match at index 4 returns 1, the frame start.
			int length = bb.Length - 1;
			for(int index = 3; index < length; ++index) {
				if(bb[index] == 'C' && (bb[index + 1] == 'R' || bb[index + 1] == 'L') && bb[index - 3] == stx)
						return (index - 3);
			}
			return -1;
		}

		// return -1 for pair is not in regular command magnitude pair range
		private static int FindCmdIndex(ByteBuilder bb) {
			int length = bb.Length - 2;
			for(int index = 0; index < length; ++index) {
				// Matches 0x02 followed by two uppercase ASCII letters, codes 65 to 90.
				if(bb[index] == 0x02 && (bb[index + 1] > 64 && bb[index + 1] < 91) && (bb[index + 2] > 64 && bb[index + 2] < 91))
					return index;
			}
			return -1;
		}

		/// <summary>
		/// On a successful cast, the response is stored in the instruction's Tag for the waiting
		/// caller.
		/// </summary>
		private static bool AreEqual<T>(T casted, ref ResponseEventArgs e) where T : class, IResponse {
			if(casted != null) {
				e.Instruction.Tag = casted;
				return true;
			}
			return false;
		}

		#endregion
	}
}
