/*
 * Base for settings held as a fixed-width string of hex digits and '0'/'1' flags in a
 * StringBuilder that subclasses index by position. The Set overloads write a field and raise the
 * modified flag only when a character actually changes; ResetModified clears it. ToString returns
 * the buffer as is, and Equals compares public instance properties of both objects through
 * reflection.
 */
using System;
using System.Text;
using Talrenix.Communications;
using System.Reflection;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for Settings.
    /// </summary>
    public abstract class Settings : ISettings
    {
        protected StringBuilder data;
        bool _modified = false;
        SettingsType _type;
        IResponse _response;

        abstract public void SetDefault();

        public bool Modified { get { return _modified; } }
        public void ResetModified() { _modified = false; }

        public SettingsType GetSettingsType()
        {
            return _type;
        }

        public IResponse Response { get { return _response; } }

        protected Settings(int length, IResponse response, SettingsType type)
        {
            _response = response;
            _type = type;
            this.data = new StringBuilder(length);
            // Append(int) adds the digit character, so a new buffer holds length '0' characters:
            // 33 zeros for a length of 33.
            for (int i = 0; i < length; i++)
                this.data.Append(0);
        }

        protected Settings(string data, IResponse response, SettingsType type)
        {
            this.data = new StringBuilder(data);
            _response = response;
            _type = type;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Properties that throw on read, or are null on either side, are skipped; any non-null
        /// pair that differs makes the result false.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertyInfo[] props = ReflectionCache.GetPublicInstanceProperties(obj.GetType());
            foreach (PropertyInfo pi in props)
            {
                try
                {
                    object a = pi.GetValue(this, null);
                    object b = pi.GetValue(obj, null);
                    if (a != null && b != null && !a.Equals(b))
                        return false;
                }
                catch { }
            }

            return true;
        }

        public override string ToString()
        {
            return data.ToString();
        }

        protected void Set(string hex, int index, int count)
        {
            // Pads to count digits, then keeps only the last count: "1234" into two places becomes
            // "34", and "5" into four becomes "0005".
            string data = hex.PadLeft(count, '0');
            string sub = data.Substring(data.Length - count);
            for (int i = 0; i < count; i++)
            {
                if (this.data[index + i] != sub[i])
                {
                    this.data[index + i] = sub[i];
                    _modified = true;
                }
            }
        }

        protected void Set(bool value, int index)
        {
            char cvalue = value ? '1' : '0';
            if (this.data[index] != cvalue)
            {
                this.data[index] = cvalue;
                _modified = true;
            }
        }
    }
}
