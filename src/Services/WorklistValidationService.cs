/*
 * Turns stored worklists into transfer objects and gives each a state and tooltip messages. The
 * state is drawn from sample summaries, assay profile activation, assay kit barcode checks and
 * database locks. GetValidatedWorklists drives the work: for each worklist it calls
 * CheckWorklists, then for each assay runs the activation test and CheckActivatedAssayProfiles,
 * which calls ValidateAssayKit and the tooltip helpers. ValidateAssayKit and its caller share the
 * assayKitFailures field. Each state assignment replaces the earlier one, so a worklist keeps the
 * state set last, which CanExecuteWorklist then reads.
 */
using System.Collections.Generic;
using System.Linq;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ident.Infrastructure.Interfaces;
using Ralsatra.Theme.Utility;
using Ralsatra.ApplicationFramework.Internationalization;
using static Ident.Setup.Resources.Labels;
using Ident.ObjectModel.Worklists;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using static Ident.Setup.Resources.Messages;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Ident.Infrastructure.TransferObjects;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ident.ObjectModel.Profiles;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using System;
using Ident.Setup.Utility;

namespace Ident.Setup.Services
{
    public class WorklistValidationService : ServiceBase, IWorklistValidationService
    {
        private readonly IUnityContainer container;
        /// <summary>
        /// Resolved once at construction and read by IsAssayKitRequired each time
        /// CanExecuteWorklist runs.
        /// </summary>
        private readonly IWorklistSettingsService worklistSettingsService;
        /// <summary>
        /// Set by ValidateAssayKit to the count of material-number and kit-expiry results for one
        /// assay, read by CheckActivatedAssayProfiles and AddAssayKitInvalidTooltip, then reset to
        /// zero; lot-number results are not counted.
        /// </summary>
        private int assayKitFailures;

        public WorklistValidationService(IUnityContainer container, IEventAggregator eventAggregator, IRalsatraLoggerFacade loggerFacade)
            : base(eventAggregator, loggerFacade)
        {
            this.container = container;
            this.worklistSettingsService = container.Resolve<IWorklistSettingsService>();
        }

        /// <summary>
        /// Validate all worklists together: sample counts, assay profile activation, assay kits and locks
        /// </summary>
        public IList<WorklistTO> GetValidatedWorklists(IList<Worklist> persistentWorklists)
        {
            var validatedWorklists = new List<WorklistTO>();
            // An empty input skips every lookup and returns an empty list.
            if (persistentWorklists.Count > default(int))
            {
                // The first worklist's mode drives the sample summaries, locks and active-profile
                // filter, so every worklist in the list is checked against that one mode's data.
                var currentMode = persistentWorklists.First().ApplicationMode;

                var worklistRepository = container.Resolve<IWorklistRepository>();
                var assayRepository = container.Resolve<IAssayProfileRepository>();
                var worklistLockingService = container.Resolve<IWorklistLockingService>();
                // Summaries, locks and profiles are fetched once per call and shared by all
                // worklists in the loop.
                var worklistSampleTubeSummaries = worklistRepository.GetAllWorklistsSampleAndTubeSummary(currentMode);
                var worklistLocks = worklistRepository.GetLockedWorklists(currentMode);
                var allAssayProfiles = assayRepository.GetAllAssayProfilesWithAllowedKitMaterialNumbers();

                // Only check the asssay profiles which are activated
                var uniqueActiveAssayProfiles = allAssayProfiles.Where(item => item.ApplicationMode == currentMode && item.ActivationState == ActivationState.Activated);

                var worklistIndex = default(int);
                // The transfer objects keep the order of persistentWorklists, and worklistIndex
                // keeps the two lists in step.
                var worklistTOs = persistentWorklists.Select(WorklistTO.Create).ToList();

                foreach (var worklist in persistentWorklists)
                {
                    var worklistTO = worklistTOs.ElementAt(worklistIndex);
                    // Runs before the assay checks, so a sample state set here is replaced if any
                    // assay check below sets another state.
                    CheckWorklists(worklistSampleTubeSummaries, worklistTO);

                    // Assay Profile check
                    foreach (var assay in worklist.WorklistAssays)
                    {
                        // the key check catches profiles whose key has changed while the name stayed the same
                        // the name check catches a deactivated profile for which another profile of the same name is activated
                        if ((uniqueActiveAssayProfiles.Where(ap => ap.AssayProfileKey == assay.AssayProfileKey)).Count() == default(int) ||
                            (uniqueActiveAssayProfiles.Where(ap => ap.Name == assay.AssayProfileName)).Count() == default(int))
                        {
                            //Warning provide indication that Assay is deactivated
                            worklistTOs.ElementAt(worklistIndex).WorklistState = WorklistState.DeactivatedOrExpiredAssayProfile;
                            // Added once per failing assay, so a worklist with several deactivated
                            // assays collects several tooltips.
                            AddAssayDeactivatedTooltip(worklistTOs, worklistIndex, assay);
                        }

                        // Runs for every assay, whether or not the activation test failed, and may
                        // turn the deactivated state into the combined state with an invalid kit.
                        CheckActivatedAssayProfiles(allAssayProfiles, worklistIndex, worklistTOs, assay);

                    }

                    // Incremented before the lock check, which still works because that check uses
                    // the worklistTO taken at the top of the loop.
                    worklistIndex++;
                    // The locking service is called only when the current mode has at least one
                    // lock.
                    if (worklistLocks.Count > default(int))
                    {
                        worklistLockingService.CheckIfWorklistIsLocked(worklistTO, worklistLocks);
                    }
                }
                validatedWorklists.AddRange(worklistTOs);
            }
            return validatedWorklists;
        }

