// Stand-in for the host framework's presentation utilities (Ralsatra.ApplicationFramework.Presentation.Utility): the
// container extensions that associate a view model with its view (and an environment with its preview), and the wait
// cursor block. Plain: no view locator runs here, so the associations are not recorded.
using System;
using Microsoft.Practices.Unity;

namespace Ralsatra.ApplicationFramework.Presentation.Utility
{
    public static class UnityContainerViewExtensions
    {
        /// <summary>Associates the view model type with the view type that shows it (the host's view locator reads it; nothing here does).</summary>
        public static IUnityContainer InjectAssociatedViewType<TViewModel, TView>(this IUnityContainer container)
        {
            return container;
        }

        /// <summary>Associates an environment's view model type with the view model type of its preview (nothing here reads it).</summary>
        public static IUnityContainer InjectAssociatedPreviewViewModelType<TViewModel, TPreviewViewModel>(this IUnityContainer container)
        {
            return container;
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
