/*
 * Declares the contract for a dialog view model that works with a TalriTro SP result file and
 * returns a MessageBoxResult from ShowDialog.
 */
using System.Windows;
using Ident.Setup.TransferObjects;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    public interface ISelectSampleIdsViewModel : IViewModel
    {
        MessageBoxResult ShowDialog();
        /// <summary>
        /// Initialize takes the result-file transfer object, a sample count as an int, and an
        /// observable list of relative sample ID positions.
        /// </summary>
        void Initialize(TalriTroSPResultFileTO symphonySPResultFileTO, int samples, RalsatraObservableList<int> relativeSampleIdsPositions);
    }
}