        private void CheckActivatedAssayProfiles(IList<AssayProfile> allAssayProfiles, int worklistIndex, List<WorklistTO> worklistTOs, Ident.ObjectModel.Worklists.WorklistAssay assay)
        {
            //added to validate assay kit if meterial number exists in def lib for the corrosponding assay profile
            var barcodeValidationService = container.Resolve<IBarcodeValidationService>();

            // Built from all profiles of every mode and activation state, so kits are also checked
            // for deactivated profiles; a duplicate AssayProfileKey makes ToDictionary throw an
            // ArgumentException.
            var assayProfileDictionary = allAssayProfiles.
              Select(item => new { AssayProfileKey = item.AssayProfileKey, Profile = item }).
              ToDictionary(item => item.AssayProfileKey);

            // An assay whose key matches no profile gets no kit check and no expired flag.
            if (assayProfileDictionary.Keys.Contains(assay.AssayProfileKey))
            {
                var assayProfile = assayProfileDictionary[assay.AssayProfileKey];

                // ValidateAssayKit also sets assayKitFailures, which the branches below read.
                if (!ValidateAssayKit(assay, assayProfile.Profile, barcodeValidationService))
                {
                    // Example: a deactivated profile whose kit fails only the lot-number check
                    // still becomes DeactivatedOrExpiredAssayProfileAndInvalidAssayKit, even
                    // though assayKitFailures is zero.
                    if (worklistTOs.ElementAt(worklistIndex).WorklistState == WorklistState.DeactivatedOrExpiredAssayProfile)
                    {
                        // First deactive the assay and then verify it assay kit is valid or not
                        worklistTOs.ElementAt(worklistIndex).WorklistState = WorklistState.DeactivatedOrExpiredAssayProfileAndInvalidAssayKit;
                    }
                    else if (assayKitFailures > 0)
                    {
                        // Reached only when a material-number or expiry check failed; a kit
                        // failing only the lot-number check keeps its current state but still gets
                        // a warning tooltip.
                        worklistTOs.ElementAt(worklistIndex).WorklistState = WorklistState.InvalidAssayKit;
                    }

                    // Must run before the reset below, since it chooses between error and warning
                    // by assayKitFailures.
                    AddAssayKitInvalidTooltip(worklistTOs, worklistIndex, assay);
                    // Cleared so this assay's count does not carry into the next assay.
                    assayKitFailures = default(int);
                }

                // Checked apart from the kit result, using the profile's own activation state
                // whatever its mode.
                if (assayProfile.Profile.ActivationState == ActivationState.Deactivated)
                {
                    worklistTOs.ElementAt(worklistIndex).RefersExpiredAssayProfile = true;
                }
            }
        }

        private static void CheckWorklists(IList<WorklistSampleAndTubeSummaryTO> worklistSampleTubeSummaries, WorklistTO worklistTo)
        {
            // A worklist with no matching summary keeps its sample count and state unchanged.
            var worklistSampleTubeSummary = worklistSampleTubeSummaries.FirstOrDefault(sts => sts.WorklistId == worklistTo.WorklistId);
            if (worklistSampleTubeSummary != default(WorklistSampleAndTubeSummaryTO))
            {
                worklistTo.Samples = (int)worklistSampleTubeSummary.SampleCount;
                // Invalid samples
                if (worklistSampleTubeSummary.InvalidSampleCount > default(long))
                {
                    // Invalid samples take precedence: when both counts are positive, only the
                    // invalid-samples state and tooltip are set.
                    worklistTo.WorklistState = WorklistState.InvalidSamples;
                    worklistTo.ErrorWarningMessages.Add(new WarningMessageItem(new RalsatraMessage(Ident.Setup.Resources.Labels.MessageKeys.WorklistSelectionButtonValidationErrorTooltip_InvalidSamples_lbl)));
                }
                // Unclear samples
                else if (worklistSampleTubeSummary.UnclearSampleCount > default(long))
                {
                    worklistTo.WorklistState = WorklistState.UnclearSamples;
                    worklistTo.ErrorWarningMessages.Add(new WarningMessageItem(new RalsatraMessage(Ident.Setup.Resources.Labels.MessageKeys.WorklistSelectionButtonValidationErrorTooltip_UnclearSamples_lbl)));
                }
            }
        }
        //Check if the worklist settings require an assay kit
        private bool IsAssayKitRequired()
        {
            // True when any one of the three kit fields is required by the worklist settings.
            return (worklistSettingsService.RequireMaterialNumber ||
                worklistSettingsService.RequireExpiryDate ||
                  worklistSettingsService.RequireLotNumber);
        }

