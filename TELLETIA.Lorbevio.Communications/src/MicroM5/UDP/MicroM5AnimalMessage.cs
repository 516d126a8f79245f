/*
 * Base for messages that refer to an animal found in the collection.
 */
using TELLETIA.Micro.Data;
using System.Text;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5AnimalMessage : MicroM5MessageBase
    {
        public Animal Animal { get; protected set; }

        public MicroM5AnimalMessage(Animal a)
        {
            Animal = a;
        }

        /// <summary>
        /// Reads six ASCII bytes from offset 4 and trims NUL padding, so "1234\0\0" becomes "1234".
        /// </summary>
        public static string GetBrandFromMessage(byte[] buffer) => 
            Encoding.ASCII.GetString(buffer, 4, 6).Trim('\0');
    }
}
