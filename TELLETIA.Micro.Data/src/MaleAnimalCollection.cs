/*
 * Keeps males in an untyped ArrayList with a count and indexed get and set, and serializes the
 * whole list as one "iMaleAnimals" entry, so that key must match in GetObjectData and the
 * deserializing constructor.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
	[Serializable()]
    [Obsolete]
    public class MaleAnimalCollection : ISerializable
    {
        public int Count
        {
            get
            {
                return iMaleAnimals.Count;
            }
        }

        // ArrayList for storing the males
        private ArrayList iMaleAnimals = new ArrayList();

        public MaleAnimal this[int index]
        {
            get
            {
                // The "as" cast returns null for any element that is not a MaleAnimal, while an
                // index outside 0..Count-1 throws.
                return iMaleAnimals[index] as MaleAnimal;
            }
            set
            {
                iMaleAnimals[index] = value;
            }
        }

        #region ISerializable Members

        private MaleAnimalCollection(SerializationInfo info, StreamingContext context)
		{
            // Replaces the empty list from the field initializer with the stored one.
            iMaleAnimals = (ArrayList)info.GetValue("iMaleAnimals", typeof(ArrayList));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            info.AddValue("iMaleAnimals", iMaleAnimals, typeof(ArrayList));
        }

		#endregion
	}
}
