// Stand-in for the host application's environment helpers (Ident.Infrastructure.Environments): the names of the shell's
// regions and the default preview of an environment.
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Infrastructure.Environments
{
    /// <summary>The names of the shell's regions.</summary>
    public static class Regions
    {
        /// <summary>The region an environment shows its current dialog in.</summary>
        public const string MainContent = "MainContent";
    }

    /// <summary>The preview of an environment shown in the environment selection (its display name only).</summary>
    public class DefaultEnvironmentPreviewViewModel : ViewModelBase
    {
        public DefaultEnvironmentPreviewViewModel(IUnityContainer container)
            : base(container)
        {
        }
    }
}