        //Add tool tip message if assay kit is invalid
        private void AddAssayKitInvalidTooltip(List<WorklistTO> worklistTOs, int worklistIndex, Ident.ObjectModel.Worklists.WorklistAssay assay)
        {

            //Override the validation messge if asssay kit has validation failure
            if (assayKitFailures > default(int))
            {
                // Material-number or expiry failures give an error item; a failure without them,
                // such as a lot-number-only failure, adds the same message as a warning.
                worklistTOs.ElementAt(worklistIndex).ErrorWarningMessages.Add(new ValidationErrorMessageItem(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistView_ValidationErrorTooltip_AssayKitInvalid_lbl, assay.AssayProfileName)));
            }
            else
            {
                worklistTOs.ElementAt(worklistIndex).ErrorWarningMessages.Add(new WarningMessageItem(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistView_ValidationErrorTooltip_AssayKitInvalid_lbl, assay.AssayProfileName)));
            }
        }

        //Add tool tip message for Assay deactivated
        private static void AddAssayDeactivatedTooltip(IEnumerable<WorklistTO> worklistTOs, int worklistIndex, Ident.ObjectModel.Worklists.WorklistAssay assay)
        {
            // The message names both the assay profile and its version.
            worklistTOs.ElementAt(worklistIndex).ErrorWarningMessages.Add(new ValidationErrorMessageItem(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistView_ValidationErrorTooltip_AssayDeactivated_lbl, assay.AssayProfileName, assay.AssayProfileVersion)));
        }

        private bool ValidateAssayKit(Ident.ObjectModel.Worklists.WorklistAssay assay, AssayProfile assayProfile, IBarcodeValidationService barcodeValidationService)
        {
            // All three checks add to one result collection, so each check runs even after an
            // earlier one fails.
            ValidationResults assayKitConstrainResultsMaterial = new ValidationResults();

            assayKitConstrainResultsMaterial.AddAllResults(
                barcodeValidationService.CheckMaterialNumber(assay.AssayProfileName,
                assay.AssayKit.MaterialNumber, assayProfile));

            assayKitConstrainResultsMaterial.AddAllResults(
                barcodeValidationService.CheckLotNumber(assay.AssayProfileName,
                assay.AssayKit.LotNumber));

            assayKitConstrainResultsMaterial.AddAllResults(
                barcodeValidationService.CheckKitExpiryDate(assay.AssayProfileName,
                assay.AssayKit.ExpiryDate));

            // Example: a wrong material number plus an expired kit count 2, while a bad lot number
            // alone counts 0 here yet still makes the method return false.
            assayKitFailures = assayKitConstrainResultsMaterial.Where(r => r.Tag == ValidationErrors.AssayKitExpiredValidationErrorTag || r.Tag == ValidationErrors.MaterialNumberValidationErrorTag).Count();
            // The kit is valid only when no check returned any result.
            return (assayKitConstrainResultsMaterial.Count() == default(int));
        }

        /// <summary>
        /// Checks whether the selected worklist can be executed
        /// </summary>
        /// <param name="worklist">The selected worklist.</param>
        /// <returns>true if executable otherwise false</returns>
        public bool CanExecuteWorklist(WorklistTO worklist)
        {
            // For a database-locked worklist every blocking condition below is skipped, leaving
            // the result to IsExecutable alone; invalid or unclear samples are not among these
            // conditions and do not block here.
            var cannotExecuteWorklist = (!worklist.IsDatabaseLocked &&
                                        (worklist.WorklistState == WorklistState.DeactivatedOrExpiredAssayProfile ||
                                        (worklist.WorklistState == WorklistState.InvalidAssayKit && IsAssayKitRequired()) ||
                                         worklist.WorklistState == WorklistState.DeactivatedOrExpiredAssayProfileAndInvalidAssayKit ||
                                         worklist.CanRunProhibited ||
                                         worklist.WorklistRunStatus == WorklistRunStatus.Aborted));

            // Example: state InvalidAssayKit with none of the three kit settings required is not
            // blocked, so the result equals IsExecutable.
            return !cannotExecuteWorklist && worklist.IsExecutable;
        }
    }
}
