/*
 * Code-behind for the Setup environment view, which only loads its XAML-defined components.
 */
namespace Ident.Setup.Dialogs
{
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    public partial class SetupEnvironmentView
        : MitavikViewBase, ISetupEnvironmentView
    {
        public SetupEnvironmentView()
        {
            InitializeComponent();
        }
    }
}
