using System.IO;
using System.Linq;
using Ident.Infrastructure.HostServices;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Persistence;
using Ident.ObjectModel.Profiles.Assay;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Services.WorklistImportExport;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;

namespace Ident.Setup.Tests
{
    /// <summary>The TalriTro import as SetupModule registers it, an assay profile it can import, and signed TalriTro files.</summary>
    internal static class TalriTroFiles
    {
        /// <summary>
        /// Registrations without a lifetime manager give a new instance on each resolve; only the
        /// run profile compatibility check service is kept as one instance per container.
        /// </summary>
        public static void RegisterImport(UnityContainer container, ApplicationMode mode)
        {
            HostStandIns.Register(container);
            container.RegisterType<IAssayProfileCompatibilityService, AssayProfileCompatibilityService>();
            container.RegisterType<IBarcodeValidationService, BarcodeValidationService>();
            container.RegisterType<ITalriTroImportService, TalriTroImportService>();
            container.RegisterType<IRunProfileCompatibilityCheckService, RunProfileCompatibilityCheckService>(new ContainerControlledLifetimeManager());

            // assay "AssayT" (parameter set APS-1): a negative control and samples, one tube each, on a 4-tube rotor
            container.Resolve<InMemoryDatabase>().RotorTypes.Add(new RotorType("4-Tube Rotor", 4));
            // A null mode makes the profile take the mode of the current session resolved from the
            // container, while AutoImportTests passes ApplicationModes.Closed.
            AddProfile(container, "AssayT", "APS-1", mode ?? container.Resolve<ISessionController>().CurrentSession.Mode,
                new SampleProfile { Name = "NC", SampleType = SampleType.Control, ControlType = ControlType.Negative, NumberOfTubes = 1 },
                new SampleProfile { Name = "Sample", SampleType = SampleType.NormalSample, AllowReplicates = true, NumberOfTubes = 1 });
        }

        /// <summary>Stores an assay profile of the 4-tube rotor, reaction volume 25 and kit 1234567 with the given parameter set and sample profiles.</summary>
        public static void AddProfile(UnityContainer container, string name, string aps, ApplicationMode mode, params SampleProfile[] sampleProfiles)
        {
            var profile = new AssayProfile { Name = name, ShortName = name.Substring(name.Length - 1), Version = new RalsatraVersion(1, 0, 0, 0), ApplicationMode = mode, ActivationState = ActivationState.Activated, WorkflowType = WorkflowType.SampleToResult };
            foreach (var sampleProfile in sampleProfiles)
            {
                profile.SampleProfiles.Add(sampleProfile);
                // Each sample profile gets one target, T1, at relative tube position 1, matching
                // the single tube per sample profile set in RegisterImport.
                sampleProfile.TargetProfileKeys.Add(new TargetProfileKey { TargetProfileName = "T1", RelativeTubePosition = 1 });
            }

            // This name has to match the rotor type that RegisterImport adds to the in-memory
            // database.
            profile.RotorTypeNames.Add("4-Tube Rotor");
            profile.ReactionVolumes.Add(25);
            profile.AllowedKitMaterialNumbers.Add(new AllowedKitMaterialNumber { MaterialNumber = "1234567" });
            // Major version 1 matches the MajorVersion that Write puts into each AssayInfoTrack,
            // and 1234567 matches its product code.
            profile.AssayParameterSetNames.Add(new AssayParameterSetName { Name = aps, IsRalsatraOriginal = true, MajorVersion = 1 });
            container.Resolve<IAssayProfileRepository>().SaveOrUpdate(profile);
        }

        /// <summary>Writes a signed TalriTro result file with one plate in slot A1: (position, sample id, sample type, assay parameter set) per assay point.</summary>
        public static string Write(string path, int batchId, string kitExpiry, bool closedIntegratedMode, params (string Position, string Id, string Type, string Aps)[] points)
        {
            // The XML is built by string concatenation. The plate always sits in slot A1 with 96
            // wells in 8 rows. Each point becomes an AssayPointTrack whose state is the
            // valid-point resource text. Each distinct parameter set gets one AssayInfoTrack,
            // marked authentic, with product code and lot 1234567 and the given expiry.
            File.WriteAllText(path,
                "<BatchTrack><Instrument>QS-1</Instrument><SoftwareVersion>1.0.0</SoftwareVersion><BatchID>" + batchId + "</BatchID>" +
                "<StartOfRun>20250102 10:20:30.000</StartOfRun><ClosedIntegratedMode>" + (closedIntegratedMode ? "true" : "false") + "</ClosedIntegratedMode>" +
                "<OutputPlateTrack><SlotName>A1</SlotName><PlateID>P" + batchId + "</PlateID><NumberOfWells>96</NumberOfWells><NumberOfRows>8</NumberOfRows>" +
                string.Concat(points.Select(p => "<AssayPointTrack><OutputPosition>" + p.Position + "</OutputPosition><SampleID>" + p.Id + "</SampleID><SampleType>" + p.Type +
                    "</SampleType><AssayParameterSetName>" + p.Aps + "</AssayParameterSetName><AssayPointState>" + Messages.TalriTroValidAssayPoint_msg + "</AssayPointState></AssayPointTrack>")) +
                "</OutputPlateTrack>" +
                string.Concat(points.Select(p => p.Aps).Distinct().Select(aps => "<AssayInfoTrack><AssayParameterSetName>" + aps + "</AssayParameterSetName><AssayParameterSetAuthentic>true</AssayParameterSetAuthentic>" +
                    "<ProductCode>1234567</ProductCode><LotNumber>1234567</LotNumber><ExpiryDate>" + kitExpiry + "</ExpiryDate><MajorVersion>1</MajorVersion></AssayInfoTrack>")) +
                "</BatchTrack>");
            // Signing happens only after the file is complete; any later edit, like the one in
            // AutoImportTests, leaves the content out of step with its signature.
            new TalritroSignerService().Sign(path);
            return path;
        }
    }
}
