/*
 * Declares a contract for worklist locking: TryToAcquireLocks reports success as a bool, and locks
 * are released by worklist ID.
 */
using Ident.Setup.TransferObjects;
using Ident.ObjectModel.DataTypes;
using System.Collections.Generic;

namespace Ident.Setup.Services
{
    public interface IWorklistLockingService
    {
        bool TryToAcquireLocks(WorklistTO worklistTO);
        void ReleaseLockAndFinalizeLockService(int worklistId);
        void CheckIfWorklistIsLocked(WorklistTO worklistTo, IList<ObjectLock> objectLockList);    
    }
}
