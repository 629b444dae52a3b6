/*
 * Drives the automatic TalriTro worklist import from start to finish. Each test builds a Unity
 * container with the import services, points the local settings at a fresh temp folder with a 200
 * ms check interval, and records every published file notification and error event. A test writes
 * signed files into the folder, starts the service's heartbeat, and blocks in Next until a
 * notification arrives. It then checks the worklist, error and application-variable repositories.
 * Dispose stops the heartbeat and removes the folder, and xUnit creates a new instance per test,
 * so each test has its own container and folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Setup.InternalEvents;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;
using TT = Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro;

namespace Ident.Setup.Tests
{
    /// <summary>The automatic TalriTro import as SetupModule registers it and starts its heartbeat, on a temp import folder.</summary>
    public class AutoImportTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own container, and with it its own registrations and
        /// per-container singletons.
        /// </summary>
        private readonly UnityContainer container = new UnityContainer();
        /// <summary>
        /// A uniquely named folder under the system temp path, created when the instance is built;
        /// Dispose deletes it with all its contents.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// The constructor's subscription fills this on the publisher's thread, and Next drains it
        /// on the test thread, which lets a test wait for a heartbeat run.
        /// </summary>
        private readonly BlockingCollection<AutoImportTalriTroFileNotificationEventArguments> notifications = new BlockingCollection<AutoImportTalriTroFileNotificationEventArguments>();
        private int errorsPublished;

        public AutoImportTests()
        {
            // Closed mode here matches the closedIntegratedMode flag that Write sets to true in
            // every file.
            TalriTroFiles.RegisterImport(this.container, ApplicationModes.Closed);
            this.container.RegisterType<IAutoImportTalriTroWorklistService, AutoImportTalriTroWorklistService>(new ContainerControlledLifetimeManager());
            var settings = (LocalSettingsService)this.container.Resolve<ILocalSettingsService>();
            settings.AutoImportTalriTroWorklists = true;
            settings.PathForTalriTroWorklistsForAutoImport = this.folder;
            // With 200 ms between checks, a test can see two heartbeat runs well within Next's 20
            // second limit.
            settings.IntervalCheckAutoImportMs = 200;


            var events = this.container.Resolve<IEventAggregator>();
            // Both subscriptions run on the publisher thread and keep their handlers referenced
            // for the whole test.
            events.GetEvent<AutoImportTalriTroFileNotificationEvent>().Subscribe(this.notifications.Add, ThreadOption.PublisherThread, true);
            events.GetEvent<ErrorOccurredEvent>().Subscribe(e => this.errorsPublished++, ThreadOption.PublisherThread, true);
        }

        public void Dispose()
        {
            // The heartbeat is stopped before the folder is deleted, so it no longer checks a path
            // that is being removed.
            this.container.Resolve<IAutoImportTalriTroWorklistService>().StopHeartbeat();
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void NewFilesInTheFolderBecomeWorklistsAndABrokenOneAnErrorRow()
        {
            var good = this.Write("good.qpx", 1);
            var broken = this.Write("broken.qpx", 2);
            // Changing the sample id after Write has signed the file makes the content differ from
            // its signature, which the test expects to surface as the invalid-checksum message for
            // broken.qpx.
            File.WriteAllText(broken, File.ReadAllText(broken).Replace("<SampleID>S1<", "<SampleID>S9<"));

            this.container.Resolve<IAutoImportTalriTroWorklistService>().StartHeartbeat();
            // One heartbeat run handles both files, so a single notification carries the imported
            // file and the failed one.
            var notification = this.Next();

            Assert.Equal(new[] { good }, notification.ImportedFiles);
            Assert.Equal(broken, notification.FailedFiles.Single().Item1);
            var worklist = this.container.Resolve<IWorklistRepository>().GetAll().Single();
            // The control, written into the file as NC-1, is expected as NC, while the sample
            // keeps its file id S1.
            Assert.Equal(new[] { "NC", "S1" }, worklist.WorklistAssays.Single().WorklistSamples.Select(s => s.SampleId));
            var error = this.container.Resolve<ITalriTroAutoImportErrorRepository>().GetAllByApplicationId.Single();
            Assert.Equal(broken, error.FailedFilePath);
            Assert.Contains(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidChecksum_msg, "broken.qpx").ToString(), error.ErrorMessage);
            // The broken file's failure is published exactly once as an ErrorOccurredEvent,
            // besides being stored as an error row.
            Assert.Equal(1, this.errorsPublished);
        }

        [Fact]
        public void AFileOlderThanTheLastRunIsNotImportedAgain()
        {
            var good = this.Write("good.qp1", 3);
            this.container.Resolve<IAutoImportTalriTroWorklistService>().StartHeartbeat();
            Assert.Equal(new[] { good }, this.Next().ImportedFiles);

            // The next run sees the same file again, but nothing is imported or failed this time.
            var next = this.Next();

            Assert.Empty(next.ImportedFiles);
            Assert.Empty(next.FailedFiles);
            Assert.Single(this.container.Resolve<IWorklistRepository>().GetAll());
            Assert.Empty(this.container.Resolve<ITalriTroAutoImportErrorRepository>().GetAllByApplicationId);
            // The stored last run time must be later than the file's UTC write time, the condition
            // under which this test expects the file to be skipped.
            Assert.True(this.container.Resolve<IApplicationVariablesRepository>().ApplicationVariables.LastTalritroAutoImportRuntime > File.GetLastWriteTimeUtc(good));
        }

        [Fact]
        public void AMissingFolderIsAnErrorRowWithItsPath()
        {
            // A path inside the temp folder that is never created.
            var missing = Path.Combine(this.folder, "missing");
            ((LocalSettingsService)this.container.Resolve<ILocalSettingsService>()).PathForTalriTroWorklistsForAutoImport = missing;
            this.container.Resolve<IAutoImportTalriTroWorklistService>().StartHeartbeat();
            this.Next();

            var error = this.container.Resolve<ITalriTroAutoImportErrorRepository>().GetAllByApplicationId.Single();
            Assert.Equal(missing, error.FailedFilePath);
            // The error row holds the missing path and the path-not-found message, formatted with
            // that path as its argument.
            Assert.Equal(new RalsatraMessage(ErrorMessages.MessageKeys.AutoImportTalriTroWorklistService_PathNotFound, missing).ToString(), error.ErrorMessage);
        }

        private AutoImportTalriTroFileNotificationEventArguments Next()
        {
            // Waits up to 20 seconds for the next notification and fails with a message if none
            // arrives, instead of blocking forever.
            Assert.True(this.notifications.TryTake(out var notification, TimeSpan.FromSeconds(20)), "AutoImportTalriTroFileNotificationEvent not published");
            return notification;
        }

        /// <summary>A signed TalriTro result file of the closed integrated mode: one plate with a negative control and sample S1.</summary>
        private string Write(string name, int batchId)
        {
            // Each test passes its own batch id, which Write also uses for the plate id. Both
            // points use parameter set APS-1, the one carried by the profile that RegisterImport
            // stores.
            return TalriTroFiles.Write(Path.Combine(this.folder, name), batchId, "20991231 23:59:59.000", true, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1"));
        }
    }
}
