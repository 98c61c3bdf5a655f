using Talrenix.Communications;

namespace Talrenix.Cfm.Protocol
{
	/// <summary>
	/// Builds one framed message: STX, then id and command in an order set by the protocol style,
	/// then data, a checksum character and a carriage return.
	/// </summary>
	public class CommandStructure
	{
		public string Command { get { return _command; } }
		public string DeviceId { get { return _id; } }
		public string Data { get { return _data; } }
		public string Message { get { return _message; } }

		string _message = "";
		string _command;
		string _id;
		string _data;

		public CommandStructure(string command, ProtocolStyle style, string data)
		{
			_command = command;
			// The style's integer value indexes the id table, so the enum order and the table
			// order must match.
			_id = InstructionGenerator.ProtocolIds[(int)style];
			_data = data;

			// Protocol
			_message += ((char)2).ToString();		// insert <stx>
													// take into account protocol style
			if (style == ProtocolStyle.Network)
				_message += _id + _command;			// insert Id followed by command
			else if (style == ProtocolStyle.Serial)
				_message += _command + _id;			// insert command followed by Id
			_message += _data;							// append with command bytes
			// The checksum covers everything appended so far, including STX, so it must be
			// computed after the data and before the trailing CR.
			_message += ((char)Instruction.GetChecksum(_message)).ToString();		// append with checksum
			_message += "\r";										// insert <\r>
		}
	}
}
