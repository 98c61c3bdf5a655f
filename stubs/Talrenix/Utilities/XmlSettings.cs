// Stand-in for the maker's Talrenix.Utilities library: a device's settings file, the public
// read/write properties of the runtime type saved with XmlSerializer, and its auto-connect record.
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Talrenix.Utilities
{
    public abstract class XmlSettings
    {
        protected XmlSettings()
        {
        }

        protected XmlSettings(int id)
        {
            Id = id;
        }

        public int Id { get; set; }

        /// <summary>How the device was last connected; read at startup to connect it again.</summary>
        public AutoConnect AC { get; set; } = new AutoConnect();

        protected abstract void SetPaths(out string directoryPath, out string filePath);

        /// <summary>Reads the file over the current values; a missing or unreadable file keeps them.</summary>
        public virtual void Reload()
        {
            string directoryPath, filePath;
            SetPaths(out directoryPath, out filePath);
            if (!File.Exists(filePath))
                return;
            object loaded;
            try
            {
                using (var stream = File.OpenRead(filePath))
                    loaded = new XmlSerializer(GetType()).Deserialize(stream);
            }
            catch (System.InvalidOperationException)
            {
                return;
            }
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    p.SetValue(this, p.GetValue(loaded));
        }

        public virtual void Save()
        {
            string directoryPath, filePath;
            SetPaths(out directoryPath, out filePath);
            Directory.CreateDirectory(directoryPath);
            using (var stream = File.Create(filePath))
                new XmlSerializer(GetType()).Serialize(stream, this);
        }
    }

    /// <summary>
    /// The connection a device model opened last, in plain values: Type is the name of the
    /// connection type, Baud the serial or USB baud rate.
    /// </summary>
    public class AutoConnect
    {
        public bool Enabled;
        public string Type;
        public string Address;
        public int Port;
        public string ComPort;
        public int Baud;
        public string UsbSerial;
    }
}
