/*
 * Checks a product key that is kept Base64-encoded in a licence file, turns it into
 * licensed-component flags, and verifies an activation key against an MD5 hash of the product key
 * and the machine's OS serial number. The product key, the activation info and the computed flags
 * are static fields. A load or write through any instance therefore changes what the static
 * helpers return. CheckLicenceFile loads the key and runs CheckProductKey. GetLicencedComponents
 * caches flags from the second key group once that check passes. CheckProductActivation reads or
 * creates the activation file and compares its key with the hash. DaysUntilActivationRequired uses
 * whichever activation info was stored last.
 */
using System.IO;
using System.Security.Cryptography;

using System;
using System.Text;
using System.Management;
using System.Diagnostics;
using System.Globalization;

namespace TELLETIA.Micro.Settings
{
    public class LicenceController
    {
        #region Private Fields
        /// <summary>
        /// A key listed here fails CheckProductKey, and the licence and activation files are then
        /// deleted.
        /// </summary>
        string[] iLockedKeys = { "6796-FF7D-7E73-40A2-0224" };

        /// <summary>
        /// The activation info read or written most recently; DaysUntilActivationRequired reads its
        /// TimeStamp and Valid.
        /// </summary>
        private static ProductActivationInfo iActivationKey;
        /// <summary>
        /// The inverted second key group, used as LicencedComponent flags once iKeyCalculated is
        /// set.
        /// </summary>
        private static int                   iKey;
        /// <summary>
        /// Empty means no key is loaded yet; several members load the key on demand when they find
        /// it empty.
        /// </summary>
        private static string               iProductKey = string.Empty;
        private static bool                 iKeyCalculated = false;

        #endregion

        #region Public Methods

        public LicenceController()
        {
        }

