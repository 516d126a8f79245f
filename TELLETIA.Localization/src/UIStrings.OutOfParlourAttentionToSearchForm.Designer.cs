namespace TELLETIA.Localization {
    internal partial class UIStrings {
        
        internal static string OutOfParlourAttention_FeederOutputError_ShortToGndAtOut1Out2 {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_FeederOutputError_ShortToGndAtOut1Out2", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_FeederOutputError_ShortToGndAtOut2 {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_FeederOutputError_ShortToGndAtOut2", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_FeederOutputError_ShortToGndOut1BatAtOut2 {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_FeederOutputError_ShortToGndOut1BatAtOut2", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_FeederOutputError_UnknownError {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_FeederOutputError_UnknownError", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_HighVisitLengthWarning {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_HighVisitLengthWarning", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_HighVisitWarning {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_HighVisitWarning", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_InterfaceError {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_InterfaceError", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_InterfaceMissingError {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_InterfaceMissingError", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_InterfaceMissingForStallError {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_InterfaceMissingForStallError", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_InterfaceReset {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_InterfaceReset", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_LowFeedASupply {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_LowFeedASupply", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_LowFeedBSupply {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_LowFeedBSupply", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_NoVisitsByCow {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_NoVisitsByCow", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_NoVisitsToStall {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_NoVisitsToStall", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_PeriodMaximumFeedReached {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_PeriodMaximumFeedReached", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_ReaderError {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_ReaderError", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_ReaderMuxError {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_ReaderMuxError", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_UneatenFeedA {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_UneatenFeedA", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_UneatenFeedB {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_UneatenFeedB", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_UnknownAttention {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_UnknownAttention", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_UnlinkedTag {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_UnlinkedTag", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttention_UnlinkedTag_WithNoCode {
            get {
                return ResourceManager.GetString("OutOfParlourAttention_UnlinkedTag_WithNoCode", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttentionListPanel_AttentionList_NoAttentions {
            get {
                return ResourceManager.GetString("OutOfParlourAttentionListPanel_AttentionList_NoAttentions", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttentionListPanel_Error_CowNoFound {
            get {
                return ResourceManager.GetString("OutOfParlourAttentionListPanel_Error_CowNoFound", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttentionListPanel_Label_LastDownloaded_Never {
            get {
                return ResourceManager.GetString("OutOfParlourAttentionListPanel_Label_LastDownloaded_Never", resourceCulture);
            }
        }
        
        internal static string OutOfParlourAttentionListPanel_Title {
            get {
                return ResourceManager.GetString("OutOfParlourAttentionListPanel_Title", resourceCulture);
            }
        }
        
        internal static string ParentDataImporter_Name {
            get {
                return ResourceManager.GetString("ParentDataImporter_Name", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisEventResult_Aborted {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisEventResult_Aborted", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisEventResult_Barren {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisEventResult_Barren", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisEventResult_Negative {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisEventResult_Negative", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisEventResult_Positive {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisEventResult_Positive", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisEventResult_Uncertain {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisEventResult_Uncertain", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisHelperForm_MostRecentService {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisHelperForm_MostRecentService", resourceCulture);
            }
        }
        
        internal static string PregnancyDiagnosisHelperForm_UnkownService {
            get {
                return ResourceManager.GetString("PregnancyDiagnosisHelperForm_UnkownService", resourceCulture);
            }
        }
        
        internal static string ProductActivationPage_Button_Next {
            get {
                return ResourceManager.GetString("ProductActivationPage_Button_Next", resourceCulture);
            }
        }
        
        internal static string ProductActivationPage_Button_Skip {
            get {
                return ResourceManager.GetString("ProductActivationPage_Button_Skip", resourceCulture);
            }
        }
        
        internal static string ProductActivationPage_Error_ActivationFailed {
            get {
                return ResourceManager.GetString("ProductActivationPage_Error_ActivationFailed", resourceCulture);
            }
        }
        
        internal static string ProductActivationPage_Error_TooManyActivations {
            get {
                return ResourceManager.GetString("ProductActivationPage_Error_TooManyActivations", resourceCulture);
            }
        }
        
        internal static string ProductActivationPage_Message_ActivationSuccessfull {
            get {
                return ResourceManager.GetString("ProductActivationPage_Message_ActivationSuccessfull", resourceCulture);
            }
        }
        
        internal static string ProductEULAPage_Button_IAgree {
            get {
                return ResourceManager.GetString("ProductEULAPage_Button_IAgree", resourceCulture);
            }
        }
        
        internal static string ProductKeyPage_Button_Next {
            get {
                return ResourceManager.GetString("ProductKeyPage_Button_Next", resourceCulture);
            }
        }
        
        internal static string Program_Error_FileLoadError {
            get {
                return ResourceManager.GetString("Program_Error_FileLoadError", resourceCulture);
            }
        }
        
        internal static string Program_Error_FileSecurityError {
            get {
                return ResourceManager.GetString("Program_Error_FileSecurityError", resourceCulture);
            }
        }
        
        internal static string Program_Error_ProcessArguments_FailedToCreateBroker {
            get {
                return ResourceManager.GetString("Program_Error_ProcessArguments_FailedToCreateBroker", resourceCulture);
            }
        }
        
        internal static string Program_Error_ProcessArgumentsFailed {
            get {
                return ResourceManager.GetString("Program_Error_ProcessArgumentsFailed", resourceCulture);
            }
        }
        
        internal static string Program_Messages_Usage {
            get {
                return ResourceManager.GetString("Program_Messages_Usage", resourceCulture);
            }
        }
        
        internal static string Program_ProcessArguments_Exception {
            get {
                return ResourceManager.GetString("Program_ProcessArguments_Exception", resourceCulture);
            }
        }
        
        internal static string ProgramLoader_ExternalFileMessage {
            get {
                return ResourceManager.GetString("ProgramLoader_ExternalFileMessage", resourceCulture);
            }
        }
        
        internal static string ProgramLoader_MissingLactationsFile {
            get {
                return ResourceManager.GetString("ProgramLoader_MissingLactationsFile", resourceCulture);
            }
        }
        
        internal static string ProgramLoader_UnknownError {
            get {
                return ResourceManager.GetString("ProgramLoader_UnknownError", resourceCulture);
            }
        }
        
        internal static string ProgramLoader_UnknownFileType {
            get {
                return ResourceManager.GetString("ProgramLoader_UnknownFileType", resourceCulture);
            }
        }
        
        internal static string ProgramLoader_UnknownOpenFunction {
            get {
                return ResourceManager.GetString("ProgramLoader_UnknownOpenFunction", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_BCMSCTSLinkSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_BCMSCTSLinkSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_CalendarSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_CalendarSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_ColumnSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_ColumnSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_FeedSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_FeedSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_ImportOptions {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_ImportOptions", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_InParlourSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_InParlourSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_OutOfParlour {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_OutOfParlour", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_ProgramSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_ProgramSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_RealTimeOutOfParlour {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_RealTimeOutOfParlour", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_RealTimeParlour {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_RealTimeParlour", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_ScheduledTasks {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_ScheduledTasks", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_StickReaders {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_StickReaders", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_SynchronisationSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_SynchronisationSettings", resourceCulture);
            }
        }
        
        internal static string ProgramSettingsForm_TreeNodes_TaurusDataExchangeSettings {
            get {
                return ResourceManager.GetString("ProgramSettingsForm_TreeNodes_TaurusDataExchangeSettings", resourceCulture);
            }
        }
        
        internal static string ProgramUpdateAvailableMessageForm_Description {
            get {
                return ResourceManager.GetString("ProgramUpdateAvailableMessageForm_Description", resourceCulture);
            }
        }
        
        internal static string ProgramUpdateAvailableMessageForm_Header {
            get {
                return ResourceManager.GetString("ProgramUpdateAvailableMessageForm_Header", resourceCulture);
            }
        }
        
        internal static string ProgramUpdateAvailableMessageForm_Title {
            get {
                return ResourceManager.GetString("ProgramUpdateAvailableMessageForm_Title", resourceCulture);
            }
        }
        
        internal static string ProgramUpdateReadyToInstallMessageForm_Description {
            get {
                return ResourceManager.GetString("ProgramUpdateReadyToInstallMessageForm_Description", resourceCulture);
            }
        }
        
        internal static string ProgramUpdateReadyToInstallMessageForm_Header {
            get {
                return ResourceManager.GetString("ProgramUpdateReadyToInstallMessageForm_Header", resourceCulture);
            }
        }
        
        internal static string ProgramUpdateReadyToInstallMessageForm_Title {
            get {
                return ResourceManager.GetString("ProgramUpdateReadyToInstallMessageForm_Title", resourceCulture);
            }
        }
        
        internal static string RationCalculationMethodSelectionForm_CreateNewCalculation {
            get {
                return ResourceManager.GetString("RationCalculationMethodSelectionForm_CreateNewCalculation", resourceCulture);
            }
        }
        
        internal static string RationCalculationMethodSelectionForm_Error_MissingSelection {
            get {
                return ResourceManager.GetString("RationCalculationMethodSelectionForm_Error_MissingSelection", resourceCulture);
            }
        }
        
        internal static string RationCalculationMethodSelectionForm_Header {
            get {
                return ResourceManager.GetString("RationCalculationMethodSelectionForm_Header", resourceCulture);
            }
        }
        
        internal static string RationCalculationMethodSelectionForm_Title {
            get {
                return ResourceManager.GetString("RationCalculationMethodSelectionForm_Title", resourceCulture);
            }
        }
        
        internal static string RationCalculatorForm_CalculatingMessage {
            get {
                return ResourceManager.GetString("RationCalculatorForm_CalculatingMessage", resourceCulture);
            }
        }
        
        internal static string RationCalculatorForm_Header {
            get {
                return ResourceManager.GetString("RationCalculatorForm_Header", resourceCulture);
            }
        }
        
        internal static string RationCalculatorForm_RadioButton_AllAnimals {
            get {
                return ResourceManager.GetString("RationCalculatorForm_RadioButton_AllAnimals", resourceCulture);
            }
        }
        
        internal static string RationCalculatorForm_RadioButton_CurrentView {
            get {
                return ResourceManager.GetString("RationCalculatorForm_RadioButton_CurrentView", resourceCulture);
            }
        }
        
        internal static string RationCalculatorForm_RadioButton_SelectedAnimals {
            get {
                return ResourceManager.GetString("RationCalculatorForm_RadioButton_SelectedAnimals", resourceCulture);
            }
        }
        
        internal static string RationCalculatorForm_Title {
            get {
                return ResourceManager.GetString("RationCalculatorForm_Title", resourceCulture);
            }
        }
        
        internal static string RationCurveAddEditPointForm_AddPointTitle {
            get {
                return ResourceManager.GetString("RationCurveAddEditPointForm_AddPointTitle", resourceCulture);
            }
        }
        
        internal static string RationCurveAddEditPointForm_EditPointTitle {
            get {
                return ResourceManager.GetString("RationCurveAddEditPointForm_EditPointTitle", resourceCulture);
            }
        }
        
        internal static string RationCurveAddEditPointForm_Header {
            get {
                return ResourceManager.GetString("RationCurveAddEditPointForm_Header", resourceCulture);
            }
        }
        
        internal static string RationCurveAddEditPointForm_Label_Day {
            get {
                return ResourceManager.GetString("RationCurveAddEditPointForm_Label_Day", resourceCulture);
            }
        }
        
        internal static string RationCurveAddEditPointForm_Label_Ration {
            get {
                return ResourceManager.GetString("RationCurveAddEditPointForm_Label_Ration", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_ConfirmDeleteMessage {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_ConfirmDeleteMessage", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_CurveListColumns_LegEndDay {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_CurveListColumns_LegEndDay", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_CurveListColumns_LegLength {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_CurveListColumns_LegLength", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_CurveListColumns_LegRation {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_CurveListColumns_LegRation", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_CurveListColumns_LegStartDay {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_CurveListColumns_LegStartDay", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Error_MissingName {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Error_MissingName", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Error_NoSelectionForDelete {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Error_NoSelectionForDelete", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Error_NoSelectionForEdit {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Error_NoSelectionForEdit", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Error_TooFewPoints {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Error_TooFewPoints", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Header {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Header", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Label_CurveName {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Label_CurveName", resourceCulture);
            }
        }
        
        internal static string RationCurveEditorForm_Title {
            get {
                return ResourceManager.GetString("RationCurveEditorForm_Title", resourceCulture);
            }
        }
        
        internal static string RationCurvePanel_Message_MorePointsNeeded {
            get {
                return ResourceManager.GetString("RationCurvePanel_Message_MorePointsNeeded", resourceCulture);
            }
        }
        
        internal static string RationCurvePanel_Message_NoPoints {
            get {
                return ResourceManager.GetString("RationCurvePanel_Message_NoPoints", resourceCulture);
            }
        }
        
        internal static string RationCurvePanel_ToolTip_Text {
            get {
                return ResourceManager.GetString("RationCurvePanel_ToolTip_Text", resourceCulture);
            }
        }
        
        internal static string RationCurvePanel_ToolTip_Title {
            get {
                return ResourceManager.GetString("RationCurvePanel_ToolTip_Title", resourceCulture);
            }
        }
        
        internal static string RationCurvePoint_Description {
            get {
                return ResourceManager.GetString("RationCurvePoint_Description", resourceCulture);
            }
        }
        
        internal static string RealTimeOutOfParlourViewer_Title {
            get {
                return ResourceManager.GetString("RealTimeOutOfParlourViewer_Title", resourceCulture);
            }
        }
        
        internal static string RealTimeParlourViewer_Title {
            get {
                return ResourceManager.GetString("RealTimeParlourViewer_Title", resourceCulture);
            }
        }
        
        internal static string Report_BottomRightMargin {
            get {
                return ResourceManager.GetString("Report_BottomRightMargin", resourceCulture);
            }
        }
        
        internal static string Report_BottomRightMargin_Description {
            get {
                return ResourceManager.GetString("Report_BottomRightMargin_Description", resourceCulture);
            }
        }
        
        internal static string Report_GeneratedString {
            get {
                return ResourceManager.GetString("Report_GeneratedString", resourceCulture);
            }
        }
        
        internal static string Report_PageString {
            get {
                return ResourceManager.GetString("Report_PageString", resourceCulture);
            }
        }
        
        internal static string Report_ReportName {
            get {
                return ResourceManager.GetString("Report_ReportName", resourceCulture);
            }
        }
        
        internal static string Report_ReportName_Description {
            get {
                return ResourceManager.GetString("Report_ReportName_Description", resourceCulture);
            }
        }
        
        internal static string Report_TopLeftMargin {
            get {
                return ResourceManager.GetString("Report_TopLeftMargin", resourceCulture);
            }
        }
        
        internal static string Report_TopLeftMargin_Description {
            get {
                return ResourceManager.GetString("Report_TopLeftMargin_Description", resourceCulture);
            }
        }
        
        internal static string ReportBase_ExportError {
            get {
                return ResourceManager.GetString("ReportBase_ExportError", resourceCulture);
            }
        }
        
        internal static string ReportColumn_BackgroundColor {
            get {
                return ResourceManager.GetString("ReportColumn_BackgroundColor", resourceCulture);
            }
        }
        
        internal static string ReportColumn_BackgroundColor_Description {
            get {
                return ResourceManager.GetString("ReportColumn_BackgroundColor_Description", resourceCulture);
            }
        }
        
        internal static string ReportColumn_ColumnName {
            get {
                return ResourceManager.GetString("ReportColumn_ColumnName", resourceCulture);
            }
        }
        
        internal static string ReportColumn_ColumnName_Description {
            get {
                return ResourceManager.GetString("ReportColumn_ColumnName_Description", resourceCulture);
            }
        }
        
        internal static string ReportColumn_DisplayAverage {
            get {
                return ResourceManager.GetString("ReportColumn_DisplayAverage", resourceCulture);
            }
        }
        
        internal static string ReportColumn_DisplayAverage_Description {
            get {
                return ResourceManager.GetString("ReportColumn_DisplayAverage_Description", resourceCulture);
            }
        }
        
        internal static string ReportColumn_DisplayTotalRows {
            get {
                return ResourceManager.GetString("ReportColumn_DisplayTotalRows", resourceCulture);
            }
        }
        
        internal static string ReportColumn_DisplayTotalRows_Description {
            get {
                return ResourceManager.GetString("ReportColumn_DisplayTotalRows_Description", resourceCulture);
            }
        }
        
        internal static string ReportColumn_DisplayTotalSum {
            get {
                return ResourceManager.GetString("ReportColumn_DisplayTotalSum", resourceCulture);
            }
        }
        
        internal static string ReportColumn_DisplayTotalSum_Description {
            get {
                return ResourceManager.GetString("ReportColumn_DisplayTotalSum_Description", resourceCulture);
            }
        }
        
        internal static string ReportColumn_TextColor {
            get {
                return ResourceManager.GetString("ReportColumn_TextColor", resourceCulture);
            }
        }
        
        internal static string ReportColumn_TextColor_Description {
            get {
                return ResourceManager.GetString("ReportColumn_TextColor_Description", resourceCulture);
            }
        }
        
        internal static string ReportColumn_Width {
            get {
                return ResourceManager.GetString("ReportColumn_Width", resourceCulture);
            }
        }
        
        internal static string ReportColumn_Width_Description {
            get {
                return ResourceManager.GetString("ReportColumn_Width_Description", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_DefaultReportName {
            get {
                return ResourceManager.GetString("ReportDesignerForm_DefaultReportName", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_CouldNotOpenReport {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_CouldNotOpenReport", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_MissingName {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_MissingName", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_NoFilterGroupSelected {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_NoFilterGroupSelected", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_NoSelectionForDelete {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_NoSelectionForDelete", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_NoSelectionForMove {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_NoSelectionForMove", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_ReportExists {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_ReportExists", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Error_ReportExistsExceptionText {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Error_ReportExistsExceptionText", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_FilterGroups_NodeTitle {
            get {
                return ResourceManager.GetString("ReportDesignerForm_FilterGroups_NodeTitle", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_TreeView_ReportTitle {
            get {
                return ResourceManager.GetString("ReportDesignerForm_TreeView_ReportTitle", resourceCulture);
            }
        }
        
        internal static string ReportDesignerForm_Warning_UnsavedChanges {
            get {
                return ResourceManager.GetString("ReportDesignerForm_Warning_UnsavedChanges", resourceCulture);
            }
        }
        
        internal static string ReportPreviewForm_Error_CouldNotOpenReport {
            get {
                return ResourceManager.GetString("ReportPreviewForm_Error_CouldNotOpenReport", resourceCulture);
            }
        }
        
        internal static string ReportPreviewForm_Title {
            get {
                return ResourceManager.GetString("ReportPreviewForm_Title", resourceCulture);
            }
        }
        
        internal static string Reports_Filter_AndJoin {
            get {
                return ResourceManager.GetString("Reports_Filter_AndJoin", resourceCulture);
            }
        }
        
        internal static string Reports_Filter_OrJoin {
            get {
                return ResourceManager.GetString("Reports_Filter_OrJoin", resourceCulture);
            }
        }
        
        internal static string Reports_Filter_WhereClause {
            get {
                return ResourceManager.GetString("Reports_Filter_WhereClause", resourceCulture);
            }
        }
        
        internal static string Reports_FilterTitle {
            get {
                return ResourceManager.GetString("Reports_FilterTitle", resourceCulture);
            }
        }
        
        internal static string Reports_NoFilter {
            get {
                return ResourceManager.GetString("Reports_NoFilter", resourceCulture);
            }
        }
        
        internal static string Reports_NoItemsToPrint {
            get {
                return ResourceManager.GetString("Reports_NoItemsToPrint", resourceCulture);
            }
        }
        
        internal static string Reports_NoStatisticsText {
            get {
                return ResourceManager.GetString("Reports_NoStatisticsText", resourceCulture);
            }
        }
        
        internal static string Reports_Statistics_Average {
            get {
                return ResourceManager.GetString("Reports_Statistics_Average", resourceCulture);
            }
        }
        
        internal static string Reports_Statistics_Design_Average {
            get {
                return ResourceManager.GetString("Reports_Statistics_Design_Average", resourceCulture);
            }
        }
        
        internal static string Reports_Statistics_Design_TotalRows {
            get {
                return ResourceManager.GetString("Reports_Statistics_Design_TotalRows", resourceCulture);
            }
        }
        
        internal static string Reports_Statistics_Design_TotalSum {
            get {
                return ResourceManager.GetString("Reports_Statistics_Design_TotalSum", resourceCulture);
            }
        }
        
        internal static string Reports_Statistics_TotalRows {
            get {
                return ResourceManager.GetString("Reports_Statistics_TotalRows", resourceCulture);
            }
        }
        
        internal static string Reports_Statistics_TotalSum {
            get {
                return ResourceManager.GetString("Reports_Statistics_TotalSum", resourceCulture);
            }
        }
        
        internal static string ScheduledTasksEditor_TasksList_DailyDescription {
            get {
                return ResourceManager.GetString("ScheduledTasksEditor_TasksList_DailyDescription", resourceCulture);
            }
        }
        
        internal static string ScheduledTasksEditor_TasksList_Disabled {
            get {
                return ResourceManager.GetString("ScheduledTasksEditor_TasksList_Disabled", resourceCulture);
            }
        }
        
        internal static string ScheduledTasksEditor_TasksList_Enabled {
            get {
                return ResourceManager.GetString("ScheduledTasksEditor_TasksList_Enabled", resourceCulture);
            }
        }
        
        internal static string ScheduledTasksEditor_TasksList_WeeklyDescription {
            get {
                return ResourceManager.GetString("ScheduledTasksEditor_TasksList_WeeklyDescription", resourceCulture);
            }
        }
        
        internal static string ScheduledTaskUIForm_Header_RunningTask {
            get {
                return ResourceManager.GetString("ScheduledTaskUIForm_Header_RunningTask", resourceCulture);
            }
        }
        
        internal static string ScheduledTaskUIForm_Header_TaskAboutToRun {
            get {
                return ResourceManager.GetString("ScheduledTaskUIForm_Header_TaskAboutToRun", resourceCulture);
            }
        }
        
        internal static string ScheduledTaskUIForm_Label_Action {
            get {
                return ResourceManager.GetString("ScheduledTaskUIForm_Label_Action", resourceCulture);
            }
        }
        
        internal static string ScheduledTaskUIForm_Label_Finished {
            get {
                return ResourceManager.GetString("ScheduledTaskUIForm_Label_Finished", resourceCulture);
            }
        }
        
        internal static string ScheduledTaskUIForm_Label_SecondsCountdown {
            get {
                return ResourceManager.GetString("ScheduledTaskUIForm_Label_SecondsCountdown", resourceCulture);
            }
        }
        
        internal static string ScheduledTaskUIForm_Label_TaskFailed {
            get {
                return ResourceManager.GetString("ScheduledTaskUIForm_Label_TaskFailed", resourceCulture);
            }
        }
        
        internal static string Scheduler_DailyScheduledTask_Description {
            get {
                return ResourceManager.GetString("Scheduler_DailyScheduledTask_Description", resourceCulture);
            }
        }
        
        internal static string Scheduler_WeeklyScheduledTask_Description {
            get {
                return ResourceManager.GetString("Scheduler_WeeklyScheduledTask_Description", resourceCulture);
            }
        }
        
        internal static string SearchForm_Error_MissingTerm {
            get {
                return ResourceManager.GetString("SearchForm_Error_MissingTerm", resourceCulture);
            }
        }
        
        internal static string SearchForm_Title_Cows {
            get {
                return ResourceManager.GetString("SearchForm_Title_Cows", resourceCulture);
            }
        }
        
        internal static string SearchForm_Title_Goats {
            get {
                return ResourceManager.GetString("SearchForm_Title_Goats", resourceCulture);
            }
        }
        
        internal static string SearchForm_Title_Sheep {
            get {
                return ResourceManager.GetString("SearchForm_Title_Sheep", resourceCulture);
            }
        }
    }
}
