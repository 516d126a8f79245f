/*
 * A plain data record that ties a visit count and length at a timestamp to an animal through
 * AnimalUniqueID, with daily and uneaten amounts for feeds A and B.
 */
using System;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    public class CloudAnimalOOPVisit
    {
        public int AnimalOOPVisitPID { get; set; }
        public string AnimalUniqueID { get; set; }
        public DateTime TimeStamp { get; set; }
        public int Count { get; set; }
        public TimeSpan Length { get; set; }
        public float FeedADaily { get; set; }
        public float FeedAUneaten { get; set; }
        public float FeedBDaily { get; set; }
        public float FeedBUneaten { get; set; }

    }
}
