// The host's part of the start: creates the Unity container, registers the host's stand-ins, its dialogs and the UI
// thread's dispatcher, takes the workstation's local settings from App.config (appSettings), installs the assay profiles
// of AssayProfiles.xml (beside the program) in the database stand-in, loads the Setup module, runs the host's licence
// check and shows the Setup environment's view (made when the environment is prepared) in a window. The environment opens
// the worklist manager in its region MainContent only when it is activated, which the licence gate allows only with a
// valid licence (the stand-in reports the licence file missing).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using Ident.Infrastructure.Environments;
using Ident.Infrastructure.Events.License;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.Profiles.Assay;
using Ident.Setup;
using Ident.Setup.Dialogs;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Files;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Host
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            var container = new UnityContainer();
            HostStandIns.Register(container);
            container.RegisterInstance<IDispatcher>(new UIThreadDispatcher());
            RegisterHostDialogs(container);
            ReadLocalSettings(container.Resolve<ISettingsManager>().GetLocalSettings());
            InstallAssayProfiles(container);
            ServiceLocator.SetLocatorProvider(() => new ContainerServiceLocator(container));

            new SetupModule(container).Initialize();

            var environment = container.Resolve<ISetupEnvironmentViewModel>();
            environment.Prepare(container.Resolve<IRegionManager>(), Regions.MainContent, true);

            new LicenseCheckService(container.Resolve<IEventAggregator>()).CheckLicense();
            if (environment.UserCanActivate)
            {
                environment.Activate();
            }

            application.Run(new Window { Title = environment.DisplayName, Content = ((ViewModelBase)environment).View, Width = 1024, Height = 768 });
        }

        private static void RegisterHostDialogs(IUnityContainer container)
        {
            var messageDialog = new MessageDialogViewModel();
            container.RegisterInstance<IErrorDialogViewModel>(messageDialog);
            container.RegisterInstance<IInformationDialogViewModel>(messageDialog);
            container.RegisterInstance<IConfirmationDialogViewModel>(messageDialog);
            container.RegisterInstance<IBusyDialogViewModel>(new BusyDialogViewModel());
            var fileDialog = new FileDialogViewModel();
            container.RegisterInstance<IOpenFileDialogViewModel>(fileDialog);
            container.RegisterInstance<ISaveFileDialogViewModel>(fileDialog);
            container.RegisterInstance<IComponentDispatcher>(new ThreadComponentDispatcher());
            container.RegisterInstance<IRegionManager>(new RegionManager());
        }

        /// <summary>The workstation's local settings from appSettings; a key that is absent (or empty) keeps today's value.</summary>
        private static void ReadLocalSettings(LocalSettings settings)
        {
            settings.ImportIdentWorklists = Setting("ImportIdentWorklists", settings.ImportIdentWorklists);
            settings.ImportLimsWorklists = Setting("ImportLimsWorklists", settings.ImportLimsWorklists);
            settings.ImportTalriTroWorklists = Setting("ImportTalriTroWorklists", settings.ImportTalriTroWorklists);
            settings.ImportTalriTroSP = Setting("ImportTalriTroSP", settings.ImportTalriTroSP);
            settings.AutoImportTalriTroWorklists = Setting("AutoImportTalriTroWorklists", settings.AutoImportTalriTroWorklists);
            settings.PathForTalriTroWorklistsForAutoImport = Setting("PathForTalriTroWorklistsForAutoImport", settings.PathForTalriTroWorklistsForAutoImport);
            settings.IntervalCheckAutoImportMs = Setting("IntervalCheckAutoImportMs", settings.IntervalCheckAutoImportMs);
        }

        private static T Setting<T>(string key, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>Stores the assay profiles of AssayProfiles.xml, as a host's installation holds them.</summary>
        private static void InstallAssayProfiles(IUnityContainer container)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AssayProfiles.xml");
            var repository = container.Resolve<IAssayProfileRepository>();
            foreach (var profile in container.Resolve<IXmlSerializationService>().Deserialize<List<AssayProfile>>(path, true, true))
            {
                repository.SaveOrUpdate(profile);
            }
        }

        /// <summary>The service locator the views use: the container.</summary>
        private sealed class ContainerServiceLocator : IServiceLocator
        {
            private readonly IUnityContainer container;

            public ContainerServiceLocator(IUnityContainer container)
            {
                this.container = container;
            }

            public TService GetInstance<TService>()
            {
                return this.container.Resolve<TService>();
            }
        }

        /// <summary>The UI thread's component dispatcher.</summary>
        private sealed class ThreadComponentDispatcher : IComponentDispatcher
        {
            public void PushModal()
            {
                ComponentDispatcher.PushModal();
            }

            public void PopModal()
            {
                ComponentDispatcher.PopModal();
            }
        }
    }
}
