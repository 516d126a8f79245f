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
    /// The male status helpers allows us to set the prefix dependent on the system animal type and get the type information from the enum helpers.
    /// </summary>
    public abstract class MaleAnimalStatusHelper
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
            // the next call.
            get
            {
                // Bull is the default, so any animal type other than Sheep or Goats resolves to
                // the Bull key prefix.
                string prefix = "MaleAnimalStatus_Bull";
                if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Sheep)
                    prefix = "MaleAnimalStatus_Ram";
                else if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Goats)
                    prefix = "MaleAnimalStatus_Billy";
                return prefix;
            }
        }
        /// <summary>
        /// Gets a key names pair list.
        /// </summary>
        /// <returns></returns>
        public static List<KeyValuePair<MaleAnimalStatus, string>> GetNamesKeyValuePairList()
        {
            // Unlike CalendarStatusHelper, no value is filtered by settings, so the list, array
            // and values all cover every MaleAnimalStatus value.
            return EnumNames<MaleAnimalStatus>.GetNamesKeyValuePairList(Prefix);
        }
        /// <summary>
        /// Gets the key and name pair.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        public static KeyValuePair<MaleAnimalStatus, string> GetNameKeyValuePair(MaleAnimalStatus s)
        {
            // The name uses the prefix at call time, so the pair follows the current system animal
            // type.
            return new KeyValuePair<MaleAnimalStatus, string>(s, GetName(s));
        }
        /// <summary>
        /// Gets the names array.
        /// </summary>
        /// <returns></returns>
        public static string[] GetNamesArray()
        {
            return EnumNames<MaleAnimalStatus>.GetNamesArray(Prefix);
        }
        /// <summary>
        /// Gets the name of the e.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <returns></returns>
        public static string GetName(MaleAnimalStatus e)
        {
            return EnumNames<MaleAnimalStatus>.GetName(e, Prefix);
        }
        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns></returns>
        public static MaleAnimalStatus[] GetValues()
        {
            List<KeyValuePair<MaleAnimalStatus, string>> values = EnumNames<MaleAnimalStatus>.GetNamesKeyValuePairList(Prefix);
            // The result keeps the pair list's order, so index i matches index i of
            // GetNamesKeyValuePairList.
            MaleAnimalStatus[] newValues = new MaleAnimalStatus[values.Count];
            for (int index = 0; index < values.Count; index++)
                newValues[index] = values[index].Key;
            return newValues;
        }
    }
}
