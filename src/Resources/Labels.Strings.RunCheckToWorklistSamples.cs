/*
 * Serves localized interface texts as static read-only string properties, covering keys that begin
 * with RunCheck, RunSetup, ScanBarcodeDialog, SelectSampleIDs, SetupEnvironment,
 * SetupEnvViewModel, StepMarker and Worklist. Each getter passes one fixed key, spelled exactly
 * like its property name, together with the class's shared _resourceCulture to
 * ResourceManager.GetString and returns the result unchanged. Nothing is cached here, so every
 * read is a fresh lookup and reflects whatever _resourceCulture holds at that moment. The
 * properties do not depend on one another and can be read in any order.
 */
namespace Ident.Setup.Resources {
    public partial class Labels {
        
        /// <summary>
        /// The key is written as a string literal rather than taken from the property name.
        /// Renaming this property therefore leaves the lookup unchanged, while changing the literal
        /// needs a resource entry with exactly the new name. The same holds for every property
        /// below.
        /// </summary>
        public static string RunCheckExperimentSetDefaultName_lbl {
            get {
                // Every getter in this class passes the same _resourceCulture, so all of these
                // texts resolve in one culture. Changing that value switches the language of later
                // reads without touching any property here.
                return ResourceManager.GetString("RunCheckExperimentSetDefaultName_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckName_lbl {
            get {
                return ResourceManager.GetString("RunCheckName_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The result file label and the empty-case text that follows use separate keys. Each can
        /// therefore be translated on its own, and neither is built from the other.
        /// </summary>
        public static string RunCheckQsasResultFile_lbl {
            get {
                return ResourceManager.GetString("RunCheckQsasResultFile_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckQsasResultFileEmpty_lbl {
            get {
                return ResourceManager.GetString("RunCheckQsasResultFileEmpty_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The button caption and the close button caption below are separate keys, so the two
        /// buttons can show different wording in every culture.
        /// </summary>
        public static string RunCheckSampleDetails_btn {
            get {
                return ResourceManager.GetString("RunCheckSampleDetails_btn", _resourceCulture);
            }
        }
        
        public static string RunCheckSampleDetails_close_btn {
            get {
                return ResourceManager.GetString("RunCheckSampleDetails_close_btn", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The header texts below are plain lookups with no formatting. Any placeholder in a stored
        /// value reaches the caller untouched and must be filled there.
        /// </summary>
        public static string RunCheckSampleDetailsHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckSampleDetailsHeader_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckSummaryRegionHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckSummaryRegionHeader_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no _lbl or _btn suffix, unlike most of its neighbours. The literal still
        /// has to match the resource entry character for character.
        /// </summary>
        public static string RunCheckViewHeader {
            get {
                return ResourceManager.GetString("RunCheckViewHeader", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The worklist assay column headers from here on each have their own key. Reordering or
        /// adding columns means adding or editing entries, not changing these getters.
        /// </summary>
        public static string RunCheckWorkListAssayKitExpireDateHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListAssayKitExpireDateHeader_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListAssayKitMaterialNumberHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListAssayKitMaterialNumberHeader_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListAssayLotNumberHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListAssayLotNumberHeader_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListAssayNameHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListAssayNameHeader_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns only header text. Any sample count shown under this header comes from elsewhere,
        /// since the getter takes no arguments and formats nothing.
        /// </summary>
        public static string RunCheckWorkListAssayNumberSamplesHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListAssayNumberSamplesHeader_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListAssays_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListAssays_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The created, last modified and last used labels are separate keys. A culture can word
        /// each one differently without affecting the others.
        /// </summary>
        public static string RunCheckWorkListCreated_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListCreated_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListDetailsHeader_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListDetailsHeader_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListExternalOrderID_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListExternalOrderID_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListFreePositions_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListFreePositions_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListLastModified_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListLastModified_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListLastUsed_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListLastUsed_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListName_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListName_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The reaction volume label and the volume unit text further below are looked up
        /// independently. A caller that shows them together has to join them itself.
        /// </summary>
        public static string RunCheckWorkListReactionVolume_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListReactionVolume_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListRotorType_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListRotorType_lbl", _resourceCulture);
            }
        }
        
        public static string RunCheckWorkListVolumeUnit_lbl {
            get {
                return ResourceManager.GetString("RunCheckWorkListVolumeUnit_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The run setup button captions use the RunSetup prefix rather than RunCheck. Code
        /// searching for keys by prefix has to allow for both groups.
        /// </summary>
        public static string RunSetupCancel_btn {
            get {
                return ResourceManager.GetString("RunSetupCancel_btn", _resourceCulture);
            }
        }
        
        public static string RunSetupPrintWorklist_btn {
            get {
                return ResourceManager.GetString("RunSetupPrintWorklist_btn", _resourceCulture);
            }
        }
        
        public static string RunSetupStartRun_btn {
            get {
                return ResourceManager.GetString("RunSetupStartRun_btn", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The scan barcode dialog texts, from the caption through the material number label, are
        /// fetched one key at a time. A dialog needing all of them triggers one lookup per property
        /// read.
        /// </summary>
        public static string ScanBarcodeDialog_Caption {
            get {
                return ResourceManager.GetString("ScanBarcodeDialog_Caption", _resourceCulture);
            }
        }
        
        public static string ScanBarcodeDialog_KitBarcode_lbl {
            get {
                return ResourceManager.GetString("ScanBarcodeDialog_KitBarcode_lbl", _resourceCulture);
            }
        }
        
        public static string ScanBarcodeDialog_KitExpirationDate_lbl {
            get {
                return ResourceManager.GetString("ScanBarcodeDialog_KitExpirationDate_lbl", _resourceCulture);
            }
        }
        
        public static string ScanBarcodeDialog_KitLotNumber_lbl {
            get {
                return ResourceManager.GetString("ScanBarcodeDialog_KitLotNumber_lbl", _resourceCulture);
            }
        }
        
        public static string ScanBarcodeDialog_MaterialNumber_lbl {
            get {
                return ResourceManager.GetString("ScanBarcodeDialog_MaterialNumber_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Column header and tooltip texts for the sample ID selection table start here. Each
        /// tooltip has its own key, separate from the header it belongs to.
        /// </summary>
        public static string SelectSampleIDs_ColumnHeader_AssayControlSets_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_ColumnHeader_AssayControlSets_lbl", _resourceCulture);
            }
        }
        
        public static string SelectSampleIDs_ColumnHeader_Position_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_ColumnHeader_Position_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Separate from SelectSampleIDs_ColumnHeader_Position_lbl, so the short header and the
        /// longer tooltip text can differ.
        /// </summary>
        public static string SelectSampleIDs_ColumnHeader_Position_Tooltip_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_ColumnHeader_Position_Tooltip_lbl", _resourceCulture);
            }
        }
        
        public static string SelectSampleIDs_ColumnHeader_SampleID_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_ColumnHeader_SampleID_lbl", _resourceCulture);
            }
        }
        
        public static string SelectSampleIDs_ColumnHeader_Status_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_ColumnHeader_Status_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The tooltip key puts ColumnHeaderTooltip before the column name, while the position
        /// tooltip above puts Tooltip after it. Each literal must match its own entry exactly as
        /// written.
        /// </summary>
        public static string SelectSampleIDs_ColumnHeaderTooltip_Status_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_ColumnHeaderTooltip_Status_lbl", _resourceCulture);
            }
        }
        
        public static string SelectSampleIDs_EluateRackID_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_EluateRackID_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is used exactly as it stands. Like every other getter, it returns only the
        /// stored text and does not check any file.
        /// </summary>
        public static string SelectSampleIDs_TalriTroSPResultFile_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDs_TalriTroSPResultFile_lbl", _resourceCulture);
            }
        }
        
        public static string SelectSampleIDsHeader_lbl {
            get {
                return ResourceManager.GetString("SelectSampleIDsHeader_lbl", _resourceCulture);
            }
        }
        
        public static string SetupEnvironment_Header {
            get {
                return ResourceManager.GetString("SetupEnvironment_Header", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The setup environment error texts below are returned verbatim. If a stored text carries
        /// a placeholder, for example for a path or a worklist name, the caller must format it,
        /// because nothing here does.
        /// </summary>
        public static string SetupEnvironmentView_WorklistNotFound_lbl {
            get {
                return ResourceManager.GetString("SetupEnvironmentView_WorklistNotFound_lbl", _resourceCulture);
            }
        }
        
        public static string SetupEnvViewModel_Error_lbl {
            get {
                return ResourceManager.GetString("SetupEnvViewModel_Error_lbl", _resourceCulture);
            }
        }
        
        public static string SetupEnvViewModel_PathNotFound_lbl {
            get {
                return ResourceManager.GetString("SetupEnvViewModel_PathNotFound_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The four step marker labels are independent lookups. Their display order is set by
        /// whoever reads them, not by the order of these properties.
        /// </summary>
        public static string StepMarkerDisplayAssays_lbl {
            get {
                return ResourceManager.GetString("StepMarkerDisplayAssays_lbl", _resourceCulture);
            }
        }
        
        public static string StepMarkerDisplayKitInformation_lbl {
            get {
                return ResourceManager.GetString("StepMarkerDisplayKitInformation_lbl", _resourceCulture);
            }
        }
        
        public static string StepMarkerDisplayProperties_lbl {
            get {
                return ResourceManager.GetString("StepMarkerDisplayProperties_lbl", _resourceCulture);
            }
        }
        
        public static string StepMarkerDisplaySamples_lbl {
            get {
                return ResourceManager.GetString("StepMarkerDisplaySamples_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal is reproduced exactly as written. Correcting its spelling here alone
        /// would stop it from matching its resource entry.
        /// </summary>
        public static string WorklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl {
            get {
                return ResourceManager.GetString("WorklistAssays_AvailableAssyProfilesTable_VersionColumnHeader_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_ErrorsWarningsHeader_lbl {
            get {
                return ResourceManager.GetString("WorklistAssays_ErrorsWarningsHeader_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Duplicate, Edit and New each have their own headline key. A caller picks one of the
        /// three, so each mode's wording can be translated separately.
        /// </summary>
        public static string WorklistAssays_Headline_Duplicate {
            get {
                return ResourceManager.GetString("WorklistAssays_Headline_Duplicate", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_Headline_Edit {
            get {
                return ResourceManager.GetString("WorklistAssays_Headline_Edit", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_Headline_New {
            get {
                return ResourceManager.GetString("WorklistAssays_Headline_New", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl {
            get {
                return ResourceManager.GetString("WorklistAssays_ShowOnlyCompatibleAssayProfiles_chk_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_TestSamplePositions_lbl {
            get {
                return ResourceManager.GetString("WorklistAssays_TestSamplePositions_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The add and remove tooltips are separate keys from the button captions that follow them.
        /// </summary>
        public static string WorklistAssaysAddButton_Tooltip_lbl {
            get {
                return ResourceManager.GetString("WorklistAssaysAddButton_Tooltip_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The cancel, execute, reset, save and save-and-close captions are each fetched on every
        /// read. A view that binds to them sees updated text after the culture changes only if it
        /// reads them again.
        /// </summary>
        public static string WorklistAssaysCancel_btn {
            get {
                return ResourceManager.GetString("WorklistAssaysCancel_btn", _resourceCulture);
            }
        }
        
        public static string WorklistAssaysExecute_btn {
            get {
                return ResourceManager.GetString("WorklistAssaysExecute_btn", _resourceCulture);
            }
        }
        
        public static string WorklistAssaysRemoveButton_Tooltip_lbl {
            get {
                return ResourceManager.GetString("WorklistAssaysRemoveButton_Tooltip_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistAssaysReset_btn {
            get {
                return ResourceManager.GetString("WorklistAssaysReset_btn", _resourceCulture);
            }
        }
        
        public static string WorklistAssaysSave_btn {
            get {
                return ResourceManager.GetString("WorklistAssaysSave_btn", _resourceCulture);
            }
        }
        
        public static string WorklistAssaysSaveAndClose_btn {
            get {
                return ResourceManager.GetString("WorklistAssaysSaveAndClose_btn", _resourceCulture);
            }
        }
        
        public static string WorklistDialog_Caption {
            get {
                return ResourceManager.GetString("WorklistDialog_Caption", _resourceCulture);
            }
        }
        
        public static string WorklistExportSaveDialog_Headline_lbl {
            get {
                return ResourceManager.GetString("WorklistExportSaveDialog_Headline_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistImportExport_ExportProgressDialog_Header_lbl {
            get {
                return ResourceManager.GetString("WorklistImportExport_ExportProgressDialog_Header_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistImportExport_ImportProgressDialog_Header_lbl {
            get {
                return ResourceManager.GetString("WorklistImportExport_ImportProgressDialog_Header_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The three filter texts are returned as stored. Whatever syntax the consuming dialog
        /// expects must already be in the resource value, because the getter neither parses nor
        /// checks it.
        /// </summary>
        public static string WorklistImportExport_IWL_Filter {
            get {
                return ResourceManager.GetString("WorklistImportExport_IWL_Filter", _resourceCulture);
            }
        }
        
        public static string WorklistImportExport_LimsImportProgressDialog_Header_lbl {
            get {
                return ResourceManager.GetString("WorklistImportExport_LimsImportProgressDialog_Header_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is in lowercase, unlike the IWL and XML filter keys around it. The literal has
        /// to match the resource entry exactly as written.
        /// </summary>
        public static string WorklistImportExport_lwl_Filter {
            get {
                return ResourceManager.GetString("WorklistImportExport_lwl_Filter", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Each import or export progress dialog header has its own key, so the headers can be
        /// worded differently for each source.
        /// </summary>
        public static string WorklistImportExport_TalriTroImportProgressDialog_Header_lbl {
            get {
                return ResourceManager.GetString("WorklistImportExport_TalriTroImportProgressDialog_Header_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistImportExport_XML_Filter {
            get {
                return ResourceManager.GetString("WorklistImportExport_XML_Filter", _resourceCulture);
            }
        }
        
        public static string WorklistImportOpenDialog_Headline_lbl {
            get {
                return ResourceManager.GetString("WorklistImportOpenDialog_Headline_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The same three headline modes appear as for the assays step, under the kit information
        /// prefix. They are separate entries, not shared with WorklistAssays.
        /// </summary>
        public static string WorklistKitInformation_Headline_Duplicate {
            get {
                return ResourceManager.GetString("WorklistKitInformation_Headline_Duplicate", _resourceCulture);
            }
        }
        
        public static string WorklistKitInformation_Headline_Edit {
            get {
                return ResourceManager.GetString("WorklistKitInformation_Headline_Edit", _resourceCulture);
            }
        }
        
        public static string WorklistKitInformation_Headline_New {
            get {
                return ResourceManager.GetString("WorklistKitInformation_Headline_New", _resourceCulture);
            }
        }
        
        public static string WorklistLimsImportOpenDialog_Headline_lbl {
            get {
                return ResourceManager.GetString("WorklistLimsImportOpenDialog_Headline_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The two lock captions use separate keys: one for a lock that was lost and one for a lock
        /// that was never acquired. The key prefix is used exactly as written.
        /// </summary>
        public static string WorklistlView_LockLostCaption_lbl {
            get {
                return ResourceManager.GetString("WorklistlView_LockLostCaption_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistlView_LockNotAcquiredCaption_lbl {
            get {
                return ResourceManager.GetString("WorklistlView_LockNotAcquiredCaption_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// These are the properties headlines for the New, Edit and Duplicate modes, looked up
        /// independently in the same way as the other step headline groups.
        /// </summary>
        public static string WorklistProperties_Headline_Duplicate {
            get {
                return ResourceManager.GetString("WorklistProperties_Headline_Duplicate", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_Headline_Edit {
            get {
                return ResourceManager.GetString("WorklistProperties_Headline_Edit", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_Headline_New {
            get {
                return ResourceManager.GetString("WorklistProperties_Headline_New", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The key for the modified date label is reproduced exactly as it appears. Changing its
        /// spelling here alone would break the match with the resource entry.
        /// </summary>
        public static string WorklistProperties_WorklistDateCreated_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistDateCreated_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistDateLastUsed_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistDateLastUsed_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistDateModiefied_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistDateModiefied_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The flag headline and the Editable and ReadyExecuted flag labels come from three
        /// separate entries. A view that puts them together combines them itself.
        /// </summary>
        public static string WorklistProperties_WorklistFlags_Editable_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistFlags_Editable_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistFlags_Headline_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistFlags_Headline_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistFlags_ReadyExecuted_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistFlags_ReadyExecuted_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistName_lbl {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistName_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Short text fragments are returned as stored, with no trimming. Any dot, underscore or
        /// surrounding space in the resource value reaches the caller exactly as stored.
        /// </summary>
        public static string WorklistReportPdfExtn_lbl {
            get {
                return ResourceManager.GetString("WorklistReportPdfExtn_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistReportUnderScore_lbl {
            get {
                return ResourceManager.GetString("WorklistReportUnderScore_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Plain, Invalid, Unclear and Valid caption variants each have their own key. The variant
        /// is chosen by the caller; none of these getters looks at any sample state.
        /// </summary>
        public static string WorklistSamples_Caption_Invalid_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_Caption_Invalid_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_Caption_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_Caption_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_Caption_Unclear_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_Caption_Unclear_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_Caption_Valid_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_Caption_Valid_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The column header keys for the samples table start here. The Position and Status headers
        /// each have a separately keyed tooltip, like the selection table above.
        /// </summary>
        public static string WorklistSamples_ColumnHeader_Assays_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Assays_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Comment_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Comment_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Position_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Position_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Position_Tooltip_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Position_Tooltip_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_SampleID_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_SampleID_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Status_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Status_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Style_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Style_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Targets_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Targets_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeader_Type_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeader_Type_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ColumnHeaderTooltip_Status_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ColumnHeaderTooltip_Status_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Each context menu entry is a separate lookup, so menu text can be translated entry by
        /// entry. A caller that builds the menu reads each property once per item.
        /// </summary>
        public static string WorklistSamples_ContextMenu_AssignIds_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_AssignIds_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_Cancel_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_Cancel_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_Color_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_Color_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_Copy_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_Copy_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_LineStyle_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_LineStyle_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_Paste_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_Paste_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_Replicate_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_Replicate_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ContextMenu_Unique_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ContextMenu_Unique_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// Besides New, Edit and Duplicate, the samples step has an Execute headline key, making
        /// four variants for this prefix.
        /// </summary>
        public static string WorklistSamples_Headline_Duplicate {
            get {
                return ResourceManager.GetString("WorklistSamples_Headline_Duplicate", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_Headline_Edit {
            get {
                return ResourceManager.GetString("WorklistSamples_Headline_Edit", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_Headline_Execute {
            get {
                return ResourceManager.GetString("WorklistSamples_Headline_Execute", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_Headline_New {
            get {
                return ResourceManager.GetString("WorklistSamples_Headline_New", _resourceCulture);
            }
        }
        
        /// <summary>
        /// The button caption, open dialog headline and progress dialog header for importing sample
        /// IDs are three separate entries. Each shows only text and starts no import.
        /// </summary>
        public static string WorklistSamples_ImportSampleIdButton_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ImportSampleIdButton_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_ImportSampleIdProgressDialog_Header_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_ImportSampleIdProgressDialog_Header_lbl", _resourceCulture);
            }
        }
        
        public static string WorklistSamples_PrintSampleListButton_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_PrintSampleListButton_lbl", _resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last lookup in the class. Like every other getter, it returns
        /// ResourceManager's result for its key and culture without any further processing.
        /// </summary>
        public static string WorklistSamples_Table_Headline_lbl {
            get {
                return ResourceManager.GetString("WorklistSamples_Table_Headline_lbl", _resourceCulture);
            }
        }
    }
}
