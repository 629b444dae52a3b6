using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using static Ident.Setup.Resources.ErrorMessages;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Worker to import TalriTro result files in background
    /// </summary>
    public partial class TalriTroImportWorker : WorkerThreadBase<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        /// <summary>
        /// Appends the assays of one plate to the worklist
        /// </summary>
        /// <param name="assayProfilesOnThisPlate">List of assay profiles on one plate</param>
        /// <param name="tubeIndex">Tube index</param>
        /// <param name="plate">Plate</param>
        /// <param name="worklist">worklist</param>
        private void AppendAssaysToWorklist(IList<AssayProfile> assayProfilesOnThisPlate, int tubeIndex, OutputPlateTrackNode plate, Worklist worklist)
        {
            // Profiles are processed in order and tubeIndex carries over, so each profile takes
            // the run of tubes that follows the previous one. tubeIndex is a one-based rotor
            // position.
            foreach (AssayProfile profile in assayProfilesOnThisPlate)
            {
                List<AssayInfoTrackNode> selectedAssays = new List<AssayInfoTrackNode>();
                // A track is taken when its parameter set name and authenticity flag match. A
                // profile entry without a major version accepts any version. The same track is
                // added more than once if several entries of the profile match it.
                foreach (AssayInfoTrackNode track in _resultFile.AssayInfoTrack)
                {
                    foreach (AssayParameterSetName assayParameterSetName in profile.AssayParameterSetNames)
                    {
                        if ((assayParameterSetName.Name == track.AssayParameterSetName) && (assayParameterSetName.IsRalsatraOriginal == track.AssayParameterSetAuthentic))
                        {
                            if ((assayParameterSetName.MajorVersion == null) || ((assayParameterSetName.MajorVersion != null) && (assayParameterSetName.MajorVersion == track.MajorVersion)))
                            {
                                selectedAssays.Add(track);
                            }
                        }
                    }
                }

                var worklistAssayToAppend = new WorklistAssay
                {
                    ApplicationMode = _applicationMode,
                    AssayProfileKey = profile.AssayProfileKey,
                    AssayProfileName = profile.Name,
                    AssayProfileShortName = profile.ShortName,
                    AssayProfileVersion = profile.AssayProfileKey.AssayProfileVersion,
                    AssayKit = new Kit(),
                };

                // First throws when no info track matched this profile, which aborts the import.
                // Only the first match supplies the kit information checked below.
                var expectedAssayInfoNode = selectedAssays.First();

                CheckAssayKitInformation(expectedAssayInfoNode, worklistAssayToAppend, profile.Id);
                // Must run before the arrangement check. It relabels extra positive and negative
                // controls inside the sample block as samples, so CheckTestSample reads them as
                // test samples. It changes and returns the same plate instance.
                var plateWithAdditonalExternalControls = CheckForAdditonalExternalControl(tubeIndex, worklistAssayToAppend, plate);
                // tubeIndex now points at the first tube after this profile's samples, which is
                // where the next profile starts.
                tubeIndex = CheckArrangementAndCreateSamples(tubeIndex, worklistAssayToAppend, plateWithAdditonalExternalControls);

                // First throws if the profile has no NormalSample sample profile. Duplicate sample
                // IDs are only reported when that profile forbids replicates.
                if (!profile.SampleProfiles.First(sp => sp.SampleType == SampleType.NormalSample).AllowReplicates)
                {
                    CheckForReplicates(worklistAssayToAppend);
                }

                worklist.WorklistAssays.Add(worklistAssayToAppend);
            }

            // With tubes numbered from 1, tubeIndex - 1 is the count of tubes taken by all
            // profiles. For example, 24 assay points with tubeIndex ending at 21 leaves four tubes
            // unclaimed and raises this error.
            if (plate.AssayPointTrack.Count > tubeIndex - 1)
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(MessageKeys.TalriTroImport_NoSampleMatchingAssayProfiles));
            }
        }

        /// <summary>
        /// Checks the for additonal external control.
        /// </summary>
        /// <param name="startIndex"> Start index.</param>
        /// <param name="assay"> The assay.</param>
        /// <param name="plate"> The plate.</param>
        /// <returns>OutputPlateTrackNode</returns>
        private OutputPlateTrackNode CheckForAdditonalExternalControl(int startIndex, WorklistAssay assay, OutputPlateTrackNode plate)
        {
            //// Get assay profile to find additonal external controls 
            var ralsatraAssayProfile = _assayProfileRepository.GetByNameVersionAndMode(assay.AssayProfileKey);

            // Whether quantification standards are required comes from the profile's plugin. It
            // decides whether a missing positive control turns off the move below.
            var areQuantificationStandardsNecessary = _unityContainer.Resolve<IPluginManager>().Resolve<IPluginBehaviorService>(ralsatraAssayProfile.PluginKey).AreQuantificationStandardsNecessary;
            // Both positions must be computed before the flag is tested, because computing them
            // can clear _areAdditionalExternalControlsMoved. Both are one-based tube positions,
            // and they are 0 when no NormalSample profile was reached.
            var startIndexOfSampleBlock = GetStartIndexOfSampleBlock(startIndex, ralsatraAssayProfile, plate, areQuantificationStandardsNecessary);
            var endIndexOfSampleBlock = GetEndIndexOfSampleBlock(ralsatraAssayProfile, plate, areQuantificationStandardsNecessary);

            ControlType controlType;

            // Additional external controls are only moved while no positive control was removed from the assay
            if (_areAdditionalExternalControlsMoved)
            {
                // Converts the one-based start position to a list index. Indexing by position
                // assumes AssayPointTrack holds one node per position in ascending order from 1.
                int i = startIndexOfSampleBlock - 1;
                while (i <= endIndexOfSampleBlock - 1)
                {
                    // Only positive and negative controls are relabelled. Other control types
                    // inside the block keep their type.
                    controlType = MapSampleType(plate.AssayPointTrack[i].SampleType).Item1;

                    // if any external contorl is found between Controls /Sample Block
                    if ((controlType == ControlType.Positive) || (controlType == ControlType.Negative))
                    {
                        // if duplicate control is additional control move sample type and id to additional control
                        plate.AssayPointTrack[i].AdditionalExternalControl = plate.AssayPointTrack[i].SampleType;
                        // The original type saved in AdditionalExternalControl is later written
                        // into the order comment by AddSample. The new type makes the tube count
                        // as a normal sample.
                        plate.AssayPointTrack[i].SampleType = Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.SampleSampleType;
                    }

                    ++i;
                }
            }

            return plate;
        }

        /// <summary>
        /// Gets start index of  sample block(all control excluding Test)
        /// </summary>
        /// <param name="startIndex">start index for tube.</param>
        /// <param name="assayProfile">The assay profile.</param>
        /// <param name="plate">The plate.</param>
        /// <param name="areQuantificationStandardsNecessary"> Is Quantification Standards Necessary.</param>
        /// <returns> Start Tube Index</returns>
        private int GetStartIndexOfSampleBlock(int startIndex, AssayProfile assayProfile, OutputPlateTrackNode plate, bool areQuantificationStandardsNecessary)
        {
            var tubeIndex = startIndex;
            var startIndexOfSampleBlock = 0;
            // Walks the profiles from the first one and steps over each leading control found on
            // the plate. The result is the position where the NormalSample block starts. A control
            // missing from the plate takes up no tubes.
            foreach (var sampleProfile in assayProfile.SampleProfiles)
            {
                if (sampleProfile.SampleType == SampleType.Control)
                {
                    tubeIndex = this.UpdateStartIndexForControl(plate, tubeIndex, sampleProfile, areQuantificationStandardsNecessary);
                }
                else if (sampleProfile.SampleType == SampleType.NormalSample)
                {
                    startIndexOfSampleBlock = tubeIndex;
                    break;
                }

                // Once the flag is false, the walk stops after the first profile and returns 0.
                // That value goes unused, because the move loop only runs while the flag is set.
                if (!_areAdditionalExternalControlsMoved)
                {
                    // If we find any additional control's after no of sample block break
                    break;
                }
            }

            return startIndexOfSampleBlock;
        }

        /// <summary>
        /// Updates the start index of tube if control is not in Result File
        /// </summary>
        /// <param name="plate">The plate.</param>
        /// <param name="tubeIndex">Index of the tube.</param>
        /// <param name="sampleProfile">The sample profile.</param>
        /// <param name="areQuantificationStandardsNecessary"> Is Quantification Standards Necessary.</param>
        /// <returns>Updated Tube Index</returns>
        private int UpdateStartIndexForControl(OutputPlateTrackNode plate, int tubeIndex, SampleProfile sampleProfile, bool areQuantificationStandardsNecessary)
        {
            var updatedTubeIndex = tubeIndex;
            var foundControl = true;
            // All NumberOfTubes positions from tubeIndex must hold this control type. Example: a
            // two-tube control at 5 with matching tubes at 5 and 6 returns 7. If either tube is
            // missing or of another type, 5 is returned unchanged. NumberOfTubes.Value throws when
            // it has no value.
            for (int i = 0; i < sampleProfile.NumberOfTubes.Value; i++)
            {
                AssayPointTrackNode expectedAssayPointTrack = plate.AssayPointTrack.FirstOrDefault(assayPointTrack => assayPointTrack.RotorPosition == updatedTubeIndex + i);
                foundControl = this.CheckIfExpectedAssayPointTrackExist(sampleProfile, expectedAssayPointTrack);

                if (!foundControl)
                {
                    // A missing positive control clears the flag only when quantification
                    // standards are required. Nothing here sets it back to true, so it stays off
                    // for later calls on this worker.
                    if (sampleProfile.ControlType == ControlType.Positive && areQuantificationStandardsNecessary)
                    {
                        // disable additonal controls if the positive control was removed from assay
                        _areAdditionalExternalControlsMoved = false;
                    }

                    break;
                }
            }

            if (foundControl)
            {
                updatedTubeIndex += sampleProfile.NumberOfTubes.Value;
            }

            return updatedTubeIndex;
        }

        /// <summary>
        /// Gets end index for Sample Block
        /// </summary>
        /// <param name="assayProfile"> The Assay Profile.</param>
        /// <param name="plate"> The QIA Sym XML file Assay Track</param>
        /// <param name="areQuantificationStandardsNecessary"> Quantificatio Nneed or not</param>
        /// <returns>End Tube Index for Sample Block</returns>
        private int GetEndIndexOfSampleBlock(AssayProfile assayProfile, OutputPlateTrackNode plate, bool areQuantificationStandardsNecessary)
        {
            // Only names are compared here, without authenticity or major version.
            var assayParameterSetNameForThisAssayProfile = assayProfile.AssayParameterSetNames.Select(parameter => parameter.Name).ToList();
            // FindLastIndex is zero-based, so adding 1 gives the one-based position of this
            // profile's last tube that is not already a sample. It gives 0 when there is none.
            var tubeIndex = plate.AssayPointTrack.FindLastIndex(
                trackNode => trackNode.AssayParameterSetName != null &&
                             assayParameterSetNameForThisAssayProfile.Contains(trackNode.AssayParameterSetName) &&
                             trackNode.SampleType != Ident.Setup.Services.WorklistImportExport.TalriTro.TalriTro.SampleSampleType) + 1;
            // The profiles are walked from the last one, stepping back over each trailing control
            // found on the plate. The result is the position where the sample block ends.
            var endIndexOfSampleBlock = 0;

            // If the actual Positive and negitive controls does not match the creation of assay 
            foreach (var sampleProfile in assayProfile.SampleProfiles.Reverse())
            {
                if (sampleProfile.SampleType == SampleType.Control)
                {
                    tubeIndex = this.UpdateEndIndexForControl(plate, tubeIndex, sampleProfile, areQuantificationStandardsNecessary);
                }
                else if (sampleProfile.SampleType == SampleType.NormalSample)
                {
                    endIndexOfSampleBlock = tubeIndex;
                    break;
                }

                if (!_areAdditionalExternalControlsMoved)
                {
                    // If we find any additional control's after no of sample block break
                    break;
                }
            }

            return endIndexOfSampleBlock;
        }

        /// <summary>
        /// Updates the end index of tube if control is not in Result File
        /// </summary>
        /// <param name="plate">QSym result file Plate</param>
        /// <param name="tubeIndex">Index of the tube.</param>
        /// <param name="sampleProfile">The sample profile.</param>
        /// <param name="areQuantificationStandardsNecessary"> areQuantificationStandardsNecessary is needed</param>
        /// <returns>End Tube Index for Sample Block</returns>
        private int UpdateEndIndexForControl(OutputPlateTrackNode plate, int tubeIndex, SampleProfile sampleProfile, bool areQuantificationStandardsNecessary)
        {
            var updatedTubeIndex = tubeIndex;
            var foundControl = true;
            // Checks positions tubeIndex, tubeIndex - 1 and so on downward. Example: a one-tube
            // control found at 24 gives 23, and a missing one leaves 24.
            for (int i = 0; i < sampleProfile.NumberOfTubes.Value; i++)
            {
                AssayPointTrackNode expectedAssayPointTrack = plate.AssayPointTrack.FirstOrDefault(assayPointTrack => assayPointTrack.RotorPosition == updatedTubeIndex - i);
                foundControl = this.CheckIfExpectedAssayPointTrackExist(sampleProfile, expectedAssayPointTrack);

                if (!foundControl)
                {
                    if (sampleProfile.ControlType == ControlType.Positive && areQuantificationStandardsNecessary)
                    {
                        // disable additonal controls if the positive control was removed from assay
                        _areAdditionalExternalControlsMoved = false;
                    }

                    break;
                }
            }

            if (foundControl)
            {
                updatedTubeIndex -= sampleProfile.NumberOfTubes.Value;
            }

            return updatedTubeIndex;
        }

        /// <summary>
        /// Checks if expected <paramref name="assayPoint"/> for the <paramref name="sampleProfile"/> exists
        /// </summary>
        /// <param name="sampleProfile">Sample type.</param>
        /// <param name="assayPoint">Assay point.</param>
        /// <returns>A value indicating whether the specified <paramref name="assayPoint"/> exists.</returns>
        private bool CheckIfExpectedAssayPointTrackExist(SampleProfile sampleProfile, AssayPointTrackNode assayPoint)
        {
            // The tube counts only when it is present and its mapped control type equals the
            // profile's. A missing node and a node of another type both give false.
            var exists = true;
            if (assayPoint == null)
            {
                exists = false;
            }
            else if (MapSampleType(assayPoint.SampleType).Item1 != sampleProfile.ControlType)
            {
                exists = false;
            }

            return exists;
        }

        /// <summary>
        /// Scans all assay points and adds samples
        /// </summary>
        /// <param name="startIndex">Index of the first tube.</param>
        /// <param name="assay">Assay that is queried.</param>
        /// <param name="plate">Node representing plate.</param>
        /// <returns>Index of first tube after all sample that fits in the <paramref name="plate"/> have been scanned.</returns>
        private int CheckArrangementAndCreateSamples(int startIndex, WorklistAssay assay, OutputPlateTrackNode plate)
        {
            var tubeIndex = startIndex;
            // Used as the highest tube position, which assumes positions run from 1 to the number
            // of assay points.
            var sampleCount = plate.AssayPointTrack.Count;

            var assayProfile = _assayProfileRepository.GetByNameVersionAndMode(assay.AssayProfileKey);

            var areQuantificationStandardsNecessary = _unityContainer.Resolve<IPluginManager>().Resolve<IPluginBehaviorService>(assayProfile.PluginKey).AreQuantificationStandardsNecessary;

            foreach (var sampleProfile in assayProfile.SampleProfiles)
            {
                // When quantification standards are not required, a positive control profile is
                // skipped, taking no tubes and creating no sample. The exception is a tube of type
                // "<profile Id>-Positive" carrying one of this profile's parameter set names.
                if (sampleProfile.ControlType == ControlType.Positive && !areQuantificationStandardsNecessary)
                {
                    var assayParameterSetNameForThisAssayProfile = assayProfile.AssayParameterSetNames.Select(parameter => parameter.Name).ToList();
                    if (plate.AssayPointTrack.Find(trackNode => trackNode.SampleType == assayProfile.Id + "-" + ControlType.Positive && trackNode.AssayParameterSetName != null && assayParameterSetNameForThisAssayProfile.Contains(trackNode.AssayParameterSetName)) == null)
                    {
                        // We do not create positive control samples if pos control file is not there and areQuantificationStandardsNecessary is not there to handle switch form full process with std to full process with pc assay
                        continue;
                    }
                }

                switch (sampleProfile.SampleType)
                {
                    case SampleType.NormalSample:
                        tubeIndex = this.CheckTestSample(assay, plate, tubeIndex, sampleCount, sampleProfile);
                        break;

                    case SampleType.Control:
                        tubeIndex = this.CheckControl(assay, plate, tubeIndex, assayProfile, sampleProfile);
                        break;

                    case SampleType.Unknown:
                    case SampleType.EmptyTube:
                    default:
                        // Unknown and EmptyTube sample profiles abort the import.
                        throw new InvalidOperationException();
                }
            }

            return tubeIndex;
        }

        /// <summary>
        /// Checks if control samples specified in this assay arent n and controls in <paramref name="plate"/>.
        /// </summary>
        /// <param name="assay">Assay that is queried.</param>
        /// <param name="plate">Node representing plate.</param>
        /// <param name="tubeIndex">Index of the first tube.</param>
        /// <param name="assayProfile">RALSATRA Assay Profile.</param>
        /// <param name="sampleProfile">Node representing control sample.</param>
        /// <returns>Index of first tube after all sample that fits in the <paramref name="plate"/> have been scanned.</returns>
        private int CheckControl(WorklistAssay assay, OutputPlateTrackNode plate, int tubeIndex, AssayProfile assayProfile, SampleProfile sampleProfile)
        {
            var expectedAssayPointStates = new List<UpstreamStatus>();

            int counter = 0;
            // Always checks NumberOfTubes positions. A missing tube or a wrong control type is
            // recorded as a plausibility error but does not stop the scan.
            while (counter < sampleProfile.NumberOfTubes.Value)
            {
                AssayPointTrackNode expectedAssayPointTrack = plate.AssayPointTrack.FirstOrDefault(assayPointTrack => assayPointTrack.RotorPosition == tubeIndex + counter);
                if (expectedAssayPointTrack == null)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(MessageKeys.TalriTroImport_SampleArrangementMismatch_msg, assayProfile.Name, tubeIndex + counter, sampleProfile.ControlType, Ident.Setup.Resources.Labels.TalriTroImport_SampleNotfound_msg));
                }
                else
                {
                    expectedAssayPointStates.Add(MapAssayPointState(expectedAssayPointTrack.AssayPointState));

                    var controlType = MapSampleType(expectedAssayPointTrack.SampleType).Item1;

                    if (controlType != sampleProfile.ControlType)
                    {
                        _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(MessageKeys.TalriTroImport_SampleArrangementMismatch_msg, assayProfile.Name, expectedAssayPointTrack.RotorPosition, sampleProfile.ControlType, controlType));
                    }
                }

                counter++;
            }

            // Missing tubes add no state, so the worst status comes only from tubes found.
            // AddSample adds nothing when the first tube is missing.
            AddSample(assay, sampleProfile.Name, plate, tubeIndex, SelectWorstUpstreamStatus(expectedAssayPointStates));
            // Advances by the full tube count even after mismatches, keeping later profiles
            // aligned with the expected layout.
            tubeIndex += sampleProfile.NumberOfTubes.Value;

            return tubeIndex;
        }

        /// <summary>
        /// Checks if test samples specified in this assay aren not found in <paramref name="plate"/>.
        /// </summary>
        /// <param name="assay">Assay that is queried.</param>
        /// <param name="plate">Node representing plate.</param>
        /// <param name="tubeIndex">Index of the first tube.</param>
        /// <param name="sampleCount">Number of tubes in work set.</param>
        /// <param name="sampleProfile">Node representing check sample.</param>
        /// <returns>Index of first tube after all sample that fits in the <paramref name="plate"/> have been scanned.</returns>
        private int CheckTestSample(WorklistAssay assay, OutputPlateTrackNode plate, int tubeIndex, int sampleCount, SampleProfile sampleProfile)
        {
            // Reads groups of NumberOfTubes tubes while the start position is within the plate.
            // Positions are one-based, hence <=.
            while (tubeIndex <= sampleCount)
            {
                var expectedAssayPointStates = new List<UpstreamStatus>();

                var sampleNotFound = false;
                for (int i = 0; i < sampleProfile.NumberOfTubes.Value; i++)
                {
                    AssayPointTrackNode expectedAssayPointTrack = plate.AssayPointTrack.FirstOrDefault(assayPointTrack => assayPointTrack.RotorPosition == tubeIndex + i);

                    if (expectedAssayPointTrack == null)
                    {
                        sampleNotFound = true;
                    }
                    else
                    {
                        sampleNotFound = MapSampleType(expectedAssayPointTrack.SampleType).Item2 != SampleType.NormalSample;
                    }

                    if (sampleNotFound)
                    {
                        // A first tube that is not a sample is the normal end of the sample block
                        // and raises no error. Only a break inside a multi-tube group is reported.
                        // With two tubes per sample: tube 5 a sample and 6 a control reports
                        // position 6, while 5 a control ends quietly.
                        if (sampleProfile.NumberOfTubes.Value > 1 && i != 0)
                        {
                            if (expectedAssayPointTrack == null)
                            {
                                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(MessageKeys.TalriTroImport_SampleArrangementMismatch_msg, assay.AssayProfileName, tubeIndex + i, sampleProfile.SampleType, SampleType.Unknown));
                            }
                            else
                            {
                                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(MessageKeys.TalriTroImport_SampleArrangementMismatch_msg, assay.AssayProfileName, expectedAssayPointTrack.RotorPosition, sampleProfile.SampleType, expectedAssayPointTrack.SampleType));
                            }
                        }

                        break;
                    }

                    expectedAssayPointStates.Add(MapAssayPointState(expectedAssayPointTrack.AssayPointState));
                }

                if (sampleNotFound)
                {
                    // The incomplete group is not added. tubeIndex stays at its first tube, so the
                    // next profile starts there.
                    break;
                }

                AddSample(assay, sampleProfile.Name, plate, tubeIndex, SelectWorstUpstreamStatus(expectedAssayPointStates));
                tubeIndex += sampleProfile.NumberOfTubes.Value;
            }

            return tubeIndex;
        }

        /// <summary>
        /// Adds sample to assay
        /// </summary>
        /// <param name="assay">Assay to update.</param>
        /// <param name="sampleProfileName">Name of sample profile.</param>
        /// <param name="plate">Node representing plate.</param>
        /// <param name="firstTubeIndex">Index of first tube with assay point track data.</param>
        /// <param name="upstreamStatus">State of sample/assay at time of creation.</param>
        private void AddSample(WorklistAssay assay, string sampleProfileName, OutputPlateTrackNode plate, int firstTubeIndex, UpstreamStatus upstreamStatus)
        {
            var assayProfile = _assayProfileRepository.GetByNameVersionAndMode(assay.AssayProfileKey);
            var sampleProfile = assayProfile.SampleProfiles.First(sp => sp.Name == sampleProfileName);
            var firstAssayPoint = plate.AssayPointTrack.FirstOrDefault(assayPointTrack => assayPointTrack.RotorPosition == firstTubeIndex);

            // Without a tube at the first position, no sample is added.
            if (firstAssayPoint == null)
            {
                return;
            }

            // Control and sample types come from the tube on the plate, not from the sample
            // profile. ICConcentration is read with invariant culture: null gives 0, and text that
            // is not a number throws FormatException.
            var sampleToAdd = new WorklistSample
            {
                ControlType = MapSampleType(firstAssayPoint.SampleType).Item1,
                SampleType = MapSampleType(firstAssayPoint.SampleType).Item2,
                SampleProfileName = sampleProfile.Name,
                CurveVisualization = sampleProfile.CurveVisualization.DeepClone(),
                UpstreamStatus = upstreamStatus,
                SPBatchId = firstAssayPoint.SPBatchId,
                KitRef = firstAssayPoint.KitRef,
                ICKitRef = firstAssayPoint.ICKitRef,
                ICConcentration = Convert.ToDouble(firstAssayPoint.ICConcentration, CultureInfo.InvariantCulture),
                ICConcentrationFormatted = firstAssayPoint.ICConcentrationFormatted,
                ICConcentrationUnit = firstAssayPoint.ICConcentrationUnit
            };

            // An Unknown type also takes this branch and uses the identifier from the file.
            if (sampleToAdd.SampleType != SampleType.Control)
            {
                // For Sample, the identifier should come from TalriTro_Worlist file
                sampleToAdd.SampleId = firstAssayPoint.SampleIdentifier;
                // Set when a positive or negative control inside the sample block was relabelled
                // as a sample.
                if (!string.IsNullOrEmpty(firstAssayPoint.AdditionalExternalControl))
                {
                    // We have to add additional external control text to worklist order comment
                    sampleToAdd.OrderComment = StringFormatter.Format(CultureInfo.CurrentCulture, Messages.TalritroImport_AdditionalExternalControl_SampleOrderComment, firstAssayPoint.AdditionalExternalControl);
                }
            }
            else
            {
                // For Control, the identifier is the sample profile name.
                sampleToAdd.SampleId = sampleProfileName;
                    
                // Add the Id for information of user.
                sampleToAdd.OrderComment = StringFormatter.Format(CultureInfo.CurrentCulture, Messages.TalritroImport_SampleOrderComment, firstAssayPoint.SampleIdentifier);
            }           

            // Every target gets the concentration of the first tube. RelativeTubePosition is
            // one-based: first tube 9 and relative position 2 give tube 10. If two targets share a
            // name, both positions go to the first entry with that name.
            foreach (var target in sampleProfile.TargetProfileKeys)
            {
                sampleToAdd.WorklistTargets.Add(new WorklistTarget { TargetProfileName = target.TargetProfileName, Concentration = Convert.ToDouble(firstAssayPoint.Concentration, CultureInfo.InvariantCulture) });
                sampleToAdd.WorklistTargets.First(t => t.TargetProfileName == target.TargetProfileName).TubePositions.Add(firstTubeIndex + target.RelativeTubePosition.Value - 1);
            }

            // Only the first tube's state history is copied to the sample.
            AddErrorMessagesToSample(firstAssayPoint, sampleToAdd);
            assay.WorklistSamples.Add(sampleToAdd);
        }
    }
}
