namespace RenvaRex.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using MvvmCross;
    using MvvmCross.Base;
    using MvvmCross.Commands;
    using MvvmCross.Navigation;
    using MvvmCross.ViewModels;
    using RenvaRex.Core.CustomMvx.ViewModels;
    using RenvaRex.Core.Models.SignUp;
    using RenvaRex.Core.Models.UI;
    using RenvaRex.Core.Services;
    using RenvaRex.Core.Services.Localization;
    using RenvaRex.Core.Services.Memberships;
    using RenvaRex.Core.Services.Retryable.Utils;
    using RenvaRex.Core.Services.WebApi;
    using RenvaRex.Core.Utilities;
    using RenvaRex.Core.Utilities.Extensions;
    using RenvaRex.Core.Utilities.Marketing;
    using RenvaRex.Core.Utilities.SessionManagement;
    using RenvaRex.Core.Utilities.Threading;
    using RenvaRex.Core.Utilities.ViewModels;
    using RenvaRex.Core.ViewModels.Components;
    using RenvaRex.Core.ViewModels.Entry;

    /// <summary>
    /// Base of the app's screens. It hands the shared services (<see cref="ICoreServices"/>) to the
    /// screen, runs work through <see cref="ExecuteProtected(Func{Task}, Dictionary{Type, Func{Exception, Task}}, Func{Task})"/>,
    /// gives a token that is cancelled when the view finishes (<see cref="AliveToken"/>), and adds the
    /// app's lifecycle on top of MvvmCross: <see cref="ViewBecameVisibleAsync"/> each time the view
    /// appears, back handling through <see cref="BackCommand"/>, refresh and reload commands, and
    /// state restore by bundle key through <see cref="OnSerializedDataRestored"/>.
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel, IReloadEnabled, IAliveViewModel
    {
        /// <summary>
        /// Why the view became visible or its data is (re)loaded.
        /// </summary>
        public enum LaunchTypes
        {
            /// <summary>The view appears for the first time.</summary>
            CreateView,
            /// <summary>The view appears again after it was covered or left.</summary>
            Resume,
            /// <summary>The user asked for fresh data (pull to refresh).</summary>
            Refresh
        }

        private readonly CancellationTokenSource _aliveTokenSource = new CancellationTokenSource();
        private string _viewName;
        private bool _isRefreshing;
        private bool _hasAppeared;

        protected BaseViewModel(ICoreServices coreServices)
        {
            CoreServices = coreServices;
            ProtectedExecuter = new ProtectedExecuter(coreServices?.Log, coreServices?.UserInteraction);

            BackCommand = new FAMvxAsyncCommand(() => BackAsync());
            RefreshCommand = new FAMvxAsyncCommand(() => RefreshAsync());
            ReloadCommand = new FAMvxAsyncCommand(() => ReloadAsync());
        }

        #region Services

        protected ICoreServices CoreServices { get; }

        protected IMvxNavigationService NavigationService => CoreServices.NavigationService;

        protected IPreferences Preferences => CoreServices.Preferences;

        protected IUserInteraction UserInteraction => CoreServices.UserInteraction;

        protected ILog Log => CoreServices.Log;

        protected IFAMvxMessenger Messenger => CoreServices.Messenger;

        protected ILoadingService LoadingService => CoreServices.LoadingService;

        protected IMembershipLevelService MembershipService => CoreServices.MembershipService;

        protected IMarketingTracker MarketingTracker => CoreServices.MarketingTracker;

        protected INetworking Networking => CoreServices.Networking;

        protected IFollowHelper FollowHelper => CoreServices.FollowHelper;

        protected IErrorCodeManager ErrorCodeManager => CoreServices.ErrorCodeManager;

        protected ITaskRunner TaskRunner => CoreServices.TaskRunner;

        protected ICommonPickers CommonPickers => CoreServices.CommonPickers;

        protected IUnverifiedUserService UnverifiedUserService => CoreServices.UnverifiedUserService;

        /// <summary>
        /// This screen's own executer, so default handlers set on it apply to this screen only.
        /// </summary>
        protected IProtectedExecuter ProtectedExecuter { get; }

        #endregion

        #region Properties

        /// <summary>
        /// Cancelled when the view finishes (ViewDestroy with viewFinishing), so work started for
        /// this screen stops with it.
        /// </summary>
        public CancellationToken AliveToken => _aliveTokenSource.Token;

        /// <summary>
        /// The screen title.
        /// </summary>
        public string ViewName
        {
            get => _viewName;
            set => SetProperty(ref _viewName, value);
        }

        /// <summary>
        /// Whether the view reports a screen view for analytics, under
        /// <see cref="ViewNameForScreenTracking"/> with <see cref="ScreenTrackingExtraParameters"/>.
        /// </summary>
        public bool ShouldTrackScreenView { get; set; }

        public string ViewNameForScreenTracking { get; set; }

        public Dictionary<string, string> ScreenTrackingExtraParameters { get; set; }

        /// <summary>
        /// True while a pull to refresh is running; the view shows its refresh indicator.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        /// <summary>
        /// Turns on trace logging of the load steps.
        /// </summary>
        protected bool Trace { get; set; }

        /// <summary>
        /// Keys of the values this screen saves in SaveStateToBundle; each one found on restore is
        /// handed to <see cref="OnSerializedDataRestored"/>.
        /// </summary>
        protected virtual IList<string> BundleKeys { get; set; }

        #endregion

        #region Commands

        /// <summary>
        /// Runs <see cref="BackAsync"/>; the view's back button and the hardware back use it.
        /// </summary>
        public IMvxAsyncCommand BackCommand { get; }

        /// <summary>
        /// Runs <see cref="RefreshAsync"/> (pull to refresh).
        /// </summary>
        public IMvxAsyncCommand RefreshCommand { get; }

        /// <summary>
        /// Runs <see cref="ReloadAsync"/>; a message's retry action uses it.
        /// </summary>
        public IMvxAsyncCommand ReloadCommand { get; }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Calls <see cref="ViewBecameVisibleAsync"/> with CreateView the first time and Resume after
        /// that. A failure there goes through the default protected handling.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();

            var launchType = _hasAppeared ? LaunchTypes.Resume : LaunchTypes.CreateView;
            _hasAppeared = true;
            _ = ExecuteProtected(() => ViewBecameVisibleAsync(launchType));
        }

        /// <summary>
        /// Called each time the view is shown. Does nothing by default.
        /// </summary>
        public virtual Task ViewBecameVisibleAsync(LaunchTypes launchType)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// A finishing view cancels <see cref="AliveToken"/>.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && !_aliveTokenSource.IsCancellationRequested)
            {
                _aliveTokenSource.Cancel();
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Called just before the screen closes through back.
        /// </summary>
        public virtual void ViewWillClose()
        {
        }

        /// <summary>
        /// Whether the screen may close now; true by default.
        /// </summary>
        public virtual Task<bool> CanViewCloseAsync()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Closes the screen when <see cref="CanViewCloseAsync"/> allows it; returns whether it
        /// closed.
        /// </summary>
        protected virtual async Task<bool> BackAsync()
        {
            if (!await CanViewCloseAsync())
            {
                return false;
            }

            ViewWillClose();
            return await NavigationService.Close(this);
        }

        /// <summary>
        /// <see cref="BackAsync"/> without waiting for it.
        /// </summary>
        protected void Back() => BackAsync().FireAndForget();

        /// <summary>
        /// Opens the signed-out entry screen in login mode (after a logout), without waiting.
        /// </summary>
        protected void ShowLoginViewModel() =>
            NavigationService.Navigate<EntryViewModel, EntryViewModel.Parameters>(new EntryViewModel.Parameters
            {
                FreStyle = FreStyle.Freshwater,
                EntryMode = EntryViewModel.Mode.Login,
            }).FireAndForget();

        /// <summary>
        /// Pull to refresh. Does nothing by default.
        /// </summary>
        protected virtual Task RefreshAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the screen again, e.g. after an error message's retry. Does nothing by default.
        /// </summary>
        protected virtual Task ReloadAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the screen's data. Does nothing by default.
        /// </summary>
        protected virtual Task LoadDataAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Searches the screen's content. Does nothing by default.
        /// </summary>
        public virtual Task SearchAsync(string searchText)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when the search text was cleared. Does nothing by default.
        /// </summary>
        public virtual Task SearchTextCleared()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hands each saved value whose key is in <see cref="BundleKeys"/> to
        /// <see cref="OnSerializedDataRestored"/>.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            if (state?.Data == null || BundleKeys == null)
            {
                return;
            }

            foreach (var key in BundleKeys)
            {
                if (key != null && state.Data.TryGetValue(key, out var serialized) && serialized != null)
                {
                    OnSerializedDataRestored(key, serialized);
                }
            }
        }

        /// <summary>
        /// Restores one saved value. Does nothing by default.
        /// </summary>
        protected virtual void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
        }

        #endregion

        #region Protected execution

        /// <summary>
        /// Runs the action; an exception goes to the handler for its type in ignoreExceptions (or in
        /// ProtectedExecuter.DefaultExceptionActionsDictionary when none is passed), otherwise it is
        /// logged and the user gets a short error notice. finalAction runs in every case.
        /// </summary>
        protected Task ExecuteProtected(Func<Task> action, Dictionary<Type, Func<Exception, Task>> ignoreExceptions = null, Func<Task> finalAction = null)
        {
            return ProtectedExecuter.ExecuteProtected(action, ignoreExceptions, finalAction);
        }

        /// <summary>
        /// Same as the overload above, for an action with a result; the result is default when the
        /// action failed.
        /// </summary>
        protected Task<T> ExecuteProtected<T>(Func<Task<T>> action, Dictionary<Type, Func<Exception, Task>> ignoreExceptions = null, Func<Task> finalAction = null)
        {
            return ProtectedExecuter.ExecuteProtected(action, ignoreExceptions, finalAction);
        }

        /// <summary>
        /// Same as the overload above, with only a finally step.
        /// </summary>
        protected Task ExecuteProtected(Func<Task> action, Func<Task> finallyAction)
        {
            return ProtectedExecuter.ExecuteProtected(action, null, finallyAction);
        }

        /// <summary>
        /// Synchronous form; the exception handler is started but not awaited.
        /// </summary>
        protected void ExecuteProtected(Action action, Dictionary<Type, Func<Exception, Task>> ignoreExceptions = null)
        {
            ProtectedExecuter.ExecuteProtected(action, ignoreExceptions);
        }

        /// <summary>
        /// Hook for screens that report load errors; does nothing by default.
        /// </summary>
        protected virtual Task HandleError(Exception ex)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Whether the id is the signed-in user's.
        /// </summary>
        protected bool SelfUserCheck(string userId)
        {
            return !string.IsNullOrEmpty(userId) && string.Equals(userId, Preferences?.UserId, StringComparison.OrdinalIgnoreCase);
        }

        protected Task<DateTime?> SelectDateAsync(string title, DateTime? selectedDate, DateTime? minDate = null, DateTime? maxDate = null)
        {
            return CommonPickers.SelectDateAsync(title, selectedDate, minDate, maxDate);
        }

        protected Task<TimeSpan?> SelectTimeAsync(string title, TimeSpan? defaultTime)
        {
            return CommonPickers.SelectTimeAsync(title, defaultTime);
        }

        protected Task<SubViewItemOption> SelectEnum<T>(int? defaultSelection, string title)
        {
            return CommonPickers.SelectEnum<T>(defaultSelection, title);
        }

        #endregion
    }
}
