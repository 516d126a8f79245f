namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string CowDataView_ColumnTitle_MastitisBackLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MastitisBackLeft", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MastitisBackRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MastitisBackRight", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MastitisFrontLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MastitisFrontLeft", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MastitisFrontRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MastitisFrontRight", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MastitisLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MastitisLeft", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MastitisRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MastitisRight", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MiddayMilkingXDayAverage {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MiddayMilkingXDayAverage", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkConductivityRecordX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkConductivityRecordX", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord1 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord1", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord10 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord10", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord11 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord11", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord12 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord12", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord13 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord13", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord14 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord14", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord15 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord15", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord16 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord16", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord17 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord17", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord18 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord18", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord19 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord19", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord2 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord2", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord20 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord20", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord21 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord21", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord22 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord22", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord23 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord23", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord24 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord24", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord25 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord25", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord26 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord26", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord27 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord27", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord28 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord28", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord29 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord29", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord3 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord3", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord30 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord30", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord4 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord4", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord5 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord5", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord6 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord6", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord7 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord7", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord8 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord8", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecord9 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecord9", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp1 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp1", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp10 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp10", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp11 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp11", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp12 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp12", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp13 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp13", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp14 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp14", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp15 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp15", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp16 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp16", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp17 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp17", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp18 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp18", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp19 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp19", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp2 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp2", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp20 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp20", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp21 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp21", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp22 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp22", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp23 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp23", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp24 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp24", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp25 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp25", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp26 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp26", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp27 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp27", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp28 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp28", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp29 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp29", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp3 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp3", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp30 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp30", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp4 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp4", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp5 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp5", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp6 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp6", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp7 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp7", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp8 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp8", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStamp9 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStamp9", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkRecordTimeStampX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkRecordTimeStampX", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkYieldDeviation {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkYieldDeviation", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkYieldLineOfBestFit_Intercept {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkYieldLineOfBestFit_Intercept", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkYieldLineOfBestFit_Slope {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkYieldLineOfBestFit_Slope", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MilkYieldRecordX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MilkYieldRecordX", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MonthPredictedYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MonthPredictedYield", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MonthSimplePredictedYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MonthSimplePredictedYield", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_MorningMilkingXDayAverage {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MorningMilkingXDayAverage", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_Name {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Name", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NationalAnimalNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NationalAnimalNumber", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecording {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecording", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecording_CellCount {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecording_CellCount", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecording_Conductivity {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecording_Conductivity", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecording_DryExtract {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecording_DryExtract", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecording_FatValue {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecording_FatValue", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecording_ProteinValue {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecording_ProteinValue", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecordingIsGenerated {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecordingIsGenerated", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecordingIsUserGenerated {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecordingIsUserGenerated", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecordingLength {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecordingLength", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecordingStall {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecordingStall", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestMilkRecordingTimeStamp {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestMilkRecordingTimeStamp", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NewestRealMilkRecording {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NewestRealMilkRecording", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextCalvingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextCalvingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextHeatCycle {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextHeatCycle", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextHeatCycleDue {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextHeatCycleDue", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextKiddingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextKiddingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextLambingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextLambingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextPregnancyDiagnosis {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextPregnancyDiagnosis", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NextPregnancyDiagnosisDue {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NextPregnancyDiagnosisDue", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NumberOfPregnancies {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NumberOfPregnancies", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_NumberOfServices {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_NumberOfServices", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageNumberOfVisits {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageNumberOfVisits", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageNumberOfVisitsForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageNumberOfVisitsForXDays", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitLength {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitLength", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitLengthXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitLengthXDays", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitsLength {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitsLength", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitsLengthForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageTotalVisitsLengthForXDays", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedA", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedAForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedAForXDays", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedB", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedBForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourAverageUneatenFeedBForXDays", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourConsoleStreamUpAdd {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourConsoleStreamUpAdd", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourConsoleStreamUpDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourConsoleStreamUpDays", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourFeedA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourFeedA", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourFeedB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourFeedB", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourTotalVisitsLength {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourTotalVisitsLength", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourVisits {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourVisits", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourXDayAverageNumberOfVisits {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourXDayAverageNumberOfVisits", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_OutOfParlourXDayAverageTotalVisitsLength {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_OutOfParlourXDayAverageTotalVisitsLength", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PredictedDailyMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PredictedDailyMilkYield", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PredictedNextCalvingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PredictedNextCalvingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousCalvingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousCalvingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousDailyInParlourFeed {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousDailyInParlourFeed", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousHeatCycle {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousHeatCycle", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousInParlourFeed {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousInParlourFeed", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousKiddingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousKiddingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousLambingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousLambingDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousMilkRecording {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousMilkRecording", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousRealMilkRecording {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousRealMilkRecording", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_PreviousServiceDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_PreviousServiceDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_QuickSort {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_QuickSort", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_ServiceDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ServiceDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SheepNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SheepNumber", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SlowMilkerFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SlowMilkerFlag", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFirstLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFirstLeft", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFirstRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFirstRight", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFlagA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFlagA", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFlagB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFlagB", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFlagC {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFlagC", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFlagD {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFlagD", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFlagE {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFlagE", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortFlagF {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortFlagF", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortSecondLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortSecondLeft", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SortSecondRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SortSecondRight", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_StallLastMilkedAt {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_StallLastMilkedAt", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_Status {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Status", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_SteamingUpDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_SteamingUpDate", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_TableRowNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_TableRowNumber", resourceCulture);
            }
        }


        internal static string CowDataView_ColumnTitle_TestMilk {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_TestMilk", resourceCulture);
            }
        }
    }
}
