using System;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.Commands;
using PowerSuite.ApplicationBase.Module.Properties;

namespace PowerSuite.ApplicationBase.Module.Commands
{
    /// <summary>
    /// An <see cref="ICommand"/> whose delegates can be attached for <see cref="Execute"/> and <see cref="CanExecute"/>.
    /// </summary>
    /// <typeparam name="T">Parameter type.</typeparam>
    public class DelegateCommand<T> : ICommand
    {
        /// <summary>
        /// Handler triggered when CanExecute event is raised
        /// </summary>
        public event EventHandler CanExecuteChanged = delegate { };
        /// <summary>
        /// Either delegate may be null, but the constructor rejects the case where both are.
        /// </summary>
        private readonly System.Action<T> executeMethod;
        private readonly FunctionCall<T, bool> canExecuteMethod;

        /// <summary>
        /// Initializes a new instance of <see cref="DelegateCommand{T}"/>.
        /// </summary>
        /// <param name="executeMethod">Delegate to execute when Execute is called on the command.</param>
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DelegateCommand{T}"/> 
        /// </summary>
        /// <param name="executeMethod">Delegate to execute when Execute is called on the command.</param>
        /// <param name="canExecuteMethod">Delegate to execute when CanExecute is called on the command.</param>
        /// <exception cref="ArgumentNullException">When both <paramref name="executeMethod"/> and <paramref name="canExecuteMethod"/> ar <see langword="null"/> (<b>Nothing</b> in Visual Basic).</exception>
        public DelegateCommand(Action<T> executeMethod, FunctionCall<T, bool> canExecuteMethod)
        {
            // A command with only a canExecute delegate is accepted; its Execute then does
            // nothing.
            if (null == executeMethod && null == canExecuteMethod)
            {
                throw new ArgumentNullException("executeMethod", Resources.DT_Exception_DelegateCommandDelegatesCannotBeNull);
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Determines if the command can execute by invoking the <see cref="canExecuteMethod"/> delegate
        /// </summary>
        /// <param name="parameter">T parameter</param>
        /// <returns>Value indicating whether the command can execute.</returns>
        /// <remarks>If the <see cref="canExecuteMethod"/> delegate has not been set, then the command is considered always executable.</remarks>
        public bool CanExecute(T parameter)
        {
            // Without a predicate the command counts as always executable.
            if (null == canExecuteMethod)
            {
                return true;
            }

            return canExecuteMethod(parameter);
        }

        /// <summary>
        /// Executes the command and invokes the <see cref="executeMethod"/> delegate.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        public void Execute(T parameter)
        {
            // With no execute delegate, Execute returns silently and raises nothing.
            if (null == executeMethod)
            {
                return;
            }

            executeMethod(parameter);
        }


        bool ICommand.CanExecute(object parameter)
        {
            // The object parameter is cast to T. For a value-type T a null parameter throws, and a
            // parameter of another type throws InvalidCastException.
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }

        /// <summary>
        /// Raises <see cref="CanExecuteChanged"/> so every 
        /// command invoker can requery <see cref="CanExecute"/>.
        /// </summary>
        protected virtual void OnCanExecuteChanged(object sender, EventArgs e)
        {
            // Handlers run synchronously on the calling thread before this returns.
            CanExecuteChanged(sender, e);
        }

        /// <summary>
        /// Raises <see cref="ICommand.CanExecuteChanged"/> on the UI thread so every 
        /// command invoker can requery <see cref="ICommand.CanExecute"/> to check if the
        /// <see cref="DelegateCommand{T}"/> can execute.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
