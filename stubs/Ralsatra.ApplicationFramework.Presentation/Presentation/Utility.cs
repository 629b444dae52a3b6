// Stand-in for the host framework's presentation utilities (Ralsatra.ApplicationFramework.Presentation.Utility): the
// container extensions that associate a view model with its view (and an environment with its preview), and the wait
// cursor block. Plain: the associations are recorded in a registry the host's view locator would read.
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace Ralsatra.ApplicationFramework.Presentation.Utility
{
    /// <summary>The view type and preview view-model type associated with each view-model type.</summary>
    public class ViewAssociations
    {
        private readonly Dictionary<Type, Type> views = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, Type> previews = new Dictionary<Type, Type>();

        public IDictionary<Type, Type> Views
        {
            get { return this.views; }
        }

        public IDictionary<Type, Type> PreviewViewModels
        {
            get { return this.previews; }
        }
    }

    public static class UnityContainerViewExtensions
    {
        /// <summary>Associates the view model type with the view type that shows it.</summary>
        public static IUnityContainer InjectAssociatedViewType<TViewModel, TView>(this IUnityContainer container)
        {
            GetAssociations(container).Views[typeof(TViewModel)] = typeof(TView);
            return container;
        }

        /// <summary>Associates an environment's view model type with the view model type of its preview.</summary>
        public static IUnityContainer InjectAssociatedPreviewViewModelType<TViewModel, TPreviewViewModel>(this IUnityContainer container)
        {
            GetAssociations(container).PreviewViewModels[typeof(TViewModel)] = typeof(TPreviewViewModel);
            return container;
        }

        public static ViewAssociations GetViewAssociations(this IUnityContainer container)
        {
            return GetAssociations(container);
        }

        private static ViewAssociations GetAssociations(IUnityContainer container)
        {
            lock (container)
            {
                if (!container.IsRegistered(typeof(ViewAssociations), null))
                {
                    container.RegisterInstance(new ViewAssociations());
                }
            }

            return container.Resolve<ViewAssociations>();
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
