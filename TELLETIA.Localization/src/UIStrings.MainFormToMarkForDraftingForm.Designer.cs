namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string MainForm_MainMenu_EditMenu_Operations_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Operations_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Operations_Goats {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Operations_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Operations_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Operations_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Search_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Search_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Search_Goats {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Search_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Search_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Search_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Backup_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Backup_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Backup_Goats {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Backup_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Backup_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Backup_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Close {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Close", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Exit {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Exit", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Restore_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Restore_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Restore_Goat {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Restore_Goat", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_FileMenu_Restore_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_FileMenu_Restore_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_Delete_NoSelection_Cows {
            get {
                return ResourceManager.GetString("MainForm_Message_Delete_NoSelection_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_Delete_NoSelection_Goats {
            get {
                return ResourceManager.GetString("MainForm_Message_Delete_NoSelection_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_Delete_NoSelection_Sheep {
            get {
                return ResourceManager.GetString("MainForm_Message_Delete_NoSelection_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_DeleteMultiple_Cows {
            get {
                return ResourceManager.GetString("MainForm_Message_DeleteMultiple_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_DeleteMultiple_Goats {
            get {
                return ResourceManager.GetString("MainForm_Message_DeleteMultiple_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_DeleteMultiple_Sheep {
            get {
                return ResourceManager.GetString("MainForm_Message_DeleteMultiple_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_DeleteSingle_Cows {
            get {
                return ResourceManager.GetString("MainForm_Message_DeleteSingle_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_DeleteSingle_Goats {
            get {
                return ResourceManager.GetString("MainForm_Message_DeleteSingle_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_Message_DeleteSingle_Sheep {
            get {
                return ResourceManager.GetString("MainForm_Message_DeleteSingle_Sheep", resourceCulture);
            }
        }
        
        internal static string Mainform_Messages_DemoVersion {
            get {
                return ResourceManager.GetString("Mainform_Messages_DemoVersion", resourceCulture);
            }
        }
        
        internal static string Mainform_Messages_SavingData {
            get {
                return ResourceManager.GetString("Mainform_Messages_SavingData", resourceCulture);
            }
        }
        
        internal static string Mainform_Messages_UnsavedChangesToView {
            get {
                return ResourceManager.GetString("Mainform_Messages_UnsavedChangesToView", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_DefaultView {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_DefaultView", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_ClearAllFlags {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_ClearAllFlags", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_ClearSortingFlags {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_ClearSortingFlags", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_MissingCows {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_MissingCows", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_MissingGoats {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_MissingGoats", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_MissingSheep {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_MissingSheep", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_AI {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_AI", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_BULL {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_BULL", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_DRY {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_DRY", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_MAS {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_MAS", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_QuickSort {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_QuickSort", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SLOW {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SLOW", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFirstLeft {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFirstLeft", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFirstRight {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFirstRight", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFlagA {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFlagA", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFlagB {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFlagB", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFlagC {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFlagC", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFlagD {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFlagD", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFlagE {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFlagE", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortFlagF {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortFlagF", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortSecondLeft {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortSecondLeft", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_SortSecondRight {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_SortSecondRight", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_TEST {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_TEST", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Drafting_SetFlag_VET {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Drafting_SetFlag_VET", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_CalculateRations {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_CalculateRations", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_DryingOff {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_DryingOff", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_EditInParlourFeed {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_EditInParlourFeed", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_EditOutOfParlourFeedA {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_EditOutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_EditOutOfParlourFeedB {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_EditOutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_EditRationCalculations {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_EditRationCalculations", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_OutOfParlour {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_OutOfParlour", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_OutOfParlourAttentions {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_OutOfParlourAttentions", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_OutOfParlourAttentions_Download {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_OutOfParlourAttentions_Download", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_Rations {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_Rations", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Feeding_SteamingUp {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Feeding_SteamingUp", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Filter {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Filter", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_AdministerMedicine {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_AdministerMedicine", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_ClearMastitis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_ClearMastitis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_EditMedicines {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_EditMedicines", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_FlagMastitis_BackLeft {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_FlagMastitis_BackLeft", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_FlagMastitis_BackRight {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_FlagMastitis_BackRight", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_FlagMastitis_FrontLeft {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_FlagMastitis_FrontLeft", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_FlagMastitis_FrontRight {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_FlagMastitis_FrontRight", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_FlagMastitis_Left {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_FlagMastitis_Left", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_FlagMastitis_Right {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_FlagMastitis_Right", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_Mastitis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_Mastitis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_MastitisHalves {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_MastitisHalves", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_MastitisQuarters {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_MastitisQuarters", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_ThreeQuarterCows {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_ThreeQuarterCows", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Health_ToggleTestMilkFlag {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Health_ToggleTestMilkFlag", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Attentions {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Attentions", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_BarrenStock {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_BarrenStock", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Calendar_Cows {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Calendar_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Calendar_Goats {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Calendar_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Calendar_Sheep {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Calendar_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Calving {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Calving", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ChangeBreedCode {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ChangeBreedCode", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ChangeGroup {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ChangeGroup", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ChangeStatus {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ChangeStatus", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_DeceasedStock {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_DeceasedStock", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_EnterPregnancyDiagnosis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_EnterPregnancyDiagnosis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_HeatDetection {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_HeatDetection", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Kidding {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Kidding", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Lambing {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Lambing", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ListBillies {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ListBillies", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ListBulls {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ListBulls", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ListCows {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ListCows", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ListGoats {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ListGoats", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ListRams {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ListRams", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ListSheep {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ListSheep", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_PregnancyDiagnosis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_PregnancyDiagnosis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Title_Cows {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Title_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Title_Goats {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Title_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_Title_Sheep {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_Title_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_TransferOff {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_TransferOff", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ViewBrinkmanship {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ViewBrinkmanship", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ViewConductivityAnalysis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ViewConductivityAnalysis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ViewMilkYieldAnalysis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ViewMilkYieldAnalysis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_ViewStatistics {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_ViewStatistics", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Information_YoungStock {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Information_YoungStock", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_Brinkmanship {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_Brinkmanship", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_ConductivityAnalysis {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_ConductivityAnalysis", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_DatedMilkYields {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_DatedMilkYields", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_EnterMilkYield {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_EnterMilkYield", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_HoldMilk {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_HoldMilk", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_LactationTotals {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_LactationTotals", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_Last30MilkYields {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_Last30MilkYields", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_MilkYieldInformation {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_MilkYieldInformation", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_ProductionRates {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_ProductionRates", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_Milking_SlowMilkers {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_Milking_SlowMilkers", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_TasksGroup {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_TasksGroup", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_ViewGroup {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_ViewGroup", resourceCulture);
            }
        }
        
        internal static string MainForm_NavigationMenu_ViewType {
            get {
                return ResourceManager.GetString("MainForm_NavigationMenu_ViewType", resourceCulture);
            }
        }
        
        internal static string MainForm_QuickFindText_Cow {
            get {
                return ResourceManager.GetString("MainForm_QuickFindText_Cow", resourceCulture);
            }
        }
        
        internal static string MainForm_QuickFindText_Goat {
            get {
                return ResourceManager.GetString("MainForm_QuickFindText_Goat", resourceCulture);
            }
        }
        
        internal static string MainForm_QuickFindText_Sheep {
            get {
                return ResourceManager.GetString("MainForm_QuickFindText_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_ToolBar_MarkForDrafting_Cows {
            get {
                return ResourceManager.GetString("MainForm_ToolBar_MarkForDrafting_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_ToolBar_MarkForDrafting_Goats {
            get {
                return ResourceManager.GetString("MainForm_ToolBar_MarkForDrafting_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_ToolBar_MarkForDrafting_Sheep {
            get {
                return ResourceManager.GetString("MainForm_ToolBar_MarkForDrafting_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Updates_CheckForUpdates {
            get {
                return ResourceManager.GetString("MainForm_Updates_CheckForUpdates", resourceCulture);
            }
        }
        
        internal static string MainForm_Updates_DownloadingNewUpdate {
            get {
                return ResourceManager.GetString("MainForm_Updates_DownloadingNewUpdate", resourceCulture);
            }
        }
        
        internal static string MainForm_Updates_DownloadingUpdate {
            get {
                return ResourceManager.GetString("MainForm_Updates_DownloadingUpdate", resourceCulture);
            }
        }
        
        internal static string MainForm_Updates_ErrorDownloading {
            get {
                return ResourceManager.GetString("MainForm_Updates_ErrorDownloading", resourceCulture);
            }
        }
        
        internal static string MainForm_Updates_NoUpdatesAvailable {
            get {
                return ResourceManager.GetString("MainForm_Updates_NoUpdatesAvailable", resourceCulture);
            }
        }
        
        internal static string MainForm_Updates_UpdateAvailable {
            get {
                return ResourceManager.GetString("MainForm_Updates_UpdateAvailable", resourceCulture);
            }
        }
        
        internal static string MainForm_UploadButton_LastAction {
            get {
                return ResourceManager.GetString("MainForm_UploadButton_LastAction", resourceCulture);
            }
        }
        
        internal static string MainForm_UploadButton_SendToControl {
            get {
                return ResourceManager.GetString("MainForm_UploadButton_SendToControl", resourceCulture);
            }
        }
        
        internal static string MainForm_UploadButton_SendToMicroM5 {
            get {
                return ResourceManager.GetString("MainForm_UploadButton_SendToMicroM5", resourceCulture);
            }
        }
        
        internal static string MainForm_UploadButton_SendToMicroMarque3s {
            get {
                return ResourceManager.GetString("MainForm_UploadButton_SendToMicroMarque3s", resourceCulture);
            }
        }
        
        internal static string MainForm_UploadButton_SendToMicroMarque4 {
            get {
                return ResourceManager.GetString("MainForm_UploadButton_SendToMicroMarque4", resourceCulture);
            }
        }
        
        internal static string MainForm_UploadButton_SendToOutOfParlour {
            get {
                return ResourceManager.GetString("MainForm_UploadButton_SendToOutOfParlour", resourceCulture);
            }
        }
        
        internal static string MaleAnimal {
            get {
                return ResourceManager.GetString("MaleAnimal", resourceCulture);
            }
        }
        
        internal static string MaleAnimalImporter_Name {
            get {
                return ResourceManager.GetString("MaleAnimalImporter_Name", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Billy_Breeding {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Billy_Breeding", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Billy_Deceased {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Billy_Deceased", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Billy_Sterile {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Billy_Sterile", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Billy_Unknown {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Billy_Unknown", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Billy_YoungStock {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Billy_YoungStock", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Bull_Breeding {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Bull_Breeding", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Bull_Deceased {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Bull_Deceased", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Bull_Sterile {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Bull_Sterile", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Bull_Unknown {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Bull_Unknown", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Bull_YoungStock {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Bull_YoungStock", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Ram_Breeding {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Ram_Breeding", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Ram_Deceased {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Ram_Deceased", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Ram_Sterile {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Ram_Sterile", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Ram_Unknown {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Ram_Unknown", resourceCulture);
            }
        }
        
        internal static string MaleAnimalStatus_Ram_YoungStock {
            get {
                return ResourceManager.GetString("MaleAnimalStatus_Ram_YoungStock", resourceCulture);
            }
        }
        
        internal static string MarkForDraftingForm_AIFlag {
            get {
                return ResourceManager.GetString("MarkForDraftingForm_AIFlag", resourceCulture);
            }
        }
    }
}
