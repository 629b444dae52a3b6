/*
 * Decides whether the run profiles of assays can share one run, and builds a merged run profile.
 * CanMergeRunProfiles compares the sequences of cycling steps. MergeRunProfiles loads each assay
 * profile by key from the repository, takes the first available steps and collects the channel
 * setups by name.
 */
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay.Run;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;

namespace Ident.Setup.Services
{
    public interface IRunProfileCompatibilityCheckService
    {
        bool CanMergeRunProfiles(IEnumerable<RunProfile> existingProfiles, RunProfile newProfile);

        RunProfile MergeRunProfiles(IList<AssayProfileKey> assayProfileKeys);
    }

    /// <summary>
    /// Checks whether the run profiles of several assays can run together in one run, and merges them.
    /// Run profiles merge when their thermal profiles (cycling steps) are the same; the merged profile has the channels of all.
    /// </summary>
    public class RunProfileCompatibilityCheckService : ServiceBase, IRunProfileCompatibilityCheckService
    {
        private readonly IAssayProfileRepository _assayProfileRepository;

        public RunProfileCompatibilityCheckService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IAssayProfileRepository assayProfileRepository)
            : base(eventAggregator, logger)
        {
            _assayProfileRepository = assayProfileRepository;
        }

        [Tag("ServiceCall")]
        public bool CanMergeRunProfiles(IEnumerable<RunProfile> existingProfiles, RunProfile newProfile)
        {
            // Null entries are dropped, so they neither block the merge nor count as existing
            // profiles.
            var profiles = existingProfiles.Where(p => p != null).ToList();
            // With no new profile, or no non-null existing profile, there is nothing to conflict
            // with, so the merge is allowed.
            if (newProfile == null || profiles.Count == 0)
                return true;

            // SequenceEqual compares step by step with each step's Equals, so the same steps in
            // another order do not match.
            return profiles.All(p => p.CyclingSteps.SequenceEqual(newProfile.CyclingSteps));
        }

        [Tag("ServiceCall")]
        public RunProfile MergeRunProfiles(IList<AssayProfileKey> assayProfileKeys)
        {
            var merged = new RunProfile();
            // Assay profiles without a RunProfile are skipped and add neither steps nor channels.
            foreach (var runProfile in assayProfileKeys.Select(key => _assayProfileRepository.GetByNameVersionAndMode(key).RunProfile).Where(p => p != null))
            {
                // Only the first non-null profile's cycling steps are taken; later profiles' steps
                // are not compared here, since CanMergeRunProfiles does that.
                if (merged.CyclingSteps.Count == 0)
                    merged.CyclingSteps.AddRange(runProfile.CyclingSteps);

                // A setup is added only if no setup of that name is already merged, so the earlier
                // assay's setup wins; e.g. channels A,B then B,C give A,B,C.
                merged.ChannelSetups.AddRange(runProfile.ChannelSetups.Where(cs => merged.ChannelSetups.All(m => m.Name != cs.Name)));
            }

            return merged;
        }
    }
}
