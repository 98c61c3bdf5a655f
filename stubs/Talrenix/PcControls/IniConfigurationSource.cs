// Stand-in for the maker's Talrenix.PcControls library: an INI file of one section of text
// values.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Talrenix.PcControls
{
    public abstract class IniConfigurationSource
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private string _section;

        public IniConfigurationSource(string path)
        {
            _path = path;
        }

        /// <summary>The section name of a file that has none yet.</summary>
        protected abstract string GetNewConfigurationName();

        public string this[string key]
        {
            get
            {
                string value;
                _values.TryGetValue(key, out value);
                return value;
            }
            set { _values[key] = value; }
        }

        /// <summary>Reads the file again; a missing file leaves no keys.</summary>
        public virtual void Reload()
        {
            _values.Clear();
            if (!File.Exists(_path))
                return;
            foreach (string line in File.ReadAllLines(_path))
            {
                string text = line.Trim();
                int split = text.IndexOf('=');
                if (text.StartsWith("[") && text.EndsWith("]"))
                    _section = text.Substring(1, text.Length - 2);
                else if (split > 0 && !text.StartsWith(";"))
                    _values[text.Substring(0, split).Trim()] = text.Substring(split + 1).Trim();
            }
        }

        public string[] GetKeys()
        {
            return _values.Keys.ToArray();
        }

        public void Save()
        {
            var lines = new List<string> { "[" + (_section ?? GetNewConfigurationName()) + "]" };
            foreach (var pair in _values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(_path, lines);
        }
    }
}
