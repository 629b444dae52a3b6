namespace Ident.Setup.Resources {
    using System;
    
    
    /// <summary>
    ///    Eine stark typisierte Ressourcenklasse zum Nachschlagen lokalisierter Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilderEx-Klasse
    // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die Datei .ResX und führen Sie ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Labels {
        
        /// <summary>
        ///   Provides constant string values to be used as resourceKeys.
        ///   E.g. &lt;data name="SampleResourceKey" /&gt;
        /// </summary>
        public partial class ResourceNames {
            
            /// <summary>
            ///   Die Ressourcenkonstante Assays_AssayPosition_lbl, mit dem Standardwert "Test Position".
            /// </summary>
            public const string Assays_AssayPosition_lbl = "Assays_AssayPosition_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante Assays_AssayPositionDownTooltip_lbl, mit dem Standardwert "Click to decrease the Test Position.".
            /// </summary>
            public const string Assays_AssayPositionDownTooltip_lbl = "Assays_AssayPositionDownTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante Assays_AssayPositionUpTooltip_lbl, mit dem Standardwert "Click to increase the Test Position.".
            /// </summary>
            public const string Assays_AssayPositionUpTooltip_lbl = "Assays_AssayPositionUpTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AssaySelectionDataGridNameColumnHeader_lbl, mit dem Standardwert "Assay".
            /// </summary>
            public const string AssaySelectionDataGridNameColumnHeader_lbl = "AssaySelectionDataGridNameColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AssaySelectionTableHeader_lbl, mit dem Standardwert "Available Assays Table".
            /// </summary>
            public const string AssaySelectionTableHeader_lbl = "AssaySelectionTableHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImport_ErrorOccured_lbl, mit dem Standardwert "Errors occured at Auto Import".
            /// </summary>
            public const string AutoImport_ErrorOccured_lbl = "AutoImport_ErrorOccured_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImport_ErrorView_btn, mit dem Standardwert "Errors".
            /// </summary>
            public const string AutoImport_ErrorView_btn = "AutoImport_ErrorView_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_Caption, mit dem Standardwert "Auto Import Errors".
            /// </summary>
            public const string AutoImportErrorInfoView_Caption = "AutoImportErrorInfoView_Caption";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_CloseButton_lbl, mit dem Standardwert "Close".
            /// </summary>
            public const string AutoImportErrorInfoView_CloseButton_lbl = "AutoImportErrorInfoView_CloseButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_ErrorIDColumn_lbl, mit dem Standardwert "Error ID".
            /// </summary>
            public const string AutoImportErrorInfoView_ErrorIDColumn_lbl = "AutoImportErrorInfoView_ErrorIDColumn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_FileNameColumn_lbl, mit dem Standardwert "File Name".
            /// </summary>
            public const string AutoImportErrorInfoView_FileNameColumn_lbl = "AutoImportErrorInfoView_FileNameColumn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_ImportButton_lbl, mit dem Standardwert "Import".
            /// </summary>
            public const string AutoImportErrorInfoView_ImportButton_lbl = "AutoImportErrorInfoView_ImportButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_ImportDateColumn_lbl, mit dem Standardwert "Import Date".
            /// </summary>
            public const string AutoImportErrorInfoView_ImportDateColumn_lbl = "AutoImportErrorInfoView_ImportDateColumn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_MessageColumn_lbl, mit dem Standardwert "Message".
            /// </summary>
            public const string AutoImportErrorInfoView_MessageColumn_lbl = "AutoImportErrorInfoView_MessageColumn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_RemoveButtonToolTip_lbl, mit dem Standardwert "Remove Error File".
            /// </summary>
            public const string AutoImportErrorInfoView_RemoveButtonToolTip_lbl = "AutoImportErrorInfoView_RemoveButtonToolTip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_ResultFileColumn_lbl, mit dem Standardwert "Result File".
            /// </summary>
            public const string AutoImportErrorInfoView_ResultFileColumn_lbl = "AutoImportErrorInfoView_ResultFileColumn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutoImportErrorInfoView_SubFolderColumn_lbl, mit dem Standardwert "Sub Folder".
            /// </summary>
            public const string AutoImportErrorInfoView_SubFolderColumn_lbl = "AutoImportErrorInfoView_SubFolderColumn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AutomaticWorklist_lbl, mit dem Standardwert "Experiment Set".
            /// </summary>
            public const string AutomaticWorklist_lbl = "AutomaticWorklist_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante AvailableAssaysProfile_Tooltip_lbl, mit dem Standardwert "You can assign only up to {0} assays per sample. {1} assays are already assigned.
            /// </summary>
            public const string AvailableAssaysProfile_Tooltip_lbl = "AvailableAssaysProfile_Tooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante CommanWorklist_DeleteButton_lbl, mit dem Standardwert "Delete selected Worklist".
            /// </summary>
            public const string CommanWorklist_DeleteButton_lbl = "CommanWorklist_DeleteButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante CommanWorklist_RefreshButton_lbl, mit dem Standardwert "Refresh Worklist List".
            /// </summary>
            public const string CommanWorklist_RefreshButton_lbl = "CommanWorklist_RefreshButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante CreateWorkList_UnsavedChangesDialog_Title, mit dem Standardwert "Unsaved changes".
            /// </summary>
            public const string CreateWorkList_UnsavedChangesDialog_Title = "CreateWorkList_UnsavedChangesDialog_Title";
            
            /// <summary>
            ///   Die Ressourcenkonstante DuplicateWorklistView_IsApplicable_Confirm_Lbl, mit dem Standardwert "Is this worklist applicable?".
            /// </summary>
            public const string DuplicateWorklistView_IsApplicable_Confirm_Lbl = "DuplicateWorklistView_IsApplicable_Confirm_Lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante EmptyTube_Tooltip_lbl, mit dem Standardwert "Select to identify as an empty tube in the worklist".
            /// </summary>
            public const string EmptyTube_Tooltip_lbl = "EmptyTube_Tooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante Error_Caption, mit dem Standardwert "Error".
            /// </summary>
            public const string Error_Caption = "Error_Caption";
            
            /// <summary>
            ///   Die Ressourcenkonstante ErrorSelectionStep_RemoveConfirmation_Header_lbl, mit dem Standardwert "Removing an auto imported result file".
            /// </summary>
            public const string ErrorSelectionStep_RemoveConfirmation_Header_lbl = "ErrorSelectionStep_RemoveConfirmation_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ErrorSelectionStep_RemoveConfirmation_Text_lbl, mit dem Standardwert "Removing the selected error file causes the corresponding result file to be removed from the instrument and imported at a later date. Do you really want to continue?".
            /// </summary>
            public const string ErrorSelectionStep_RemoveConfirmation_Text_lbl = "ErrorSelectionStep_RemoveConfirmation_Text_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_Footer_FileName, mit dem Standardwert "Filename: {0}".
            /// </summary>
            public const string lbl_Footer_FileName = "lbl_Footer_FileName";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_Footer_Of, mit dem Standardwert "of".
            /// </summary>
            public const string lbl_Footer_Of = "lbl_Footer_Of";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_Footer_Page, mit dem Standardwert "Page:".
            /// </summary>
            public const string lbl_Footer_Page = "lbl_Footer_Page";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_Report_FirstLineFooter, mit dem Standardwert "Creation date/time: {0} (UTC {1})   User Name: {2}".
            /// </summary>
            public const string lbl_Report_FirstLineFooter = "lbl_Report_FirstLineFooter";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_Report_FontWeight, mit dem Standardwert "Times New Roman".
            /// </summary>
            public const string lbl_Report_FontWeight = "lbl_Report_FontWeight";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_Report_ReportCreator, mit dem Standardwert "Creator:{0}".
            /// </summary>
            public const string lbl_Report_ReportCreator = "lbl_Report_ReportCreator";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_ScanKitBarcodeDialog_Cancel_Button, mit dem Standardwert "Cancel".
            /// </summary>
            public const string lbl_ScanKitBarcodeDialog_Cancel_Button = "lbl_ScanKitBarcodeDialog_Cancel_Button";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_ScanKitBarcodeDialog_Check_Button, mit dem Standardwert "Check".
            /// </summary>
            public const string lbl_ScanKitBarcodeDialog_Check_Button = "lbl_ScanKitBarcodeDialog_Check_Button";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_ScanKitBarcodeDialog_Ok_Button, mit dem Standardwert "OK".
            /// </summary>
            public const string lbl_ScanKitBarcodeDialog_Ok_Button = "lbl_ScanKitBarcodeDialog_Ok_Button";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_SecondLine_Footer, mit dem Standardwert "The worklist was created with: {0}".
            /// </summary>
            public const string lbl_SecondLine_Footer = "lbl_SecondLine_Footer";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_SelectSampleIDs_Cancel_Button, mit dem Standardwert "Cancel".
            /// </summary>
            public const string lbl_SelectSampleIDs_Cancel_Button = "lbl_SelectSampleIDs_Cancel_Button";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_SelectSampleIDs_Ok_Button, mit dem Standardwert "OK".
            /// </summary>
            public const string lbl_SelectSampleIDs_Ok_Button = "lbl_SelectSampleIDs_Ok_Button";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistDialog_Ok_Button, mit dem Standardwert "OK".
            /// </summary>
            public const string lbl_WorklistDialog_Ok_Button = "lbl_WorklistDialog_Ok_Button";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion, mit dem Standardwert "{0}, V{1}".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion = "lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_AssayProfile, mit dem Standardwert "Assay Profile".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_AssayProfile = "lbl_WorklistReport_AssayInfoTable_AssayProfile";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_ExpirationDate, mit dem Standardwert "Expiration Date".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_ExpirationDate = "lbl_WorklistReport_AssayInfoTable_ExpirationDate";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_Headline, mit dem Standardwert "Assay(s)/Assay Profile(s)".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_Headline = "lbl_WorklistReport_AssayInfoTable_Headline";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_KitInformation, mit dem Standardwert "Kit Information".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_KitInformation = "lbl_WorklistReport_AssayInfoTable_KitInformation";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_LotNumber, mit dem Standardwert "Lot Number".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_LotNumber = "lbl_WorklistReport_AssayInfoTable_LotNumber";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_AssayInfoTable_MaterialNumber, mit dem Standardwert "Material Number".
            /// </summary>
            public const string lbl_WorklistReport_AssayInfoTable_MaterialNumber = "lbl_WorklistReport_AssayInfoTable_MaterialNumber";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_Headline, mit dem Standardwert "Worklist Count:{0}".
            /// </summary>
            public const string lbl_WorklistReport_Headline = "lbl_WorklistReport_Headline";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_RotorInfoDataSource_RotorType, mit dem Standardwert "Rotor Type".
            /// </summary>
            public const string lbl_WorklistReport_RotorInfoDataSource_RotorType = "lbl_WorklistReport_RotorInfoDataSource_RotorType";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_RotorInfoDataSource_Volume, mit dem Standardwert "Volume".
            /// </summary>
            public const string lbl_WorklistReport_RotorInfoDataSource_Volume = "lbl_WorklistReport_RotorInfoDataSource_Volume";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_RotorInfoDataSource_VolumeUnits, mit dem Standardwert "Volume Units".
            /// </summary>
            public const string lbl_WorklistReport_RotorInfoDataSource_VolumeUnits = "lbl_WorklistReport_RotorInfoDataSource_VolumeUnits";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_RotorInfoTable_Headline, mit dem Standardwert "Rotor Information".
            /// </summary>
            public const string lbl_WorklistReport_RotorInfoTable_Headline = "lbl_WorklistReport_RotorInfoTable_Headline";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_Assay, mit dem Standardwert "Assay".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_Assay = "lbl_WorklistReport_SampleDetailTable_Assay";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_Comment, mit dem Standardwert "Comment".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_Comment = "lbl_WorklistReport_SampleDetailTable_Comment";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_Headline, mit dem Standardwert "Sample Details".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_Headline = "lbl_WorklistReport_SampleDetailTable_Headline";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_Position, mit dem Standardwert "Position".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_Position = "lbl_WorklistReport_SampleDetailTable_Position";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_SampleID, mit dem Standardwert "Sample ID".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_SampleID = "lbl_WorklistReport_SampleDetailTable_SampleID";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_Target, mit dem Standardwert "Target".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_Target = "lbl_WorklistReport_SampleDetailTable_Target";
            
            /// <summary>
            ///   Die Ressourcenkonstante lbl_WorklistReport_SampleDetailTable_Type, mit dem Standardwert "Type".
            /// </summary>
            public const string lbl_WorklistReport_SampleDetailTable_Type = "lbl_WorklistReport_SampleDetailTable_Type";
            
            /// <summary>
            ///   Die Ressourcenkonstante ManualWorklist_Header_lbl, mit dem Standardwert "Manual Worklists".
            /// </summary>
            public const string ManualWorklist_Header_lbl = "ManualWorklist_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ManualWorklist_lbl, mit dem Standardwert "Experiment Set".
            /// </summary>
            public const string ManualWorklist_lbl = "ManualWorklist_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ManualWorklist_ProcessedTabDisplayName_lbl, mit dem Standardwert "{0} Results Processed".
            /// </summary>
            public const string ManualWorklist_ProcessedTabDisplayName_lbl = "ManualWorklist_ProcessedTabDisplayName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ManualWorklist_UnprocessedTabDisplayName_lbl, mit dem Standardwert "{0} Results Unprocessed".
            /// </summary>
            public const string ManualWorklist_UnprocessedTabDisplayName_lbl = "ManualWorklist_UnprocessedTabDisplayName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklis_CreatedWorklistAlreadyExists_lbl, mit dem Standardwert "A worklist with the same name has already been created! Please enter a other worklist name.".
            /// </summary>
            public const string ModifyWorklis_CreatedWorklistAlreadyExists_lbl = "ModifyWorklis_CreatedWorklistAlreadyExists_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl, mit dem Standardwert "Name".
            /// </summary>
            public const string ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl = "ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl, mit dem Standardwert "# of Standards".
            /// </summary>
            public const string ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl = "ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklist_Assays_ScanBtn_ToolTip, mit dem Standardwert "Scans the rotor barcode and verifies whether this barcode corresponds to the expected rotor type. The rotor type is thus selected using the barcode reader.".
            /// </summary>
            public const string ModifyWorklist_Assays_ScanBtn_ToolTip = "ModifyWorklist_Assays_ScanBtn_ToolTip";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorkList_UnsavedChangesDialog_Title, mit dem Standardwert "Unsaved changes".
            /// </summary>
            public const string ModifyWorkList_UnsavedChangesDialog_Title = "ModifyWorkList_UnsavedChangesDialog_Title";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl, mit dem Standardwert "Available Assay Profiles".
            /// </summary>
            public const string ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl = "ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysComboboxRotorType_lbl, mit dem Standardwert "Rotor Type:".
            /// </summary>
            public const string ModifyWorklistAssaysComboboxRotorType_lbl = "ModifyWorklistAssaysComboboxRotorType_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysComboboxVolume_lbl, mit dem Standardwert "Volume:".
            /// </summary>
            public const string ModifyWorklistAssaysComboboxVolume_lbl = "ModifyWorklistAssaysComboboxVolume_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysFreePositions_lbl, mit dem Standardwert "Free positions available:".
            /// </summary>
            public const string ModifyWorklistAssaysFreePositions_lbl = "ModifyWorklistAssaysFreePositions_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl, mit dem Standardwert "Selected Assay Profiles".
            /// </summary>
            public const string ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl = "ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl, mit dem Standardwert "Name".
            /// </summary>
            public const string ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl = "ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl, mit dem Standardwert "Samples".
            /// </summary>
            public const string ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl = "ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl, mit dem Standardwert "Short Name".
            /// </summary>
            public const string ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl = "ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl, mit dem Standardwert "Standards/Controls Target(s)".
            /// </summary>
            public const string ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl = "ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl, mit dem Standardwert "Strip Pattern".
            /// </summary>
            public const string ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl = "ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_CancelConfirmation_Header_lbl, mit dem Standardwert "Cancel editing worklist".
            /// </summary>
            public const string ModifyWorklistWizard_CancelConfirmation_Header_lbl = "ModifyWorklistWizard_CancelConfirmation_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_CancelConfirmation_Text_lbl, mit dem Standardwert "Are you sure you want to exit the worklist editor? Any unsaved changes will be discarded.".
            /// </summary>
            public const string ModifyWorklistWizard_CancelConfirmation_Text_lbl = "ModifyWorklistWizard_CancelConfirmation_Text_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_CloseButton_lbl, mit dem Standardwert "Close".
            /// </summary>
            public const string ModifyWorklistWizard_CloseButton_lbl = "ModifyWorklistWizard_CloseButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_ExportButton_btn, mit dem Standardwert "Export".
            /// </summary>
            public const string ModifyWorklistWizard_ExportButton_btn = "ModifyWorklistWizard_ExportButton_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_ResetConfirmation_Headline_lbl, mit dem Standardwert "Reset worklist".
            /// </summary>
            public const string ModifyWorklistWizard_ResetConfirmation_Headline_lbl = "ModifyWorklistWizard_ResetConfirmation_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_ResetConfirmation_Text_lbl, mit dem Standardwert "Reset all information to the last selected worklist point?".
            /// </summary>
            public const string ModifyWorklistWizard_ResetConfirmation_Text_lbl = "ModifyWorklistWizard_ResetConfirmation_Text_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_SaveConfirmation_Header_lbl, mit dem Standardwert "Save".
            /// </summary>
            public const string ModifyWorklistWizard_SaveConfirmation_Header_lbl = "ModifyWorklistWizard_SaveConfirmation_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ModifyWorklistWizard_SaveConfirmation_Text_lbl, mit dem Standardwert "Save all entered information with this worklist?".
            /// </summary>
            public const string ModifyWorklistWizard_SaveConfirmation_Text_lbl = "ModifyWorklistWizard_SaveConfirmation_Text_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante PersistenceError_DialogCaption, mit dem Standardwert "Error".
            /// </summary>
            public const string PersistenceError_DialogCaption = "PersistenceError_DialogCaption";
            
            /// <summary>
            ///   Die Ressourcenkonstante TalriTroImport_SampleNotfound_msg, mit dem Standardwert "Couldn't find any samples to import".
            /// </summary>
            public const string TalriTroImport_SampleNotfound_msg = "TalriTroImport_SampleNotfound_msg";
            
            /// <summary>
            ///   Die Ressourcenkonstante TalriTroImport_Worklist_Name, mit dem Standardwert "Imported From Clinical Sample Processing for {0} (AssayRackID:{1})".
            /// </summary>
            public const string TalriTroImport_Worklist_Name = "TalriTroImport_Worklist_Name";
            
            /// <summary>
            ///   Die Ressourcenkonstante Report_DateFormat, mit dem Standardwert "dd-MMM-yyyy".
            /// </summary>
            public const string Report_DateFormat = "Report_DateFormat";
            
            /// <summary>
            ///   Die Ressourcenkonstante Report_TimeFormat, mit dem Standardwert "HH:mm:ss".
            /// </summary>
            public const string Report_TimeFormat = "Report_TimeFormat";
            
            /// <summary>
            ///   Die Ressourcenkonstante Report_TimeZoneFormat, mit dem Standardwert "zzz".
            /// </summary>
            public const string Report_TimeZoneFormat = "Report_TimeZoneFormat";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelection_CyclerAvailableLegend_lbl, mit dem Standardwert "Cycler available, no errors or warnings.".
            /// </summary>
            public const string RunCheckCyclerSelection_CyclerAvailableLegend_lbl = "RunCheckCyclerSelection_CyclerAvailableLegend_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelection_CyclerConfirmedLegend_lbl, mit dem Standardwert "Cycler confirmed.".
            /// </summary>
            public const string RunCheckCyclerSelection_CyclerConfirmedLegend_lbl = "RunCheckCyclerSelection_CyclerConfirmedLegend_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionCheckBoxLockingRing_chk, mit dem Standardwert "&lt;LT&gt;pre&gt;&lt;LT&gt;bold&gt;Steps before starting the run&lt;LT&gt;/bold&gt;&lt;LT&gt;br/&gt;&lt;LT&gt;ol&gt;&lt;LT&gt;li&gt;&lt;LT&gt;unscrew&gt;Manually unscrew&lt;LT&gt;/unscrew&gt; the tube plug.&lt;LT&gt;/li&gt;&lt;LT&gt;li&gt;&lt;LT&gt;press&gt;Press down&lt;LT&gt;/press&gt; the locking ring.&lt;LT&gt;/li&gt;&lt;LT&gt;li&gt;Open the rotor lid.&lt;LT&gt;/li&gt;&lt;LT&gt;li&gt;&lt;LT&gt;step4&gt;Load the rotor&lt;LT&gt;/step4&gt; into the cycler.&lt;LT&gt;/li&gt;&lt;LT&gt;li&gt;Close the rotor lid and instrument door.&lt;LT&gt;/li&gt;&lt;LT&gt;/ol&gt;&lt;LT&gt;/p&gt;&lt;LT&gt;br/&gt;&lt;LT&gt;p&gt;Please confirm that you performed these steps before starting the run.&lt;LT&gt;/p&gt;".
            /// </summary>
            public const string RunCheckCyclerSelectionCheckBoxLockingRing_chk = "RunCheckCyclerSelectionCheckBoxLockingRing_chk";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionCheckBoxLockingRing_lbl, mit dem Standardwert "Press down locking ring".
            /// </summary>
            public const string RunCheckCyclerSelectionCheckBoxLockingRing_lbl = "RunCheckCyclerSelectionCheckBoxLockingRing_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionConfirmSelectionHeader_lbl, mit dem Standardwert "Confirm Selection".
            /// </summary>
            public const string RunCheckCyclerSelectionConfirmSelectionHeader_lbl = "RunCheckCyclerSelectionConfirmSelectionHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionCyclerDetailsHeader_lbl, mit dem Standardwert "Cycler Details".
            /// </summary>
            public const string RunCheckCyclerSelectionCyclerDetailsHeader_lbl = "RunCheckCyclerSelectionCyclerDetailsHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionCyclerType_lbl, mit dem Standardwert "Cycler type:".
            /// </summary>
            public const string RunCheckCyclerSelectionCyclerType_lbl = "RunCheckCyclerSelectionCyclerType_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl, mit dem Standardwert "Cycler calibration".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl = "RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl, mit dem Standardwert "Cycler".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl = "RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl, mit dem Standardwert "Selection".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl = "RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl, mit dem Standardwert "Status".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl = "RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl, mit dem Standardwert "Pos.".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl = "RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl, mit dem Standardwert "Press down locking ring".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl = "RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl, mit dem Standardwert "To start the run, steps need to be performed manually. These steps are described in detail in the instructions for use. By checking the Press down locking ring box, you are confirming that you are aware of this necessary action.".
            /// </summary>
            public const string RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl = "RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionOpticalConfiguration_lbl, mit dem Standardwert "Optical configuration:".
            /// </summary>
            public const string RunCheckCyclerSelectionOpticalConfiguration_lbl = "RunCheckCyclerSelectionOpticalConfiguration_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionRegionHeader_lbl, mit dem Standardwert "Select Cycler(s)".
            /// </summary>
            public const string RunCheckCyclerSelectionRegionHeader_lbl = "RunCheckCyclerSelectionRegionHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckCyclerSelectionSerialNumber_lbl, mit dem Standardwert "Serial number:".
            /// </summary>
            public const string RunCheckCyclerSelectionSerialNumber_lbl = "RunCheckCyclerSelectionSerialNumber_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckErrorsWarningsRegionHeader_lbl, mit dem Standardwert "Run Start Captions".
            /// </summary>
            public const string RunCheckErrorsWarningsRegionHeader_lbl = "RunCheckErrorsWarningsRegionHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckExperimentName_lbl, mit dem Standardwert "Run name:".
            /// </summary>
            public const string RunCheckExperimentName_lbl = "RunCheckExperimentName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckExperimentNameDefault, mit dem Standardwert "My Run Name".
            /// </summary>
            public const string RunCheckExperimentNameDefault = "RunCheckExperimentNameDefault";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckExperimentSetDefaultName_lbl, mit dem Standardwert "EII_Experiment".
            /// </summary>
            public const string RunCheckExperimentSetDefaultName_lbl = "RunCheckExperimentSetDefaultName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckName_lbl, mit dem Standardwert "Run Check".
            /// </summary>
            public const string RunCheckName_lbl = "RunCheckName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckQsasResultFile_lbl, mit dem Standardwert "Result file:".
            /// </summary>
            public const string RunCheckQsasResultFile_lbl = "RunCheckQsasResultFile_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckQsasResultFileEmpty_lbl, mit dem Standardwert "&lt;none&gt;".
            /// </summary>
            public const string RunCheckQsasResultFileEmpty_lbl = "RunCheckQsasResultFileEmpty_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckSampleDetails_btn, mit dem Standardwert "View sample details".
            /// </summary>
            public const string RunCheckSampleDetails_btn = "RunCheckSampleDetails_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckSampleDetails_close_btn, mit dem Standardwert "Close".
            /// </summary>
            public const string RunCheckSampleDetails_close_btn = "RunCheckSampleDetails_close_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckSampleDetailsHeader_lbl, mit dem Standardwert "Sample Details".
            /// </summary>
            public const string RunCheckSampleDetailsHeader_lbl = "RunCheckSampleDetailsHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckSummaryRegionHeader_lbl, mit dem Standardwert "Run Start Summary".
            /// </summary>
            public const string RunCheckSummaryRegionHeader_lbl = "RunCheckSummaryRegionHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckViewHeader, mit dem Standardwert "Run Start Check".
            /// </summary>
            public const string RunCheckViewHeader = "RunCheckViewHeader";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListAssayKitExpireDateHeader_lbl, mit dem Standardwert "Expiration date:".
            /// </summary>
            public const string RunCheckWorkListAssayKitExpireDateHeader_lbl = "RunCheckWorkListAssayKitExpireDateHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListAssayKitMaterialNumberHeader_lbl, mit dem Standardwert "Material number:".
            /// </summary>
            public const string RunCheckWorkListAssayKitMaterialNumberHeader_lbl = "RunCheckWorkListAssayKitMaterialNumberHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListAssayLotNumberHeader_lbl, mit dem Standardwert "Lot number:".
            /// </summary>
            public const string RunCheckWorkListAssayLotNumberHeader_lbl = "RunCheckWorkListAssayLotNumberHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListAssayNameHeader_lbl, mit dem Standardwert "Assay profile:".
            /// </summary>
            public const string RunCheckWorkListAssayNameHeader_lbl = "RunCheckWorkListAssayNameHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListAssayNumberSamplesHeader_lbl, mit dem Standardwert "Test samples:".
            /// </summary>
            public const string RunCheckWorkListAssayNumberSamplesHeader_lbl = "RunCheckWorkListAssayNumberSamplesHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListAssays_lbl, mit dem Standardwert "Assay(s)".
            /// </summary>
            public const string RunCheckWorkListAssays_lbl = "RunCheckWorkListAssays_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListCreated_lbl, mit dem Standardwert "Worklist created:".
            /// </summary>
            public const string RunCheckWorkListCreated_lbl = "RunCheckWorkListCreated_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListDetailsHeader_lbl, mit dem Standardwert "Worklist Details".
            /// </summary>
            public const string RunCheckWorkListDetailsHeader_lbl = "RunCheckWorkListDetailsHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListExternalOrderID_lbl, mit dem Standardwert "External Order ID:".
            /// </summary>
            public const string RunCheckWorkListExternalOrderID_lbl = "RunCheckWorkListExternalOrderID_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListFreePositions_lbl, mit dem Standardwert "Free test posititions:".
            /// </summary>
            public const string RunCheckWorkListFreePositions_lbl = "RunCheckWorkListFreePositions_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListLastModified_lbl, mit dem Standardwert "Last modified:".
            /// </summary>
            public const string RunCheckWorkListLastModified_lbl = "RunCheckWorkListLastModified_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListLastUsed_lbl, mit dem Standardwert "Last used:".
            /// </summary>
            public const string RunCheckWorkListLastUsed_lbl = "RunCheckWorkListLastUsed_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListName_lbl, mit dem Standardwert "Worklist name:".
            /// </summary>
            public const string RunCheckWorkListName_lbl = "RunCheckWorkListName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListReactionVolume_lbl, mit dem Standardwert "Reaction volume:".
            /// </summary>
            public const string RunCheckWorkListReactionVolume_lbl = "RunCheckWorkListReactionVolume_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListRotorType_lbl, mit dem Standardwert "Rotor type:".
            /// </summary>
            public const string RunCheckWorkListRotorType_lbl = "RunCheckWorkListRotorType_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunCheckWorkListVolumeUnit_lbl, mit dem Standardwert " {0}".
            /// </summary>
            public const string RunCheckWorkListVolumeUnit_lbl = "RunCheckWorkListVolumeUnit_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunSetupCancel_btn, mit dem Standardwert "Cancel".
            /// </summary>
            public const string RunSetupCancel_btn = "RunSetupCancel_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunSetupPrintWorklist_btn, mit dem Standardwert "Print&lt;br/&gt;Worklist".
            /// </summary>
            public const string RunSetupPrintWorklist_btn = "RunSetupPrintWorklist_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante RunSetupStartRun_btn, mit dem Standardwert "Start run".
            /// </summary>
            public const string RunSetupStartRun_btn = "RunSetupStartRun_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante ScanBarcodeDialog_Caption, mit dem Standardwert "Kit Barcode".
            /// </summary>
            public const string ScanBarcodeDialog_Caption = "ScanBarcodeDialog_Caption";
            
            /// <summary>
            ///   Die Ressourcenkonstante ScanBarcodeDialog_KitBarcode_lbl, mit dem Standardwert "Kit Barcode:".
            /// </summary>
            public const string ScanBarcodeDialog_KitBarcode_lbl = "ScanBarcodeDialog_KitBarcode_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ScanBarcodeDialog_KitExpirationDate_lbl, mit dem Standardwert "Assay Kit Expiration Date:".
            /// </summary>
            public const string ScanBarcodeDialog_KitExpirationDate_lbl = "ScanBarcodeDialog_KitExpirationDate_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ScanBarcodeDialog_KitLotNumber_lbl, mit dem Standardwert "Lot Number:".
            /// </summary>
            public const string ScanBarcodeDialog_KitLotNumber_lbl = "ScanBarcodeDialog_KitLotNumber_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante ScanBarcodeDialog_MaterialNumber_lbl, mit dem Standardwert "Material Number:".
            /// </summary>
            public const string ScanBarcodeDialog_MaterialNumber_lbl = "ScanBarcodeDialog_MaterialNumber_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_ColumnHeader_AssayControlSets_lbl, mit dem Standardwert "Assays/Control Sets".
            /// </summary>
            public const string SelectSampleIDs_ColumnHeader_AssayControlSets_lbl = "SelectSampleIDs_ColumnHeader_AssayControlSets_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_ColumnHeader_Position_lbl, mit dem Standardwert "Pos.".
            /// </summary>
            public const string SelectSampleIDs_ColumnHeader_Position_lbl = "SelectSampleIDs_ColumnHeader_Position_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_ColumnHeader_Position_Tooltip_lbl, mit dem Standardwert "Sample Position in the rack".
            /// </summary>
            public const string SelectSampleIDs_ColumnHeader_Position_Tooltip_lbl = "SelectSampleIDs_ColumnHeader_Position_Tooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_ColumnHeader_SampleID_lbl, mit dem Standardwert "Sample ID".
            /// </summary>
            public const string SelectSampleIDs_ColumnHeader_SampleID_lbl = "SelectSampleIDs_ColumnHeader_SampleID_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_ColumnHeader_Status_lbl, mit dem Standardwert "Status".
            /// </summary>
            public const string SelectSampleIDs_ColumnHeader_Status_lbl = "SelectSampleIDs_ColumnHeader_Status_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_ColumnHeaderTooltip_Status_lbl, mit dem Standardwert "Shows missing sample tubes in the eluate rack and empty tubes in the worklist.".
            /// </summary>
            public const string SelectSampleIDs_ColumnHeaderTooltip_Status_lbl = "SelectSampleIDs_ColumnHeaderTooltip_Status_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_EluateRackID_lbl, mit dem Standardwert "Eluate Rack ID".
            /// </summary>
            public const string SelectSampleIDs_EluateRackID_lbl = "SelectSampleIDs_EluateRackID_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDs_TalriTroSPResultFile_lbl, mit dem Standardwert "TalriTro SP Result File:".
            /// </summary>
            public const string SelectSampleIDs_TalriTroSPResultFile_lbl = "SelectSampleIDs_TalriTroSPResultFile_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SelectSampleIDsHeader_lbl, mit dem Standardwert "SampleIDs".
            /// </summary>
            public const string SelectSampleIDsHeader_lbl = "SelectSampleIDsHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SetupEnvironment_Header, mit dem Standardwert "Setup Environment".
            /// </summary>
            public const string SetupEnvironment_Header = "SetupEnvironment_Header";
            
            /// <summary>
            ///   Die Ressourcenkonstante SetupEnvironmentView_WorklistNotFound_lbl, mit dem Standardwert "The worklist does not exist! All embedded worklist operations will be aborted.".
            /// </summary>
            public const string SetupEnvironmentView_WorklistNotFound_lbl = "SetupEnvironmentView_WorklistNotFound_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SetupEnvViewModel_Error_lbl, mit dem Standardwert "Error".
            /// </summary>
            public const string SetupEnvViewModel_Error_lbl = "SetupEnvViewModel_Error_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante SetupEnvViewModel_PathNotFound_lbl, mit dem Standardwert "The path {0} of embedded worklist does not exist! The operation could not be finished.".
            /// </summary>
            public const string SetupEnvViewModel_PathNotFound_lbl = "SetupEnvViewModel_PathNotFound_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante StepMarkerDisplayAssays_lbl, mit dem Standardwert "Assays".
            /// </summary>
            public const string StepMarkerDisplayAssays_lbl = "StepMarkerDisplayAssays_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante StepMarkerDisplayKitInformation_lbl, mit dem Standardwert "Kit Information".
            /// </summary>
            public const string StepMarkerDisplayKitInformation_lbl = "StepMarkerDisplayKitInformation_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante StepMarkerDisplayProperties_lbl, mit dem Standardwert "Properties".
            /// </summary>
            public const string StepMarkerDisplayProperties_lbl = "StepMarkerDisplayProperties_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante StepMarkerDisplaySamples_lbl, mit dem Standardwert "Samples".
            /// </summary>
            public const string StepMarkerDisplaySamples_lbl = "StepMarkerDisplaySamples_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl, mit dem Standardwert "Version".
            /// </summary>
            public const string WorklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl = "WorklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_ErrorsWarningsHeader_lbl, mit dem Standardwert "Worklist Capacity".
            /// </summary>
            public const string WorklistAssays_ErrorsWarningsHeader_lbl = "WorklistAssays_ErrorsWarningsHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_Headline_Duplicate, mit dem Standardwert "Duplicate Assays".
            /// </summary>
            public const string WorklistAssays_Headline_Duplicate = "WorklistAssays_Headline_Duplicate";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_Headline_Edit, mit dem Standardwert "Edit Assays".
            /// </summary>
            public const string WorklistAssays_Headline_Edit = "WorklistAssays_Headline_Edit";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_Headline_New, mit dem Standardwert "New Assays".
            /// </summary>
            public const string WorklistAssays_Headline_New = "WorklistAssays_Headline_New";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl, mit dem Standardwert "Show only compatible Assay Profiles".
            /// </summary>
            public const string WorklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl = "WorklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssays_TestSamplePositions_lbl, mit dem Standardwert "Used samples positions:".
            /// </summary>
            public const string WorklistAssays_TestSamplePositions_lbl = "WorklistAssays_TestSamplePositions_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysAddButton_Tooltip_lbl, mit dem Standardwert "Add Assay to the Assay List.".
            /// </summary>
            public const string WorklistAssaysAddButton_Tooltip_lbl = "WorklistAssaysAddButton_Tooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysCancel_btn, mit dem Standardwert "Cancel".
            /// </summary>
            public const string WorklistAssaysCancel_btn = "WorklistAssaysCancel_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysExecute_btn, mit dem Standardwert "Execute".
            /// </summary>
            public const string WorklistAssaysExecute_btn = "WorklistAssaysExecute_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysRemoveButton_Tooltip_lbl, mit dem Standardwert "Remove Assay from the Assay List.".
            /// </summary>
            public const string WorklistAssaysRemoveButton_Tooltip_lbl = "WorklistAssaysRemoveButton_Tooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysReset_btn, mit dem Standardwert "Reset".
            /// </summary>
            public const string WorklistAssaysReset_btn = "WorklistAssaysReset_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysSave_btn, mit dem Standardwert "Save".
            /// </summary>
            public const string WorklistAssaysSave_btn = "WorklistAssaysSave_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistAssaysSaveAndClose_btn, mit dem Standardwert "Save and Close".
            /// </summary>
            public const string WorklistAssaysSaveAndClose_btn = "WorklistAssaysSaveAndClose_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistDialog_Caption, mit dem Standardwert "Worklist Information".
            /// </summary>
            public const string WorklistDialog_Caption = "WorklistDialog_Caption";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistExportSaveDialog_Headline_lbl, mit dem Standardwert "Export Worklist".
            /// </summary>
            public const string WorklistExportSaveDialog_Headline_lbl = "WorklistExportSaveDialog_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_ExportProgressDialog_Header_lbl, mit dem Standardwert "Perform Export".
            /// </summary>
            public const string WorklistImportExport_ExportProgressDialog_Header_lbl = "WorklistImportExport_ExportProgressDialog_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_ImportProgressDialog_Header_lbl, mit dem Standardwert "Perform Import".
            /// </summary>
            public const string WorklistImportExport_ImportProgressDialog_Header_lbl = "WorklistImportExport_ImportProgressDialog_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_IWL_Filter, mit dem Standardwert "Ident Worklist File".
            /// </summary>
            public const string WorklistImportExport_IWL_Filter = "WorklistImportExport_IWL_Filter";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_LimsImportProgressDialog_Header_lbl, mit dem Standardwert "Perform LIMS Import".
            /// </summary>
            public const string WorklistImportExport_LimsImportProgressDialog_Header_lbl = "WorklistImportExport_LimsImportProgressDialog_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_lwl_Filter, mit dem Standardwert "Legacy QIAis Worklist File".
            /// </summary>
            public const string WorklistImportExport_lwl_Filter = "WorklistImportExport_lwl_Filter";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_TalriTroImportProgressDialog_Header_lbl, mit dem Standardwert "Perform TalriTro Import".
            /// </summary>
            public const string WorklistImportExport_TalriTroImportProgressDialog_Header_lbl = "WorklistImportExport_TalriTroImportProgressDialog_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportExport_XML_Filter, mit dem Standardwert "XML File".
            /// </summary>
            public const string WorklistImportExport_XML_Filter = "WorklistImportExport_XML_Filter";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistImportOpenDialog_Headline_lbl, mit dem Standardwert "Open Ident Worklist File".
            /// </summary>
            public const string WorklistImportOpenDialog_Headline_lbl = "WorklistImportOpenDialog_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistKitInformation_Headline_Duplicate, mit dem Standardwert "Duplicate Kits".
            /// </summary>
            public const string WorklistKitInformation_Headline_Duplicate = "WorklistKitInformation_Headline_Duplicate";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistKitInformation_Headline_Edit, mit dem Standardwert "Edit Kits".
            /// </summary>
            public const string WorklistKitInformation_Headline_Edit = "WorklistKitInformation_Headline_Edit";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistKitInformation_Headline_New, mit dem Standardwert "New Kits".
            /// </summary>
            public const string WorklistKitInformation_Headline_New = "WorklistKitInformation_Headline_New";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistLimsImportOpenDialog_Headline_lbl, mit dem Standardwert "Open LIMS Worklist File".
            /// </summary>
            public const string WorklistLimsImportOpenDialog_Headline_lbl = "WorklistLimsImportOpenDialog_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistlView_LockLostCaption_lbl, mit dem Standardwert "Worklist: '{0}'; Edit Lock Lost!.".
            /// </summary>
            public const string WorklistlView_LockLostCaption_lbl = "WorklistlView_LockLostCaption_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistlView_LockNotAcquiredCaption_lbl, mit dem Standardwert "Worklist: '{0}'; Edit Not Locked!.".
            /// </summary>
            public const string WorklistlView_LockNotAcquiredCaption_lbl = "WorklistlView_LockNotAcquiredCaption_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_Headline_Duplicate, mit dem Standardwert "Duplicate Properties".
            /// </summary>
            public const string WorklistProperties_Headline_Duplicate = "WorklistProperties_Headline_Duplicate";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_Headline_Edit, mit dem Standardwert "Edit Properties".
            /// </summary>
            public const string WorklistProperties_Headline_Edit = "WorklistProperties_Headline_Edit";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_Headline_New, mit dem Standardwert "New Properties".
            /// </summary>
            public const string WorklistProperties_Headline_New = "WorklistProperties_Headline_New";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistDateCreated_lbl, mit dem Standardwert "Worklist created:".
            /// </summary>
            public const string WorklistProperties_WorklistDateCreated_lbl = "WorklistProperties_WorklistDateCreated_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistDateLastUsed_lbl, mit dem Standardwert "Worklist used:".
            /// </summary>
            public const string WorklistProperties_WorklistDateLastUsed_lbl = "WorklistProperties_WorklistDateLastUsed_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistDateModiefied_lbl, mit dem Standardwert "Worklist modified:".
            /// </summary>
            public const string WorklistProperties_WorklistDateModiefied_lbl = "WorklistProperties_WorklistDateModiefied_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistFlags_Editable_lbl, mit dem Standardwert "Editable".
            /// </summary>
            public const string WorklistProperties_WorklistFlags_Editable_lbl = "WorklistProperties_WorklistFlags_Editable_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistFlags_Headline_lbl, mit dem Standardwert "Worklist flags".
            /// </summary>
            public const string WorklistProperties_WorklistFlags_Headline_lbl = "WorklistProperties_WorklistFlags_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistFlags_ReadyExecuted_lbl, mit dem Standardwert "Not executed".
            /// </summary>
            public const string WorklistProperties_WorklistFlags_ReadyExecuted_lbl = "WorklistProperties_WorklistFlags_ReadyExecuted_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistProperties_WorklistName_lbl, mit dem Standardwert "Worklist name:".
            /// </summary>
            public const string WorklistProperties_WorklistName_lbl = "WorklistProperties_WorklistName_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistReportPdfExtn_lbl, mit dem Standardwert ".pdf".
            /// </summary>
            public const string WorklistReportPdfExtn_lbl = "WorklistReportPdfExtn_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistReportUnderScore_lbl, mit dem Standardwert "_".
            /// </summary>
            public const string WorklistReportUnderScore_lbl = "WorklistReportUnderScore_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Caption_Invalid_lbl, mit dem Standardwert "Validation errors".
            /// </summary>
            public const string WorklistSamples_Caption_Invalid_lbl = "WorklistSamples_Caption_Invalid_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Caption_lbl, mit dem Standardwert "Sample Data".
            /// </summary>
            public const string WorklistSamples_Caption_lbl = "WorklistSamples_Caption_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Caption_Unclear_lbl, mit dem Standardwert "Warnings detected".
            /// </summary>
            public const string WorklistSamples_Caption_Unclear_lbl = "WorklistSamples_Caption_Unclear_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Caption_Valid_lbl, mit dem Standardwert "Valid".
            /// </summary>
            public const string WorklistSamples_Caption_Valid_lbl = "WorklistSamples_Caption_Valid_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Assays_lbl, mit dem Standardwert "Test Guidance".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Assays_lbl = "WorklistSamples_ColumnHeader_Assays_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Comment_lbl, mit dem Standardwert "Comment".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Comment_lbl = "WorklistSamples_ColumnHeader_Comment_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Position_lbl, mit dem Standardwert "Pos.".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Position_lbl = "WorklistSamples_ColumnHeader_Position_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Position_Tooltip_lbl, mit dem Standardwert "Sample Position in the rotor".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Position_Tooltip_lbl = "WorklistSamples_ColumnHeader_Position_Tooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_SampleID_lbl, mit dem Standardwert "Sample ID".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_SampleID_lbl = "WorklistSamples_ColumnHeader_SampleID_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Status_lbl, mit dem Standardwert "Status".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Status_lbl = "WorklistSamples_ColumnHeader_Status_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Style_lbl, mit dem Standardwert "Style".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Style_lbl = "WorklistSamples_ColumnHeader_Style_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Targets_lbl, mit dem Standardwert "Targets".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Targets_lbl = "WorklistSamples_ColumnHeader_Targets_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeader_Type_lbl, mit dem Standardwert "Type".
            /// </summary>
            public const string WorklistSamples_ColumnHeader_Type_lbl = "WorklistSamples_ColumnHeader_Type_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ColumnHeaderTooltip_Status_lbl, mit dem Standardwert "Shows the validation state of the sample. Possible states are 'Valid', 'Warnings detected' and 'Validation errors'.&lt;LT&gt;LINE&gt;The status 'Warnings detected' and 'Validation errors' can provide further information. To display further information, click on the entry in the status column.&lt;LT&gt;LINE2&gt;Disabled buttons indicate that invalid values are present in the worklist. To facilitate the worklist preparation, various tools are available.".
            /// </summary>
            public const string WorklistSamples_ColumnHeaderTooltip_Status_lbl = "WorklistSamples_ColumnHeaderTooltip_Status_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_AssignIds_lbl, mit dem Standardwert "Assign IDs".
            /// </summary>
            public const string WorklistSamples_ContextMenu_AssignIds_lbl = "WorklistSamples_ContextMenu_AssignIds_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_Cancel_lbl, mit dem Standardwert "Cancel".
            /// </summary>
            public const string WorklistSamples_ContextMenu_Cancel_lbl = "WorklistSamples_ContextMenu_Cancel_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_Color_lbl, mit dem Standardwert "Color".
            /// </summary>
            public const string WorklistSamples_ContextMenu_Color_lbl = "WorklistSamples_ContextMenu_Color_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_Copy_lbl, mit dem Standardwert "Copy".
            /// </summary>
            public const string WorklistSamples_ContextMenu_Copy_lbl = "WorklistSamples_ContextMenu_Copy_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_LineStyle_lbl, mit dem Standardwert "Line style".
            /// </summary>
            public const string WorklistSamples_ContextMenu_LineStyle_lbl = "WorklistSamples_ContextMenu_LineStyle_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_Paste_lbl, mit dem Standardwert "Paste".
            /// </summary>
            public const string WorklistSamples_ContextMenu_Paste_lbl = "WorklistSamples_ContextMenu_Paste_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_Replicate_lbl, mit dem Standardwert "Replicate".
            /// </summary>
            public const string WorklistSamples_ContextMenu_Replicate_lbl = "WorklistSamples_ContextMenu_Replicate_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ContextMenu_Unique_lbl, mit dem Standardwert "Unique".
            /// </summary>
            public const string WorklistSamples_ContextMenu_Unique_lbl = "WorklistSamples_ContextMenu_Unique_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Headline_Duplicate, mit dem Standardwert "Duplicate Samples".
            /// </summary>
            public const string WorklistSamples_Headline_Duplicate = "WorklistSamples_Headline_Duplicate";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Headline_Edit, mit dem Standardwert "Edit Samples".
            /// </summary>
            public const string WorklistSamples_Headline_Edit = "WorklistSamples_Headline_Edit";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Headline_Execute, mit dem Standardwert "Samples".
            /// </summary>
            public const string WorklistSamples_Headline_Execute = "WorklistSamples_Headline_Execute";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Headline_New, mit dem Standardwert "New Samples".
            /// </summary>
            public const string WorklistSamples_Headline_New = "WorklistSamples_Headline_New";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ImportSampleIdButton_lbl, mit dem Standardwert "Import sample IDs from XML file".
            /// </summary>
            public const string WorklistSamples_ImportSampleIdButton_lbl = "WorklistSamples_ImportSampleIdButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl, mit dem Standardwert "Import sample IDs from XML file".
            /// </summary>
            public const string WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl = "WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_ImportSampleIdProgressDialog_Header_lbl, mit dem Standardwert "Import sample IDs from XML file".
            /// </summary>
            public const string WorklistSamples_ImportSampleIdProgressDialog_Header_lbl = "WorklistSamples_ImportSampleIdProgressDialog_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_PrintSampleListButton_lbl, mit dem Standardwert "Print sample list".
            /// </summary>
            public const string WorklistSamples_PrintSampleListButton_lbl = "WorklistSamples_PrintSampleListButton_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSamples_Table_Headline_lbl, mit dem Standardwert "Worklist Table".
            /// </summary>
            public const string WorklistSamples_Table_Headline_lbl = "WorklistSamples_Table_Headline_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonDuplicateTooltip_lbl, mit dem Standardwert "Duplicate Worklist".
            /// </summary>
            public const string WorklistSelectionButtonDuplicateTooltip_lbl = "WorklistSelectionButtonDuplicateTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonEditTooltip_lbl, mit dem Standardwert "Edit Worklist".
            /// </summary>
            public const string WorklistSelectionButtonEditTooltip_lbl = "WorklistSelectionButtonEditTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonErrorWarningTooltip_lbl, mit dem Standardwert "Warnings or errors found in worklist content.".
            /// </summary>
            public const string WorklistSelectionButtonErrorWarningTooltip_lbl = "WorklistSelectionButtonErrorWarningTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonExecuteTooltip_Disabled_lbl, mit dem Standardwert "Cannot execute the Worklist: The Worklist is not readable or does not have a correct format. Edit the Worklist to use it.".
            /// </summary>
            public const string WorklistSelectionButtonExecuteTooltip_Disabled_lbl = "WorklistSelectionButtonExecuteTooltip_Disabled_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonExecuteTooltip_lbl, mit dem Standardwert "Execute Worklist".
            /// </summary>
            public const string WorklistSelectionButtonExecuteTooltip_lbl = "WorklistSelectionButtonExecuteTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonExportTooltip_lbl, mit dem Standardwert "Export Worklist".
            /// </summary>
            public const string WorklistSelectionButtonExportTooltip_lbl = "WorklistSelectionButtonExportTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonImport_btn, mit dem Standardwert "Import".
            /// </summary>
            public const string WorklistSelectionButtonImport_btn = "WorklistSelectionButtonImport_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonImportTooltip_lbl, mit dem Standardwert "Import a Worklist from".
            /// </summary>
            public const string WorklistSelectionButtonImportTooltip_lbl = "WorklistSelectionButtonImportTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonNew_btn, mit dem Standardwert "New".
            /// </summary>
            public const string WorklistSelectionButtonNew_btn = "WorklistSelectionButtonNew_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonNewTooltip_btn, mit dem Standardwert "Create New Worklist".
            /// </summary>
            public const string WorklistSelectionButtonNewTooltip_btn = "WorklistSelectionButtonNewTooltip_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonRefresh_btn, mit dem Standardwert "Refresh".
            /// </summary>
            public const string WorklistSelectionButtonRefresh_btn = "WorklistSelectionButtonRefresh_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonRefreshToolTip_lbl, mit dem Standardwert "Refresh Worklist options".
            /// </summary>
            public const string WorklistSelectionButtonRefreshToolTip_lbl = "WorklistSelectionButtonRefreshToolTip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonRemoveTooltip_lbl, mit dem Standardwert "Remove Worklist".
            /// </summary>
            public const string WorklistSelectionButtonRemoveTooltip_lbl = "WorklistSelectionButtonRemoveTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl, mit dem Standardwert "Worklist contains invalid samples.".
            /// </summary>
            public const string WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl = "WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl, mit dem Standardwert "Worklist contains {0} unclear samples.".
            /// </summary>
            public const string WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl = "WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridActionsColumnHeader_lbl, mit dem Standardwert "Action(s)".
            /// </summary>
            public const string WorklistSelectionDataGridActionsColumnHeader_lbl = "WorklistSelectionDataGridActionsColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridAssaysColumnHeader_lbl, mit dem Standardwert "Assays".
            /// </summary>
            public const string WorklistSelectionDataGridAssaysColumnHeader_lbl = "WorklistSelectionDataGridAssaysColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridAuthorColumnHeader_lbl.
            /// </summary>
            public const string WorklistSelectionDataGridAuthorColumnHeader_lbl = "WorklistSelectionDataGridAuthorColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridCreationDateColumnHeader_lbl, mit dem Standardwert "Created".
            /// </summary>
            public const string WorklistSelectionDataGridCreationDateColumnHeader_lbl = "WorklistSelectionDataGridCreationDateColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridExecuteColumnHeader_lbl.
            /// </summary>
            public const string WorklistSelectionDataGridExecuteColumnHeader_lbl = "WorklistSelectionDataGridExecuteColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridLastUsedColumnHeader_lbl, mit dem Standardwert "Last Used".
            /// </summary>
            public const string WorklistSelectionDataGridLastUsedColumnHeader_lbl = "WorklistSelectionDataGridLastUsedColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridNameColumnHeader_lbl, mit dem Standardwert "Name".
            /// </summary>
            public const string WorklistSelectionDataGridNameColumnHeader_lbl = "WorklistSelectionDataGridNameColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridReactionVolumeColumnHeader_lbl, mit dem Standardwert "Reaction Volume".
            /// </summary>
            public const string WorklistSelectionDataGridReactionVolumeColumnHeader_lbl = "WorklistSelectionDataGridReactionVolumeColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridRotorTypeColumnHeader_lbl, mit dem Standardwert "Rotor Type".
            /// </summary>
            public const string WorklistSelectionDataGridRotorTypeColumnHeader_lbl = "WorklistSelectionDataGridRotorTypeColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionDataGridSamplesColumnHeader_lbl, mit dem Standardwert "Samples".
            /// </summary>
            public const string WorklistSelectionDataGridSamplesColumnHeader_lbl = "WorklistSelectionDataGridSamplesColumnHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_NoSourceTooltip_lbl, mit dem Standardwert "Select one of Import Source Options.".
            /// </summary>
            public const string WorklistSelectionImport_NoSourceTooltip_lbl = "WorklistSelectionImport_NoSourceTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_SourceIdent_lbl, mit dem Standardwert "Worklist File".
            /// </summary>
            public const string WorklistSelectionImport_SourceIdent_lbl = "WorklistSelectionImport_SourceIdent_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_SourceIdentTooltip_lbl, mit dem Standardwert "Import a Worklist File saved in the Worklist editor.".
            /// </summary>
            public const string WorklistSelectionImport_SourceIdentTooltip_lbl = "WorklistSelectionImport_SourceIdentTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_SourceLims_lbl, mit dem Standardwert "LIMS Worklist File".
            /// </summary>
            public const string WorklistSelectionImport_SourceLims_lbl = "WorklistSelectionImport_SourceLims_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_SourceLimsTooltip_lbl, mit dem Standardwert "Import a Worklist File generated from a LIMS.".
            /// </summary>
            public const string WorklistSelectionImport_SourceLimsTooltip_lbl = "WorklistSelectionImport_SourceLimsTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_SourceTalriTro_lbl, mit dem Standardwert "TalriTro SP Worklist File".
            /// </summary>
            public const string WorklistSelectionImport_SourceTalriTro_lbl = "WorklistSelectionImport_SourceTalriTro_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImport_SourceTalriTroTooltip_lbl, mit dem Standardwert "Import sample data and assays from a TalriTro SP worklist file since format '{0}' and version '{1}'.".
            /// </summary>
            public const string WorklistSelectionImport_SourceTalriTroTooltip_lbl = "WorklistSelectionImport_SourceTalriTroTooltip_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionImportComboBoxLabel_lbl, mit dem Standardwert "Source: ".
            /// </summary>
            public const string WorklistSelectionImportComboBoxLabel_lbl = "WorklistSelectionImportComboBoxLabel_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionStep_DeleteConfirmation_lbl, mit dem Standardwert "Remove Worklist".
            /// </summary>
            public const string WorklistSelectionStep_DeleteConfirmation_lbl = "WorklistSelectionStep_DeleteConfirmation_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionStep_RemoveConfirmation_Header_lbl, mit dem Standardwert "Remove worklist".
            /// </summary>
            public const string WorklistSelectionStep_RemoveConfirmation_Header_lbl = "WorklistSelectionStep_RemoveConfirmation_Header_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionStep_RemoveConfirmation_Text_lbl, mit dem Standardwert "Remove this Worklist '{0}'?".
            /// </summary>
            public const string WorklistSelectionStep_RemoveConfirmation_Text_lbl = "WorklistSelectionStep_RemoveConfirmation_Text_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionTableHeader_lbl, mit dem Standardwert "Worklist Selection Table".
            /// </summary>
            public const string WorklistSelectionTableHeader_lbl = "WorklistSelectionTableHeader_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl, mit dem Standardwert "Show only created worklists".
            /// </summary>
            public const string WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl = "WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistSetup_Page1_WorklistManager_lbl, mit dem Standardwert "Worklist Manager".
            /// </summary>
            public const string WorklistSetup_Page1_WorklistManager_lbl = "WorklistSetup_Page1_WorklistManager_lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_ButtonEnterAssayRackID_btn, mit dem Standardwert "Enter Rack ID".
            /// </summary>
            public const string WorklistView_ButtonEnterAssayRackID_btn = "WorklistView_ButtonEnterAssayRackID_btn";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl, mit dem Standardwert "You can freely enter a Assay Rack ID.".
            /// </summary>
            public const string WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl = "WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl, mit dem Standardwert "Assay Rack Id:".
            /// </summary>
            public const string WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl = "WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl, mit dem Standardwert "Cancel".
            /// </summary>
            public const string WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl = "WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl, mit dem Standardwert "Assay Rack Id".
            /// </summary>
            public const string WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl = "WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl, mit dem Standardwert "OK".
            /// </summary>
            public const string WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl = "WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl";
            
            /// <summary>
            ///   Die Ressourcenkonstante WorklistView_Worklist_NotFound, mit dem Standardwert "The selected worklist file {0} is not available at the selected path {1} and was removed.".
            /// </summary>
            public const string WorklistView_Worklist_NotFound = "WorklistView_Worklist_NotFound";
        }
    }
}
