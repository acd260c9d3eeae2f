using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.CustomMvx.ViewModels
{
    /// <summary>
    /// The app's awaitable command: an <see cref="MvxAsyncCommand"/> whose action can be limited to
    /// times when the device is online. While a run is in progress the command cannot run again
    /// unless concurrent executions are allowed.
    /// </summary>
    public class FAMvxAsyncCommand : MvxAsyncCommand
    {
        /// <param name="action">The work to run.</param>
        /// <param name="canExecute">Optional condition; null means always.</param>
        /// <param name="allowConcurrentExecutions">Lets a new run start while one is in progress.</param>
        /// <param name="requiresNetworkAccess">When true the action is skipped while the device is
        /// offline (the network check shows its own notice).</param>
        /// <param name="trackExecution">Accepted from callers; has no effect here.</param>
        /// <param name="publishCommandRegistration">Accepted from callers; has no effect here.</param>
        /// <param name="triggerViewModelRefreshAfterCommand">Accepted from callers; has no effect here.</param>
        /// <param name="goBack">Accepted from callers; has no effect here.</param>
        public FAMvxAsyncCommand(
            Func<Task> action,
            Func<bool> canExecute = null,
            bool allowConcurrentExecutions = false,
            bool requiresNetworkAccess = false,
            bool trackExecution = false,
            bool publishCommandRegistration = true,
            bool triggerViewModelRefreshAfterCommand = false,
            bool goBack = false)
            : base(Guard(action, requiresNetworkAccess), canExecute, allowConcurrentExecutions)
        {
        }

        private static Func<Task> Guard(Func<Task> action, bool requiresNetworkAccess)
        {
            if (!requiresNetworkAccess || action == null) return action;
            return () => IsOnline() ? action() : Task.CompletedTask;
        }

        /// <summary>
        /// Asks the app's network check (which tells the user when offline); counts as online when
        /// no services are registered.
        /// </summary>
        internal static bool IsOnline() =>
            Mvx.IoCProvider == null
            || !Mvx.IoCProvider.TryResolve<ICoreServices>(out var coreServices)
            || coreServices.Networking.ValidateConnected();
    }

    /// <summary>
    /// The typed form of <see cref="FAMvxAsyncCommand"/>.
    /// </summary>
    public class FAMvxAsyncCommand<T> : MvxAsyncCommand<T>
    {
        /// <param name="action">The work to run with the command parameter.</param>
        /// <param name="canExecute">Optional condition; null means always.</param>
        /// <param name="allowConcurrentExecutions">Lets a new run start while one is in progress.</param>
        /// <param name="requiresNetworkAccess">When true the action is skipped while the device is
        /// offline.</param>
        /// <param name="trackExecution">Accepted from callers; has no effect here.</param>
        /// <param name="publishCommandRegistration">Accepted from callers; has no effect here.</param>
        /// <param name="triggerViewModelRefreshAfterCommand">Accepted from callers; has no effect here.</param>
        /// <param name="execute">Accepted from callers; has no effect here.</param>
        public FAMvxAsyncCommand(
            Func<T, Task> action,
            Func<T, bool> canExecute = null,
            bool allowConcurrentExecutions = false,
            bool requiresNetworkAccess = false,
            bool trackExecution = false,
            bool publishCommandRegistration = true,
            bool triggerViewModelRefreshAfterCommand = false,
            bool execute = true)
            : base(Guard(action, requiresNetworkAccess), canExecute, allowConcurrentExecutions)
        {
        }

        private static Func<T, Task> Guard(Func<T, Task> action, bool requiresNetworkAccess)
        {
            if (!requiresNetworkAccess || action == null) return action;
            return parameter => FAMvxAsyncCommand.IsOnline() ? action(parameter) : Task.CompletedTask;
        }
    }
}
