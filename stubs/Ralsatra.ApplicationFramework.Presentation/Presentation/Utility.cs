// Stand-in for the host framework's presentation utilities (Ralsatra.ApplicationFramework.Presentation.Utility): the
// container extensions that associate a view model with its view (and an environment with its preview), and the wait
// cursor block. A view model prepared in a container creates the view associated with its type there.
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.ApplicationFramework.Presentation.Utility
{
    public static class UnityContainerViewExtensions
    {
        /// <summary>Associates the view model type with the view type that shows it: preparing the view model creates that view.</summary>
        public static IUnityContainer InjectAssociatedViewType<TViewModel, TView>(this IUnityContainer container)
        {
            if (!container.IsRegistered(typeof(ViewAssociations), null))
            {
                container.RegisterInstance(new ViewAssociations());
            }

            container.Resolve<ViewAssociations>().Add(typeof(TViewModel), typeof(TView));
            return container;
        }

        /// <summary>Associates an environment's view model type with the view model type of its preview (nothing here reads it).</summary>
        public static IUnityContainer InjectAssociatedPreviewViewModelType<TViewModel, TPreviewViewModel>(this IUnityContainer container)
        {
            return container;
        }
    }

    /// <summary>The view types associated with view model types in a container.</summary>
    internal sealed class ViewAssociations
    {
        private readonly Dictionary<Type, Type> viewTypes = new Dictionary<Type, Type>();

        /// <summary>The view that shows the view model: the one it has, else a new one of its associated type, created on the UI thread; null when none is associated.</summary>
        internal static object GetView(IUnityContainer container, ViewModelBase viewModel, object view)
        {
            Type viewType = null;
            if (view == null && container.IsRegistered(typeof(ViewAssociations), null))
            {
                container.Resolve<ViewAssociations>().viewTypes.TryGetValue(viewModel.GetType(), out viewType);
            }

            if (view == null && viewType == null)
            {
                return null;
            }

            UIThread.Invoke(() => view = ViewPresenter.Show(view ?? container.Resolve(viewType), viewModel));
            return view;
        }

        internal void Add(Type viewModelType, Type viewType)
        {
            this.viewTypes[viewModelType] = viewType;
        }
    }

    /// <summary>Shows the wait cursor while it is in use (no effect here).</summary>
    public sealed class WaitCursorBlock : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
