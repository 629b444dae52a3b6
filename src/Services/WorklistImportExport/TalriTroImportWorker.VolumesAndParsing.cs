/*
 * Checks whether the usable tubes at each output position all name the same sample input and
 * eluate volume pair, reports where candidate assay profiles disagree, and picks the profile that
 * matches. AreVolumePairsIdentical drives the check: it feeds each tube through GetVolumePairs,
 * retries with Ok-only tubes when Warning tubes cause the disagreement, and then calls
 * AddErrorMessages and SetCurrentVolumePair. Its out list of distinct pairs is the form
 * RetrieveMatchingAssayProfile takes. Results are shared through instance fields: the
 * no-valid-samples flag, the current raw volume pair and the error list of the current process
 * slot. Static helpers parse invariant-culture numbers and compact timestamps, and pick the worst
 * of a set of statuses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using Ident.ObjectModel;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Internationalization;
using Error = Ident.Setup.Resources.ErrorMessages;

namespace Ident.Setup.Services.WorklistImportExport
{
    public partial class TalriTroImportWorker :
        WorkerThreadBase<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        /// <summary>
        /// Returns true when the usable tubes yield exactly one distinct volume pair, either at
        /// first or after Warning tubes are dropped. On a mismatch it returns false and adds one
        /// message per disagreeing profile and position pair. The out volumes list is null only
        /// when no tube was usable.
        /// </summary>
        private bool AreVolumePairsIdentical(IList<AssayProfile> candidates, IEnumerable<AssayPointTrackNode> assayPoints,
            out IList<Tuple<double?, double?>> volumes)
        {
            double? volumeOne;
            double? volumeTwo;

            // Maps each output position to its parsed pair, with non-positive values stored as
            // null. It is filled together with positionTypeVolumes, so both hold the same keys.
            var positionVolumes = new Dictionary<string, Tuple<double?, double?>>();

            // Holds the mapped sample type and the raw volume strings per position, used only to
            // build message arguments.
            var positionTypeVolumes = new Dictionary<string, Tuple<SampleType, string, string>>();

            // Checks SampleInputVolume and EluteVolume between "Consumed" and "Partial" tubes
            foreach (var tube in assayPoints)
            {
                // Only Ok and Warning tubes count, and tubes in any other mapped state are
                // skipped.
                if (MapAssayPointState(tube.AssayPointState) == UpstreamStatus.Ok ||
                    MapAssayPointState(tube.AssayPointState) == UpstreamStatus.Warning)
                {
                    GetVolumePairs(positionVolumes, positionTypeVolumes, tube, out volumeOne, out volumeTwo);
                }
            }

            // No tube was usable, so the caller is told through the flag and gets no volumes.
            if (positionVolumes.Count == 0)
            {
                volumes = null;
                _hasNoValidSamples = true;
                return false;
            }

            // Tuple equality compares values, so positions with (10,50), (10,50) and (20,50) give
            // two distinct pairs.
            volumes = positionVolumes.Values.Distinct().ToList();

            var isSucceeded = false;

            if (volumes.Count > 1)
            {
                // With no candidates, it returns false without adding messages or setting the
                // current pair.
                if (candidates.Count == 0)
                {
                    return false;
                }

                // Warning tubes may carry the stray volumes, so the check runs again using only Ok
                // tubes.
                if (ExistUnclearSamples(assayPoints))
                {
                    var positionVolumesTemp = new Dictionary<string, Tuple<double?, double?>>();
                    var positionTypeVolumesTemp = new Dictionary<string, Tuple<SampleType, string, string>>();
                    volumeOne = null;
                    volumeTwo = null;
                    // Checks SampleInputVolume and EluteVolume of tubes that are "Completed" without accepting any tube states with warnings
                    foreach (var tube in assayPoints)
                    {
                        if (MapAssayPointState(tube.AssayPointState) == UpstreamStatus.Ok)
                        {
                            GetVolumePairs(positionVolumesTemp, positionTypeVolumesTemp, tube, out volumeOne, out volumeTwo);
                        }
                    }

                    // The list is reassigned here, so after the retry the caller receives the
                    // Ok-only pairs whether it succeeds or fails.
                    volumes = positionVolumesTemp.Values.Distinct().ToList();
                    // The count is zero when no tube is Ok, and that case counts as a failure too.
                    if (volumes.Count == 1)
                    {
                        isSucceeded = true;
                        positionVolumes.Clear();
                        positionTypeVolumes.Clear();

                        positionVolumes = positionVolumesTemp;
                        positionTypeVolumes = positionTypeVolumesTemp;
                    }
                }

                if (!isSucceeded)
                {
                    // On failure the messages come from the original Ok-plus-Warning dictionaries.
                    AddErrorMessages(candidates, positionVolumes, positionTypeVolumes);

                    // The current pair is still recorded on failure.
                    SetCurrentVolumePair(assayPoints);

                    return false;
                }
            }

            SetCurrentVolumePair(assayPoints);

            return true;
        }

        private void SetCurrentVolumePair(IEnumerable<AssayPointTrackNode> assayPoints)
        {
            // Ok tubes are preferred, then Warning tubes. Within this file it is only reached
            // after at least one such tube filled a position.
            var okTube = assayPoints.FirstOrDefault(a => MapAssayPointState(a.AssayPointState) == UpstreamStatus.Ok);
            if (okTube == null)
            {
                okTube = assayPoints.FirstOrDefault(a => MapAssayPointState(a.AssayPointState) == UpstreamStatus.Warning);
            }

            // If either raw string is null, the previously stored pair stays in place.
            if (okTube.SampleInputVolume != null && okTube.EluateVolume != null)
            {
                _currentVolumePair = new Tuple<string, string>(okTube.SampleInputVolume, okTube.EluateVolume);
            }
        }

        private void AddErrorMessages(
            IList<AssayProfile> candidates, 
            Dictionary<string, Tuple<double?, double?>> positionVolumes, 
            Dictionary<string, Tuple<SampleType, string, string>> positionTypeVolumes)
        {
            // Every candidate is paired with every position, so 2 profiles and 3 positions give up
            // to 6 checks. The result is materialised before messages are added.
            foreach (var item in candidates
                .Select(assayProfile => new { assayProfile, volumePair = new Tuple<double?, double?>(assayProfile.SampleInputVolume, assayProfile.EluateVolume) })
                .SelectMany(
                    a => positionVolumes,
                    (a, item) => new { a, item })
                .Where(a => !a.item.Value.Equals(a.a.volumePair))
                .Select(a => new Tuple<string, string, SampleType, string, string, double?, double?>(
                                        a.item.Key, 
                                        a.a.assayProfile.ProfileName,
                                        positionTypeVolumes[a.item.Key].Item1, 
                                        positionTypeVolumes[a.item.Key].Item2, 
                                        positionTypeVolumes[a.item.Key].Item3, 
                                        a.a.assayProfile.SampleInputVolume, 
                                        a.a.assayProfile.EluateVolume))
                .ToList())
            {
                // The message arguments are: position, profile name, sample type, the tube's raw
                // input and eluate strings, then the profile's volumes.
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(Error.MessageKeys.TalriTroImport_TubeSpecifiesWrongVolume_msg, 
                                                                 item.Item1, item.Item2, 
                                                                 item.Item3, item.Item4, item.Item5, item.Item6, item.Item7));
            }
        }

        private static void GetVolumePairs(Dictionary<string, Tuple<double?, double?>> positionVolumes, 
                                           Dictionary<string, Tuple<SampleType, string, string>> positionTypeVolumes,
                                           AssayPointTrackNode tube, out double? volumeOne, out double? volumeTwo)
        {
            // Blank or unparseable strings become 0.0, and the checks below then turn them into
            // null.
            var sampleInputVolume = ParseDouble(tube.SampleInputVolume);
            var eluateVolume = ParseDouble(tube.EluateVolume);

            // Zero and negative values are treated as absent, so "0", "-5" and "abc" all store
            // null.
            if (sampleInputVolume > 0)
            {
                volumeOne = sampleInputVolume;
            }
            else
            {
                volumeOne = null;
            }

            if (eluateVolume > 0)
            {
                volumeTwo = eluateVolume;
            }
            else
            {
                volumeTwo = null;
            }

            // Only the first usable tube seen at a position sets its pair, and later tubes there
            // are ignored.
            if (!positionVolumes.ContainsKey(tube.OutputPosition))
            {
                positionVolumes.Add(tube.OutputPosition, new Tuple<double?, double?>(volumeOne, volumeTwo));
            }

            if (!positionTypeVolumes.ContainsKey(tube.OutputPosition))
            {
                positionTypeVolumes.Add(tube.OutputPosition, 
                                        new Tuple<SampleType, string, string>(MapSampleType(tube.SampleType).Item2, 
                                                                              tube.SampleInputVolume, tube.EluateVolume));
            }
        }

        private bool ExistUnclearSamples(IEnumerable<AssayPointTrackNode> assayPoints)
        {
            return assayPoints.FirstOrDefault(a => MapAssayPointState(a.AssayPointState) == UpstreamStatus.Warning) != null;
        }

        private AssayProfile RetrieveMatchingAssayProfile(IList<AssayProfile> candidates, IList<Tuple<double?, double?>> volumes, 
                                                          AssayParameterSetName assayParameterSetDetails)
        {
            // Needs a non-empty volumes list. Only the first pair is used, which fits the
            // single-pair success case.
            var volumeOne = volumes.First().Item1;
            var volumeTwo = volumes.First().Item2;

            if (candidates.Count == 0)
            {
                return null;
            }

            // Nullable equality lets a null profile volume match a null tube volume.
            var assayProfiles = candidates.Where(p => p.SampleInputVolume == volumeOne && p.EluateVolume == volumeTwo).ToList();
            if (assayProfiles.Count > 0)
            {
                // Narrowing by the parameter set must leave exactly one profile, and zero or
                // several matches return null.
                assayProfiles = GetAssayProfilesForAssayParameterSetName(assayProfiles, assayParameterSetDetails);
                if (assayProfiles.Count == 1)
                {
                    return assayProfiles.First();
                }
            }
            return null;
        }

        private static DateTime? ParseDateTime(string dateString)
        {
            // At least 21 characters are required, although only the first 17 are read.
            if (string.IsNullOrWhiteSpace(dateString) || dateString.Length < 21)
            {
                return null;
            }

            // Expected layout: four-digit year, two-digit month, two-digit day, one skipped
            // character, then eight time characters. These are rebuilt as "yyyy-MM-ddT" plus the
            // time.
            var year = dateString.Substring(0, 4);
            var month = dateString.Substring(4, 2);
            var day = dateString.Substring(6, 2);
            var t = dateString.Substring(9, 8);
            var dateString2 = year + "-" + month + "-" + day + "T" + t;

            DateTime date;
            // An invalid date or time makes TryParse fail, and null is returned.
            if (System.DateTime.TryParse(dateString2, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                return date;
            }

            return null;
        }

        private static double ParseDouble(string doubleString)
        {
            if (string.IsNullOrWhiteSpace(doubleString))
            {
                return 0.0;
            }

            double parsedValue;
            // Invariant culture with Float allows a dot decimal point but no group separators, so
            // "12.5" gives 12.5 and "12,5" falls through to 0.0.
            if (double.TryParse(doubleString, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedValue))
            {
                return parsedValue;
            }

            return 0.0;
        }

        private static UpstreamStatus SelectWorstUpstreamStatus(ICollection<UpstreamStatus> upstreamStatuses)
        {
            // An empty collection gives None.
            if (!upstreamStatuses.Any())
            {
                return UpstreamStatus.None;
            }

            var result = UpstreamStatus.None;
            // Severity order is Error over Warning over Ok. A collection holding none of these
            // also stays None.
            if (upstreamStatuses.Contains(UpstreamStatus.Error))
            {
                result = UpstreamStatus.Error;
            }
            else if (upstreamStatuses.Contains(UpstreamStatus.Warning))
            {
                result = UpstreamStatus.Warning;
            }
            else if (upstreamStatuses.Contains(UpstreamStatus.Ok))
            {
                result = UpstreamStatus.Ok;
            }

            return result;
        }
    }
}
