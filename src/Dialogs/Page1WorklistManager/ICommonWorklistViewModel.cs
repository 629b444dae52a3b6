/*
 * Declares the contract for a worklist view model that is set up for one worklist section, can be
 * refreshed, and is given a rack ID through WorklistWithEnteredRackIdTORun.
 */
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    public interface ICommonWorklistViewModel : IViewModel
    {
        void Initialize(WorklistSection section);
        void RefreshCommonWorklist();
        void WorklistWithEnteredRackIdTORun(string rackId);
    }
}
