namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string CowDataView_ColumnTitle_ThreeQuarterCow {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ThreeQuarterCow", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ThreeQuarterCowBackLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ThreeQuarterCowBackLeft", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ThreeQuarterCowBackRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ThreeQuarterCowBackRight", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ThreeQuarterCowFrontLeft {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ThreeQuarterCowFrontLeft", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_ThreeQuarterCowFrontRight {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_ThreeQuarterCowFrontRight", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_TodaysDailyYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_TodaysDailyYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_TotalInParlourFeed {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_TotalInParlourFeed", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_TotalOutOfParlourFeedA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_TotalOutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_TotalOutOfParlourFeedB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_TotalOutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_UneatenOutOfParlourFeedA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_UneatenOutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_UneatenOutOfParlourFeedB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_UneatenOutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_VeterinaryAttention {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_VeterinaryAttention", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageComparableDailyMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageComparableDailyMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageComparableProductionRate {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageComparableProductionRate", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageConductivity {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageConductivity", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageDailyMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageDailyMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageEveningMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageEveningMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageMiddayMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageMiddayMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageMorningMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageMorningMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageUneatenOutOfParlourFeedA {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageUneatenOutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayAverageUneatenOutOfParlourFeedB {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayAverageUneatenOutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_XDayLactationTotal {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_XDayLactationTotal", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_YesterdaysDailyMilkYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_YesterdaysDailyMilkYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_ColumnTitle_YesterdaysDailyYield {
            get {
                return ResourceManager.GetString("CowDataView_ColumnTitle_YesterdaysDailyYield", resourceCulture);
            }
        }
        
        internal static string CowDataView_DueDateColumnText_DueInXDays {
            get {
                return ResourceManager.GetString("CowDataView_DueDateColumnText_DueInXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_DueDateColumnText_DueOnX {
            get {
                return ResourceManager.GetString("CowDataView_DueDateColumnText_DueOnX", resourceCulture);
            }
        }
        
        internal static string CowDataView_DueDateColumnText_DueToday {
            get {
                return ResourceManager.GetString("CowDataView_DueDateColumnText_DueToday", resourceCulture);
            }
        }
        
        internal static string CowDataView_DueDateColumnText_OverdueByXDays {
            get {
                return ResourceManager.GetString("CowDataView_DueDateColumnText_OverdueByXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_StatisticsRow_AverageTitle {
            get {
                return ResourceManager.GetString("CowDataView_StatisticsRow_AverageTitle", resourceCulture);
            }
        }
        
        internal static string CowDataView_StatisticsRow_TotalTitle {
            get {
                return ResourceManager.GetString("CowDataView_StatisticsRow_TotalTitle", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_AutoID_MissingAnimals {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_AutoID_MissingAnimals", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Billies {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Billies", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Bulls {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Bulls", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation_BarrenStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation_BarrenStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation_Calving {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation_Calving", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation_DeceasedStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation_DeceasedStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation_HeatDetection {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation_HeatDetection", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation_PregnancyDiagnosis {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation_PregnancyDiagnosis", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_CowInformation_YoungStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_CowInformation_YoungStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Drafting {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Drafting", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Feeding_DryingOff {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Feeding_DryingOff", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Feeding_InParlour {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Feeding_InParlour", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Feeding_OutOfParlour {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Feeding_OutOfParlour", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Feeding_Rations {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Feeding_Rations", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Feeding_SteamingUp {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Feeding_SteamingUp", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation_BarrenStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation_BarrenStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation_DeceasedStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation_DeceasedStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation_HeatDetection {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation_HeatDetection", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation_Kidding {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation_Kidding", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation_PregnancyDiagnosis {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation_PregnancyDiagnosis", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_GoatInformation_YoungStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_GoatInformation_YoungStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Health {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Health", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Health_DamagedTeats {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Health_DamagedTeats", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Health_Mastitis {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Health_Mastitis", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Health_ThreeQuarterCows {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Health_ThreeQuarterCows", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_Brinkmanship {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_Brinkmanship", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_Conductivity {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_Conductivity", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_CorrectedYields {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_CorrectedYields", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_DatedMilkYields {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_DatedMilkYields", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_HoldMilk {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_HoldMilk", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_MilkYieldInformation {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_MilkYieldInformation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_MilkYields {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_MilkYields", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_ProductionRates {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_ProductionRates", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Milking_SlowMilkers {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Milking_SlowMilkers", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_Rams {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_Rams", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation_BarrenStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation_BarrenStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation_DeceasedStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation_DeceasedStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation_HeatDetection {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation_HeatDetection", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation_Lambing {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation_Lambing", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation_PregnancyDiagnosis {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation_PregnancyDiagnosis", resourceCulture);
            }
        }
        
        internal static string CowDataView_ViewTitle_SheepInformation_YoungStock {
            get {
                return ResourceManager.GetString("CowDataView_ViewTitle_SheepInformation_YoungStock", resourceCulture);
            }
        }
        
        internal static string CowDataView_WarningFlagColumnText_FromXForXDays {
            get {
                return ResourceManager.GetString("CowDataView_WarningFlagColumnText_FromXForXDays", resourceCulture);
            }
        }
        
        internal static string CowDataView_WarningFlagColumnText_FromXForXHours {
            get {
                return ResourceManager.GetString("CowDataView_WarningFlagColumnText_FromXForXHours", resourceCulture);
            }
        }
        
        internal static string CowDataView_WarningFlagColumnText_OneShot {
            get {
                return ResourceManager.GetString("CowDataView_WarningFlagColumnText_OneShot", resourceCulture);
            }
        }
        
        internal static string CowDataView_WarningFlagColumnText_XDaysLeft {
            get {
                return ResourceManager.GetString("CowDataView_WarningFlagColumnText_XDaysLeft", resourceCulture);
            }
        }
        
        internal static string CowDataView_WarningFlagColumnText_XHoursLeft {
            get {
                return ResourceManager.GetString("CowDataView_WarningFlagColumnText_XHoursLeft", resourceCulture);
            }
        }
        
        internal static string CowDataViewColumnsSettings_Error_ResetAllViews {
            get {
                return ResourceManager.GetString("CowDataViewColumnsSettings_Error_ResetAllViews", resourceCulture);
            }
        }
        
        internal static string CowDataViewFiltersForm_SearchFilters_Title {
            get {
                return ResourceManager.GetString("CowDataViewFiltersForm_SearchFilters_Title", resourceCulture);
            }
        }
        
        internal static string CowDataViewFiltersForm_SearchJoin_And {
            get {
                return ResourceManager.GetString("CowDataViewFiltersForm_SearchJoin_And", resourceCulture);
            }
        }
        
        internal static string CowDataViewFiltersForm_SearchJoin_Or {
            get {
                return ResourceManager.GetString("CowDataViewFiltersForm_SearchJoin_Or", resourceCulture);
            }
        }
        
        internal static string CowDataViewFiltersForm_ViewFilters_Title {
            get {
                return ResourceManager.GetString("CowDataViewFiltersForm_ViewFilters_Title", resourceCulture);
            }
        }
        
        internal static string CowEditor_Title_Billies {
            get {
                return ResourceManager.GetString("CowEditor_Title_Billies", resourceCulture);
            }
        }
        
        internal static string CowEditor_Title_Bulls {
            get {
                return ResourceManager.GetString("CowEditor_Title_Bulls", resourceCulture);
            }
        }
        
        internal static string CowEditor_Title_Cows {
            get {
                return ResourceManager.GetString("CowEditor_Title_Cows", resourceCulture);
            }
        }
        
        internal static string CowEditor_Title_Goats {
            get {
                return ResourceManager.GetString("CowEditor_Title_Goats", resourceCulture);
            }
        }
        
        internal static string CowEditor_Title_Rams {
            get {
                return ResourceManager.GetString("CowEditor_Title_Rams", resourceCulture);
            }
        }
        
        internal static string CowEditor_Title_Sheep {
            get {
                return ResourceManager.GetString("CowEditor_Title_Sheep", resourceCulture);
            }
        }
        
        internal static string CowEditorPanel_DraftingTabText {
            get {
                return ResourceManager.GetString("CowEditorPanel_DraftingTabText", resourceCulture);
            }
        }
        
        internal static string CowEditorPanel_FeedingTabText {
            get {
                return ResourceManager.GetString("CowEditorPanel_FeedingTabText", resourceCulture);
            }
        }
        
        internal static string CowEditorPanel_MilkYieldsTabText {
            get {
                return ResourceManager.GetString("CowEditorPanel_MilkYieldsTabText", resourceCulture);
            }
        }
        
        internal static string CowEditorPanel_StatusTabText {
            get {
                return ResourceManager.GetString("CowEditorPanel_StatusTabText", resourceCulture);
            }
        }
        
        internal static string CowOperations_NoGroupSelectedError {
            get {
                return ResourceManager.GetString("CowOperations_NoGroupSelectedError", resourceCulture);
            }
        }
        
        internal static string CowSerializer_FileFormatException {
            get {
                return ResourceManager.GetString("CowSerializer_FileFormatException", resourceCulture);
            }
        }
        
        internal static string CowSerializer_FileNotFoundException {
            get {
                return ResourceManager.GetString("CowSerializer_FileNotFoundException", resourceCulture);
            }
        }
        
        internal static string CowSerializer_UnknownError {
            get {
                return ResourceManager.GetString("CowSerializer_UnknownError", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Button_CreateCows {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Button_CreateCows", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Button_CreateGoats {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Button_CreateGoats", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Button_CreateSheep {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Button_CreateSheep", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Messages_CreatingDummyMilkYields {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Messages_CreatingDummyMilkYields", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Messages_PleaseWait {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Messages_PleaseWait", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Messages_ResettingGroups {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Messages_ResettingGroups", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Messages_SavingRecords {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Messages_SavingRecords", resourceCulture);
            }
        }
        
        internal static string CreateDummyHerdForm_Messages_SortingDummyMilkYields {
            get {
                return ResourceManager.GetString("CreateDummyHerdForm_Messages_SortingDummyMilkYields", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_BillyNumberExistsErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_BillyNumberExistsErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_BullNumberExistsErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_BullNumberExistsErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_CowNumberExistsErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_CowNumberExistsErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_GoatNumberExistsErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_GoatNumberExistsErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_MissingCowNumberErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_MissingCowNumberErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_MissingHoldingNumberErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_MissingHoldingNumberErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_MissingNationalAnimalNumberErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_MissingNationalAnimalNumberErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_NationalAnimalNumberExistsErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_NationalAnimalNumberExistsErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_RamNumberExistsErrorText2 {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_RamNumberExistsErrorText2", resourceCulture);
            }
        }
        
        internal static string CreateNewCowsForm_SheepNumberExistsErrorText {
            get {
                return ResourceManager.GetString("CreateNewCowsForm_SheepNumberExistsErrorText", resourceCulture);
            }
        }
        
        internal static string CreateNewRationCalculationMethodForm_Header {
            get {
                return ResourceManager.GetString("CreateNewRationCalculationMethodForm_Header", resourceCulture);
            }
        }
        
        internal static string CreateNewRationCalculationMethodForm_RationCalculationTypes {
            get {
                return ResourceManager.GetString("CreateNewRationCalculationMethodForm_RationCalculationTypes", resourceCulture);
            }
        }
        
        internal static string CreateNewRationCalculationMethodForm_Title {
            get {
                return ResourceManager.GetString("CreateNewRationCalculationMethodForm_Title", resourceCulture);
            }
        }
        
        internal static string CSV_OpenFileDialog_Filter {
            get {
                return ResourceManager.GetString("CSV_OpenFileDialog_Filter", resourceCulture);
            }
        }
        
        internal static string CSV_OpenFileDialog_Title {
            get {
                return ResourceManager.GetString("CSV_OpenFileDialog_Title", resourceCulture);
            }
        }
        
        internal static string CustomAttentionHelperForm_NoAttentionCodeEntered {
            get {
                return ResourceManager.GetString("CustomAttentionHelperForm_NoAttentionCodeEntered", resourceCulture);
            }
        }
        
        internal static string CustomAttentionHelperForm_NoGroupSelectedError {
            get {
                return ResourceManager.GetString("CustomAttentionHelperForm_NoGroupSelectedError", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_ErrorAreaTooSmallMessage {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_ErrorAreaTooSmallMessage", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_Dry {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_Dry", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_DryingOff {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_DryingOff", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_FirstHeat {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_FirstHeat", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_FirstService {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_FirstService", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_IntroduceBilly {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_IntroduceBilly", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_IntroduceRam {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_IntroduceRam", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_NextKidding {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_NextKidding", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_NextLambing {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_NextLambing", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_PregnancyDiagnosis {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_PregnancyDiagnosis", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_RemoveBilly {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_RemoveBilly", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_RemoveRam {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_RemoveRam", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_SecondHeat {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_SecondHeat", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_SecondService {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_SecondService", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_SteamingUp {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_SteamingUp", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_ThirdHeat {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_ThirdHeat", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_FingerLegend_Today {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_FingerLegend_Today", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_Title_Cows {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_Title_Cows", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_Title_Goats {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_Title_Goats", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_Title_Sheep {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_Title_Sheep", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_ToolTip_InParlourFeed {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_ToolTip_InParlourFeed", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_ToolTip_StatusText {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_ToolTip_StatusText", resourceCulture);
            }
        }
        
        internal static string CycleCalendarPanel_ToolTip_YesterdaysYield {
            get {
                return ResourceManager.GetString("CycleCalendarPanel_ToolTip_YesterdaysYield", resourceCulture);
            }
        }
        
        internal static string DanishXLSXIdentificationFileImporter_Name {
            get {
                return ResourceManager.GetString("DanishXLSXIdentificationFileImporter_Name", resourceCulture);
            }
        }
        
        internal static string DataCompactorForm_RadioButton_SelectedText {
            get {
                return ResourceManager.GetString("DataCompactorForm_RadioButton_SelectedText", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Error_FileNotFound {
            get {
                return ResourceManager.GetString("DataImporterForm_Error_FileNotFound", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Header {
            get {
                return ResourceManager.GetString("DataImporterForm_Header", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Label_FilePath {
            get {
                return ResourceManager.GetString("DataImporterForm_Label_FilePath", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Label_FileType {
            get {
                return ResourceManager.GetString("DataImporterForm_Label_FileType", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Messages_FileError {
            get {
                return ResourceManager.GetString("DataImporterForm_Messages_FileError", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Messages_FileNotSupported {
            get {
                return ResourceManager.GetString("DataImporterForm_Messages_FileNotSupported", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Messages_FileOpenWriteError {
            get {
                return ResourceManager.GetString("DataImporterForm_Messages_FileOpenWriteError", resourceCulture);
            }
        }
    }
}
