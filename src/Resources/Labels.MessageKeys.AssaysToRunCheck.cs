/*
 * Keeps one private static MessageKey field per entry and exposes each one through a public static
 * read-only property with the same name minus the leading underscore, reached as
 * Labels.MessageKeys.Name. A getter does nothing but return its field as it stands at the moment
 * of the call. Every reader in the process therefore shares one value per key, and there is no
 * per-instance state. None of these members writes a field, and no property has a setter, so any
 * assignment must come from code inside MessageKeys itself. Member names are case-sensitive and
 * several differ only by letter case or spelling, so callers and new entries must copy each name
 * exactly.
 */
namespace Ident.Setup.Resources {
    /// <summary>
    ///   Klasse für den Zugriff auf Serien stark typisierter Ressourcen o. Ä.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilderEx-Klasse
    // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Zum Hinzufügen bzw. Entfernen eines Mitglieds bearbeiten Sie die .ResX-Datei
    // neu und führen dann ResGen erneut aus.
    // Die Suchpfade für die eingebetteten Ressourcen müssen entsprechend angepasst sein.
    public partial class Labels {

        public partial class MessageKeys {
            /// <summary>
            /// First of the backing fields. Each is private and static, so one value per key lives
            /// for the whole process, and code outside MessageKeys can read it only through the
            /// public getter whose name drops the leading underscore. No field is marked readonly,
            /// so code inside the class could replace a value, and every later read would see the
            /// new one. Until it is written, a static field holds the default value of its type.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Assays_AssayPosition_lbl;
            /// <summary>
            /// Separate from the UpTooltip field below, though the names differ only by Down and
            /// Up. Reassigning one leaves the other unchanged, so a pair of tooltips is always two
            /// independent keys.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Assays_AssayPositionDownTooltip_lbl;
            /// <summary>
            /// Pairs with the DownTooltip field above. It is read only by the
            /// Assays_AssayPositionUpTooltip_lbl getter.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Assays_AssayPositionUpTooltip_lbl;
            /// <summary>
            /// There is no underscore between Assay and Selection here, unlike the Assays_ fields
            /// above, so a text search for the Assays_ prefix will not find this key or the one
            /// after it.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AssaySelectionDataGridNameColumnHeader_lbl;
            /// <summary>
            /// A separate key from the data-grid name column header just above. A table header and
            /// a column header are never the same field, even when they describe one screen.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AssaySelectionTableHeader_lbl;
            /// <summary>
            /// The spelling ErrorOccured belongs to the member name and is repeated in the public
            /// property. Callers must write it the same way, or the build fails rather than the
            /// text going missing at run time.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImport_ErrorOccured_lbl;
            /// <summary>
            /// Ends in _btn rather than _lbl. The suffix is only part of the identifier; the getter
            /// treats it exactly like every other key.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImport_ErrorView_btn;
            /// <summary>
            /// Starts a run of ten fields that share the AutoImportErrorInfoView_ prefix: a
            /// caption, two button labels, six column labels and one tooltip. Each is its own key,
            /// so one column header can be changed or reassigned without touching the rest.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_Caption;
            /// <summary>
            /// No suffix separates button labels from column labels in this group; ImportButton and
            /// CloseButton both end in _lbl, like the columns.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_CloseButton_lbl;
            /// <summary>
            /// The letters ID are upper case in ErrorIDColumn. Because member lookup is
            /// case-sensitive, ErrorIdColumn would not compile.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_ErrorIDColumn_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_FileNameColumn_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_ImportButton_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_ImportDateColumn_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_MessageColumn_lbl;
            /// <summary>
            /// The RemoveButtonToolTip key is the only tooltip in the AutoImportErrorInfoView_ run.
            /// It is spelled ToolTip with a capital T, while other tooltip keys in this class use
            /// Tooltip, so the two spellings are not interchangeable.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_RemoveButtonToolTip_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_ResultFileColumn_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutoImportErrorInfoView_SubFolderColumn_lbl;
            /// <summary>
            /// Reached through the AutomaticWorklist_lbl getter. It is a separate field from
            /// ManualWorklist_lbl further down, so the two labels never share a value.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AutomaticWorklist_lbl;
            /// <summary>
            /// AvailableAssaysProfile uses the plural Assays, while later keys use AssayProfiles. A
            /// caller has to match this exact form.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _AvailableAssaysProfile_Tooltip_lbl;
            /// <summary>
            /// The CommanWorklist_ prefix is shared by exactly two fields, this one and the refresh
            /// button below. Any other spelling of the prefix is a different identifier, which the
            /// compiler rejects.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _CommanWorklist_DeleteButton_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _CommanWorklist_RefreshButton_lbl;
            /// <summary>
            /// WorkList has a capital L here, as in ModifyWorkList_UnsavedChangesDialog_Title,
            /// while most other names use Worklist. Identifiers are case-sensitive, so the two
            /// forms are distinct.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _CreateWorkList_UnsavedChangesDialog_Title;
            /// <summary>
            /// Ends in _Lbl with a capital L, unlike the usual _lbl. The property keeps the same
            /// casing, and callers must match it.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _DuplicateWorklistView_IsApplicable_Confirm_Lbl;
            /// <summary>
            /// Reached only through the EmptyTube_Tooltip_lbl getter. Like every field here, it has
            /// no initializer in this class body.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _EmptyTube_Tooltip_lbl;
            /// <summary>
            /// A general caption key. It is separate from PersistenceError_DialogCaption further
            /// down, so changing one caption does not change the other.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Error_Caption;
            /// <summary>
            /// Header and text of the ErrorSelectionStep_RemoveConfirmation pair are two fields. A
            /// caller needing both reads two properties; no single key here carries both.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ErrorSelectionStep_RemoveConfirmation_Header_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ErrorSelectionStep_RemoveConfirmation_Text_lbl;
            /// <summary>
            /// Begins the lbl_ block, whose names start with a lower-case l. The public properties
            /// keep that casing, so Labels.MessageKeys.Lbl_Footer_FileName would not compile.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_Footer_FileName;
            /// <summary>
            /// Page and Of are separate keys here, one field each. Nothing in this class joins them
            /// into a single text.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_Footer_Of;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_Footer_Page;
            /// <summary>
            /// The first-line footer sits under the lbl_Report_ prefix, but the second-line footer
            /// is named lbl_SecondLine_Footer. Finding both by searching one prefix does not work.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_Report_FirstLineFooter;
            /// <summary>
            /// Stored as a MessageKey like every other entry here. Nothing in this class gives it
            /// any other type or meaning.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_Report_FontWeight;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_Report_ReportCreator;
            /// <summary>
            /// First of three ScanKitBarcodeDialog button keys: Cancel, Check and Ok. Each is
            /// independent, and each is read through its own getter.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ScanKitBarcodeDialog_Cancel_Button;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ScanKitBarcodeDialog_Check_Button;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_ScanKitBarcodeDialog_Ok_Button;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_SecondLine_Footer;
            /// <summary>
            /// The SelectSampleIDs keys cover only Cancel and Ok. There is no Check key under this
            /// prefix, unlike the scan dialog above.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_SelectSampleIDs_Cancel_Button;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_SelectSampleIDs_Ok_Button;
            /// <summary>
            /// The only key under the lbl_WorklistDialog_ prefix.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistDialog_Ok_Button;
            /// <summary>
            /// Starts the seven lbl_WorklistReport_AssayInfoTable_ fields: a headline, a
            /// kit-information entry and five column-style entries. They are individual keys, not a
            /// collection, so code cannot loop over them. Each one is named on its own.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_AssayProfile;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_ExpirationDate;
            /// <summary>
            /// A headline for the assay info table only. The whole-report headline is the separate
            /// lbl_WorklistReport_Headline field below.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_Headline;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_KitInformation;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_LotNumber;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_AssayInfoTable_MaterialNumber;
            /// <summary>
            /// The report-wide headline key. It is distinct from the three table headline keys
            /// under AssayInfoTable, RotorInfoTable and SampleDetailTable.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_Headline;
            /// <summary>
            /// Three fields share the RotorInfoDataSource prefix, while the rotor table headline
            /// uses RotorInfoTable instead. Anyone grouping rotor keys by prefix must check both
            /// forms.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_RotorInfoDataSource_RotorType;
            /// <summary>
            /// Volume and VolumeUnits are separate keys, so a caller that shows a value with its
            /// unit needs two reads.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_RotorInfoDataSource_Volume;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_RotorInfoDataSource_VolumeUnits;
            /// <summary>
            /// Uses RotorInfoTable, not RotorInfoDataSource, even though it belongs to the same
            /// rotor keys as the three fields above.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_RotorInfoTable_Headline;
            /// <summary>
            /// Starts the seven lbl_WorklistReport_SampleDetailTable_ fields. Headline is declared
            /// third because the fields are in name order, not in table order.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_Assay;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_Comment;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_Headline;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_Position;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_SampleID;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_Target;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _lbl_WorklistReport_SampleDetailTable_Type;
            /// <summary>
            /// The first of three ManualWorklist_ fields. The two that follow name the processed
            /// and unprocessed tabs, and each has its own getter.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ManualWorklist_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ManualWorklist_ProcessedTabDisplayName_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ManualWorklist_UnprocessedTabDisplayName_lbl;
            /// <summary>
            /// The prefix is ModifyWorklis_ as written, without the final t. The public property
            /// keeps that spelling, so ModifyWorklist_CreatedWorklistAlreadyExists_lbl does not
            /// exist.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklis_CreatedWorklistAlreadyExists_lbl;
            /// <summary>
            /// Name and NumberOfStandards headers of the ActivateAssayProfileTable are two separate
            /// keys, reached through two getters.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl;
            /// <summary>
            /// Ends in ToolTip with no _lbl suffix. The property name matches exactly.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklist_Assays_ScanBtn_ToolTip;
            /// <summary>
            /// Uses ModifyWorkList with a capital L, while every neighbouring ModifyWorklist key
            /// uses a lower-case l. Because C# is case-sensitive, this is a different prefix.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorkList_UnsavedChangesDialog_Title;
            /// <summary>
            /// The first of ten ModifyWorklistAssays fields written without underscores between
            /// words. They differ from the ModifyWorklist_Assays_ form just above, so both forms
            /// must be checked when looking for assay-step keys.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl;
            /// <summary>
            /// The rotor type and volume combobox labels are two independent fields, declared next
            /// to each other.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysComboboxRotorType_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysComboboxVolume_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysFreePositions_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl;
            /// <summary>
            /// Starts the five SelectedAssayProfilesDataGrid column headers: AssayName, Samples,
            /// ShortName, StandardsControls and StripPattern. Each is a separate key.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl;
            /// <summary>
            /// Starts the ModifyWorklistWizard_ confirmations, each split into a header key and a
            /// text key. The reset pair ends in Headline, while the cancel and save pairs use
            /// Header, so callers must use the exact word.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_CancelConfirmation_Header_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_CancelConfirmation_Text_lbl;
            /// <summary>
            /// The close button label is a _lbl key, but the export button further down ends in
            /// _btn. Both are plain MessageKey fields.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_CloseButton_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_ExportButton_btn;
            /// <summary>
            /// The reset confirmation uses Headline where its cancel and save neighbours use
            /// Header.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_ResetConfirmation_Headline_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_ResetConfirmation_Text_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_SaveConfirmation_Header_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _ModifyWorklistWizard_SaveConfirmation_Text_lbl;
            /// <summary>
            /// A caption key separate from Error_Caption above.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _PersistenceError_DialogCaption;
            /// <summary>
            /// Notfound has a lower-case f. The property carries the same spelling, which a caller
            /// must match.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _TalriTroImport_SampleNotfound_msg;
            /// <summary>
            /// Shares the TalriTroImport_ prefix with the field above. It is reached only through
            /// its own getter.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _TalriTroImport_Worklist_Name;
            /// <summary>
            /// The date, time and time-zone format entries are three separate MessageKey fields
            /// under the Report_ prefix. They are keys like the others here, not format strings.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Report_DateFormat;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Report_TimeFormat;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _Report_TimeZoneFormat;
            /// <summary>
            /// Two RunCheckCyclerSelection_ fields have an underscore after Selection, and the rest
            /// of the cycler-selection keys do not. A prefix search needs both forms.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelection_CyclerAvailableLegend_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelection_CyclerConfirmedLegend_lbl;
            /// <summary>
            /// Same stem as the next field, differing only in the _chk and _lbl suffix. They are
            /// two distinct keys with separate getters.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionCheckBoxLockingRing_chk;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionCheckBoxLockingRing_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionConfirmSelectionHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionCyclerDetailsHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionCyclerType_lbl;
            /// <summary>
            /// Starts the seven RunCheckCyclerSelectionDataGrid fields: calibration, name,
            /// selection, status, position and ring-attached column headers, plus a tooltip for the
            /// ring-attached column.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl;
            /// <summary>
            /// The RingAttached column has two keys, a header and a tooltip. Changing the header
            /// leaves the tooltip as it was.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionOpticalConfiguration_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionRegionHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckCyclerSelectionSerialNumber_lbl;
            /// <summary>
            /// A region header key. It is independent of the cycler-selection and summary region
            /// headers, which are separate fields.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckErrorsWarningsRegionHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckExperimentName_lbl;
            /// <summary>
            /// There is no suffix here. RunCheckExperimentName_lbl, RunCheckExperimentNameDefault
            /// and RunCheckExperimentSetDefaultName_lbl are three different keys and must not be
            /// confused.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckExperimentNameDefault;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckExperimentSetDefaultName_lbl;
            /// <summary>
            /// QsasResultFile and QsasResultFileEmpty are separate keys; this class has no key for
            /// the empty case other than the second one.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckQsasResultFile_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckQsasResultFileEmpty_lbl;
            /// <summary>
            /// The button key ends in _btn, and the close button uses _close_btn with a lower-case
            /// c. Both spellings are part of the identifiers.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckSampleDetails_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckSampleDetails_close_btn;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckSampleDetailsHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckSummaryRegionHeader_lbl;
            /// <summary>
            /// The name has no suffix, so it does not appear in searches for _lbl keys.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckViewHeader;
            /// <summary>
            /// Starts the seven RunCheckWorkList fields. Two use the AssayKit stem, ExpireDate and
            /// MaterialNumber, while LotNumber, Name and NumberSamples use Assay alone.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListAssayKitExpireDateHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListAssayKitMaterialNumberHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListAssayLotNumberHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListAssayNameHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListAssayNumberSamplesHeader_lbl;
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListAssays_lbl;
            /// <summary>
            /// The last backing field. Like the ones above, it is read only by its same-named
            /// getter without the underscore.
            /// </summary>
            private static Ralsatra.ApplicationFramework.Internationalization.MessageKey _RunCheckWorkListCreated_lbl;
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Assays_AssayPosition_lbl {
                // Shows the pattern every getter here follows: a single return of the backing
                // field, with no lookup, lazy creation, null check or fallback. The caller gets
                // exactly what the field holds at that moment, including the type's default value
                // if nothing has been written.
                get {
                    // If a caller keeps the returned value in its own variable, it keeps that
                    // value even if the static field is later reassigned inside MessageKeys. Only
                    // a fresh read of the property picks up a change.
                    return _Assays_AssayPosition_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Assays_AssayPositionDownTooltip_lbl {
                // There is no setter, so Labels.MessageKeys.Assays_AssayPositionDownTooltip_lbl =
                // x fails to compile anywhere. Only code inside MessageKeys can change what this
                // property returns.
                get {
                    return _Assays_AssayPositionDownTooltip_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Assays_AssayPositionUpTooltip_lbl {
                get {
                    // Each read goes to the same static field no matter which thread or object
                    // asks. No lock is taken, so every read simply returns the value current at
                    // that instant.
                    return _Assays_AssayPositionUpTooltip_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AssaySelectionDataGridNameColumnHeader_lbl {
                get {
                    // The return type is MessageKey, not string. A caller receives a key object
                    // and gets no text from this getter.
                    return _AssaySelectionDataGridNameColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AssaySelectionTableHeader_lbl {
                get {
                    // The property is public inside a public nested class of a public class, so
                    // any code that can see Labels can read it.
                    return _AssaySelectionTableHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImport_ErrorOccured_lbl {
                get {
                    // Returns the field spelled ErrorOccured. Renaming the property would break
                    // every caller that uses the current name, even if the field kept its own.
                    return _AutoImport_ErrorOccured_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImport_ErrorView_btn {
                get {
                    // Reading this property only returns a field. It changes no state, so calling
                    // it any number of times, in any order with the other getters, gives the same
                    // value while the field stays unchanged.
                    return _AutoImport_ErrorView_btn;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_Caption {
                get {
                    // First getter of the AutoImportErrorInfoView_ group. Like its nine siblings,
                    // it returns only its own field and knows nothing of the others.
                    return _AutoImportErrorInfoView_Caption;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_CloseButton_lbl {
                get {
                    return _AutoImportErrorInfoView_CloseButton_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_ErrorIDColumn_lbl {
                get {
                    // Returns the field named with an upper-case ID. A caller writing
                    // ErrorIdColumn gets a compile error.
                    return _AutoImportErrorInfoView_ErrorIDColumn_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_FileNameColumn_lbl {
                get {
                    return _AutoImportErrorInfoView_FileNameColumn_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_ImportButton_lbl {
                get {
                    return _AutoImportErrorInfoView_ImportButton_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_ImportDateColumn_lbl {
                get {
                    return _AutoImportErrorInfoView_ImportDateColumn_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_MessageColumn_lbl {
                get {
                    return _AutoImportErrorInfoView_MessageColumn_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_RemoveButtonToolTip_lbl {
                get {
                    // Returns the RemoveButtonToolTip key, whose ToolTip spelling differs from the
                    // Tooltip used by other tooltip keys in this class.
                    return _AutoImportErrorInfoView_RemoveButtonToolTip_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_ResultFileColumn_lbl {
                get {
                    return _AutoImportErrorInfoView_ResultFileColumn_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoView_SubFolderColumn_lbl {
                get {
                    return _AutoImportErrorInfoView_SubFolderColumn_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AutomaticWorklist_lbl {
                get {
                    // Returns the automatic-worklist key. The manual-worklist key is served by a
                    // separate getter over a separate field.
                    return _AutomaticWorklist_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey AvailableAssaysProfile_Tooltip_lbl {
                get {
                    return _AvailableAssaysProfile_Tooltip_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey CommanWorklist_DeleteButton_lbl {
                get {
                    // The CommanWorklist_ spelling is part of the public name, so it must stay the
                    // same for existing callers to compile.
                    return _CommanWorklist_DeleteButton_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey CommanWorklist_RefreshButton_lbl {
                get {
                    return _CommanWorklist_RefreshButton_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey CreateWorkList_UnsavedChangesDialog_Title {
                get {
                    // Returns the CreateWorkList key with a capital L.
                    // CreateWorklist_UnsavedChangesDialog_Title, with a lower-case l, is not a
                    // member of this class.
                    return _CreateWorkList_UnsavedChangesDialog_Title;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey DuplicateWorklistView_IsApplicable_Confirm_Lbl {
                get {
                    // The property name ends in _Lbl with a capital L, matching its field.
                    return _DuplicateWorklistView_IsApplicable_Confirm_Lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey EmptyTube_Tooltip_lbl {
                get {
                    return _EmptyTube_Tooltip_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Error_Caption {
                get {
                    // Returns the general error caption. It is independent of
                    // PersistenceError_DialogCaption, which has its own field and getter.
                    return _Error_Caption;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ErrorSelectionStep_RemoveConfirmation_Header_lbl {
                get {
                    return _ErrorSelectionStep_RemoveConfirmation_Header_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ErrorSelectionStep_RemoveConfirmation_Text_lbl {
                get {
                    return _ErrorSelectionStep_RemoveConfirmation_Text_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_Footer_FileName {
                get {
                    // The first lbl_ getter. Its public name starts with a lower-case l, which
                    // every caller must reproduce.
                    return _lbl_Footer_FileName;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_Footer_Of {
                get {
                    // Returns only the Of key. Page text comes from the separate lbl_Footer_Page
                    // getter, and nothing here combines the two.
                    return _lbl_Footer_Of;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_Footer_Page {
                get {
                    return _lbl_Footer_Page;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_Report_FirstLineFooter {
                get {
                    // Returns the first-line footer key. The second-line key is served by
                    // lbl_SecondLine_Footer, which uses a different naming pattern.
                    return _lbl_Report_FirstLineFooter;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_Report_FontWeight {
                get {
                    return _lbl_Report_FontWeight;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_Report_ReportCreator {
                get {
                    return _lbl_Report_ReportCreator;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ScanKitBarcodeDialog_Cancel_Button {
                get {
                    // First of three ScanKitBarcodeDialog getters. Each returns its own field, and
                    // none falls back to another if its field is unset.
                    return _lbl_ScanKitBarcodeDialog_Cancel_Button;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ScanKitBarcodeDialog_Check_Button {
                get {
                    return _lbl_ScanKitBarcodeDialog_Check_Button;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_ScanKitBarcodeDialog_Ok_Button {
                get {
                    return _lbl_ScanKitBarcodeDialog_Ok_Button;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_SecondLine_Footer {
                get {
                    return _lbl_SecondLine_Footer;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_SelectSampleIDs_Cancel_Button {
                get {
                    // Only Cancel and Ok getters exist for SelectSampleIDs. A Check variant under
                    // this prefix would not compile.
                    return _lbl_SelectSampleIDs_Cancel_Button;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_SelectSampleIDs_Ok_Button {
                get {
                    return _lbl_SelectSampleIDs_Ok_Button;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistDialog_Ok_Button {
                get {
                    return _lbl_WorklistDialog_Ok_Button;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion {
                get {
                    // First of the seven AssayInfoTable getters. Each returns a single key; there
                    // is no member that returns the whole group.
                    return _lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_AssayProfile {
                get {
                    return _lbl_WorklistReport_AssayInfoTable_AssayProfile;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_ExpirationDate {
                get {
                    return _lbl_WorklistReport_AssayInfoTable_ExpirationDate;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_Headline {
                get {
                    return _lbl_WorklistReport_AssayInfoTable_Headline;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_KitInformation {
                get {
                    return _lbl_WorklistReport_AssayInfoTable_KitInformation;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_LotNumber {
                get {
                    return _lbl_WorklistReport_AssayInfoTable_LotNumber;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_AssayInfoTable_MaterialNumber {
                get {
                    return _lbl_WorklistReport_AssayInfoTable_MaterialNumber;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_Headline {
                get {
                    // The report-wide headline getter. The table headline getters return other
                    // fields.
                    return _lbl_WorklistReport_Headline;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_RotorInfoDataSource_RotorType {
                get {
                    return _lbl_WorklistReport_RotorInfoDataSource_RotorType;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_RotorInfoDataSource_Volume {
                get {
                    // Returns the Volume key alone. Units come from the separate VolumeUnits
                    // getter just below.
                    return _lbl_WorklistReport_RotorInfoDataSource_Volume;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_RotorInfoDataSource_VolumeUnits {
                get {
                    return _lbl_WorklistReport_RotorInfoDataSource_VolumeUnits;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_RotorInfoTable_Headline {
                get {
                    // The prefix here is RotorInfoTable, while the three getters above use
                    // RotorInfoDataSource.
                    return _lbl_WorklistReport_RotorInfoTable_Headline;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_Assay {
                get {
                    return _lbl_WorklistReport_SampleDetailTable_Assay;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_Comment {
                get {
                    return _lbl_WorklistReport_SampleDetailTable_Comment;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_Headline {
                get {
                    // Returns the SampleDetailTable headline key. Its column keys each have their
                    // own getter.
                    return _lbl_WorklistReport_SampleDetailTable_Headline;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_Position {
                get {
                    return _lbl_WorklistReport_SampleDetailTable_Position;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_SampleID {
                get {
                    return _lbl_WorklistReport_SampleDetailTable_SampleID;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_Target {
                get {
                    return _lbl_WorklistReport_SampleDetailTable_Target;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey lbl_WorklistReport_SampleDetailTable_Type {
                get {
                    return _lbl_WorklistReport_SampleDetailTable_Type;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ManualWorklist_lbl {
                get {
                    // Returns the manual-worklist key. The processed and unprocessed tab names
                    // come from the two getters that follow.
                    return _ManualWorklist_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ManualWorklist_ProcessedTabDisplayName_lbl {
                get {
                    return _ManualWorklist_ProcessedTabDisplayName_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ManualWorklist_UnprocessedTabDisplayName_lbl {
                get {
                    return _ManualWorklist_UnprocessedTabDisplayName_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklis_CreatedWorklistAlreadyExists_lbl {
                get {
                    // The public name keeps the ModifyWorklis_ spelling of its field, so callers
                    // must use it exactly.
                    return _ModifyWorklis_CreatedWorklistAlreadyExists_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl {
                get {
                    return _ModifyWorklist_Assays_ActivateAssayProfileTable_Name_Header_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl {
                get {
                    return _ModifyWorklist_Assays_ActivateAssayProfileTable_NumberOfStandards_Header_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklist_Assays_ScanBtn_ToolTip {
                get {
                    // Returns the ScanBtn ToolTip key, whose name has no _lbl suffix.
                    return _ModifyWorklist_Assays_ScanBtn_ToolTip;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorkList_UnsavedChangesDialog_Title {
                get {
                    // Returns the key whose name uses ModifyWorkList with a capital L. A caller
                    // writing ModifyWorklist_UnsavedChangesDialog_Title gets a compile error.
                    return _ModifyWorkList_UnsavedChangesDialog_Title;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl {
                get {
                    // First of the ModifyWorklistAssays getters without inner underscores. They
                    // sit apart from the ModifyWorklist_Assays_ getters above.
                    return _ModifyWorklistAssaysAvailableAssayProfilesNameContainerHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysComboboxRotorType_lbl {
                get {
                    return _ModifyWorklistAssaysComboboxRotorType_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysComboboxVolume_lbl {
                get {
                    return _ModifyWorklistAssaysComboboxVolume_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysFreePositions_lbl {
                get {
                    return _ModifyWorklistAssaysFreePositions_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl {
                get {
                    return _ModifyWorklistAssaysSelectedAssayProfilesContainerHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl {
                get {
                    // One of five selected-profile data-grid header getters. Each returns an
                    // independent field.
                    return _ModifyWorklistAssaysSelectedAssayProfilesDataGridAssayNameHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl {
                get {
                    return _ModifyWorklistAssaysSelectedAssayProfilesDataGridSamplesHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl {
                get {
                    return _ModifyWorklistAssaysSelectedAssayProfilesDataGridShortNameHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl {
                get {
                    return _ModifyWorklistAssaysSelectedAssayProfilesDataGridStandardsControlsHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl {
                get {
                    return _ModifyWorklistAssaysSelectedAssayProfilesDataGridStripPatternHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_CancelConfirmation_Header_lbl {
                get {
                    // Cancel confirmation header. Its text comes from the next getter, so a dialog
                    // that needs both makes two reads.
                    return _ModifyWorklistWizard_CancelConfirmation_Header_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_CancelConfirmation_Text_lbl {
                get {
                    return _ModifyWorklistWizard_CancelConfirmation_Text_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_CloseButton_lbl {
                get {
                    return _ModifyWorklistWizard_CloseButton_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_ExportButton_btn {
                get {
                    // The export key ends in _btn, while the close key above ends in _lbl. Both
                    // are returned the same way.
                    return _ModifyWorklistWizard_ExportButton_btn;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_ResetConfirmation_Headline_lbl {
                get {
                    // Returns the reset key ending in Headline. A caller writing Header here gets
                    // a compile error.
                    return _ModifyWorklistWizard_ResetConfirmation_Headline_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_ResetConfirmation_Text_lbl {
                get {
                    return _ModifyWorklistWizard_ResetConfirmation_Text_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_SaveConfirmation_Header_lbl {
                get {
                    // Save confirmation header. The save text is a separate key with its own
                    // getter.
                    return _ModifyWorklistWizard_SaveConfirmation_Header_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey ModifyWorklistWizard_SaveConfirmation_Text_lbl {
                get {
                    return _ModifyWorklistWizard_SaveConfirmation_Text_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey PersistenceError_DialogCaption {
                get {
                    // Returns the persistence-error dialog caption, independent of Error_Caption.
                    return _PersistenceError_DialogCaption;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey TalriTroImport_SampleNotfound_msg {
                get {
                    // The public name keeps the lower-case f in Notfound.
                    return _TalriTroImport_SampleNotfound_msg;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey TalriTroImport_Worklist_Name {
                get {
                    return _TalriTroImport_Worklist_Name;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Report_DateFormat {
                get {
                    // Returns a MessageKey for the date format entry, not a format string. Turning
                    // the key into a pattern is outside this class.
                    return _Report_DateFormat;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Report_TimeFormat {
                get {
                    return _Report_TimeFormat;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey Report_TimeZoneFormat {
                get {
                    // Third of the Report_ format getters. The date, time and time-zone keys are
                    // never combined here.
                    return _Report_TimeZoneFormat;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelection_CyclerAvailableLegend_lbl {
                get {
                    // One of only two cycler-selection getters with an underscore after Selection.
                    return _RunCheckCyclerSelection_CyclerAvailableLegend_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelection_CyclerConfirmedLegend_lbl {
                get {
                    return _RunCheckCyclerSelection_CyclerConfirmedLegend_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionCheckBoxLockingRing_chk {
                get {
                    // Returns the _chk key. The _lbl key with the same stem comes from the next
                    // getter.
                    return _RunCheckCyclerSelectionCheckBoxLockingRing_chk;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionCheckBoxLockingRing_lbl {
                get {
                    return _RunCheckCyclerSelectionCheckBoxLockingRing_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionConfirmSelectionHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionConfirmSelectionHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionCyclerDetailsHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionCyclerDetailsHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionCyclerType_lbl {
                get {
                    return _RunCheckCyclerSelectionCyclerType_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl {
                get {
                    // First of the seven RunCheckCyclerSelectionDataGrid getters. Each reads only
                    // its own field.
                    return _RunCheckCyclerSelectionDataGridCyclerCalibrationColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionDataGridCyclerNameColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionDataGridCyclerSelectionColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionDataGridCyclerStatusColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionDataGridPositionColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionDataGridRingAttachedColumnHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl {
                get {
                    // Returns the ring-attached tooltip key, which is separate from that column's
                    // header key.
                    return _RunCheckCyclerSelectionDataGridRingAttachedColumnTooltip_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionOpticalConfiguration_lbl {
                get {
                    return _RunCheckCyclerSelectionOpticalConfiguration_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionRegionHeader_lbl {
                get {
                    return _RunCheckCyclerSelectionRegionHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckCyclerSelectionSerialNumber_lbl {
                get {
                    return _RunCheckCyclerSelectionSerialNumber_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckErrorsWarningsRegionHeader_lbl {
                get {
                    // Returns the errors-and-warnings region header. The cycler-selection and
                    // summary region headers come from their own getters.
                    return _RunCheckErrorsWarningsRegionHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckExperimentName_lbl {
                get {
                    return _RunCheckExperimentName_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckExperimentNameDefault {
                get {
                    // The name has no suffix. It is not the same member as
                    // RunCheckExperimentName_lbl or RunCheckExperimentSetDefaultName_lbl.
                    return _RunCheckExperimentNameDefault;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckExperimentSetDefaultName_lbl {
                get {
                    return _RunCheckExperimentSetDefaultName_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckQsasResultFile_lbl {
                get {
                    return _RunCheckQsasResultFile_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckQsasResultFileEmpty_lbl {
                get {
                    // Returns the QsasResultFileEmpty key, the counterpart of the plain
                    // QsasResultFile getter above.
                    return _RunCheckQsasResultFileEmpty_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckSampleDetails_btn {
                get {
                    return _RunCheckSampleDetails_btn;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckSampleDetails_close_btn {
                get {
                    // The public name uses _close_btn with a lower-case c, matching its field.
                    return _RunCheckSampleDetails_close_btn;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckSampleDetailsHeader_lbl {
                get {
                    return _RunCheckSampleDetailsHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckSummaryRegionHeader_lbl {
                get {
                    return _RunCheckSummaryRegionHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckViewHeader {
                get {
                    // Returns the view header key, whose name has no suffix.
                    return _RunCheckViewHeader;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListAssayKitExpireDateHeader_lbl {
                get {
                    // First of the RunCheckWorkList getters. This one and the material-number
                    // getter use the AssayKit stem, while the lot-number, name and sample-count
                    // getters use Assay alone.
                    return _RunCheckWorkListAssayKitExpireDateHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListAssayKitMaterialNumberHeader_lbl {
                get {
                    return _RunCheckWorkListAssayKitMaterialNumberHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListAssayLotNumberHeader_lbl {
                get {
                    return _RunCheckWorkListAssayLotNumberHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListAssayNameHeader_lbl {
                get {
                    return _RunCheckWorkListAssayNameHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListAssayNumberSamplesHeader_lbl {
                get {
                    return _RunCheckWorkListAssayNumberSamplesHeader_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListAssays_lbl {
                get {
                    // RunCheckWorkListAssays_lbl uses the plural Assays. The column header getters
                    // around it use the singular Assay.
                    return _RunCheckWorkListAssays_lbl;
                }
            }
            
            /// <summary>
            ///   Sucht eine Message Key-Konstante vom Typ System.String.
            /// </summary>
            public static Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckWorkListCreated_lbl {
                get {
                    // The last getter in the class. Like every other one here, it returns its
                    // field unchanged and does nothing else.
                    return _RunCheckWorkListCreated_lbl;
                }
            }
        }
    }
}
