using System;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// 112 bit Unique Identifier (14 bytes)
    /// </summary>
    [Serializable]
    public class ShortUniqueID : IComparable, IComparable<ShortUniqueID>, IEquatable<ShortUniqueID>, ISerializable
    {

        // The number of bytes in the id.
        public const int Length = 14;

        // 14 bytes of storage for the id.
        private byte[] bytes;

        // Construct an "empty" id.
        private ShortUniqueID()
        {
            bytes = new byte[Length];
            // A new byte array is already zeroed; an id with all bytes zero counts as empty.
            bytes.Initialize();
        }

        public bool IsEmpty()
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        // Gets an empty id.
        public static ShortUniqueID Empty
        {
            get
            {
                return new ShortUniqueID();
            }
        }


        // Factory method to generate a new unique id.
        // The id is built from the product key, the current time
        // and the system tick count.
        public static ShortUniqueID NewShortUniqueID()
        {
            int start;

            start = Environment.TickCount;

            ShortUniqueID id;

            id = new ShortUniqueID();

            // Bytes 0-5 take the first six characters of the product key with dashes removed; a
            // key shorter than six characters after that throws.
            System.Array.Copy(Encoding.ASCII.GetBytes(LicenceController.GetProductKey().Replace("-","").Substring(0,6)), 0, id.bytes, 0, 6);
            // Bytes 6-9 take the low four bytes of the Unix time in seconds on a little-endian
            // machine.
            System.Array.Copy(BitConverter.GetBytes(DateTimeOffset.Now.ToUnixTimeSeconds()), 0, id.bytes, 6, 4);

            // Waits until the tick count changes so two ids made in the same millisecond tick get
            // different last bytes.
            while (start == Environment.TickCount)
            {
                System.Threading.Thread.Sleep(TimeSpan.FromTicks(1));
            }

            // Bytes 10-13 take the new tick count.
            System.Array.Copy(BitConverter.GetBytes(Environment.TickCount), 0, id.bytes, 10, 4);

            return id;
        }


        // Factory method to create a unique id from an array of bytes.
        public static ShortUniqueID FromArray(byte[] b)
        {
            // Rejects any array that is not exactly 14 bytes; a null array throws before this
            // check.
            if (b.Length != Length)
            {
                throw new ArgumentException(String.Format("b is not {0} bytes in length", Length));
            }

            ShortUniqueID id = new ShortUniqueID();
            // Copies the input, so later changes to the caller's array do not affect the id.
            System.Array.Copy(b, id.bytes, Length);

            return id;
        }

        // Converts the id to an array of bytes.
        public byte[] ToArray()
        {
            byte[] b = new byte[Length];
            // Returns a copy so callers cannot change the id's bytes.
            System.Array.Copy(bytes, b, Length);

            return b;
        }


        // Compares two unique ids.
        // Returns the comparison of the ids if o is a ShortUniqueID
        // Return 1 if o is not a ShortUniqueID
        public int CompareTo(object obj)
        {
            if (obj is ShortUniqueID)
            {
                // Non-id objects, including null, sort before any id.
                return CompareTo(obj as ShortUniqueID);
            }
            else
            {
                return 1;
            }

        }


        // Compares two unique ids.
        // Returns 0 if other is equal to the current id
        // Returns a positive value if the current id is greater than other
        // Returns a negative value if the current id is less than other
        public int CompareTo(ShortUniqueID other)
        {
            if (bytes.Length == other.bytes.Length)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Byte-by-byte comparison from the first byte, so the product-key bytes decide
                    // the order before the time bytes do.
                    int result = bytes[i] - other.bytes[i];
                    if (result > 0 || result < 0)
                    {
                        return result;
                    }
                }

                return 0;
            }
            else if (bytes.Length < other.bytes.Length)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        #region Hash Code, Equals and ToString
        // Determines if two ids are equal.
        public bool Equals(ShortUniqueID other)
        {
            // Passing a null id throws here rather than returning false.
            return System.Linq.Enumerable.SequenceEqual(bytes, other.bytes);
        }

        // Determines if the specified object is a ShortUniqueID and if so
        // determines if it's value is equal to the current id.
        public override bool Equals(object obj)
        {
            if (obj is ShortUniqueID)
            {
                return Equals(obj as ShortUniqueID);
            }
            else
            {
                return base.Equals(obj);
            }
        }

        // Returns the hashcode for this id.
        public override int GetHashCode()
        {
            if (bytes == null)
            {
                return 0;
            }

            unchecked
            {
                int hash = 17;
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Unchecked so the multiply may wrap on overflow instead of throwing.
                    hash = hash * 31 + bytes[i];
                }

                return hash;
            }
        }


        // Convert the id to string format.
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < bytes.Length; i++)
            {
                // Two lowercase hex digits per byte give a 28-character string.
                sb.AppendFormat("{0:x2}", bytes[i]);
            }

            return sb.ToString();
        }
        #endregion

        #region ISerializable Members

        private ShortUniqueID(SerializationInfo info, StreamingContext context)
        {
            // The stored array is used as is, with no length check.
            bytes = (byte[])info.GetValue("u", typeof(byte[]));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("u", bytes, typeof(byte[]));
        }
        #endregion

    }
}
