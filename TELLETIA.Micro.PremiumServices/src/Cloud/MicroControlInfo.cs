/*
 * A plain data record for one controller, identified by Serial, holding its last contact time,
 * version string, a Features integer and stall counts for four sides.
 */
using System;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    public class MicroControlInfo
    {
        public string Serial { get; set; }
        public DateTime LastContact { get; set; }
        public int Features { get; set; }
        public string Version { get; set; }
        public int Side1Stalls { get; set; }
        public int Side2Stalls { get; set; }
        public int Side3Stalls { get; set; }
        public int Side4Stalls { get; set; }
    }
}
