namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string CowData_SortFirstLeft {
            get {
                return ResourceManager.GetString("CowData_SortFirstLeft", resourceCulture);
            }
        }
        
        internal static string CowData_SortFirstRight {
            get {
                return ResourceManager.GetString("CowData_SortFirstRight", resourceCulture);
            }
        }
        
        internal static string CowData_SortFlagA {
            get {
                return ResourceManager.GetString("CowData_SortFlagA", resourceCulture);
            }
        }
        
        internal static string CowData_SortFlagB {
            get {
                return ResourceManager.GetString("CowData_SortFlagB", resourceCulture);
            }
        }
        
        internal static string CowData_SortFlagC {
            get {
                return ResourceManager.GetString("CowData_SortFlagC", resourceCulture);
            }
        }
        
        internal static string CowData_SortFlagD {
            get {
                return ResourceManager.GetString("CowData_SortFlagD", resourceCulture);
            }
        }
        
        internal static string CowData_SortFlagE {
            get {
                return ResourceManager.GetString("CowData_SortFlagE", resourceCulture);
            }
        }
        
        internal static string CowData_SortFlagF {
            get {
                return ResourceManager.GetString("CowData_SortFlagF", resourceCulture);
            }
        }
        
        internal static string CowData_SortSecondLeft {
            get {
                return ResourceManager.GetString("CowData_SortSecondLeft", resourceCulture);
            }
        }
        
        internal static string CowData_SortSecondRight {
            get {
                return ResourceManager.GetString("CowData_SortSecondRight", resourceCulture);
            }
        }
        
        internal static string CowData_SteamingUpDate {
            get {
                return ResourceManager.GetString("CowData_SteamingUpDate", resourceCulture);
            }
        }
        
        internal static string CowData_TagCode {
            get {
                return ResourceManager.GetString("CowData_TagCode", resourceCulture);
            }
        }
        
        internal static string CowData_TestMilk {
            get {
                return ResourceManager.GetString("CowData_TestMilk", resourceCulture);
            }
        }
        
        internal static string CowData_ThreeQuarteredCow {
            get {
                return ResourceManager.GetString("CowData_ThreeQuarteredCow", resourceCulture);
            }
        }
        
        internal static string CowData_ThreeQuarteredCowBackLeft {
            get {
                return ResourceManager.GetString("CowData_ThreeQuarteredCowBackLeft", resourceCulture);
            }
        }
        
        internal static string CowData_ThreeQuarteredCowBackRight {
            get {
                return ResourceManager.GetString("CowData_ThreeQuarteredCowBackRight", resourceCulture);
            }
        }
        
        internal static string CowData_ThreeQuarteredCowFrontLeft {
            get {
                return ResourceManager.GetString("CowData_ThreeQuarteredCowFrontLeft", resourceCulture);
            }
        }
        
        internal static string CowData_ThreeQuarteredCowFrontRight {
            get {
                return ResourceManager.GetString("CowData_ThreeQuarteredCowFrontRight", resourceCulture);
            }
        }
        
        internal static string CowData_TodaysMilkYield {
            get {
                return ResourceManager.GetString("CowData_TodaysMilkYield", resourceCulture);
            }
        }
        
        internal static string CowData_TotalInParlourFeed {
            get {
                return ResourceManager.GetString("CowData_TotalInParlourFeed", resourceCulture);
            }
        }
        
        internal static string CowData_VeterinaryAttention {
            get {
                return ResourceManager.GetString("CowData_VeterinaryAttention", resourceCulture);
            }
        }
        
        internal static string CowData_YesterdaysMilkYield {
            get {
                return ResourceManager.GetString("CowData_YesterdaysMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataLoadErrorMessageForm_Button_LessInfromation {
            get {
                return ResourceManager.GetString("CowDataLoadErrorMessageForm_Button_LessInfromation", resourceCulture);
            }
        }
        
        internal static string CowDataLoadErrorMessageForm_Button_MoreInfromation {
            get {
                return ResourceManager.GetString("CowDataLoadErrorMessageForm_Button_MoreInfromation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ArtificialInseminationFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ArtificialInseminationFlag", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageComparableConductivityForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageComparableConductivityForXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageComparableDailyMilkYieldForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageComparableDailyMilkYieldForXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageComparableProductionRateForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageComparableProductionRateForXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageConductivity {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageConductivity", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageDailyMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageDailyMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageDailyMilkYieldForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageDailyMilkYieldForXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageProductionRate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageProductionRate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageUneatenOutOfParlourFeedA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageUneatenOutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_AverageUneatenOutOfParlourFeedB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_AverageUneatenOutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_BirthDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_BirthDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_BrandNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_BrandNumber", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_BreedCode {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_BreedCode", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_BrinkmanshipRecordX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_BrinkmanshipRecordX", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_BullingFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_BullingFlag", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CalvingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CalvingDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CalvingInterval {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CalvingInterval", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ColostrumFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ColostrumFlag", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityCovarianceToGroup {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityCovarianceToGroup", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityCovarianceToHerd {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityCovarianceToHerd", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityLineOfBestFit_Intercept {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityLineOfBestFit_Intercept", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityLineOfBestFit_Slope {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityLineOfBestFit_Slope", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityPercentage {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityPercentage", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityStandardDeviation {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityStandardDeviation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ConductivityVariance {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ConductivityVariance", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CowNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CowNumber", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CurrentHeatCycle {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CurrentHeatCycle", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CurrentProductionRate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CurrentProductionRate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CurveLactationTotal {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CurveLactationTotal", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CustomAttentionCodes {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CustomAttentionCodes", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_CustomAttentions {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_CustomAttentions", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyInParlourFeed {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyInParlourFeed", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield10 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield10", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield11 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield11", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield12 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield12", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield13 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield13", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield14 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield14", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield2 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield2", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield3 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield3", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield4 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield4", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield5 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield5", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield6 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield6", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield7 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield7", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield8 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield8", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYield9 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYield9", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYieldDeviation {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYieldDeviation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DailyMilkYieldTotal {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DailyMilkYieldTotal", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DamagedTeat {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DamagedTeat", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DamagedTeatLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DamagedTeatLeft", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DamagedTeatRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DamagedTeatRight", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord1 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord1", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord10 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord10", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord11 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord11", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord12 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord12", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord13 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord13", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord14 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord14", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord15 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord15", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord16 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord16", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord17 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord17", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord18 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord18", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord19 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord19", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord2 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord2", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord20 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord20", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord21 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord21", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord22 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord22", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord23 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord23", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord24 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord24", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord25 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord25", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord26 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord26", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord27 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord27", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord28 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord28", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord29 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord29", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord3 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord3", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord30 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord30", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord4 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord4", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord5 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord5", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord6 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord6", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord7 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord7", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord8 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord8", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkRecord9 {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkRecord9", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DatedMilkYieldMidday {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DatedMilkYieldMidday", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DateLastSeenByDraftingGate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DateLastSeenByDraftingGate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DateLastSeenByOutOfParlour {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DateLastSeenByOutOfParlour", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DaysInMilk {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DaysInMilk", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_Descendants {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Descendants", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DevaitionPercentage {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DevaitionPercentage", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DevaitionStandardDeviation {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DevaitionStandardDeviation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_Deviation {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Deviation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DeviationPercentage {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DeviationPercentage", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DryDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DryDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DryingOffDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DryingOffDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DumpMilk {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DumpMilk", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_DumpMilkFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_DumpMilkFlag", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ElectronicID {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ElectronicID", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ElectronicTagCode {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ElectronicTagCode", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_EveningMilkingXDayAverage {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_EveningMilkingXDayAverage", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_FemaleOffspringCount {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_FemaleOffspringCount", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_FootAttention {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_FootAttention", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_GeneticValue {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_GeneticValue", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_GoatNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_GoatNumber", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_Group {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Group", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_HealthAlert {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_HealthAlert", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_HeatAlert {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_HeatAlert", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_HighCellCount {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_HighCellCount", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_HoldAntibioticMilk {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_HoldAntibioticMilk", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_HoldMilk {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_HoldMilk", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_InCalendarStatusDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_InCalendarStatusDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_InParlourFeed {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_InParlourFeed", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_KiddingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_KiddingDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_KiddingInterval {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_KiddingInterval", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationNumber {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationNumber", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotal {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotal", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotal_LactationX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotal_LactationX", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor100Days {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor100Days", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor100Days_LactationX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor100Days_LactationX", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor150Days {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor150Days", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor150Days_LactationX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor150Days_LactationX", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor183Days {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor183Days", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor183Days_LactationX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor183Days_LactationX", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor365Days {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor365Days", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalFor365Days_LactationX {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalFor365Days_LactationX", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LactationTotalForXDays {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LactationTotalForXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LambingDate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LambingDate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LambingInterval {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LambingInterval", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_Last24HourYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Last24HourYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LastMilkingLength {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LastMilkingLength", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LitresPerKilogram {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LitresPerKilogram", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_LowYieldFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_LowYieldFlag", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_MaleOffspringCount {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_MaleOffspringCount", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ManualMilker {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ManualMilker", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ManualMilkerFlag {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ManualMilkerFlag", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_Mastitis {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_Mastitis", resourceCulture);
            }
        }
    }
}
