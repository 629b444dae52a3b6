using System.Collections.Generic;
using System.Linq;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.Infrastructure.TransferObjects;
using Ident.Setup.Services;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    /// <summary>
    /// The tabs of step 4: one per plugin whose assays are in the worklist, each showing the kit information of those assays.
    /// </summary>
    public class AssayKitInformationTabViewModel : ViewModelBase, IAssayKitInformationTabViewModel
    {
        private readonly RalsatraObservableCollection<MessageItem> validationErrorMessages = new RalsatraObservableCollection<MessageItem>();
        private IWorklistEditorController worklistEditorController;
        private Dictionary<string, IViewModel> tabViewModels;

        public AssayKitInformationTabViewModel(IUnityContainer container)
            : base(container)
        {
        }

        public RalsatraObservableCollection<MessageItem> ValidationErrorMessages
        {
            get { return this.validationErrorMessages; }
        }

        /// <summary>The kit information of the worklist's assays, a tab each.</summary>
        public IRalsatraObservableList<WorklistAssayKitInformationTO> KitInformation
        {
            get { return this.worklistEditorController.WorklistAssayKitInformationList; }
        }

        /// <summary>
        /// True when no plugin finds an error or a warning in the kit information of its assays.
        /// </summary>
        public bool IsAllKitInformationTabValid
        {
            get
            {
                // Resolved on each read. Each kit information then resolves the import service of
                // its own plugin key.
                var pluginManager = this.Container.Resolve<IPluginManager>();
                // An empty kit list counts as valid. A warning invalidates the page just as an
                // error does.
                return this.worklistEditorController.WorklistAssayKitInformationList.All(
                    kitInformation => !pluginManager.Resolve<IPluginWorklistImportService>(kitInformation.PluginKey)
                        .ValidateAssayKitInformation(kitInformation)
                        .Any(r => r.Tag == StringLiterals.ErrorValidationTag || r.Tag == StringLiterals.WarningValidationTag));
            }
        }

        /// <param name="theAssayViewModelList">The tabs' view models by plugin key, kept by step 4 across activations.</param>
        public void Initialize(IWorklistEditorController currentWorklistEditorController, Dictionary<string, IViewModel> theAssayViewModelList)
        {
            // Must run before KitInformation, IsAllKitInformationTabValid or RemoveUnusedTabs,
            // which dereference the controller.
            this.worklistEditorController = currentWorklistEditorController;
            this.tabViewModels = theAssayViewModelList;
        }

        /// <summary>
        /// Releases the tabs of plugins none of whose assays is left in the worklist.
        /// </summary>
        public void RemoveUnusedTabs()
        {
            var usedKeys = this.worklistEditorController.WorklistAssayKitInformationList.Select(k => k.PluginKey).ToList();
            // The keys are copied to a list first, because removing from the dictionary while
            // enumerating Keys throws InvalidOperationException.
            foreach (var key in this.tabViewModels.Keys.Where(k => !usedKeys.Contains(k)).ToList())
            {
                // Disposed before removal. The dictionary is the caller's instance, so step 4 sees
                // the removal.
                this.tabViewModels[key].Dispose();
                this.tabViewModels.Remove(key);
            }

            // Bindings re-read validity after the tab set has changed.
            this.OnPropertyChanged("IsAllKitInformationTabValid");
        }
    }
}
