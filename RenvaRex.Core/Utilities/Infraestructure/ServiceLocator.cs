/*
 * Resolves services from the MvvmCross IoC container, either on the calling thread or on the main
 * thread through the injected dispatcher.
 */
using MvvmCross;
using MvvmCross.Base;

namespace RenvaRex.Core.Utilities.Infraestructure
{
    public class ServiceLocator : IServiceLocator
    {
        private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;

        public ServiceLocator(IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public T Resolve<T>() where T : class
        {
           return Mvx.IoCProvider.Resolve<T>();
        }

        public async Task<T> ResolveOnMainThread<T>() where T : class 
        {
            T resolvedObject = null;
            // The delegate stores the result in a local, which is returned only after the awaited
            // dispatch has finished.
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                resolvedObject = Mvx.IoCProvider.Resolve<T>();
            });

            return resolvedObject;
        }
    }
}
