namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string DataImporterForm_Messages_Importing {
            get {
                return ResourceManager.GetString("DataImporterForm_Messages_Importing", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Messages_ImportSuccessfull {
            get {
                return ResourceManager.GetString("DataImporterForm_Messages_ImportSuccessfull", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Name {
            get {
                return ResourceManager.GetString("DataImporterForm_Name", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_OpenFileDialog_Filter {
            get {
                return ResourceManager.GetString("DataImporterForm_OpenFileDialog_Filter", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_OpenFileDialog_Title {
            get {
                return ResourceManager.GetString("DataImporterForm_OpenFileDialog_Title", resourceCulture);
            }
        }
        
        internal static string DataImporterForm_Title {
            get {
                return ResourceManager.GetString("DataImporterForm_Title", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_Add {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_Add", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_BirthDate {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_BirthDate", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_BrandNumber {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_BrandNumber", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_Breed {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_Breed", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_Date {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_Date", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_ErrorDescription {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_ErrorDescription", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_GeneticDamNationalAnimalNumber {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_GeneticDamNationalAnimalNumber", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_IgnoreWarnings {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_IgnoreWarnings", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_Location {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_Location", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_MovementType {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_MovementType", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_NationalAnimalNumber {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_NationalAnimalNumber", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_OnDate {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_OnDate", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_ReferenceNumber {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_ReferenceNumber", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_Send {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_Send", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_Sex {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_Sex", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_SireNationalAnimalNumber {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_SireNationalAnimalNumber", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_SubLocation {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_SubLocation", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ColumnTitle_SurrogateDamNationalAnimalNumber {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ColumnTitle_SurrogateDamNationalAnimalNumber", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_GetCattleOnHolding_DownloadMessage {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_GetCattleOnHolding_DownloadMessage", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_GetCattleOnHolding_ImportMessage {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_GetCattleOnHolding_ImportMessage", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ImportCompleteMessage {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ImportCompleteMessage", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_ImportErrorMessage {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_ImportErrorMessage", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_TransferType_Birth {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_TransferType_Birth", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_TransferType_Death {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_TransferType_Death", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_TransferType_Off {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_TransferType_Off", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_TransferType_On {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_TransferType_On", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_WebService_ConnectionError {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_WebService_ConnectionError", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_WebService_DataValidationErrors {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_WebService_DataValidationErrors", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_WebService_DeleteEventsMessage {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_WebService_DeleteEventsMessage", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_WebService_SystemException {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_WebService_SystemException", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_WebService_TransmitMovementsComplete {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_WebService_TransmitMovementsComplete", resourceCulture);
            }
        }
        
        internal static string DefraInterfaceForm_WebService_TransmitWithDataErrors {
            get {
                return ResourceManager.GetString("DefraInterfaceForm_WebService_TransmitWithDataErrors", resourceCulture);
            }
        }
        
        internal static string DefraTransmitMovementsForm_ProcessButton_GetResults {
            get {
                return ResourceManager.GetString("DefraTransmitMovementsForm_ProcessButton_GetResults", resourceCulture);
            }
        }
        
        internal static string DefraTransmitMovementsForm_ProcessButton_SendMovements {
            get {
                return ResourceManager.GetString("DefraTransmitMovementsForm_ProcessButton_SendMovements", resourceCulture);
            }
        }
        
        internal static string DefraTransmitMovementsForm_ProgressLabel_Download {
            get {
                return ResourceManager.GetString("DefraTransmitMovementsForm_ProgressLabel_Download", resourceCulture);
            }
        }
        
        internal static string DefraTransmitMovementsForm_ProgressLabel_Upload {
            get {
                return ResourceManager.GetString("DefraTransmitMovementsForm_ProgressLabel_Upload", resourceCulture);
            }
        }
        
        internal static string DeleteCowsForm_DeleteAllFemalesWarningText {
            get {
                return ResourceManager.GetString("DeleteCowsForm_DeleteAllFemalesWarningText", resourceCulture);
            }
        }
        
        internal static string DeleteCowsForm_DeleteAllMalesWarningText {
            get {
                return ResourceManager.GetString("DeleteCowsForm_DeleteAllMalesWarningText", resourceCulture);
            }
        }
        
        internal static string DeleteCowsForm_DeleteSingleAnimalErrorText {
            get {
                return ResourceManager.GetString("DeleteCowsForm_DeleteSingleAnimalErrorText", resourceCulture);
            }
        }
        
        internal static string DeleteCowsForm_DeleteWholeHerdWarningText {
            get {
                return ResourceManager.GetString("DeleteCowsForm_DeleteWholeHerdWarningText", resourceCulture);
            }
        }
        
        internal static string DeleteCowsForm_NoArchiveQuestionText {
            get {
                return ResourceManager.GetString("DeleteCowsForm_NoArchiveQuestionText", resourceCulture);
            }
        }
        
        internal static string DosCowDataImportFilter_InbuiltFilter_Default {
            get {
                return ResourceManager.GetString("DosCowDataImportFilter_InbuiltFilter_Default", resourceCulture);
            }
        }
        
        internal static string DosCowDataImportFilter_InbuiltFilter_ExternalApplicationDefault {
            get {
                return ResourceManager.GetString("DosCowDataImportFilter_InbuiltFilter_ExternalApplicationDefault", resourceCulture);
            }
        }
        
        internal static string DosCowDataImportFilter_InbuiltFilter_ImportDialog {
            get {
                return ResourceManager.GetString("DosCowDataImportFilter_InbuiltFilter_ImportDialog", resourceCulture);
            }
        }
        
        internal static string DosCowDataImportFilter_InbuiltFilter_Mk3sUploadDownload {
            get {
                return ResourceManager.GetString("DosCowDataImportFilter_InbuiltFilter_Mk3sUploadDownload", resourceCulture);
            }
        }
        
        internal static string DosCowDataImportFilter_InbuiltFilter_OutOfParlourUploadDownload {
            get {
                return ResourceManager.GetString("DosCowDataImportFilter_InbuiltFilter_OutOfParlourUploadDownload", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Label_NewCowNumber {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Label_NewCowNumber", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Label_NewGoatNumber {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Label_NewGoatNumber", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Label_NewSheepNumber {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Label_NewSheepNumber", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Label_NewTagCode {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Label_NewTagCode", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Message_NewTagReady {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Message_NewTagReady", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Message_TagSkipped_NewTagReay {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Message_TagSkipped_NewTagReay", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Message_TagSkipped_WaitingForTag {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Message_TagSkipped_WaitingForTag", resourceCulture);
            }
        }
        
        internal static string DraftingGateLinkingForm_Message_WaitingForTag {
            get {
                return ResourceManager.GetString("DraftingGateLinkingForm_Message_WaitingForTag", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Error_CommsFailed {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Error_CommsFailed", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Error_ThreadPauseFailed {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Error_ThreadPauseFailed", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllCowsFirstLeft {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllCowsFirstLeft", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllCowsFirstRight {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllCowsFirstRight", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllCowsSecondLeft {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllCowsSecondLeft", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllCowsSecondRight {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllCowsSecondRight", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllCowsStraightOn {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllCowsStraightOn", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllGoatsFirstLeft {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllGoatsFirstLeft", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllGoatsFirstRight {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllGoatsFirstRight", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllGoatsSecondLeft {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllGoatsSecondLeft", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllGoatsSecondRight {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllGoatsSecondRight", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllGoatsStraightOn {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllGoatsStraightOn", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllSheepFirstLeft {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllSheepFirstLeft", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllSheepFirstRight {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllSheepFirstRight", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllSheepSecondLeft {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllSheepSecondLeft", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllSheepSecondRight {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllSheepSecondRight", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_AllSheepStraightOn {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_AllSheepStraightOn", resourceCulture);
            }
        }
        
        internal static string DraftingGateLockingForm_Plan_Normal {
            get {
                return ResourceManager.GetString("DraftingGateLockingForm_Plan_Normal", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Broadcast_ErrorText {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Broadcast_ErrorText", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Broadcast_UnlinkedText {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Broadcast_UnlinkedText", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Label_CowNumber {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Label_CowNumber", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Label_GoatNumber {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Label_GoatNumber", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Label_SheepNumber {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Label_SheepNumber", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Label_TagCode {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Label_TagCode", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Label_WaitingForTagRead {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Label_WaitingForTagRead", resourceCulture);
            }
        }
        
        internal static string DraftingGateWatcherForm_Title {
            get {
                return ResourceManager.GetString("DraftingGateWatcherForm_Title", resourceCulture);
            }
        }
        
        internal static string DraftingView_AIFlagLabelText {
            get {
                return ResourceManager.GetString("DraftingView_AIFlagLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_BULLFlagLabelText {
            get {
                return ResourceManager.GetString("DraftingView_BULLFlagLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_DraftingSettingsLabelText {
            get {
                return ResourceManager.GetString("DraftingView_DraftingSettingsLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_FromLabelText {
            get {
                return ResourceManager.GetString("DraftingView_FromLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingLabelText {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingText_Disabled {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingText_Disabled", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingText_SortFirstLeft {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingText_SortFirstLeft", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingText_SortFirstRight {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingText_SortFirstRight", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingText_SortSecondLeft {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingText_SortSecondLeft", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingText_SortSecondRight {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingText_SortSecondRight", resourceCulture);
            }
        }
        
        internal static string DraftingView_GroupDraftingText_StraightOn {
            get {
                return ResourceManager.GetString("DraftingView_GroupDraftingText_StraightOn", resourceCulture);
            }
        }
        
        internal static string DraftingView_LastDraftingDateLabelText {
            get {
                return ResourceManager.GetString("DraftingView_LastDraftingDateLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_LastDraftingDateLabelText_Never {
            get {
                return ResourceManager.GetString("DraftingView_LastDraftingDateLabelText_Never", resourceCulture);
            }
        }
        
        internal static string DraftingView_MASFlagLabelText {
            get {
                return ResourceManager.GetString("DraftingView_MASFlagLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_QuickSortLabelText {
            get {
                return ResourceManager.GetString("DraftingView_QuickSortLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_SLOWFlagLabelText {
            get {
                return ResourceManager.GetString("DraftingView_SLOWFlagLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_SortFirstLeftLabelText {
            get {
                return ResourceManager.GetString("DraftingView_SortFirstLeftLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_SortFirstRightLabelText {
            get {
                return ResourceManager.GetString("DraftingView_SortFirstRightLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_SortSecondLeftLabelText {
            get {
                return ResourceManager.GetString("DraftingView_SortSecondLeftLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_SortSecondRightLabelText {
            get {
                return ResourceManager.GetString("DraftingView_SortSecondRightLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_TESTFlagLabelText {
            get {
                return ResourceManager.GetString("DraftingView_TESTFlagLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_ToLabelText {
            get {
                return ResourceManager.GetString("DraftingView_ToLabelText", resourceCulture);
            }
        }
        
        internal static string DraftingView_VETFlagLabelText {
            get {
                return ResourceManager.GetString("DraftingView_VETFlagLabelText", resourceCulture);
            }
        }
        
        internal static string EditCustomAttentionForm_NoAttentionCodeEntered {
            get {
                return ResourceManager.GetString("EditCustomAttentionForm_NoAttentionCodeEntered", resourceCulture);
            }
        }
        
        internal static string EditGroupsForm_Error_UnsavedChanges {
            get {
                return ResourceManager.GetString("EditGroupsForm_Error_UnsavedChanges", resourceCulture);
            }
        }
        
        internal static string EditGroupsForm_TotalCowsLabelText {
            get {
                return ResourceManager.GetString("EditGroupsForm_TotalCowsLabelText", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Header {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Header", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Label_Date {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Label_Date", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Label_LowYield {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Label_LowYield", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Label_MilkYield {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Label_MilkYield", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Label_ProductionRate {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Label_ProductionRate", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Label_StallNumber {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Label_StallNumber", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Label_Time {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Label_Time", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Title {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Title", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Title_Cows {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Title_Cows", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Title_Goats {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Title_Goats", resourceCulture);
            }
        }
        
        internal static string EnterMilkYieldHelperForm_Title_Sheep {
            get {
                return ResourceManager.GetString("EnterMilkYieldHelperForm_Title_Sheep", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_BillyNumber {
            get {
                return ResourceManager.GetString("FamilyTreeView_BillyNumber", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_BullNumber {
            get {
                return ResourceManager.GetString("FamilyTreeView_BullNumber", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_CowNumber {
            get {
                return ResourceManager.GetString("FamilyTreeView_CowNumber", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_DateOfBirth {
            get {
                return ResourceManager.GetString("FamilyTreeView_DateOfBirth", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_Female_Calf {
            get {
                return ResourceManager.GetString("FamilyTreeView_Female_Calf", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_Female_Kidd {
            get {
                return ResourceManager.GetString("FamilyTreeView_Female_Kidd", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_Female_Lamb {
            get {
                return ResourceManager.GetString("FamilyTreeView_Female_Lamb", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_FemaleName_Cows {
            get {
                return ResourceManager.GetString("FamilyTreeView_FemaleName_Cows", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_FemaleName_Goats {
            get {
                return ResourceManager.GetString("FamilyTreeView_FemaleName_Goats", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_FemaleName_Sheep {
            get {
                return ResourceManager.GetString("FamilyTreeView_FemaleName_Sheep", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_GoatNumber {
            get {
                return ResourceManager.GetString("FamilyTreeView_GoatNumber", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_LactationTotalForXDays {
            get {
                return ResourceManager.GetString("FamilyTreeView_LactationTotalForXDays", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_Male_Calf {
            get {
                return ResourceManager.GetString("FamilyTreeView_Male_Calf", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_Male_Kidd {
            get {
                return ResourceManager.GetString("FamilyTreeView_Male_Kidd", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_Male_Lamb {
            get {
                return ResourceManager.GetString("FamilyTreeView_Male_Lamb", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_MaleName_Cows {
            get {
                return ResourceManager.GetString("FamilyTreeView_MaleName_Cows", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_MaleName_Goats {
            get {
                return ResourceManager.GetString("FamilyTreeView_MaleName_Goats", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_MaleName_Sheep {
            get {
                return ResourceManager.GetString("FamilyTreeView_MaleName_Sheep", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_NotKeptInHerd {
            get {
                return ResourceManager.GetString("FamilyTreeView_NotKeptInHerd", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_RamNumber {
            get {
                return ResourceManager.GetString("FamilyTreeView_RamNumber", resourceCulture);
            }
        }
        
        internal static string FamilyTreeView_SheepNumber {
            get {
                return ResourceManager.GetString("FamilyTreeView_SheepNumber", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_Label_DryingOff {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_Label_DryingOff", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_Label_LeadFeeding {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_Label_LeadFeeding", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_Label_Rationing {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_Label_Rationing", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_Label_SteamingUp {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_Label_SteamingUp", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_ToolTip_LeadFeedingTitle {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_ToolTip_LeadFeedingTitle", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_ToolTip_RationText {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_ToolTip_RationText", resourceCulture);
            }
        }
        
        internal static string FeedCycleGraphPanel_ToolTip_SteamingUpTitle {
            get {
                return ResourceManager.GetString("FeedCycleGraphPanel_ToolTip_SteamingUpTitle", resourceCulture);
            }
        }
        
        internal static string FeedCycleSettings_DeleteLeg_AreYouSure {
            get {
                return ResourceManager.GetString("FeedCycleSettings_DeleteLeg_AreYouSure", resourceCulture);
            }
        }
        
        internal static string FeedCycleSettings_DeleteLeg_NoPointSelected {
            get {
                return ResourceManager.GetString("FeedCycleSettings_DeleteLeg_NoPointSelected", resourceCulture);
            }
        }
        
        internal static string FeedCycleSettings_EditLeg_NoPointSelected {
            get {
                return ResourceManager.GetString("FeedCycleSettings_EditLeg_NoPointSelected", resourceCulture);
            }
        }
        
        internal static string FeederSettingsForm_Error_ParlourNotSupported {
            get {
                return ResourceManager.GetString("FeederSettingsForm_Error_ParlourNotSupported", resourceCulture);
            }
        }
        
        internal static string FeedingView_AverageUneatenFeedALabelText {
            get {
                return ResourceManager.GetString("FeedingView_AverageUneatenFeedALabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_AverageUneatenFeedBLabelText {
            get {
                return ResourceManager.GetString("FeedingView_AverageUneatenFeedBLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_AverageVisitsLabelText {
            get {
                return ResourceManager.GetString("FeedingView_AverageVisitsLabelText", resourceCulture);
            }
        }
        
        internal static string FeedingView_DailyFeedHistoryGroupBoxText {
            get {
                return ResourceManager.GetString("FeedingView_DailyFeedHistoryGroupBoxText", resourceCulture);
            }
        }
    }
}
