// Stand-in for the host's database and repositories: an in-memory database (one per application, registered as a
// singleton) and the repositories over it, which really store, find and delete.
//
// Conventions of this stand-in (the host's database decides them; the module relies on them):
// - SaveOrUpdate gives an object without an id (0) the next id, and its assays and samples too; it stores the object
//   itself (like a session's identity map: what a caller changes on a loaded object is the stored object).
// - Worklists "made by the automatic import" are those with Source QS (the TalriTro import's); all others are manual.
// - GetManualWorklistsByStatus(Completed) returns the processed worklists (marked as finished, or run status Completed
//   or Aborted); (Enabled) the unprocessed ones (all others); any other status the worklists with exactly that status.
// - A sample counts in a worklist's summary if it is not a control or empty tube; it is invalid if its upstream status
//   is Error, Aborted, RejectedCustomer, RejectedOperator or SelectedAssayProfileInvalid, and unclear if it is Warning,
//   Haemolytic, Icteric, Lipemic, NoUpstreamResult or SelectedAssayProfileUnclear.
using System;
using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.ApplicationErrorMessages;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.OverallApplicationVariables;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.ObjectModel.Persistence
{
    /// <summary>The host's database, in memory: its tables and the object locks.</summary>
    public class InMemoryDatabase
    {
        private readonly object sync = new object();
        private readonly List<ObjectLock> locks = new List<ObjectLock>();
        private readonly Dictionary<Guid, Action<ObjectLock>> lockLostHandlers = new Dictionary<Guid, Action<ObjectLock>>();
        private int nextId = 1;

        public InMemoryDatabase()
        {
            this.Worklists = new List<Worklist>();
            this.AssayProfiles = new List<AssayProfile>();
            this.RotorTypes = new List<RotorType>
            {
                new RotorType("72-Well Rotor", 72) { Id = 1, RotorGeneId = 1 },
                new RotorType("36-Well Rotor", 36) { Id = 2, RotorGeneId = 2 },
                new RotorType("Rotor-Disc 100", 100) { Id = 3, RotorGeneId = 3 }
            };
            this.nextId = 4;
            this.TalriTroAutoImportErrors = new List<TalriTroAutoImportError>();
        }

        /// <summary>Guards every access to the tables (repositories are used from worker threads).</summary>
        public object SyncRoot
        {
            get { return this.sync; }
        }

        public List<Worklist> Worklists { get; private set; }

        public List<AssayProfile> AssayProfiles { get; private set; }

        public List<RotorType> RotorTypes { get; private set; }

        public List<TalriTroAutoImportError> TalriTroAutoImportErrors { get; private set; }

        public ApplicationVariables ApplicationVariables { get; set; }

        /// <summary>The database's clock (UTC).</summary>
        public DateTime Now
        {
            get { return DateTime.UtcNow; }
        }

        public int NextId()
        {
            lock (this.sync)
            {
                return this.nextId++;
            }
        }

        /// <summary>A copy of the locks held now.</summary>
        public IList<ObjectLock> GetLocks(string lockGroup)
        {
            lock (this.sync)
            {
                return this.locks.Where(l => l.LockGroup == lockGroup).Select(Copy).ToList();
            }
        }

        /// <summary>Acquires the lock on an object for an owner: succeeds if nobody holds it, the owner holds it already, or the lock has expired.</summary>
        public ObjectLockResult AcquireLock(string lockGroup, int objectId, Guid ownerId, string userName)
        {
            ObjectLock lost = null;
            Action<ObjectLock> notify = null;
            ObjectLockResult result;
            lock (this.sync)
            {
                var existing = this.locks.FirstOrDefault(l => l.LockGroup == lockGroup && l.ObjectId == objectId);
                if (existing != null && existing.OwnerId != ownerId && existing.ExpiryTime > this.Now)
                {
                    return new ObjectLockResult(false, existing.Username);
                }

                if (existing != null && existing.OwnerId != ownerId)
                {
                    lost = Copy(existing);
                    this.lockLostHandlers.TryGetValue(existing.OwnerId, out notify);
                }

                if (existing != null)
                {
                    this.locks.Remove(existing);
                }

                this.locks.Add(new ObjectLock
                {
                    LockGroup = lockGroup,
                    ObjectId = objectId,
                    OwnerId = ownerId,
                    Username = userName,
                    AcquiredTime = this.Now,
                    ExpiryTime = DateTime.MaxValue
                });
                result = new ObjectLockResult(true, userName);
            }

            if (lost != null && notify != null)
            {
                notify(lost);
            }

            return result;
        }

        /// <summary>
        /// Another owner (e.g. another user's application) takes the lock over, whoever holds it; the former owner is told
        /// that it lost the lock. Returns the new owner's id.
        /// </summary>
        public Guid TakeOverLock(string lockGroup, int objectId, string userName)
        {
            var ownerId = Guid.NewGuid();
            this.ExpireLock(lockGroup, objectId);
            this.AcquireLock(lockGroup, objectId, ownerId, userName);
            return ownerId;
        }

        /// <summary>Lets the lock expire: from now on any owner may take it.</summary>
        public void ExpireLock(string lockGroup, int objectId)
        {
            lock (this.sync)
            {
                foreach (var l in this.locks.Where(l => l.LockGroup == lockGroup && l.ObjectId == objectId))
                {
                    l.ExpiryTime = this.Now;
                }
            }
        }

        /// <summary>Releases the owner's lock on an object; a lock of another owner stays.</summary>
        public void ReleaseLock(string lockGroup, int objectId, Guid ownerId)
        {
            lock (this.sync)
            {
                this.locks.RemoveAll(l => l.LockGroup == lockGroup && l.ObjectId == objectId && l.OwnerId == ownerId);
            }
        }

        /// <summary>Releases every lock the owner holds.</summary>
        public void ReleaseAllLocks(Guid ownerId)
        {
            lock (this.sync)
            {
                this.locks.RemoveAll(l => l.OwnerId == ownerId);
            }
        }

        /// <summary>Registers the callback that tells an owner it lost one of its locks to another owner.</summary>
        public void SetLockLostHandler(Guid ownerId, Action<ObjectLock> handler)
        {
            lock (this.sync)
            {
                if (handler == null)
                {
                    this.lockLostHandlers.Remove(ownerId);
                }
                else
                {
                    this.lockLostHandlers[ownerId] = handler;
                }
            }
        }

        private static ObjectLock Copy(ObjectLock l)
        {
            return new ObjectLock
            {
                LockGroup = l.LockGroup,
                ObjectId = l.ObjectId,
                OwnerId = l.OwnerId,
                Username = l.Username,
                AcquiredTime = l.AcquiredTime,
                ExpiryTime = l.ExpiryTime
            };
        }
    }

    public class WorklistRepository : IWorklistRepository
    {
        private static readonly UpstreamStatus[] InvalidStatuses =
        {
            UpstreamStatus.Error, UpstreamStatus.Aborted, UpstreamStatus.RejectedCustomer, UpstreamStatus.RejectedOperator,
            UpstreamStatus.SelectedAssayProfileInvalid
        };

        private static readonly UpstreamStatus[] UnclearStatuses =
        {
            UpstreamStatus.Warning, UpstreamStatus.Haemolytic, UpstreamStatus.Icteric, UpstreamStatus.Lipemic,
            UpstreamStatus.NoUpstreamResult, UpstreamStatus.SelectedAssayProfileUnclear
        };

        private readonly InMemoryDatabase database;

        public WorklistRepository(InMemoryDatabase database)
        {
            this.database = database;
        }

        public IList<Worklist> GetAll()
        {
            return this.Query(w => true);
        }

        public Worklist GetById(int id)
        {
            return this.Query(w => w.Id == id).FirstOrDefault();
        }

        public Worklist GetByIdPrefetched(int id)
        {
            return this.GetById(id);
        }

        public Worklist GetByNameIgnoreCase(string name, ApplicationMode mode)
        {
            return this.Query(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase) && w.ApplicationMode == mode).FirstOrDefault();
        }

        public Worklist GetByNamePrefetched(string name, ApplicationMode mode)
        {
            return this.GetByNameIgnoreCase(name, mode);
        }

        public IList<Worklist> GetManualWorklistsByStatus(WorklistRunStatus status, ApplicationMode mode)
        {
            Func<Worklist, bool> statusMatches;
            if (status == WorklistRunStatus.Completed)
            {
                statusMatches = IsProcessed;
            }
            else if (status == WorklistRunStatus.Enabled)
            {
                statusMatches = w => !IsProcessed(w);
            }
            else
            {
                statusMatches = w => w.WorklistRunStatus == status;
            }

            return this.Query(w => w.ApplicationMode == mode && !IsAutoGenerated(w) && statusMatches(w));
        }

        public IList<Worklist> GetAutoGeneratedWorklists(ApplicationMode mode)
        {
            return this.Query(w => w.ApplicationMode == mode && IsAutoGenerated(w));
        }

        public IList<ObjectLock> GetLockedWorklists(ApplicationMode mode)
        {
            var ids = new HashSet<int>(this.Query(w => w.ApplicationMode == mode).Select(w => w.Id));
            return this.database.GetLocks(InfrastructureConstants.LIMS_LOCK_GROUP).Where(l => ids.Contains(l.ObjectId)).ToList();
        }

        public IList<WorklistSampleAndTubeSummaryTO> GetAllWorklistsSampleAndTubeSummary(ApplicationMode mode)
        {
            return this.Query(w => w.ApplicationMode == mode).Select(w =>
            {
                var samples = w.WorklistAssays.SelectMany(a => a.WorklistSamples)
                    .Where(s => s.SampleType != SampleType.Control && s.SampleType != SampleType.EmptyTube).ToList();
                return new WorklistSampleAndTubeSummaryTO
                {
                    WorklistId = w.Id,
                    SampleCount = samples.Count,
                    InvalidSampleCount = samples.Count(s => InvalidStatuses.Contains(s.UpstreamStatus)),
                    UnclearSampleCount = samples.Count(s => UnclearStatuses.Contains(s.UpstreamStatus))
                };
            }).ToList();
        }

        public void SaveOrUpdate(Worklist worklist)
        {
            if (worklist == null)
            {
                throw new ArgumentNullException("worklist");
            }

            lock (this.database.SyncRoot)
            {
                if (worklist.Id == 0)
                {
                    worklist.Id = this.database.NextId();
                }

                foreach (var assay in worklist.WorklistAssays)
                {
                    if (assay.Id == 0)
                    {
                        assay.Id = this.database.NextId();
                    }

                    foreach (var sample in assay.WorklistSamples.Where(s => s.Id == 0))
                    {
                        sample.Id = this.database.NextId();
                    }
                }

                var stored = this.database.Worklists.FindIndex(w => w.Id == worklist.Id);
                if (stored < 0)
                {
                    this.database.Worklists.Add(worklist);
                }
                else
                {
                    this.database.Worklists[stored] = worklist;
                }
            }
        }

        public void Delete(Worklist worklist)
        {
            if (worklist == null)
            {
                throw new ArgumentNullException("worklist");
            }

            lock (this.database.SyncRoot)
            {
                this.database.Worklists.RemoveAll(w => ReferenceEquals(w, worklist) || (worklist.Id != 0 && w.Id == worklist.Id));
            }
        }

        private static bool IsAutoGenerated(Worklist worklist)
        {
            return worklist.Source == WorklistSource.QS;
        }

        private static bool IsProcessed(Worklist worklist)
        {
            return worklist.IsMarkedAsFinished || worklist.WorklistRunStatus == WorklistRunStatus.Completed
                || worklist.WorklistRunStatus == WorklistRunStatus.Aborted;
        }

        private IList<Worklist> Query(Func<Worklist, bool> predicate)
        {
            lock (this.database.SyncRoot)
            {
                return this.database.Worklists.Where(predicate).ToList();
            }
        }
    }

    public class AssayProfileRepository : IAssayProfileRepository
    {
        private readonly InMemoryDatabase database;

        public AssayProfileRepository(InMemoryDatabase database)
        {
            this.database = database;
        }

        public AssayProfile GetById(int id)
        {
            return this.Query(p => p.Id == id).FirstOrDefault();
        }

        public IList<AssayProfile> GetByIdList(IEnumerable<int> ids)
        {
            var set = new HashSet<int>(ids);
            return this.Query(p => set.Contains(p.Id));
        }

        public AssayProfile GetByNameVersionAndMode(AssayProfileKey key)
        {
            return key == null ? null : this.Query(p => key.Equals(p.AssayProfileKey)).FirstOrDefault();
        }

        public AssayProfile GetByNameVersionAndModePrefetched(AssayProfileKey key)
        {
            return this.GetByNameVersionAndMode(key);
        }

        public AssayProfile GetByNameVersionAndModeWithRotorTypeAndReactionVolumesPrefetched(AssayProfileKey key)
        {
            return this.GetByNameVersionAndMode(key);
        }

        public IList<AssayProfile> GetAllActiveAssayProfilesByApplicationMode(ApplicationMode mode)
        {
            return this.Query(p => p.ApplicationMode == mode && p.ActivationState == ActivationState.Activated);
        }

        public IList<AssayProfile> GetAllManualAssayProfiles(ApplicationMode mode)
        {
            return this.GetAllActiveAssayProfilesByApplicationMode(mode);
        }

        public IList<AssayProfile> GetAllAssayProfilesWithAllowedKitMaterialNumbers()
        {
            return this.Query(p => true);
        }

        public void SaveOrUpdate(AssayProfile assayProfile)
        {
            lock (this.database.SyncRoot)
            {
                if (assayProfile.Id == 0)
                {
                    assayProfile.Id = this.database.NextId();
                }

                this.database.AssayProfiles.RemoveAll(p => p.Id == assayProfile.Id);
                this.database.AssayProfiles.Add(assayProfile);
            }
        }

        public void Delete(AssayProfile assayProfile)
        {
            lock (this.database.SyncRoot)
            {
                this.database.AssayProfiles.RemoveAll(p => ReferenceEquals(p, assayProfile) || (assayProfile.Id != 0 && p.Id == assayProfile.Id));
            }
        }

        private IList<AssayProfile> Query(Func<AssayProfile, bool> predicate)
        {
            lock (this.database.SyncRoot)
            {
                return this.database.AssayProfiles.Where(predicate).ToList();
            }
        }
    }

    public class RotorTypeRepository : IRotorTypeRepository
    {
        private readonly InMemoryDatabase database;

        public RotorTypeRepository(InMemoryDatabase database)
        {
            this.database = database;
        }

        public IList<RotorType> GetAll()
        {
            lock (this.database.SyncRoot)
            {
                return this.database.RotorTypes.ToList();
            }
        }
    }

    public class TalriTroAutoImportErrorRepository : ITalriTroAutoImportErrorRepository
    {
        private readonly InMemoryDatabase database;
        private readonly IApplicationIdService applicationIdService;

        public TalriTroAutoImportErrorRepository(InMemoryDatabase database, IApplicationIdService applicationIdService)
        {
            this.database = database;
            this.applicationIdService = applicationIdService;
        }

        public IList<TalriTroAutoImportError> GetAllByApplicationId
        {
            get
            {
                var applicationId = this.applicationIdService.GetApplicationId();
                lock (this.database.SyncRoot)
                {
                    return this.database.TalriTroAutoImportErrors.Where(e => e.ApplicationId == applicationId).ToList();
                }
            }
        }

        public void SaveOrUpdate(TalriTroAutoImportError error)
        {
            lock (this.database.SyncRoot)
            {
                if (error.Id == 0)
                {
                    error.Id = this.database.NextId();
                }

                this.database.TalriTroAutoImportErrors.RemoveAll(e => e.Id == error.Id);
                this.database.TalriTroAutoImportErrors.Add(error);
            }
        }

        public void Update(TalriTroAutoImportError error)
        {
            this.SaveOrUpdate(error);
        }

        public void Delete(TalriTroAutoImportError error)
        {
            if (error == null)
            {
                throw new ArgumentNullException("error");
            }

            lock (this.database.SyncRoot)
            {
                this.database.TalriTroAutoImportErrors.RemoveAll(e => ReferenceEquals(e, error) || (error.Id != 0 && e.Id == error.Id));
            }
        }
    }

    public class ApplicationVariablesRepository : IApplicationVariablesRepository
    {
        private readonly InMemoryDatabase database;

        public ApplicationVariablesRepository(InMemoryDatabase database)
        {
            this.database = database;
        }

        public ApplicationVariables ApplicationVariables
        {
            get
            {
                lock (this.database.SyncRoot)
                {
                    return this.database.ApplicationVariables;
                }
            }
        }

        public void SaveOrUpdate(ApplicationVariables applicationVariables)
        {
            lock (this.database.SyncRoot)
            {
                if (applicationVariables.Id == 0)
                {
                    applicationVariables.Id = this.database.NextId();
                }

                this.database.ApplicationVariables = applicationVariables;
            }
        }
    }
}
