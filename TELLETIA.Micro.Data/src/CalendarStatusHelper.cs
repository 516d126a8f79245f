using TELLETIA.Localization;
using System.Collections.Generic;
using TELLETIA.Micro.Settings;

// ReSharper disable once CheckNamespace -- because we don't want the changed namespace
namespace TELLETIA.Micro.Data
{
    // All new enum names must start with the enums _name_ this allows us to look up the
    // type when we need a dynamic list of enum values and descriptions.
    // all enum name prefix is _Enum_
    // all enums value description prefix + enumname= Fully_Qualified_EnumType+_+EnumValue
    // all enum name from list prefix = Fully_Qualified_EnumType+_names

    /// <summary>
    /// The calendar status helpers allows us to set the prefix dependent on the system animal type and get the type information from the enum helpers.
    /// </summary>
    public abstract class CalendarStatusHelper
    {
        /// <summary>
        /// Gets the prefix.
        /// </summary>
        /// <value>
        /// The prefix.
        /// </value>
        private static string Prefix
        {
            // Recomputed on every access from MicroSettings, so a change of animal type applies on
            // the next call without any caching.
            get
            {
                // Cow is the default, so any animal type other than Sheep or Goats resolves to the
                // Cow key prefix.
                string prefix = "CalendarStatus_Cow";
                if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Sheep)
                    prefix = "CalendarStatus_Sheep";
                else if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Goats)
                    prefix = "CalendarStatus_Goats";
                return prefix;
            }
        }
        /// <summary>
        /// Gets a key names pair list.
        /// </summary>
        /// <returns></returns>
        public static List<KeyValuePair<CalendarStatus, string>> GetNamesKeyValuePairList()
        {
            // SteamingUp is left out when the setting is off. GetNamesArray and GetValues apply
            // the same rule, so change all three together or the list, array and values will
            // disagree.
            if (MicroSettings.Instance.EnableSteamingUp)
                return EnumNames<CalendarStatus>.GetNamesKeyValuePairList(Prefix);
            return EnumNames<CalendarStatus>.GetNamesKeyValuePairList(Prefix, CalendarStatus.SteamingUp); // If the settings doesn't allow for SteamingUp Status then don't return it!!
        }
        /// <summary>
        /// Gets the key and name pair.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        public static KeyValuePair<CalendarStatus, string> GetNameKeyValuePair(CalendarStatus s)
        {
            return new KeyValuePair<CalendarStatus, string>(s, GetName(s));
        }
        /// <summary>
        /// Gets the names array.
        /// </summary>
        /// <returns></returns>
        public static string[] GetNamesArray()
        {
            if (MicroSettings.Instance.EnableSteamingUp)
                return EnumNames<CalendarStatus>.GetNamesArray(Prefix);
            return EnumNames<CalendarStatus>.GetNamesArray(Prefix, CalendarStatus.SteamingUp);  // If the settings doesn't allow for SteamingUp Status then don't return it!!
        }
        /// <summary>
        /// Gets the name of the e.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <returns></returns>
        public static string GetName(CalendarStatus e)
        {
            // There is no SteamingUp filter here, so a stored SteamingUp value still gets a name
            // while the setting is off.
            return EnumNames<CalendarStatus>.GetName(e, Prefix);
        }
        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns></returns>
        public static CalendarStatus[] GetValues()
        {
            List<KeyValuePair<CalendarStatus, string>> values;
            if (MicroSettings.Instance.EnableSteamingUp)
                values = EnumNames<CalendarStatus>.GetNamesKeyValuePairList(Prefix);
            else
                values = EnumNames<CalendarStatus>.GetNamesKeyValuePairList(Prefix, CalendarStatus.SteamingUp); // If the settings doesn't allow for SteamingUp Status then don't return it!!
            // The result keeps the pair list's order, so index i here matches index i of
            // GetNamesKeyValuePairList under the same settings.
            CalendarStatus[] newValues = new CalendarStatus[values.Count];
            for (int index = 0; index < values.Count; index++)
                newValues[index] = values[index].Key;
            return newValues;
        }
    }
}
