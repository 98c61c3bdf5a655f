// Stand-in for the maker's Talrenix.Utilities library: a settings file holding the public instance
// fields of the runtime type as XML elements, each value as text.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Talrenix.Utilities
{
    public class XmlSettingsFile
    {
        private readonly string _path;

        /// <summary>Loads the file at once; fields it lacks keep their initial values.</summary>
        public XmlSettingsFile(string path)
        {
            _path = path;
            Reload();
        }

        /// <summary>Parses a value of a field type that is neither a string, an enum nor IConvertible.</summary>
        protected virtual object ParseUnknownType(string value, Type type)
        {
            throw new ArgumentException("Type not supported");
        }

        public void Reload()
        {
            if (!File.Exists(_path))
                return;
            var doc = new XmlDocument();
            try
            {
                doc.Load(_path);
            }
            catch (XmlException)
            {
                return;
            }
            foreach (FieldInfo field in Fields())
            {
                XmlNode node = doc.DocumentElement[field.Name];
                if (node == null)
                    continue;
                try
                {
                    field.SetValue(this, Parse(node.InnerText, field.FieldType));
                }
                catch (Exception)
                {
                }
            }
        }

        public void Save()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Settings"));
            foreach (FieldInfo field in Fields())
                doc.DocumentElement.AppendChild(doc.CreateElement(field.Name)).InnerText = Convert.ToString(field.GetValue(this), CultureInfo.InvariantCulture);
            doc.Save(_path);
        }

        private object Parse(string value, Type type)
        {
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return ParseUnknownType(value, type);
        }

        private FieldInfo[] Fields()
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        }
    }
}
