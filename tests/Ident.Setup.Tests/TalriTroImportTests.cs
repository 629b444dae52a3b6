// DRAFT: written before the host stand-ins (branch hostsvc) and the resources (branch res) landed; it does not build yet.
// To finish: replace the stand-in class names in TalriTroImportFixture by hostsvc's, and Sign() by the scheme in the
// header comment of hostsvc's ITalritroSignerService stand-in.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Xunit;
using TT = Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro;

namespace Ident.Setup.Tests
{
    public class TalriTroImportTests : IClassFixture<TalriTroImportFixture>
    {
        private readonly TalriTroImportFixture f;

        public TalriTroImportTests(TalriTroImportFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void ImportStoresOneWorklistPerPlateWithSamplesInRotorPositions()
        {
            var args = f.Import(f.WriteFile("A1", ("PC", TT.PositiveControlSampleType, "APS-1"), ("S1", TT.SampleSampleType, "APS-1"), ("S2", TT.SampleSampleType, "APS-1")));

            Assert.Null(args.Error);
            Assert.True(args.PlateImportSuccessful.Single());
            var worklist = f.Worklists.GetByNameIgnoreCase(args.WorklistNames.Single(), ApplicationMode.Research);
            var assay = worklist.WorklistAssays.Single();
            Assert.Equal(TalriTroImportFixture.AssayName, assay.AssayProfileName);
            Assert.Equal(new[] { "S1", "S2" }, assay.WorklistSamples.Where(s => s.SampleType == ObjectModel.DataTypes.SampleType.NormalSample).Select(s => s.SampleId));
            Assert.Equal(new[] { 1, 2, 3 }, assay.WorklistSamples.SelectMany(s => s.WorklistTargets).SelectMany(t => t.TubePositions));
        }

        public static TheoryData<string, object[], string> Rejections => new TheoryData<string, object[], string>
        {
            // no assay profile for the assay parameter set
            { "A2", new object[] { ("S1", TT.SampleSampleType, "UNKNOWN-APS") }, nameof(ErrorMessages.MessageKeys.TalriTroImport_NoMatchingAssayProfiles_Original_msg) },
            // a sample type the file format does not know
            { "A3", new object[] { ("S1", "Banana", "APS-1") }, nameof(ErrorMessages.MessageKeys.TalriTroImport_InvalidSampleType_msg) },
            // more assay points than the rotor holds (the stand-in rotor has 4 tubes)
            { "B1", Enumerable.Range(1, 5).Select(i => (object)("S" + i, TT.SampleSampleType, "APS-1")).ToArray(), nameof(ErrorMessages.MessageKeys.TalriTroImport_RotorTubesExceeded_msg) },
        };

        [Theory]
        [MemberData(nameof(Rejections))]
        public void RejectedPlateStoresNothingAndTellsWhy(string slot, object[] points, string expectedKey)
        {
            var args = f.Import(f.WriteFile(slot, points.Cast<(string, string, string)>().ToArray()));

            Assert.False(args.PlateImportSuccessful.Single());
            Assert.Contains(args.PlateErrorMessages[slot], m => m.ToString().Contains(f.Text(expectedKey)));
        }

        [Fact]
        public void WorklistNameAlreadyStoredIsRejected()
        {
            var path = f.WriteFile("B2", ("S1", TT.SampleSampleType, "APS-1"));
            Assert.True(f.Import(path).PlateImportSuccessful.Single());

            var second = f.Import(path);

            Assert.False(second.PlateImportSuccessful.Single());
            Assert.Contains(second.PlateErrorMessages["B2"], m => m.ToString().Contains(f.Text(nameof(ErrorMessages.MessageKeys.TalriTroImport_WorklistAlreadyInDatabase_msg))));
        }
    }
}
