/*
 * Holds a database-backed lock on one worklist at a time through an injected object lock service.
 * TryToAcquireLocks sets up the lock service with a fixed lock group and tries to lock the
 * worklist's id. On success it remembers that worklist and subscribes to the service's lost-lock
 * event, and ReleaseLockAndFinalizeLockService later releases only that remembered worklist.
 * CheckIfWorklistIsLocked works apart from this state: it uses a supplied lock list and the
 * database time to set a worklist's lock flag, owner and tooltip. When the service reports a lost
 * lock, the remembered worklist is flagged unlocked and a WorklistLostLockEvent is published.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ident.Infrastructure;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Interfaces;
using Ident.ObjectModel.DataTypes;
using Ident.Setup.InternalEvents;
using Ident.Setup.Resources;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.Composite.Events;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Internationalization;
using MessageKeys = Ident.Setup.Resources.TechnicalMessages.MessageKeys;

namespace Ident.Setup.Services
{
    public class WorklistLockingService : ServiceBase, IWorklistLockingService
    {

        private IObjectLockService _objectLockService;
        /// <summary>
        /// The worklist whose lock this service currently holds; it is set only on a successful
        /// acquisition and cleared on release, so null means no lock is held.
        /// </summary>
        private WorklistTO _workListToAcquireLockFor;
        private readonly IEventAggregator _aggregator;
        private readonly IRalsatraLoggerFacade _tracer;

        public WorklistLockingService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger,
            IObjectLockService objectLockService)
            : base(eventAggregator, logger)
        {
            this._objectLockService = objectLockService;
            this._aggregator = eventAggregator;
            this._tracer = logger;
        }

        public bool TryToAcquireLocks(WorklistTO worklistTO)
        {
            this._objectLockService.Initialize(InfrastructureConstants.LIMS_LOCK_GROUP);
            var result = this._objectLockService.TryToAcquireLockForObject(worklistTO.WorklistId);
            // The flag is set true before the outcome is checked; on failure it stays true and the
            // owner's name is recorded so callers can show who holds the lock.
            worklistTO.IsDatabaseLocked = true;
            if (result.Successful)
            {
                this._workListToAcquireLockFor = worklistTO;
                // Removing the handler before adding it keeps exactly one subscription across
                // repeated acquisitions, so OnLockLost runs once per lost-lock event rather than
                // once per earlier acquisition.
                this._objectLockService.LostObjectLock -= new EventHandler<LostObjectLockEventArgs>(this.OnLockLost);
                this._objectLockService.LostObjectLock += new EventHandler<LostObjectLockEventArgs>(this.OnLockLost);
            }
            else
            {
                this._tracer.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Bootstrapper,
                    new RalsatraMessage(MessageKeys.WorklistLockingService_LockCouldNotBeAcquired, worklistTO.Name, result.LockOwnerUserName));
                worklistTO.LockOwnerUserName = result.LockOwnerUserName;
                return false;
            }

            this._tracer.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Bootstrapper,
                new RalsatraMessage(MessageKeys.WorklistLockingService_SuccessfullyLocked, this._workListToAcquireLockFor.Name));

            return true;
        }

        public void ReleaseLockAndFinalizeLockService(int worklistId)
        {
            // Release happens only for the remembered worklist's id; any other id, or no held
            // lock, makes the call do nothing.
            if (this._workListToAcquireLockFor != null
                && this._workListToAcquireLockFor.WorklistId == worklistId)
            {
                this._objectLockService.Dispose();
                this._objectLockService.RemoveObjectLock(worklistId);
                this._objectLockService.LostObjectLock -= new EventHandler<LostObjectLockEventArgs>(this.OnLockLost);

                this._tracer.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Bootstrapper,
                    new RalsatraMessage(MessageKeys.WorklistLockingService_Info_LockReleased, this._workListToAcquireLockFor.Name));

                // Clearing the field makes a second release call for the same id a no-op.
                this._workListToAcquireLockFor = null;

            }
        }

        /// <summary>
        /// Checks the database to see if the current worklist is locked. If so, it 
        /// marks the set as locked
        /// </summary>
        /// <param name="objectLockList">List with all acquired ObjectLocks.</param>
        public void CheckIfWorklistIsLocked(WorklistTO worklistTo, IList<ObjectLock> objectLockList)
        {
            var currentDatabaseTime = this._objectLockService.GetCurrentDatabaseTime();
            // Only the first lock entry whose object id matches is considered; with no entry the
            // worklist is treated as unlocked.
            var objectLock = objectLockList.FirstOrDefault(o => o.ObjectId == worklistTo.WorklistId);

            if (objectLock == null)
            {
                worklistTo.IsDatabaseLocked = false;
                return;
            }

            // The check uses the database's current time, fetched above, rather than the local
            // clock; if the lock could be acquired, the worklist counts as unlocked.
            if (this._objectLockService.CanAcquireLock(objectLock, currentDatabaseTime))
            {
                worklistTo.IsDatabaseLocked = false;
            }
            else
            {
                worklistTo.IsDatabaseLocked = true;
                worklistTo.LockOwnerUserName = objectLock.Username;
                AddWorklistLockedTooltip(worklistTo, objectLock.Username);
            }
        }

        /// <summary>
        /// Puts the locked message first in the tooltip: an empty tooltip gets the message alone,
        /// otherwise the message and a newline are inserted at position 0, so existing text "X"
        /// becomes the message, a newline, then "X".
        /// </summary>
        private void AddWorklistLockedTooltip(WorklistTO worklistTO, string username)
        {
            if (worklistTO.ErrorTooltip.Length == 0)
            {
                worklistTO.ErrorTooltip.Append(StringFormatter.Format(
                    CultureInfo.CurrentUICulture, Messages.WorklistView_Worklist_Locked_Tooltip, username));
            }
            else
            {
                var tooltipText = StringFormatter.Format(
                    CultureInfo.CurrentUICulture, Messages.WorklistView_Worklist_Locked_Tooltip, username) + Environment.NewLine;

                worklistTO.ErrorTooltip.Insert(0, tooltipText);
            }
        }

        /// <summary>
        /// Runs on the lock service's lost-lock event and uses the remembered worklist to log its
        /// name, clear its lock flag and publish a WorklistLostLockEvent carrying that name.
        /// </summary>
        private void OnLockLost(object sender, LostObjectLockEventArgs args)
        {
            this._tracer.Log(RalsatraLogLevel.Warning, RalsatraLogCategory.Bootstrapper,
                new RalsatraMessage(MessageKeys.WorklistLockingService_Warning_LostLock, this._workListToAcquireLockFor.Name));
            this._workListToAcquireLockFor.IsDatabaseLocked = false;
            this._aggregator.GetEvent<WorklistLostLockEvent>().Publish(new WorklistLostLockArgs(this._workListToAcquireLockFor.Name));
        }
    }
}
