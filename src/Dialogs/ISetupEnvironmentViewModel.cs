using Ralsatra.ApplicationFramework.Presentation.Environments;

namespace Ident.Setup.Dialogs
{
    /// <summary>
    /// The view model of the Setup environment.
    /// </summary>
    public interface ISetupEnvironmentViewModel : IEnvironmentViewModel
    {
    }
}
