/*
 * Value-type record of one out-of-parlour attention entry; animalUniqueID is an array, so copies
 * of the struct share the same bytes.
 */
namespace TELLETIA.Lorbevio.Communications.MicroM5
{
    using System;

    public struct MicroM5OOPAttention
    {
        public ushort version;
        public UInt32 offset;
        public DateTime timeStamp;
        public OOP_ATTENTION_TYPE attentionType;
        public byte stall;
        public byte board;
        public ushort extra;
        public byte[] animalUniqueID;
        public Single feed;
        public UInt64 tag;
    }
}
