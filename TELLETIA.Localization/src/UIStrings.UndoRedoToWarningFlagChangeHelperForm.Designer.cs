namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string UndoRedo_AdmisterMedicine_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_AdmisterMedicine_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_AdmisterMedicine_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_AdmisterMedicine_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_AdmisterMedicine_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_AdmisterMedicine_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_AnimalHistoryEvent {
            get {
                return ResourceManager.GetString("UndoRedo_AnimalHistoryEvent", resourceCulture);
            }
        }
        
        internal static string UndoRedo_BrandChanged {
            get {
                return ResourceManager.GetString("UndoRedo_BrandChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeArtificialInseminationFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeArtificialInseminationFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeBirthDate {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeBirthDate", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeBreedCode {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeBreedCode", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeBullingFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeBullingFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeFootAttention {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeFootAttention", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeGroup {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeGroup", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeHighCellCount {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeHighCellCount", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeInParlourFeed {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeInParlourFeed", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeLactationNumber {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeLactationNumber", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeMastitisFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeMastitisFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeName {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeName", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeNationalAnimalNumber {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeNationalAnimalNumber", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeNumberOfPregnancies {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeNumberOfPregnancies", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeOutOfParlourFeed_ConsoleSteamUpAdd {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeOutOfParlourFeed_ConsoleSteamUpAdd", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeOutOfParlourFeed_ConsoleSteamUpDays {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeOutOfParlourFeed_ConsoleSteamUpDays", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeOutOfParlourFeedA {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeOutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeOutOfParlourFeedB {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeOutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeQuickSort {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeQuickSort", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeSlowMilkerFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeSlowMilkerFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeSortFirstLeft {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeSortFirstLeft", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeSortFirstRight {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeSortFirstRight", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeSortSecondLeft {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeSortSecondLeft", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeSortSecondRight {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeSortSecondRight", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeTestMilkFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeTestMilkFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeThreeQuarteredAnimal {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeThreeQuarteredAnimal", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ChangeVeterinaryAttentionFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ChangeVeterinaryAttentionFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ClearSortingFlags {
            get {
                return ResourceManager.GetString("UndoRedo_ClearSortingFlags", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ArtificialInseminationFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ArtificialInseminationFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_BullingFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_BullingFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ColostrumFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ColostrumFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_DamagedLeftTeatFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_DamagedLeftTeatFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_DamagedRightTeatFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_DamagedRightTeatFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_DumpMilkFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_DumpMilkFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_FootAttentionFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_FootAttentionFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_GeneticValueChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_GeneticValueChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_GroupChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_GroupChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_HealthAlertChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_HealthAlertChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_HeatAlertChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_HeatAlertChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_HighCellCountFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_HighCellCountFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_HoldAntibioticMilkFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_HoldAntibioticMilkFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_HoldMilkFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_HoldMilkFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_InParlourFeedChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_InParlourFeedChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_LactationTotalChnaged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_LactationTotalChnaged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ManualMilkerFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ManualMilkerFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisBackLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisBackLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisBackRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisBackRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisFrontLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisFrontLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisFrontRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisFrontRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_MastitisRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_MastitisRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_NameChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_NameChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_NationalAnimalNumberChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_NationalAnimalNumberChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_NumberOfPregnanciesChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_NumberOfPregnanciesChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_OutOfParlourFeedAChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_OutOfParlourFeedAChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_OutOfParlourFeedBChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_OutOfParlourFeedBChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_QuickSortChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_QuickSortChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_SlowMilkerFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_SlowMilkerFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_SortFirstLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_SortFirstLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_SortFirstRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_SortFirstRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_SortSecondLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_SortSecondLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_SortSecondRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_SortSecondRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_TestMilkFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_TestMilkFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ThreeQuarterBackLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ThreeQuarterBackLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ThreeQuarterBackRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ThreeQuarterBackRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ThreeQuarterFrontLeftFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ThreeQuarterFrontLeftFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_ThreeQuarterFrontRightFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_ThreeQuarterFrontRightFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowDataView_VeterinaryFlagChanged {
            get {
                return ResourceManager.GetString("UndoRedo_CowDataView_VeterinaryFlagChanged", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowEditorChanges_Billies {
            get {
                return ResourceManager.GetString("UndoRedo_CowEditorChanges_Billies", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowEditorChanges_Bulls {
            get {
                return ResourceManager.GetString("UndoRedo_CowEditorChanges_Bulls", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowEditorChanges_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_CowEditorChanges_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowEditorChanges_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_CowEditorChanges_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowEditorChanges_Rams {
            get {
                return ResourceManager.GetString("UndoRedo_CowEditorChanges_Rams", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowEditorChanges_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_CowEditorChanges_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CowOperationsChange {
            get {
                return ResourceManager.GetString("UndoRedo_CowOperationsChange", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CreateCow {
            get {
                return ResourceManager.GetString("UndoRedo_CreateCow", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CreateGoat {
            get {
                return ResourceManager.GetString("UndoRedo_CreateGoat", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CreateSheep {
            get {
                return ResourceManager.GetString("UndoRedo_CreateSheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CustomAttention_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_CustomAttention_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CustomAttention_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_CustomAttention_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CustomAttention_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_CustomAttention_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CustomAttention_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_CustomAttention_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CustomAttention_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_CustomAttention_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_CustomAttention_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_CustomAttention_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_Delete_Multiple_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_Delete_Multiple_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_Delete_Multiple_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_Delete_Multiple_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_Delete_Multiple_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_Delete_Multiple_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_DeleteCow {
            get {
                return ResourceManager.GetString("UndoRedo_DeleteCow", resourceCulture);
            }
        }
        
        internal static string UndoRedo_DeleteCows {
            get {
                return ResourceManager.GetString("UndoRedo_DeleteCows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_DeleteGoat {
            get {
                return ResourceManager.GetString("UndoRedo_DeleteGoat", resourceCulture);
            }
        }
        
        internal static string UndoRedo_DeleteSheep {
            get {
                return ResourceManager.GetString("UndoRedo_DeleteSheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_EditLactationCurveEntry {
            get {
                return ResourceManager.GetString("UndoRedo_EditLactationCurveEntry", resourceCulture);
            }
        }
        
        internal static string UndoRedo_FeedChanged_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_FeedChanged_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_FeedChanged_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_FeedChanged_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_FeedChanged_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_FeedChanged_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_FeedChanged_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_FeedChanged_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_FeedChanged_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_FeedChanged_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_FeedChanged_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_FeedChanged_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_GroupChanged_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_GroupChanged_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_GroupChanged_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_GroupChanged_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_GroupChanged_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_GroupChanged_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_GroupChanged_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_GroupChanged_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_GroupChanged_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_GroupChanged_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_GroupChanged_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_GroupChanged_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_MarkCowsForDrafting {
            get {
                return ResourceManager.GetString("UndoRedo_MarkCowsForDrafting", resourceCulture);
            }
        }
        
        internal static string UndoRedo_MilkRecordingAdded_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_MilkRecordingAdded_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_MilkRecordingAdded_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_MilkRecordingAdded_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_MilkRecordingAdded_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_MilkRecordingAdded_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_MoveLactationCurveEntry {
            get {
                return ResourceManager.GetString("UndoRedo_MoveLactationCurveEntry", resourceCulture);
            }
        }
        
        internal static string UndoRedo_NothingToRedo {
            get {
                return ResourceManager.GetString("UndoRedo_NothingToRedo", resourceCulture);
            }
        }
        
        internal static string UndoRedo_NothingToUndo {
            get {
                return ResourceManager.GetString("UndoRedo_NothingToUndo", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ParentsChanged_Billies {
            get {
                return ResourceManager.GetString("UndoRedo_ParentsChanged_Billies", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ParentsChanged_Bulls {
            get {
                return ResourceManager.GetString("UndoRedo_ParentsChanged_Bulls", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ParentsChanged_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_ParentsChanged_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ParentsChanged_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_ParentsChanged_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ParentsChanged_Rams {
            get {
                return ResourceManager.GetString("UndoRedo_ParentsChanged_Rams", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ParentsChanged_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_ParentsChanged_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_PregnancyDiagnosisResult {
            get {
                return ResourceManager.GetString("UndoRedo_PregnancyDiagnosisResult", resourceCulture);
            }
        }
        
        internal static string UndoRedo_RationCalculation {
            get {
                return ResourceManager.GetString("UndoRedo_RationCalculation", resourceCulture);
            }
        }
        
        internal static string UndoRedo_RestoreData {
            get {
                return ResourceManager.GetString("UndoRedo_RestoreData", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanged_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanged_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanged_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanged_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanged_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanged_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanged_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanged_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanged_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanged_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanged_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanged_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToAborted_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToAborted_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToAborted_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToAborted_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToAborted_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToAborted_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToAborted_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToAborted_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToAborted_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToAborted_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToAborted_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToAborted_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToCalved_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToCalved_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToCalved_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToCalved_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToCalved_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToCalved_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToCalved_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToCalved_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToCalved_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToCalved_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToCalved_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToCalved_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToServed_Cows {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToServed_Cows", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToServed_Cows_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToServed_Cows_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToServed_Goats {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToServed_Goats", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToServed_Goats_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToServed_Goats_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToServed_Sheep {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToServed_Sheep", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChangedToServed_Sheep_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChangedToServed_Sheep_Multiple", resourceCulture);
            }
        }
        
        internal static string UndoRedo_StatusChanging {
            get {
                return ResourceManager.GetString("UndoRedo_StatusChanging", resourceCulture);
            }
        }
        
        internal static string UndoRedo_TagCodeChange {
            get {
                return ResourceManager.GetString("UndoRedo_TagCodeChange", resourceCulture);
            }
        }
        
        internal static string UndoRedo_ToggleTestMilkFlag {
            get {
                return ResourceManager.GetString("UndoRedo_ToggleTestMilkFlag", resourceCulture);
            }
        }
        
        internal static string UndoRedo_TransferOff {
            get {
                return ResourceManager.GetString("UndoRedo_TransferOff", resourceCulture);
            }
        }
        
        internal static string UndoRedo_TransferOff_Multiple {
            get {
                return ResourceManager.GetString("UndoRedo_TransferOff_Multiple", resourceCulture);
            }
        }
        
        internal static string WarningFlag_Settings_NonPersistentDate {
            get {
                return ResourceManager.GetString("WarningFlag_Settings_NonPersistentDate", resourceCulture);
            }
        }
        
        internal static string WarningFlag_Settings_NonPersistentOneShot {
            get {
                return ResourceManager.GetString("WarningFlag_Settings_NonPersistentOneShot", resourceCulture);
            }
        }
        
        internal static string WarningFlag_Settings_PersistentFalse {
            get {
                return ResourceManager.GetString("WarningFlag_Settings_PersistentFalse", resourceCulture);
            }
        }
        
        internal static string WarningFlag_Settings_PersistentTrue {
            get {
                return ResourceManager.GetString("WarningFlag_Settings_PersistentTrue", resourceCulture);
            }
        }
        
        internal static string WarningFlagChangeHelperForm_Header {
            get {
                return ResourceManager.GetString("WarningFlagChangeHelperForm_Header", resourceCulture);
            }
        }
        
        internal static string WarningFlagChangeHelperForm_Label_FlagName {
            get {
                return ResourceManager.GetString("WarningFlagChangeHelperForm_Label_FlagName", resourceCulture);
            }
        }
        
        internal static string WarningFlagChangeHelperForm_Label_From {
            get {
                return ResourceManager.GetString("WarningFlagChangeHelperForm_Label_From", resourceCulture);
            }
        }
        
        internal static string WarningFlagChangeHelperForm_Label_To {
            get {
                return ResourceManager.GetString("WarningFlagChangeHelperForm_Label_To", resourceCulture);
            }
        }
    }
}
