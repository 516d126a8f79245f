/*
 * Represents a livestock breed as a display name, a short code and a cross-breed flag, and
 * supplies the fixed breed catalogue that codes are looked up in. GetBreedCodes reads two inputs
 * on every call: the configured animal type in MicroSettings, and whether the current UI culture's
 * language is Spanish. It picks one hard-coded list from those, sorts it by name and puts a
 * freshly built Unknown entry in front. GetBreedCode walks that list to turn a stored code back
 * into an entry, falling back to Unknown. Equality, hashing and ordering all key on the name
 * alone. Serialization goes through GetObjectData and a matching private constructor that share
 * the same three keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELLETIA.Localization;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Marked [Serializable] and implementing ISerializable, so formatters call GetObjectData and
    /// the private constructor rather than copying fields themselves. Both comparison interfaces
    /// order instances by name only.
    /// </summary>
    [Serializable]
    public sealed class AnimalBreedCode : ISerializable, IComparable, IComparable<AnimalBreedCode>
    {
        #region Properties

        /// <summary>
        /// Starts as the empty string, so an instance whose deserialization stops early still has a
        /// non-null name. The public constructors overwrite it with whatever they receive, null
        /// included.
        /// </summary>
        private readonly string iName = string.Empty;
        /// <summary>
        /// Name is the sole key of Equals, GetHashCode and both CompareTo overloads, so two entries
        /// with the same name but different codes count as equal and sort next to each other.
        /// </summary>
        public string Name => iName;

        /// <summary>
        /// Same empty-string default as the name, for the same partial-deserialization case.
        /// </summary>
        private readonly string iCode = string.Empty;
        /// <summary>
        /// Code is what GetBreedCode matches against, with an exact, case-sensitive string
        /// comparison.
        /// </summary>
        public string Code => iCode;

        /// <summary>
        /// Set only by the three-argument constructor or by deserialization.
        /// </summary>
        private readonly bool iIsCrossBreed = false;
        /// <summary>
        /// Depends only on the constructor argument and never on the code's suffix; in the
        /// catalogue below, only the Spanish-language cross entries report true.
        /// </summary>
        public bool IsCrossBreed => iIsCrossBreed;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves IsCrossBreed at its false initializer. No argument is checked, so a null name is
        /// stored as given and later makes that instance's Equals, GetHashCode and CompareTo throw
        /// NullReferenceException.
        /// </summary>
        public AnimalBreedCode(string name, string code)
        {
            iName = name;
            iCode = code;
        }

        /// <summary>
        /// GetBreedCodes uses this overload only to pass true, for the Spanish-language cross
        /// entries.
        /// </summary>
        public AnimalBreedCode(string name, string code, bool cross)
        {
            iName = name;
            iCode = code;
            iIsCrossBreed = cross;
        }

        #endregion

        #region Static Routines

        /// <summary>
        /// A property, not a cached field: each read performs two LocaleManager.GetUIString lookups
        /// and returns a new instance, so two reads never match by reference. They do match through
        /// Equals, because Equals compares names only. Its name and code are whatever those lookups
        /// return at the moment of the read.
        /// </summary>
        public static AnimalBreedCode Unknown => new AnimalBreedCode(LocaleManager.GetUIString("AnimalBreedCode_Unknown"), LocaleManager.GetUIString("AnimalBreedCode_Unknown_ShortCode"));

        #endregion

        #region Object Overrides

        /// <summary>
        /// Builds the display text by passing the name and code as arguments to the display-format
        /// lookup, so the layout of the two values is decided by that format string, not here.
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("AnimalBreedCode_DisplayFormat", iName, iCode);
        }

        /// <summary>
        /// Only the name decides equality; Code and IsCrossBreed are ignored, so ("Holstein", "HO")
        /// equals ("Holstein", "XYZ", true). A null argument or another type fails the is test and
        /// gives false before the cast result is dereferenced.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is AnimalBreedCode && iName.Equals((obj as AnimalBreedCode).iName);
        }

        /// <summary>
        /// Hashes the same single field that Equals compares, which keeps equal instances in the
        /// same hash bucket; the two must change together.
        /// </summary>
        public override int GetHashCode()
        {
            return iName.GetHashCode();
        }

        #endregion

        #region Static Utility Functions

        /// <summary>
        /// Rebuilds the whole catalogue on every call and scans it in order, so the result depends
        /// on the animal type and UI language at call time. Matching uses ==, which is ordinal and
        /// case-sensitive, so "aa" does not find "AA".
        /// </summary>
        public static AnimalBreedCode GetBreedCode(string code)
        {
            // Index 0 is a fresh Unknown and the rest is sorted by name. If two entries ever
            // shared a code, the first one scanned would win: Unknown, or else the one whose name
            // sorts earlier.
            List<AnimalBreedCode> codes = GetBreedCodes();
            // Plain indexed loop whose length is the catalogue size plus one for the leading
            // Unknown.
            for (int i = 0; i < codes.Count; i++)
            {
                AnimalBreedCode abc = codes[i];
                // Returns the instance held in the freshly built list, so each call hands back a
                // new object rather than a shared one.
                if (abc.Code == code) return abc;
            }
            // Reached when no entry's code equals the argument, including when the animal type
            // selected no list. A new Unknown is built here, separate from the one at index 0.
            return Unknown;
        }

        /// <summary>
        /// Returns a new list on every call, so callers may add, remove or reorder items without
        /// affecting later calls. The settings singleton and the UI culture are read here each
        /// time, never cached.
        /// </summary>
        public static List<AnimalBreedCode> GetBreedCodes()
        {
            // Only the selected branch adds to this list. The sort and the Unknown insertion at
            // the end apply to every path, including an animal type matching none of the three
            // checks, which yields a list holding only Unknown.
            List<AnimalBreedCode> breedCodes = new List<AnimalBreedCode>();
            // Each animal type has a Spanish list and a default list. Any UI language whose
            // two-letter ISO name is not "es" gets the default, so "en", "fr" and "ca" all receive
            // the English names.
            if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Cows)
            {
                // Only the language part is tested, so es-ES, es-MX and neutral es all take this
                // branch.
                if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es")
                {
                    // Entries come in pairs: a pure breed followed by its cross, which passes true
                    // for the flag. The order of additions does not matter, because the list is
                    // sorted afterwards.
                    breedCodes.Add(new AnimalBreedCode("PARDA-ALPINA", "PA"));
                    breedCodes.Add(new AnimalBreedCode("PARDA-ALPINA de raza cruzada", "PAX", true));
                    breedCodes.Add(new AnimalBreedCode("FRISONA", "FR"));
                    breedCodes.Add(new AnimalBreedCode("FRISONA de raza cruzada", "FRX", true));
                }
                else
                {
                    // None of the entries in this list passes the cross flag, so each one reports
                    // IsCrossBreed false whatever its code looks like.
                    breedCodes.Add(new AnimalBreedCode("Aberdeen Angus", "AA"));
                    breedCodes.Add(new AnimalBreedCode("Aberdeen Angus Cross", "AAX"));
                    breedCodes.Add(new AnimalBreedCode("Abondance", "AB"));
                    breedCodes.Add(new AnimalBreedCode("Abondance Cross", "ABX"));
                    breedCodes.Add(new AnimalBreedCode("Australian Lowline", "ALL"));
                    breedCodes.Add(new AnimalBreedCode("Australian Lowline Cross", "ALLX"));
                    breedCodes.Add(new AnimalBreedCode("Angler Rotvieh", "AR"));
                    breedCodes.Add(new AnimalBreedCode("Angler Rotvieh Cross", "ARX"));
                    breedCodes.Add(new AnimalBreedCode("Ankole", "AN"));
                    breedCodes.Add(new AnimalBreedCode("Armoricaine", "AM"));
                    breedCodes.Add(new AnimalBreedCode("Armoricaine Cross", "AMX"));
                    breedCodes.Add(new AnimalBreedCode("Aubrac", "AU"));
                    breedCodes.Add(new AnimalBreedCode("Aubrac Cross", "AUX"));
                    breedCodes.Add(new AnimalBreedCode("Ayrshire", "AY"));
                    breedCodes.Add(new AnimalBreedCode("Ayrshire Cross", "AYX"));
                    breedCodes.Add(new AnimalBreedCode("Baltata Romaneasca", "BRO"));
                    breedCodes.Add(new AnimalBreedCode("Bazadaise", "BAZ"));
                    breedCodes.Add(new AnimalBreedCode("Bazadaise Cross", "BAZX"));
                    breedCodes.Add(new AnimalBreedCode("Beefalo", "BEL"));
                    breedCodes.Add(new AnimalBreedCode("Beef Shorthorn", "BSH"));
                    breedCodes.Add(new AnimalBreedCode("Beef Shorthorn Cross", "BSHX"));
                    breedCodes.Add(new AnimalBreedCode("Belted Dutch", "BD"));
                    breedCodes.Add(new AnimalBreedCode("Belted Dutch Cross", "BDX"));
                    breedCodes.Add(new AnimalBreedCode("Belted Galloway", "BG"));
                    breedCodes.Add(new AnimalBreedCode("Belted Galloway Cross", "BGX"));
                    breedCodes.Add(new AnimalBreedCode("Belted Welsh Black", "BWB"));
                    breedCodes.Add(new AnimalBreedCode("Belted Welsh Black Cross", "BWBX"));
                    breedCodes.Add(new AnimalBreedCode("Bison", "BI"));
                    breedCodes.Add(new AnimalBreedCode("Blonde D’Aquitaine", "BA"));
                    breedCodes.Add(new AnimalBreedCode("Blonde D’Aquitaine Cross", "BAX"));
                    breedCodes.Add(new AnimalBreedCode("Blue Albion", "BAL"));
                    breedCodes.Add(new AnimalBreedCode("Blue Albion Cross", "BALX"));
                    breedCodes.Add(new AnimalBreedCode("Blue Grey", "BLG"));
                    breedCodes.Add(new AnimalBreedCode("Blue Grey Cross", "BLGX"));
                    breedCodes.Add(new AnimalBreedCode("Brahman", "BR"));
                    breedCodes.Add(new AnimalBreedCode("Brahman Cross", "BRX"));
                    breedCodes.Add(new AnimalBreedCode("Bretonne Pie-Noire", "BP"));
                    breedCodes.Add(new AnimalBreedCode("Bretonne Pie-Noire Cross", "BPX"));
                    breedCodes.Add(new AnimalBreedCode("British Blue", "BRB"));
                    breedCodes.Add(new AnimalBreedCode("British Blue Cross", "BRBX"));
                    breedCodes.Add(new AnimalBreedCode("British Friesian", "BF"));
                    breedCodes.Add(new AnimalBreedCode("British Friesian Cross", "BFX"));
                    breedCodes.Add(new AnimalBreedCode("British White", "BW"));
                    breedCodes.Add(new AnimalBreedCode("British White Cross", "BWX"));
                    breedCodes.Add(new AnimalBreedCode("Brown Swiss", "BS"));
                    breedCodes.Add(new AnimalBreedCode("Brown Swiss Cross", "BSX"));
                    breedCodes.Add(new AnimalBreedCode("Charolais", "CH"));
                    breedCodes.Add(new AnimalBreedCode("Charolais Cross", "CHX"));
                    breedCodes.Add(new AnimalBreedCode("Chianina", "CHI"));
                    breedCodes.Add(new AnimalBreedCode("Chianina Cross", "CHIX"));
                    breedCodes.Add(new AnimalBreedCode("Chillingham", "CHL"));
                    breedCodes.Add(new AnimalBreedCode("Chillingham Cross", "CHLX"));
                    breedCodes.Add(new AnimalBreedCode("Cross Breed Beef", "CB"));
                    breedCodes.Add(new AnimalBreedCode("Cross Breed Dairy", "CD"));
                    breedCodes.Add(new AnimalBreedCode("Coloured Welsh", "CW"));
                    breedCodes.Add(new AnimalBreedCode("Coloured Welsh Cross", "CWX"));
                    breedCodes.Add(new AnimalBreedCode("Danish Red", "DR"));
                    breedCodes.Add(new AnimalBreedCode("Danish Red Cross", "DRX"));
                    breedCodes.Add(new AnimalBreedCode("Dairy Shorthorn", "DS"));
                    breedCodes.Add(new AnimalBreedCode("Dairy Shorthorn Cross", "DSX"));
                    breedCodes.Add(new AnimalBreedCode("Devon", "DEV"));
                    breedCodes.Add(new AnimalBreedCode("Devon Cross", "DEVX"));
                    breedCodes.Add(new AnimalBreedCode("Dexter", "DEX"));
                    breedCodes.Add(new AnimalBreedCode("Dexter Cross", "DEXX"));
                    breedCodes.Add(new AnimalBreedCode("Dwarf Zebu", "DZE"));
                    breedCodes.Add(new AnimalBreedCode("East Finnish Brown", "EFB"));
                    breedCodes.Add(new AnimalBreedCode("East Finnish Brown Cross", "EFBX"));
                    breedCodes.Add(new AnimalBreedCode("English Park", "EP"));
                    breedCodes.Add(new AnimalBreedCode("English Park Cross", "EPX"));
                    breedCodes.Add(new AnimalBreedCode("Estonian Red", "ER"));
                    breedCodes.Add(new AnimalBreedCode("Estonian Red Cross", "ERX"));
                    breedCodes.Add(new AnimalBreedCode("Flekvieh", "FKV"));
                    breedCodes.Add(new AnimalBreedCode("Flekvieh Cross", "FKVX"));
                    breedCodes.Add(new AnimalBreedCode("Frisona Espagnola", "FE"));
                    breedCodes.Add(new AnimalBreedCode("Frisona Espagnola Cross", "FEX"));
                    breedCodes.Add(new AnimalBreedCode("Gasconne", "GAS"));
                    breedCodes.Add(new AnimalBreedCode("Gasconne Cross", "GASX"));
                    breedCodes.Add(new AnimalBreedCode("Galloway", "GA"));
                    breedCodes.Add(new AnimalBreedCode("Galloway Cross", "GAX"));
                    breedCodes.Add(new AnimalBreedCode("Gelbvieh", "GE"));
                    breedCodes.Add(new AnimalBreedCode("Gelbvieh Cross", "GEX"));
                    breedCodes.Add(new AnimalBreedCode("Gloucester", "GL"));
                    breedCodes.Add(new AnimalBreedCode("Gloucester Cross", "GLX"));
                    breedCodes.Add(new AnimalBreedCode("Groninger Blaarkop", "GB"));
                    breedCodes.Add(new AnimalBreedCode("Groninger Blaarkop Cross", "GBX"));
                    breedCodes.Add(new AnimalBreedCode("Guernsey", "GU"));
                    breedCodes.Add(new AnimalBreedCode("Guernsey Cross", "GUX"));
                    breedCodes.Add(new AnimalBreedCode("Heck", "HK"));
                    breedCodes.Add(new AnimalBreedCode("Heck Cross", "HKX"));
                    breedCodes.Add(new AnimalBreedCode("Hereford", "HE"));
                    breedCodes.Add(new AnimalBreedCode("Hereford Cross", "HEX"));
                    breedCodes.Add(new AnimalBreedCode("Highland", "HI"));
                    breedCodes.Add(new AnimalBreedCode("Highland Cross", "HIX"));
                    breedCodes.Add(new AnimalBreedCode("Holstein", "HO"));
                    breedCodes.Add(new AnimalBreedCode("Holstein Cross", "HOX"));
                    breedCodes.Add(new AnimalBreedCode("Holstein Friesian", "HF"));
                    breedCodes.Add(new AnimalBreedCode("Holstein Friesian Cross", "HFX"));
                    breedCodes.Add(new AnimalBreedCode("Hungarian Steppe", "HS"));
                    breedCodes.Add(new AnimalBreedCode("Hungarian Steppe Cross", "HSX"));
                    breedCodes.Add(new AnimalBreedCode("Irish Moiled", "IM"));
                    breedCodes.Add(new AnimalBreedCode("Irish Moiled Cross", "IMX"));
                    breedCodes.Add(new AnimalBreedCode("Jersey", "JE"));
                    breedCodes.Add(new AnimalBreedCode("Jersey Cross", "JEX"));
                    breedCodes.Add(new AnimalBreedCode("Kerry", "KE"));
                    breedCodes.Add(new AnimalBreedCode("Kerry Cross", "KEX"));
                    // Codes here range from two characters, such as "AA", to five, such as
                    // "KIWIX", so stored codes cannot be assumed to have a fixed length.
                    breedCodes.Add(new AnimalBreedCode("Kiwi", "KIWI"));
                    breedCodes.Add(new AnimalBreedCode("Kiwi Cross", "KIWIX"));
                    breedCodes.Add(new AnimalBreedCode("Lakenvelder", "LV"));
                    breedCodes.Add(new AnimalBreedCode("Lakenvelder Cross", "LVX"));
                    breedCodes.Add(new AnimalBreedCode("Limousin", "LIM"));
                    breedCodes.Add(new AnimalBreedCode("Limousin Cross", "LIMX"));
                    breedCodes.Add(new AnimalBreedCode("Lincoln Red", "LR"));
                    breedCodes.Add(new AnimalBreedCode("Lincoln Red Cross", "LRX"));
                    breedCodes.Add(new AnimalBreedCode("Longhorn", "LH"));
                    breedCodes.Add(new AnimalBreedCode("Longhorn Cross", "LHX"));
                    breedCodes.Add(new AnimalBreedCode("Luing", "LU"));
                    breedCodes.Add(new AnimalBreedCode("Luing Cross", "LUX"));
                    breedCodes.Add(new AnimalBreedCode("Maine Anjou", "MA"));
                    breedCodes.Add(new AnimalBreedCode("Maine Anjou Cross", "MAX"));
                    breedCodes.Add(new AnimalBreedCode("Marchigiana", "MAR"));
                    breedCodes.Add(new AnimalBreedCode("Marchigiana Cross", "MARX"));
                    breedCodes.Add(new AnimalBreedCode("Meuse Rhine Issel", "MRI"));
                    breedCodes.Add(new AnimalBreedCode("Meuse Rhine Issel Cross", "MRIX"));
                    breedCodes.Add(new AnimalBreedCode("Montbeliarde", "MO"));
                    breedCodes.Add(new AnimalBreedCode("Montbeliarde Cross", "MOX"));
                    breedCodes.Add(new AnimalBreedCode("Murray Grey", "MG"));
                    breedCodes.Add(new AnimalBreedCode("Murray Grey Cross", "MGX"));
                    breedCodes.Add(new AnimalBreedCode("Normande", "NO"));
                    breedCodes.Add(new AnimalBreedCode("Normande Cross", "NOX"));
                    breedCodes.Add(new AnimalBreedCode("Northern Dairy Shorthorn", "NDS"));
                    breedCodes.Add(new AnimalBreedCode("Norwegian Red", "NR"));
                    breedCodes.Add(new AnimalBreedCode("Norwegian Red Cross", "NRX"));
                    breedCodes.Add(new AnimalBreedCode("Old English", "OE"));
                    breedCodes.Add(new AnimalBreedCode("Old English Cross", "OEX"));
                    breedCodes.Add(new AnimalBreedCode("Other Dairy", "OD"));
                    // PA and PAX also appear in the Spanish cattle list, where they name
                    // PARDA-ALPINA and its cross. The same stored code therefore resolves to a
                    // different breed depending on the UI language at lookup time.
                    breedCodes.Add(new AnimalBreedCode("Parthenais", "PA"));
                    breedCodes.Add(new AnimalBreedCode("Parthenais Cross", "PAX"));
                    breedCodes.Add(new AnimalBreedCode("Piemontese", "PI"));
                    breedCodes.Add(new AnimalBreedCode("Piemontese Cross", "PIX"));
                    breedCodes.Add(new AnimalBreedCode("Pinzgauer", "PIN"));
                    breedCodes.Add(new AnimalBreedCode("Pinzgauer Cross", "PINX"));
                    breedCodes.Add(new AnimalBreedCode("Red Poll", "RP"));
                    breedCodes.Add(new AnimalBreedCode("Red Poll Cross", "RPX"));
                    breedCodes.Add(new AnimalBreedCode("Reggiana", "RE"));
                    breedCodes.Add(new AnimalBreedCode("Reggiana Cross", "REX"));
                    breedCodes.Add(new AnimalBreedCode("Riggit Galloway", "RG"));
                    breedCodes.Add(new AnimalBreedCode("Riggit Galloway Cross", "RGX"));
                    breedCodes.Add(new AnimalBreedCode("Romagnola", "RO"));
                    breedCodes.Add(new AnimalBreedCode("Romagnola Cross", "ROX"));
                    breedCodes.Add(new AnimalBreedCode("Rotebunde", "ROT"));
                    breedCodes.Add(new AnimalBreedCode("Rotebunde Cross", "ROTX"));
                    breedCodes.Add(new AnimalBreedCode("Salers", "SA"));
                    breedCodes.Add(new AnimalBreedCode("Salers Cross", "SAX"));
                    breedCodes.Add(new AnimalBreedCode("Shetland", "SH"));
                    breedCodes.Add(new AnimalBreedCode("Shetland Cross", "SHX"));
                    breedCodes.Add(new AnimalBreedCode("Simmental", "SM"));
                    breedCodes.Add(new AnimalBreedCode("Simmental Cross", "SMX"));
                    breedCodes.Add(new AnimalBreedCode("South Devon", "SD"));
                    breedCodes.Add(new AnimalBreedCode("South Devon Cross", "SDX"));
                    breedCodes.Add(new AnimalBreedCode("Speckle Park", "SP"));
                    breedCodes.Add(new AnimalBreedCode("Speckle Park Cross", "SPX"));
                    breedCodes.Add(new AnimalBreedCode("Stabiliser", "ST"));
                    breedCodes.Add(new AnimalBreedCode("Stabiliser Cross", "STX"));
                    breedCodes.Add(new AnimalBreedCode("Swedish Red", "SR"));
                    breedCodes.Add(new AnimalBreedCode("Swedish Red Cross", "SRX"));
                    breedCodes.Add(new AnimalBreedCode("Swedish Red Polled", "SRP"));
                    breedCodes.Add(new AnimalBreedCode("Swedish Red and White", "SRW"));
                    breedCodes.Add(new AnimalBreedCode("Swedish Red and White Cross", "SRWX"));
                    breedCodes.Add(new AnimalBreedCode("Swiss Braunvieh", "SB"));
                    breedCodes.Add(new AnimalBreedCode("Swiss Braunvieh Cross", "SBX"));
                    breedCodes.Add(new AnimalBreedCode("Swiss Orig Braunvieh", "SOB"));
                    breedCodes.Add(new AnimalBreedCode("Swiss Orig Braunvieh Cross", "SOBX"));
                    breedCodes.Add(new AnimalBreedCode("Swiss Grey", "SG"));
                    breedCodes.Add(new AnimalBreedCode("Swiss Grey Cross", "SGX"));
                    breedCodes.Add(new AnimalBreedCode("Sussex", "SU"));
                    breedCodes.Add(new AnimalBreedCode("Sussex Cross", "SUX"));
                    breedCodes.Add(new AnimalBreedCode("Tyrone Black", "TB"));
                    breedCodes.Add(new AnimalBreedCode("Tyrone Black Cross", "TBX"));
                    breedCodes.Add(new AnimalBreedCode("Vaynol", "VA"));
                    breedCodes.Add(new AnimalBreedCode("Vaynol Cross", "VAX"));
                    breedCodes.Add(new AnimalBreedCode("Wagyu", "WA"));
                    breedCodes.Add(new AnimalBreedCode("Wagyu Cross", "WAX"));
                    breedCodes.Add(new AnimalBreedCode("Water Buffalo", "BU"));
                    breedCodes.Add(new AnimalBreedCode("Welsh Black", "WB"));
                    breedCodes.Add(new AnimalBreedCode("Welsh Black Cross", "WBX"));
                    breedCodes.Add(new AnimalBreedCode("Welsh White", "WW"));
                    breedCodes.Add(new AnimalBreedCode("Welsh White Cross", "WWX"));
                    breedCodes.Add(new AnimalBreedCode("White Galloway", "WG"));
                    breedCodes.Add(new AnimalBreedCode("White Galloway Cross", "WGX"));
                    breedCodes.Add(new AnimalBreedCode("Whitebred Shorthorn", "WS"));
                    breedCodes.Add(new AnimalBreedCode("Whitebred Shorthorn Cross", "WSX"));
                    breedCodes.Add(new AnimalBreedCode("White Park", "WP"));
                    breedCodes.Add(new AnimalBreedCode("White Park Cross", "WPX"));
                    breedCodes.Add(new AnimalBreedCode("Yak", "YK"));
                    breedCodes.Add(new AnimalBreedCode("Yak Cross", "YKX"));
                    breedCodes.Add(new AnimalBreedCode("Zebu", "ZE"));
                }
            }
            else if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Sheep)
            {
                // Same language test as the cattle branch; only the animal type condition differs.
                if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es")
                {
                    // After sorting, this group becomes ASSAF, ASSAF de raza cruzada, AWASSI,
                    // AWASSI de raza cruzada, LATXA and so on. Each cross lands directly after its
                    // pure breed because its name extends the pure name, and a proper prefix sorts
                    // first.
                    breedCodes.Add(new AnimalBreedCode("LATXA", "LA"));
                    breedCodes.Add(new AnimalBreedCode("LATXA de raza cruzada", "LAX", true));
                    breedCodes.Add(new AnimalBreedCode("MANCHEGA", "MA"));
                    breedCodes.Add(new AnimalBreedCode("MANCHEGA de raza cruzada", "MAX", true));
                    breedCodes.Add(new AnimalBreedCode("LAUCANE", "LU"));
                    breedCodes.Add(new AnimalBreedCode("LAUCANE de raza cruzada", "LUX", true));
                    breedCodes.Add(new AnimalBreedCode("AWASSI", "AW"));
                    breedCodes.Add(new AnimalBreedCode("AWASSI de raza cruzada", "AWX", true));
                    breedCodes.Add(new AnimalBreedCode("ASSAF", "AS"));
                    breedCodes.Add(new AnimalBreedCode("ASSAF de raza cruzada", "ASX", true));
                }
                else
                {
                    // Several codes here also occur in the English cattle list with other meanings
                    // (BF, BR, CB, CD, SD, SH), so a code only identifies a breed together with
                    // the animal type that was active when it was chosen.
                    breedCodes.Add(new AnimalBreedCode("British Bleu du Maine", "BBM"));
                    breedCodes.Add(new AnimalBreedCode("Berrichon du Cher", "BC"));
                    breedCodes.Add(new AnimalBreedCode("British Charollais", "BCS"));
                    breedCodes.Add(new AnimalBreedCode("Blackface", "BF"));
                    breedCodes.Add(new AnimalBreedCode("Bluefaced Leicester", "BFL"));
                    breedCodes.Add(new AnimalBreedCode("Brecknock Hill Cheviot", "BHC"));
                    breedCodes.Add(new AnimalBreedCode("Border Leicester", "BL"));
                    breedCodes.Add(new AnimalBreedCode("Boreray", "BR"));
                    breedCodes.Add(new AnimalBreedCode("British Friesland", "BRF"));
                    breedCodes.Add(new AnimalBreedCode("British Milksheep", "BRM"));
                    breedCodes.Add(new AnimalBreedCode("British Oldenburg", "BRO"));
                    breedCodes.Add(new AnimalBreedCode("British Texel", "BRT"));
                    breedCodes.Add(new AnimalBreedCode("British Vendeen", "BRV"));
                    breedCodes.Add(new AnimalBreedCode("Beulah Speckled Face", "BSF"));
                    breedCodes.Add(new AnimalBreedCode("Black Welsh Mountain", "BWM"));
                    breedCodes.Add(new AnimalBreedCode("Beltex", "BX"));
                    breedCodes.Add(new AnimalBreedCode("Cambridge", "CB"));
                    breedCodes.Add(new AnimalBreedCode("Colbred", "CD"));
                    breedCodes.Add(new AnimalBreedCode("Clun Forest", "CF"));
                    breedCodes.Add(new AnimalBreedCode("Corriedale", "CRD"));
                    // This name and "Dartmoor " below end in a space that is kept as part of Name,
                    // so it takes part in Equals, GetHashCode, CompareTo and ToString.
                    breedCodes.Add(new AnimalBreedCode("Cheviot ", "CT"));
                    breedCodes.Add(new AnimalBreedCode("Cotswold", "CTS"));
                    breedCodes.Add(new AnimalBreedCode("Dalesbred", "DB"));
                    breedCodes.Add(new AnimalBreedCode("Devon Closewool", "DC"));
                    breedCodes.Add(new AnimalBreedCode("Devon and Cornwall Longwool", "DCL"));
                    breedCodes.Add(new AnimalBreedCode("Dorset Down", "DD"));
                    breedCodes.Add(new AnimalBreedCode("Derbyshire Gritstone", "DG"));
                    breedCodes.Add(new AnimalBreedCode("Dorset Horn", "DH"));
                    breedCodes.Add(new AnimalBreedCode("Dartmoor ", "DM"));
                    breedCodes.Add(new AnimalBreedCode("Dorper", "DP"));
                    breedCodes.Add(new AnimalBreedCode("Exmoor Horn", "EH"));
                    breedCodes.Add(new AnimalBreedCode("English Halfbred", "EHB"));
                    breedCodes.Add(new AnimalBreedCode("Greyface Dartmoor", "GDM"));
                    breedCodes.Add(new AnimalBreedCode("Hampshire Down", "HD"));
                    breedCodes.Add(new AnimalBreedCode("Herdwick", "HDW"));
                    breedCodes.Add(new AnimalBreedCode("Hebridian / St Kilda", "HEB"));
                    breedCodes.Add(new AnimalBreedCode("Hill Radnor", "HR"));
                    breedCodes.Add(new AnimalBreedCode("Ile de France", "IF"));
                    breedCodes.Add(new AnimalBreedCode("Jacob", "JB"));
                    breedCodes.Add(new AnimalBreedCode("Kerry Hill", "KH"));
                    breedCodes.Add(new AnimalBreedCode("Leicester Longwool", "LEL"));
                    breedCodes.Add(new AnimalBreedCode("Llanwenog", "LG"));
                    breedCodes.Add(new AnimalBreedCode("Lonk", "LK"));
                    breedCodes.Add(new AnimalBreedCode("Lincoln Longwool", "LL"));
                    breedCodes.Add(new AnimalBreedCode("Lleyn", "LY"));
                    breedCodes.Add(new AnimalBreedCode("Merino", "ME"));
                    breedCodes.Add(new AnimalBreedCode("Masham", "MH"));
                    breedCodes.Add(new AnimalBreedCode("Manx Loghtan", "ML"));
                    breedCodes.Add(new AnimalBreedCode("Mule", "MU"));
                    breedCodes.Add(new AnimalBreedCode("North Country Cheviot", "NCC"));
                    breedCodes.Add(new AnimalBreedCode("Norfolk Horn", "NH"));
                    breedCodes.Add(new AnimalBreedCode("Orkney / North Ronaldsay", "OKY"));
                    breedCodes.Add(new AnimalBreedCode("Oxford Down", "OXD"));
                    breedCodes.Add(new AnimalBreedCode("Portland", "PT"));
                    breedCodes.Add(new AnimalBreedCode("Polwarth", "PW"));
                    breedCodes.Add(new AnimalBreedCode("Rough Fell", "RF"));
                    breedCodes.Add(new AnimalBreedCode("Romney", "RM"));
                    breedCodes.Add(new AnimalBreedCode("Rouge de l’Ouest", "RQ"));
                    breedCodes.Add(new AnimalBreedCode("Ryeland", "RY"));
                    breedCodes.Add(new AnimalBreedCode("South Country Cheviot", "SCC"));
                    breedCodes.Add(new AnimalBreedCode("South Country Cheviot Heritage", "SCCH"));
                    breedCodes.Add(new AnimalBreedCode("Scottish Halfbred", "SCH"));
                    breedCodes.Add(new AnimalBreedCode("Southdown", "SD"));
                    breedCodes.Add(new AnimalBreedCode("Suffolk", "SF"));
                    breedCodes.Add(new AnimalBreedCode("Shetland", "SH"));
                    breedCodes.Add(new AnimalBreedCode("Shropshire", "SHP"));
                    breedCodes.Add(new AnimalBreedCode("Swaledale", "SW"));
                    breedCodes.Add(new AnimalBreedCode("South Wales Mountain", "SWM"));
                    breedCodes.Add(new AnimalBreedCode("Soay", "SY"));
                    breedCodes.Add(new AnimalBreedCode("Torddu Welsh Mountain Badger Faced", "TDWM"));
                    breedCodes.Add(new AnimalBreedCode("Teeswater", "TEE"));
                    breedCodes.Add(new AnimalBreedCode("Torwen Welsh Mountain Badger Faced", "TWWM"));
                    breedCodes.Add(new AnimalBreedCode("White Face Dartmoor", "WFD"));
                    breedCodes.Add(new AnimalBreedCode("White Faced Woodland", "WFW"));
                    breedCodes.Add(new AnimalBreedCode("Welsh Halfbred", "WH"));
                    breedCodes.Add(new AnimalBreedCode("Wiltshire Horn", "WSH"));
                    breedCodes.Add(new AnimalBreedCode("Welsh Hill Speckled Face", "WHSF"));
                    breedCodes.Add(new AnimalBreedCode("Wensleydale Longwool", "WL"));
                    breedCodes.Add(new AnimalBreedCode("Welsh Mountain", "WMT"));
                    breedCodes.Add(new AnimalBreedCode("Welsh Mule", "WMU"));
                    breedCodes.Add(new AnimalBreedCode("Zwartable", "ZZ"));
                }
            }
            else if (MicroSettings.Instance.SystemAnimalType == MicroSettings.AnimalType.Goats)
            {
                // Third and last animal type handled; an unmatched type skips all three branches
                // and adds nothing.
                if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es")
                {
                    // AL and MG here name ALPINA and MURCIANA-GRANADINA. In the English goat list,
                    // AL is American Lamancha and MG is Murcia-Granada, so lookups of these codes
                    // return different breeds under the two cultures.
                    breedCodes.Add(new AnimalBreedCode("ALPINA", "AL"));
                    breedCodes.Add(new AnimalBreedCode("ALPINA de raza cruzada", "ALX", true));
                    breedCodes.Add(new AnimalBreedCode("MURCIANA-GRANADINA", "MG"));
                    breedCodes.Add(new AnimalBreedCode("MURCIANA-GRANADINA de raza cruzada", "MGX", true));
                    breedCodes.Add(new AnimalBreedCode("SAANEN", "SA"));
                    breedCodes.Add(new AnimalBreedCode("SAANEN de raza cruzada", "SAX", true));
                }
                else
                {
                    // This list has no X-suffixed codes, and no entry passes the cross flag.
                    breedCodes.Add(new AnimalBreedCode("Anatolian Black", "AB"));
                    breedCodes.Add(new AnimalBreedCode("Argentata of Etna", "AE"));
                    breedCodes.Add(new AnimalBreedCode("American Lamancha", "AL"));
                    breedCodes.Add(new AnimalBreedCode("Anglo-Nubian", "AN"));
                    breedCodes.Add(new AnimalBreedCode("Alpine", "AP"));
                    breedCodes.Add(new AnimalBreedCode("Appenzell", "AZ"));
                    breedCodes.Add(new AnimalBreedCode("British Alpine", "BA"));
                    breedCodes.Add(new AnimalBreedCode("Benadir", "BD"));
                    breedCodes.Add(new AnimalBreedCode("Bionda dell'Adamello", "BDA"));
                    breedCodes.Add(new AnimalBreedCode("Belgian Fawn", "BF"));
                    breedCodes.Add(new AnimalBreedCode("Bhuj", "BJ"));
                    breedCodes.Add(new AnimalBreedCode("Booted", "BO"));
                    breedCodes.Add(new AnimalBreedCode("Brown Shorthair", "BS"));
                    breedCodes.Add(new AnimalBreedCode("Beetal", "BT"));
                    breedCodes.Add(new AnimalBreedCode("Chengdu Brown", "CB"));
                    breedCodes.Add(new AnimalBreedCode("Chamois Colored", "CC"));
                    breedCodes.Add(new AnimalBreedCode("Canary Island", "CI"));
                    breedCodes.Add(new AnimalBreedCode("Carpathian", "CN"));
                    breedCodes.Add(new AnimalBreedCode("Corsican", "CO"));
                    breedCodes.Add(new AnimalBreedCode("Charnequeira", "CQ"));
                    breedCodes.Add(new AnimalBreedCode("Daera Din Panah", "DDP"));
                    breedCodes.Add(new AnimalBreedCode("Damani", "DI"));
                    breedCodes.Add(new AnimalBreedCode("Danish Landrace", "DL"));
                    breedCodes.Add(new AnimalBreedCode("Don", "DO"));
                    breedCodes.Add(new AnimalBreedCode("Dutch Landrace", "DUL"));
                    breedCodes.Add(new AnimalBreedCode("Damascus", "DUS"));
                    breedCodes.Add(new AnimalBreedCode("Dutch Toggenburg", "DUT"));
                    breedCodes.Add(new AnimalBreedCode("Erzgebirge", "EZ"));
                    breedCodes.Add(new AnimalBreedCode("Finnish Landrace", "FL"));
                    breedCodes.Add(new AnimalBreedCode("Garganica", "GG"));
                    breedCodes.Add(new AnimalBreedCode("Golden Guernsey", "GGU"));
                    breedCodes.Add(new AnimalBreedCode("Grisons Striped", "GS"));
                    breedCodes.Add(new AnimalBreedCode("Girgentana", "GT"));
                    breedCodes.Add(new AnimalBreedCode("Hasi", "HI"));
                    // The entries here are not strictly in code or name order. That has no effect,
                    // because the sort below reorders everything by name.
                    breedCodes.Add(new AnimalBreedCode("Hungarian Improved", "HUI"));
                    breedCodes.Add(new AnimalBreedCode("Hongtong", "HT"));
                    breedCodes.Add(new AnimalBreedCode("Hailun", "HU"));
                    breedCodes.Add(new AnimalBreedCode("Irish", "IE"));
                    breedCodes.Add(new AnimalBreedCode("Jonica", "JA"));
                    breedCodes.Add(new AnimalBreedCode("Jamnapari", "JP"));
                    breedCodes.Add(new AnimalBreedCode("Kamori", "KI"));
                    breedCodes.Add(new AnimalBreedCode("Kinder", "KR"));
                    breedCodes.Add(new AnimalBreedCode("Loashan", "LN"));
                    breedCodes.Add(new AnimalBreedCode("Majorera", "MA"));
                    breedCodes.Add(new AnimalBreedCode("Maltese", "ME"));
                    breedCodes.Add(new AnimalBreedCode("Murcia-Granada", "MG"));
                    breedCodes.Add(new AnimalBreedCode("Mini Oberhasli", "MO"));
                    breedCodes.Add(new AnimalBreedCode("Messinese", "MSE"));
                    breedCodes.Add(new AnimalBreedCode("Murciana", "MU"));
                    breedCodes.Add(new AnimalBreedCode("Nigerian Dwarf", "ND"));
                    breedCodes.Add(new AnimalBreedCode("Norwegian", "NW"));
                    breedCodes.Add(new AnimalBreedCode("Oberhasli", "OB"));
                    breedCodes.Add(new AnimalBreedCode("Orobica", "OR"));
                    breedCodes.Add(new AnimalBreedCode("Peacock", "PE"));
                    breedCodes.Add(new AnimalBreedCode("Poitou", "PO"));
                    breedCodes.Add(new AnimalBreedCode("Pyrenean", "PY"));
                    breedCodes.Add(new AnimalBreedCode("Red Mediterranean", "RM"));
                    breedCodes.Add(new AnimalBreedCode("Russian White", "RW"));
                    breedCodes.Add(new AnimalBreedCode("Saanen", "SA"));
                    breedCodes.Add(new AnimalBreedCode("Sarda", "SD"));
                    breedCodes.Add(new AnimalBreedCode("Sable Saanen", "SS"));
                    breedCodes.Add(new AnimalBreedCode("Swedish Landrace", "SWL"));
                    breedCodes.Add(new AnimalBreedCode("Tauernsheck", "TAU"));
                    breedCodes.Add(new AnimalBreedCode("Thuringian", "THU"));
                    breedCodes.Add(new AnimalBreedCode("Toggenburg", "TOG"));
                    breedCodes.Add(new AnimalBreedCode("Verata", "VA"));
                    breedCodes.Add(new AnimalBreedCode("Valais Blackneck", "VB"));
                    breedCodes.Add(new AnimalBreedCode("White Shorthaired", "WS"));
                    breedCodes.Add(new AnimalBreedCode("Xinjiang", "XX"));
                }
            }

            // List.Sort with no comparer uses Comparer<AnimalBreedCode>.Default, which calls
            // CompareTo(AnimalBreedCode) and so orders by name with the current culture's string
            // comparison. For example, "Aberdeen Angus" and "Aberdeen Angus Cross" precede
            // "Abondance", since 'e' comes before 'o'. The sort is not stable, which matters only
            // for entries with equal names.
            breedCodes.Sort();
            // Inserted after sorting so that Unknown is always the first item, wherever its
            // looked-up name would otherwise sort. GetBreedCode scans in this same order.
            breedCodes.Insert(0, Unknown);

            return breedCodes;
        }

        #endregion

        #region ISerializable Support

        /// <summary>
        /// Writes the three fields under keys that the private constructor reads back by the same
        /// names. Adding or renaming a field means changing both sides together, or earlier
        /// serialized data will no longer restore that value.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iName", iName);
            info.AddValue("iCode", iCode);
            info.AddValue("iIsCrossBreed", iIsCrossBreed);
        }

        /// <summary>
        /// Invoked by the formatter through reflection, which is why it can be private. Field
        /// initializers run before this body. If a key is missing, GetString or GetBoolean throws
        /// SerializationException, the empty catch swallows it, and any field not yet assigned
        /// keeps its empty or false default. For example, data lacking iIsCrossBreed still restores
        /// the name and code.
        /// </summary>
        private AnimalBreedCode(SerializationInfo info, StreamingContext context)
        {
            try
            {
                // The order of reads decides how much is recovered: a failure on iName leaves all
                // three fields at their defaults, while a failure on iCode keeps only the name.
                this.iName = info.GetString("iName");
                this.iCode = info.GetString("iCode");
                this.iIsCrossBreed = info.GetBoolean("iIsCrossBreed");
            }
            catch (SerializationException)
            {
            }
        }

        #endregion

        #region IComparable Support

        /// <summary>
        /// Any argument that is not an AnimalBreedCode, null included, returns 1 and places this
        /// instance after it. Untyped sorts such as ArrayList.Sort call this non-generic overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is AnimalBreedCode) return this.CompareTo(obj as AnimalBreedCode);
            else return 1;
        }

        /// <summary>
        /// Delegates to string.CompareTo, which compares using the current culture, so the
        /// resulting order can differ between UI cultures. A null other throws
        /// NullReferenceException, while a null name on other sorts before any non-null name.
        /// </summary>
        public int CompareTo(AnimalBreedCode other)
        {
            // Example: "Jersey".CompareTo("Jersey Cross") is negative because a proper prefix
            // sorts first, which keeps each cross entry directly after its pure breed.
            return this.iName.CompareTo(other.iName);
        }

        #endregion
    }
}
