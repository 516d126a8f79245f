namespace TELLETIA.Localization {
    internal partial class UIStrings {

        internal static string FeedingView_DailyFeedRationLabelText {
            get {
                return ResourceManager.GetString("FeedingView_DailyFeedRationLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_DailyFeedRationValueLabelText {
            get {
                return ResourceManager.GetString("FeedingView_DailyFeedRationValueLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedALabelText {
            get {
                return ResourceManager.GetString("FeedingView_FeedALabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedBLabelText {
            get {
                return ResourceManager.GetString("FeedingView_FeedBLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedHistoryGraph_DailyFeedInformationText {
            get {
                return ResourceManager.GetString("FeedingView_FeedHistoryGraph_DailyFeedInformationText", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedHistoryGraph_DailyFeedPlotTitle {
            get {
                return ResourceManager.GetString("FeedingView_FeedHistoryGraph_DailyFeedPlotTitle", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedHistoryGraph_Title {
            get {
                return ResourceManager.GetString("FeedingView_FeedHistoryGraph_Title", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedHistoryGraph_XAxisTitle {
            get {
                return ResourceManager.GetString("FeedingView_FeedHistoryGraph_XAxisTitle", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedHistoryGraph_Y2AxisTitle {
            get {
                return ResourceManager.GetString("FeedingView_FeedHistoryGraph_Y2AxisTitle", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedHistoryGraph_YAxisTitle {
            get {
                return ResourceManager.GetString("FeedingView_FeedHistoryGraph_YAxisTitle", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedSplitText {
            get {
                return ResourceManager.GetString("FeedingView_FeedSplitText", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedText_InParlour {
            get {
                return ResourceManager.GetString("FeedingView_FeedText_InParlour", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedText_OutOfParlourFeedA {
            get {
                return ResourceManager.GetString("FeedingView_FeedText_OutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedText_OutOfParlourFeedB {
            get {
                return ResourceManager.GetString("FeedingView_FeedText_OutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedToolTipText_InParlour {
            get {
                return ResourceManager.GetString("FeedingView_FeedToolTipText_InParlour", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedToolTipText_OutOfParlourFeedA {
            get {
                return ResourceManager.GetString("FeedingView_FeedToolTipText_OutOfParlourFeedA", resourceCulture);
            }
        }
        
        internal static string FeedingView_FeedToolTipText_OutOfParlourFeedB {
            get {
                return ResourceManager.GetString("FeedingView_FeedToolTipText_OutOfParlourFeedB", resourceCulture);
            }
        }
        
        internal static string FeedingView_InParlourFeedLabelText {
            get {
                return ResourceManager.GetString("FeedingView_InParlourFeedLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_Kilograms_Text {
            get {
                return ResourceManager.GetString("FeedingView_Kilograms_Text", resourceCulture);
            }
        }
        
        internal static string FeedingView_TotalFeedALabelText {
            get {
                return ResourceManager.GetString("FeedingView_TotalFeedALabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_TotalFeedBLabelText {
            get {
                return ResourceManager.GetString("FeedingView_TotalFeedBLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_TotalFeedRationLabelText {
            get {
                return ResourceManager.GetString("FeedingView_TotalFeedRationLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_UneatenFeedALabelText {
            get {
                return ResourceManager.GetString("FeedingView_UneatenFeedALabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_UneatenFeedBLabelText {
            get {
                return ResourceManager.GetString("FeedingView_UneatenFeedBLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_Visits_Text {
            get {
                return ResourceManager.GetString("FeedingView_Visits_Text", resourceCulture);
            }
        }
        
        internal static string FeedingView_VisitsLabelText {
            get {
                return ResourceManager.GetString("FeedingView_VisitsLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_XDayAverageUneatenFeedALabelText {
            get {
                return ResourceManager.GetString("FeedingView_XDayAverageUneatenFeedALabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_XDayAverageUneatenFeedBLabelText {
            get {
                return ResourceManager.GetString("FeedingView_XDayAverageUneatenFeedBLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_XDayAverageVisitsLabelText {
            get {
                return ResourceManager.GetString("FeedingView_XDayAverageVisitsLabelText", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_AddPointTitle {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_AddPointTitle", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_ConfirmDeleteMessage {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_ConfirmDeleteMessage", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_EditPointTitle {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_EditPointTitle", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Error_MissingName {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Error_MissingName", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Error_NoSelectionForDelete {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Error_NoSelectionForDelete", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Error_NoSelectionForEdit {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Error_NoSelectionForEdit", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Error_TooFewRows {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Error_TooFewRows", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_FeedTableColumns_MilkYield {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_FeedTableColumns_MilkYield", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_FeedTableColumns_Ration {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_FeedTableColumns_Ration", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Header {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Header", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Label_MilkYield {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Label_MilkYield", resourceCulture);
            }
        }
        
        internal static string FeedTableAddEditPointForm_Label_Ration {
            get {
                return ResourceManager.GetString("FeedTableAddEditPointForm_Label_Ration", resourceCulture);
            }
        }
        
        internal static string FeedTableEditorForm_Header {
            get {
                return ResourceManager.GetString("FeedTableEditorForm_Header", resourceCulture);
            }
        }
        
        internal static string FeedTableEditorForm_Label_TableName {
            get {
                return ResourceManager.GetString("FeedTableEditorForm_Label_TableName", resourceCulture);
            }
        }
        
        internal static string FeedTableEditorForm_Title {
            get {
                return ResourceManager.GetString("FeedTableEditorForm_Title", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_CheckBox_EnableMaximumFeedAdjust {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_CheckBox_EnableMaximumFeedAdjust", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Error_MaxLessThanMinFeed {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Error_MaxLessThanMinFeed", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Error_MissingName {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Error_MissingName", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_GroupBox_Calculation {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_GroupBox_Calculation", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_GroupBox_ChangeLimits {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_GroupBox_ChangeLimits", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_GroupBox_Values {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_GroupBox_Values", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Header {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Header", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_CalculationName {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_CalculationName", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_ConcentrateRate {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_ConcentrateRate", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_MaintenancePlus {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_MaintenancePlus", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_MaximumFeed {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_MaximumFeed", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_MaximumGain {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_MaximumGain", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_MaximumLoss {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_MaximumLoss", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_MinimumFeed {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_MinimumFeed", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_Percentage {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_Percentage", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Label_RationMethod {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Label_RationMethod", resourceCulture);
            }
        }
        
        internal static string FeedToYieldEditorForm_Title {
            get {
                return ResourceManager.GetString("FeedToYieldEditorForm_Title", resourceCulture);
            }
        }
        
        internal static string FeedUsageMonitorBinLayout_SeperateBins {
            get {
                return ResourceManager.GetString("FeedUsageMonitorBinLayout_SeperateBins", resourceCulture);
            }
        }
        
        internal static string FeedUsageMonitorBinLayout_SingleBin {
            get {
                return ResourceManager.GetString("FeedUsageMonitorBinLayout_SingleBin", resourceCulture);
            }
        }
        
        internal static string FelixcanBirthFileImporter_Name {
            get {
                return ResourceManager.GetString("FelixcanBirthFileImporter_Name", resourceCulture);
            }
        }
        
        internal static string FelixcanIdentificationFileImporter_Name {
            get {
                return ResourceManager.GetString("FelixcanIdentificationFileImporter_Name", resourceCulture);
            }
        }
        
        internal static string FemaleAnimal {
            get {
                return ResourceManager.GetString("FemaleAnimal", resourceCulture);
            }
        }
        
        internal static string FemaleAnimalStatusView_ResetStatusError {
            get {
                return ResourceManager.GetString("FemaleAnimalStatusView_ResetStatusError", resourceCulture);
            }
        }
        
        internal static string Files_DefaultBackupFileName {
            get {
                return ResourceManager.GetString("Files_DefaultBackupFileName", resourceCulture);
            }
        }
        
        internal static string Files_FileNameFilterString {
            get {
                return ResourceManager.GetString("Files_FileNameFilterString", resourceCulture);
            }
        }
        
        internal static string FirstRunWizard_ConfirmExitMessage {
            get {
                return ResourceManager.GetString("FirstRunWizard_ConfirmExitMessage", resourceCulture);
            }
        }
        
        internal static string GeneticValueImporter_Name {
            get {
                return ResourceManager.GetString("GeneticValueImporter_Name", resourceCulture);
            }
        }
        
        internal static string GroupCollection_DefaultGroupName {
            get {
                return ResourceManager.GetString("GroupCollection_DefaultGroupName", resourceCulture);
            }
        }
        
        internal static string GroupCollectionEditorForm_Error_AnimalsInGroup {
            get {
                return ResourceManager.GetString("GroupCollectionEditorForm_Error_AnimalsInGroup", resourceCulture);
            }
        }
        
        internal static string GroupCollectionEditorForm_Error_CannotDeleteAll {
            get {
                return ResourceManager.GetString("GroupCollectionEditorForm_Error_CannotDeleteAll", resourceCulture);
            }
        }
        
        internal static string GroupCollectionEditorForm_Error_NoDeleteSelection {
            get {
                return ResourceManager.GetString("GroupCollectionEditorForm_Error_NoDeleteSelection", resourceCulture);
            }
        }
        
        internal static string GroupCollectionEditorForm_Error_NoEditSelection {
            get {
                return ResourceManager.GetString("GroupCollectionEditorForm_Error_NoEditSelection", resourceCulture);
            }
        }
        
        internal static string GroupGraphingPanel_Title {
            get {
                return ResourceManager.GetString("GroupGraphingPanel_Title", resourceCulture);
            }
        }
        
        internal static string GroupReport_GroupRowAverageTitle {
            get {
                return ResourceManager.GetString("GroupReport_GroupRowAverageTitle", resourceCulture);
            }
        }
        
        internal static string GroupReport_GroupRowRowsTitle {
            get {
                return ResourceManager.GetString("GroupReport_GroupRowRowsTitle", resourceCulture);
            }
        }
        
        internal static string GroupReport_GroupRowSumTitle {
            get {
                return ResourceManager.GetString("GroupReport_GroupRowSumTitle", resourceCulture);
            }
        }
        
        internal static string GroupReport_GroupRowText {
            get {
                return ResourceManager.GetString("GroupReport_GroupRowText", resourceCulture);
            }
        }
        
        internal static string GroupReport_RenderTimeHeader {
            get {
                return ResourceManager.GetString("GroupReport_RenderTimeHeader", resourceCulture);
            }
        }
        
        internal static string GroupReport_RenderTimeHeader_Description {
            get {
                return ResourceManager.GetString("GroupReport_RenderTimeHeader_Description", resourceCulture);
            }
        }
        
        internal static string GroupReport_TimeHeader_Date {
            get {
                return ResourceManager.GetString("GroupReport_TimeHeader_Date", resourceCulture);
            }
        }
        
        internal static string GroupReport_TimeHeader_MilkingEndTime {
            get {
                return ResourceManager.GetString("GroupReport_TimeHeader_MilkingEndTime", resourceCulture);
            }
        }
        
        internal static string GroupReport_TimeHeader_MilkingStartTime {
            get {
                return ResourceManager.GetString("GroupReport_TimeHeader_MilkingStartTime", resourceCulture);
            }
        }
        
        internal static string InParlourOutOfParlourChoiceForm_Header_GetData {
            get {
                return ResourceManager.GetString("InParlourOutOfParlourChoiceForm_Header_GetData", resourceCulture);
            }
        }
        
        internal static string InParlourOutOfParlourChoiceForm_Header_SendData {
            get {
                return ResourceManager.GetString("InParlourOutOfParlourChoiceForm_Header_SendData", resourceCulture);
            }
        }
        
        internal static string Label_CowNumber {
            get {
                return ResourceManager.GetString("Label_CowNumber", resourceCulture);
            }
        }
        
        internal static string Label_Days {
            get {
                return ResourceManager.GetString("Label_Days", resourceCulture);
            }
        }
        
        internal static string Label_GoatNumber {
            get {
                return ResourceManager.GetString("Label_GoatNumber", resourceCulture);
            }
        }
        
        internal static string Label_Kilograms {
            get {
                return ResourceManager.GetString("Label_Kilograms", resourceCulture);
            }
        }
        
        internal static string Label_MillilitresPerMinute_Text {
            get {
                return ResourceManager.GetString("Label_MillilitresPerMinute_Text", resourceCulture);
            }
        }
        
        internal static string Label_MilliSimenes_Text {
            get {
                return ResourceManager.GetString("Label_MilliSimenes_Text", resourceCulture);
            }
        }
        
        internal static string Label_MinutesSeconds_Text {
            get {
                return ResourceManager.GetString("Label_MinutesSeconds_Text", resourceCulture);
            }
        }
        
        internal static string Label_No_Text {
            get {
                return ResourceManager.GetString("Label_No_Text", resourceCulture);
            }
        }
        
        internal static string Label_SheepNumber {
            get {
                return ResourceManager.GetString("Label_SheepNumber", resourceCulture);
            }
        }
        
        internal static string Label_Text_Litres {
            get {
                return ResourceManager.GetString("Label_Text_Litres", resourceCulture);
            }
        }
        
        internal static string Label_Visits {
            get {
                return ResourceManager.GetString("Label_Visits", resourceCulture);
            }
        }
        
        internal static string Label_Yes_Text {
            get {
                return ResourceManager.GetString("Label_Yes_Text", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_CurveList_CurveEndDate {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_CurveList_CurveEndDate", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_CurveList_CurveNumber {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_CurveList_CurveNumber", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_CurveList_CurveStartDate {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_CurveList_CurveStartDate", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_CurveList_NumberOfRecordings {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_CurveList_NumberOfRecordings", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_ErrorNoCurveSelectedMessage {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_ErrorNoCurveSelectedMessage", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_Header {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_Header", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_Label_NoCurves {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_Label_NoCurves", resourceCulture);
            }
        }
        
        internal static string LactationCurveDataSelectorHelperForm_Title {
            get {
                return ResourceManager.GetString("LactationCurveDataSelectorHelperForm_Title", resourceCulture);
            }
        }
        
        internal static string LactationCurveEditorHelperForm_ColumnModel_CurveEndDate {
            get {
                return ResourceManager.GetString("LactationCurveEditorHelperForm_ColumnModel_CurveEndDate", resourceCulture);
            }
        }
        
        internal static string LactationCurveEditorHelperForm_ColumnModel_CurveNumber {
            get {
                return ResourceManager.GetString("LactationCurveEditorHelperForm_ColumnModel_CurveNumber", resourceCulture);
            }
        }
        
        internal static string LactationCurveEditorHelperForm_ColumnModel_CurveRecordsCount {
            get {
                return ResourceManager.GetString("LactationCurveEditorHelperForm_ColumnModel_CurveRecordsCount", resourceCulture);
            }
        }
        
        internal static string LactationCurveEditorHelperForm_ColumnModel_CurveStartDate {
            get {
                return ResourceManager.GetString("LactationCurveEditorHelperForm_ColumnModel_CurveStartDate", resourceCulture);
            }
        }
        
        internal static string LactationCurveEditorHelperForm_ColumnModel_DaysInMilk {
            get {
                return ResourceManager.GetString("LactationCurveEditorHelperForm_ColumnModel_DaysInMilk", resourceCulture);
            }
        }
        
        internal static string LactationsBinDataMerger_Name {
            get {
                return ResourceManager.GetString("LactationsBinDataMerger_Name", resourceCulture);
            }
        }
        
        internal static string LactationsBinDataMerger_OpenFileDialog_Filter {
            get {
                return ResourceManager.GetString("LactationsBinDataMerger_OpenFileDialog_Filter", resourceCulture);
            }
        }
        
        internal static string LactationsBinDataMerger_OpenFileDialog_Title {
            get {
                return ResourceManager.GetString("LactationsBinDataMerger_OpenFileDialog_Title", resourceCulture);
            }
        }
        
        internal static string LinkAnimalForm_NoBrandEntered {
            get {
                return ResourceManager.GetString("LinkAnimalForm_NoBrandEntered", resourceCulture);
            }
        }
        
        internal static string LinkAnimalForm_UnknownBrandEntered {
            get {
                return ResourceManager.GetString("LinkAnimalForm_UnknownBrandEntered", resourceCulture);
            }
        }
        
        internal static string ListView_NoItemsText {
            get {
                return ResourceManager.GetString("ListView_NoItemsText", resourceCulture);
            }
        }
        
        internal static string MainForm_AdministerMedicines_Error_NoMedicines {
            get {
                return ResourceManager.GetString("MainForm_AdministerMedicines_Error_NoMedicines", resourceCulture);
            }
        }
        
        internal static string MainForm_AdministerMedicines_Error_NoSelection_Cows {
            get {
                return ResourceManager.GetString("MainForm_AdministerMedicines_Error_NoSelection_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_AdministerMedicines_Error_NoSelection_Goats {
            get {
                return ResourceManager.GetString("MainForm_AdministerMedicines_Error_NoSelection_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_AdministerMedicines_Error_NoSelection_Sheep {
            get {
                return ResourceManager.GetString("MainForm_AdministerMedicines_Error_NoSelection_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_CopyAllRows {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_CopyAllRows", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_CopySelectedRows {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_CopySelectedRows", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_EditDraftingInformation {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_EditDraftingInformation", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_EditFeedingInformation {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_EditFeedingInformation", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_EditStatusInformation {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_EditStatusInformation", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_ShowMilkYieldInformation {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_ShowMilkYieldInformation", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_Undelete_Cows {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_Undelete_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_Undelete_Goats {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_Undelete_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_AnimalListViewMenu_Undelete_Sheep {
            get {
                return ResourceManager.GetString("MainForm_AnimalListViewMenu_Undelete_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_CopyPaste_DateBoundFlag_Format {
            get {
                return ResourceManager.GetString("MainForm_CopyPaste_DateBoundFlag_Format", resourceCulture);
            }
        }
        
        internal static string MainForm_DemoVersionString {
            get {
                return ResourceManager.GetString("MainForm_DemoVersionString", resourceCulture);
            }
        }
        
        internal static string MainForm_DownloadButton_GetFromControl {
            get {
                return ResourceManager.GetString("MainForm_DownloadButton_GetFromControl", resourceCulture);
            }
        }
        
        internal static string MainForm_DownloadButton_GetFromMicroM5 {
            get {
                return ResourceManager.GetString("MainForm_DownloadButton_GetFromMicroM5", resourceCulture);
            }
        }
        
        internal static string MainForm_DownloadButton_GetFromMicroMarque3s {
            get {
                return ResourceManager.GetString("MainForm_DownloadButton_GetFromMicroMarque3s", resourceCulture);
            }
        }
        
        internal static string MainForm_DownloadButton_GetFromMicroMarque4 {
            get {
                return ResourceManager.GetString("MainForm_DownloadButton_GetFromMicroMarque4", resourceCulture);
            }
        }
        
        internal static string MainForm_DownloadButton_GetFromOutOfParlour {
            get {
                return ResourceManager.GetString("MainForm_DownloadButton_GetFromOutOfParlour", resourceCulture);
            }
        }
        
        internal static string MainForm_DownloadButton_LastAction {
            get {
                return ResourceManager.GetString("MainForm_DownloadButton_LastAction", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_NoSelection_Cows {
            get {
                return ResourceManager.GetString("MainForm_Error_NoSelection_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_NoSelection_Goats {
            get {
                return ResourceManager.GetString("MainForm_Error_NoSelection_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_NoSelection_Sheep {
            get {
                return ResourceManager.GetString("MainForm_Error_NoSelection_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_OpenReport {
            get {
                return ResourceManager.GetString("MainForm_Error_OpenReport", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_TooManySelected_Cows {
            get {
                return ResourceManager.GetString("MainForm_Error_TooManySelected_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_TooManySelected_Goats {
            get {
                return ResourceManager.GetString("MainForm_Error_TooManySelected_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_Error_TooManySelected_Sheep {
            get {
                return ResourceManager.GetString("MainForm_Error_TooManySelected_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_MultipleFilters {
            get {
                return ResourceManager.GetString("MainForm_Filters_MultipleFilters", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_NoFilter {
            get {
                return ResourceManager.GetString("MainForm_Filters_NoFilter", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_SingleFilter {
            get {
                return ResourceManager.GetString("MainForm_Filters_SingleFilter", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_TotalCows {
            get {
                return ResourceManager.GetString("MainForm_Filters_TotalCows", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_TotalCows_SelectedCows {
            get {
                return ResourceManager.GetString("MainForm_Filters_TotalCows_SelectedCows", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_TotalGoats {
            get {
                return ResourceManager.GetString("MainForm_Filters_TotalGoats", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_TotalGoats_SelectedGoats {
            get {
                return ResourceManager.GetString("MainForm_Filters_TotalGoats_SelectedGoats", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_TotalSheep {
            get {
                return ResourceManager.GetString("MainForm_Filters_TotalSheep", resourceCulture);
            }
        }
        
        internal static string MainForm_Filters_TotalSheep_SelectedSheep {
            get {
                return ResourceManager.GetString("MainForm_Filters_TotalSheep_SelectedSheep", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_CreateNew_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_CreateNew_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_CreateNew_Goats {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_CreateNew_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_CreateNew_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_CreateNew_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Delete_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Delete_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Delete_Goats {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Delete_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_Delete_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_Delete_Sheep", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_EditInformation_Cows {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_EditInformation_Cows", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_EditInformation_Goats {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_EditInformation_Goats", resourceCulture);
            }
        }
        
        internal static string MainForm_MainMenu_EditMenu_EditInformation_Sheep {
            get {
                return ResourceManager.GetString("MainForm_MainMenu_EditMenu_EditInformation_Sheep", resourceCulture);
            }
        }
    }
}
