// Stand-in for the host framework's commands (Ralsatra.ApplicationFramework.Presentation.Commands): ICommand
// implementations that call the view model's execute and can-execute methods. Plain classes (ICommand lives in System.dll);
// CanExecuteChanged is raised on the UI thread (UIThread), where the controls bound to a command listen, and also when
// WPF's CommandManager suggests a requery, as the framework's commands do (WPF is touched only when a handler subscribes,
// so the tests that build view models run without it).
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.ApplicationFramework.Presentation.Commands
{
    /// <summary>The argument of a command that takes none.</summary>
    public sealed class EmptyCommandArgument
    {
        public static readonly EmptyCommandArgument Instance = new EmptyCommandArgument();
    }

    /// <summary>A command with a typed parameter.</summary>
    public class RalsatraParameterCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;
        private EventHandler canExecuteChanged;

        // the handler of WPF's CommandManager.RequerySuggested, kept here: the CommandManager holds its handlers weakly
        private EventHandler requerySuggested;

        public RalsatraParameterCommand(object owner, Action<T> execute, Func<T, bool> canExecute)
        {
            this.Owner = owner;
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Raised when CanExecute may answer otherwise: by RaiseCanExecuteChanged, and when WPF's CommandManager suggests a
        /// requery (after the user's input, e.g. when a control's command parameter may have changed). WPF is reached only
        /// once a handler (a control) subscribes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                this.canExecuteChanged += value;
                if (this.requerySuggested == null)
                {
                    this.requerySuggested = (sender, e) => this.OnRequerySuggested();
                    SubscribeToRequerySuggested(this.requerySuggested);
                }
            }

            remove
            {
                this.canExecuteChanged -= value;
            }
        }

        public object Owner { get; private set; }

        /// <summary>Whether the wait cursor is shown while the command runs (no effect here).</summary>
        public bool SetWaitCursorDuringExecution { get; set; }

        public bool CanExecute(T parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(T parameter)
        {
            if (this.CanExecute(parameter))
            {
                this.execute(parameter);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = this.canExecuteChanged;
            if (handler != null)
            {
                UIThread.Invoke(() => handler(this, EventArgs.Empty));
            }
        }

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute(ConvertParameter(parameter));
        }

        void ICommand.Execute(object parameter)
        {
            this.Execute(ConvertParameter(parameter));
        }

        private static T ConvertParameter(object parameter)
        {
            return parameter is T ? (T)parameter : default(T);
        }

        /// <summary>
        /// WPF suggests a requery: CanExecuteChanged is raised, unless the owner is a view model that was released or
        /// disposed (its view is out, and what its can-execute methods read may be gone).
        /// </summary>
        private void OnRequerySuggested()
        {
            var viewModel = this.Owner as ViewModelBase;
            if (viewModel == null || (viewModel.State != ViewModelState.Released && viewModel.State != ViewModelState.Disposed))
            {
                this.RaiseCanExecuteChanged();
            }
        }

        /// <summary>The only method that names WPF's CommandManager (PresentationCore), compiled only when a control subscribes.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SubscribeToRequerySuggested(EventHandler handler)
        {
            CommandManager.RequerySuggested += handler;
        }
    }

    /// <summary>A command without a parameter.</summary>
    public class RalsatraCommand : RalsatraParameterCommand<EmptyCommandArgument>
    {
        public RalsatraCommand(object owner, Action<EmptyCommandArgument> execute, Func<EmptyCommandArgument, bool> canExecute)
            : base(owner, execute, canExecute)
        {
        }

        public bool CanExecute()
        {
            return this.CanExecute(EmptyCommandArgument.Instance);
        }

        public void Execute()
        {
            this.Execute(EmptyCommandArgument.Instance);
        }
    }
}
