using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Both serialization members are empty, so a stream entry of this type loads as an instance
    /// with no state and writes nothing back.
    /// </summary>
    [Serializable]
    public sealed class DepreciatedTypePlaceholder : ISerializable
    {
        /// <summary>
        /// Called only by the formatter during deserialization; no stored values are read.
        /// </summary>
        private DepreciatedTypePlaceholder(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Method exists because of base class implementation if ISerializable member
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }


    }
}
