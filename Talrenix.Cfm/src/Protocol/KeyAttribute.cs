using System;

namespace Talrenix.Cfm.Protocol
{
	/// <summary>
	/// Attribute carrying a single key string, which ToString returns.
	/// </summary>
	public sealed class KeyAttribute : Attribute
	{
		// This is a positional argument
		private string _s;
		public override string ToString()
		{
			return _s;
		}
		public KeyAttribute(string key)
		{
			this._s=key;
		}
	}
}
