/*
 * Holds the rack id for a modal dialog and enables its OK command only once an id is entered.
 * Setting RackId recomputes EnteredRackId, and either change re-raises OkCommand's can-execute. OK
 * runs CloseCommand with an OK result, which closes the dialog, and ShowDialog returns ShowModal's
 * result.
 */
namespace Ident.Setup.Dialogs.ScanAssayRackIdDialog
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using Microsoft.Practices.Unity;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
    using Ralsatra.ApplicationFramework.Presentation.Commands;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Ralsatra.Theme.Controls;

    public class ScanAssayRackIdViewModel : ModalDialogViewModelBase, IScanAssayRackIdViewModel, IViewModel, INotifyPropertyChanged, IDisposable
    {
        private string rackId;
        private bool enteredRackId;
        private RalsatraCommand okCommand;

        public ScanAssayRackIdViewModel(IUnityContainer container, IDispatcher dispatcher, IComponentDispatcher componentDispatcher) : base(container, dispatcher, componentDispatcher)
        {
            // Must run before any property change, because ReevaluateCommandsCanExecute
            // dereferences OkCommand.
            this.CreateLocalCommands();
            base.DisplayName = "LOC_IDENT_SETUP_SCAN_ASSAY_RACK_ID_DIALOG_TITLE";
        }

        public MessageBoxResult ShowDialog()
        {
            return base.ShowModal();
        }

        /// <summary>
        /// The result argument is ignored here, and every close request simply closes the dialog.
        /// </summary>
        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            base.Close();
        }

        protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }

        public RalsatraCommand OkCommand
        {
            get
            {
                return this.okCommand;
            }
            private set
            {
                this.okCommand = value;
            }
        }

        private void OnOkCommand(EmptyCommandArgument parameter)
        {
            // Goes through CloseCommand, so OK shares the close path and passes OK as the result.
            base.CloseCommand.Execute(MessageBoxResult.OK);
        }

        private bool OnOkCommandCanExecute(EmptyCommandArgument parameter)
        {
            // Stays false until EnteredRackId is set, normally through RackId.
            return this.EnteredRackId;
        }

        public string RackId
        {
            get
            {
                return this.rackId;
            }
            set
            {
                // An equal value returns early, so no notification or command re-evaluation fires.
                if (this.rackId != value)
                {
                    this.rackId = value;
                    // Only null and "" count as empty: "  " sets EnteredRackId true, and "" sets
                    // it false.
                    if (string.IsNullOrEmpty(this.rackId))
                    {
                        this.EnteredRackId = false;
                    }
                    else
                    {
                        this.EnteredRackId = true;
                    }
                    base.OnPropertyChanged("RackId");
                    // Runs even if EnteredRackId already re-evaluated, which covers the case where
                    // the flag did not change.
                    this.ReevaluateCommandsCanExecute();
                }
            }
        }

        public bool EnteredRackId
        {
            get
            {
                return this.enteredRackId;
            }
            // The setter is public, so the flag can also be changed apart from RackId.
            set
            {
                if (this.enteredRackId != value)
                {
                    this.enteredRackId = value;
                    base.OnPropertyChanged("EnteredRackId");
                    this.ReevaluateCommandsCanExecute();
                }
            }
        }

        private void CreateLocalCommands()
        {
            this.OkCommand = new RalsatraCommand(this, new Action<EmptyCommandArgument>(this.OnOkCommand), new Func<EmptyCommandArgument, bool>(this.OnOkCommandCanExecute));
        }

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            // Base commands are refreshed first, then OkCommand's can-execute is re-raised.
            this.OkCommand.RaiseCanExecuteChanged();
        }
    }
}
