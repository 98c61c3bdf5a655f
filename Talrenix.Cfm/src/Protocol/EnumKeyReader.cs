using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
  /// <summary>
  /// A static class that returns strings from key-annotated enumerable 
  /// types. 
  /// </summary>
  /// <remarks>
  /// Annotation of string in an enum type indicates that the
  /// string should be first run through the resource manager hooked
  /// up in the Library's CfmOps class.
  /// </remarks>
  public static class EnumKeyReader
  {
    #region Private methods
    /// <summary>
    /// Stores the key attributes already found for enum values.
    /// </summary>
    private static readonly Dictionary<Enum,KeyAttribute> _cache = new Dictionary<Enum,KeyAttribute>();

    /// <summary>
    /// The resource string for the first key of the enum field.
    /// </summary>
    /// <param name="value">The enum type.</param>
    /// <returns><c>string</c></returns>
    static private string ValueOf(Enum value)
    {
      // An empty string, never null, comes back when the value has no KeyAttribute, so the combo
      // box shows a blank entry rather than the enum's own name.
      string valuekey = KeyOf(value);

      if (!String.IsNullOrEmpty(valuekey))
      {
        // Only the first key is looked up. For a combined flags value, its other keys are ignored
        // here.
        return CfmOps.RM.GetString(valuekey);
      }

      return string.Empty;
    }

    /// <summary>
    /// Return the first enum field value.
    /// </summary>
    /// <param name="value">Enum type.</param>
    /// <remarks>This is used to return the combo box text for the enum.</remarks>
    /// <returns>String that represents the enum type.</returns>
    static private string KeyOf(Enum value)
    {
      // KeysOf is lazy, so returning inside the loop stops the enumeration after the first
      // KeyAttribute is found.
      foreach (string key in KeysOf(value))
      {
        // Return the first one, there should always be one.
        return key;
      }

      // Null here means no field of the value carries a KeyAttribute. ValueOf turns that into an
      // empty string.
      return null;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// The string values of each of the field keys.
    /// </summary>
    /// <param name="value">Enum type.</param>
    /// <remarks>This IEnumerable returns the key values converted from the
    /// application resource manager.</remarks>
    /// <returns>String that represents the enum type.</returns>
    public static IEnumerable<string> ValuesOf(Enum value)
    {
      // Go through each field.
      foreach(var key in KeysOf(value))
      {
        // Return the resource key string converted here rather
        // than give back a list of them to parse through.
        yield return CfmOps.RM.GetString(key);
      }
    }

    /// <summary>
    /// The keys as strings from the enum's field.
    /// </summary>
    /// <param name="value">Enum type.</param>
    /// <remarks>This IEnumerable returns the keys as strings.</remarks>
    /// <returns>String that represents the enum type.</returns>
    public static IEnumerable<string> KeysOf(Enum value)
    {
      // Get the underlying type of the enum.
      Type type = value.GetType();

      // Potentially many fields in the enum.
      string[] fields = value.ToString().Split(',');

      // Go through each of them.
      foreach (string field in fields)
      {
        // Get the field's info.
        var fieldInfo = type.GetField(field.Trim());

        // Only bother if there's info...
        if (fieldInfo != null)
        {
          // Get its attributes.
          object[] attributes = fieldInfo.GetCustomAttributes(false);

          // Go through each of them.
          foreach (var attribute in attributes)
          {
            // Only look at KeyAttribute annotations.
            var key = attribute as KeyAttribute;

            // If it's not a KeyAttribute, move right along.
            if (key == null)
            {
              // Other attributes on the field are skipped without error. A field with two
              // KeyAttributes yields both keys, in reflection order.
              continue;
            }

            // Save it in the cache.
            _cache[value] = key;

            // Finally return the key as a string.
            yield return key.ToString();
          }
        }
      }// Go through the fields.
    }

    /// <summary>
    /// Adds the enum type to the combo box.
    /// </summary>
    /// <param name="cbo">The <see cref="ComboBox"/> in question.</param>
    /// <param name="enumType">The enum <see cref="Type"/> to be added.</param>
    /// <remarks>Enum must have the <see cref="KeyAttribute"/> annotations.</remarks>
    public static void AddComboEnumItems(ComboBox cbo, Type enumType)
    {
      // Make sure the Format event is set up.
      ModifyStringDisplay(cbo);

      // Clear everything.
      cbo.Items.Clear();

      // Go through the enum fields.
      foreach (var fi in ReflectionCache.GetEnumFields(enumType))
      {
        // Add them to the combo box.
        cbo.Items.Add(fi.GetValue(null));
      }
    }
    #endregion

    #region .NET ComboBox methods

    /// <summary>
    /// Modify the format string for the combo box.
    /// </summary>
    /// <param name="cb">The <see cref="ComboBox"/> to add the event.</param>
    public static void ModifyStringDisplay(ComboBox cb)
    {
      // Add a Format event.
      cb.Format += FormatComboBox;
    }

    /// <summary>
    /// Enumerate through the combo, converting enum values to their resource
    /// string counterparts.
    /// </summary>
    /// <param name="sender">Object that fired the event.</param>
    /// <param name="e">The list control's event arguments.</param>
    private static void FormatComboBox(object sender, ListControlConvertEventArgs e)
    {
      // ListItem is cast with "as", so a non-enum item becomes null. Its key lookup would then
      // fail on value.GetType() in KeysOf.
      e.Value = ValueOf(e.ListItem as Enum);
    }
    #endregion
  }/* EnumKeyReader Class */
}/* Talrenix.Cfm.Protocol Namespace */
