/*
 * Base for components that report exceptions on behalf of a view model of type T. Initialize
 * stores the view model. HandleException logs the exception and shows a long low-priority alert,
 * with a no-network message for NoNetworkConnectionException and a general server-error message
 * otherwise. HandleExceptionInline throws NotSupportedException unless a subclass overrides it.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Components
{
    public abstract class ErrorHandlingViewModelComponent<T> : IErrorHandlingViewModelComponent<T> where T : class
    {
        protected T _viewModel;
        protected ICoreServices _coreServices;

        public ErrorHandlingViewModelComponent(ICoreServices coreServices)
        {
            _coreServices = coreServices;
        }

        public void Initialize(T viewModel)
        {
            _viewModel = viewModel;
        }

        public virtual void HandleException(Exception ex)
        {
            // The stored view model serves here only as proof that Initialize ran; calling earlier
            // throws.
            if (_viewModel == null)
            {
                throw new InvalidOperationException($"{nameof(Initialize)} was not called.");
            }
            _coreServices.Log.Exception(ex);

            _coreServices.UserInteraction.LowPriorityAlert(ex is NoNetworkConnectionException ? Resources.Strings.NoNetworkMessage : Resources.Strings.GeneralServerErrorMessage,
                                                            AlertLength.Long,
                                                            false);
        }

        public virtual Task HandleExceptionInline(Exception ex, bool append = false)
        {
            throw new NotSupportedException();
        }
    }
}
