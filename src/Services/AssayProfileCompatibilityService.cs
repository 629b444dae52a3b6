/*
 * Decides whether assay profiles can be added to a worklist that already holds other assay
 * profiles, returning one ValidationResults per candidate. CheckCompatibility first rejects a
 * candidate already on the worklist, then loads the worklist profiles inside a unit of work,
 * narrows the first of them to what it shares with the others, and compares every candidate with
 * each worklist profile and with the collected run profiles. Each private check reads the shared
 * field _proposedAssayProfile as the profile under comparison, so it must be set before any check
 * runs. Given a results object, a check reports and logs errors. Given null, the rotor-type,
 * reaction-volume and optical checks instead narrow the selected profile's lists to the
 * intersection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.Setup.Resources;
using Ralsatra.ApplicationFramework.Internationalization;
using AssayProfile = Ident.ObjectModel.Profiles.Assay.AssayProfile;

namespace Ident.Setup.Services
{
    /// <summary>
    /// Keeps per-call working state in fields, so the private checks pass data to each other
    /// through these fields rather than through parameters, and each CheckCompatibility call clears
    /// and refills them.
    /// </summary>
    public class AssayProfileCompatibilityService : ServiceBase, IAssayProfileCompatibilityService
    {
        #region Fields
        /// <summary>
        /// Run profiles of the worklist profiles, passed as the existing set to the run-profile
        /// merge check. The list instance is never replaced, only cleared and refilled.
        /// </summary>
        private readonly List<RunProfile> _allSelectedRunProfiles;

        /// <summary>
        /// Answers whether a candidate's run profile can be merged with the worklist's run
        /// profiles.
        /// </summary>
        private readonly IRunProfileCompatibilityCheckService _runProfileCompatibilityCheckService;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly IAssayProfileRepository _assayProfileRepository;

        private readonly IRalsatraLoggerFacade _logger;

        /// <summary>
        /// Worklist profiles in worklist order. Index 0 is narrowed by CheckMasterCompatibility and
        /// is then compared against candidates like the others.
        /// </summary>
        private List<AssayProfile> _allSelectedAssayProfiles;

        /// <summary>
        /// The profile currently being compared: each later worklist profile while building the
        /// master, then each candidate in turn. Every check and every error message reads it.
        /// </summary>
        private AssayProfile _proposedAssayProfile;

        #endregion

        #region Contructors

        public AssayProfileCompatibilityService(IEventAggregator eventAggregator, IUnityContainer container,
            IUnitOfWorkFactory unitOfWorkFactory, IAssayProfileRepository assayProfileRepository, IRalsatraLoggerFacade logger)
            : base(eventAggregator, logger)
        {
            _allSelectedAssayProfiles = new List<AssayProfile>();
            _logger = logger;
            _unitOfWorkFactory = unitOfWorkFactory;
            _assayProfileRepository = assayProfileRepository;
            _allSelectedRunProfiles = new List<RunProfile>();
            // Resolved from the container once, when the service is constructed, rather than taken
            // as a constructor parameter.
            _runProfileCompatibilityCheckService = container.Resolve<IRunProfileCompatibilityCheckService>();
        }

        #endregion

        #region IAssayProfileCompatibilityService
        /// <summary>
        /// Check the compatibility of an assay profile with other assay profiles.
        /// </summary>
        /// <param name="assayProfileKeysOnWorklist">A collection of assay profiles already linked to the master worklist.</param>
        /// <param name="assayProfileKeysToBeChecked">A collection of assay profiles to be checked for compatibility.</param>
        /// <returns>A ValidationResults object that contains the result of the compatibility check.</returns>
        [Tag("ServiceCall")]
        public IEnumerable<ValidationResults> CheckCompatibility(
            IEnumerable<AssayProfileKey> assayProfileKeysOnWorklist,
            IEnumerable<AssayProfileKey> assayProfileKeysToBeChecked, IList<int> assayProfileIdsToBeChecked)
        {
            List<ValidationResults> assayProfileCompatibilityResults = new List<ValidationResults>();
            _allSelectedAssayProfiles.Clear();

            // One results entry per key to be checked, created up front so that indexes line up
            // with assayProfileKeysToBeChecked and every candidate has an entry even on the early
            // returns below.
            for (int i = 0; i < assayProfileKeysToBeChecked.Count(); i++)
                assayProfileCompatibilityResults.Add(new ValidationResults());

            // With nothing on the worklist there is nothing to conflict with. For example, 0
            // worklist keys and 3 candidates return 3 empty results.
            if (assayProfileKeysOnWorklist.Count() == 0 || assayProfileKeysToBeChecked.Count() == 0)
                return assayProfileCompatibilityResults;

            //Check already present
            for (int i = 0; i < assayProfileKeysToBeChecked.Count(); i++)
                if (assayProfileKeysOnWorklist.Contains(assayProfileKeysToBeChecked.ElementAt(i)))
                {
                    //Profile already present
                    assayProfileCompatibilityResults[i].AddResult(
                        new ValidationResult(
                            new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_AssayAlreadyPresent_msg,
                                assayProfileKeysToBeChecked.ElementAt(i).AssayProfileName), null, string.Empty,
                            "", null));
                    _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                        new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_AssayAlreadyPresent_msg,
                            assayProfileKeysToBeChecked.ElementAt(i).AssayProfileName));
                    // Only the first candidate found on the worklist gets an error. No other check
                    // runs, and the remaining entries stay empty.
                    return assayProfileCompatibilityResults;
                }

            // Cleared here rather than at the top, so on the early returns above this list keeps
            // what the previous call left in it.
            _allSelectedRunProfiles.Clear();
            // Both helpers load profiles while the unit of work is open. Their order matters
            // because CheckNewKeyCompatibility compares candidates against the profiles that
            // CreateMasterWorklistProfile loads and narrows.
            using (_unitOfWorkFactory.Create())
            {
                CreateMasterWorklistProfile(assayProfileKeysOnWorklist);
                CheckNewKeyCompatibility(assayProfileCompatibilityResults, assayProfileIdsToBeChecked);
            }

            return assayProfileCompatibilityResults;
        }

        /// <summary>
        /// Asserts the compatibility of cycler types between the Assay Profile that is already on
        /// the master worklist and the one that has been selected for being added to the master worklist.
        /// </summary>
        /// <param name="results">Assay Profile compatibility results</param>
        /// <param name="selectedAssayProfile">The Assay Profile selected for being added to the
        /// master worklist. This profile has been checked for invalid rotor type.</param>
        private void CheckCyclerTypeCompatibility(ValidationResults results, AssayProfile selectedAssayProfile)
        {
            if (selectedAssayProfile.AllowedCyclerType == _proposedAssayProfile.AllowedCyclerType)
                return;
            // AllowedCyclerType is combined bitwise. For selected 0b01 and proposed 0b11, the AND
            // is 0b01, which equals selected, so partialContained is true and no error is added.
            // For 0b01 and 0b10, the AND is 0, which matches neither value, so an error is added.
            var partialContained = (selectedAssayProfile.AllowedCyclerType &
                                    _proposedAssayProfile.AllowedCyclerType) == selectedAssayProfile.AllowedCyclerType;
            var assayIsSubset = (selectedAssayProfile.AllowedCyclerType &
                                 _proposedAssayProfile.AllowedCyclerType) == _proposedAssayProfile.AllowedCyclerType;
            if (assayIsSubset || partialContained)
                return;
            // The error is keyed with the rotor-type property name. That key makes
            // CheckCyclingGroup skip its check for later worklist profiles compared against the
            // same candidate.
            results.AddResult(new ValidationResult(
                new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_CycleType_NotCompatible_msg,
                    _proposedAssayProfile.Name), null, PropertyNames.AssayProfile.RotorTypeNames, string.Empty, null));
            _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_CycleType_NotCompatible_msg,
                    _proposedAssayProfile.Name));
        }

        /// <summary>
        /// Applies only when both profiles restrict distribution channels. If either is
        /// unrestricted, nothing can conflict and nothing is narrowed.
        /// </summary>
        private void CheckDistributedchannelCompatibility(ValidationResults results, AssayProfile selectedAssayProfile)
        {
            if (!(selectedAssayProfile.RestrictDistributionChannel && _proposedAssayProfile.RestrictDistributionChannel))
                return;
            List<int> intersectDistributedChannels =
                selectedAssayProfile.AllowedDistributionChannels.Intersect(_proposedAssayProfile.AllowedDistributionChannels).ToList();

            // An empty intersection of channel ids is an error. For example, {1,2} against {3}
            // fails, while {1,2} against {2,3} passes.
            if (results != null && intersectDistributedChannels.Count == 0)
            {
                results.AddResult(new ValidationResult(
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_DistributionChannelsNotCompatible_msg,
                        _proposedAssayProfile.Name), null, string.Empty, "", null));
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_DistributionChannelsNotCompatible_msg,
                        _proposedAssayProfile.Name));
            }

            // With a results object the check only reports. With null it narrows the selected
            // profile to the shared channels, the same pattern as the rotor, volume and optical
            // checks.
            if (results != null)
                return;

            selectedAssayProfile.RestrictDistributionChannel = true;
            selectedAssayProfile.AllowedDistributionChannels.Clear();
            selectedAssayProfile.AllowedDistributionChannels.AddRange(intersectDistributedChannels);
        }

        /// <summary>
        /// Loads every worklist profile, then folds profiles 1..n into profile 0 so that profile 0
        /// carries only the rotor types, volumes and optical configurations they all share.
        /// </summary>
        private void CreateMasterWorklistProfile(IEnumerable<AssayProfileKey> assayProfileKeysOnWorklist)
        {
            foreach (AssayProfileKey assayProfileKey in assayProfileKeysOnWorklist)
            {
                AssayProfile selectedAssayProfile =
                    _assayProfileRepository.GetByNameVersionAndModeWithRotorTypeAndReactionVolumesPrefetched(
                        assayProfileKey);
                _allSelectedAssayProfiles.Add(selectedAssayProfile);
                _allSelectedRunProfiles.Add(selectedAssayProfile.RunProfile);
            }

            //The first element will be added for every new profile checked.
            for (int i = 1; i < assayProfileKeysOnWorklist.Count(); i++)
            {
                // Each later profile is fetched again by key and becomes _proposedAssayProfile, so
                // the null-result checks can narrow profile 0 against it. With a single worklist
                // profile, no narrowing happens.
                _proposedAssayProfile = _assayProfileRepository.GetByNameVersionAndModeWithRotorTypeAndReactionVolumesPrefetched(assayProfileKeysOnWorklist.ElementAt(i));
                CheckMasterCompatibility();
            }
        }

        /// <summary>
        /// Passing null results makes each check narrow _allSelectedAssayProfiles[0] instead of
        /// reporting. For example, rotor types {R1,R2} on profile 0 and {R2,R3} on the proposed
        /// profile leave {R2}. An empty intersection is kept silently. Cycling group, cycler type
        /// and distribution channels are not narrowed here.
        /// </summary>
        private void CheckMasterCompatibility()
        {
            CheckRotorTypes(null, _allSelectedAssayProfiles[0]);
            CheckReactionVolumes(null, _allSelectedAssayProfiles[0]);
            CheckOpticalConfiguration(null, _allSelectedAssayProfiles[0]);

            _allSelectedRunProfiles.AddRange(_allSelectedAssayProfiles.Select(
                allSelectedRunProfiles => allSelectedRunProfiles.RunProfile));
        }

        /// <summary>
        /// Loads the candidates by id and compares each one with every worklist profile. Each
        /// candidate's results go into the entry at its id's position in
        /// assayProfileIdsToBeChecked, so that list must be in the same order as the keys used to
        /// size results.
        /// </summary>
        private void CheckNewKeyCompatibility(IEnumerable<ValidationResults> results, IList<int> assayProfileIdsToBeChecked)
        {
            var proposedAssayProfiles = _assayProfileRepository.GetByIdList(assayProfileIdsToBeChecked);

            for (int i = 0; i < proposedAssayProfiles.Count(); i++)
            {
                //Profile information
                _proposedAssayProfile = proposedAssayProfiles.ElementAt(i);

                // IndexOf returns -1 for an id that is not in the list, and ElementAt(-1) then
                // throws. Every loaded profile's Id must therefore appear in the list.
                int resultIndex = assayProfileIdsToBeChecked.IndexOf(_proposedAssayProfile.Id);

                // Every worklist profile is checked, including the narrowed profile 0, so one
                // candidate can collect the same kind of error more than once.
                foreach (AssayProfile selectedAssayProfile in _allSelectedAssayProfiles)
                {
                    CheckRotorTypes(results.ElementAt(resultIndex), selectedAssayProfile);
                    CheckReactionVolumes(results.ElementAt(resultIndex), selectedAssayProfile);
                    CheckOpticalConfiguration(results.ElementAt(resultIndex), selectedAssayProfile);
                    // For the same worklist profile, this runs after the rotor-type check and
                    // before the cycler-type check. Its skip test therefore sees only keyed
                    // entries from earlier worklist profiles.
                    CheckCyclingGroup(results.ElementAt(resultIndex), selectedAssayProfile);
                    CheckCyclerTypeCompatibility(results.ElementAt(resultIndex), selectedAssayProfile);
                    CheckDistributedchannelCompatibility(results.ElementAt(resultIndex), selectedAssayProfile);
                }

                // Run profiles are checked once per candidate against all collected worklist run
                // profiles, not once per worklist profile. A null return means they can merge.
                ValidationResult thermoValidationResult =
                    CheckRunProfileMerge(_allSelectedRunProfiles, _proposedAssayProfile.RunProfile);
                if (thermoValidationResult != null)
                    results.ElementAt(resultIndex).AddResult(thermoValidationResult);
            }
        }

        /// <summary>
        /// Turns the merge service's yes-or-no answer into an optional error: it logs and returns a
        /// ValidationResult on failure, and returns null on success.
        /// </summary>
        private ValidationResult CheckRunProfileMerge(IEnumerable<RunProfile> existingProfiles, RunProfile newProfile)
        {
            if (!_runProfileCompatibilityCheckService.CanMergeRunProfiles(existingProfiles, newProfile))
            {
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_ThermoProfilesNotMergable_msg, _proposedAssayProfile.Name));

                return new ValidationResult(
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_ThermoProfilesNotMergable_msg,
                        _proposedAssayProfile.Name), null, string.Empty, "", null);
            }

            return null;
        }

        /// <summary>
        /// With results, an empty rotor-type intersection is reported. With null, the selected
        /// profile's rotor types are replaced by the intersection, even if that leaves them empty.
        /// </summary>
        private void CheckRotorTypes(ValidationResults results, AssayProfile selectedAssayProfile)
        {
            List<string> intersectRotorTypes = selectedAssayProfile.RotorTypeNames.Intersect(
                _proposedAssayProfile.RotorTypeNames).ToList();

            if (results != null && intersectRotorTypes.Count == 0)
            {
                results.AddResult(new ValidationResult(
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_RotorTypesNotCompatible_msg,
                        _proposedAssayProfile.Name), null, string.Empty, "", null));
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_RotorTypesNotCompatible_msg,
                        _proposedAssayProfile.Name));
            }

            // Reporting and narrowing are exclusive: a non-null results object never changes the
            // selected profile.
            if (results != null)
                return;

            selectedAssayProfile.RotorTypeNames.Clear();
            selectedAssayProfile.RotorTypeNames.AddRange(intersectRotorTypes);
        }

        /// <summary>
        /// Reaction volumes are doubles compared by exact equality in Intersect, so 25.0 and
        /// 25.0000001 do not count as shared.
        /// </summary>
        private void CheckReactionVolumes(ValidationResults results, AssayProfile selectedAssayProfile)
        {
            List<double> intersectReactionVolumes = selectedAssayProfile.ReactionVolumes.Intersect(
                _proposedAssayProfile.ReactionVolumes).ToList();

            if (results != null && intersectReactionVolumes.Count == 0)
            {
                // The message takes a single argument: both profile names joined with the
                // separator text from the error resources.
                results.AddResult(new ValidationResult(new RalsatraMessage(
                    ErrorMessages.MessageKeys.TalriTroImport_ReactionVolumeNotUnique_msg,
                    new object[]
                    {
                        string.Join(
                            ErrorMessages.TalriTroImport_ReactionVolumeNotUniqueSeparator_msg.ToString()
                            , new[] { selectedAssayProfile.Name, _proposedAssayProfile.Name })
                    }), null, string.Empty, "", null));

                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI, new RalsatraMessage(
                    ErrorMessages.MessageKeys.TalriTroImport_ReactionVolumeNotUnique_msg,
                    new object[]
                    {
                        string.Join(
                            ErrorMessages.TalriTroImport_ReactionVolumeNotUniqueSeparator_msg.ToString()
                            , new[] { selectedAssayProfile.Name, _proposedAssayProfile.Name })
                    }));
            }

            if (results != null)
                return;

            selectedAssayProfile.ReactionVolumes.Clear();
            selectedAssayProfile.ReactionVolumes.AddRange(intersectReactionVolumes);
        }

        /// <summary>
        /// Like the distribution-channel check, this applies only when both profiles restrict
        /// optical configurations. Otherwise it neither reports nor narrows.
        /// </summary>
        private void CheckOpticalConfiguration(ValidationResults results, AssayProfile selectedAssayProfile)
        {
            if (!(selectedAssayProfile.RestrictOpticalConfiguration && _proposedAssayProfile.RestrictOpticalConfiguration))
                return;
            List<int> intersectOpticalConfigurations =
                selectedAssayProfile.AllowedOpticalConfigurationIds.Intersect(_proposedAssayProfile.AllowedOpticalConfigurationIds).ToList();

            if (results != null && intersectOpticalConfigurations.Count == 0)
            {
                results.AddResult(new ValidationResult(
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_OpticalConfigurationNotCompatible_msg,
                        _proposedAssayProfile.Name), null, string.Empty, "", null));
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_OpticalConfigurationNotCompatible_msg,
                        _proposedAssayProfile.Name));
            }

            if (results != null)
                return;

            selectedAssayProfile.RestrictOpticalConfiguration = true;
            selectedAssayProfile.AllowedOpticalConfigurationIds.Clear();
            selectedAssayProfile.AllowedOpticalConfigurationIds.AddRange(intersectOpticalConfigurations);
        }

        /// <summary>
        /// Decision table: both NoGroup passes. Either AbsoluteExclusive fails as exclusive. Both
        /// GroupCompatible passes only with an equal CyclingGroup. Any other mix, such as NoGroup
        /// with GroupCompatible, fails as cycling group required.
        /// </summary>
        private void CheckCyclingGroup(ValidationResults results, AssayProfile selectedAssayProfile)
        {
            //If previous rotor type check validation fails then there is no point in proceeding with
            //the cycling group validation because the selected Assay Profile has a different rotor
            //type configuration, either more that one rotor configurations in the selected Assay Profile
            //or different rotor type in the selected and previous Assay Profile.
            if (selectedAssayProfile.AssayCompatibilityType == AssayCompatibilityType.NoGroup
                && _proposedAssayProfile.AssayCompatibilityType == AssayCompatibilityType.NoGroup)
                return;
            // Skips when results already hold any entry keyed with the rotor-type property name.
            // In this class, the cycler-type and cycling-group errors carry that key. results must
            // be non-null here, because Count enumerates it.
            if (results.Count(r => r.Key == PropertyNames.AssayProfile.RotorTypeNames) > 0)
                return;

            // An exclusive profile is rejected with any other grouped profile, whatever its
            // cycling group.
            if (selectedAssayProfile.AssayCompatibilityType == AssayCompatibilityType.AbsoluteExclusive
                || _proposedAssayProfile.AssayCompatibilityType == AssayCompatibilityType.AbsoluteExclusive)
            {
                results.AddResult(new ValidationResult(
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_CyclingGroup_Exclusive_msg,
                        _proposedAssayProfile.Name), null, PropertyNames.AssayProfile.RotorTypeNames, string.Empty, null));
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_CyclingGroup_Exclusive_msg,
                        _proposedAssayProfile.Name));
            }
            else if (selectedAssayProfile.AssayCompatibilityType == AssayCompatibilityType.GroupCompatible
                     && _proposedAssayProfile.AssayCompatibilityType == AssayCompatibilityType.GroupCompatible)
            {
                // Profiles in the same cycling group pass.
                if (selectedAssayProfile.CyclingGroup == _proposedAssayProfile.CyclingGroup)
                    return;

                results.AddResult(new ValidationResult(
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_CyclingGroup_NotCompatible_msg,
                        _proposedAssayProfile.Name), null, PropertyNames.AssayProfile.RotorTypeNames,
                    string.Empty, null));
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(ErrorMessages.MessageKeys.AssayCompatibility_CyclingGroup_NotCompatible_msg,
                        _proposedAssayProfile.Name));
            }
            else
            {
                // Reached when one profile is GroupCompatible and the other is NoGroup, or when
                // either has any value other than the three handled above.
                results.AddResult(new ValidationResult(
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_CyclingGroup_CyclingGroupRequired_msg,
                        _proposedAssayProfile.Name), null, PropertyNames.AssayProfile.RotorTypeNames, string.Empty, null));
                _logger.Log(RalsatraLogLevel.Error, RalsatraLogCategory.UI,
                    new RalsatraMessage(
                        ErrorMessages.MessageKeys.AssayCompatibility_CyclingGroup_CyclingGroupRequired_msg,
                        _proposedAssayProfile.Name));
            }
        }
        #endregion
    }
}
