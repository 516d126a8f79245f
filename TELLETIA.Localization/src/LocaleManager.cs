/*
 * Looks up UI text by key in the UIStrings resources and hands back an error text naming the key
 * when it is absent. Both GetUIString overloads do their lookup through TryGetUIString.
 */
namespace TELLETIA.Localization
{
    public abstract class LocaleManager
    {
        public static bool TryGetUIString(string name, out string value)
        {
            value = null;

            try
            {
                // Any exception here is swallowed, so a failed lookup looks the same as a missing
                // key: value stays null and the method returns false.
                value = UIStrings.ResourceManager.GetString(name);
            }
            catch
            {

            }

            return value != null;
        }

        public static string GetUIString(string name)
        {
            string value = null;

            if (!TryGetUIString(name, out value))
            {
                value = string.Format("ERROR: {0} STRING MISSING", name);
            }

            return value;
        }

        public static string GetUIString(string name, params object[] args)
        {
            string value = null;

            if (!TryGetUIString(name, out value))
            {
                value = string.Format("ERROR: {0} STRING MISSING", name);

                return value;
            }

            try
            {
                // A placeholder beyond the given args, such as "{1}" with one argument, throws and
                // lands in the catch below.
                return string.Format(value, args);
            }
            catch
            {
                value = string.Format("ERROR: {0} STRING FORMAT INCORRECT", name);
                return value;
            }
        }
    }
}
