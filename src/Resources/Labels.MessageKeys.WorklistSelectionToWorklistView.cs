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
                get
                {
                    return OBPHAJOFLFPMLLCABOEOAHEAOOFPGMIOKBBO;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionDataGridRotorTypeColumnHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionDataGridRotorTypeColumnHeader_lbl
            {
                get
                {
                    return PIAJDPMKHICBFNNNLBPIOJCIILIMNDKEJCOJ;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionDataGridSamplesColumnHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionDataGridSamplesColumnHeader_lbl
            {
                get
                {
                    return KJMGBJFDNDEINAJOPLMHCCAAFMCBJBDAHLOI;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_NoSourceTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_NoSourceTooltip_lbl
            {
                get
                {
                    return JBCFKLGHKNEACGKBPMDPFOFHMBBOIILMHLED;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceIdent".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceIdent_lbl
            {
                get
                {
                    return IFOGFEDGDDIBONEBBAIMEJFLMJIMDPFNMLAN;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceIdentTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceIdentTooltip_lbl
            {
                get
                {
                    return FBFFHPLAEDMICFNINPGKIGPFIALJAHCGPJEE;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceLims".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceLims_lbl
            {
                get
                {
                    return NIHCPEJFEDFDEEGKOGJLAMCJEMMHLDGMJGEB;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceLimsTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceLimsTooltip_lbl
            {
                get
                {
                    return BLEBJPLBBPLOPEGAFFKAIOBOJBOOAENNHIHO;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceTalriTro".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceTalriTro_lbl
            {
                get
                {
                    return HEIIJBDFJNDMHJNNLDAAMGKAAPDJPNHNMCMD;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImport_SourceTalriTroTooltip".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImport_SourceTalriTroTooltip_lbl
            {
                get
                {
                    return DCCOOMBPEBEJKLNFEKGIBNKJDNHGODKIANJG;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionImportComboBoxLabel".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionImportComboBoxLabel_lbl
            {
                get
                {
                    return HIEMGLNGDFHIDEDFPFEJEIMEPBPANEGAOHHB;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionStep_DeleteConfirmation".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionStep_DeleteConfirmation_lbl
            {
                get
                {
                    return APPCMJHGDEHBDOGMFJFCHIGJKLLAFJJDBFOH;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionStep_RemoveConfirmation_Header".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionStep_RemoveConfirmation_Header_lbl
            {
                get
                {
                    return GEIBKDHLHCCBPMBFKNOHCMHLNHEBIMOBDHEG;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionStep_RemoveConfirmation_Text".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionStep_RemoveConfirmation_Text_lbl
            {
                get
                {
                    return KCCLFBGIJDNHALAAOCBDAKLDMBFHJOEMCHPI;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionTableHeader".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionTableHeader_lbl
            {
                get
                {
                    return DHFLINNNININLBLJMNEKNLNPDAELOMOIGMHO;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistSelectionWorklistFilterUnusedWorklists_chk".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSelectionWorklistFilterUnusedWorklists_chk_lbl
            {
                get
                {
                    return NOLMMHIKPKJAHKMIGGAFDCOBGCKPDDNGNDEE;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ButtonEnterAssayRackID_btn".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ButtonEnterAssayRackID_btn
            {
                get
                {
                    return JPJFDGMJAPKMGLADCPJEJKLIKFIGCPJBGPLD;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ButtonEnterAssayRackID_Tooltip_Lbl
            {
                get
                {
                    return EOLPOKHGDNFNNBKNCOJEAAIKMAGGDHOGKEJF;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_AssayRackId_Lbl
            {
                get
                {
                    return AEJCHAEJFCHJEKDPMPALPHJLNDLJDEGICCOE;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_Cancel_Lbl
            {
                get
                {
                    return HINDCNNIOLMHKNBCDGHDOHJGAFEHCHCMHDJN;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_Header_Lbl
            {
                get
                {
                    return GGIFFFONGMMBEJLBLIPFLINKFMFKMNPHMGCK;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_ScanOrEnterAssayRackIdDialog_Ok_Lbl
            {
                get
                {
                    return GBAGKFJKEANJEBGAILINICGACIECNPMAFKIJ;
                }
            }

            /// <summary>
            /// Return-Wert für den Ressourcenschlüssel "WorklistView_Worklist_NotFound".
            /// </summary>
            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistView_Worklist_NotFound
            {
                get
                {
                    return ODBNBJHIBEONHDINBOMOONLABFHPNNGCFNIF;
                }
            }
        }
    }
}
