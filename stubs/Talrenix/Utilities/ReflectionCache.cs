// Stand-in for the maker's Talrenix.Utilities library: cached reflection, and the binding of a
// controller's fields to the designer fields of the control it drives.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Talrenix.Utilities
{
    public static class ReflectionCache
    {
        private const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> _enumFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> _privateFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, PropertyInfo[]> _properties = new Dictionary<Type, PropertyInfo[]>();
        private static readonly Dictionary<Type, Dictionary<string, FieldInfo>> _allFields = new Dictionary<Type, Dictionary<string, FieldInfo>>();

        /// <summary>The members of an enum in declaration order.</summary>
        public static FieldInfo[] GetEnumFields(Type enumType)
        {
            return Cached(_enumFields, enumType, t => t.GetFields(BindingFlags.Public | BindingFlags.Static));
        }

        /// <summary>Non-public instance fields, inherited protected ones included.</summary>
        public static FieldInfo[] GetPrivateInstanceFields(Type type)
        {
            return Cached(_privateFields, type, t => t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance));
        }

        public static PropertyInfo[] GetPublicInstanceProperties(Type type)
        {
            return Cached(_properties, type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance));
        }

        /// <summary>
        /// Sets each field of target to the field of the same name held by parent (any access,
        /// base types up to the Windows Forms ones included), or else to the child control of that name. Fields without a
        /// match, or whose type does not fit, keep their value.
        /// </summary>
        public static void SetFields(object target, Control parent)
        {
            if (target == null || parent == null)
                return;
            var source = AllFields(parent.GetType());
            foreach (var field in AllFields(target.GetType()).Values)
            {
                object value = null;
                FieldInfo match;
                if (source.TryGetValue(field.Name, out match))
                    value = match.GetValue(parent);
                if (value == null)
                {
                    Control[] found = parent.Controls.Find(field.Name, true);
                    if (found.Length > 0)
                        value = found[0];
                }
                if (value != null && field.FieldType.IsInstanceOfType(value) && !field.IsInitOnly)
                    field.SetValue(target, value);
            }
        }

        private static Dictionary<string, FieldInfo> AllFields(Type type)
        {
            lock (_allFields)
            {
                Dictionary<string, FieldInfo> fields;
                if (!_allFields.TryGetValue(type, out fields))
                {
                    fields = new Dictionary<string, FieldInfo>();
                    for (Type t = type; t != null && t.Assembly != typeof(Control).Assembly && t != typeof(object); t = t.BaseType)
                        foreach (var f in t.GetFields(AnyInstance))
                            if (!fields.ContainsKey(f.Name))
                                fields.Add(f.Name, f);
                    _allFields.Add(type, fields);
                }
                return fields;
            }
        }

        private static T[] Cached<T>(Dictionary<Type, T[]> cache, Type type, Func<Type, T[]> read)
        {
            lock (cache)
            {
                T[] values;
                if (!cache.TryGetValue(type, out values))
                {
                    values = read(type);
                    cache.Add(type, values);
                }
                return values;
            }
        }
    }
}
