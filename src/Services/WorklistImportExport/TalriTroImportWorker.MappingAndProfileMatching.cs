/*
 * Maps parsed TalriTro result-file nodes onto worklist objects and checks them against the
 * available assay profiles. Sample-type strings and assay-point state strings become enum values,
 * error reasons are trimmed and copied to samples, kit data is validated, and rotor positions are
 * computed from plate positions. The reaction-volume check matches each parameter set on a plate
 * to profiles by name, original flag and major version, narrows them by volumes, and needs one
 * common reaction volume. Problems go into _plausibilityErrorList or _violationList under the key
 * _processSlotName, so that slot must be set and present in both lists before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro;
using Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;

namespace Ident.Setup.Services.WorklistImportExport
{
   public partial class TalriTroImportWorker : WorkerThreadBase<TalriTroImportCompletedEvent,
       TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>,
       AsyncServiceProgressArgs>
    {
        #region Private Methods

        /// <summary>
        /// Copies every state history entry of the assay point to the sample, in order, with the
        /// reason shortened to the text after the command-specific separator.
        /// </summary>
        private void AddErrorMessagesToSample(AssayPointTrackNode assayPoint, WorklistSample sample)
        {
            foreach (var stateHistoryItem in assayPoint.StateHistoryItemList)
            {
                //Only show the parsed error message, remove the command part.
                var reason = stateHistoryItem.Reason;

                // The separator is a localized message formatted with this entry's own command, so
                // it differs from item to item and must be rebuilt inside the loop.
                var qiaSep = new RalsatraMessage(Messages.MessageKeys.TalriTroErrorMessageSeparatorCommand, stateHistoryItem.Command);
                var qiaSplits = new[] { qiaSep.ToStringUI() };
                //check if the string contains the separator.
                if (reason.Contains(qiaSplits[0]))
                {
                    //Use only the second part.
                    reason = reason.Split(qiaSplits, StringSplitOptions.None)[1];
                }
                // Entries are appended, so anything already in the sample's history is kept.
                sample.StateHistoryItems.Add(new TalriTroStateHistoryItem
                {
                    Reason = reason,
                    ReasonCode = stateHistoryItem.ReasonCode
                });
            }
        }

        /// <summary>
        /// Compares the input with each known sample-type constant by exact, case-sensitive string
        /// equality; the first match wins, and an unrecognized value yields (None, Unknown). Note
        /// that the negative and neg-inh constants both give Negative, while only the
        /// neg-inhibition constant gives NegativeInhibition.
        /// </summary>
        private static Tuple<ControlType, SampleType> MapSampleType(string sampleType)
        {
            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.SampleSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.None, SampleType.NormalSample);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.NegativeControlSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.Negative, SampleType.Control);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.NegInhControlSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.Negative, SampleType.Control);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.ExtractionControlSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.NucleicAcidExtraction, SampleType.Control);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.CopyNumberControlSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.CopyNumber, SampleType.Control);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.ReversetranscriptionSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.ReverseTranscription, SampleType.Control);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.NegInhibitionControlSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.NegativeInhibition, SampleType.Control);
            }

            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.PositiveControlSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.Positive, SampleType.Control);
            }

            // Three distinct spellings of the carry-over/cross-over control all collapse to the
            // same CrossOver control.
            if (sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.CarryoverControlSampleType ||
                sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.CrossoverControlSampleType ||
                sampleType == Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.CrossoverControlLongSampleType)
            {
                return new Tuple<ControlType, SampleType>(ControlType.CrossOver, SampleType.Control);
            }

            return new Tuple<ControlType, SampleType>(ControlType.None, SampleType.Unknown);
        }

        /// <summary>
        /// Compares against localized message texts, so the incoming state must match the current
        /// UI-language string exactly; both "missing" and "aborted" are reported as Aborted, and
        /// any other text gives None.
        /// </summary>
        private static UpstreamStatus MapAssayPointState(string state)
        {
            if (state == Messages.TalriTroValidAssayPoint_msg)
            {
                return UpstreamStatus.Ok;
            }

            if (state == Messages.TalriTroStateFailed_msg)
            {
                return UpstreamStatus.Error;
            }

            if (state == Messages.TalriTroStateAborted_msg)
            {
                return UpstreamStatus.Aborted;
            }

            if (state == Messages.TalriTroStateMissing_msg)
            {
                return UpstreamStatus.Aborted;
            }

            return UpstreamStatus.None;
        }

        /// <summary>
        /// Copies material, lot and parsed expiry date into the assay kit before validating, so the
        /// assay carries these values even when a check fails.
        /// </summary>
        private void CheckAssayKitInformation(AssayInfoTrackNode assayInfoTrack, WorklistAssay assay, int assayProfileId)
        {
            var validationResults = new Microsoft.Practices.EnterpriseLibrary.Validation.ValidationResults();

            // Set kit and lot information    
            assay.AssayKit.MaterialNumber = assayInfoTrack.MaterialCode;
            assay.AssayKit.LotNumber = assayInfoTrack.LotNumber;
            assay.AssayKit.ExpiryDate = ParseDateTime(assayInfoTrack.ExpiryDate);

            // Check expiry date, lot number, kit name
            validationResults.AddAllResults(_barcodeValidationService.CheckKitExpiryDate(assay.AssayProfileName, assay.AssayKit.ExpiryDate));
            validationResults.AddAllResults(_barcodeValidationService.CheckLotNumber(assay.AssayProfileName, assayInfoTrack.LotNumber));
            validationResults.AddAllResults(_barcodeValidationService.CheckMaterialNumber(assay.AssayProfileName, assayInfoTrack.MaterialCode, assayProfileId));

            // Any result at all means the kit is rejected for this slot; with no results nothing
            // is recorded.
            if (validationResults.Count > 0)
            {
                // If at least one result is tagged as an error, the whole set is reported as a
                // plausibility error, preceded by a header naming the parameter set; non-error
                // results travel along with it.
                if (validationResults.Where(r => r.Tag == "GlobalResources:Error").Count() > 0)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_AssayKitInvalid_msg,
                        assayInfoTrack.AssayParameterSetName));
                    _plausibilityErrorList[_processSlotName].AddRange(validationResults.Select(res => res.LazyResolvedMessage));
                }
                else
                {
                    //All other validation failures should be marked System and not Setup errors.
                    _violationList[_processSlotName].AddRange(validationResults.Select(res => res.LazyResolvedMessage));
                }
                return;
            }
        }

        /// <summary>
        /// Heterogeneous plates take OutputPosition as a plain integer; homogeneous plates use
        /// "row:column" positions numbered column by column. Entries that cannot be parsed keep
        /// their previous RotorPosition, and the list is sorted afterward in both cases.
        /// </summary>
        private static void SetRotorPositions(OutputPlateTrackNode plate)
        {
            if (plate.IsHeterogenous)
            {
                foreach (var assayPoint in plate.AssayPointTrack)
                {
                    // Invariant culture makes "12" parse the same on any machine locale.
                    if (int.TryParse(assayPoint.OutputPosition, NumberStyles.Integer,
                        CultureInfo.InvariantCulture, out var parsedPosition))
                    {
                        assayPoint.RotorPosition = parsedPosition;
                    }
                }

                plate.AssayPointTrack.Sort();
                return;
            }

            
            // Builds the row-letter lookup "A"→1, "B"→2, … up to NumberOfRows; only uppercase
            // letters are found later.
            var letterPositions = new Dictionary<string, int>();
            var nextLetter = 'A';
            for (var rowNo = 1;
                rowNo <= plate.NumberOfRows;
                rowNo++)
            {
                letterPositions.Add(Convert.ToString(nextLetter, CultureInfo.InvariantCulture), rowNo);
                nextLetter++;
            }

            foreach (var assayPoint in plate.AssayPointTrack)
            {
                // RemoveEmptyEntries means "B::3" still yields two parts, while "B3" or "B:3:1"
                // are skipped by the count check.
                var positionParts = assayPoint.OutputPosition.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (positionParts.Count() != 2)
                {
                    continue;
                }

                // Skips positions whose row letter is beyond the plate's rows or whose column is
                // not an integer.
                if (!letterPositions.TryGetValue(positionParts.First(), out var startingRotorPosition) ||
                    !int.TryParse(positionParts.Last(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var columnPartOfPosition))
                {
                    continue;
                }

                // Column-major numbering: on an 8-row plate, "B:3" gives 2 + (3 - 1) * 8 = 18, and
                // "A:1" gives 1.
                startingRotorPosition += (columnPartOfPosition - 1) * plate.NumberOfRows; //Add multiples of number of rows
                assayPoint.RotorPosition = startingRotorPosition;
            }

            plate.AssayPointTrack.Sort();
        }

        /// <summary>
        /// Only normal samples are checked, so repeated control IDs are allowed; one message is
        /// added per assay no matter how many IDs repeat.
        /// </summary>
        private void CheckForReplicates(WorklistAssay worklistAssay)
        {
            var replicateSampleIdCount = worklistAssay.WorklistSamples.Where(sample => sample.SampleType == SampleType.NormalSample)
                .GroupBy(sample => sample.SampleId).Where(group => group.Count() > 1).Select(group => group.Key).Count();

            if (replicateSampleIdCount > 0)
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ReplicatesDetected_msg, worklistAssay.AssayProfileName));
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double",
            Justification = "Required for LINQ purpose.")]
        private double CheckReactionVolume(IEnumerable<string> parameterSetsOnThisPlate, IEnumerable<AssayProfile> profilesOnThisPlate)
        {
            var volumesFromReactionAssayProfile = new List<double>();
            foreach (var aps in parameterSetsOnThisPlate)
            {
                double volumesFromReactionImport = 0;
                // First throws if no info track carries this parameter-set name, so every name
                // passed in must come from the result file.
                var apsInfoTrack = _resultFile.AssayInfoTrack.First(nd => nd.AssayParameterSetName == aps);
                var profiles = GetAssayProfilesForAssayInfoTrack(profilesOnThisPlate, apsInfoTrack);
                var thePlate = _resultFile.OutputPlateTrack.Where(plate => plate.SlotName == _processSlotName).First();
                AssayParameterSetName apsNames = new AssayParameterSetName()
                {
                    Name = apsInfoTrack.AssayParameterSetName,
                    IsRalsatraOriginal = apsInfoTrack.AssayParameterSetAuthentic,
                    MajorVersion = apsInfoTrack.MajorVersion
                };
                // The plate for the current slot is looked up again on each pass and handed, with
                // this set's name, original flag and version, to the volume-based profile
                // matching.
                var theAssayProfile = FindTheReferencedAssayByMatchingVolumes(profiles, thePlate, apsNames);
                if (theAssayProfile == null)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ReactionVolumeNotFound_msg, aps, Messages.TalriTroNAReason_msg));
                    return 0;
                }

                // A profile with exactly one reaction volume is taken as is; the imported eluate
                // and master-mix volumes are not consulted.
                if ((theAssayProfile.ReactionVolumes.Count()) == 1)
                {
                    volumesFromReactionAssayProfile.Add(theAssayProfile.ReactionVolumes.First());
                    continue;
                }

                var eluateVolume = ParseDouble(apsInfoTrack.EluateVolume);
                var masterMixVolume = ParseDouble(apsInfoTrack.MasterMixVolume);
                // With several allowed volumes, the imported sum chooses one: eluate 15 plus
                // master mix 10 gives 25, which must be listed in the profile.
                volumesFromReactionImport = eluateVolume + masterMixVolume;

                // Contains uses exact double equality, so the parsed sum has to equal a listed
                // volume exactly.
                if (theAssayProfile.ReactionVolumes.Contains(volumesFromReactionImport))
                {
                    volumesFromReactionAssayProfile.Add(volumesFromReactionImport);
                    continue;
                }

                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ReactionVolumeNotFound_msg, aps, theAssayProfile.Name));
                return 0;
            }

            // Different parameter sets that resolve to different volumes (for example 25 and 50)
            // cannot share a plate, so anything other than one distinct value fails.
            if (volumesFromReactionAssayProfile.Distinct().Count() != 1)
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ReactionVolumeNotUnique_msg,
                    string.Join(ErrorMessages.TalriTroImport_ReactionVolumeNotUniqueSeparator_msg.ToString(), parameterSetsOnThisPlate)));
                return 0;
            }

            return volumesFromReactionAssayProfile.Distinct().First();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity is above threshold because of added error tracking.")]
        private List<AssayProfile> GetAssayProfilesForAssayInfoTrack(IEnumerable<AssayProfile> profiles, AssayInfoTrackNode assayInfoTrack)
        {
            // Both wrappers only unpack the name, original flag and major version from their
            // source object into the shared matcher.
            return GetMatchingAssayProfiles(profiles, assayInfoTrack.AssayParameterSetName,
                assayInfoTrack.AssayParameterSetAuthentic, assayInfoTrack.MajorVersion);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity is above threshold because of added error tracking.")]
        private List<AssayProfile> GetAssayProfilesForAssayParameterSetName(IEnumerable<AssayProfile> profiles, AssayParameterSetName assayParameterSetName)
        {
            return GetMatchingAssayProfiles(profiles, assayParameterSetName.Name, assayParameterSetName.IsRalsatraOriginal, assayParameterSetName.MajorVersion);
        }

        /// <summary>
        /// Adds a profile for every one of its parameter-set entries whose name and original flag
        /// both match and whose major version either equals the given version or is unset, so an
        /// entry without a version acts as a wildcard. A profile with two matching entries is added
        /// twice. With version null, only unversioned entries match.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity is above threshold because of added error tracking.")]
        private List<AssayProfile> GetMatchingAssayProfiles(IEnumerable<AssayProfile> profiles, string assayParameterSetName, bool verifyRalsatraOriginal, int? version)
        {
            var results = new List<AssayProfile>();

            foreach (var assay in profiles)
            {
                foreach (var parameterSetName in assay.AssayParameterSetNames)
                {
                    if (parameterSetName.Name != assayParameterSetName ||
                        parameterSetName.IsRalsatraOriginal != verifyRalsatraOriginal)
                    {
                        continue;
                    }

                    if (parameterSetName.MajorVersion.HasValue && parameterSetName.MajorVersion == version)
                    {
                        results.Add(assay);
                    }

                    else if (!parameterSetName.MajorVersion.HasValue)
                    {
                        results.Add(assay);
                    }
                }
            }

            return results;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic complexity is above threshold because of explicit checking for reaction volumes.")]
        private AssayProfile FindTheReferencedAssayByMatchingVolumes(IList<AssayProfile> candidates, OutputPlateTrackNode plate, AssayParameterSetName assayParameterSetDetails)
        {
            // Resets the shared volume pair to the "not available" text before any early return,
            // so values from a previous parameter set are not left behind.
            _currentVolumePair = new Tuple<string, string>(Messages.TalriTroNAReason_msg, Messages.TalriTroNAReason_msg);

            // Extract the input volumes and the reaction volume from the AssayPointTrackNodes for the assay.
            var assayPointTrackNodes = FindRelevantAssayPointTracks(plate, assayParameterSetDetails.Name).ToList();
           
            // With no assay points there are no volumes to compare; only candidates defining
            // neither eluate nor sample input volume can then qualify.
            if (assayPointTrackNodes.Count() == 0)
            {
                if (candidates.Count == 0)
                {
                    return null;
                }

                var allEluteAndSampleInputVolumesNull = candidates.Where(pro => pro.EluateVolume == null && pro.SampleInputVolume == null).ToList();
                if (allEluteAndSampleInputVolumesNull.Count > 0)
                {
                    // The filtered candidates are matched once more by name, flag and version, and
                    // a result is given only when exactly one entry matches; a profile counted
                    // twice by the matcher therefore fails here.
                    var matchForApsName = GetAssayProfilesForAssayParameterSetName(allEluteAndSampleInputVolumesNull, assayParameterSetDetails);
                    if (matchForApsName.Count == 1)
                    {
                        return matchForApsName.First();
                    }
                }

                return null;
            }

            // Populate identical pairs
            IList<Tuple<double?, double?>> pairs = null;
            // AreVolumePairsIdentical must succeed and supply the volume pairs; otherwise no
            // profile is chosen.
            if (!AreVolumePairsIdentical(candidates, assayPointTrackNodes, out pairs))
            {
                return null;
            }

            // Try to do an exact match
            return RetrieveMatchingAssayProfile(candidates, pairs, assayParameterSetDetails);
        }

        /// <summary>
        /// Filters lazily by exact parameter-set name, so the query runs each time it is
        /// enumerated; the caller materializes it with ToList.
        /// </summary>
        private IEnumerable<AssayPointTrackNode> FindRelevantAssayPointTracks(OutputPlateTrackNode plate, string apsName)
        {
            return plate.AssayPointTrack.Where(assayPointTrackNode => assayPointTrackNode.AssayParameterSetName == apsName);
        }
        #endregion
    }
}
