/*
 * Extends MvvmCross navigation so a caller can await the result a view model hands back when it
 * closes, not just the navigation itself. Navigate subscribes a one-shot WillNavigate handler that
 * attaches a TaskCompletionSource to the first view model of the requested type, runs the base
 * navigation, then waits on that source. Close<TResult> completes the source after the base close,
 * which resumes the waiting Navigate with the result. A failed or cancelled navigation yields
 * null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace RenvaRex.Core.Services
{
    public class FANavigationService : MvxNavigationService, IFANavigationService
    {
        private readonly ILog _log;
        public FANavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher, IMvxIoCProvider iocProvider, ILog log)
            : base(viewModelLoader, viewDispatcher, iocProvider)
        {
            _log = log;
        }

        /// <summary>
        /// The source is read and cleared before the base Close runs and completed only after it,
        /// so the awaiting Navigate resumes with the result once the view has closed; a null view
        /// model simply passes through to the base Close.
        /// </summary>
        public async Task Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            var completion = viewModel?.CloseCompletionSource;

            if (viewModel != null)
            {
                viewModel.CloseCompletionSource = null;
            }

            await Close(viewModel, CancellationToken.None);

            completion?.TrySetResult(result);
        }

        /// <summary>
        /// An already cancelled token returns false without asking the base service to change the
        /// presentation.
        /// </summary>
        public override Task<bool> ChangePresentation(MvxPresentationHint hint, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return Task.FromResult(false);
            }

            return base.ChangePresentation(hint, cancellationToken);
        }

        /// <summary>
        /// Returns the result the opened view model passes to Close, or null if navigation reports
        /// failure or is cancelled.
        /// </summary>
        public async Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken)) where TViewModel : IMvxViewModelResult<TResult> where TResult : class
        {
            TResult actionResult = await GetResultForNavigation<TViewModel, TResult>(async () =>
            {
                return await Navigate<TViewModel>(presentationBundle, cancellationToken);
            });

            return actionResult;
        }

        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken)) where TViewModel : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult> where TResult : class
        {
            TResult result = await GetResultForNavigation<TViewModel, TResult>(async () =>
            {
                return await Navigate<TViewModel, TParameter>(param, presentationBundle, cancellationToken);
            });

            return result;
        }

        /// <summary>
        /// Shared by both Navigate overloads; navigate runs the actual base navigation and reports
        /// whether it succeeded.
        /// </summary>
        private async Task<TResult> GetResultForNavigation<TViewModel, TResult>(Func<Task<bool>> navigate) where TViewModel : IMvxViewModelResult<TResult> where TResult : class
        {
            TResult actionResult;
            try
            {
                // RunContinuationsAsynchronously keeps the awaiting caller from running inline on
                // the thread that calls TrySetResult inside Close.
                var tcs = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Declared as null first so the lambda can refer to itself and unsubscribe.
                EventHandler<IMvxNavigateEventArgs> handler = null;
                handler =
                    (sender, args) =>
                    {
                        try
                        {
                            // A screen that the new view model opens while it loads raises
                            // WillNavigate first; the handler waits for its own view model.
                            if (args?.ViewModel is TViewModel vm)
                            {
                                WillNavigate -= handler;
                                vm.CloseCompletionSource = tcs;
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.Exception(ex);
                        }
                    };
                
                // Subscribed before navigating so the WillNavigate raised during navigation is
                // seen.
                WillNavigate += handler;

                var navTask = navigate();
                // On failure nothing will ever complete tcs, so the handler is removed and null is
                // returned instead of waiting.
                if (!await navTask)
                {
                    WillNavigate -= handler;
                    return default(TResult);
                }

                // Waits until Close sets the result; the as cast turns a result of another type
                // into null.
                var closeResult = await tcs.Task;
                actionResult = closeResult as TResult;
            }
            catch (OperationCanceledException)
            {
                actionResult = default(TResult);
            }

            return actionResult;
        }


    }
}
