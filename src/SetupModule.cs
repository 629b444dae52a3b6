/*
 * Registers the setup module's pages, dialogs, controllers and services with the Unity container
 * when the module loader calls Initialize. Each page or dialog follows the same pattern: its view
 * model interface is mapped to the view model class, its view interface is mapped to the view
 * class, and then the two concrete classes are paired with InjectAssociatedViewType. Services are
 * registered either through the module's RegisterLoggableClass helper or through plain
 * RegisterType. A few services use ContainerControlledLifetimeManager, so the container shares a
 * single instance of each of them. Initialize ends by resolving the auto-import service and
 * starting its heartbeat, so that call has to stay after every registration.
 */
using Ident.Setup.Dialogs;
using Ident.Setup.Dialogs.AutoImportErrorInfoDialog;
using Ident.Setup.Dialogs.ErrorWarningInfoDialog;
using Ident.Setup.Dialogs.Page1WorklistManager;
using Ident.Setup.Dialogs.Page2ModifyWorklist;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation;
using Ident.Setup.Dialogs.Page3RunCheck;
using Ident.Setup.Dialogs.ScanAssayRackIdDialog;
using Ident.Setup.Dialogs.ScanKitBarcodeDialog;
using Ident.Setup.Services;
using Ident.Setup.Services.TalriTroSPImport;
using Ident.Setup.Services.WorklistImportExport;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Presentation.Utility;

namespace Ident.Setup
{
    #region using

    using System.Diagnostics.CodeAnalysis;
    using Ident.Infrastructure.BaseClasses;
    using Ident.Infrastructure.Environments;
    using Ident.Infrastructure.Interfaces;
    using Ident.Infrastructure.Interfaces.ReportGenerator;
    using Ident.Infrastructure.Services;
    using Ralsatra.ApplicationFramework.Presentation.Dialogs;

    #endregion

    /// <summary>
    /// Represents the setup module of Ident.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "MaMu: Module class according PRISM approach")]
    public class SetupModule : ModuleBase, IModule
    {
        #region constructors

        /// <inheritdoc />
        public SetupModule(IUnityContainer container)
            : base(container)
        {
            // The container is kept in this class's own field as well as being passed to the base
            // constructor, because Initialize performs every registration and the final resolve
            // through this field.
            this.container = container;
        }
        #endregion
        #region private_fields
        /// <summary>
        /// Set once in the constructor and never replaced, so Initialize always works with the same
        /// container the module was created with.
        /// </summary>
        private readonly IUnityContainer container;
        #endregion

