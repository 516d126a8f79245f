/*
 * Declares an internal serializable type that has no fields, so it writes no values when
 * serialized and reads none back.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    [Serializable]
    class WeightRecording : ISerializable
    {

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// The serializer calls this private constructor; with no stored values, it has nothing to
        /// restore.
        /// </summary>
        WeightRecording(SerializationInfo info, StreamingContext context)
        {

        }
        #endregion
    }
}
