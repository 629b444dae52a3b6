/*
 * Declares a contract that turns persistent worklists into validated transfer objects and decides
 * whether a given worklist can be executed.
 */
using Ident.Setup.TransferObjects;
using Ident.ObjectModel.Worklists;
using System.Collections.Generic;

namespace Ident.Setup.Services
{
    public interface IWorklistValidationService
    {
        IList<WorklistTO> GetValidatedWorklists(IList<Worklist> persistentWorklists);
        bool CanExecuteWorklist(WorklistTO worklist);
    }
}
