namespace Ident.Setup.Resources {
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public partial class Labels {
		
		private static global::System.Resources.ResourceManager _resourceManager;


		private static object _internalSyncObject;


		private static global::System.Globalization.CultureInfo _resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public Labels() {
		}


        /// <summary>
        ///   Gibt das innerhalb des Caches verwendete synchronisierte Objekt zurück.
        /// </summary>
        public static object InternalSyncObject
        {
            get
            {
                if ((_internalSyncObject == null))
                {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }


        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resourceManager, null)) {
                    lock (InternalSyncObject) {
                        if (object.ReferenceEquals(_resourceManager, null)) {
                            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ident.Setup.Resources.Labels", typeof(Labels).Assembly);
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, temp);
                        }
                    }
                }
                return _resourceManager;
            }
        }


        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenlookups, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }


        public static string Assays_AssayPosition_lbl => ResourceManager.GetString("Assays_AssayPosition_lbl", _resourceCulture);


        public static string Assays_AssayPositionDownTooltip_lbl => ResourceManager.GetString("Assays_AssayPositionDownTooltip_lbl", _resourceCulture);


        public static string Assays_AssayPositionUpTooltip_lbl => ResourceManager.GetString("Assays_AssayPositionUpTooltip_lbl", _resourceCulture);


        public static string AssaySelectionDataGridNameColumnHeader_lbl => ResourceManager.GetString("AssaySelectionDataGridNameColumnHeader_lbl", _resourceCulture);


        public static string AssaySelectionTableHeader_lbl => ResourceManager.GetString("AssaySelectionTableHeader_lbl", _resourceCulture);


        public static string AutoImport_ErrorOccured_lbl => ResourceManager.GetString("AutoImport_ErrorOccured_lbl", _resourceCulture);


        public static string AutoImport_ErrorView_btn => ResourceManager.GetString("AutoImport_ErrorView_btn", _resourceCulture);


        public static string AutoImportErrorInfoView_Caption => ResourceManager.GetString("AutoImportErrorInfoView_Caption", _resourceCulture);


        public static string AutoImportErrorInfoView_CloseButton_lbl => ResourceManager.GetString("AutoImportErrorInfoView_CloseButton_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_ErrorIDColumn_lbl => ResourceManager.GetString("AutoImportErrorInfoView_ErrorIDColumn_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_FileNameColumn_lbl => ResourceManager.GetString("AutoImportErrorInfoView_FileNameColumn_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_ImportButton_lbl => ResourceManager.GetString("AutoImportErrorInfoView_ImportButton_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_ImportDateColumn_lbl => ResourceManager.GetString("AutoImportErrorInfoView_ImportDateColumn_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_MessageColumn_lbl => ResourceManager.GetString("AutoImportErrorInfoView_MessageColumn_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_RemoveButtonToolTip_lbl => ResourceManager.GetString("AutoImportErrorInfoView_RemoveButtonToolTip_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_ResultFileColumn_lbl => ResourceManager.GetString("AutoImportErrorInfoView_ResultFileColumn_lbl", _resourceCulture);


        public static string AutoImportErrorInfoView_SubFolderColumn_lbl => ResourceManager.GetString("AutoImportErrorInfoView_SubFolderColumn_lbl", _resourceCulture);


        public static string AutomaticWorklist_lbl => ResourceManager.GetString("AutomaticWorklist_lbl", _resourceCulture);


        public static string AvailableAssaysProfile_Tooltip_lbl => ResourceManager.GetString("AvailableAssaysProfile_Tooltip_lbl", _resourceCulture);


        public static string CommanWorklist_DeleteButton_lbl => ResourceManager.GetString("CommanWorklist_DeleteButton_lbl", _resourceCulture);


        public static string CommanWorklist_RefreshButton_lbl => ResourceManager.GetString("CommanWorklist_RefreshButton_lbl", _resourceCulture);


        public static string CreateWorkList_UnsavedChangesDialog_Title => ResourceManager.GetString("CreateWorkList_UnsavedChangesDialog_Title", _resourceCulture);


        public static string DuplicateWorklistView_IsApplicable_Confirm_Lbl => ResourceManager.GetString("DuplicateWorklistView_IsApplicable_Confirm_Lbl", _resourceCulture);


        public static string EmptyTube_Tooltip_lbl => ResourceManager.GetString("EmptyTube_Tooltip_lbl", _resourceCulture);


        public static string Error_Caption => ResourceManager.GetString("Error_Caption", _resourceCulture);


        public static string ErrorSelectionStep_RemoveConfirmation_Header_lbl => ResourceManager.GetString("ErrorSelectionStep_RemoveConfirmation_Header_lbl", _resourceCulture);


        public static string ErrorSelectionStep_RemoveConfirmation_Text_lbl => ResourceManager.GetString("ErrorSelectionStep_RemoveConfirmation_Text_lbl", _resourceCulture);


        public static string lbl_Footer_FileName => ResourceManager.GetString("lbl_Footer_FileName", _resourceCulture);


        public static string lbl_Footer_Of => ResourceManager.GetString("lbl_Footer_Of", _resourceCulture);


        public static string lbl_Footer_Page => ResourceManager.GetString("lbl_Footer_Page", _resourceCulture);


        public static string lbl_Report_FirstLineFooter => ResourceManager.GetString("lbl_Report_FirstLineFooter", _resourceCulture);


        public static string lbl_Report_FontWeight => ResourceManager.GetString("lbl_Report_FontWeight", _resourceCulture);


        public static string lbl_Report_ReportCreator => ResourceManager.GetString("lbl_Report_ReportCreator", _resourceCulture);


        public static string lbl_ScanKitBarcodeDialog_Cancel_Button => ResourceManager.GetString("lbl_ScanKitBarcodeDialog_Cancel_Button", _resourceCulture);


        public static string lbl_ScanKitBarcodeDialog_Check_Button => ResourceManager.GetString("lbl_ScanKitBarcodeDialog_Check_Button", _resourceCulture);


        public static string lbl_ScanKitBarcodeDialog_Ok_Button => ResourceManager.GetString("lbl_ScanKitBarcodeDialog_Ok_Button", _resourceCulture);


        public static string lbl_SecondLine_Footer => ResourceManager.GetString("lbl_SecondLine_Footer", _resourceCulture);


        public static string lbl_SelectSampleIDs_Cancel_Button => ResourceManager.GetString("lbl_SelectSampleIDs_Cancel_Button", _resourceCulture);


        public static string lbl_SelectSampleIDs_Ok_Button => ResourceManager.GetString("lbl_SelectSampleIDs_Ok_Button", _resourceCulture);


        public static string lbl_WorklistDialog_Ok_Button => ResourceManager.GetString("lbl_WorklistDialog_Ok_Button", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_AssayProfile => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_AssayProfile", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_ExpirationDate => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_ExpirationDate", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_Headline => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_Headline", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_KitInformation => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_KitInformation", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_LotNumber => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_LotNumber", _resourceCulture);


        public static string lbl_WorklistReport_AssayInfoTable_MaterialNumber => ResourceManager.GetString("lbl_WorklistReport_AssayInfoTable_MaterialNumber", _resourceCulture);


        public static string lbl_WorklistReport_Headline => ResourceManager.GetString("lbl_WorklistReport_Headline", _resourceCulture);


        public static string lbl_WorklistReport_RotorInfoDataSource_RotorType => ResourceManager.GetString("lbl_WorklistReport_RotorInfoDataSource_RotorType", _resourceCulture);


        public static string lbl_WorklistReport_RotorInfoDataSource_Volume => ResourceManager.GetString("lbl_WorklistReport_RotorInfoDataSource_Volume", _resourceCulture);


        public static string lbl_WorklistReport_RotorInfoDataSource_VolumeUnits => ResourceManager.GetString("lbl_WorklistReport_RotorInfoDataSource_VolumeUnits", _resourceCulture);


        public static string lbl_WorklistReport_RotorInfoTable_Headline => ResourceManager.GetString("lbl_WorklistReport_RotorInfoTable_Headline", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_Assay => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_Assay", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_Comment => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_Comment", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_Headline => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_Headline", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_Position => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_Position", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_SampleID => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_SampleID", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_Target => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_Target", _resourceCulture);


        public static string lbl_WorklistReport_SampleDetailTable_Type => ResourceManager.GetString("lbl_WorklistReport_SampleDetailTable_Type", _resourceCulture);


        public static string ManualWorklist_Header_lbl => ResourceManager.GetString("ManualWorklist_Header_lbl", _resourceCulture);


        public static string ManualWorklist_lbl => ResourceManager.GetString("ManualWorklist_lbl", _resourceCulture);


        public static string ManualWorklist_ProcessedTabDisplayName_lbl => ResourceManager.GetString("ManualWorklist_ProcessedTabDisplayName_lbl", _resourceCulture);


        public static string ManualWorklist_UnprocessedTabDisplayName_lbl => ResourceManager.GetString("ManualWorklist_UnprocessedTabDisplayName_lbl", _resourceCulture);


        public static string ModifyWorklis_CreatedWorklistAlreadyExists_lbl => ResourceManager.GetString("ModifyWorklis_CreatedWorklistAlreadyExists_lbl", _resourceCulture);


        public static string ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl => ResourceManager.GetString("ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl", _resourceCulture);


        public static string ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl => ResourceManager.GetString("ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl", _resourceCulture);


        public static string ModifyWorklist_Assays_ScanBtn_ToolTip => ResourceManager.GetString("ModifyWorklist_Assays_ScanBtn_ToolTip", _resourceCulture);


        public static string ModifyWorkList_UnsavedChangesDialog_Title => ResourceManager.GetString("ModifyWorkList_UnsavedChangesDialog_Title", _resourceCulture);


        public static string ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysComboboxRotorType_lbl => ResourceManager.GetString("ModifyWorklistAssaysComboboxRotorType_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysComboboxVolume_lbl => ResourceManager.GetString("ModifyWorklistAssaysComboboxVolume_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysFreePositions_lbl => ResourceManager.GetString("ModifyWorklistAssaysFreePositions_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl", _resourceCulture);


        public static string ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl => ResourceManager.GetString("ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_CancelConfirmation_Header_lbl => ResourceManager.GetString("ModifyWorklistWizard_CancelConfirmation_Header_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_CancelConfirmation_Text_lbl => ResourceManager.GetString("ModifyWorklistWizard_CancelConfirmation_Text_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_CloseButton_lbl => ResourceManager.GetString("ModifyWorklistWizard_CloseButton_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_ExportButton_btn => ResourceManager.GetString("ModifyWorklistWizard_ExportButton_btn", _resourceCulture);


        public static string ModifyWorklistWizard_ResetConfirmation_Headline_lbl => ResourceManager.GetString("ModifyWorklistWizard_ResetConfirmation_Headline_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_ResetConfirmation_Text_lbl => ResourceManager.GetString("ModifyWorklistWizard_ResetConfirmation_Text_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_SaveConfirmation_Header_lbl => ResourceManager.GetString("ModifyWorklistWizard_SaveConfirmation_Header_lbl", _resourceCulture);


        public static string ModifyWorklistWizard_SaveConfirmation_Text_lbl => ResourceManager.GetString("ModifyWorklistWizard_SaveConfirmation_Text_lbl", _resourceCulture);


        public static string PersistenceError_DialogCaption => ResourceManager.GetString("PersistenceError_DialogCaption", _resourceCulture);


        public static string TalriTroImport_SampleNotfound_msg => ResourceManager.GetString("TalriTroImport_SampleNotfound_msg", _resourceCulture);


        public static string TalriTroImport_Worklist_Name => ResourceManager.GetString("TalriTroImport_Worklist_Name", _resourceCulture);


        public static string Report_DateFormat => ResourceManager.GetString("Report_DateFormat", _resourceCulture);


        public static string Report_TimeFormat => ResourceManager.GetString("Report_TimeFormat", _resourceCulture);


        public static string Report_TimeZoneFormat => ResourceManager.GetString("Report_TimeZoneFormat", _resourceCulture);


        public static string RunCheckCyclerSelection_CyclerAvailableLegend_lbl => ResourceManager.GetString("RunCheckCyclerSelection_CyclerAvailableLegend_lbl", _resourceCulture);


        public static string RunCheckCyclerSelection_CyclerConfirmedLegend_lbl => ResourceManager.GetString("RunCheckCyclerSelection_CyclerConfirmedLegend_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionCheckBoxLockingRing_chk => ResourceManager.GetString("RunCheckCyclerSelectionCheckBoxLockingRing_chk", _resourceCulture);


        public static string RunCheckCyclerSelectionCheckBoxLockingRing_lbl => ResourceManager.GetString("RunCheckCyclerSelectionCheckBoxLockingRing_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionConfirmSelectionHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionConfirmSelectionHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionCyclerDetailsHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionCyclerDetailsHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionCyclerType_lbl => ResourceManager.GetString("RunCheckCyclerSelectionCyclerType_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl => ResourceManager.GetString("RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionOpticalConfiguration_lbl => ResourceManager.GetString("RunCheckCyclerSelectionOpticalConfiguration_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionRegionHeader_lbl => ResourceManager.GetString("RunCheckCyclerSelectionRegionHeader_lbl", _resourceCulture);


        public static string RunCheckCyclerSelectionSerialNumber_lbl => ResourceManager.GetString("RunCheckCyclerSelectionSerialNumber_lbl", _resourceCulture);


        public static string RunCheckErrorsWarningsRegionHeader_lbl => ResourceManager.GetString("RunCheckErrorsWarningsRegionHeader_lbl", _resourceCulture);


        public static string RunCheckExperimentName_lbl => ResourceManager.GetString("RunCheckExperimentName_lbl", _resourceCulture);


        public static string RunCheckExperimentNameDefault => ResourceManager.GetString("RunCheckExperimentNameDefault", _resourceCulture);
    }
}
