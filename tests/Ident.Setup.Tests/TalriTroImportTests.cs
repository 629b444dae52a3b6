/*
 * Tests the TalriTro result-file import from end to end, along with the assay compatibility checks
 * that decide whether an assay may join a worklist. Each test writes an XML batch file into a temp
 * folder owned by the test instance. It then runs the asynchronous import through the container
 * and reads the arguments of the completion event, checking the stored worklist, the per-plate
 * error messages or the compatibility results. The constructor registers the import in a fresh
 * Unity container and reads the session's application mode, which every import and repository
 * lookup then uses. The kitExpiry field is read when a file is written, so changing it affects
 * only files written afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;
using Xunit;
using TT = Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro;

namespace Ident.Setup.Tests
{
    /// <summary>Import of a TalriTro result file through ITalriTroImportService as SetupModule registers it.</summary>
    public class TalriTroImportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own container, and the
        /// repositories and audit entries it holds never carry over from another test.
        /// </summary>
        private readonly UnityContainer container = new UnityContainer();
        /// <summary>
        /// Created while the field is initialised, under a new GUID name, so the batch1.xml to
        /// batch7.xml files of one test never meet those of another; Dispose deletes the folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly ApplicationMode mode;
        /// <summary>
        /// Written into every batch file; the far-future default keeps kits valid until a test sets
        /// a past value before writing.
        /// </summary>
        private string kitExpiry = "20991231 23:59:59.000";

        public TalriTroImportTests()
        {
            // This must run before any Resolve, because the session controller resolved next
            // relies on the registrations made here.
            TalriTroFiles.RegisterImport(this.container, null);
            this.mode = this.container.Resolve<ISessionController>().CurrentSession.Mode;
        }

        public void Dispose()
        {
            // Recursive, so the folder is removed together with the batch files written into it.
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void ImportStoresTheWorklistOfThePlateWithItsSamplesInTheirRotorPositions()
        {
            // A control and two samples, all on APS-1, which resolves to the profile "AssayT"; the
            // control point "NC-1" is stored under the id "NC", and the three samples take tubes
            // 1, 2 and 3 in file order.
            var args = this.Import(this.Write(1, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1"), ("C:1", "S2", TT.SampleSampleType, "APS-1")));

            Assert.Null(args.Error);
            Assert.True(args.PlateImportSuccessful.Single());
            var worklist = this.container.Resolve<IWorklistRepository>().GetByNameIgnoreCase(args.WorklistNames.Single(), this.mode);
            var assay = worklist.WorklistAssays.Single();
            Assert.Equal("AssayT", assay.AssayProfileName);
            Assert.Equal(new[] { "NC", "S1", "S2" }, assay.WorklistSamples.Select(s => s.SampleId));
            // Flattening every sample's targets gives the tube positions in worklist order, so one
            // tube per point gives 1, 2, 3.
            Assert.Equal(new[] { 1, 2, 3 }, assay.WorklistSamples.SelectMany(s => s.WorklistTargets).SelectMany(t => t.TubePositions));
            Assert.Equal("4-Tube Rotor", worklist.RotorTypeName);
            // The import must leave an audit entry that names the stored worklist.
            Assert.Contains(((IdentAuditTrailLogger)this.container.Resolve<IIdentAuditTrailLogger>()).Entries, e => e.Text.Contains(worklist.Name));

            // a control of two tubes after the samples
            TalriTroFiles.AddProfile(this.container, "AssayE", "APS-E", this.mode,
                new SampleProfile { Name = "Sample", SampleType = SampleType.NormalSample, AllowReplicates = true, NumberOfTubes = 1 },
                new SampleProfile { Name = "NC", SampleType = SampleType.Control, ControlType = ControlType.Negative, NumberOfTubes = 2 });
            // The "NC" profile needs two tubes, so the two NC-1 points after S1 become the single
            // worklist sample "NC", which the next assert expects to come second.
            var endControl = this.Import(this.Write(7, ("A:1", "S1", TT.SampleSampleType, "APS-E"), ("B:1", "NC-1", TT.NegativeControlSampleType, "APS-E"), ("C:1", "NC-1", TT.NegativeControlSampleType, "APS-E")));
            Assert.True(endControl.PlateImportSuccessful.Single());
            var samples = this.container.Resolve<IWorklistRepository>().GetByNameIgnoreCase(endControl.WorklistNames.Single(), this.mode).WorklistAssays.Single().WorklistSamples;
            Assert.Equal(new[] { "S1", "NC" }, samples.Select(s => s.SampleId));
        }

        [Fact]
        public void PlatesThatBreakARuleAreNotStoredAndSayWhy()
        {
            // The not-applicable reason fills the last two arguments of the no-matching-profiles
            // message.
            string na = Messages.TalriTroNAReason_msg;
            // APS-9 matches no assay profile, so the plate is rejected with the APS value and "1"
            // in the message.
            this.AssertRejected(this.Write(2, ("A:1", "S1", TT.SampleSampleType, "APS-9")), ErrorMessages.MessageKeys.TalriTroImport_NoMatchingAssayProfiles_Original_msg, "APS-9", "1", na, na);
            // "Banana" is not a known sample type; the message names the type, the sample id and
            // the position.
            this.AssertRejected(this.Write(3, ("A:1", "S1", "Banana", "APS-1")), ErrorMessages.MessageKeys.TalriTroImport_InvalidSampleType_msg, "Banana", "S1", "A:1");
            // Five points on rows A to E, which exceeds the tube count of the "4-Tube Rotor" that
            // AssayT uses, giving a message with 5 and the assay name.
            var fivePoints = Enumerable.Range(1, 5).Select(i => ("ABCDE"[i - 1] + ":1", "S" + i, TT.SampleSampleType, "APS-1")).ToArray();
            this.AssertRejected(this.Write(4, fivePoints), ErrorMessages.MessageKeys.TalriTroImport_RotorTubesExceeded_msg, 5, "AssayT");

            var path = this.Write(5, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1"));
            var first = this.Import(path);
            Assert.True(first.PlateImportSuccessful.Single());
            var name = first.WorklistNames.Single();
            // Importing the same file a second time is refused, because the worklist created by
            // the first import is already stored; the message names that worklist and the file.
            this.AssertRejected(path, ErrorMessages.MessageKeys.TalriTroImport_WorklistAlreadyInDatabase_msg, name, Path.GetFileName(path));

            // an expired kit is an error where the settings require the expiry date
            ((WorklistSettingsService)this.container.Resolve<IWorklistSettingsService>()).RequireExpiryDate = true;
            // Only the file written next carries this past date; with RequireExpiryDate on, plate
            // A1 fails with AssayKitInvalid for APS-1.
            this.kitExpiry = "20200101 00:00:00.000";
            var expired = this.Import(this.Write(6, ("A:1", "NC-1", TT.NegativeControlSampleType, "APS-1"), ("B:1", "S1", TT.SampleSampleType, "APS-1")));
            Assert.False(expired.PlateImportSuccessful.Single());
            // Only the first message of plate A1 is checked.
            Assert.Equal(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_AssayKitInvalid_msg, "APS-1").ToString(), expired.PlateErrorMessages["A1"].First().ToString());
        }

        [Fact]
        public void AnAssayJoinsAWorklistOnlyWithTheSameThermalProfileAndNotTwice()
        {
            var profiles = this.container.Resolve<IAssayProfileRepository>();
            // The only active profile in this mode is AssayT; it gets one cycling step at 95
            // degrees, 10 s hold and 40 repeats to compare against.
            var onWorklist = profiles.GetAllActiveAssayProfilesByApplicationMode(this.mode).Single();
            onWorklist.RunProfile = new RunProfile();
            onWorklist.RunProfile.CyclingSteps.Add(new CyclingStep { Temperature = 95, HoldTimeSeconds = 10, Repeats = 40 });
            profiles.SaveOrUpdate(onWorklist);
            // Builds a profile that matches AssayT in version, rotor type and reaction volume and
            // differs only in its hold time, so only the thermal profile decides the result.
            AssayProfile Add(string name, int holdTime)
            {
                var profile = new AssayProfile { Name = name, Version = onWorklist.Version, ApplicationMode = this.mode, RunProfile = new RunProfile() };
                profile.RotorTypeNames.Add("4-Tube Rotor");
                profile.ReactionVolumes.Add(25);
                profile.RunProfile.CyclingSteps.Add(new CyclingStep { Temperature = 95, HoldTimeSeconds = holdTime, Repeats = 40 });
                profiles.SaveOrUpdate(profile);
                return profile;
            }

            var same = Add("AssaySame", 10);
            var other = Add("AssayOther", 15);
            var check = this.container.Resolve<IAssayProfileCompatibilityService>();
            // Worklist keys, candidate keys and candidate ids; the results come back as one list
            // per candidate, in the candidates' order.
            var results = check.CheckCompatibility(new[] { onWorklist.AssayProfileKey }, new[] { same.AssayProfileKey, other.AssayProfileKey }, new[] { same.Id, other.Id }).ToList();

            // A 10 s hold equals AssayT's hold, so AssaySame gets no message, while the 15 s hold
            // of AssayOther cannot be merged.
            Assert.Empty(results[0]);
            Assert.Equal(new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_ThermoProfilesNotMergable_msg, "AssayOther").ToString(), Assert.Single(results[1]).Message);
            // Offering AssayT to a worklist that already holds it gives the already-present
            // message.
            var again = check.CheckCompatibility(new[] { onWorklist.AssayProfileKey }, new[] { onWorklist.AssayProfileKey }, new[] { onWorklist.Id }).Single();
            Assert.Equal(new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_AssayAlreadyPresent_msg, "AssayT").ToString(), Assert.Single(again).Message);

            // with two assays on the worklist, a third needs a rotor type that both have
            AssayProfile OnRotors(string name, params string[] rotors)
            {
                var profile = Add(name, 10);
                profile.RotorTypeNames.Clear();
                profile.RotorTypeNames.AddRange(rotors);
                profiles.SaveOrUpdate(profile);
                return profile;
            }

            var r12 = OnRotors("AssayR12", "R1", "R2");
            var r23 = OnRotors("AssayR23", "R2", "R3");
            var r13 = OnRotors("AssayR13", "R1", "R3");
            // The rotor sets {R1,R2} and {R2,R3} share only R2, and AssayR13 offers R1 and R3
            // without R2, so it is refused.
            var third = check.CheckCompatibility(new[] { r12.AssayProfileKey, r23.AssayProfileKey }, new[] { r13.AssayProfileKey }, new[] { r13.Id }).Single();
            Assert.Equal(new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_RotorTypesNotCompatible_msg, "AssayR13").ToString(), Assert.Single(third).Message);
        }

        /// <summary>
        /// The import as a whole reports no error, but the plate fails with exactly one message
        /// under plate key "A1", compared as formatted text.
        /// </summary>
        private void AssertRejected(string path, MessageKey expected, params object[] arguments)
        {
            var args = this.Import(path);

            Assert.Null(args.Error);
            Assert.False(args.PlateImportSuccessful.Single());
            Assert.Equal(new RalsatraMessage(expected, arguments).ToString(), args.PlateErrorMessages["A1"].Single().ToString());
        }

        /// <summary>
        /// The file name comes from the batch id, so each call in a test needs a distinct id unless
        /// it means to rewrite a file; each point is a position, a sample id, a sample type and an
        /// APS value.
        /// </summary>
        private string Write(int batchId, params (string Position, string Id, string Type, string Aps)[] points)
        {
            return TalriTroFiles.Write(Path.Combine(this.folder, "batch" + batchId + ".xml"), batchId, this.kitExpiry, false, points);
        }

        private TalriTroImportCompletedArgs Import(string path)
        {
            // Passes the completion handler h to the import with a tuple of file path, operator
            // name and mode, then returns the arguments of TalriTroImportCompletedEvent.
            return AsyncServiceCalls.Completed<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs>(this.container, h => this.container.Resolve<ITalriTroImportService>().ImportTalriTroAsync(h, Tuple.Create(path, "Operator", this.mode)));
        }
    }
}
