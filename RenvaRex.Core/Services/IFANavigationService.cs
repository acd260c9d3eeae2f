/*
 * Extends the MvvmCross navigation service with a typed Close that passes a result back. It also
 * redeclares both result-returning Navigate overloads with new and a class constraint on TResult.
 */
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.Services
{
    public interface IFANavigationService : IMvxNavigationService
    {
        Task Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);

        /// <summary>
        /// Because new hides the base member, which overload runs depends on whether the call goes
        /// through this interface or through IMvxNavigationService.
        /// </summary>
        new Task<TResult> Navigate<TViewModel, TResult>(
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = new CancellationToken()
        ) where TViewModel : IMvxViewModelResult<TResult> where TResult : class;

        new Task<TResult> Navigate<TViewModel, TParameter, TResult>(
            TParameter param,
            IMvxBundle presentationBundle = null,
            CancellationToken cancellationToken = new CancellationToken()
        ) where TViewModel : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult> where TResult : class;
    }
}
