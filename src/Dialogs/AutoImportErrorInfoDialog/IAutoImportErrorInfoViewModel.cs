/*
 * Declares the contract for a view model that shows a dialog listing automatic-import errors and
 * returns how the user closed it.
 */
using System.Collections.Generic;
using System.Windows;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ident.ObjectModel.ApplicationErrorMessages;

namespace Ident.Setup.Dialogs.AutoImportErrorInfoDialog
{
    public interface IAutoImportErrorInfoViewModel : IViewModel
    {
        MessageBoxResult ShowDialog(IEnumerable<TalriTroAutoImportError> talritroAutoImportError);
    }
}
