using System;
using System.IO;
using System.Linq;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Services;
using Ident.Infrastructure.Services.WorklistImportExport.Events;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Services;
using Ident.Setup.Services.TalriTroSPImport;
using Ident.Setup.Services.TalriTroSPImport.Events;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Xunit;

namespace Ident.Setup.Tests
{
    /// <summary>LIMS import, Ident worklist export and import, TalriTro SP import, through the services as SetupModule registers them.</summary>
    public class WorklistImportExportTests : IDisposable
    {
        private readonly UnityContainer container = new UnityContainer();
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly ApplicationMode mode;

        public WorklistImportExportTests()
        {
            HostStandIns.Register(this.container);
            this.container.RegisterType<IRunProfileCompatibilityCheckService, RunProfileCompatibilityCheckService>(new ContainerControlledLifetimeManager());
            this.container.RegisterType<IAssayProfileCompatibilityService, AssayProfileCompatibilityService>();
            this.container.RegisterType<IBarcodeValidationService, BarcodeValidationService>();
            this.container.RegisterType<IIdentWorklistImportService, IdentWorklistImportService>();
            this.container.RegisterType<ILimsImportService, LimsImportService>();
            this.container.RegisterType<ITalriTroSPImportService, TalriTroSPImportService>();
            this.container.RegisterType<IIdentWorklistExportService, IdentWorklistExportService>();
            this.mode = this.container.Resolve<ISessionController>().CurrentSession.Mode;
            var profile = new AssayProfile { Name = "AssayA", ShortName = "A", Version = new RalsatraVersion(1, 0, 0, 0), ApplicationMode = ApplicationModes.Closed, ActivationState = ActivationState.Activated };
            profile.SampleProfiles.Add(new SampleProfile { Name = "Sample", SampleType = SampleType.NormalSample, AllowReplicates = true, NumberOfTubes = 1 });
            profile.SampleProfiles[0].TargetProfileKeys.Add(new TargetProfileKey { TargetProfileName = "T1", RelativeTubePosition = 1 });
            profile.RotorTypeNames.Add("72-Well Rotor");
            profile.ReactionVolumes.Add(25);
            this.container.Resolve<IAssayProfileRepository>().SaveOrUpdate(profile);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void LimsFileGivesStoredWorklist()
        {
            var args = this.ImportLims(this.WriteLims("Order1", "1", ApplicationModes.Closed));

            Assert.Null(args.Error);
            var stored = this.container.Resolve<IWorklistRepository>().GetByNameIgnoreCase("Order1", ApplicationModes.Closed);
            Assert.Equal(new[] { "S1", "S2" }, stored.WorklistAssays.Single().WorklistSamples.Select(s => s.SampleId));
            Assert.Equal("AssayA", stored.WorklistAssays.Single().AssayProfileName);
        }

        [Fact]
        public void RejectsLimsFileOfWrongVersionOrChecksum()
        {
            Assert.Null(this.ImportLims(this.WriteLims("Wrong", "99", ApplicationModes.Closed)).Worklist);

            ((WorklistSettingsService)this.container.Resolve<IWorklistSettingsService>()).EnableChecksumForLIMSImport = true;
            var path = this.WriteLims("Changed", "1", ApplicationModes.Closed);
            new TalritroSignerService().Sign(path);
            File.WriteAllText(path, File.ReadAllText(path).Replace("S2", "S3"));
            Assert.Null(this.ImportLims(path).Worklist);
            Assert.Null(this.container.Resolve<IWorklistRepository>().GetByNameIgnoreCase("Changed", ApplicationModes.Closed));
        }

        [Fact]
        public void ExportedWorklistImportsUnderNewNameWithSameSamplesAndAssays()
        {
            var repository = this.container.Resolve<IWorklistRepository>();
            var worklist = this.NewWorklist("W1");
            repository.SaveOrUpdate(worklist);
            var path = Path.Combine(this.folder, "w.iwl");

            var exported = AsyncServiceCalls.Completed<IdentWorklistExportCompletedEvent, IdentWorklistExportCompletedArgs>(this.container, h => this.container.Resolve<IIdentWorklistExportService>().ExportIdentWorklistAsync(h, worklist.Id, path));
            Assert.True(exported.Success);
            File.WriteAllText(path, File.ReadAllText(path).Replace("<Name>W1</Name>", "<Name>W2</Name>"));
            var imported = this.ImportIwl(path, false);

            Assert.True(imported.Success);
            var copy = repository.GetByNameIgnoreCase("W2", this.mode);
            Assert.Equal(worklist.WorklistAssays.Select(a => a.AssayProfileKey), copy.WorklistAssays.Select(a => a.AssayProfileKey));
            Assert.Equal(new[] { "S1", "S2" }, copy.WorklistAssays.Single().WorklistSamples.Select(s => s.SampleId));
        }

        [Fact]
        public void ImportOfExistingWorklistReportsItAndReplaceReplacesIt()
        {
            var repository = this.container.Resolve<IWorklistRepository>();
            repository.SaveOrUpdate(this.NewWorklist("W1"));
            var path = Path.Combine(this.folder, "w.iwl");
            var file = this.NewWorklist("W1");
            file.WorklistAssays[0].WorklistSamples[0].SampleId = "NEW";
            this.container.Resolve<IXmlSerializationService>().Serialize(file, path);

            Assert.True(this.ImportIwl(path, false).AlreadyExistsInDatabase);
            Assert.Equal("S1", repository.GetByNameIgnoreCase("W1", this.mode).WorklistAssays[0].WorklistSamples[0].SampleId);

            Assert.False(this.ImportIwl(path, true).AlreadyExistsInDatabase);
            Assert.Equal("NEW", repository.GetByNameIgnoreCase("W1", this.mode).WorklistAssays[0].WorklistSamples[0].SampleId);
        }

        [Fact]
        public void SpFileGivesItsSamplesIdsAndOneWithoutSamplesIsRejected()
        {
            var args = this.ImportSp(this.WriteSp("sp1.xml", "<SampleTrack><SampleIdentifier>ID2</SampleIdentifier><SamplePosition>10</SamplePosition><SampleState>Valid</SampleState></SampleTrack>"
                + "<SampleTrack><SampleIdentifier>ID1</SampleIdentifier><SamplePosition>2</SamplePosition><SampleState>Unclear</SampleState></SampleTrack>"));
            Assert.Null(args.Error);
            Assert.Equal(new[] { "ID1", "ID2" }, args.TalritroFile.BatchTrack.SampleTrack.Select(s => s.SampleIdentifier));

            var empty = this.ImportSp(this.WriteSp("sp2.xml", string.Empty));
            Assert.NotNull(empty.Error);
            Assert.Null(empty.TalritroFile);
        }

        private Worklist NewWorklist(string name)
        {
            var worklist = new Worklist { Name = name, ApplicationMode = this.mode, CreatorName = "user", Source = WorklistSource.User };
            var assay = new WorklistAssay { AssayProfileName = "AssayA", AssayProfileKey = new AssayProfileKey("AssayA", new RalsatraVersion(1, 0, 0, 0), ApplicationModes.Closed), AssayKit = new Kit() };
            assay.WorklistSamples.Add(new WorklistSample { SampleId = "S1", SampleType = SampleType.NormalSample });
            assay.WorklistSamples.Add(new WorklistSample { SampleId = "S2", SampleType = SampleType.NormalSample });
            worklist.WorklistAssays.Add(assay);
            return worklist;
        }

        private string WriteLims(string name, string version, ApplicationMode loginMode)
        {
            var samples = string.Concat(new[] { "S1", "S2" }.Select((id, i) => "<Sample><SampleID>" + id + "</SampleID><SampleType>ExternalPatientSample</SampleType><UpstreamStatus>Haemolytic</UpstreamStatus><FirstTubeIndex>"
                + (i + 1) + "</FirstTubeIndex><NumberOfCoveredTubes>1</NumberOfCoveredTubes><Concentration>0</Concentration></Sample>"));
            var path = Path.Combine(this.folder, name + ".lwl");
            File.WriteAllText(path, "<LIMSWorklist Version=\"" + version + "\"><WorklistOrder><OrderID>O1</OrderID></WorklistOrder><Assays><Assay><AssayProfileName>AssayA</AssayProfileName>"
                + "<AssayProfileVersion><MajorVersion>1</MajorVersion><MinorVersion>0</MinorVersion><MaintenanceVersion>0</MaintenanceVersion></AssayProfileVersion><LoginMode>Closed</LoginMode>"
                + "<LotNumber>1234</LotNumber><LotExpiryDate>31122099</LotExpiryDate><MaterialCode>1234567</MaterialCode><Samples>" + samples + "</Samples></Assay></Assays></LIMSWorklist>");
            return path;
        }

        private string WriteSp(string name, string sampleTracks)
        {
            var path = Path.Combine(this.folder, name);
            File.WriteAllText(path, "<ResultFile><FileName>" + name + "</FileName><BatchTrack><EluateRackID>R1</EluateRackID>" + sampleTracks + "</BatchTrack></ResultFile>");
            new TalritroSignerService().Sign(path);
            return path;
        }

        private LimsImportCompletedArgs ImportLims(string path)
        {
            return AsyncServiceCalls.Completed<LimsImportCompletedEvent, LimsImportCompletedArgs>(this.container, h => this.container.Resolve<ILimsImportService>().ImportLimsAsync(h, Tuple.Create(path, "user", ApplicationModes.Closed)));
        }

        private IdentWorklistImportCompletedArgs ImportIwl(string path, bool replace)
        {
            var service = this.container.Resolve<IIdentWorklistImportService>();
            return AsyncServiceCalls.Completed<IdentWorklistImportCompletedEvent, IdentWorklistImportCompletedArgs>(this.container, h =>
            {
                if (replace)
                {
                    service.ImportAndReplaceIdentWorklistAsync(h, path);
                }
                else
                {
                    service.ImportIdentWorklistAsync(h, path);
                }
            });
        }

        private TalriTroSPImportCompletedArgs ImportSp(string path)
        {
            return AsyncServiceCalls.Completed<TalriTroSPImportCompletedEvent, TalriTroSPImportCompletedArgs>(this.container, h => this.container.Resolve<ITalriTroSPImportService>().ImportTalriTroSPAsync(h, new TalriTroSPImportPayload(path)));
        }
    }
}
