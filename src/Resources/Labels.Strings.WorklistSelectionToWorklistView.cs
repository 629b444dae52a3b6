/*
 * Exposes the localized texts for the worklist selection screen and the worklist view as static
 * read-only properties of the partial Labels class. Each getter asks the class's ResourceManager
 * for the entry whose key equals the property's own name, in the culture held by _resourceCulture.
 * Nothing is cached here: every read is a fresh lookup, so each value reflects the culture in
 * effect at that moment. The properties share no state besides the resource manager and that
 * culture field.
 */
namespace Ident.Setup.Resources
{
#pragma warning disable RECS0169 // Unused fields that are never assigned

    public partial class Labels
    {
        /// <summary>
        /// Because the key comes from nameof, renaming this property or any below also changes the
        /// resource key it looks up. The matching entry in the resource file must be renamed with
        /// it, or GetString returns null for it.
        /// </summary>
        public static string WorklistSelectionButtonDuplicateTooltip_lbl
        {
            // If _resourceCulture is null, GetString uses the current UI culture of the calling
            // thread. If the key is absent for that culture, it falls back through parent cultures
            // to the neutral resources before returning null.
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonDuplicateTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonEditTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonEditTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonErrorWarningTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonErrorWarningTooltip_lbl), _resourceCulture); }
        }

        /// <summary>
        /// This key and the next one differ only by the _Disabled segment, so each needs its own
        /// entry in the resources. Neither falls back to the other.
        /// </summary>
        public static string WorklistSelectionButtonExecuteTooltip_Disabled_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonExecuteTooltip_Disabled_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonExecuteTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonExecuteTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonExportTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonExportTooltip_lbl), _resourceCulture); }
        }

        /// <summary>
        /// The caption key (_btn) and the tooltip key (_lbl) for the import button are separate
        /// entries, and each is looked up on its own.
        /// </summary>
        public static string WorklistSelectionButtonImport_btn
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonImport_btn), _resourceCulture); }
        }

        public static string WorklistSelectionButtonImportTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonImportTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonNew_btn
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonNew_btn), _resourceCulture); }
        }

        /// <summary>
        /// Unlike its tooltip neighbours, this key ends in _btn rather than _lbl. The key is the
        /// property name exactly as written, so the resource entry must carry the same suffix.
        /// </summary>
        public static string WorklistSelectionButtonNewTooltip_btn
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonNewTooltip_btn), _resourceCulture); }
        }

        public static string WorklistSelectionButtonRefresh_btn
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonRefresh_btn), _resourceCulture); }
        }

        /// <summary>
        /// This key is spelled ToolTip with a capital T, unlike the other tooltip keys.
        /// ResourceManager matches names case-sensitively unless IgnoreCase is set, so the resource
        /// entry must use the same casing.
        /// </summary>
        public static string WorklistSelectionButtonRefreshToolTip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonRefreshToolTip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonRemoveTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonRemoveTooltip_lbl), _resourceCulture); }
        }

        /// <summary>
        /// The two validation-error keys share a prefix and differ only in their final segment. A
        /// missing entry for one yields null for that text alone.
        /// </summary>
        public static string WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl), _resourceCulture); }
        }

        /// <summary>
        /// The column header texts for the worklist data grid start here. A header read before a
        /// culture change keeps its old text wherever the caller stored it, because these getters
        /// only return the string and do not notify anyone.
        /// </summary>
        public static string WorklistSelectionDataGridActionsColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridActionsColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridAssaysColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridAssaysColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridAuthorColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridAuthorColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridCreationDateColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridCreationDateColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridExecuteColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridExecuteColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridLastUsedColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridLastUsedColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridNameColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridNameColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridReactionVolumeColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridReactionVolumeColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridRotorTypeColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridRotorTypeColumnHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionDataGridSamplesColumnHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionDataGridSamplesColumnHeader_lbl), _resourceCulture); }
        }

        /// <summary>
        /// The import-source keys follow. Each source has a label key and a matching Tooltip key,
        /// while the NoSource tooltip stands alone without a label partner.
        /// </summary>
        public static string WorklistSelectionImport_NoSourceTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_NoSourceTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImport_SourceIdent_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_SourceIdent_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImport_SourceIdentTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_SourceIdentTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImport_SourceLims_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_SourceLims_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImport_SourceLimsTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_SourceLimsTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImport_SourceTalriTro_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_SourceTalriTro_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImport_SourceTalriTroTooltip_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImport_SourceTalriTroTooltip_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionImportComboBoxLabel_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionImportComboBoxLabel_lbl), _resourceCulture); }
        }

        /// <summary>
        /// For confirmations, delete uses a single key, while remove splits its header and body
        /// text into two keys that are read separately.
        /// </summary>
        public static string WorklistSelectionStep_DeleteConfirmation_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionStep_DeleteConfirmation_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionStep_RemoveConfirmation_Header_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionStep_RemoveConfirmation_Header_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionStep_RemoveConfirmation_Text_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionStep_RemoveConfirmation_Text_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionTableHeader_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionTableHeader_lbl), _resourceCulture); }
        }

        public static string WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl), _resourceCulture); }
        }

        /// <summary>
        /// This key does not share the WorklistSelection prefix used above. Since its property name
        /// is the lookup key, it can move between partial files as long as the name stays
        /// unchanged.
        /// </summary>
        public static string WorklistSetup_Page1_WorklistManager_lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistSetup_Page1_WorklistManager_lbl), _resourceCulture); }
        }

        /// <summary>
        /// The worklist view keys begin here, and several of them end in a capital Lbl. That suffix
        /// is part of the key, so it must match the resource entry character for character.
        /// </summary>
        public static string WorklistView_ButtonEnterAssayRackID_btn
        {
            get { return ResourceManager.GetString(nameof(WorklistView_ButtonEnterAssayRackID_btn), _resourceCulture); }
        }

        public static string WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl), _resourceCulture); }
        }

        /// <summary>
        /// Four keys cover the scan-or-enter dialog: field label, Cancel, header and OK. They are
        /// independent lookups, so a missing entry leaves only that one text null.
        /// </summary>
        public static string WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl), _resourceCulture); }
        }

        public static string WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl), _resourceCulture); }
        }

        public static string WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl), _resourceCulture); }
        }

        public static string WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl
        {
            get { return ResourceManager.GetString(nameof(WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl), _resourceCulture); }
        }

        /// <summary>
        /// This is the only key in the file without a suffix. Like the others, it returns null
        /// rather than throwing when no resource set consulted contains the entry.
        /// </summary>
        public static string WorklistView_Worklist_NotFound
        {
            get { return ResourceManager.GetString(nameof(WorklistView_Worklist_NotFound), _resourceCulture); }
        }
    }
}
#pragma warning restore RECS0169 // Unused fields that are never assigned
