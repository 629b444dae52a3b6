/*
 * Exposes a fixed set of MessageKey values from the internationalization namespace through
 * read-only static properties of the MessageKeys class nested in Labels. Each property is paired
 * with a private static field whose name is the property name with a lowercase first letter, and
 * its getter returns that field directly, with no lookup, computation, caching, locking or null
 * check. No property has a setter, so code outside MessageKeys can read a key but never replace
 * it. Because every getter only reads shared static state, callers may read the keys in any order
 * and as often as they like.
 */
using System.Resources;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Setup.Resources {
    public partial class Labels {
        public partial class MessageKeys {
            /// <summary>
            /// Backing store for the keys: the 129 private static fields declared here map one to
            /// one, in the same order, to the 129 public properties below. Being private, they can
            /// be assigned only from code inside MessageKeys or types nested in it, and every
            /// caller of a property sees the same shared value. Adding a key takes both a field
            /// here and a getter below; a getter with no field, or with a mistyped one, fails to
            /// compile.
            /// </summary>
            private static MessageKey runCheckWorkListDetailsHeader_lbl;
            private static MessageKey runCheckWorkListExternalOrderID_lbl;
            private static MessageKey runCheckWorkListFreePositions_lbl;
            private static MessageKey runCheckWorkListLastModified_lbl;
            private static MessageKey runCheckWorkListLastUsed_lbl;
            private static MessageKey runCheckWorkListName_lbl;
            private static MessageKey runCheckWorkListReactionVolume_lbl;
            private static MessageKey runCheckWorkListRotorType_lbl;
            private static MessageKey runCheckWorkListVolumeUnit_lbl;
            /// <summary>
            /// The three runSetup fields are separate keys, one per button label: Cancel,
            /// PrintWorklist and StartRun. Nothing here relates them, so each button's text can
            /// change without touching the others.
            /// </summary>
            private static MessageKey runSetupCancel_btn;
            private static MessageKey runSetupPrintWorklist_btn;
            private static MessageKey runSetupStartRun_btn;
            private static MessageKey scanBarcodeDialog_Caption;
            private static MessageKey scanBarcodeDialog_KitBarcode_lbl;
            private static MessageKey scanBarcodeDialog_KitExpirationDate_lbl;
            private static MessageKey scanBarcodeDialog_KitLotNumber_lbl;
            private static MessageKey scanBarcodeDialog_MaterialNumber_lbl;
            /// <summary>
            /// The selectSampleIDs column keys come in pairs, such as Position with
            /// Position_Tooltip and Status with ColumnHeaderTooltip_Status. A header and its
            /// tooltip are independent values, and the caller decides which key goes to which piece
            /// of the UI.
            /// </summary>
            private static MessageKey selectSampleIDs_ColumnHeader_AssayControlSets_lbl;
            private static MessageKey selectSampleIDs_ColumnHeader_Position_lbl;
            private static MessageKey selectSampleIDs_ColumnHeader_Position_Tooltip_lbl;
            private static MessageKey selectSampleIDs_ColumnHeader_SampleID_lbl;
            private static MessageKey selectSampleIDs_ColumnHeader_Status_lbl;
            private static MessageKey selectSampleIDs_ColumnHeaderTooltip_Status_lbl;
            private static MessageKey selectSampleIDs_EluateRackID_lbl;
            private static MessageKey selectSampleIDs_TalriTroSPResultFile_lbl;
            /// <summary>
            /// Declarations follow a case-insensitive alphabetical order in which an underscore
            /// sorts before a letter. For example, selectSampleIDs_TalriTroSPResultFile_lbl comes
            /// before selectSampleIDsHeader_lbl because "_" precedes "H". A new field placed by the
            /// same rule, with its property placed the same way below, keeps the two lists in step.
            /// </summary>
            private static MessageKey selectSampleIDsHeader_lbl;
            private static MessageKey setupEnvironment_Header;
            private static MessageKey setupEnvironmentView_WorklistNotFound_lbl;
            private static MessageKey setupEnvViewModel_Error_lbl;
            private static MessageKey setupEnvViewModel_PathNotFound_lbl;
            private static MessageKey stepMarkerDisplayAssays_lbl;
            private static MessageKey stepMarkerDisplayKitInformation_lbl;
            private static MessageKey stepMarkerDisplayProperties_lbl;
            private static MessageKey stepMarkerDisplaySamples_lbl;
            private static MessageKey worklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl;
            private static MessageKey worklistAssays_ErrorsWarningsHeader_lbl;
            /// <summary>
            /// The Duplicate, Edit and New headline keys, repeated here for assays, kit
            /// information, properties and samples, are distinct fields. Picking one for the
            /// current editing mode happens in the caller; this class holds no mode state.
            /// </summary>
            private static MessageKey worklistAssays_Headline_Duplicate;
            private static MessageKey worklistAssays_Headline_Edit;
            private static MessageKey worklistAssays_Headline_New;
            private static MessageKey worklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl;
            private static MessageKey worklistAssays_TestSamplePositions_lbl;
            private static MessageKey worklistAssaysAddButton_Tooltip_lbl;
            private static MessageKey worklistAssaysCancel_btn;
            private static MessageKey worklistAssaysExecute_btn;
            private static MessageKey worklistAssaysRemoveButton_Tooltip_lbl;
            private static MessageKey worklistAssaysReset_btn;
            private static MessageKey worklistAssaysSave_btn;
            private static MessageKey worklistAssaysSaveAndClose_btn;
            private static MessageKey worklistDialog_Caption;
            private static MessageKey worklistExportSaveDialog_Headline_lbl;
            private static MessageKey worklistImportExport_ExportProgressDialog_Header_lbl;
            private static MessageKey worklistImportExport_ImportProgressDialog_Header_lbl;
            /// <summary>
            /// The three filter keys for IWL, lwl and XML are separate values, so each file-dialog
            /// filter can be read on its own.
            /// </summary>
            private static MessageKey worklistImportExport_IWL_Filter;
            private static MessageKey worklistImportExport_LimsImportProgressDialog_Header_lbl;
            private static MessageKey worklistImportExport_lwl_Filter;
            private static MessageKey worklistImportExport_TalriTroImportProgressDialog_Header_lbl;
            private static MessageKey worklistImportExport_XML_Filter;
            private static MessageKey worklistImportOpenDialog_Headline_lbl;
            private static MessageKey worklistKitInformation_Headline_Duplicate;
            private static MessageKey worklistKitInformation_Headline_Edit;
            private static MessageKey worklistKitInformation_Headline_New;
            private static MessageKey worklistLimsImportOpenDialog_Headline_lbl;
            private static MessageKey worklistlView_LockLostCaption_lbl;
            private static MessageKey worklistlView_LockNotAcquiredCaption_lbl;
            private static MessageKey worklistProperties_Headline_Duplicate;
            private static MessageKey worklistProperties_Headline_Edit;
            private static MessageKey worklistProperties_Headline_New;
            private static MessageKey worklistProperties_WorklistDateCreated_lbl;
            private static MessageKey worklistProperties_WorklistDateLastUsed_lbl;
            private static MessageKey worklistProperties_WorklistDateModiefied_lbl;
            private static MessageKey worklistProperties_WorklistFlags_Editable_lbl;
            private static MessageKey worklistProperties_WorklistFlags_Headline_lbl;
            private static MessageKey worklistProperties_WorklistFlags_ReadyExecuted_lbl;
            private static MessageKey worklistProperties_WorklistName_lbl;
            private static MessageKey worklistReportPdfExtn_lbl;
            private static MessageKey worklistReportUnderScore_lbl;
            private static MessageKey worklistSamples_Caption_Invalid_lbl;
            private static MessageKey worklistSamples_Caption_lbl;
            private static MessageKey worklistSamples_Caption_Unclear_lbl;
            private static MessageKey worklistSamples_Caption_Valid_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Assays_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Comment_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Position_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Position_Tooltip_lbl;
            private static MessageKey worklistSamples_ColumnHeader_SampleID_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Status_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Style_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Targets_lbl;
            private static MessageKey worklistSamples_ColumnHeader_Type_lbl;
            private static MessageKey worklistSamples_ColumnHeaderTooltip_Status_lbl;
            /// <summary>
            /// The worklistSamples_ContextMenu keys cover AssignIds, Cancel, Color, Copy,
            /// LineStyle, Paste, Replicate and Unique, one field per entry. Nothing here sets an
            /// order or grouping for the menu; that comes from whoever reads these keys.
            /// </summary>
            private static MessageKey worklistSamples_ContextMenu_AssignIds_lbl;
            private static MessageKey worklistSamples_ContextMenu_Cancel_lbl;
            private static MessageKey worklistSamples_ContextMenu_Color_lbl;
            private static MessageKey worklistSamples_ContextMenu_Copy_lbl;
            private static MessageKey worklistSamples_ContextMenu_LineStyle_lbl;
            private static MessageKey worklistSamples_ContextMenu_Paste_lbl;
            private static MessageKey worklistSamples_ContextMenu_Replicate_lbl;
            private static MessageKey worklistSamples_ContextMenu_Unique_lbl;
            private static MessageKey worklistSamples_Headline_Duplicate;
            private static MessageKey worklistSamples_Headline_Edit;
            private static MessageKey worklistSamples_Headline_Execute;
            private static MessageKey worklistSamples_Headline_New;
            private static MessageKey worklistSamples_ImportSampleIdButton_lbl;
            private static MessageKey worklistSamples_ImportSampleIdOpenDialog_Headline_lbl;
            private static MessageKey worklistSamples_ImportSampleIdProgressDialog_Header_lbl;
            private static MessageKey worklistSamples_PrintSampleListButton_lbl;
            private static MessageKey worklistSamples_Table_Headline_lbl;
            private static MessageKey worklistSelectionButtonDuplicateTooltip_lbl;
            private static MessageKey worklistSelectionButtonEditTooltip_lbl;
            private static MessageKey worklistSelectionButtonErrorWarningTooltip_lbl;
            /// <summary>
            /// The Execute tooltip has a plain key and a _Disabled key. This class does not choose
            /// between them, so code that shows the tooltip must pick the variant that fits the
            /// button's enabled state.
            /// </summary>
            private static MessageKey worklistSelectionButtonExecuteTooltip_Disabled_lbl;
            private static MessageKey worklistSelectionButtonExecuteTooltip_lbl;
            private static MessageKey worklistSelectionButtonExportTooltip_lbl;
            private static MessageKey worklistSelectionButtonImport_btn;
            private static MessageKey worklistSelectionButtonImportTooltip_lbl;
            private static MessageKey worklistSelectionButtonNew_btn;
            private static MessageKey worklistSelectionButtonNewTooltip_btn;
            private static MessageKey worklistSelectionButtonRefresh_btn;
            private static MessageKey worklistSelectionButtonRefreshToolTip_lbl;
            private static MessageKey worklistSelectionButtonRemoveTooltip_lbl;
            /// <summary>
            /// The two ValidationErrorTooltip keys, InvalidSamples and UnclearSamples, are separate
            /// values, so a caller can show either one or both depending on which sample problems
            /// it found.
            /// </summary>
            private static MessageKey worklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl;
            private static MessageKey worklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl;
            private static MessageKey worklistSelectionDataGridActionsColumnHeader_lbl;
            private static MessageKey worklistSelectionDataGridAssaysColumnHeader_lbl;
            private static MessageKey worklistSelectionDataGridAuthorColumnHeader_lbl;
            private static MessageKey worklistSelectionDataGridCreationDateColumnHeader_lbl;
            private static MessageKey worklistSelectionDataGridExecuteColumnHeader_lbl;
            private static MessageKey worklistSelectionDataGridLastUsedColumnHeader_lbl;
            private static MessageKey worklistSelectionDataGridNameColumnHeader_lbl;

            /// <summary>
            /// Each property below is static, so callers reach it as Labels.MessageKeys.Name with
            /// no instance of either class. The getter returns the backing field as it stands at
            /// the moment of the call, so a later assignment inside MessageKeys is seen by every
            /// following read.
            /// </summary>
            public static MessageKey RunCheckWorkListDetailsHeader_lbl {
                get {
                    return runCheckWorkListDetailsHeader_lbl;
                }
            }

            /// <summary>
            /// Same pattern as the getter above: a single return of the matching field. Renaming
            /// this property breaks every caller at compile time, while renaming only the field
            /// means editing just this getter.
            /// </summary>
            public static MessageKey RunCheckWorkListExternalOrderID_lbl {
                get {
                    return runCheckWorkListExternalOrderID_lbl;
                }
            }

            public static MessageKey RunCheckWorkListFreePositions_lbl {
                get {
                    return runCheckWorkListFreePositions_lbl;
                }
            }

            public static MessageKey RunCheckWorkListLastModified_lbl {
                get {
                    return runCheckWorkListLastModified_lbl;
                }
            }

            public static MessageKey RunCheckWorkListLastUsed_lbl {
                get {
                    return runCheckWorkListLastUsed_lbl;
                }
            }

            public static MessageKey RunCheckWorkListName_lbl {
                get {
                    return runCheckWorkListName_lbl;
                }
            }

            public static MessageKey RunCheckWorkListReactionVolume_lbl {
                get {
                    return runCheckWorkListReactionVolume_lbl;
                }
            }

            public static MessageKey RunCheckWorkListRotorType_lbl {
                get {
                    return runCheckWorkListRotorType_lbl;
                }
            }

            /// <summary>
            /// The volume-unit key is separate from the reaction-volume key above it. Text built
            /// from a number followed by its unit needs both keys read on their own.
            /// </summary>
            public static MessageKey RunCheckWorkListVolumeUnit_lbl {
                get {
                    return runCheckWorkListVolumeUnit_lbl;
                }
            }

            /// <summary>
            /// These getters return the three runSetup button keys unchanged. There is no fallback,
            /// so if a field holds no usable key, the caller gets exactly that.
            /// </summary>
            public static MessageKey RunSetupCancel_btn {
                get {
                    return runSetupCancel_btn;
                }
            }

            public static MessageKey RunSetupPrintWorklist_btn {
                get {
                    return runSetupPrintWorklist_btn;
                }
            }

            public static MessageKey RunSetupStartRun_btn {
                get {
                    return runSetupStartRun_btn;
                }
            }

            /// <summary>
            /// The scanBarcodeDialog getters expose a caption key and four field-label keys:
            /// KitBarcode, KitExpirationDate, KitLotNumber and MaterialNumber. Each getter returns
            /// only its own field, so reading one never affects another.
            /// </summary>
            public static MessageKey ScanBarcodeDialog_Caption {
                get {
                    return scanBarcodeDialog_Caption;
                }
            }

            public static MessageKey ScanBarcodeDialog_KitBarcode_lbl {
                get {
                    return scanBarcodeDialog_KitBarcode_lbl;
                }
            }

            public static MessageKey ScanBarcodeDialog_KitExpirationDate_lbl {
                get {
                    return scanBarcodeDialog_KitExpirationDate_lbl;
                }
            }

            public static MessageKey ScanBarcodeDialog_KitLotNumber_lbl {
                get {
                    return scanBarcodeDialog_KitLotNumber_lbl;
                }
            }

            public static MessageKey ScanBarcodeDialog_MaterialNumber_lbl {
                get {
                    return scanBarcodeDialog_MaterialNumber_lbl;
                }
            }

            /// <summary>
            /// The SelectSampleIDs getters repeat the single-return pattern. The header/tooltip
            /// pairing described at the fields also holds here: two properties, two independent
            /// values.
            /// </summary>
            public static MessageKey SelectSampleIDs_ColumnHeader_AssayControlSets_lbl {
                get {
                    return selectSampleIDs_ColumnHeader_AssayControlSets_lbl;
                }
            }

            public static MessageKey SelectSampleIDs_ColumnHeader_Position_lbl {
                get {
                    return selectSampleIDs_ColumnHeader_Position_lbl;
                }
            }

            public static MessageKey SelectSampleIDs_ColumnHeader_Position_Tooltip_lbl {
                get {
                    return selectSampleIDs_ColumnHeader_Position_Tooltip_lbl;
                }
            }

            public static MessageKey SelectSampleIDs_ColumnHeader_SampleID_lbl {
                get {
                    return selectSampleIDs_ColumnHeader_SampleID_lbl;
                }
            }

            public static MessageKey SelectSampleIDs_ColumnHeader_Status_lbl {
                get {
                    return selectSampleIDs_ColumnHeader_Status_lbl;
                }
            }

            public static MessageKey SelectSampleIDs_ColumnHeaderTooltip_Status_lbl {
                get {
                    return selectSampleIDs_ColumnHeaderTooltip_Status_lbl;
                }
            }

            public static MessageKey SelectSampleIDs_EluateRackID_lbl {
                get {
                    return selectSampleIDs_EluateRackID_lbl;
                }
            }

            /// <summary>
            /// Returns the field with the identical TalriTroSP spelling. Any caller must use this
            /// property name exactly as written, since no alias is declared.
            /// </summary>
            public static MessageKey SelectSampleIDs_TalriTroSPResultFile_lbl {
                get {
                    return selectSampleIDs_TalriTroSPResultFile_lbl;
                }
            }

            public static MessageKey SelectSampleIDsHeader_lbl {
                get {
                    return selectSampleIDsHeader_lbl;
                }
            }

            /// <summary>
            /// The setupEnvironment and setupEnvViewModel getters use two different prefixes. Each
            /// property still maps only to the field whose name matches it apart from the case of
            /// the first letter.
            /// </summary>
            public static MessageKey SetupEnvironment_Header {
                get {
                    return setupEnvironment_Header;
                }
            }

            public static MessageKey SetupEnvironmentView_WorklistNotFound_lbl {
                get {
                    return setupEnvironmentView_WorklistNotFound_lbl;
                }
            }

            public static MessageKey SetupEnvViewModel_Error_lbl {
                get {
                    return setupEnvViewModel_Error_lbl;
                }
            }

            public static MessageKey SetupEnvViewModel_PathNotFound_lbl {
                get {
                    return setupEnvViewModel_PathNotFound_lbl;
                }
            }

            /// <summary>
            /// The four StepMarkerDisplay getters (Assays, KitInformation, Properties, Samples) are
            /// independent. No property here lists them or sets a sequence for them.
            /// </summary>
            public static MessageKey StepMarkerDisplayAssays_lbl {
                get {
                    return stepMarkerDisplayAssays_lbl;
                }
            }

            public static MessageKey StepMarkerDisplayKitInformation_lbl {
                get {
                    return stepMarkerDisplayKitInformation_lbl;
                }
            }

            public static MessageKey StepMarkerDisplayProperties_lbl {
                get {
                    return stepMarkerDisplayProperties_lbl;
                }
            }

            public static MessageKey StepMarkerDisplaySamples_lbl {
                get {
                    return stepMarkerDisplaySamples_lbl;
                }
            }

            /// <summary>
            /// Returns the field spelled with the same AvailableAssyProfilesTable segment. The name
            /// is kept exactly as declared, so property and field still differ only in the case of
            /// the first letter.
            /// </summary>
            public static MessageKey WorklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl {
                get {
                    return worklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl;
                }
            }

            public static MessageKey WorklistAssays_ErrorsWarningsHeader_lbl {
                get {
                    return worklistAssays_ErrorsWarningsHeader_lbl;
                }
            }

            /// <summary>
            /// Three getters for one screen's headline modes. Code that shows a headline reads one
            /// of these depending on its mode; reading all three has no side effects.
            /// </summary>
            public static MessageKey WorklistAssays_Headline_Duplicate {
                get {
                    return worklistAssays_Headline_Duplicate;
                }
            }

            public static MessageKey WorklistAssays_Headline_Edit {
                get {
                    return worklistAssays_Headline_Edit;
                }
            }

            public static MessageKey WorklistAssays_Headline_New {
                get {
                    return worklistAssays_Headline_New;
                }
            }

            public static MessageKey WorklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl {
                get {
                    return worklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl;
                }
            }

            public static MessageKey WorklistAssays_TestSamplePositions_lbl {
                get {
                    return worklistAssays_TestSamplePositions_lbl;
                }
            }

            public static MessageKey WorklistAssaysAddButton_Tooltip_lbl {
                get {
                    return worklistAssaysAddButton_Tooltip_lbl;
                }
            }

            /// <summary>
            /// The worklistAssays button getters for Cancel, Execute, Reset, Save and SaveAndClose
            /// each return their own key. Save and SaveAndClose are separate keys, so their texts
            /// can differ.
            /// </summary>
            public static MessageKey WorklistAssaysCancel_btn {
                get {
                    return worklistAssaysCancel_btn;
                }
            }

            public static MessageKey WorklistAssaysExecute_btn {
                get {
                    return worklistAssaysExecute_btn;
                }
            }

            public static MessageKey WorklistAssaysRemoveButton_Tooltip_lbl {
                get {
                    return worklistAssaysRemoveButton_Tooltip_lbl;
                }
            }

            public static MessageKey WorklistAssaysReset_btn {
                get {
                    return worklistAssaysReset_btn;
                }
            }

            public static MessageKey WorklistAssaysSave_btn {
                get {
                    return worklistAssaysSave_btn;
                }
            }

            public static MessageKey WorklistAssaysSaveAndClose_btn {
                get {
                    return worklistAssaysSaveAndClose_btn;
                }
            }

            /// <summary>
            /// Dialog caption getter; like the others, it gives back the stored key without
            /// changing it.
            /// </summary>
            public static MessageKey WorklistDialog_Caption {
                get {
                    return worklistDialog_Caption;
                }
            }

            public static MessageKey WorklistExportSaveDialog_Headline_lbl {
                get {
                    return worklistExportSaveDialog_Headline_lbl;
                }
            }

            /// <summary>
            /// The import/export progress headers come in three import flavours, generic, Lims and
            /// TalriTro, plus one for export. Each is a separate getter, so a caller must pick the
            /// one that matches the operation it runs.
            /// </summary>
            public static MessageKey WorklistImportExport_ExportProgressDialog_Header_lbl {
                get {
                    return worklistImportExport_ExportProgressDialog_Header_lbl;
                }
            }

            public static MessageKey WorklistImportExport_ImportProgressDialog_Header_lbl {
                get {
                    return worklistImportExport_ImportProgressDialog_Header_lbl;
                }
            }

            /// <summary>
            /// Filter getter for IWL. It sits apart from the lwl and XML getters below because the
            /// names are sorted without regard to case.
            /// </summary>
            public static MessageKey WorklistImportExport_IWL_Filter {
                get {
                    return worklistImportExport_IWL_Filter;
                }
            }

            public static MessageKey WorklistImportExport_LimsImportProgressDialog_Header_lbl {
                get {
                    return worklistImportExport_LimsImportProgressDialog_Header_lbl;
                }
            }

            public static MessageKey WorklistImportExport_lwl_Filter {
                get {
                    return worklistImportExport_lwl_Filter;
                }
            }

            public static MessageKey WorklistImportExport_TalriTroImportProgressDialog_Header_lbl {
                get {
                    return worklistImportExport_TalriTroImportProgressDialog_Header_lbl;
                }
            }

            public static MessageKey WorklistImportExport_XML_Filter {
                get {
                    return worklistImportExport_XML_Filter;
                }
            }

            /// <summary>
            /// Headline getters for the import and Lims-import open dialogs. They are separate keys
            /// even though both serve file-open dialogs.
            /// </summary>
            public static MessageKey WorklistImportOpenDialog_Headline_lbl {
                get {
                    return worklistImportOpenDialog_Headline_lbl;
                }
            }

            /// <summary>
            /// The kit-information headline getters mirror the assay ones: Duplicate, Edit and New,
            /// each returning only its own field.
            /// </summary>
            public static MessageKey WorklistKitInformation_Headline_Duplicate {
                get {
                    return worklistKitInformation_Headline_Duplicate;
                }
            }

            public static MessageKey WorklistKitInformation_Headline_Edit {
                get {
                    return worklistKitInformation_Headline_Edit;
                }
            }

            public static MessageKey WorklistKitInformation_Headline_New {
                get {
                    return worklistKitInformation_Headline_New;
                }
            }

            public static MessageKey WorklistLimsImportOpenDialog_Headline_lbl {
                get {
                    return worklistLimsImportOpenDialog_Headline_lbl;
                }
            }

            /// <summary>
            /// The two lock caption getters, LockLost and LockNotAcquired, keep the Worklistl
            /// prefix exactly as declared in the fields. They are separate values, so the two lock
            /// situations can show different text.
            /// </summary>
            public static MessageKey WorklistlView_LockLostCaption_lbl {
                get {
                    return worklistlView_LockLostCaption_lbl;
                }
            }

            public static MessageKey WorklistlView_LockNotAcquiredCaption_lbl {
                get {
                    return worklistlView_LockNotAcquiredCaption_lbl;
                }
            }

            /// <summary>
            /// WorklistProperties headline getters, following the same three-mode pattern as the
            /// assay and kit-information headlines.
            /// </summary>
            public static MessageKey WorklistProperties_Headline_Duplicate {
                get {
                    return worklistProperties_Headline_Duplicate;
                }
            }

            public static MessageKey WorklistProperties_Headline_Edit {
                get {
                    return worklistProperties_Headline_Edit;
                }
            }

            public static MessageKey WorklistProperties_Headline_New {
                get {
                    return worklistProperties_Headline_New;
                }
            }

            /// <summary>
            /// The date labels for created, last used and modified are three separate keys. The
            /// names are matched as written between field and property, including the DateModiefied
            /// segment.
            /// </summary>
            public static MessageKey WorklistProperties_WorklistDateCreated_lbl {
                get {
                    return worklistProperties_WorklistDateCreated_lbl;
                }
            }

            public static MessageKey WorklistProperties_WorklistDateLastUsed_lbl {
                get {
                    return worklistProperties_WorklistDateLastUsed_lbl;
                }
            }

            public static MessageKey WorklistProperties_WorklistDateModiefied_lbl {
                get {
                    return worklistProperties_WorklistDateModiefied_lbl;
                }
            }

            /// <summary>
            /// The flag getters split into a Headline key and one key per flag, Editable and
            /// ReadyExecuted. Showing a flag row takes both the headline and the flag's own key.
            /// </summary>
            public static MessageKey WorklistProperties_WorklistFlags_Editable_lbl {
                get {
                    return worklistProperties_WorklistFlags_Editable_lbl;
                }
            }

            public static MessageKey WorklistProperties_WorklistFlags_Headline_lbl {
                get {
                    return worklistProperties_WorklistFlags_Headline_lbl;
                }
            }

            public static MessageKey WorklistProperties_WorklistFlags_ReadyExecuted_lbl {
                get {
                    return worklistProperties_WorklistFlags_ReadyExecuted_lbl;
                }
            }

            public static MessageKey WorklistProperties_WorklistName_lbl {
                get {
                    return worklistProperties_WorklistName_lbl;
                }
            }

            /// <summary>
            /// Report-related getters whose names end in PdfExtn and UnderScore. Like every getter
            /// here, they return a MessageKey, not text; turning a key into text happens wherever
            /// these keys are used.
            /// </summary>
            public static MessageKey WorklistReportPdfExtn_lbl {
                get {
                    return worklistReportPdfExtn_lbl;
                }
            }

            public static MessageKey WorklistReportUnderScore_lbl {
                get {
                    return worklistReportUnderScore_lbl;
                }
            }

            /// <summary>
            /// The Caption keys for WorklistSamples come in a plain form and Invalid, Unclear and
            /// Valid variants. The caller picks the variant; this class does not look at any sample
            /// state.
            /// </summary>
            public static MessageKey WorklistSamples_Caption_Invalid_lbl {
                get {
                    return worklistSamples_Caption_Invalid_lbl;
                }
            }

            public static MessageKey WorklistSamples_Caption_lbl {
                get {
                    return worklistSamples_Caption_lbl;
                }
            }

            public static MessageKey WorklistSamples_Caption_Unclear_lbl {
                get {
                    return worklistSamples_Caption_Unclear_lbl;
                }
            }

            public static MessageKey WorklistSamples_Caption_Valid_lbl {
                get {
                    return worklistSamples_Caption_Valid_lbl;
                }
            }

            /// <summary>
            /// The WorklistSamples column header getters run from Assays to Type, with the status
            /// tooltip last because "ColumnHeader_" sorts before "ColumnHeaderTooltip". Each one
            /// returns its own field.
            /// </summary>
            public static MessageKey WorklistSamples_ColumnHeader_Assays_lbl {
                get {
                    return worklistSamples_ColumnHeader_Assays_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Comment_lbl {
                get {
                    return worklistSamples_ColumnHeader_Comment_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Position_lbl {
                get {
                    return worklistSamples_ColumnHeader_Position_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Position_Tooltip_lbl {
                get {
                    return worklistSamples_ColumnHeader_Position_Tooltip_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_SampleID_lbl {
                get {
                    return worklistSamples_ColumnHeader_SampleID_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Status_lbl {
                get {
                    return worklistSamples_ColumnHeader_Status_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Style_lbl {
                get {
                    return worklistSamples_ColumnHeader_Style_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Targets_lbl {
                get {
                    return worklistSamples_ColumnHeader_Targets_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeader_Type_lbl {
                get {
                    return worklistSamples_ColumnHeader_Type_lbl;
                }
            }

            public static MessageKey WorklistSamples_ColumnHeaderTooltip_Status_lbl {
                get {
                    return worklistSamples_ColumnHeaderTooltip_Status_lbl;
                }
            }

            /// <summary>
            /// The context-menu getters return one key per menu entry. Adding an entry means adding
            /// both a field and a getter; neither list builds menus on its own.
            /// </summary>
            public static MessageKey WorklistSamples_ContextMenu_AssignIds_lbl {
                get {
                    return worklistSamples_ContextMenu_AssignIds_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_Cancel_lbl {
                get {
                    return worklistSamples_ContextMenu_Cancel_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_Color_lbl {
                get {
                    return worklistSamples_ContextMenu_Color_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_Copy_lbl {
                get {
                    return worklistSamples_ContextMenu_Copy_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_LineStyle_lbl {
                get {
                    return worklistSamples_ContextMenu_LineStyle_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_Paste_lbl {
                get {
                    return worklistSamples_ContextMenu_Paste_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_Replicate_lbl {
                get {
                    return worklistSamples_ContextMenu_Replicate_lbl;
                }
            }

            public static MessageKey WorklistSamples_ContextMenu_Unique_lbl {
                get {
                    return worklistSamples_ContextMenu_Unique_lbl;
                }
            }

            /// <summary>
            /// The WorklistSamples headlines add an Execute mode to the usual Duplicate, Edit and
            /// New, giving four keys for this screen instead of three.
            /// </summary>
            public static MessageKey WorklistSamples_Headline_Duplicate {
                get {
                    return worklistSamples_Headline_Duplicate;
                }
            }

            public static MessageKey WorklistSamples_Headline_Edit {
                get {
                    return worklistSamples_Headline_Edit;
                }
            }

            public static MessageKey WorklistSamples_Headline_Execute {
                get {
                    return worklistSamples_Headline_Execute;
                }
            }

            public static MessageKey WorklistSamples_Headline_New {
                get {
                    return worklistSamples_Headline_New;
                }
            }

            /// <summary>
            /// The sample-ID import keys cover the button, the open-dialog headline and the
            /// progress-dialog header. They are three separate values even though they belong to
            /// one action.
            /// </summary>
            public static MessageKey WorklistSamples_ImportSampleIdButton_lbl {
                get {
                    return worklistSamples_ImportSampleIdButton_lbl;
                }
            }

            public static MessageKey WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl {
                get {
                    return worklistSamples_ImportSampleIdOpenDialog_Headline_lbl;
                }
            }

            public static MessageKey WorklistSamples_ImportSampleIdProgressDialog_Header_lbl {
                get {
                    return worklistSamples_ImportSampleIdProgressDialog_Header_lbl;
                }
            }

            public static MessageKey WorklistSamples_PrintSampleListButton_lbl {
                get {
                    return worklistSamples_PrintSampleListButton_lbl;
                }
            }

            public static MessageKey WorklistSamples_Table_Headline_lbl {
                get {
                    return worklistSamples_Table_Headline_lbl;
                }
            }

            /// <summary>
            /// The WorklistSelection button getters mix _btn keys (button text) and tooltip keys.
            /// Some buttons, such as Import and Refresh, have both, and some have only a tooltip
            /// key.
            /// </summary>
            public static MessageKey WorklistSelectionButtonDuplicateTooltip_lbl {
                get {
                    return worklistSelectionButtonDuplicateTooltip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonEditTooltip_lbl {
                get {
                    return worklistSelectionButtonEditTooltip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonErrorWarningTooltip_lbl {
                get {
                    return worklistSelectionButtonErrorWarningTooltip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonExecuteTooltip_Disabled_lbl {
                get {
                    return worklistSelectionButtonExecuteTooltip_Disabled_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonExecuteTooltip_lbl {
                get {
                    return worklistSelectionButtonExecuteTooltip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonExportTooltip_lbl {
                get {
                    return worklistSelectionButtonExportTooltip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonImport_btn {
                get {
                    return worklistSelectionButtonImport_btn;
                }
            }

            public static MessageKey WorklistSelectionButtonImportTooltip_lbl {
                get {
                    return worklistSelectionButtonImportTooltip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonNew_btn {
                get {
                    return worklistSelectionButtonNew_btn;
                }
            }

            public static MessageKey WorklistSelectionButtonNewTooltip_btn {
                get {
                    return worklistSelectionButtonNewTooltip_btn;
                }
            }

            public static MessageKey WorklistSelectionButtonRefresh_btn {
                get {
                    return worklistSelectionButtonRefresh_btn;
                }
            }

            public static MessageKey WorklistSelectionButtonRefreshToolTip_lbl {
                get {
                    return worklistSelectionButtonRefreshToolTip_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonRemoveTooltip_lbl {
                get {
                    return worklistSelectionButtonRemoveTooltip_lbl;
                }
            }

            /// <summary>
            /// Validation tooltip getters for the two sample problem kinds. Each returns its field
            /// directly.
            /// </summary>
            public static MessageKey WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl {
                get {
                    return worklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl;
                }
            }

            public static MessageKey WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl {
                get {
                    return worklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl;
                }
            }

            /// <summary>
            /// The WorklistSelectionDataGrid column header getters run from Actions to Name in
            /// sorted order. They say nothing about the order in which the grid shows its columns.
            /// </summary>
            public static MessageKey WorklistSelectionDataGridActionsColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridActionsColumnHeader_lbl;
                }
            }

            public static MessageKey WorklistSelectionDataGridAssaysColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridAssaysColumnHeader_lbl;
                }
            }

            public static MessageKey WorklistSelectionDataGridAuthorColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridAuthorColumnHeader_lbl;
                }
            }

            public static MessageKey WorklistSelectionDataGridCreationDateColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridCreationDateColumnHeader_lbl;
                }
            }

            public static MessageKey WorklistSelectionDataGridExecuteColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridExecuteColumnHeader_lbl;
                }
            }

            public static MessageKey WorklistSelectionDataGridLastUsedColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridLastUsedColumnHeader_lbl;
                }
            }

            /// <summary>
            /// This is the last getter, and it closes the one-to-one mapping: every field declared
            /// above has exactly one public property returning it, and no property returns a field
            /// that belongs to another.
            /// </summary>
            public static MessageKey WorklistSelectionDataGridNameColumnHeader_lbl {
                get {
                    return worklistSelectionDataGridNameColumnHeader_lbl;
                }
            }
        }
    }
}
