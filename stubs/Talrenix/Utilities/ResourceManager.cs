// Stand-in for the maker's Talrenix.Utilities library: the string table. Texts are read from
// plain files "<baseName>.<language>.txt", one "key=text" per line; a missing key gives the key
// back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Talrenix.Utilities
{
    public class ResourceManager
    {
        private static ResourceManager _singleton;
        private static CultureInfo _culture = CultureInfo.GetCultureInfo("en");

        private readonly string _baseName;
        private readonly Dictionary<string, Dictionary<string, string>> _tables = new Dictionary<string, Dictionary<string, string>>();

        /// <param name="baseName">Path of the files without ".language.txt", e.g. "Strings/ForceView".</param>
        public ResourceManager(string baseName)
        {
            _baseName = baseName;
            if (_singleton == null)
                _singleton = this;
        }

        /// <summary>The first string table made.</summary>
        public static ResourceManager Singleton
        {
            get { return _singleton; }
        }

        /// <summary>The language the windows are shown in.</summary>
        public static CultureInfo CultureInfo
        {
            get { return _culture; }
            set { _culture = value; }
        }

        public string GetString(string name)
        {
            return GetString(name, _culture);
        }

        /// <summary>The text in the culture's language, else in English, else the key itself.</summary>
        public string GetString(string name, CultureInfo culture)
        {
            string text;
            if (Table((culture ?? _culture).TwoLetterISOLanguageName).TryGetValue(name, out text) || Table("en").TryGetValue(name, out text))
                return text;
            return name;
        }

        /// <summary>The languages that have a file of texts.</summary>
        public string[] GetLanguages()
        {
            string prefix = Path.GetFileName(_baseName) + ".";
            return Directory.GetFiles(Path.GetDirectoryName(_baseName), prefix + "*.txt")
                .Select(f => Path.GetFileNameWithoutExtension(f).Substring(prefix.Length)).ToArray();
        }

        private Dictionary<string, string> Table(string language)
        {
            lock (_tables)
            {
                Dictionary<string, string> table;
                if (!_tables.TryGetValue(language, out table))
                {
                    table = new Dictionary<string, string>();
                    string path = _baseName + "." + language + ".txt";
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0 && !line.StartsWith("#"))
                                table[line.Substring(0, split).Trim()] = line.Substring(split + 1);
                        }
                    }
                    _tables.Add(language, table);
                }
                return table;
            }
        }
    }
}
