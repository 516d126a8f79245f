using TELLETIA.Micro.Data;
using System;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    /// <summary>
    /// Gender is sent separately from Status, but male statuses also carry the 0x8000 bit, so
    /// either one tells the sex.
    /// </summary>
    public enum CloudAnimalGender { Female, Male }
    /// <summary>
    /// Female values count up from 0 and male values from 0x8000, so a male status always has the
    /// MaleFlag bit set and a female one never does.
    /// </summary>
    public enum CloudAnimalStatus
    {
        // placeholder
        UnknownPlaceholder = 0xffff,
        // female animal status
        Female_YoungStock = 0, // 0 young stock < 600 days
        Female_Barren,         // 1 barren cow > 600 days
        Female_InHeat,         // 2 bull marked
        Female_Served,         // 3 serviced date
        Female_Pregnant,       // 4 pregnancy confirmed
        Female_Aborted,        // 5
        Female_Calved,         // 6 calving date
        Female_DryingOff,      // 7 in dry off
        Female_Dry,            // 8 pregnancy time reached
        Female_SteamingUp,     // 9
        Female_Unknown,        // 10
        Female_Deceased,       // 11 dead
        // male animal status
        MaleFlag = 0x8000,
        Male_Unknown = 0x8000,
        Male_YoungStock, // < 15 month
        Male_Sterile,    // bull fail to conceive
        Male_Breeding,   // breeding bull
        Male_Deceased,   // dead
    }

    /// <summary>
    /// Low bits are independent feature flags, while bits 0x100 to 0xF00 hold one parlour type;
    /// mask with ParlourTypeMask before comparing, e.g. (features &amp; 0xf00) == 0x300 means
    /// rotary.
    /// </summary>
    public enum MicroControlFeatureCodes
    {
        HasParlour = 1,
        HasParlourFeeding = 2,
        HasParlourMPCs = 4,
        HasParlourAutoID = 8,
        HasOutOfParlour = 0x10,
        HasDraftingGate = 0x20,
        ParlourTypeMask = 0xf00,
        ParlourTypeNone = 0,
        ParlourTypeHerringboneSwingOver = 0x100,
        ParlourTypeHerringboneDoubledUp = 0x200,
        ParlourTypeRotary = 0x300,
        ParlourTypeSingleSidedHerringbone = 0x400,
        ParlourTypeAbreast = 0x500,
        ParlourTypeTrigon = 0x600,
        HasParlourMPCsWithConductivity = 0x1000,
    }

    /// <summary>
    /// Flat record of one cow or bull; fields a sex does not use are filled with fixed defaults so
    /// every record has the same shape.
    /// </summary>
    public class CloudAnimal
    {
        /// <summary>
        /// This should be constructed from the microcontrol cow guid.
        /// </summary>
        public string UniqueID { get; set; }
        public string Brand { get; set; } // max length 13 char
        public string ElectronicID { get; set; } // tag id from microcontrol
        public DateTime BirthDate { get; set; }
        public CloudAnimalGender Gender { get; set; }
        public CloudAnimalStatus Status { get; set; }
        public DateTime StatusDate { get; set; }
        public bool FlagHoldMilk { get; set; }
        public bool FlagMastitisFrontLeft { get; set; }
        public bool FlagMastitisFrontRight { get; set; }
        public bool FlagMastitisBackLeft { get; set; }
        public bool FlagMastitisBackRight { get; set; }
        public bool FlagTestMilk { get; set; }
        public bool FlagSlowMilker { get; set; }
        public bool FlagQuickSort { get; set; }
        public bool FlagLowYield { get; set; }
        public bool FlagPreviousLowYield { get; set; }
        public bool FlagManualMilker { get; set; }
        public bool FlagHighConductivity { get; set; }
        public bool FlagPreviousHighConductivity { get; set; }
        public bool FlagDamagedTeatFrontLeft { get; set; }
        public bool FlagDamagedTeatFrontRight { get; set; }
        public bool FlagDamagedTeatBackLeft { get; set; }
        public bool FlagDamagedTeatBackRight { get; set; }
        public bool FlagColostrum { get; set; }
        public bool FlagAnitbioticMilk { get; set; }
        public bool FlagSortFlagA { get; set; }
        public bool FlagSortFlagB { get; set; }
        public bool FlagSortFlagC { get; set; }
        public bool FlagSortFlagD { get; set; }
        public bool FlagSortFlagE { get; set; }
        public bool FlagSortFlagF { get; set; }
        /// <summary>
        /// This flag is have not implemented at the moment, and is always false
        /// </summary>
        public bool FlagHeatAlert { get; set; }
        /// <summary>
        /// This flag is have not implemented at the moment, and is always false
        /// </summary>
        public bool FlagDumpLineMilker { get; set; }
        /// <summary>
        /// This flag is have not implemented at the moment, and is always false
        /// </summary>
        public bool FlagVetFlag { get; set; }
        /// <summary>
        /// This flag is have not implemented at the moment, and is always false
        /// </summary>
        public bool FlagHealthAlert { get; set; }
        public float InParlourFeed { get; set; }
        public float TotalInParlourFeed { get; set; }
        public float OutOfParlourFeedA { get; set; }
        public float OutOfParlourFeedB { get; set; }
        public int LactationNumber { get; set; }
        public DateTime LastSorted { get; set; }
        public DateTime Version { get; set; }
        public bool RecordFlagsDeleted { get; set; }
        public int Group { get; set; }
        public int MilkingsPerDay { get; set; }
        public DateTime OutOfParlourLastVisit { get; set; }
        public string NationalNumber { get; set; }

        public CloudAnimal()
        {
            // UniqueID is always exactly 28 characters: shorter IDs are left-padded with '0',
            // longer ones are cut to the first 28.
            UniqueID = ShortUniqueID.NewShortUniqueID().ToString();
            // pad to asure length of 28
            if (UniqueID.Length < 28)
                UniqueID = UniqueID.PadLeft(28, '0');
            else if (UniqueID.Length > 28)
                UniqueID = UniqueID.Substring(0, 28);

            Brand = string.Empty;
            BirthDate = DateTime.Now;
            Gender = CloudAnimalGender.Female;
            // Sixteen zeros is the same width that CompressEID and UncompressEID use.
            ElectronicID = "0000000000000000";
            Status = CloudAnimalStatus.Female_Unknown;
            FlagHoldMilk = false;
            FlagMastitisFrontLeft = false;
            FlagMastitisFrontRight = false;
            FlagMastitisBackLeft = false;
            FlagMastitisBackRight = false;
            FlagTestMilk = false;
            FlagSlowMilker = false;
            FlagQuickSort = false;
            FlagLowYield = false;
            FlagPreviousLowYield = false;
            FlagManualMilker = false;
            FlagHighConductivity = false;
            FlagPreviousHighConductivity = false;
            FlagDamagedTeatFrontLeft = false;
            FlagDamagedTeatFrontRight = false;
            FlagDamagedTeatBackLeft = false;
            FlagDamagedTeatBackRight = false;
            FlagColostrum = false;
            FlagAnitbioticMilk = false;
            FlagSortFlagA = false;
            FlagSortFlagB = false;
            FlagSortFlagC = false;
            FlagSortFlagD = false;
            FlagSortFlagE = false;
            FlagSortFlagF = false;
            InParlourFeed = 0;
            TotalInParlourFeed = 0;
            OutOfParlourFeedA = 0;
            OutOfParlourFeedB = 0;
            // Defaults here (lactation 1, group 1, two milkings a day) match the values the male
            // branch of the other constructor uses.
            LactationNumber = 1;
            // DateTime.MinValue marks "never sorted" and "never visited".
            LastSorted = DateTime.MinValue;
            Version = DateTime.Now;
            Group = 1;
            MilkingsPerDay = 2;
            OutOfParlourLastVisit = DateTime.MinValue;
            NationalNumber = string.Empty;
        }

        /// <summary>
        /// animal and animal.Group must not be null; the group is read for every animal.
        /// </summary>
        public CloudAnimal(Animal animal)
        {
            // Same 28-character rule as the parameterless constructor, so IDs from both paths line
            // up.
            UniqueID = animal.ShortUniqueID.ToString();
            // pad to asure length of 28
            if (UniqueID.Length < 28)
                UniqueID = UniqueID.PadLeft(28, '0');
            else if (UniqueID.Length > 28)
                UniqueID = UniqueID.Substring(0, 28);


            Brand = animal.BrandNumber;
            BirthDate = animal.BirthDate;
            ElectronicID = animal.TagCode;

            // female part
            if (animal is FemaleAnimal)
            {
                FemaleAnimal fAnimal = animal as FemaleAnimal;
                Gender = CloudAnimalGender.Female;
                Status = (CloudAnimalStatus)fAnimal.Status;
                FlagHoldMilk = fAnimal.HoldMilk.IsTrue();
                FlagMastitisFrontLeft = fAnimal.MastitisFrontLeft.IsTrue();
                FlagMastitisFrontRight = fAnimal.MastitisFrontRight.IsTrue();
                FlagMastitisBackLeft = fAnimal.MastitisBackLeft.IsTrue();
                FlagMastitisBackRight = fAnimal.MastitisBackRight.IsTrue();
                FlagTestMilk = fAnimal.TestMilk.IsTrue();
                FlagSlowMilker = fAnimal.SlowMilkerFlag;
                FlagLowYield = false; // not set in animal, not set here, and always false
                FlagPreviousLowYield = false; // not set in animal, not set here, and always false
                FlagManualMilker = fAnimal.ManualMilkerFlag;
                FlagHighConductivity = false; // not set in animal, not set here, and always false
                FlagPreviousHighConductivity = false; // not set in animal, not set here, and always false
                FlagDamagedTeatFrontLeft = fAnimal.ThreeQuarterCowFrontLeft.IsTrue();
                FlagDamagedTeatFrontRight = fAnimal.ThreeQuarterCowFrontRight.IsTrue();
                FlagDamagedTeatBackLeft = fAnimal.ThreeQuarterCowBackLeft.IsTrue();
                FlagDamagedTeatBackRight = fAnimal.ThreeQuarterCowBackRight.IsTrue();
                FlagColostrum = fAnimal.ColostrumFlag.IsTrue();
                FlagAnitbioticMilk = fAnimal.HoldAntibioticMilk;
                OutOfParlourFeedA = fAnimal.OutOfParlourFeed.FeedA;
                OutOfParlourFeedB = fAnimal.OutOfParlourFeed.FeedB;
                LactationNumber = fAnimal.LactationNumber;
                MilkingsPerDay = animal.Group.MilkingsPerDay;
                OutOfParlourLastVisit = animal.DateLastSeenByOutOfParlour;
            }
            // male part
            else if (animal is MaleAnimal)
            {
                MaleAnimal mAnimal = animal as MaleAnimal;
                Gender = CloudAnimalGender.Male;
                // The source male status is ORed with 0x8000, so male code 2 becomes 0x8002,
                // Male_Sterile.
                Status = (CloudAnimalStatus)((int)CloudAnimalStatus.MaleFlag | (int)mAnimal.Status);
                FlagHoldMilk = false; // not in model and set to false
                FlagMastitisFrontLeft = false; // not in model and set to false
                FlagMastitisFrontRight = false; // not in model and set to false
                FlagMastitisBackLeft = false; // not in model and set to false
                FlagMastitisBackRight = false; // not in model and set to false
                FlagTestMilk = false; // not in model and set to false
                FlagSlowMilker = false; // not in model and set to false
                FlagQuickSort = false; // not in model and set to false
                FlagLowYield = false; // not in model and set to false
                FlagPreviousLowYield = false; // not in model and set to false
                FlagManualMilker = false; // not in model and set to false
                FlagHighConductivity = false; // not in model and set to false
                FlagPreviousHighConductivity = false; // not in model and set to false
                FlagDamagedTeatFrontLeft = false; // not in model and set to false
                FlagDamagedTeatFrontRight = false; // not in model and set to false
                FlagDamagedTeatBackLeft = false; // not in model and set to false
                FlagDamagedTeatBackRight = false; // not in model and set to false
                FlagColostrum = false; // not in model and set to false
                FlagAnitbioticMilk = false; // not in model and set to false
                OutOfParlourFeedA = 0; // not in model and set to 0
                OutOfParlourFeedB = 0; // not in model and set to 0
                LactationNumber = 1; // not in model and set to 1
                MilkingsPerDay = 2; // not in model and set to 2
                OutOfParlourLastVisit = DateTime.MinValue; // not in model and set to 0
            }

            // QuickSort is read for both sexes here, so it overrides the false set in the male
            // branch.
            FlagQuickSort = animal.QuickSort;
            FlagSortFlagA = animal.SortFlagA.IsTrue();
            FlagSortFlagB = animal.SortFlagB.IsTrue();
            FlagSortFlagC = animal.SortFlagC.IsTrue();
            FlagSortFlagD = animal.SortFlagD.IsTrue();
            FlagSortFlagE = animal.SortFlagE.IsTrue();
            FlagSortFlagF = animal.SortFlagF.IsTrue();

            InParlourFeed = animal.InParlourFeed;
            TotalInParlourFeed = animal.TotalInParlourFeed;
            LastSorted = animal.DateLastSeenBySortGate;
            // Version is the time this record was built, not when the animal data last changed.
            Version = DateTime.Now;

            Group = animal.Group.Number;

            NationalNumber = animal.NationalAnimalNumber;
        }

        public override string ToString()
        {
            return string.Format("Animal: {0}, Guid: {1}, Sex: {2}, TagCode: {3}", Brand, UniqueID, Gender, ElectronicID);
        }

        /// <summary>
        /// Packs a 16-digit tag into 64 bits, four bits per digit, first digit in the highest
        /// nibble. Shorter input is left-padded with '0', longer input keeps its first 16
        /// characters. Example: "0000000000000123" gives 0x123, which is 291. eid must not be null.
        /// </summary>
        public static ulong CompressEID(string eid)
        {
            if (eid.Length < 16)
                eid = eid.PadLeft(16, '0');
            else if (eid.Length > 16)
                eid = eid.Substring(0, 16);

            ulong tag = 0;
            foreach (char c in eid)
            {
                tag <<= 4;
                // Only digits 0 to 9 round-trip; any other character sets nibble bits from c - 48,
                // and because of the OR those bits can also run into neighbouring digits.
                tag |= (byte)(c - 48);
            }
            return tag;
        }

        /// <summary>
        /// Reverse of CompressEID: always returns 16 characters, lowest nibble last, so 0x123 gives
        /// "0000000000000123".
        /// </summary>
        public static string UncompressEID(ulong tag)
        {
            string res = string.Empty;
            for (int i = 0; i < 16; i++)
            {
                // A nibble above 9 prints as two characters, e.g. "12", which makes the result
                // longer than 16.
                res = res.Insert(0, (tag & 0xf).ToString());
                tag >>= 4;
            }
            return res;
        }
    }
}
