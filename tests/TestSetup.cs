using System;
using System.IO;
using TELLETIA.Micro.Settings;
using Xunit;

// Forms, the licence file and the settings singletons are shared by the whole program, so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELLETIA.Tests
{
    internal static class TestSetup
    {
        /// <summary>
        /// A product key that CheckProductKey refuses (its groups are not hexadecimal); it lets the
        /// code behind the licence gate read a key, as a user's refused key would.
        /// </summary>
        public const string RefusedProductKey = "TESTKEY-NOTVALID";

        /// <summary>
        /// Writes the refused key into the licence file, as tests that create animals must.
        /// </summary>
        public static void WriteRefusedLicenceFile()
        {
            Assert.False(new LicenceController().CheckProductKey(RefusedProductKey));
            Assert.True(new LicenceController().CreateLicenceFile(RefusedProductKey));
        }

        /// <summary>
        /// A new empty folder for one test's files.
        /// </summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "telletia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The stubs/ folder of the checkout, found above the tests' output folder.
        /// </summary>
        public static string FindStubs()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "stubs");
        }
    }
}
