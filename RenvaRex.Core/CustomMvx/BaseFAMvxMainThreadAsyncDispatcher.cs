using System;
using MvvmCross.Presenters;
using MvvmCross.Views;

namespace RenvaRex.Core.CustomMvx
{
    /// <summary>
    /// View dispatcher that runs an action at once when the caller is on the main thread and
    /// otherwise hands it to the platform's main loop through PostToMainThread.
    /// </summary>
    public abstract class BaseFAMvxMainThreadAsyncDispatcher : MvxViewDispatcher
    {
        protected BaseFAMvxMainThreadAsyncDispatcher(IMvxViewPresenter presenter)
            : base(presenter)
        {
        }

        public abstract override bool IsOnMainThread { get; }

        /// <summary>
        /// Queues the action on the main thread's loop.
        /// </summary>
        public abstract void PostToMainThread(Action action);

        public override bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
            {
                ExceptionMaskedAction(action, maskExceptions);
            }
            else
            {
                PostToMainThread(() => ExceptionMaskedAction(action, maskExceptions));
            }

            return true;
        }
    }
}
