/*
 * Raised in place of an animal message when the brand is not in the collection; it carries only
 * the brand.
 */
using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications.MicroM5.UDP
{
    public class MicroM5NewAnimalMessage : MicroM5MessageBase
    {
        public string Brand { get; protected set; }

        public MicroM5NewAnimalMessage(string brand)
        {
            Brand = brand;
        }
    }
}
