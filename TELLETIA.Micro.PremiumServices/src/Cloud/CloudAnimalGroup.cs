/*
 * Holds a group's number, name and milkings per day, defaulting to group 1 with two milkings, and
 * shows itself as "number - name".
 */
using TELLETIA.Micro.Data;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    public class CloudAnimalGroup
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public int MilkingsPerDay { get; set; }

        public CloudAnimalGroup()
        {
            Name = string.Empty;
            Number = 1;
            MilkingsPerDay = 2;
        }
        /// <summary>
        /// For example, Number 3 with Name "Heifers" gives "3 - Heifers"; an unset Name gives "3 -
        /// ".
        /// </summary>
        public string Description { get { return string.Format("{0} - {1}", Number, Name); } }
        public override string ToString() { return Description; }
    }
}
