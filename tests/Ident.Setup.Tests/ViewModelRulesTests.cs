using System.Linq;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays;
using Ident.Setup.Dialogs.Page3RunCheck;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Utility;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Xunit;

namespace Ident.Setup.Tests
{
    /// <summary>
    /// The run check's and the wizard's assays page's own rules (RunCheckViewModel and AssaysViewModel name no WPF type on
    /// these paths), over the host stand-ins.
    /// </summary>
    public class ViewModelRulesTests
    {
        /// <summary>
        /// One container per test instance, so the profiles and worklists stored in one test are
        /// not seen by another.
        /// </summary>
        private readonly UnityContainer c = new UnityContainer();

        public ViewModelRulesTests()
        {
            HostStandIns.Register(c);
            // A single busy-dialog view model is registered as an instance, so every resolve
            // shares it.
            c.RegisterInstance<IBusyDialogViewModel>(new BusyDialogViewModel());
            // ContainerControlledLifetimeManager keeps one locking service per container, so all
            // view models resolved from it share one lock state.
            c.RegisterType<IWorklistLockingService, WorklistLockingService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IRunProfileCompatibilityCheckService, RunProfileCompatibilityCheckService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IWorklistValidationService, WorklistValidationService>();
            c.RegisterType<ISetupRunController, SetupRunController>();
            c.RegisterType<IRunCheckViewModel, RunCheckViewModel>();
            c.RegisterType<IWorklistEditorController, WorklistEditorController>();
            c.RegisterType<IAssayProfileCompatibilityService, AssayProfileCompatibilityService>();
            c.RegisterType<IAssaysViewModel, AssaysViewModel>();
        }

        /// <summary>
        /// The emitter sets both the short name and the channel source in nm; the detector stays at
        /// 510 nm. Initialize must take the worklist id before Activate.
        /// </summary>
        private RunCheckViewModel Activated(string emitter)
        {
            var mode = c.Resolve<ISessionController>().CurrentSession.Mode;
            // Version and ApplicationMode come from the current session, so the profile falls into
            // the mode that the view models read.
            var profile = new AssayProfile { Name = "Assay " + emitter, ShortName = emitter, Version = new RalsatraVersion("1.0.0"), ApplicationMode = mode, ActivationState = ActivationState.Activated, RunProfile = new RunProfile() };
            profile.RunProfile.ChannelSetups.Add(new ChannelSetup { Name = "Green", Source = emitter, SourceUnit = "nm", Detector = "510", DetectorUnit = "nm" });
            c.Resolve<IAssayProfileRepository>().SaveOrUpdate(profile);
            var worklist = new Worklist { Name = "WL " + emitter, ApplicationMode = mode };
            worklist.WorklistAssays.Add(new WorklistAssay { AssayProfileKey = profile.AssayProfileKey, AssayProfileName = profile.Name, AssayProfileShortName = profile.ShortName });
            c.Resolve<IWorklistRepository>().SaveOrUpdate(worklist);

            var vm = (RunCheckViewModel)c.Resolve<IRunCheckViewModel>();
            vm.Initialize(worklist.Id);
            vm.Activate();
            return vm;
        }

        /// <summary>
        /// Compares formatted text because the view model holds message objects rather than keys.
        /// </summary>
        private static bool Shows(RunCheckViewModel vm, MessageKey key) =>
            vm.RunCheckMessages.Any(m => m.Message.ToString() == new RalsatraMessage(key).ToString());

        [Fact]
        public void OnlyACyclerWithTheAssaysChannelsIsOfferedAndTheOnlyOneIsSelectedUntilItsRingIsConfirmed()
        {
            var vm = Activated("470");

            Assert.Equal(1, vm.CheckNumberOfAvailableCyclers());
            Assert.Equal("R0001", vm.SelectedCycler.SerialNumber);
            Assert.True(Shows(vm, ErrorMessages.MessageKeys.RunCheckInfoMessage_ConfirmCyclerSelection_msg));

            // Attaching the ring on the selected cycler confirms the selection, which removes the
            // confirm-selection message.
            vm.AttachRingCommand.Execute(vm.SelectedCycler);
            Assert.True(vm.IsCyclerSelectionConfirmed);
            Assert.False(Shows(vm, ErrorMessages.MessageKeys.RunCheckInfoMessage_ConfirmCyclerSelection_msg));

            // an emitter the cycler lacks: no cycler can run the worklist
            var incompatible = Activated("750");
            Assert.Equal(0, incompatible.CheckNumberOfAvailableCyclers());
            Assert.Null(incompatible.SelectedCycler);
            Assert.True(Shows(incompatible, ErrorMessages.MessageKeys.RunCheckInfoMessage_NoAvailableCyclers_msg));
        }

        [Fact]
        public void AssaysPageListsTheProfilesCompatibleWithTheWorklistsAssaysAndOffersTheirReactionVolumes()
        {
            var mode = c.Resolve<ISessionController>().CurrentSession.Mode;
            // A and B use the 36-Well Rotor and C the 72-Well Rotor; only A offers 20 and 25 uL,
            // while the others offer 25 alone.
            foreach (var (name, rotorType) in new[] { ("A", "36-Well Rotor"), ("B", "36-Well Rotor"), ("C", "72-Well Rotor") })
            {
                var profile = new AssayProfile { Name = name, ShortName = name, Version = new RalsatraVersion("1.0.0"), ApplicationMode = mode, ActivationState = ActivationState.Activated, RunProfile = new RunProfile() };
                profile.SampleProfiles.Add(new SampleProfile { Name = "Sample", SampleType = SampleType.NormalSample, NumberOfTubes = 1 });
                profile.RotorTypeNames.Add(rotorType);
                profile.ReactionVolumes.AddRange(name == "A" ? new[] { 20.0, 25.0 } : new[] { 25.0 });
                c.Resolve<IAssayProfileRepository>().SaveOrUpdate(profile);
            }

            var editor = c.Resolve<IWorklistEditorController>();
            // Create with id 0 starts a new, empty worklist, which the page then reads from the
            // editor.
            editor.Initialize(WorklistEditorAction.Create, 0);
            var page = (AssaysViewModel)c.Resolve<IAssaysViewModel>();
            page.Initialize(editor);
            page.Activate();

            // A is added first, and the compatibility filter is switched on only afterwards, so
            // the filter works against a worklist that holds A.
            page.SelectedAssayProfile = page.AssayProfileList.Single(p => p.Name == "A");
            page.AddAssayCommand.Execute(null);
            page.ShowOnlyCompatibleAssayProfiles = true;

            // B shares A's rotor type and a reaction volume; C does not; A is on the worklist already
            Assert.Equal(new[] { "B" }, page.AssayProfileList.Where(p => p.IsVisible).Select(p => p.Name));
            // With A as the only assay on the worklist, its two volumes are offered.
            Assert.Equal(new[] { 20.0, 25.0 }, page.TubeVolumeList);
            // Each step changes the selection and then asks AddAssayCommand: A is already present,
            // B is compatible and C is on another rotor type, which gives false, true, false; C is
            // left selected at the end.
            Assert.Equal(new[] { false, true, false }, new[] { "A", "B", "C" }.Select(name =>
            {
                page.SelectedAssayProfile = page.AssayProfileList.Single(p => p.Name == name);
                return page.AddAssayCommand.CanExecute(null);
            }));
        }
    }
}
