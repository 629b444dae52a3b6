/*
 * Checks the worklist services of the setup module by resolving them from one Unity container per
 * test, over the registrations of HostStandIns. The constructor stores one assay profile, and
 * tests add worklists through the repositories or drive the editor and run controllers. They then
 * assert on repository contents, audit entries, lock state, published events and localized
 * validation messages. Expected messages are built from the same message keys through Text, so the
 * assertions do not depend on the wording of any language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Persistence;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.TransferObjects;
using Ident.Setup.Utility;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;

namespace Ident.Setup.Tests
{
    /// <summary>The worklist services as SetupModule registers them, over the host stand-ins.</summary>
    public class WorklistServicesTests
    {
        /// <summary>
        /// Material number that is both the only number the stored profiles allow and the leading
        /// part of every barcode in BarcodeCases.
        /// </summary>
        private const string Material = "1234567";
        /// <summary>
        /// Created per test instance, so each test gets its own container and therefore its own
        /// registered services and stored data.
        /// </summary>
        private readonly UnityContainer c = new UnityContainer();
        /// <summary>
        /// Assay "A", stored in the constructor and used by every worklist that Store creates.
        /// </summary>
        private readonly AssayProfile profile;

        public WorklistServicesTests()
        {
            // Host registrations come first because the setting below is changed on the resolved
            // instance. The cast holds only as long as that registration yields a
            // WorklistSettingsService.
            HostStandIns.Register(c);
            ((WorklistSettingsService)c.Resolve<IWorklistSettingsService>()).RequireExpiryDate = true;
            // The locking service is a single instance per container, so every resolve within a
            // test shares its lock state.
            c.RegisterType<IWorklistLockingService, WorklistLockingService>(new ContainerControlledLifetimeManager());
            c.RegisterType<IBarcodeValidationService, BarcodeValidationService>();
            c.RegisterType<IWorklistValidationService, WorklistValidationService>();
            c.RegisterType<ICommonWorklistService, CommonWorklistService>();
            c.RegisterType<ISetupRunController, SetupRunController>();
            c.RegisterType<IWorklistEditorController, WorklistEditorController>();

            // Registrations must be complete before this line, since StoreProfile resolves the
            // repository and the session for Mode.
            profile = StoreProfile("Assay A", "A");
        }

        /// <summary>Stores an assay profile with a negative control and test samples, one tube each.</summary>
        private AssayProfile StoreProfile(string name, string shortName)
        {
            // Stored activated and in the current session's mode, so the profile matches the mode
            // that worklists and repository queries in these tests use.
            var assayProfile = new AssayProfile { Name = name, ShortName = shortName, Version = new RalsatraVersion("1.0.0"), ApplicationMode = Mode, ActivationState = ActivationState.Activated };
            assayProfile.SampleProfiles.Add(new SampleProfile { Name = "NC", SampleType = SampleType.Control, ControlType = ControlType.Negative, NumberOfTubes = 1 });
            assayProfile.SampleProfiles.Add(new SampleProfile { Name = "Sample", SampleType = SampleType.NormalSample, NumberOfTubes = 1 });
            foreach (var sampleProfile in assayProfile.SampleProfiles)
            {
                // Every sample profile gets the same target at relative position 1.
                sampleProfile.TargetProfileKeys.Add(new TargetProfileKey { TargetProfileName = "T1", RelativeTubePosition = 1 });
            }

            // The only allowed kit material number, so CheckMaterialNumber rejects any other, as
            // KitWithAMaterialNumberTheAssayDoesNotAllowIsRejected shows.
            assayProfile.AllowedKitMaterialNumbers.Add(new AllowedKitMaterialNumber { MaterialNumber = Material });
            c.Resolve<IAssayProfileRepository>().SaveOrUpdate(assayProfile);
            return assayProfile;
        }

        /// <summary>
        /// Read from the session on each use rather than cached, so it follows whatever the session
        /// reports.
        /// </summary>
        private ApplicationMode Mode => c.Resolve<ISessionController>().CurrentSession.Mode;

        private IBarcodeValidationService Barcodes => c.Resolve<IBarcodeValidationService>();

        /// <summary>
        /// Stores a finished worklist for the 36-well rotor with one assay of profile A: the
        /// control "NC" and the test sample "S1", plus a kit whose expiry is the given date or
        /// none.
        /// </summary>
        private Worklist Store(string name, DateTime? kitExpiry)
        {
            var worklist = new Worklist { Name = name, ApplicationMode = Mode, IsMarkedAsFinished = true, RotorTypeName = "36-Well Rotor" };
            var assay = new WorklistAssay { AssayProfileKey = profile.AssayProfileKey, AssayProfileName = profile.Name, AssayProfileShortName = profile.ShortName };
            assay.AssayKit = new Kit { MaterialNumber = Material, LotNumber = "12345", ExpiryDate = kitExpiry };
            assay.WorklistSamples.Add(new WorklistSample { SampleId = "NC", SampleProfileName = "NC", SampleType = SampleType.Control });
            assay.WorklistSamples.Add(new WorklistSample { SampleId = "S1", SampleProfileName = "Sample", SampleType = SampleType.NormalSample });
            worklist.WorklistAssays.Add(assay);
            c.Resolve<IWorklistRepository>().SaveOrUpdate(worklist);
            return worklist;
        }

        /// <summary>
        /// Formats a message key with its arguments the same way the services under test produce
        /// their messages, so expected texts compare equal.
        /// </summary>
        private static string Text(MessageKey key, params object[] args) => new RalsatraMessage(key, args).ToString();

        [Fact]
        public void WorklistWithExpiredKitIsListedAsInvalidKit()
        {
            // Yesterday's expiry against one six months ahead, so only the kit date differs
            // between the two worklists.
            var expired = Store("WL expired", DateTime.Today.AddDays(-1));
            var valid = Store("WL valid", DateTime.Today.AddMonths(6));

            // Both worklists are validated in one call, and the results are then picked out by
            // name.
            var listed = c.Resolve<IWorklistValidationService>().GetValidatedWorklists(new[] { expired, valid });

            Assert.Equal(WorklistState.InvalidAssayKit, listed.Single(w => w.Name == "WL expired").WorklistState);
            Assert.NotEqual(WorklistState.InvalidAssayKit, listed.Single(w => w.Name == "WL valid").WorklistState);
            // The worklist listed with an invalid kit is also refused for execution.
            Assert.False(c.Resolve<IWorklistValidationService>().CanExecuteWorklist(listed.Single(w => w.Name == "WL expired")));
        }

        [Fact]
        public void RemovingAWorklistDeletesItAndWritesAnAuditEntry()
        {
            // No kit expiry is needed, since this test only deletes.
            var worklist = Store("WL delete", null);

            // RemoveWorklist returns true once the worklist with this id has been removed.
            Assert.True(c.Resolve<ICommonWorklistService>().RemoveWorklist(worklist.Id));

            Assert.Null(c.Resolve<IWorklistRepository>().GetById(worklist.Id));
            // Single asserts that exactly one audit entry was written, and that it names the
            // deleted worklist.
            var entry = ((IdentAuditTrailLogger)c.Resolve<IIdentAuditTrailLogger>()).Entries.Single();
            Assert.Equal(Text(LogMessages.MessageKeys.WorklistViewModel_WorklistDeleted_adt, "WL delete"), entry.Text);
        }

        [Fact]
        public void AWorklistChangedInAUnitOfWorkIsStoredOnlyBySaveOrUpdate()
        {
            var id = Store("WL original", DateTime.Today.AddMonths(6)).Id;
            var worklists = c.Resolve<IWorklistRepository>();
            var unitsOfWork = c.Resolve<IUnitOfWorkFactory>();
            // Changes made here are neither saved nor committed.
            using (unitsOfWork.Create())
            {
                // what opening the duplicate editor does to the loaded worklist (WorklistEditorController.DuplicateWorklist)
                var loaded = worklists.GetByIdPrefetched(id);
                loaded.IsMarkedAsFinished = false;
                loaded.WorklistAssays.Single().AssayKit = null;
            }

            using (unitsOfWork.Create())
            {
                // Still Valid: the worklist keeps its kit and finished mark in storage, so the
                // edits of the first unit of work were not stored.
                var listed = c.Resolve<IWorklistValidationService>().GetValidatedWorklists(worklists.GetManualWorklistsByStatus(WorklistRunStatus.Enabled, Mode));
                Assert.Equal(WorklistState.Valid, Assert.Single(listed).WorklistState);
            }

            // the run check's status update
            using (var unitOfWork = unitsOfWork.Create())
            using (var transaction = unitOfWork.StartTransaction())
            {
                var loaded = worklists.GetByIdPrefetched(id);
                loaded.WorklistRunStatus = WorklistRunStatus.Active;
                // Saved inside a committed transaction, which is the path the final assertion
                // shows to persist.
                worklists.SaveOrUpdate(loaded);
                transaction.Commit();
            }

            // Read outside any unit of work, after the commit.
            Assert.Equal(WorklistRunStatus.Active, worklists.GetById(id).WorklistRunStatus);
        }

        [Fact]
        public void LockHeldByAnotherOwnerRefusesTheEditUntilReleased()
        {
            // The transfer object carries the worklist id for locking and receives the lock
            // owner's name when acquisition fails.
            var to = WorklistTO.Create(Store("WL lock", null));
            var database = c.Resolve<InMemoryDatabase>();
            var other = Guid.NewGuid();
            // Another owner takes the lock directly in the in-memory database, under the same lock
            // group the locking service uses.
            database.AcquireLock(InfrastructureConstants.LIMS_LOCK_GROUP, to.WorklistId, other, "other user");
            var locking = c.Resolve<IWorklistLockingService>();

            // Refused while the other owner holds the lock.
            Assert.False(locking.TryToAcquireLocks(to));
            Assert.Equal("other user", to.LockOwnerUserName);

            // Only the holding owner's id releases the lock.
            database.ReleaseLock(InfrastructureConstants.LIMS_LOCK_GROUP, to.WorklistId, other);
            Assert.True(locking.TryToAcquireLocks(to));

            // acquired again (as the wizard does after saving), then taken over: the loss is reported once
            Assert.True(locking.TryToAcquireLocks(to));
            // Subscribed only after the two acquisitions, so the count covers the takeover alone.
            var lost = 0;
            c.Resolve<IEventAggregator>().GetEvent<Ident.Setup.InternalEvents.WorklistLostLockEvent>().Subscribe(a => lost++);
            // A takeover by another user, unlike the release above, must publish
            // WorklistLostLockEvent exactly once.
            database.TakeOverLock(InfrastructureConstants.LIMS_LOCK_GROUP, to.WorklistId, "other user");
            Assert.Equal(1, lost);
        }

        [Fact]
        public void KitWithAMaterialNumberTheAssayDoesNotAllowIsRejected()
        {
            // "7654321" is not in the profile's allowed material numbers, so exactly one result
            // comes back, naming the assay.
            var results = Barcodes.CheckMaterialNumber(profile.Name, "7654321", profile);

            var result = Assert.Single(results);
            Assert.Equal(Text(ErrorMessages.MessageKeys.AssaysView_MaterialNumberNotInAssayMaterialNumbers_msg, profile.Name), result.Message);
        }

        [Fact]
        public void RunControllerStartsTheStoredWorklistOnTheInstrument()
        {
            // The worklist is stored with no kit expiry.
            var worklist = Store("WL run", null);
            var controller = c.Resolve<ISetupRunController>();
            string started = null;
            // Captures the instrument serial number carried by the process-started event.
            c.Resolve<IEventAggregator>().GetEvent<Ident.Infrastructure.Events.Process.ProcessStartedEvent>().Subscribe(a => started = a.InstrumentSerialNumber);

            // Initialize loads the stored worklist. The experiment name and instrument must be set
            // before StartRun.
            controller.Initialize(worklist.Id);
            controller.SetExperimentName(controller.CreateDefaultExperimentName());
            controller.SetInstrumentSerialNumber("C-1");
            controller.StartRun();

            Assert.Equal("C-1", started);
            // The cast reads the runs that ProcessService recorded. Exactly one run is recorded,
            // and it is for this worklist.
            var run = Assert.Single(((ProcessService)c.Resolve<IProcessService>()).StartedRuns);
            Assert.Equal(worklist.Id, run.WorklistId);
            Assert.Equal("A", controller.WorklistAssaysSummary.Single().ShortName);

            // the run check's figures: one test sample (the control is not one), 36 positions less the two tubes taken
            Assert.Equal(1, controller.WorklistAssaysSummary.Single().NumberOfSamples);
            // 36 comes from the "36-Well Rotor" set in Store.
            Assert.Equal(34, controller.CurrentWorklist.NumberOfFreeTubePositions);
        }

        [Fact]
        public void EditorCreatesAWorklistWithAnAssayAndNamedTestSamples()
        {
            var editor = c.Resolve<IWorklistEditorController>();
            // Create with id 0: no stored worklist is loaded, and the name starts out empty.
            editor.Initialize(WorklistEditorAction.Create, 0);

            var properties = new ValidationResults();
            editor.GetPropertiesValidationResults(properties);
            // The empty name is the only property error, and it makes the worklist invalid.
            Assert.Equal(Text(LogMessages.MessageKeys.WorklistProperties_WorklistNameValidation_Empty), Assert.Single(properties).Message);
            Assert.False(editor.IsCurrentWorklistValid);

            editor.WorklistName = "WL editor";
            editor.SelectedRotorType = "36-Well Rotor";
            editor.AddAssayToWorklist(profile.AssayProfileKey);
            // Three test samples are added next to the assay's control, giving four samples with
            // ids still unset.
            editor.ChangeNumberOfTestSamples(profile.AssayProfileKey, 3);
            var testSamples = editor.WorklistSampleList.Where(s => s.SampleType == SampleType.NormalSample).ToList();
            for (var i = 0; i < testSamples.Count; i++)
            {
                // Ids S1 to S3 are given in list order, which is the order the stored ids are
                // asserted in below.
                testSamples[i].SampleIdentifier = "S" + (i + 1);
            }

            Assert.True(editor.IsCurrentWorklistValid);

            // Marked ready so the saved worklist is listed under WorklistRunStatus.Enabled by the
            // query below.
            editor.IsWorklistReadyToBeExecuted = true;
            editor.SaveChangedWorklist();
            var stored = Assert.Single(c.Resolve<IWorklistRepository>().GetManualWorklistsByStatus(WorklistRunStatus.Enabled, Mode));
            Assert.Equal("WL editor", stored.Name);
            Assert.Equal(new[] { "NC", "S1", "S2", "S3" }, stored.WorklistAssays.Single().WorklistSamples.Select(s => s.SampleId));
            // Saving clears the unsaved-changes flag, and the edits that follow set it again.
            Assert.False(editor.AreUnsavedChangesPresent);

            // the saved worklist, modified: a test sample without an id, then with another's id (the assay allows no replicates)
            var firstTestSample = editor.WorklistSampleList.First(s => s.SampleType == SampleType.NormalSample);
            // An empty id yields exactly one sample error.
            firstTestSample.SampleIdentifier = string.Empty;
            Assert.True(editor.AreUnsavedChangesPresent);
            var samples = new ValidationResults();
            editor.GetSamplesValidationResults(samples);
            Assert.Equal(Text(ErrorMessages.MessageKeys.WorklistSample_Validation_SampleId), Assert.Single(samples).Message);

            // Reusing another sample's id yields the same single message as an empty id.
            firstTestSample.SampleIdentifier = "S2";
            samples = new ValidationResults();
            editor.GetSamplesValidationResults(samples);
            Assert.Equal(Text(ErrorMessages.MessageKeys.WorklistSample_Validation_SampleId), Assert.Single(samples).Message);
        }

        [Theory]
        [InlineData(1, 6)]  // A (3 tubes, one of them empty before the move) is filled up to the strip that S starts
        [InlineData(0, 3)]  // A ends where that strip starts: its empty tube goes
        public void EmptyTubesOnA72WellRotorFillTheStripBeforeEachStripTubeAssayAfterAMove(int testSamplesOfC, int tubesOfA)
        {
            var editor = c.Resolve<IWorklistEditorController>();
            editor.Initialize(WorklistEditorAction.Create, 0);
            // Set before any assay is added.
            editor.SelectedRotorType = "72-Well Rotor";
            var keys = new List<AssayProfileKey>();
            // Four assays are added in order F, C, S, A. Each one has the profile's control plus
            // the given number of test samples at one tube each, and only S has a strip tube.
            foreach (var (name, testSamples, stripTube) in new[] { ("F", 3, false), ("C", testSamplesOfC, false), ("S", 3, true), ("A", 2, false) })
            {
                // "A" reuses the profile from the constructor. The others are stored here under
                // their own names.
                var key = name == "A" ? profile.AssayProfileKey : StoreProfile("Assay " + name, name).AssayProfileKey;
                keys.Add(key);
                editor.AddAssayToWorklist(key);
                editor.ChangeNumberOfTestSamples(key, testSamples);
                if (stripTube)
                {
                    // the strip tube check box of the assays page
                    var assay = editor.WorklistAssayList.Last();
                    assay.HasStripTube = true;
                    editor.UpdateAssayStripTube(assay);
                }
            }

            // Tube count per assay in list order, empty tubes included.
            int[] Tubes() => editor.WorklistAssayList.Select(a => a.WorklistSamples.Sum(s => s.NumberOfTubes)).ToArray();
            // Each assay takes 4 tubes before the move. For example C with one test sample has 2
            // sample tubes and 2 empty ones, and A has 3 sample tubes and 1 empty one.
            Assert.Equal(new[] { 4, 4, 4, 4 }, Tubes());

            // S below A: C loses its empty tubes
            editor.MoveAssayDown(keys[2]);
            // The order becomes F, C, A, S. With one test sample in C, F 4 plus C 2 plus A 6 puts
            // S at tube 13. With none, 4 plus 1 plus 3 puts S at tube 9.
            Assert.Equal(new[] { 4, 1 + testSamplesOfC, tubesOfA, 4 }, Tubes());
        }

        /// <summary>
        /// Each case gives a barcode, the expected expiry day or null, and the name of the expected
        /// error key or null for success.
        /// </summary>
        public static TheoryData<string, string, string> BarcodeCases => new TheoryData<string, string, string>
        {
            { Material + "2612FF" + "12345", "2026-12-31", null },    // expiry given as month: end of month
            { Material + "261015" + "12345", "2026-10-15", null },    // expiry given as day
            { Material + "26AB15" + "12345", null, nameof(ErrorMessages.MessageKeys.ScanKitBarcode_BarcodeHasInvalidDate_msg) },
            { Material + "2613FF" + "12345", null, nameof(ErrorMessages.MessageKeys.ScanKitBarcode_BarcodeHasInvalidDate_msg) },   // month 13
            { Material + "2612", null, nameof(ErrorMessages.MessageKeys.ScanKitBarcode_BarcodeHasInvalidChars_msg) },
            { Material + "261015-1234", null, nameof(ErrorMessages.MessageKeys.ScanKitBarcode_BarcodeHasInvalidChars_msg) },
        };

        [Theory]
        [MemberData(nameof(BarcodeCases))]
        public void BarcodeSplitsIntoMaterialExpiryAndLot(string barcode, string expiryDay, string errorKey)
        {
            // Material, lot and expiry come back as out values, and any problems come back as
            // results.
            var results = Barcodes.CheckBarcode(barcode, out var material, out var lot, out var expiry);

            // Every failing case expects no expiry, so an invalid barcode yields a null date.
            Assert.Equal(expiryDay, expiry?.ToString("yyyy-MM-dd"));
            if (errorKey == null)
            {
                Assert.Empty(results);
                // A valid barcode splits into the leading material number and the trailing
                // five-character lot.
                Assert.Equal((Material, "12345"), (material, lot));
            }
            else
            {
                // Compared with the raw resource string, without formatting through Text, and each
                // error carries the tag "GlobalResources:Error".
                Assert.Equal(ErrorMessages.ResourceManager.GetString(errorKey), Assert.Single(results).Message);
                Assert.Equal("GlobalResources:Error", results.Single().Tag);
            }
        }

        [Fact]
        public void KitExpiryAndLotRules()
        {
            // Yesterday's date gives one result that names the assay and carries the expired-kit
            // tag.
            var expired = Assert.Single(Barcodes.CheckKitExpiryDate(profile.Name, DateTime.Today.AddDays(-1)));
            Assert.Equal(Text(ErrorMessages.MessageKeys.WorklistEditorController_WorklistContainsExpiredAssayKit_val, profile.Name), expired.Message);
            Assert.Equal(ValidationErrors.AssayKitExpiredValidationErrorTag, expired.Tag);
            // A kit that expires today is still accepted.
            Assert.Empty(Barcodes.CheckKitExpiryDate(profile.Name, DateTime.Today));
            // A missing date gives one result, with RequireExpiryDate set in the constructor.
            Assert.Equal(Text(ErrorMessages.MessageKeys.WorklistEditorController_ExpiryDateRequired_val, profile.Name), Assert.Single(Barcodes.CheckKitExpiryDate(profile.Name, null)).Message);

            Assert.Empty(Barcodes.CheckLotNumber(profile.Name, "12345"));
            // A three-digit lot and a lot containing a letter are both rejected with the same
            // message.
            Assert.Equal(Text(ErrorMessages.MessageKeys.AssaysView_InvalidLotNumber, profile.Name), Assert.Single(Barcodes.CheckLotNumber(profile.Name, "123")).Message);
            Assert.Equal(Text(ErrorMessages.MessageKeys.AssaysView_InvalidLotNumber, profile.Name), Assert.Single(Barcodes.CheckLotNumber(profile.Name, "12A45")).Message);
            // An empty lot also gives exactly one result.
            Assert.Single(Barcodes.CheckLotNumber(profile.Name, string.Empty));
        }

        [Fact]
        public void ExperimentNameRules()
        {
            var controller = c.Resolve<ISetupRunController>();

            // An ordinary name with a space and digits passes.
            Assert.Empty(controller.ValidateExperimentName("Run 1"));
            // A name of only whitespace counts as empty.
            Assert.Equal(Text(ErrorMessages.MessageKeys.RunCheckExperimentNameIsEmpty_msg), Assert.Single(controller.ValidateExperimentName(" ")).Message);
            // A slash makes the name invalid, which is a different message from the empty one.
            Assert.Equal(Text(ErrorMessages.MessageKeys.RunCheckExperimentNameIsNotValid_msg), Assert.Single(controller.ValidateExperimentName("Run/1")).Message);
        }
    }
}
