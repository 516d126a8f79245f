using System;
using System.Collections.Generic;
using System.Text;

namespace TELLETIA.Localization
{
    /// <summary>
    /// Utilities for converting enum values into user-friendly strings
    /// </summary>
    /// <typeparam name="T">Enum type</typeparam>
    public abstract class EnumNames<T>
    {
        /// <summary>
        /// One cache exists per closed type T. It holds only spaced fallback names; localized
        /// results are never stored.
        /// </summary>
        private static Dictionary<T, string> iNames = new Dictionary<T, string>();

        /// <summary>
        /// Get localized name of the given value
        /// </summary>
        /// <param name="s">Value to get name of</param>
        /// <param name="prefix">Prefix for locale lookup</param>
        /// <returns>Localized string of the value</returns>
        public static string GetName(T s, string prefix)
        {
            // A value that is already cached skips the locale lookup entirely, so its cached
            // fallback is returned even if a translation is added later.
            if (!iNames.ContainsKey(s))
            {
                // Raw English name of enum value
                string name = Enum.GetName(typeof(T), s);

                // Lookup string that should exist in locale files if localized
                string localeKey = string.Format("{0}_{1}", prefix, name);

                // The key has the form prefix_name. For example, prefix "Color" with value Red
                // gives "Color_Red".
                string localizedName = null;
                // If found, replace English string by actual localized string
                if (LocaleManager.TryGetUIString(localeKey, out localizedName))
                {
                    // This result is returned without caching, so the locale is asked again on
                    // every call and a change of language takes effect.
                    return localizedName;
                }
                else
                {
                    // Add spaces in string for readability
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < name.Length; i++)
                    {
                        // A space goes before every upper-case letter except the first one.
                        // "HighPriority" becomes "High Priority", and "ABC" becomes "A B C".
                        if (char.IsUpper(name[i]) && i != 0)
                            sb.Append(" ");

                        sb.Append(name[i]);
                    }
                    name = sb.ToString();

                    // Add is safe here only because ContainsKey was false just above.
                    iNames.Add(s, name);
                    return name;
                }
            }

            return iNames[s];
        }
        
        /// <summary>
        /// Get localized name of the given value from TELLETIA locale files
        /// Uses the enum type name as key prefix
        /// </summary>
        /// <param name="s">Value to get name of</param>
        /// <returns>Localized string of the value</returns>
        public static string GetName(T s)
        {
            // The default prefix is the bare type name without its namespace.
            return GetName(s, typeof(T).Name);
        }

        /// <summary>
        /// Get a list of all enum values' names, in the order they were declared under
        /// </summary>
        /// <returns>Array of all enum value names</returns>
        public static string[] GetNamesArray()
        {
            List<string> list = new List<string>();
            // Enum.GetValues returns values sorted by their numeric value, which is not
            // necessarily the order they are declared in. Members that share a value each appear.
            Array values = Enum.GetValues(typeof(T));
            for (int i = 0; i < values.Length; i++)
            {
                // This uses the default type-name prefix. Any cached fallback names come from
                // whichever prefix first reached each value.
                list.Add(GetName((T)values.GetValue(i)));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Get the names of all enum values with the given locale prefix, ignoring the values
        /// specified to ignore
        /// </summary>
        /// <param name="prefix">Prefix for locale lookup</param>
        /// <param name="ignore">Values to ignore when returning names</param>
        /// <returns>Array of the enum value names</returns>
        public static string[] GetNamesArray(string prefix, params T[] ignore)
        {
            return GetNamesKeyValuePairList(prefix, ignore).ConvertAll(p => p.Value).ToArray();
        }

        /// <summary>
        /// Get KeyValuePair of the given value with its name
        /// </summary>
        /// <param name="s">Value to get name of</param>
        /// <returns>KeyValue of the value with its name</returns>
        public static KeyValuePair<T, string> GetNameKeyValuePair(T s)
        {
            return new KeyValuePair<T, string>(s, GetName(s));
        }

        /// <summary>
        /// Get KeyValuePair of the given value with its name
        /// </summary>
        /// <param name="s">Value to get name of</param>
        /// <param name="prefix">Prefix for locale lookup</param>
        /// <returns>KeyValue of the value with its name</returns>
        public static KeyValuePair<T, string> GetNameKeyValuePair(T s, string prefix)
        {
            return new KeyValuePair<T, string>(s, GetName(s, prefix));
        }

        /// <summary>
        /// Get a list of KeyValuePairs of the names and values in order they were declared under,
        /// ignoring enums specified to ignore
        /// </summary>
        /// <param name="ignore">Values to ignore when returning names</param>
        /// <returns>List of KeyValuePairs of the names and values</returns>
        public static List<KeyValuePair<T, string>> GetNamesKeyValuePairList(string prefix, params T[] ignore)
        {
            List<KeyValuePair<T, string>> list = new List<KeyValuePair<T, string>>();
            Array values = Enum.GetValues(typeof(T));
            for (int i = 0; i < values.Length; i++)
            {
                T value = (T)values.GetValue(i);
                bool shouldIgnore = false;
                // An empty ignore array keeps every value. Duplicate entries have no extra effect.
                foreach (T j in ignore)
                {
                    // Equals compares the boxed enum values, so a match means equal type and
                    // value, not equal name.
                    if (j.Equals(value))
                    {
                        shouldIgnore = true;
                        break;
                    }
                }
                if (!shouldIgnore)
                    list.Add(new KeyValuePair<T, string>(value, GetName(value, prefix)));
            }

            return list;
        }

        /// <summary>
        /// Get a list of KeyValuePairs of the names and values in order they were declared under,
        /// ignoring enums specified to ignore
        /// </summary>
        /// <param name="ignore">Values to ignore when returning names</param>
        /// <returns>List of KeyValuePairs of the names and values</returns>
        public static List<KeyValuePair<T, string>> GetNamesKeyValuePairList(params T[] ignore)
        {
            return GetNamesKeyValuePairList(typeof(T).Name, ignore);
        }

        /// <summary>
        /// Get a list of KeyValuePairs of the names and values in order they were declared under
        /// </summary>
        /// <param name="prefix">Prefix for locale lookup</param>
        /// <returns>List of KeyValuePairs of the names and values</returns>
        public static List<KeyValuePair<T, string>> GetNamesKeyValuePairList(string prefix)
        {
            // Passing an explicit empty array keeps this call away from the params overload that
            // treats the string as the prefix.
            return GetNamesKeyValuePairList(prefix, new T[]{});
        }

        /// <summary>
        /// Get a list of KeyValuePairs of the names and values in order they were declared under
        /// </summary>
        /// <returns>List of KeyValuePairs of the names and values</returns>
        public static List<KeyValuePair<T, string>> GetNamesKeyValuePairList()
        {
            return GetNamesKeyValuePairList(typeof(T).Name, new T[] { });
        }
    }
}
