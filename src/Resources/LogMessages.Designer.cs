namespace Ident.Setup.Resources {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.6.0.0")]
    public class LogMessages {
        private static global::System.Resources.ResourceManager _resourceManager;
        private static object _internalSyncObject;
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public LogMessages() {
        }
        
        public static object InternalSyncObject {
            get {
                if ((_internalSyncObject == null)) {
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, new object(), null);
                }
                return _internalSyncObject;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resourceManager, null)) {
                    lock(InternalSyncObject) {
                        if (object.ReferenceEquals(_resourceManager, null)) {
                            global::System.Resources.ResourceManager temp =
                                new global::System.Resources.ResourceManager(
                                     typeof(LogMessages).FullName,
                                     typeof(LogMessages).Assembly);
                            global::System.Threading.Interlocked.Exchange(ref _resourceManager, temp);
                        }
                    }
                }
                return _resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        
        public static string AutoImportErrorInfoViewModel_SelectedError {
            get {
                return ResourceManager.GetString("AutoImportErrorInfoViewModel_SelectedError", _resourceCulture);
            }
        }
        
        public static string AutoImportErrorInfoViewModel_SelectedError_adt {
            get {
                return ResourceManager.GetString("AutoImportErrorInfoViewModel_SelectedError_adt", _resourceCulture);
            }
        }
        
        public static string AutoImportTalritroService_ServiceCheckingFolders_log {
            get {
                return ResourceManager.GetString("AutoImportTalritroService_ServiceCheckingFolders_log", _resourceCulture);
            }
        }
        
        public static string AutoImportTalritroService_TimeSaved {
            get {
                return ResourceManager.GetString("AutoImportTalritroService_TimeSaved", _resourceCulture);
            }
        }
        
        public static string Licensefile_Expired_Invalid_NotExist {
            get {
                return ResourceManager.GetString("Licensefile_Expired_Invalid_NotExist", _resourceCulture);
            }
        }
        
        public static string RunCheckView_CyclerLoadingConfirmed {
            get {
                return ResourceManager.GetString("RunCheckView_CyclerLoadingConfirmed", _resourceCulture);
            }
        }
        
        public static string RunCheckView_CyclerLoadingRevoked {
            get {
                return ResourceManager.GetString("RunCheckView_CyclerLoadingRevoked", _resourceCulture);
            }
        }
        
        public static string RunCheckView_StateChangeNotActivatedCycler {
            get {
                return ResourceManager.GetString("RunCheckView_StateChangeNotActivatedCycler", _resourceCulture);
            }
        }
        
        public static string RunCheckView_StateChangeOfConfirmedCycler {
            get {
                return ResourceManager.GetString("RunCheckView_StateChangeOfConfirmedCycler", _resourceCulture);
            }
        }
        
        public static string RunCheckViewModel_RunCouldNotBeStarted_adt {
            get {
                return ResourceManager.GetString("RunCheckViewModel_RunCouldNotBeStarted_adt", _resourceCulture);
            }
        }
        
        public static string SetupRunController_WorklistDeleteAuditTrailMessage {
            get {
                return ResourceManager.GetString("SetupRunController_WorklistDeleteAuditTrailMessage", _resourceCulture);
            }
        }
        
        public static string SetupRunController_WorklistModifyAuditTrailMessage {
            get {
                return ResourceManager.GetString("SetupRunController_WorklistModifyAuditTrailMessage", _resourceCulture);
            }
        }
        
        public static string WokrlistEditorController_WorklistRenamed_adt {
            get {
                return ResourceManager.GetString("WokrlistEditorController_WorklistRenamed_adt", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_NoReactionVolumeSelected_val {
            get {
                return ResourceManager.GetString("WorklistAssays_NoReactionVolumeSelected_val", _resourceCulture);
            }
        }
        
        public static string WorklistAssays_NoRotorSelected_val {
            get {
                return ResourceManager.GetString("WorklistAssays_NoRotorSelected_val", _resourceCulture);
            }
        }
        
        public static string WorklistEditorController_WorklistCreated_adt {
            get {
                return ResourceManager.GetString("WorklistEditorController_WorklistCreated_adt", _resourceCulture);
            }
        }
        
        public static string WorklistEditorController_WorklistDuplicated_adt {
            get {
                return ResourceManager.GetString("WorklistEditorController_WorklistDuplicated_adt", _resourceCulture);
            }
        }
        
        public static string WorklistEditorController_WorklistUpdated_adt {
            get {
                return ResourceManager.GetString("WorklistEditorController_WorklistUpdated_adt", _resourceCulture);
            }
        }
        
        public static string WorklistEditorController_WorklistValidationViolation {
            get {
                return ResourceManager.GetString("WorklistEditorController_WorklistValidationViolation", _resourceCulture);
            }
        }
        
        public static string WorklistImported_adt {
            get {
                return ResourceManager.GetString("WorklistImported_adt", _resourceCulture);
            }
        }
        
        public static string WorklistOverwritten_adt {
            get {
                return ResourceManager.GetString("WorklistOverwritten_adt", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistNameValidation_Empty {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistNameValidation_Empty", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistNameValidation_OnlySpaceCharacters {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistNameValidation_OnlySpaceCharacters", _resourceCulture);
            }
        }
        
        public static string WorklistProperties_WorklistNameValidation_TooLong {
            get {
                return ResourceManager.GetString("WorklistProperties_WorklistNameValidation_TooLong", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page1_Duplicate {
            get {
                return ResourceManager.GetString("WorklistSetup_Page1_Duplicate", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page1_Execute {
            get {
                return ResourceManager.GetString("WorklistSetup_Page1_Execute", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page1_Export {
            get {
                return ResourceManager.GetString("WorklistSetup_Page1_Export", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page1_Import {
            get {
                return ResourceManager.GetString("WorklistSetup_Page1_Import", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page1_NewWorklist {
            get {
                return ResourceManager.GetString("WorklistSetup_Page1_NewWorklist", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page1_Remove {
            get {
                return ResourceManager.GetString("WorklistSetup_Page1_Remove", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_Cancel {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_Cancel", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_Execute {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_Execute", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_Export {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_Export", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_Print {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_Print", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_Reset {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_Reset", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_Save {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_Save", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page2_SaveClose {
            get {
                return ResourceManager.GetString("WorklistSetup_Page2_SaveClose", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page3_Cancel {
            get {
                return ResourceManager.GetString("WorklistSetup_Page3_Cancel", _resourceCulture);
            }
        }
        
        public static string WorklistSetup_Page3_Execute {
            get {
                return ResourceManager.GetString("WorklistSetup_Page3_Execute", _resourceCulture);
            }
        }
        
        public static string WorklistViewModel_WorklistDeleted_adt {
            get {
                return ResourceManager.GetString("WorklistViewModel_WorklistDeleted_adt", _resourceCulture);
            }
        }
        
        public class ResourceNames {
            
            public const string AutoImportErrorInfoViewModel_SelectedError = "AutoImportErrorInfoViewModel_SelectedError";
            
            public const string AutoImportErrorInfoViewModel_SelectedError_adt = "AutoImportErrorInfoViewModel_SelectedError_adt";
            
            public const string AutoImportTalritroService_ServiceCheckingFolders_log = "AutoImportTalritroService_ServiceCheckingFolders_log";
            
            public const string AutoImportTalritroService_TimeSaved = "AutoImportTalritroService_TimeSaved";
            
            public const string Licensefile_Expired_Invalid_NotExist = "Licensefile_Expired_Invalid_NotExist";
            
            public const string RunCheckView_CyclerLoadingConfirmed = "RunCheckView_CyclerLoadingConfirmed";
            
            public const string RunCheckView_CyclerLoadingRevoked = "RunCheckView_CyclerLoadingRevoked";
            
            public const string RunCheckView_StateChangeNotActivatedCycler = "RunCheckView_StateChangeNotActivatedCycler";
            
            public const string RunCheckView_StateChangeOfConfirmedCycler = "RunCheckView_StateChangeOfConfirmedCycler";
            
            public const string RunCheckViewModel_RunCouldNotBeStarted_adt = "RunCheckViewModel_RunCouldNotBeStarted_adt";
            
            public const string SetupRunController_WorklistDeleteAuditTrailMessage = "SetupRunController_WorklistDeleteAuditTrailMessage";
            
            public const string SetupRunController_WorklistModifyAuditTrailMessage = "SetupRunController_WorklistModifyAuditTrailMessage";
            
            public const string WokrlistEditorController_WorklistRenamed_adt = "WokrlistEditorController_WorklistRenamed_adt";
            
            public const string WorklistAssays_NoReactionVolumeSelected_val = "WorklistAssays_NoReactionVolumeSelected_val";
            
            public const string WorklistAssays_NoRotorSelected_val = "WorklistAssays_NoRotorSelected_val";
            
            public const string WorklistEditorController_WorklistCreated_adt = "WorklistEditorController_WorklistCreated_adt";
            
            public const string WorklistEditorController_WorklistDuplicated_adt = "WorklistEditorController_WorklistDuplicated_adt";
            
            public const string WorklistEditorController_WorklistUpdated_adt = "WorklistEditorController_WorklistUpdated_adt";
            
            public const string WorklistEditorController_WorklistValidationViolation = "WorklistEditorController_WorklistValidationViolation";
            
            public const string WorklistImported_adt = "WorklistImported_adt";
            
            public const string WorklistOverwritten_adt = "WorklistOverwritten_adt";
            
            public const string WorklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted = "WorklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted";
            
            public const string WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase = "WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase";
            
            public const string WorklistProperties_WorklistNameValidation_Empty = "WorklistProperties_WorklistNameValidation_Empty";
            
            public const string WorklistProperties_WorklistNameValidation_OnlySpaceCharacters = "WorklistProperties_WorklistNameValidation_OnlySpaceCharacters";
            
            public const string WorklistProperties_WorklistNameValidation_TooLong = "WorklistProperties_WorklistNameValidation_TooLong";
            
            public const string WorklistSetup_Page1_Duplicate = "WorklistSetup_Page1_Duplicate";
            
            public const string WorklistSetup_Page1_Execute = "WorklistSetup_Page1_Execute";
            
            public const string WorklistSetup_Page1_Export = "WorklistSetup_Page1_Export";
            
            public const string WorklistSetup_Page1_Import = "WorklistSetup_Page1_Import";
            
            public const string WorklistSetup_Page1_NewWorklist = "WorklistSetup_Page1_NewWorklist";
            
            public const string WorklistSetup_Page1_Remove = "WorklistSetup_Page1_Remove";
            
            public const string WorklistSetup_Page2_Cancel = "WorklistSetup_Page2_Cancel";
            
            public const string WorklistSetup_Page2_Execute = "WorklistSetup_Page2_Execute";
            
            public const string WorklistSetup_Page2_Export = "WorklistSetup_Page2_Export";
            
            public const string WorklistSetup_Page2_Print = "WorklistSetup_Page2_Print";
            
            public const string WorklistSetup_Page2_Reset = "WorklistSetup_Page2_Reset";
            
            public const string WorklistSetup_Page2_Save = "WorklistSetup_Page2_Save";
            
            public const string WorklistSetup_Page2_SaveClose = "WorklistSetup_Page2_SaveClose";
            
            public const string WorklistSetup_Page3_Cancel = "WorklistSetup_Page3_Cancel";
            
            public const string WorklistSetup_Page3_Execute = "WorklistSetup_Page3_Execute";
            
            public const string WorklistViewModel_WorklistDeleted_adt = "WorklistViewModel_WorklistDeleted_adt";

            public ResourceNames() {
            }
        }

        public class MessageKeys {
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _autoImportErrorInfoViewModel_SelectedError;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _autoImportErrorInfoViewModel_SelectedError_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _autoImportTalritroService_ServiceCheckingFolders_log;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _autoImportTalritroService_TimeSaved;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _licensefile_Expired_Invalid_NotExist;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _runCheckView_CyclerLoadingConfirmed;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _runCheckView_CyclerLoadingRevoked;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _runCheckView_StateChangeNotActivatedCycler;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _runCheckView_StateChangeOfConfirmedCycler;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _runCheckViewModel_RunCouldNotBeStarted_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _setupRunController_WorklistDeleteAuditTrailMessage;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _setupRunController_WorklistModifyAuditTrailMessage;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _wokrlistEditorController_WorklistRenamed_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistAssays_NoReactionVolumeSelected_val;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistAssays_NoRotorSelected_val;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistEditorController_WorklistCreated_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistEditorController_WorklistDuplicated_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistEditorController_WorklistUpdated_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistEditorController_WorklistValidationViolation;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistImported_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistOverwritten_adt;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistProperties_WorklistNameValidation_AlreadyExistsInDatabase;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistProperties_WorklistNameValidation_Empty;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistProperties_WorklistNameValidation_OnlySpaceCharacters;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistProperties_WorklistNameValidation_TooLong;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page1_Duplicate;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page1_Execute;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page1_Export;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page1_Import;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page1_NewWorklist;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page1_Remove;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_Cancel;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_Execute;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_Export;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_Print;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_Reset;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_Save;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page2_SaveClose;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page3_Cancel;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistSetup_Page3_Execute;
            private static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey _worklistViewModel_WorklistDeleted_adt;

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoViewModel_SelectedError {
                get {
                    return _autoImportErrorInfoViewModel_SelectedError;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportErrorInfoViewModel_SelectedError_adt {
                get {
                    return _autoImportErrorInfoViewModel_SelectedError_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportTalritroService_ServiceCheckingFolders_log {
                get {
                    return _autoImportTalritroService_ServiceCheckingFolders_log;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey AutoImportTalritroService_TimeSaved {
                get {
                    return _autoImportTalritroService_TimeSaved;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey Licensefile_Expired_Invalid_NotExist {
                get {
                    return _licensefile_Expired_Invalid_NotExist;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckView_CyclerLoadingConfirmed {
                get {
                    return _runCheckView_CyclerLoadingConfirmed;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckView_CyclerLoadingRevoked {
                get {
                    return _runCheckView_CyclerLoadingRevoked;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckView_StateChangeNotActivatedCycler {
                get {
                    return _runCheckView_StateChangeNotActivatedCycler;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckView_StateChangeOfConfirmedCycler {
                get {
                    return _runCheckView_StateChangeOfConfirmedCycler;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey RunCheckViewModel_RunCouldNotBeStarted_adt {
                get {
                    return _runCheckViewModel_RunCouldNotBeStarted_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey SetupRunController_WorklistDeleteAuditTrailMessage {
                get {
                    return _setupRunController_WorklistDeleteAuditTrailMessage;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey SetupRunController_WorklistModifyAuditTrailMessage {
                get {
                    return _setupRunController_WorklistModifyAuditTrailMessage;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WokrlistEditorController_WorklistRenamed_adt {
                get {
                    return _wokrlistEditorController_WorklistRenamed_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistAssays_NoReactionVolumeSelected_val {
                get {
                    return _worklistAssays_NoReactionVolumeSelected_val;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistAssays_NoRotorSelected_val {
                get {
                    return _worklistAssays_NoRotorSelected_val;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistEditorController_WorklistCreated_adt {
                get {
                    return _worklistEditorController_WorklistCreated_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistEditorController_WorklistDuplicated_adt {
                get {
                    return _worklistEditorController_WorklistDuplicated_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistEditorController_WorklistUpdated_adt {
                get {
                    return _worklistEditorController_WorklistUpdated_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistEditorController_WorklistValidationViolation {
                get {
                    return _worklistEditorController_WorklistValidationViolation;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistImported_adt {
                get {
                    return _worklistImported_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistOverwritten_adt {
                get {
                    return _worklistOverwritten_adt;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted {
                get {
                    return _worklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase {
                get {
                    return _worklistProperties_WorklistNameValidation_AlreadyExistsInDatabase;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistProperties_WorklistNameValidation_Empty {
                get {
                    return _worklistProperties_WorklistNameValidation_Empty;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistProperties_WorklistNameValidation_OnlySpaceCharacters {
                get {
                    return _worklistProperties_WorklistNameValidation_OnlySpaceCharacters;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistProperties_WorklistNameValidation_TooLong {
                get {
                    return _worklistProperties_WorklistNameValidation_TooLong;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page1_Duplicate {
                get {
                    return _worklistSetup_Page1_Duplicate;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page1_Execute {
                get {
                    return _worklistSetup_Page1_Execute;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page1_Export {
                get {
                    return _worklistSetup_Page1_Export;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page1_Import {
                get {
                    return _worklistSetup_Page1_Import;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page1_NewWorklist {
                get {
                    return _worklistSetup_Page1_NewWorklist;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page1_Remove {
                get {
                    return _worklistSetup_Page1_Remove;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_Cancel {
                get {
                    return _worklistSetup_Page2_Cancel;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_Execute {
                get {
                    return _worklistSetup_Page2_Execute;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_Export {
                get {
                    return _worklistSetup_Page2_Export;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_Print {
                get {
                    return _worklistSetup_Page2_Print;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_Reset {
                get {
                    return _worklistSetup_Page2_Reset;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_Save {
                get {
                    return _worklistSetup_Page2_Save;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page2_SaveClose {
                get {
                    return _worklistSetup_Page2_SaveClose;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page3_Cancel {
                get {
                    return _worklistSetup_Page3_Cancel;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistSetup_Page3_Execute {
                get {
                    return _worklistSetup_Page3_Execute;
                }
            }

            public static global::Ralsatra.ApplicationFramework.Internationalization.MessageKey WorklistViewModel_WorklistDeleted_adt {
                get {
                    return _worklistViewModel_WorklistDeleted_adt;
                }
            }

            public MessageKeys() {
            }

            static MessageKeys() {
                _autoImportErrorInfoViewModel_SelectedError = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "AutoImportErrorInfoViewModel_SelectedError", 460014);
                _autoImportErrorInfoViewModel_SelectedError_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "AutoImportErrorInfoViewModel_SelectedError_adt", 460015);
                _autoImportTalritroService_ServiceCheckingFolders_log = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "AutoImportTalritroService_ServiceCheckingFolders_log", 460039);
                _autoImportTalritroService_TimeSaved = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "AutoImportTalritroService_TimeSaved", 460040);
                _licensefile_Expired_Invalid_NotExist = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "Licensefile_Expired_Invalid_NotExist", 460041);
                _runCheckView_CyclerLoadingConfirmed = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "RunCheckView_CyclerLoadingConfirmed", 460000);
                _runCheckView_CyclerLoadingRevoked = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "RunCheckView_CyclerLoadingRevoked", 460001);
                _runCheckView_StateChangeNotActivatedCycler = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "RunCheckView_StateChangeNotActivatedCycler", 460002);
                _runCheckView_StateChangeOfConfirmedCycler = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "RunCheckView_StateChangeOfConfirmedCycler", 460003);
                _runCheckViewModel_RunCouldNotBeStarted_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "RunCheckViewModel_RunCouldNotBeStarted_adt", 460021);
                _setupRunController_WorklistDeleteAuditTrailMessage = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "SetupRunController_WorklistDeleteAuditTrailMessage", 460004);
                _setupRunController_WorklistModifyAuditTrailMessage = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "SetupRunController_WorklistModifyAuditTrailMessage", 460005);
                _wokrlistEditorController_WorklistRenamed_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WokrlistEditorController_WorklistRenamed_adt", 460017);
                _worklistAssays_NoReactionVolumeSelected_val = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistAssays_NoReactionVolumeSelected_val", 460013);
                _worklistAssays_NoRotorSelected_val = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistAssays_NoRotorSelected_val", 460006);
                _worklistEditorController_WorklistCreated_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistEditorController_WorklistCreated_adt", 460018);
                _worklistEditorController_WorklistDuplicated_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistEditorController_WorklistDuplicated_adt", 460020);
                _worklistEditorController_WorklistUpdated_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistEditorController_WorklistUpdated_adt", 460019);
                _worklistEditorController_WorklistValidationViolation = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistEditorController_WorklistValidationViolation", 460007);
                _worklistImported_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistImported_adt", 460037);
                _worklistOverwritten_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistOverwritten_adt", 460038);
                _worklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistProperties_WorklistIsEditableValidation_NotReadyToBeExecuted", 460008);
                _worklistProperties_WorklistNameValidation_AlreadyExistsInDatabase = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase", 460009);
                _worklistProperties_WorklistNameValidation_Empty = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistProperties_WorklistNameValidation_Empty", 460010);
                _worklistProperties_WorklistNameValidation_OnlySpaceCharacters = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistProperties_WorklistNameValidation_OnlySpaceCharacters", 460012);
                _worklistProperties_WorklistNameValidation_TooLong = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistProperties_WorklistNameValidation_TooLong", 460011);
                _worklistSetup_Page1_Duplicate = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page1_Duplicate", 460022);
                _worklistSetup_Page1_Execute = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page1_Execute", 460023);
                _worklistSetup_Page1_Export = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page1_Export", 460024);
                _worklistSetup_Page1_Import = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page1_Import", 460025);
                _worklistSetup_Page1_NewWorklist = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page1_NewWorklist", 460026);
                _worklistSetup_Page1_Remove = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page1_Remove", 460027);
                _worklistSetup_Page2_Cancel = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_Cancel", 460028);
                _worklistSetup_Page2_Execute = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_Execute", 460029);
                _worklistSetup_Page2_Export = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_Export", 460030);
                _worklistSetup_Page2_Print = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_Print", 460031);
                _worklistSetup_Page2_Reset = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_Reset", 460032);
                _worklistSetup_Page2_Save = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_Save", 460033);
                _worklistSetup_Page2_SaveClose = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page2_SaveClose", 460034);
                _worklistSetup_Page3_Cancel = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page3_Cancel", 460035);
                _worklistSetup_Page3_Execute = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistSetup_Page3_Execute", 460036);
                _worklistViewModel_WorklistDeleted_adt = new global::Ralsatra.ApplicationFramework.Internationalization.MessageKey(LogMessages.ResourceManager, "WorklistViewModel_WorklistDeleted_adt", 460016);
            }
        }
    }
}
