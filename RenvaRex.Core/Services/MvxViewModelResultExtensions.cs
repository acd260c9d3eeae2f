/*
 * Extension methods let code holding a plain IMvxNavigationService call the result-returning Close
 * and Navigate overloads. Each casts the service to IFANavigationService and forwards every
 * argument unchanged.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    internal static class MvxViewModelResultExtensions
    {
        public static Task Close<TResult>(this IMvxNavigationService mvxNavigation, IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            // If the registered service does not implement IFANavigationService, the as cast
            // yields null and this call throws NullReferenceException, as do both Navigate
            // overloads.
            return (mvxNavigation as IFANavigationService).Close(viewModel, result);
        }

        public static Task<TResult> Navigate<TViewModel, TResult>(this IMvxNavigationService mvxNavigation, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken)) where TViewModel : IMvxViewModelResult<TResult> where TResult : class
        {
            return (mvxNavigation as IFANavigationService).Navigate<TViewModel, TResult>(presentationBundle, cancellationToken);
        }

        public static Task<TResult> Navigate<TViewModel, TParameter, TResult>(this IMvxNavigationService mvxNavigation, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default(CancellationToken)) where TViewModel : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult> where TResult : class
        {
            return (mvxNavigation as IFANavigationService).Navigate<TViewModel, TParameter, TResult>(param, presentationBundle, cancellationToken);
        }
    }

}
