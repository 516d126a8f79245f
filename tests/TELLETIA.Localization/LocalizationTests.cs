/*
 * Checks LocaleManager's UI string lookup and EnumNames' display names against the string table. A
 * found key returns its text and fills in any format arguments. A missing key, or a format given
 * too few arguments, comes back as an "ERROR: key ..." text instead of an exception. EnumNames
 * either reads a string built from a key prefix and the member name, or splits the member name at
 * its capitals.
 */
using System;
using TELLETIA.Localization;
using Xunit;

namespace TELLETIA.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void UIStringLookupFindsFormatsAndReportsMissingKeys()
        {
            Assert.Equal("Information", LocaleManager.GetUIString("AboutBox_Assembly_Information"));
            Assert.True(LocaleManager.TryGetUIString("AboutBox_Assembly_Information", out string found));
            Assert.Equal("Information", found);

            // The arguments 3 and 7 fill the text's two placeholders, which gives "3-7-day".
            Assert.Equal("Cows Feed Intake Divergence from 3-7-day Average",
                LocaleManager.GetUIString("WelcomeScreenPanel_OutOfParlourPanel_XDaysAverageUneatenFeed_Cows", 3, 7));

            Assert.False(LocaleManager.TryGetUIString("No_Such_Key", out string missing));
            Assert.Null(missing);
            Assert.Equal("ERROR: No_Such_Key STRING MISSING", LocaleManager.GetUIString("No_Such_Key"));
            // Format arguments passed with a missing key do not change the missing-key text.
            Assert.Equal("ERROR: No_Such_Key STRING MISSING", LocaleManager.GetUIString("No_Such_Key", 1));
        }

        [Fact]
        public void FormatWithTooFewArgumentsIsReportedByKey()
        {
            // One argument for a text that takes two gives the format error named by its key, not
            // a FormatException.
            Assert.Equal("ERROR: WelcomeScreenPanel_OutOfParlourPanel_XDaysAverageUneatenFeed_Cows STRING FORMAT INCORRECT",
                LocaleManager.GetUIString("WelcomeScreenPanel_OutOfParlourPanel_XDaysAverageUneatenFeed_Cows", 3));
        }

        private enum Priority { Low, HighPriority }

        private enum CalendarStatus { Served, Pregnant, Dry }

        [Fact]
        public void EnumNamesAreLocalisedOrSpacedAtCapitals()
        {
            // HighPriority is called without a prefix, so its name is split before each capital:
            // "High Priority".
            Assert.Equal("High Priority", EnumNames<Priority>.GetName(Priority.HighPriority));
            Assert.Equal(new[] { "Low", "High Priority" }, EnumNames<Priority>.GetNamesArray());

            string served = LocaleManager.GetUIString("CalendarStatus_Cow_Served");
            Assert.DoesNotContain("ERROR", served);
            // With a prefix, the key is the prefix, an underscore and the member name, so Served
            // reads CalendarStatus_Cow_Served.
            Assert.Equal(served, EnumNames<CalendarStatus>.GetName(CalendarStatus.Served, "CalendarStatus_Cow"));
            // Members passed after the prefix are left out: Pregnant is dropped, which leaves
            // Served and Dry in declaration order.
            Assert.Equal(new[] { served, LocaleManager.GetUIString("CalendarStatus_Cow_Dry") },
                EnumNames<CalendarStatus>.GetNamesArray("CalendarStatus_Cow", CalendarStatus.Pregnant));
        }
    }
}
