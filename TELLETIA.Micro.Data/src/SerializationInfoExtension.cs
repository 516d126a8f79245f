using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
	/// <summary>
	/// Extends the ISerializable object to support checking for named values in the serialized data.
	/// </summary>
	public static class SerializationInfoExtension
    {
		/// <summary>
		/// Determines whether [has value] [the specified name].
		/// </summary>
		/// <param name="info">The information.</param>
		/// <param name="name">The name.</param>
		/// <returns><c>true</c> if [has value] [the specified name]; otherwise, <c>false</c>.</returns>
		public static bool HasValue(this SerializationInfo info, string name)
        {
			SerializationInfoEnumerator e = info.GetEnumerator();
			while (e.MoveNext())
			{
				if (e.Name.Equals(name))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gives the named value, or the fallback when the value is missing or can't be read as T.
		/// </summary>
		public static T GetValueOrDefault<T>(this SerializationInfo info, string name, T fallback)
		{
			try
			{
				return info.HasValue(name) ? (T)info.GetValue(name, typeof(T)) : fallback;
			}
			catch
			{
				return fallback;
			}
		}
    }
}
