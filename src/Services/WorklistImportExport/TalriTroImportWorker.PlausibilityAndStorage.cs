/*
 * Checks one plate of an imported worklist for plausibility and, if it passes, builds the worklist
 * and saves it. Each problem becomes a message in `_plausibilityErrorList` under the current
 * `_processSlotName`, and the check stops there. `RetrieveMatchingAssayProfiles` fills
 * `_assayInfoTracks` with profile keys and ids. `CheckReferencedRotors`, `IsViolationPresent` and
 * `GetAssayProfilesFromAllAssayParameterSets` then read from it, so it must run first.
 * `CreateAndStoreWorklist` writes into the last entries of `_worklistNames` and
 * `_plateImportSuccessful`, so the caller must already have added one entry per plate to each
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using static Ident.Setup.Resources.Messages;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using ErrorMessages = Ident.Setup.Resources.ErrorMessages;
using LogMessages = Ident.Setup.Resources.LogMessages;
using IdentWorklistSampleState = Ident.ObjectModel.DataTypes.UpstreamStatus;
using IdentWorklistSampleType = Ident.ObjectModel.DataTypes.SampleType;
using IdentWorklistControlType = Ident.ObjectModel.DataTypes.ControlType;
using RalsatraLogCategory = Ralsatra.ApplicationFramework.Foundation.Logging.RalsatraLogCategory;
using RalsatraLogLevel = Ralsatra.ApplicationFramework.Foundation.Logging.RalsatraLogLevel;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// This worker takes a file path and import a Worklist file found at the file path.
    /// It reports progress in forms of <see cref="AsyncServiceProgressArgs"/>.
    /// </summary>
    public partial class TalriTroImportWorker : WorkerThreadBase<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        /// <summary>
        /// Returns true only when all the tracked assay profiles together name exactly one distinct
        /// rotor type. Two profiles that share a rotor pass. An empty `_assayInfoTracks` gives a
        /// count of zero and fails.
        /// </summary>
        bool CheckReferencedRotors(IList<AssayProfile> allAssayProfiles)
        {
            // Each profile whose key is in `_assayInfoTracks` has its rotor names flattened into
            // one sequence before the distinct count is taken.
            if ((from ap in allAssayProfiles
                 from used in this._assayInfoTracks.Keys
                 where ap.AssayProfileKey == used
                 select ap)
                .SelectMany(ap => ap.RotorTypeNames)
                .Distinct().Count() != 1)
            {
                // The error message lists both the tracked profile names and the requested
                // parameter set names, so the user can see which assays clash.
                IEnumerable<string> assayParameterSetNames = _assayParameterSetNames.Select(aps => aps.Name);
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_AssayProfileDoesNotReferenceOneRotor_msg, string.Join(ResourceMessages.StringSeparator, _assayInfoTracks.Keys.Select(key => key.AssayProfileName)), string.Join(ResourceMessages.StringSeparator, assayParameterSetNames)));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks every assay point on the plate and stops at the first one whose sample type or
        /// state cannot be mapped. Only that first point's error is recorded.
        /// </summary>
        bool AreAssayPointsAllowed(OutputPlateTrackNode plate)
        {
            foreach (AssayPointTrackNode assayPointNode in plate.AssayPointTrack)
            {
                // A sample type is rejected only when it maps to no control type and also to an
                // unknown sample type. A point that maps to a control type is accepted even if its
                // sample type is Unknown.
                if (MapSampleType(assayPointNode.SampleType).Item1 == IdentWorklistControlType.None &&
                    MapSampleType(assayPointNode.SampleType).Item2 == IdentWorklistSampleType.Unknown)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidSampleType_msg, assayPointNode.SampleType, assayPointNode.SampleIdentifier, assayPointNode.OutputPosition));
                    return false;
                }
                // A state that maps to `None` has no matching worklist sample state.
                if (MapAssayPointState(assayPointNode.AssayPointState) == IdentWorklistSampleState.None)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidSampleState_msg, assayPointNode.AssayPointState, assayPointNode.SampleIdentifier, assayPointNode.OutputPosition));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// For each requested parameter set name, finds the profile whose volumes match the plate
        /// and records it in `_assayInfoTracks`. Returns false at the first name that cannot be
        /// resolved or whose profile fails a check. Names handled before that point stay recorded.
        /// </summary>
        bool RetrieveMatchingAssayProfiles(IList<AssayProfile> allAssayProfiles, OutputPlateTrackNode plate)
        {
            foreach (AssayParameterSetName assayParameterSetName in _assayParameterSetNames)
            {
                // Candidates are narrowed first by parameter set name and then by volume.
                // `_currentVolumePair` is read below when building messages, presumably set during
                // this volume matching.
                List<AssayProfile> assayProfiles = GetAssayProfilesForAssayParameterSetName(allAssayProfiles, assayParameterSetName);
                AssayProfile referencedAssayProfile = FindTheReferencedAssayByMatchingVolumes(assayProfiles, plate, assayParameterSetName);
                // When the plate has no valid samples, this message replaces the missing-profile
                // message. The flag is then cleared, so a later failure reports a missing profile
                // instead.
                if (referencedAssayProfile == null && _hasNoValidSamples)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_NoValidSamples_msg));
                    _hasNoValidSamples = false;
                    return false;
                }
                if (referencedAssayProfile == null)
                {
                    // A missing major version shows as an empty string in the message rather than
                    // failing.
                    string majorVersion = assayParameterSetName.MajorVersion.HasValue ? assayParameterSetName.MajorVersion.ToString() : string.Empty;
                    RalsatraMessage missingAssayProfileErrorMessage = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_NoMatchingAssayProfiles_Original_msg, assayParameterSetName.Name, majorVersion, _currentVolumePair.Item1, _currentVolumePair.Item2);
                    // In a simulated run, with the setting to ignore missing profiles turned on,
                    // the problem is only logged as a warning together with the plate and file
                    // context. No plausibility error is added, but the plate is still rejected.
                    if (_isSimulatedRun && _settingsFile.IgnoreErrorForMissingAssayProfile)
                    {
                        RalsatraMessage basePlateError = new RalsatraMessage(MessageKeys.TalriTroWorklistImport_BasePlateErrorMessage_msg, _processSlotName, _filenameForShow);
                        StringBuilder customisedMsg = new StringBuilder();
                        customisedMsg.AppendLine(basePlateError.ToString());
                        customisedMsg.AppendLine(missingAssayProfileErrorMessage.ToString());
                        _logger.Log(RalsatraLogLevel.Warning, RalsatraLogCategory.ManualCorrection, new RalsatraMessage(ErrorMessages.MessageKeys.ErrorMessageCustomised, customisedMsg));
                        return false;
                    }
                    if (assayParameterSetName.IsRalsatraOriginal)
                    {
                        //This Ralsatra original assay profile is not available in ident.So, error message is shown
                        _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_NoMatchingAssayProfiles_Original_msg, assayParameterSetName.Name, majorVersion, _currentVolumePair.Item1, _currentVolumePair.Item2));
                        _logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.ManualCorrection, missingAssayProfileErrorMessage);
                    }
                    else
                    {
                        //Import is not proceeding,since User's Custom Assay profile is not available.
                        _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_NoMatchingAssayProfiles_NotOriginal_msg, assayParameterSetName.Name, majorVersion, _currentVolumePair.Item1, _currentVolumePair.Item2));
                        _logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.ManualCorrection, missingAssayProfileErrorMessage);
                    }
                    return false;
                }
                // A profile must reference exactly one rotor type. `CreateAndStoreWorklist` takes
                // the first rotor name as the rotor for the whole worklist.
                if (referencedAssayProfile.RotorTypeNames.Count != 1)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_AssayProfileDoesNotReferenceOneRotor_msg, referencedAssayProfile.Name, assayParameterSetName.Name));
                    return false;
                }
                // A profile with no workflow type cannot be used on a worklist.
                if (referencedAssayProfile.WorkflowType == WorkflowType.None)
                {
                    _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_WorkflowMismatch_msg, referencedAssayProfile.Name, assayParameterSetName.Name));
                    return false;
                }
                // The key is added only the first time, so several parameter set names that
                // resolve to the same profile keep the id from that first match.
                if (!this._assayInfoTracks.ContainsKey(referencedAssayProfile.AssayProfileKey))
                {
                    this._assayInfoTracks.Add(referencedAssayProfile.AssayProfileKey, referencedAssayProfile.Id);
                }
            }
            return true;
        }
        /// <summary>
        /// Asks the compatibility service whether the first tracked profile fits with all the
        /// others. Returns true when any result holds a violation. The out message always starts
        /// with a header listing every tracked profile, so it is only meaningful when true is
        /// returned.
        /// </summary>
        bool IsViolationPresent(out CompositeRalsatraMessage message)
        {
            bool isValidationFailed = false;
            message = new CompositeRalsatraMessage();
            // The tracks are split into the first key and the rest. For example, A→10, B→20, C→30
            // gives [A], then [B, C] and ids [20, 30].
            List<AssayProfileKey> assayProfileKeys = this._assayInfoTracks.Select(ap => ap.Key).Take(1).ToList();
            List<AssayProfileKey> assayProfileKeysWithoutFirst = this._assayInfoTracks.Select(ap => ap.Key).Skip(1).ToList();
            // The ids are skipped in the same way as the keys, so they stay aligned with
            // `assayProfileKeysWithoutFirst` as long as the tracks don't change between these
            // enumerations.
            List<int> versionIds = this._assayInfoTracks.Select(ap => ap.Value).Skip(1).ToList();
            IEnumerable<ValidationResults> validationResults = this._assayProfileCompatibilityService.CheckCompatibility(assayProfileKeys, assayProfileKeysWithoutFirst, versionIds);
            message.AppendMessage(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_AssayCompatibilityFailure_msg,
                string.Join(ResourceMessages.StringSeparator, this._assayInfoTracks.Keys.Select(key => key.AssayProfileName))));
            // Each non-empty result sets the flag, and all of its messages are added after the
            // header.
            foreach (ValidationResults validationResult in validationResults)
            {
                if (validationResult.Count > 0)
                {
                    isValidationFailed = true;
                    foreach (ValidationResult result in validationResult)
                    {
                        message.AppendMessage(result.LazyResolvedMessage);
                    }
                }
            }
            return isValidationFailed;
        }
        /// <summary>
        /// Builds the worklist for the plate, checks it against the rotor and positions, and saves
        /// it. On any failure it adds an error or relies on one already recorded, then returns
        /// without saving. In that case `_plateImportSuccessful` stays unchanged, although the
        /// worklist name was already stored.
        /// </summary>
        void CreateAndStoreWorklist(OutputPlateTrackNode plate, RalsatraObservableList<MessageNode> messageList, IUnitOfWork unitOfWork)
        {
            List<AssayProfile> allAssayProfiles = GetAssayProfilesFromAllAssayParameterSets();
            // Uses the first profile's first rotor name, since `CheckReferencedRotors` and
            // `RetrieveMatchingAssayProfiles` require one shared rotor. An empty profile list
            // would throw here.
            string rotorTypeName = allAssayProfiles.First().RotorTypeNames.First();
            double reactionVolume = CheckReactionVolume(_parameterSetsOnThisPlate, allAssayProfiles);
            string worklistName = CreateWorklistName(plate);
            // Replaces the placeholder for the current plate, which is the last entry the caller
            // added.
            _worklistNames[_worklistNames.Count - 1] = worklistName;
            Worklist worklist = InitializeWorklist(plate, messageList, rotorTypeName, reactionVolume, worklistName);
            AddSamplePrepInformation(worklist);
            // If the plate has more assay points than the rotor has tubes, it is rejected. For
            // example, 50 points on a 48-tube rotor fails.
            RotorType rotorType = this._masterDataService.GetRotorTypeByName(rotorTypeName);
            //Check rotor tube limit
            if (plate.AssayPointTrack.Count > rotorType.NumberOfTubes)
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_RotorTubesExceeded_msg, plate.AssayPointTrack.Count, string.Join(ResourceMessages.StringSeparator, allAssayProfiles.Select(ap => ap.Name))));
                return;
            }
            SetRotorPositions(plate);
            // After positions are assigned, the first assay point must sit at rotor position 1.
            if (plate.AssayPointTrack.First().RotorPosition != 1)
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_PositionsInvalid_msg));
                return;
            }
            // `AreRotorPositionsOK` adds no error here, so any message comes from inside it.
            if (!AreRotorPositionsOK(plate))
            {
                return;
            }
            // One tube is created for every rotor position, however many assay points the plate
            // has. For example, a 48-tube rotor gets tubes 1 to 48.
            for (int position = 1; position <= rotorType.NumberOfTubes; position++)
            {
                worklist.WorklistTubes.Add(new WorklistTube { Position = position });
            }
            // The pre-dilution reagent is fixed at rotor position 1.
            const int preDilutionReagentPosition = 1;
            AppendAssaysToWorklist(allAssayProfiles, preDilutionReagentPosition, plate, worklist);
            // This catches errors added while appending assays, and any other errors already
            // recorded for this slot.
            if (this._plausibilityErrorList[_processSlotName].Count > 0)
            {
                return;
            }
            // Worklist names must be unique within the application mode, ignoring case.
            if (this._worklistRepository.GetByNameIgnoreCase(worklist.Name, this._applicationMode) != null)
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_WorklistAlreadyInDatabase_msg, worklist.Name, _filenameForShow));
                return;
            }
            SetAnalysisResultFromPlugin(worklist);
            // The save and its audit trail entry happen in one transaction, and the transaction is
            // committed only after both calls return.
            using (IGenericTransaction transaction = unitOfWork.StartTransaction())
            {
                this._worklistRepository.SaveOrUpdate(worklist);
                RalsatraMessage message = null;
                // Simulated runs are audited as automatic imports, and other runs as manual
                // worklist imports.
                if (_isSimulatedRun)
                {
                    message = new RalsatraMessage(MessageKeys.TalritroImportWorker_AutoImportSuccessfull_msg, worklist.Name);
                }
                else
                {
                    message = new RalsatraMessage(LogMessages.MessageKeys.WorklistImported_adt, worklist.Name);
                }
                _auditTrailLogger.Log(AuditTrailContext.Worklist, message);
                transaction.Commit();
            }
            // The plate is marked successful only after the commit, in the entry that matches the
            // last `_worklistNames` slot.
            _plateImportSuccessful[_plateImportSuccessful.Count - 1] = true;
            CheckSamples(worklist.WorklistAssays);
        }
        /// <summary>
        /// Gets the assay profiles from all assay parameter sets.
        /// </summary>
        /// <returns>List of <see cref="AssayProfile"/></returns>
        List<AssayProfile> GetAssayProfilesFromAllAssayParameterSets()
        {
            // Each tracked profile is loaded again from the repository by its key, so the full
            // profile objects are used for building the worklist.
            List<AssayProfile> valuedPrepMasterAssayProfiles = this._assayInfoTracks
                    .Select(item => this._assayProfileRepository.GetByNameVersionAndMode(item.Key)).ToList();
            List<AssayProfile> allSpecifiedAssayProfiles = new List<AssayProfile>();
            // The loaded profiles are filtered once per requested parameter set name, and the
            // results are joined in the order of `_assayParameterSetNames`.
            foreach (AssayParameterSetName assayParameterSetName in this._assayParameterSetNames)
            {
                List<AssayProfile> assayProfiles = GetAssayProfilesForAssayParameterSetName(valuedPrepMasterAssayProfiles, assayParameterSetName);
                allSpecifiedAssayProfiles.AddRange(assayProfiles);
            }
            return allSpecifiedAssayProfiles;
        }
    }
}
