/*
 * Code-behind for the manual worklist view; the constructor only builds the visual tree defined in
 * XAML and adds no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Ident.ObjectModel;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using WColors = System.Windows.Media.Colors;
namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    public partial class ManualWorklistView : MitavikViewBase, IManualWorklistView
    {
        public ManualWorklistView()
        {
            this.InitializeComponent();
        }
    }
}
