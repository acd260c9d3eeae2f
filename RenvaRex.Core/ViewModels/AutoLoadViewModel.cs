/*
 * Base for view models that load their data once their view becomes visible:
 * ViewBecameVisibleAsync runs the subclass's InitializeDataAsync with the launch type, while
 * RefreshDataAsync runs it again with LaunchTypes.Refresh and sets IsRefreshing around the call.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels {
    [Obsolete]
    public abstract class AutoLoadViewModel : BaseViewModel {
        public AutoLoadViewModel(Services.ICoreServices coreServices) : base(coreServices) { }

        /// <inheritdoc />
        public override async Task ViewBecameVisibleAsync(LaunchTypes launchType) {
            try {
                if (Trace)
                    RenvaRexLogger.Instance.Trace($"VIEWMODEL INIT START-{nameof(ViewBecameVisibleAsync)}-{nameof(AutoLoadViewModel)})  for type [{GetType().Name}]");
                await InitializeDataAsync(launchType);
            }
            catch (Exception ex) {
                // Any failure in initialization goes to HandleError, is shown as a generic alert
                // and is logged, so it does not reach the caller.
                await HandleError(ex);
                await UserInteraction.ShowBootAsync(new Services.AlertSettings {
                    Mode = Services.BootAlertMode.Alert,
                    Message = Resources.Strings.GeneralAppErrorMessage,
                    Title = Resources.Strings.OopsExclamationMark
                });
                Log.Exception(ex);
            }
            finally {
                // Runs on success and on failure, so the loading indicator is hidden and the base
                // visibility handling runs after every initialization attempt.
                LoadingService.HideLoading();
                await base.ViewBecameVisibleAsync(launchType);
            }
            if (Trace)
                RenvaRexLogger.Instance.Trace($"VIEWMODEL INIT END-{nameof(ViewBecameVisibleAsync)}-{nameof(AutoLoadViewModel)})  for type [{GetType().Name}]");
        }

        protected abstract Task<bool> InitializeDataAsync(LaunchTypes launchType);

        public async Task<bool> RefreshDataAsync() {
            if (Trace)
                RenvaRexLogger.Instance.Trace($"VIEWMODEL START-{nameof(RefreshDataAsync)}-{nameof(AutoLoadViewModel)})  for type [{GetType().Name}]");
            IsRefreshing = true;
            // Exceptions are not caught here, unlike in ViewBecameVisibleAsync, so they reach the
            // caller of RefreshDataAsync.
            var result = await InitializeDataAsync(LaunchTypes.Refresh);
            IsRefreshing = false;
            if (Trace)
                RenvaRexLogger.Instance.Trace($"VIEWMODEL END-{nameof(RefreshDataAsync)}-{nameof(AutoLoadViewModel)})  for type [{GetType().Name}]");
            return result;
        }
    }
}
