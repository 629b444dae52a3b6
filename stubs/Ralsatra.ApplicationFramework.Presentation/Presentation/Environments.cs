// Stand-in for the host framework's environments (Ralsatra.ApplicationFramework.Presentation.Environments): an
// environment is a top-level area of the application that the user activates (if permitted) and that shows its dialogs
// in its own scoped region.
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.ApplicationFramework.Presentation.Environments
{
    public interface IEnvironmentViewModel : IViewModel
    {
        bool UserCanActivate { get; }
    }

    public abstract class EnvironmentViewModelBase : ViewModelBase, IEnvironmentViewModel
    {
        private bool userCanActivate;

        protected EnvironmentViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>Whether the current user may activate the environment.</summary>
        public bool UserCanActivate
        {
            get
            {
                return this.userCanActivate;
            }

            set
            {
                if (this.userCanActivate != value)
                {
                    this.userCanActivate = value;
                    this.OnPropertyChanged("UserCanActivate");
                }
            }
        }
    }
}
