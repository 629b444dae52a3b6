/*
 * Declares the worklist operations used by the worklist manager: loading a worklist by ID as a
 * transfer object or a persistent object, removing one or several worklists, building error and
 * warning messages for a selected worklist under an application mode, and finding worklists by
 * rack ID.
 */
using Ident.Setup.TransferObjects;
using Ident.ObjectModel.Worklists;
using System.Collections.Generic;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.Services
{
    public interface ICommonWorklistService
    {
        WorklistTO GetWorklistTO(int selectedWorklistWithId);
        Worklist GetWorklist(int selectedWorklistWithId);
        bool RemoveWorklist(int removeSelectedWorklistWithId);
        RalsatraObservableCollection<MessageItem> ShowErrorAndWarning(WorklistTO selectedWorklist,
            ApplicationMode currentMode);
        /// <summary>
        /// Returns a bool for whether any worklist in the list is already deleted, so callers can
        /// check before DeleteMultipleSelectedWorklist.
        /// </summary>
        bool VerifyWorklistSelectedAlreadyDeleted(List<WorklistTO> worklistsToDelete);
        void DeleteMultipleSelectedWorklist(List<WorklistTO> worklistsToDelete);
        /// <summary>
        /// Returns a bool for whether a rack ID must be enforced before the worklist with this ID
        /// runs.
        /// </summary>
        bool EnforceRackIdForExecuteWorklist(int executeSelectedWorklistWithId);
        List<Worklist> GetWorklistForEnteredRackId(string rackId);
    }
}
