// Stand-in for the host framework's commands (Ralsatra.ApplicationFramework.Presentation.Commands): ICommand
// implementations that call the view model's execute and can-execute methods. Plain classes (ICommand lives in System.dll);
// CanExecuteChanged is raised on the UI thread (UIThread), where the controls bound to a command listen.
using System;
using System.Windows.Input;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;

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

        public RalsatraParameterCommand(object owner, Action<T> execute, Func<T, bool> canExecute)
        {
            this.Owner = owner;
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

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
            var handler = this.CanExecuteChanged;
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
