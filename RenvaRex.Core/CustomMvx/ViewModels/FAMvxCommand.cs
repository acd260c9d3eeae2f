using System;
using MvvmCross.Commands;

namespace RenvaRex.Core.CustomMvx.ViewModels
{
    /// <summary>
    /// The app's synchronous command; runs its action only when CanExecute is true.
    /// </summary>
    public class FAMvxCommand : MvxCommand
    {
        /// <param name="action">The work to run.</param>
        /// <param name="execute">Accepted from callers (they pass false for actions that protect
        /// themselves); has no effect here.</param>
        public FAMvxCommand(Action action, bool execute = true)
            : base(action)
        {
        }

        /// <param name="action">The work to run.</param>
        /// <param name="canExecute">Whether the command may run now.</param>
        public FAMvxCommand(Action action, Func<bool> canExecute)
            : base(action, canExecute)
        {
        }
    }

    /// <summary>
    /// The typed form of <see cref="FAMvxCommand"/>.
    /// </summary>
    public class FAMvxCommand<T> : MvxCommand<T>
    {
        /// <param name="action">The work to run with the command parameter.</param>
        /// <param name="execute">Accepted from callers; has no effect here.</param>
        public FAMvxCommand(Action<T> action, bool execute = true)
            : base(action)
        {
        }
    }
}
