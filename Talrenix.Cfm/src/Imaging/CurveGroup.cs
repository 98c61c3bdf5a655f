using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;

namespace Talrenix.Cfm.Imaging
{
	/// <summary>
	/// Represents a group of stored curves for overlaying.
	/// </summary>
	[Serializable]
	public class CurveGroup
	{
		/// <summary>
		/// Serializes a set of curve groups.
		/// </summary>
		/// <param name="set">The set of CurveGroups to serialize.</param>
		/// <param name="path">The path of the file to create.</param>
		public static void Serialize(IEnumerable<CurveGroup> set, string path)
		{
			// FileMode.Create overwrites an existing file.
			using (FileStream stream = new FileStream(path, FileMode.Create))
			{
				// The runtime type of set is what gets written. Only an array or List of
				// CurveGroup passes the binder when loading.
				_binFormatter.Serialize(stream, set);
				stream.Flush();
			}
		}

		/// <summary>
		/// Deserializes a set of curve groups from the specified file.
		/// </summary>
		/// <param name="path">The path of the file to load from.</param>
		public static IEnumerable<CurveGroup> Deserialize(string path)
		{
			using (FileStream stream = new FileStream(path, FileMode.Open))
			{
				object list = _binFormatter.Deserialize(stream);
				stream.Close();
				// Returns null when the file holds an object that is not a CurveGroup sequence.
				return list as IEnumerable<CurveGroup>;
			}
		}

		/// <summary>
		/// Shared binder, so both loading and saving go through the same type filter.
		/// </summary>
		private static readonly BinaryFormatter _binFormatter = new BinaryFormatter { Binder = new CurveGroupBinder() };

		/// <summary>
		/// Restricts deserialization to the types a curve group file may contain.
		/// </summary>
		private sealed class CurveGroupBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Asking for null instead of an exception sends unknown types to the same
				// SerializationException as disallowed ones.
				Type t = Type.GetType(typeName + ", " + assemblyName, false);
				if (t == null || !IsAllowed(t))
				{
					throw new SerializationException("Unexpected type in curve group file: " + typeName);
				}
				return t;
			}

			private static bool IsAllowed(Type t)
			{
				if (t.IsArray)
				{
					// Arrays, including nested ones, are judged by their element type.
					return IsAllowed(t.GetElementType());
				}
				if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Color) || t == typeof(CurveGroup))
				{
					return true;
				}
				if (t.IsGenericType)
				{
					Type def = t.GetGenericTypeDefinition();
					// Only these generic shapes are accepted, and their type argument is checked
					// in turn. Any other generic type is refused.
					if (def == typeof(List<>) || def == typeof(IList<>) || def == typeof(IEnumerable<>))
					{
						return IsAllowed(t.GetGenericArguments()[0]);
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Gets the maximum height of all the curves in the group (in pixels).
		/// </summary>
		public int MaxHeight
		{
			get { return _maxheight; }
		}

		/// <summary>
		/// Gets the list of curves in the group.
		/// </summary>
		public List<IList<int>> Curves
		{
			get { return _curves; }
		}

		/// <summary>
		/// Gets the color of the group.
		/// </summary>
		public Color Color
		{
			get { return _c; }
		}

		/// <summary>
		/// Gets or sets the width (in pixels) used to draw the group.
		/// </summary>
		public int PenWidth
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// Gets or sets the description of the group.
		/// </summary>
		public string Description
		{
			get { return _s; }
			set { _s = value; }
		}

		private Color _c;
		/// <summary>
		/// Starts at 1 and Clear resets it to 1, so MaxHeight is never below 1, even for an empty
		/// group.
		/// </summary>
		private int _maxheight = 1;
		private readonly List<IList<int>> _curves = new List<IList<int>>();
		private int _width = 1;
		private string _s = "";

		/// <summary>
		/// Initializes a new CurveGroup
		/// </summary>
		/// <param name="c">The color of the group.</param>
		public CurveGroup(Color c)
		{
			_c = c;
		}

		/// <summary>
		/// Clears the current group of all curves.
		/// </summary>
		public void Clear()
		{
			_curves.Clear();
			_maxheight = 1;
		}

		/// <summary>
		/// Parses and adds a new curve to the list.
		/// </summary>
		/// <param name="curve">The curve to add.</param>
		/// <param name="maxheight">The maximum pixel height of the curve (for graphing).</param>
		public void Parse(IList<int> curve, int maxheight)
		{
			// The list is stored as given, not copied. MaxHeight only grows; a smaller maxheight
			// leaves it unchanged.
			_curves.Add(curve);
			if (maxheight > _maxheight)
			{
				_maxheight = maxheight;
			}
		}
	}
}
