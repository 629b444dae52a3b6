/*
 * Declares the contract for the view model behind the per-assay kit information tabs, which
 * exposes its validation messages and one overall validity flag.
 */
using System.Collections.Generic;
using Ident.Setup.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    public interface IAssayKitInformationTabViewModel : IViewModel
    {
        RalsatraObservableCollection<MessageItem> ValidationErrorMessages { get; }
        bool IsAllKitInformationTabValid { get;}
        /// <summary>
        /// Besides the editor controller, it takes a dictionary mapping string keys to view models,
        /// one entry per tab.
        /// </summary>
        void Initialize(IWorklistEditorController currentWorklistEditorController, Dictionary<string, IViewModel> theAssayViewModelList);
        /// <summary>
        /// Tidies the tab set, separate from Initialize.
        /// </summary>
        void RemoveUnusedTabs();
    }
}
