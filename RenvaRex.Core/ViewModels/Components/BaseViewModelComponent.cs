using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Utils;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.ViewModels;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// Base for the bindable parts a screen's view model is built from. It keeps the shared services
    /// and runs work through its own protected executer, the same way BaseViewModel does.
    /// </summary>
    public abstract class BaseViewModelComponent : BaseNotifyPropertyChanged, IBaseViewModelComponent
    {
        protected ICoreServices _coreServices;
        private readonly IProtectedExecuter _protectedExecuter;

        protected BaseViewModelComponent(ICoreServices coreServices)
        {
            _coreServices = coreServices;
            _protectedExecuter = new ProtectedExecuter(coreServices?.Log, coreServices?.UserInteraction);
        }

        /// <summary>
        /// Runs the action; an exception goes to the handler for its type in ignoreExceptions,
        /// otherwise it is logged and the user gets a short error notice. finalAction runs in every
        /// case.
        /// </summary>
        protected Task ExecuteProtected(Func<Task> action, Dictionary<Type, Func<Exception, Task>> ignoreExceptions = null, Func<Task> finalAction = null)
        {
            return _protectedExecuter.ExecuteProtected(action, ignoreExceptions, finalAction);
        }

        /// <summary>
        /// Synchronous form; the exception handler is started but not awaited.
        /// </summary>
        protected void ExecuteProtected(Action action, Dictionary<Type, Func<Exception, Task>> ignoreExceptions = null)
        {
            _protectedExecuter.ExecuteProtected(action, ignoreExceptions);
        }
    }
}
