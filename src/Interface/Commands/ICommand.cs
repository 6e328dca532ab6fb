using System;

namespace PowerSuite.ApplicationBase.Interface.Commands
{
    /// <summary>
    /// A command that can be executed with a parameter and tells when its executability changes.
    /// </summary>
    public interface ICommand
    {
        event EventHandler CanExecuteChanged;

        bool CanExecute(object parameter);

        void Execute(object parameter);
    }
}
