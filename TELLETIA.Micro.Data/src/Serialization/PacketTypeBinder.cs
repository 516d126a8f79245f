using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.Serialization
{
    /// <summary>
    /// Binds only the types it is given, matched by full name with the assembly name ignored, so
    /// packets written by another build still load while a packet naming any other type fails to
    /// deserialize.
    /// </summary>
    internal sealed class PacketTypeBinder : SerializationBinder
    {
        private readonly Type[] iAllowedTypes;

        public PacketTypeBinder(params Type[] allowedTypes)
        {
            iAllowedTypes = allowedTypes;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type allowed in iAllowedTypes)
            {
                if (allowed.FullName == typeName)
                    return allowed;
            }
            throw new SerializationException("Unexpected type in packet: " + typeName);
        }
    }
}
