/*
 * Turns response objects into flat name-to-text dictionaries by reading their public properties
 * through reflection, and maps some of those names to column headings for a readable export. The
 * public Extract overloads choose which properties to read, and the private Extract walks them. It
 * leaves out names declared on TextResponse and BinaryResponse when asked, flattens a Settings
 * object's properties into the same dictionary and expands a ushort[] Data value into numbered
 * entries. Getters that throw are skipped rather than failing the whole extraction, and
 * ConvertName uses a log entry for unit text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Talrenix.Cfm.Library;
using Talrenix.Communications;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
    public static class Reflector
    {
        /// <summary>
        /// Extract given response curve value as list. The order corresponds to the Reflector extract list.
        /// </summary>
        /// <param name="curve">The object with curve.</param>
        /// <param name="logdata">
        /// The flag to include additional info into log item. It contains this info if the 
        /// extracted from the log file.
        /// </param>
        /// <returns>The list with strings.</returns>
        public static Dictionary<string, string> Extract(ICurveResponse curve, bool logdata)
        {
            // Looked up on the runtime type; in the log path only its name is used, to match
            // against the interface properties.
            PropertyInfo pinfoData = curve.GetType().GetProperty("Data");

            // With logdata, every public property that ICurveResponse declares is read except
            // Data, so log items carry summary values without one entry per sample. Without it,
            // only Data is read and expanded into Data0, Data1 and so on.
            if (logdata)
            {
                // the Data property is removed from the list
                var response = new ReadOnlyCollection<PropertyInfo>(
                    ReflectionCache.GetPublicInstanceProperties(typeof(ICurveResponse)));

                var props = new List<PropertyInfo>(response);
                PropertyInfo toRemove = null;
                // Matching is by name because the interface PropertyInfo and the runtime-type
                // PropertyInfo are different objects. If no name matches, toRemove stays null and
                // Remove finds nothing.
                foreach (var prop in props)
                {
                    if (string.Equals(prop.Name, pinfoData.Name))
                    {
                        toRemove = prop;
                    }
                }

                props.Remove(toRemove);

                // ignorebase is true on both paths, so names declared on TextResponse and
                // BinaryResponse are dropped as well.
                return Extract(props, curve, true);
            }
            else
            {
                return Extract(new PropertyInfo[] { pinfoData }, curve, true);
            }            
        }

        /// <summary>
        /// Extract given response value as list. The order corresponds to the Reflector extract list.
        /// </summary>
        /// <param name="iresponse">The object.</param>
        /// <returns>The list with strings.</returns>
        public static Dictionary<string, string> Extract(IResponse iresponse, bool ignorebase)
        {
            // Properties come from the runtime type, so members added by a derived response class
            // are included.
            var response = iresponse.GetType();
            var props = new ReadOnlyCollection<PropertyInfo>(ReflectionCache.GetPublicInstanceProperties(response));
            return Extract(props, iresponse, ignorebase);
        }

        private static Dictionary<string, string> Extract(IList<PropertyInfo> props, IResponse iresponse, bool ignorebase)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();

            List<string> basepropnames = null;
            if (ignorebase)
            {
                // remove base properties
                var props1 = new List<PropertyInfo>();
                // Names from both base classes are merged, and the Contains check lists a name the
                // two share only once.
                props1.AddRange(ReflectionCache.GetPublicInstanceProperties(typeof(TextResponse)));
                props1.AddRange(ReflectionCache.GetPublicInstanceProperties(typeof(BinaryResponse)));

                basepropnames = new List<string>();
                foreach (var item in props1)
                {
                    if (!basepropnames.Contains(item.Name))
                    {
                        basepropnames.Add(item.Name);
                    }
                }
            }

            // extract data from all public properties
            foreach (var prop in props)
            {
                // Filtering is by name only, so a derived property that reuses a base-class name
                // is dropped too.
                if ((basepropnames == null) || !basepropnames.Contains(prop.Name))
                {              
                    // "MessageData" is skipped 
                    // because it makes a copy of data for BinaryResponse
                    if (prop.Name == "MessageData")
                    {
                        continue;
                    }

                    // special name processing
                    switch (prop.Name)
                    {
                        // get settings
                        case "Settings":
                            {
                                // The settings object's properties go into the same dictionary
                                // under their own names with no prefix; a settings property and a
                                // response property with the same name share one key, and the one
                                // written later wins.
                                var setting = prop.GetValue(iresponse, null);
                                if (setting != null)
                                {
                                    ExtractSettings(ref list, setting);
                                }

                                continue;
                            }

                        // expand raw data values
                        case "Data":
                            {
                                object val;
                                try
                                {
                                    // A throwing getter is treated like a null value, which adds
                                    // no entries.
                                    val = prop.GetValue(iresponse, null);
                                }
                                catch (System.Exception)
                                {
                                    val = null;
                                }

                                // Only an exact ushort[] is expanded: { 12, 40 } gives Data0 =
                                // "12" and Data1 = "40". Any other type adds nothing.
                                if ((val != null) && (val.GetType() == typeof(ushort[])))
                                {
                                    var rawvalues = (ushort[])val;
                                    for (int i = 0; i < rawvalues.Length; i++)
                                    {
                                        list["Data" + i.ToString()] = rawvalues[i].ToString();
                                    }
                                }

                                break;
                            }

                        default:
                            {
                                object v;
                                try
                                {
                                    v = prop.GetValue(iresponse, null);
                                }
                                catch (System.Exception)
                                {
                                    // A property whose getter throws is left out instead of
                                    // stopping the extraction.
                                    continue;
                                }

                                if (v is char)
                                {
                                    // A char is stored as its numeric code, so 'A' becomes "65".
                                    v = Convert.ToInt32(v);
                                }

                                if (v != null)
                                {
                                    // The indexer overwrites, so an earlier entry under the same
                                    // key, such as one from a Settings object, is replaced.
                                    list[prop.Name] = v.ToString();
                                }

                                break;
                            }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Reads the public instance properties of the settings object directly, without the cache,
        /// and writes each non-null value as text. A getter that throws, such as the
        /// NotSupportedException members of DeviceSettingsNT, or an indexed property that needs
        /// arguments, is skipped by the empty catch.
        /// </summary>
        public static void ExtractSettings(ref Dictionary<string, string> list, object settings)
        { 
            // extract data from all public properties
            foreach (var prop in settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // skip "Modified"
                if (prop.Name == "Modified")
                {
                    continue;
                }

                try
                {
                    object v;

                    v = prop.GetValue(settings, null);

                    if (v != null)
                    {
                        list[prop.Name] = v.ToString();
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }
        #region Friendly Format Column Name
        /// <summary>
        /// Returns the export heading for a property name, or null for any name not listed. Only
        /// ActPeak and TargPeakConv use entry: the unit text in entry.SensorUnits wins when it is
        /// not null, otherwise the enum name of entry.ChannelSettings.SensorUnits is used.
        /// </summary>
        public static string ConvertName(string name, CfmLogEntry entry)
        {
            switch (name)
            {
                case "Channel":
                    return "Channel";
                case "ActPeak":
                    // entry.ChannelSettings is read before the override check, so it must be set
                    // even when entry.SensorUnits is present. If the value has no named member,
                    // GetName returns null and the heading becomes 'Peak Force ()'.
                    var sensorUnit = System.Enum.GetName(typeof(SensorUnits), entry.ChannelSettings.SensorUnits);
                    var unit = entry.SensorUnits == null ? sensorUnit : entry.SensorUnits;
                    return string.Format("Peak Force ({0})", unit);
                case "TargPeakConv":
                    // Reuses the variables declared in the ActPeak case, since all sections of a
                    // switch share one scope.
                    sensorUnit = System.Enum.GetName(typeof(SensorUnits), entry.ChannelSettings.SensorUnits);
                    unit = entry.SensorUnits == null ? sensorUnit : entry.SensorUnits;
                    return string.Format("Target Peak ({0})", unit);
                case "ActArea":
                    return "HR+ (x10)";
                case "ActAFact":
                    return "VR+ (x10)";
                case "TestResult":
                    return "Test Result";
                case "CtrPass":
                    return "Ctr - PASS";
                case "CtrFailSigma":
                    return "Ctr - SIGMA FAIL";
                case "CtrFailGross":
                    return "Ctr - GROSS FAIL";
                case "TargPeakRaw":
                    return "Target Peak (ADC)";
                case "TolGPeakCoL":
                    return "Peak- Gross Tol. (x10)";
                case "TolGPeakCoU":
                    return "Peak+ Gross Tol. (x10)";
                case "TolGAreaCoL":
                    return "HR- Gross Tol. (x10)";
                case "TolGAreaCoU":
                    return "HR+ Gross Tol. (x10)";
                case "TolGAFactCoL":
                    return "VR- Gross Tol. (x10)";
                case "TolGAFactCoU":
                    return "VR+ Gross Tol. (x10)";
                case "TolSPeakCoL":
                    return "Peak- Sigma Tol. (x10)";
                case "TolSPeakCoU":
                    return "Peak+ Sigma Tol. (x10)";
                case "TolSAreaCoL":
                    return "HR- Sigma Tol. (x10)";
                case "TolSAreaCoU":
                    return "HR+ Sigma Tol. (x10)";
                case "TolSAFactCoL":
                    return "VR- Sigma Tol. (x10)";
                case "TolSAFactCoU":
                    return "VR+ Sigma Tol. (x10)";
                case "VrLoc1_COLoc1":
                    return "VR1 Loc. (Sample #)";
                case "VrLoc2_COLoc2":
                    return "VR2 Loc. (Sample #)";
                case "HrLoc1_COLoc3":
                    return "HR1 Loc. (ADC)";
                case "HrLoc2_COLoc4":
                    return "HR2 Loc. (ADC)";
                case "AlignOffset":
                    return "Align. Offset (Samples)";
                case "AlignHeight":
                    return "Align. Height (ADC)";
                case "ActAreaCDALwr":
                    return "HR- (x100)";
                case "ActAFactCDALwr":
                    return "VR- (x100)";
                case "CPK":
                    return "CPK";
                case "VR_0":
                    return "VR1 0% Loc. (Sample #)";
                case "VR_100":
                    return "VR1 100% Loc. (Sample #)";
                case "CtrFailHiInsul":
                    return "Ctr - High Insulation";
                case "ChannelGain":
                    return "Gain Level";
                default:
                    return null;
            }
        }
        #endregion
    }
}