        /// <summary>
        /// Deletes the activation file and the licence file where they exist; called when a key is
        /// locked out or all zero.
        /// </summary>
        private void RemoveLicenceFiles()
        {
            string filename = Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioActivationFile);
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            filename = Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile);
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        public bool CheckProductKey(string code)
        {
            // Expects five hyphen-separated hex groups. A missing group, a group shorter than two
            // characters, or non-hex text throws inside this try, and the method then returns
            // false.
            try
            {

                //custom code for product demo
                //code below is the universal key for demos

                if (code == "DEMO-0000-0000-0000-0000")
                {
                    return true;
                }
                else
                {
                    for (int i = 0; i < iLockedKeys.Length; i++)
                    {
                        if (iLockedKeys[i] == code)
                        {
                            EventLogWriter.WriteEntry("Licence Controller: " + "Error: Product key has been locked out, deleting activation files", EventLogEntryType.FailureAudit, EventLogWriterSources.TaskScheduler);
                            RemoveLicenceFiles();
                            return false;
                        }
                    }
                }

                #region key validation

                // break the codes up into 5 sets of 4
                string[] codes = code.Split('-');
                // a joins groups one and two, and b joins groups three and four; with four-digit
                // groups each is eight hex digits.
                string a = codes[0] + codes[1];
                string b = codes[2] + codes[3];
                // The fifth group is the expected checksum.
                uint sum = uint.Parse(codes[4], NumberStyles.HexNumber);

                // check the sum first
                // for every pair of code break the number down and 
                // calculate the checksum

                uint checkSum = uint.Parse(
                        codes[0].Substring(0, 2), System.Globalization.NumberStyles.HexNumber) +
                        uint.Parse(codes[1].Substring(0, 2), System.Globalization.NumberStyles.HexNumber);

                // The checksum adds the first two hex digits of each of the first four groups. For
                // example, groups starting 12, 34, 56 and 78 give 0x12+0x34+0x56+0x78 = 0x114, so
                // the fifth group must parse to 0x114.
                checkSum = checkSum + uint.Parse(codes[2].Substring(0, 2), NumberStyles.HexNumber) +
                    uint.Parse(codes[3].Substring(0, 2), NumberStyles.HexNumber);

                // the check sum value relating to the bits in the first pair are not the same as that received
                if (sum != checkSum)
                {
                    return false;
                }

                uint premultiple = uint.Parse(a, NumberStyles.HexNumber);
                uint postmultiple = uint.Parse(b, NumberStyles.HexNumber);

                // When all three values are zero, the checksum and the XOR test below would both
                // pass (0 ^ 0 = 0). This case is therefore rejected here, and the licence files
                // are deleted.
                if (premultiple == 0 && postmultiple == 0 && sum == 0)
                {
                    EventLogWriter.WriteEntry("Licence Controller: " + "Error: Product key invalid, deleting activation files", EventLogEntryType.FailureAudit, EventLogWriterSources.TaskScheduler);
                    RemoveLicenceFiles();
                    return false;
                }

                // b must equal a XOR (a shifted right by two). For example, a = 0x10 gives 0x10 ^
                // 0x04 = 0x14.
                uint resultCheck = premultiple ^ (premultiple >> 0x02);
                // is the number correct?
                if (postmultiple != resultCheck)
                {
                    return false;
                }

                // check to see if bit 9 of the inverted second code is set
                if ((~int.Parse(codes[1], NumberStyles.AllowHexSpecifier) & (1 << 9)) != (1 << 9))
                {
                    return false;
                }
                #endregion
                return true;
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Use this method to write the product key to the licence file.
        /// </summary>
        public bool CreateLicenceFile(string productKey)
        {
            // The key is stored as Base64 of its ASCII bytes. The key itself is not validated
            // here.
            byte[] plainBytes = Encoding.ASCII.GetBytes(productKey);
            string plainBase64;

            try
            {
                plainBase64 = Convert.ToBase64String(plainBytes, 0, plainBytes.Length);
            }
            catch (System.ArgumentNullException)
            {
                return false;
            }

            try
            {
                // Passing false overwrites any existing licence file.
                using (StreamWriter sw = new StreamWriter(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile), false, Encoding.ASCII))
                {
                    sw.Write(plainBase64);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                EventLogWriter.WriteEntry("Licence Controller: " + ex.ToString(), EventLogEntryType.FailureAudit, EventLogWriterSources.TaskScheduler);
                return false;
            }
            // The cached key changes only after the file is written.
            iProductKey = productKey;

            return true;
        }

        /// <summary>
        /// A missing path or file throws FileNotFoundException, which CheckLicenceFile turns into
        /// false. Read or decode errors are logged instead and give an empty string. An information
        /// entry is logged on every call.
        /// </summary>
        private string LoadProductKey()
        {
            EventLogWriter.WriteEntry("Licence Controller: " + "TELLETIA Lorbevio M5 detected", EventLogEntryType.Information, EventLogWriterSources.TaskScheduler);
            // obtain the licence file path
            string path = Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioLicenceFile);
            if (path == String.Empty || !File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            try
            {
                // read the licence file for product key value
                char[] charBase64 = null;
                byte[] baseResult;
                using (StreamReader sr = new StreamReader(path, Encoding.ASCII))
                {
                    // The buffer is sized from the file's byte length; ASCII gives one character
                    // per byte.
                    charBase64 = new char[sr.BaseStream.Length];
                    sr.Read(charBase64, 0, (int)sr.BaseStream.Length);
                    sr.Close();
                    sr.Dispose();
                }


                // using base64 decode the key
                baseResult = Convert.FromBase64CharArray(charBase64, 0, charBase64.Length);

                return Encoding.ASCII.GetString(baseResult);
            }
            catch (Exception ex)
            {
                EventLogWriter.WriteEntry("Licence Controller: " + ex.ToString(), EventLogEntryType.FailureAudit, EventLogWriterSources.TaskScheduler);
                return "";
            }
        }

        public bool CheckLicenceFile()
        {
            try
            {
                // An empty result from a failed decode still reaches CheckProductKey, where the
                // split gives only one group, so the check fails.
                iProductKey = LoadProductKey();
            }
            catch
            {
                // licence file not valid 
                return false;
            }

            // check for valid license key now
            return CheckProductKey(iProductKey);
        }

        /// <summary>
        /// Returns the licence key type for the product
        /// </summary>
        public static LicencedComponent GetLicencedComponents()
        {
            // Flags are computed once per process and then served from cache. A failed check is
            // not cached, so each later call retries the file.
            if (!iKeyCalculated)  //we can only get a key if we've got a valid licence file
            {
                LicenceController iLicenceChecker = new LicenceController();
                if (!iLicenceChecker.CheckLicenceFile())
                {
                    return LicencedComponent.None;
                }

                // get the key from the stored product key and invert it
                string[] codes = iProductKey.Split('-');
                // For example, a second group of 0000 inverts to -1, which has every flag bit set.
                iKey = ~int.Parse(codes[1], NumberStyles.AllowHexSpecifier);
                iKeyCalculated = true;
            }

            // key already calculated
            return (LicencedComponent)iKey;
        }
        /// <summary>
        /// Check to see if the LicenceType flag is set within the manager
        /// </summary>
        public static bool IsLicencedComponent(LicencedComponent l)
        {
            LicencedComponent m = GetLicencedComponents();
            // True only when every bit of l is also set in the current flags.
            return ((m & l) == l);
        }

        public static string GetProductKey()
        {
            //getting product key directly does not discern if it is valid

            if (iProductKey == string.Empty)
            {
                LicenceController iLicenceChecker = new LicenceController();

                iProductKey = iLicenceChecker.LoadProductKey();
            }

            return iProductKey;
        }

        public static string GetSystemID()
        {
            // Queries WMI for Win32_OperatingSystem and returns the SerialNumber of the first
            // instance, or an empty string when there is none; this is the machine part of the
            // activation hash.
            ManagementClass        managementClass   = new ManagementClass("Win32_OperatingSystem");
            managementClass.Options.UseAmendedQualifiers = true;
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                return managementObject.Properties["SerialNumber"].Value.ToString();
            }
            return "";
        }

        public ProductActivationInfo GetProductActivationKey()
        {
            string activationFilePath = Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioActivationFile);

            // The result starts as invalid with the current time. The activation file holds a
            // Base64 date on its first line and a Base64 key on its second.
            ProductActivationInfo pai =  new ProductActivationInfo() {Valid = false, TimeStamp = DateTime.Now};
            if (File.Exists(activationFilePath))
            {
                try
                {
                    string base64key, base64date;
                    using (StreamReader sr = new StreamReader(activationFilePath, Encoding.ASCII))
                    {
                        base64date = sr.ReadLine();
                        base64key = sr.ReadLine();
                        sr.Close();
                    }

                    char[] charBase64Date = base64date.ToCharArray();
                    char[] charBase64Key = base64key.ToCharArray();

                    try
                    {
                        // The key is decoded, and Valid set, only when the date parses under the
                        // invariant culture. If the parse fails, the out parameter leaves
                        // TimeStamp at DateTime.MinValue and Valid stays false.
                        if (DateTime.TryParse(Encoding.ASCII.GetString(Convert.FromBase64CharArray(charBase64Date, 0, charBase64Date.Length)), CultureInfo.InvariantCulture, DateTimeStyles.None, out pai.TimeStamp))
                        {
                            pai.Key = Encoding.ASCII.GetString(Convert.FromBase64CharArray(charBase64Key, 0, charBase64Key.Length));
                            pai.Valid = true;
                        }
                    }
                    catch
                    {
                        // A Base64 decode error also gives invalid info stamped DateTime.MinValue.
                        pai = new ProductActivationInfo() { Valid = false, TimeStamp = DateTime.MinValue };
                    }
                }
                catch (Exception ex)
                {
                    EventLogWriter.WriteEntry("Licence Controller: " + ex.ToString(), EventLogEntryType.FailureAudit, EventLogWriterSources.TaskScheduler);
                }
            }
            else
            {
                // When the file is absent, a placeholder file is written, but this call still
                // returns the invalid default. CheckProductActivation stores that return value,
                // replacing what CreateActivationFile cached.
                CreateActivationFile("00000000000000000000000000000000");
            }

            return pai;
        }

