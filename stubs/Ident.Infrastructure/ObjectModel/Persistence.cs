// Stand-in for the host's database, its units of work and repositories: an in-memory database (one per application,
// registered as a singleton and as the unit of work factory) and the repositories over it, which really store, find and delete.
//
// Conventions of this stand-in (the host's database decides them; the module relies on them):
// - What a unit of work loads is its own deep copy; the same row loaded twice in it gives the same object (unless another
//   unit of work has written the row in between). Outside any unit of work each call loads fresh copies.
// - SaveOrUpdate stores a copy of the object at once (an object without an id (0) gets the next id first, and its assays
//   and samples too); Delete removes the row at once; a committed transaction writes what the unit of work loaded back
//   to the store (a row another unit of work has written since keeps that write). A unit of work that ends without them
//   leaves the store as it was.
// - Worklists "made by the automatic import" are those with Source QS (the TalriTro import's) or Imported (LIMS); all
//   others are manual.
// - GetManualWorklistsByStatus(Completed) returns the processed worklists (run status Completed or Aborted); (Enabled)
//   the unprocessed ones (all others); any other status the worklists with exactly that status.
// - A sample counts in a worklist's summary if it is not a control or empty tube; it is invalid if its upstream status
//   is Error, Aborted, RejectedCustomer, RejectedOperator or SelectedAssayProfileInvalid, and unclear if it is Warning,
//   Haemolytic, Icteric, Lipemic, NoUpstreamResult or SelectedAssayProfileUnclear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ident.Infrastructure;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.ApplicationErrorMessages;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.OverallApplicationVariables;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.ObjectModel.Persistence
{
    /// <summary>The host's database, in memory: its tables, the object locks and the units of work over it.</summary>
    public class InMemoryDatabase : IUnitOfWorkFactory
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
            this.ApplicationVariables = new List<ApplicationVariables>();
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

        /// <summary>One row at most.</summary>
        public List<ApplicationVariables> ApplicationVariables { get; private set; }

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

        public IUnitOfWork Create()
        {
            return new UnitOfWork(this);
        }

        /// <summary>The rows the predicate selects, as the caller gets them: in a unit of work its own copies, else fresh ones.</summary>
        internal List<T> Load<T>(List<T> table, Func<T, bool> predicate) where T : class
        {
            lock (this.sync)
            {
                var unitOfWork = UnitOfWork.Current(this);
                return table.Where(predicate).Select(row => unitOfWork == null ? ObjectCopy.Of(row) : (T)unitOfWork.Get(table, row)).ToList();
            }
        }

        /// <summary>Stores a copy of the object in place of the row sameRow finds, or as a new row.</summary>
        internal void Write<T>(List<T> table, T item, Predicate<T> sameRow) where T : class
        {
            lock (this.sync)
            {
                var index = table.FindIndex(sameRow);
                var replaced = index < 0 ? null : table[index];
                var row = ObjectCopy.Of(item);
                if (index < 0)
                {
                    table.Add(row);
                }
                else
                {
                    table[index] = row;
                }

                var unitOfWork = UnitOfWork.Current(this);
                if (unitOfWork != null)
                {
                    unitOfWork.Stored(table, replaced, row, item);
                }
            }
        }

        /// <summary>Removes the rows sameRow finds.</summary>
        internal void Remove<T>(List<T> table, Predicate<T> sameRow) where T : class
        {
            lock (this.sync)
            {
                var unitOfWork = UnitOfWork.Current(this);
                foreach (var row in table.FindAll(sameRow))
                {
                    if (unitOfWork != null)
                    {
                        unitOfWork.Stored(table, row, null, null);
                    }
                }

                table.RemoveAll(sameRow);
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

    /// <summary>
    /// A unit of work: a session with the database on the thread that opened it, until it is disposed (one opened inside
    /// it is the current one until it is disposed). It holds its own copy of each row it loads or stores.
    /// </summary>
    internal class UnitOfWork : IUnitOfWork
    {
        [ThreadStatic]
        private static UnitOfWork current;

        private readonly InMemoryDatabase database;
        private readonly UnitOfWork outer;
        private readonly List<Held> held = new List<Held>();
        private bool disposed;

        public UnitOfWork(InMemoryDatabase database)
        {
            this.database = database;
            this.outer = current;
            current = this;
        }

        public IGenericTransaction StartTransaction()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("UnitOfWork");
            }

            return new Transaction(this);
        }

        public void Dispose()
        {
            this.disposed = true;
            if (current == this)
            {
                current = this.outer;
            }
        }

        /// <summary>The unit of work open over the database on this thread, or null.</summary>
        internal static UnitOfWork Current(InMemoryDatabase database)
        {
            return current != null && current.database == database ? current : null;
        }

        /// <summary>This unit of work's object for a stored row: the one it holds, else a new copy.</summary>
        internal object Get(IList table, object row)
        {
            var entry = this.held.FirstOrDefault(h => h.Row == row);
            if (entry == null)
            {
                entry = new Held { Table = table, Row = row, Item = ObjectCopy.Of(row) };
                this.held.Add(entry);
            }

            return entry.Item;
        }

        /// <summary>The row replaced is now row, stored from item (both null: the row was removed).</summary>
        internal void Stored(IList table, object replaced, object row, object item)
        {
            this.held.RemoveAll(h => h.Row == replaced || h.Item == item);
            if (row != null)
            {
                this.held.Add(new Held { Table = table, Row = row, Item = item });
            }
        }

        /// <summary>Writes each object held back to its row, unless another unit of work has written the row since.</summary>
        private void Commit()
        {
            lock (this.database.SyncRoot)
            {
                foreach (var entry in this.held)
                {
                    var index = entry.Table.IndexOf(entry.Row);
                    if (index >= 0)
                    {
                        entry.Row = ObjectCopy.Of(entry.Item);
                        entry.Table[index] = entry.Row;
                    }
                }
            }
        }

        private class Held
        {
            public IList Table;
            public object Row;
            public object Item;
        }

        private class Transaction : IGenericTransaction
        {
            private readonly UnitOfWork unitOfWork;

            public Transaction(UnitOfWork unitOfWork)
            {
                this.unitOfWork = unitOfWork;
            }

            public void Commit()
            {
                this.unitOfWork.Commit();
            }

            public void Dispose()
            {
            }
        }
    }

    /// <summary>Deep copies of stored objects: every object of the graph is copied once; strings and values are shared, event handlers left out.</summary>
    internal static class ObjectCopy
    {
        private static readonly MethodInfo ShallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static T Of<T>(T source) where T : class
        {
            return (T)Copy(source, new Dictionary<object, object>(new ByReference()));
        }

        private static object Copy(object source, Dictionary<object, object> copies)
        {
            if (source == null || source is Delegate)
            {
                return null;
            }

            var type = source.GetType();
            if (type.IsValueType || source is string || source is Type)
            {
                return source;
            }

            object copy;
            if (copies.TryGetValue(source, out copy))
            {
                return copy;
            }

            copy = ShallowCopy.Invoke(source, null);
            copies.Add(source, copy);
            var array = copy as Array;
            if (array != null)
            {
                for (var i = 0; !type.GetElementType().IsValueType && i < array.Length; i++)
                {
                    array.SetValue(Copy(array.GetValue(i), copies), i);
                }

                return copy;
            }

            for (; type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.FieldType.IsValueType)
                    {
                        field.SetValue(copy, Copy(field.GetValue(source), copies));
                    }
                }
            }

            return copy;
        }

        private sealed class ByReference : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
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
            var ids = new HashSet<int>(this.Rows(w => w.ApplicationMode == mode).Select(w => w.Id));
            return this.database.GetLocks(InfrastructureConstants.LIMS_LOCK_GROUP).Where(l => ids.Contains(l.ObjectId)).ToList();
        }

        public IList<WorklistSampleAndTubeSummaryTO> GetAllWorklistsSampleAndTubeSummary(ApplicationMode mode)
        {
            return this.Rows(w => w.ApplicationMode == mode).Select(w =>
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

                this.database.Write(this.database.Worklists, worklist, w => w.Id == worklist.Id);
            }
        }

        public void Delete(Worklist worklist)
        {
            if (worklist == null)
            {
                throw new ArgumentNullException("worklist");
            }

            this.database.Remove(this.database.Worklists, w => worklist.Id != 0 && w.Id == worklist.Id);
        }

        private static bool IsAutoGenerated(Worklist worklist)
        {
            return worklist.Source == WorklistSource.QS || worklist.Source == WorklistSource.Imported;
        }

        private static bool IsProcessed(Worklist worklist)
        {
            return worklist.WorklistRunStatus == WorklistRunStatus.Completed || worklist.WorklistRunStatus == WorklistRunStatus.Aborted;
        }

        private IList<Worklist> Query(Func<Worklist, bool> predicate)
        {
            return this.database.Load(this.database.Worklists, predicate);
        }

        /// <summary>The stored rows themselves, for the summaries (no object leaves the repository).</summary>
        private IList<Worklist> Rows(Func<Worklist, bool> predicate)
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

                this.database.Write(this.database.AssayProfiles, assayProfile, p => p.Id == assayProfile.Id);
            }
        }

        public void Delete(AssayProfile assayProfile)
        {
            this.database.Remove(this.database.AssayProfiles, p => assayProfile.Id != 0 && p.Id == assayProfile.Id);
        }

        private IList<AssayProfile> Query(Func<AssayProfile, bool> predicate)
        {
            return this.database.Load(this.database.AssayProfiles, predicate);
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
            return this.database.Load(this.database.RotorTypes, r => true);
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
                return this.database.Load(this.database.TalriTroAutoImportErrors, e => e.ApplicationId == applicationId);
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

                this.database.Write(this.database.TalriTroAutoImportErrors, error, e => e.Id == error.Id);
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

            this.database.Remove(this.database.TalriTroAutoImportErrors, e => error.Id != 0 && e.Id == error.Id);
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
            get { return this.database.Load(this.database.ApplicationVariables, v => true).FirstOrDefault(); }
        }

        public void SaveOrUpdate(ApplicationVariables applicationVariables)
        {
            lock (this.database.SyncRoot)
            {
                if (applicationVariables.Id == 0)
                {
                    applicationVariables.Id = this.database.NextId();
                }

                this.database.Write(this.database.ApplicationVariables, applicationVariables, v => true);
            }
        }
    }
}
