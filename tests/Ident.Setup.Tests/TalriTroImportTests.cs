using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Persistence;
using Ident.ObjectModel.Profiles.Assay;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;
using TT = Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro;

namespace Ident.Setup.Tests
{
    /// <summary>Import of a TalriTro result file through ITalriTroImportService as SetupModule registers it.</summary>
    public class TalriTroImportTests : IDisposable
    {
        private readonly UnityContainer container = new UnityContainer();
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly ApplicationMode mode;
        private string kitExpiry = "20991231 23:59:59.000";

        public TalriTroImportTests()
        {
            HostStandIns.Register(this.container);
            this.container.RegisterType<IAssayProfileCompatibilityService, AssayProfileCompatibilityService>();
            this.container.RegisterType<IBarcodeValidationService, BarcodeValidationService>();
            this.container.RegisterType<ITalriTroImportService, TalriTroImportService>();
            this.container.RegisterType<IRunProfileCompatibilityCheckService, RunProfileCompatibilityCheckService>(new ContainerControlledLifetimeManager());
            this.mode = this.container.Resolve<ISessionController>().CurrentSession.Mode;
            this.container.Resolve<InMemoryDatabase>().RotorTypes.Add(new RotorType("4-Tube Rotor", 4));
            var profile = new AssayProfile { Name = "AssayT", ShortName = "T", Version = new RalsatraVersion(1, 0, 0, 0), ApplicationMode = this.mode, ActivationState = ActivationState.Activated, WorkflowType = WorkflowType.SampleToResult };
            profile.SampleProfiles.Add(new SampleProfile { Name = "NC", SampleType = SampleType.Control, ControlType = ControlType.Negative, NumberOfTubes = 1 });
            profile.SampleProfiles.Add(new SampleProfile { Name = "Sample", SampleType = SampleType.NormalSample, AllowReplicates = true, NumberOfTubes = 1 });
            foreach (var sampleProfile in profile.SampleProfiles)
            {
                sampleProfile.TargetProfileKeys.Add(new TargetProfileKey { TargetProfileName = "T1", RelativeTubePosition = 1 });
            }

            profile.RotorTypeNames.Add("4-Tube Rotor");
            profile.ReactionVolumes.Add(25);
            profile.AllowedKitMaterialNumbers.Add(new AllowedKitMaterialNumber { MaterialNumber = "1234567" });
            profile.AssayParameterSetNames.Add(new AssayParameterSetName { Name = "APS-1", IsRalsatraOriginal = true, MajorVersion = 1 });
            this.container.Resolve<IAssayProfileRepository>().SaveOrUpdate(profile);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void ImportStoresTheWorklistOfThePlateWithItsSamplesInTheirRotorPositions()
        {
            var args = this.Import(this.Write(1, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1"), ("C:1", "S2", TT.SampleSampleType, "APS-1")));

            Assert.Null(args.Error);
            Assert.True(args.PlateImportSuccessful.Single());
            var worklist = this.container.Resolve<IWorklistRepository>().GetByNameIgnoreCase(args.WorklistNames.Single(), this.mode);
            var assay = worklist.WorklistAssays.Single();
            Assert.Equal("AssayT", assay.AssayProfileName);
            Assert.Equal(new[] { "NC", "S1", "S2" }, assay.WorklistSamples.Select(s => s.SampleId));
            Assert.Equal(new[] { 1, 2, 3 }, assay.WorklistSamples.SelectMany(s => s.WorklistTargets).SelectMany(t => t.TubePositions));
            Assert.Equal("4-Tube Rotor", worklist.RotorTypeName);
            Assert.Contains(((IdentAuditTrailLogger)this.container.Resolve<IIdentAuditTrailLogger>()).Entries, e => e.Text.Contains(worklist.Name));
        }

        [Fact]
        public void PlatesThatBreakARuleAreNotStoredAndSayWhy()
        {
            string na = Messages.TalriTroNAReason_msg;
            this.AssertRejected(this.Write(2, ("A:1", "S1", TT.SampleSampleType, "APS-9")), ErrorMessages.MessageKeys.TalriTroImport_NoMatchingAssayProfiles_Original_msg, "APS-9", "1", na, na);
            this.AssertRejected(this.Write(3, ("A:1", "S1", "Banana", "APS-1")), ErrorMessages.MessageKeys.TalriTroImport_InvalidSampleType_msg, "Banana", "S1", "A:1");
            var fivePoints = Enumerable.Range(1, 5).Select(i => ("ABCDE"[i - 1] + ":1", "S" + i, TT.SampleSampleType, "APS-1")).ToArray();
            this.AssertRejected(this.Write(4, fivePoints), ErrorMessages.MessageKeys.TalriTroImport_RotorTubesExceeded_msg, 5, "AssayT");

            var path = this.Write(5, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1"));
            var first = this.Import(path);
            Assert.True(first.PlateImportSuccessful.Single());
            var name = first.WorklistNames.Single();
            this.AssertRejected(path, ErrorMessages.MessageKeys.TalriTroImport_WorklistAlreadyInDatabase_msg, name, Path.GetFileName(path));

            // an expired kit is an error where the settings require the expiry date
            ((WorklistSettingsService)this.container.Resolve<IWorklistSettingsService>()).RequireExpiryDate = true;
            this.kitExpiry = "20200101 00:00:00.000";
            var expired = this.Import(this.Write(6, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1")));
            Assert.False(expired.PlateImportSuccessful.Single());
            Assert.Equal(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_AssayKitInvalid_msg, "APS-1").ToString(), expired.PlateErrorMessages["A1"].First().ToString());
        }

        private void AssertRejected(string path, MessageKey expected, params object[] arguments)
        {
            var args = this.Import(path);

            Assert.Null(args.Error);
            Assert.False(args.PlateImportSuccessful.Single());
            Assert.Equal(new RalsatraMessage(expected, arguments).ToString(), args.PlateErrorMessages["A1"].Single().ToString());
        }

        /// <summary>Writes a signed TalriTro result file with one plate in slot A1: (position, sample id, sample type, assay parameter set) per assay point.</summary>
        private string Write(int batchId, params (string Position, string Id, string Type, string Aps)[] points)
        {
            var path = Path.Combine(this.folder, "batch" + batchId + ".xml");
            File.WriteAllText(path,
                "<BatchTrack><Instrument>QS-1</Instrument><SoftwareVersion>1.0.0</SoftwareVersion><BatchID>" + batchId + "</BatchID>" +
                "<StartOfRun>20250102 10:20:30.000</StartOfRun>" +
                "<OutputPlateTrack><SlotName>A1</SlotName><PlateID>P1</PlateID><NumberOfWells>96</NumberOfWells><NumberOfRows>8</NumberOfRows>" +
                string.Concat(points.Select(p => "<AssayPointTrack><OutputPosition>" + p.Position + "</OutputPosition><SampleID>" + p.Id + "</SampleID><SampleType>" + p.Type +
                    "</SampleType><AssayParameterSetName>" + p.Aps + "</AssayParameterSetName><AssayPointState>" + Messages.TalriTroValidAssayPoint_msg + "</AssayPointState></AssayPointTrack>")) +
                "</OutputPlateTrack>" +
                string.Concat(points.Select(p => p.Aps).Distinct().Select(aps => "<AssayInfoTrack><AssayParameterSetName>" + aps + "</AssayParameterSetName><AssayParameterSetAuthentic>true</AssayParameterSetAuthentic>" +
                    "<ProductCode>1234567</ProductCode><LotNumber>1234567</LotNumber><ExpiryDate>" + this.kitExpiry + "</ExpiryDate><MajorVersion>1</MajorVersion></AssayInfoTrack>")) +
                "</BatchTrack>");
            new TalritroSignerService().Sign(path);
            return path;
        }

        private TalriTroImportCompletedArgs Import(string path)
        {
            var handle = new ServiceHandle();
            var done = new TaskCompletionSource<TalriTroImportCompletedArgs>();
            var completed = this.container.Resolve<IEventAggregator>().GetEvent<TalriTroImportCompletedEvent>();
            var token = completed.Subscribe(a => { if (a.Handle == handle) { done.TrySetResult(a); } }, ThreadOption.PublisherThread, true);
            this.container.Resolve<ITalriTroImportService>().ImportTalriTroAsync(handle, Tuple.Create(path, "Operator", this.mode));
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)), "TalriTroImportCompletedEvent not published");
            completed.Unsubscribe(token);
            return done.Task.Result;
        }
    }
}
