using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FishingRegion
{
    /// <summary>
    /// Asks the user to turn on location for the fishing region. Allow turns location services on
    /// (or opens the settings) and closes with whether location is now enabled and granted; Not now
    /// closes with false. Closing the screen otherwise leaves the caller without a result.
    /// </summary>
    public class SetRegionLocationPermissionViewModel : BaseViewModel, IMvxViewModelResult<BooleanResult>
    {
        private readonly INativeLocationAuthorizationService _nativeLocationService;

        public SetRegionLocationPermissionViewModel(ICoreServices coreServices, INativeLocationAuthorizationService nativeLocationService)
            : base(coreServices)
        {
            _nativeLocationService = nativeLocationService;

            AllowCommand = new FAMvxAsyncCommand(AllowAsync);
            NotNowCommand = new FAMvxAsyncCommand(() => CloseWithAsync(false));
            ViewNameForScreenTracking = "Set Region - Location Permission";
            ShouldTrackScreenView = true;
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IMvxAsyncCommand AllowCommand { get; }

        public IMvxAsyncCommand NotNowCommand { get; }

        private Task AllowAsync() => ExecuteProtected(async () =>
        {
            await _nativeLocationService.EnableLocationServicesAsync();
            await CloseWithAsync(_nativeLocationService.IsEnabledAndGranted);
        });

        private Task CloseWithAsync(bool result) => NavigationService.Close(this, (BooleanResult)result);

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource?.Task.IsCompleted == false)
            {
                CloseCompletionSource.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