        #region method_IModule_initialize

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "PeKo: Module initialization according PRISM approach")]
        public void Initialize()
        {
            // common
            this.container.RegisterType<ISetupEnvironmentViewModel, SetupEnvironmentViewModel>();
            this.container.RegisterType<ISetupEnvironmentView, SetupEnvironmentView>();
            // Pairs the concrete view model with its concrete view. The RegisterType calls above
            // map only the interfaces, so a new page needs all three lines.
            this.container.InjectAssociatedViewType<SetupEnvironmentViewModel, SetupEnvironmentView>();
            // Only the setup environment is given a preview view model here. It uses
            // DefaultEnvironmentPreviewViewModel rather than a preview class of its own.
            this.container.InjectAssociatedPreviewViewModelType<SetupEnvironmentViewModel, DefaultEnvironmentPreviewViewModel>();
            this.container.RegisterType<IWorklistViewModel, WorklistViewModel>();
            this.container.RegisterType<IWorklistView, WorklistView>();
            this.container.InjectAssociatedViewType<WorklistViewModel, WorklistView>();
            this.container.RegisterType<IManualWorklistViewModel, ManualWorklistViewModel>();
            this.container.RegisterType<IManualWorklistView, ManualWorklistView>();
            this.container.InjectAssociatedViewType<ManualWorklistViewModel, ManualWorklistView>();
            this.container.RegisterType<ICommonWorklistViewModel, CommonWorklistViewModel>();
            this.container.RegisterType<ICommonWorklistView, CommonWorklistView>();
            this.container.InjectAssociatedViewType<CommonWorklistViewModel, CommonWorklistView>();

            // create new & modify worklist
            this.container.RegisterType<IModifyWorklistWizardViewModel, ModifyWorklistWizardViewModel>();
            // The wizard and its four steps each follow the same three-line pattern: properties,
            // assays, samples with the sample-id picker, and kit information.
            this.container.RegisterType<IModifyWorklistWizardView, ModifyWorklistWizardView>();
            this.container.InjectAssociatedViewType<ModifyWorklistWizardViewModel, ModifyWorklistWizardView>();
            this.container.RegisterType<IWorklistPropertiesViewModel, WorklistPropertiesViewModel>();
            this.container.RegisterType<IWorklistPropertiesView, WorklistPropertiesView>();
            this.container.InjectAssociatedViewType<WorklistPropertiesViewModel, WorklistPropertiesView>();
            this.container.RegisterType<IAssaysViewModel, AssaysViewModel>();
            this.container.RegisterType<IAssaysView, AssaysView>();
            this.container.InjectAssociatedViewType<AssaysViewModel, AssaysView>();
            this.container.RegisterType<ISamplesViewModel, SamplesViewModel>();
            this.container.RegisterType<ISamplesView, SamplesView>();
            this.container.InjectAssociatedViewType<SamplesViewModel, SamplesView>();
            this.container.RegisterType<ISelectSampleIdsViewModel, SelectSampleIdsViewModel>();
            this.container.RegisterType<ISelectSampleIdsView, SelectSampleIdsView>();
            this.container.InjectAssociatedViewType<SelectSampleIdsViewModel, SelectSampleIdsView>();
            this.container.RegisterType<IAssayKitInformationTabViewModel, AssayKitInformationTabViewModel>();
            // The view interface here is IAssayKitInformationTabView, but the class mapped to it
            // and paired below is AssayKitInformationView. Any rename has to keep both lines in
            // step.
            this.container.RegisterType<IAssayKitInformationTabView, AssayKitInformationView>();
            this.container.InjectAssociatedViewType<AssayKitInformationTabViewModel, AssayKitInformationView>();
            this.container.RegisterType<IKitInformationViewModel, KitInformationViewModel>();
            this.container.RegisterType<IKitInformationView, KitInformationView>();
            this.container.InjectAssociatedViewType<KitInformationViewModel, KitInformationView>();

            // run check
            this.container.RegisterType<IRunCheckViewModel, RunCheckViewModel>();
            // The run-check page and the sample details view it uses are registered the same way
            // as the wizard steps.
            this.container.RegisterType<IRunCheckView, RunCheckView>();
            this.container.InjectAssociatedViewType<RunCheckViewModel, RunCheckView>();
            this.container.RegisterType<ISampleDetailsViewModel, SampleDetailsViewModel>();
            this.container.RegisterType<ISampleDetailsView, SampleDetailsView>();
            this.container.InjectAssociatedViewType<SampleDetailsViewModel, SampleDetailsView>();

            // other stuff
            this.RegisterLoggableClass<ISetupRunController, SetupRunController>();
            this.RegisterLoggableClass<IWorklistEditorController, WorklistEditorController>();
            this.RegisterLoggableClass<IAssayProfileCompatibilityService, AssayProfileCompatibilityService>();
            this.RegisterLoggableClass<IBarcodeValidationService, BarcodeValidationService>();
            this.container.RegisterType<IIdentWorklistImportService, IdentWorklistImportService>();
            this.RegisterLoggableClass<ITalriTroImportService, TalriTroImportService>();
            this.RegisterLoggableClass<ILimsImportService, LimsImportService>();
            this.RegisterLoggableClass<ITalriTroSPImportService, TalriTroSPImportService>();
            this.RegisterLoggableClass<ICommonWorklistService, CommonWorklistService>();
            this.container.RegisterType<IIdentWorklistExportService, IdentWorklistExportService>();
            this.RegisterLoggableClass<IGetWorklistReportPathService, GetWorklistReportPathService>();
            // With ContainerControlledLifetimeManager, every resolve of IWorklistLockingService
            // returns the same instance. Any state it holds is therefore shared by every view and
            // service that depends on it.
            this.container.RegisterType<IWorklistLockingService, WorklistLockingService>(new ContainerControlledLifetimeManager());
            // This uses the RegisterLoggableClass overload that accepts a lifetime manager, so the
            // compatibility check service is also a single shared instance.
            this.RegisterLoggableClass<IRunProfileCompatibilityCheckService, RunProfileCompatibilityCheckService>(new ContainerControlledLifetimeManager());
            this.container.RegisterType<IWorklistReportGenerationService, WorklistReportGenerationService>();
            this.container.RegisterType<IScanKitBarcodeViewModel, ScanKitBarcodeViewModel>();
            this.container.RegisterType<IScanKitBarcodeView, ScanKitBarcodeView>();
            this.container.InjectAssociatedViewType<ScanKitBarcodeViewModel, ScanKitBarcodeView>();
            this.container.RegisterType<IWorklistValidationService, WorklistValidationService>();
            this.container.RegisterType<ICommonWorklistService, CommonWorklistService>();
            // The auto-import service is registered as one shared instance because its heartbeat
            // is started on the instance resolved below. Any later resolve then gets that same
            // running instance rather than a fresh one without a heartbeat.
            this.container.RegisterType<IAutoImportTalriTroWorklistService, AutoImportTalriTroWorklistService>(new ContainerControlledLifetimeManager());
            this.container.RegisterType<IErrorWarningInfoViewModel, ErrorWarningInfoViewModel>();
            this.container.RegisterType<IErrorWarningInfoView, ErrorWarningInfoView>();
            this.container.InjectAssociatedViewType<ErrorWarningInfoViewModel, ErrorWarningInfoView>();
            this.container.RegisterType<IAutoImportErrorInfoViewModel, AutoImportErrorInfoViewModel>();
            this.container.RegisterType<IAutoImportErrorInfoView, AutoImportErrorInfoView>();
            this.container.InjectAssociatedViewType<AutoImportErrorInfoViewModel, AutoImportErrorInfoView>();
            // The scan-assay-rack-id dialog is the last view registered before the heartbeat
            // starts.
            this.container.RegisterType<IScanAssayRackIdViewModel, ScanAssayRackIdViewModel>();
            this.container.RegisterType<IScanAssayRackIdView, ScanAssayRackIdView>();
            this.container.InjectAssociatedViewType<ScanAssayRackIdViewModel, ScanAssayRackIdView>();
            // Resolving here builds the auto-import service together with its dependencies, so
            // this line must stay last. If it ran earlier, a dependency whose interface had not
            // yet been mapped could not be resolved by Unity, and Initialize would throw.
            this.container.Resolve<IAutoImportTalriTroWorklistService>().StartHeartbeat();
        }
        #endregion
    }
}
