/*
 * Exposes localization keys for the worklist selection step and the worklist view as static
 * read-only properties on the nested MessageKeys class. Each getter returns a member held
 * elsewhere in these partial classes; it computes nothing, looks nothing up and changes nothing,
 * so the key values themselves are set outside this part. Callers read a property and pass the
 * MessageKey to whatever resolves the translated text. No call order is needed, because the
 * getters share no state beyond the members they return.
 */
namespace Ident.Setup.Resources
{
    public partial class Labels
    {
        /// <summary>
        /// Das Set von MessageKeys zur Unterstützung der Inellisense-Eingabe.
        /// </summary>
        public partial class MessageKeys
        {
            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionDataGridReactionVolumeColumnHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionDataGridReactionVolumeColumnHeader_lbl
            {
                // Only a getter is declared, so code outside cannot replace this key through the
                // property; an assignment to it fails to compile.
                get
                {
                    // The returned member must be static or constant, because a static getter has
                    // no instance to read from; it may live in MessageKeys or in the enclosing
                    // Labels, whose static members a nested class reaches without qualification.
                    return worklistSelectionDataGridReactionVolumeColumnHeader_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionDataGridRotorTypeColumnHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionDataGridRotorTypeColumnHeader_lbl
            {
                // The getter caches nothing, so each read returns whatever the backing member
                // holds at that moment.
                get
                {
                    // The compiler binds this return to the backing member by name alone, so
                    // renaming that member means editing this line as well.
                    return worklistSelectionDataGridRotorTypeColumnHeader_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionDataGridSamplesColumnHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionDataGridSamplesColumnHeader_lbl
            {
                // This column header key and the two above it follow one shape: a get-only static
                // property whose getter returns a same-named member with a lower-case first
                // letter.
                get
                {
                    return worklistSelectionDataGridSamplesColumnHeader_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_NoSourceTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_NoSourceTooltip_lbl
            {
                // The global:: prefix on the property types makes the compiler resolve the
                // Ralsatra namespace from the root, so a same-named namespace or type under
                // Ident.Setup cannot capture the name.
                get
                {
                    // The getter adds no null or validity check, so the value held by the backing
                    // member reaches the caller unchanged.
                    return worklistSelectionImport_NoSourceTooltip_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceIdent".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceIdent_lbl
            {
                // Property names end in _lbl while the key quoted in the summary does not, so the
                // property name is not the key string; the key is whatever the backing member
                // contains.
                get
                {
                    // The import keys come in pairs, a label and a matching Tooltip key for each
                    // source, plus a single NoSourceTooltip key without a label partner.
                    return worklistSelectionImport_SourceIdent_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceIdentTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceIdentTooltip_lbl
            {
                get
                {
                    return worklistSelectionImport_SourceIdentTooltip_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceLims".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceLims_lbl
            {
                // This label key has its Tooltip partner directly below, following the same
                // pattern as the Ident and TalriTro entries.
                get
                {
                    return worklistSelectionImport_SourceLims_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceLimsTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceLimsTooltip_lbl
            {
                get
                {
                    return worklistSelectionImport_SourceLimsTooltip_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceTalriTro".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceTalriTro_lbl
            {
                get
                {
                    // The TalriTro label and its Tooltip are the last source pair; the combo box
                    // label that follows stands alone.
                    return worklistSelectionImport_SourceTalriTro_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceTalriTroTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceTalriTroTooltip_lbl
            {
                get
                {
                    return worklistSelectionImport_SourceTalriTroTooltip_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImportComboBoxLabel".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImportComboBoxLabel_lbl
            {
                get
                {
                    // The combo box label key belongs to the import section, although it is
                    // declared after all the source keys.
                    return worklistSelectionImportComboBoxLabel_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionStep_DeleteConfirmation".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionStep_DeleteConfirmation_lbl
            {
                get
                {
                    // The delete confirmation is a single key, while the remove confirmation below
                    // is split into separate Header and Text keys, so a caller needs both to fill
                    // a header and a body.
                    return worklistSelectionStep_DeleteConfirmation_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionStep_RemoveConfirmation_Header".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionStep_RemoveConfirmation_Header_lbl
            {
                get
                {
                    return worklistSelectionStep_RemoveConfirmation_Header_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionStep_RemoveConfirmation_Text".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionStep_RemoveConfirmation_Text_lbl
            {
                get
                {
                    // Together with the Header key above, this completes the two keys for the
                    // remove confirmation.
                    return worklistSelectionStep_RemoveConfirmation_Text_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionTableHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionTableHeader_lbl
            {
                get
                {
                    return worklistSelectionTableHeader_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionWorklistFilterUnusedWorklists_chk".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl
            {
                get
                {
                    // The summary's quoted key ends in _chk, and the property name appends _lbl
                    // after it, giving a name ending in _chk_lbl.
                    return worklistSelectionWorklistFilterUnusedWorklists_chk_lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ButtonEnterAssayRackID_btn".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ButtonEnterAssayRackID_btn
            {
                // From here on the properties carry no extra _lbl suffix; each name matches the
                // key quoted in its summary, including endings such as _btn and _Lbl.
                get
                {
                    return worklistView_ButtonEnterAssayRackID_btn;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl
            {
                get
                {
                    // The button key above and this tooltip key form a pair, the same pattern the
                    // import sources use.
                    return worklistView_ButtonEnterAssayRackID_Tooltip_Lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl
            {
                get
                {
                    // The four ScanOrEnterAssayRackIdDialog keys (AssayRackId, Cancel, Header and
                    // Ok) share one name prefix.
                    return worklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl
            {
                get
                {
                    return worklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl
            {
                get
                {
                    return worklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl
            {
                get
                {
                    // As with every getter here, reading Ok has no side effect, so a view can read
                    // it as often as it needs.
                    return worklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_Worklist_NotFound".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_Worklist_NotFound
            {
                // This key stands apart from the dialog group; like all the others it is only
                // returned, not formatted, so filling in any placeholders is left to the caller.
                get
                {
                    return worklistView_Worklist_NotFound;
                }
            }
        }
    }
}
