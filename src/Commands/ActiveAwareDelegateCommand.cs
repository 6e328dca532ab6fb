using System;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.Commands;

namespace PowerSuite.ApplicationBase.Module.Commands
{
    ///<summary>
    /// Composite command handler that defines the shortcuts for ICommands that are also IActiveAware 
    /// In this way, the commands are automatically hooked to views, presenters and UserControls that inherit from IActiveAware
    ///</summary>
    public class ActiveAwareDelegateCommand<T> : DelegateCommand<T>, IActiveAware
    {
        /// <summary>
        /// Handler triggered when IsActive flag is changed
        /// </summary>
        public event EventHandler IsActiveChanged = delegate { };
        /// <summary>
        /// False until set. IsActiveChanged starts with an empty delegate, so it can be raised
        /// without a null check.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Initializes a new instance of <see cref="DelegateCommand{T}"/>.
        /// </summary>
        /// <param name="executeMethod">Delegate to execute when Execute is called on the command.</param>
        public ActiveAwareDelegateCommand(Action<T> executeMethod)
            : base(executeMethod)
        {
        }


        /// <summary>
        /// Initializes a new instance of <see cref="DelegateCommand{T}"/> 
        /// </summary>
        /// <param name="executeMethod">Delegate to execute when Execute is called on the command.</param>
        /// <param name="canExecuteMethod">Delegate to execute when CanExecute is called on the command.</param>
        public ActiveAwareDelegateCommand(Action<T> executeMethod, FunctionCall<T, bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
        }

        /// <summary>
        /// Object that is sharing its IsActive status. Each time its value changes, it will raise a IsActiveChanged event.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // The event is raised only on an actual change. Setting the same value twice
                // raises it once.
                if (_isActive != value)
                {
                    _isActive = value;
                    IsActiveChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