        public bool CreateActivationFile(string key)
        {
            byte[] plainBytes = Encoding.ASCII.GetBytes(key);
            // The date is stored as an invariant short date (MM/dd/yyyy), so the time of day is
            // lost and a timestamp read back falls at midnight.
            byte[] plainDateBytes = Encoding.ASCII.GetBytes(DateTime.Now.ToString("d", CultureInfo.InvariantCulture));
            string plainBase64, plainDateBase64;

            try
            {
                plainBase64 = Convert.ToBase64String(plainBytes, 0, plainBytes.Length);
                plainDateBase64 = Convert.ToBase64String(plainDateBytes, 0, plainDateBytes.Length);
            }
            catch (System.ArgumentNullException)
            {
                return false;
            }

            try
            {
                using (StreamWriter sw = new StreamWriter(Paths.GetFolderPath(Paths.FolderPaths.TELLETIALorbevioActivationFile), false, Encoding.ASCII))
                {
                    sw.WriteLine(plainDateBase64);
                    sw.WriteLine(plainBase64);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                EventLogWriter.WriteEntry("Licence Controller: " + ex.ToString(), EventLogEntryType.FailureAudit, EventLogWriterSources.TaskScheduler);
                return false;
            }
            // The cache records the current time, not the stored date-only value.
            iActivationKey = new ProductActivationInfo()
            {
                Key = key,
                TimeStamp = DateTime.Now,
                Valid = true
            };

            return true;
        }
        #endregion

        #region MD5 Routines
        /// <summary>
        /// Hashes the bytes of the input in Encoding.Default and returns lowercase hex with two
        /// digits per byte; the branch below pads bytes under 16. Any exception gives an empty
        /// string.
        /// </summary>
        private static string GetMd5Hash(string input)
        {
            byte[] stream = Encoding.Default.GetBytes(input);
            try
            {
                MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
                byte[] hashBytes = md5CryptoServiceProvider.ComputeHash(stream);
                string finalHash = "";
                foreach (byte hash in hashBytes)
                {
                    if (hash < 16) finalHash += "0" + hash.ToString("x");
                    else finalHash += hash.ToString("x");
                }
                return finalHash;
            }
            catch { return ""; }
        }
        private static bool VerifyMd5Hash(string input, string hash)
        {
            string hashOfInput = GetMd5Hash(input);
            // The compare ignores case, so an activation key in uppercase hex still matches.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            return (0 == comparer.Compare(hashOfInput, hash));
        }
        #endregion

        #region Activation Related Code
        /// <summary>
        /// Only call this function after calling GetProductKey
        /// </summary>
        public bool CheckProductActivation()
        {
            try
            {
                // A missing licence file throws in LoadProductKey, and this method then returns
                // false.
                if (iProductKey == string.Empty)
                {
                    iProductKey = LoadProductKey();
                }

                iActivationKey = GetProductActivationKey();
            }
            catch
            {
                return false;
            }

            // The expected activation key is the MD5 hex of the product key, a colon and the OS
            // serial number.
            return VerifyMd5Hash(iProductKey + ":" + GetSystemID(), iActivationKey.Key);
        }
        public static bool ProductIsActivated
        {
            get
            {
                // Each read makes a new instance, so the licence and activation files are checked
                // again every time.
                LicenceController iLicenceController = new LicenceController();
                return iLicenceController.CheckProductActivation();
            }
        }

        public bool CheckActivationKey(string key)
        {
            if (iProductKey == string.Empty)
            {
                // Only the static key cache is checked, so the key can also come from
                // CheckLicenceFile or CheckProductActivation.
                throw new ArgumentException("GetProductKey method must be called before calling CheckActivationKey method");
            }

            return VerifyMd5Hash(iProductKey + ":" + GetSystemID(), key);
        }

        public bool IsActivationRequired()
        {
            // Activation is required when the activation check fails and 30 days or fewer remain.
            return !(CheckProductActivation()) && !(DaysUntilActivationRequired > 30);
        }

        public int DaysUntilActivationRequired
        {
            get
            {
                DateTime timeStamp = DateTime.Now;

                if (iActivationKey.Valid)
                {
                    timeStamp = iActivationKey.TimeStamp;
                }

                // Counts 60 days from the stored timestamp, never below zero. For example, a
                // timestamp 45 days old gives 15, and IsActivationRequired then reports true.
                // Without valid info the timestamp is now, which gives 60.
                return Math.Max(0, 60 - DateTime.Now.Subtract(timeStamp).Days);
            }
        }

        #endregion

        public static bool IsDemoVersion()
        {
            // The result of CheckLicenceFile is ignored; only the cached key is compared with the
            // demo key. When the file is missing the key stays empty, and the method returns
            // false.
            if (iProductKey == String.Empty) // not loaded yet, do in a temporary instance...
            {
                LicenceController temp = new LicenceController();
                temp.CheckLicenceFile();
            }

            return iProductKey == ("DEMO-0000-0000-0000-0000");
        }
    }
}
