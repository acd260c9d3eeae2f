/*
 * Configures MvvmCross for the Android app. The framework calls the Create overrides to get the
 * app's own views container, lifetime monitor, top-activity tracker, presenter, dispatcher and
 * binding builder. It calls FillTargetFactories to add the app's target bindings by view type and
 * property name, and InitializeLastChance to register the platform services in the IoC container.
 * Two overrides depend on things built earlier: the top-activity tracker resolves the activity
 * lifetime listener from the container, and the dispatcher is given the presenter.
 */
using System;
using Android.Content;
using Android.Views;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using RenvaRex.Core;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.Utilities.Auth;
using RenvaRex.Core.Utilities.Compass;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Droid.Common.CustomMvx;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Controls.Groups;
using RenvaRex.Droid.Controls.Maps;
using RenvaRex.Droid.Controls.RichEditor;
using RenvaRex.Droid.CustomBindings;
using RenvaRex.Droid.Views.Comments.Controls;
using RenvaRex.Droid.Views.FAPages.Controls;
using RenvaRex.Droid.PushNotifications;
using RenvaRex.Droid.Services;
using RenvaRex.Droid.Services.Facebook;
using RenvaRex.Droid.Services.Files;
using RenvaRex.Droid.Services.Locations;
using RenvaRex.Droid.Services.Marketing;
using RenvaRex.Droid.Services.MediaMetadata;
using RenvaRex.Droid.Services.MediaUploader;
using RenvaRex.Droid.Services.Medias;
using RenvaRex.Droid.Services.Timers;
using RenvaRex.Droid.Utilities;
using RenvaRex.Droid.Utilities.Auth;
using RenvaRex.Droid.Brands;
using RenvaRex.Droid.Utilities.Compass;
using RenvaRex.Droid.Utilities.DeepLinking;
using RenvaRex.Droid.Utilities.IO;
using RenvaRex.Droid.Utilities.Maps;
using RenvaRex.Droid.Utilities.Marketing;
using RenvaRex.Droid.Utilities.Monetization;
using RenvaRex.Droid.Utilities.Posts;
using RenvaRex.Droid.Utilities.Sensors;
using RenvaRex.Droid.Utilities.SessionManagement;
using RenvaRex.Droid.Utilities.SocialLogins;
using RenvaRex.Droid.Utilities.Sound;
using RenvaRex.Droid.Utilities.Threading;

namespace RenvaRex.Droid
{
    /// <summary>
    /// MvvmCross setup of <see cref="App"/> on Android: the app's own presenter, views container, lifetime monitor,
    /// dispatcher and binding builder, the custom target bindings, and the platform services that
    /// Core's services and view models resolve.
    /// </summary>
    public class Setup : MvxAndroidSetup<App>
    {
        /// <summary>
        /// Platform services, one instance each. They are registered after App.Initialize, so where Core
        /// holds a default of its own (localization, map helper) the platform one replaces it.
        /// </summary>
        private static readonly Type[] PlatformSingletons =
        {
            typeof(PlatformPreferences), typeof(UserInteraction), typeof(PlatformLog), typeof(FAMvxMessenger),
            typeof(DeviceInfoPlugin), typeof(TDateTime), typeof(PlatformContextMenu), typeof(DevicePermissionsService),
            typeof(BrowserNavigationService), typeof(Networking), typeof(ConnectionTypeTranslator), typeof(ClipboardService),
            typeof(TextFormatter), typeof(LocalizationService), typeof(FileImportService), typeof(PhoneNumberService),
            typeof(CommonPickers), typeof(CurrentCoordinatesService), typeof(NativeLocationAuthorizationService),
            typeof(OldLocationService), typeof(TimerFactory), typeof(MediaLibrary), typeof(MediaMetadataInspectorService),
            typeof(PlatformUploadProgressIndicator), typeof(PlatformCameraService), typeof(PlatformMediaValidationService),
            typeof(PlatformMediaPrefecherService), typeof(PlatformFilePickerService), typeof(FirebaseRemoteConfigService),
            typeof(PlatformAnalyticsService), typeof(BrazeService), typeof(PlatformMixPanelService),
            typeof(MarketingPermissionService), typeof(AdWordsService), typeof(LoginInteractionService),
            typeof(VersionCheckService), typeof(NativeLogging), typeof(RestServiceLoggingRules), typeof(FacebookService),
            typeof(PlatformPushNotifications), typeof(GoogleMapsStyle), typeof(PlatformStoreService),
            typeof(MvxPopUpContext), typeof(MvxSupportFragmentManagerContext),
            typeof(StaticMapImageUrlBuilder), typeof(PlatformSpeedometer), typeof(PlatformMapHelper), typeof(AdsDataExtractor),
            typeof(PlatformAdsTracker), typeof(MarketingTracker), typeof(PlatformDeviceContactsService),
            typeof(SocialLoginAvailability), typeof(MediaDownloader), typeof(Utilities.HttpClientFactory), typeof(GoogleSignedUrl),
            typeof(AppSignature), typeof(AppDiscoverability), typeof(AvailabilityHelper), typeof(Beep),
            typeof(DeepLinkingNavigator), typeof(SessionTracker), typeof(PlatformFileSystem), typeof(AndroidThreadCreator),
            typeof(SessionTrackerActivityLifecycleListener), typeof(ToolbarMenu), typeof(Views.Maps.Utils.MarkerHelper),
            typeof(Storage), typeof(Brandable), typeof(RateUs), typeof(Controls.Banners.BannerFeedback),
            typeof(Controls.Banners.BannerAskForUpdate),
            typeof(CurrentViewModelPresenter), typeof(PlatformDiagnosticLogger),
            typeof(Utilities.ExternalApps.ExternalAppsService), typeof(PlatformPendingSubscriptionManager),
            typeof(BlobMediaUploader), typeof(Services.Medias.PlatformMediaPermissionsService),
            typeof(Services.Medias.PlatformEditMediaService), typeof(Services.Medias.PlatformActionsMediaPickerBuilder),
        };

        /// <summary>
        /// Receives the application context from the framework; the app's container subclass takes
        /// the place of the stock one for finding the view of a view model.
        /// </summary>
        protected override IMvxAndroidViewsContainer CreateViewsContainer(Context applicationContext)
            => new CustomMvxViewsContainer(applicationContext);

        /// <summary>
        /// Replaces the framework's monitor of activity lifetime events with the app's subclass.
        /// </summary>
        protected override MvxAndroidLifetimeMonitor CreateLifetimeMonitor() => new CustomMvxLifetimeMonitor();

        /// <summary>
        /// The listener is resolved from the container at the moment this runs, so it must already
        /// be registered by then; Resolve throws if it is not.
        /// </summary>
        protected override IMvxAndroidCurrentTopActivity CreateAndroidCurrentTopActivity()
            => new FALifecycleMonitorCurrentTopActivity(Mvx.IoCProvider.Resolve<IMvxAndroidActivityLifetimeListener>());

        protected override IMvxViewPresenter CreateViewPresenter() => new CustomMvxAndroidViewPresenter();

        /// <summary>
        /// The as cast hands null to the dispatcher if the presenter does not implement the Android
        /// presenter interface.
        /// </summary>
        protected override IMvxViewDispatcher CreateViewDispatcher()
            => new FAMvxMainThreadAsyncDispatcher(Presenter as IMvxAndroidViewPresenter);

        protected override MvxBindingBuilder CreateBindingBuilder() => new FABindingBuilder();

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The framework's standard target bindings are registered first; everything below is
            // added to the same registry.
            base.FillTargetFactories(registry);

            // These two take their names from FAMvxPropertyBinding, so binding text must use
            // exactly those constants' values. The rest use literal names that bindings must spell
            // the same way.
            registry.RegisterCustomBindingFactory<ActionMessageView>(FAMvxPropertyBinding.ActionMessageView_MessageModel, view => new ActionMessageViewMessageTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>(FAMvxPropertyBinding.MvxPopUpContext_ControlClick, view => new MvxViewClickWithPopUpContextAwareBinding(view));
            // LostFocus is registered for three view types. When a view matches more than one,
            // MvvmCross checks its own type before its base types, so the most specific factory
            // builds the binding.
            registry.RegisterCustomBindingFactory<MaterialEditText>("LostFocus", view => new MaterialEditTextLostFocusTargetBinding(view));
            registry.RegisterCustomBindingFactory<EditText>("LostFocus", view => new EditFieldLostFocusTargetBinding(view));
            registry.RegisterCustomBindingFactory<SimpleEditFieldView>("LostFocus", view => new SimpleEditFieldViewLostFocusTargetBinding(view));
            // Each factory lambda runs for every binding made to a view under that name, so each
            // bound CommentEditorView gets its own binding instances.
            registry.RegisterCustomBindingFactory<CommentEditorView>("Cancel", view => new CommentEditorCancelTargetBinding(view));
            registry.RegisterCustomBindingFactory<CommentEditorView>("Post", view => new CommentEditorPostTargetBinding(view));
            registry.RegisterCustomBindingFactory<CommentEditorView>("PickGiphy", view => new CommentEditorPickGiphyTargetBinding(view));
            registry.RegisterCustomBindingFactory<CommentEditorView>("PickMedia", view => new CommentEditorPickMediaTargetBinding(view));
            registry.RegisterCustomBindingFactory<CommentEditorView>("RemoveMedia", view => new CommentEditorRemoveMediaTargetBinding(view));
            registry.RegisterCustomBindingFactory<CommentEditorView>("MentionSuggestion", view => new CommentEditorMentionSuggestionTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("ImageUrl", view => new ImageViewImageUrlTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("SingleMedia", view => new ImageViewSingleMediaTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("SingleMediaPlaceholder", view => new ImageViewSingleMediaPlaceholderTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("CompatDrawableName", view => new FAImageViewCompatDrawableNameTargetBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("AttributedText", view => new TextViewAttributedTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<RatingBar>("RateClick", view => new RatingBarRateClickTargetBinding(view));
            // Registered on View itself, so Background can be bound on any view type that has no
            // more specific factory under that name.
            registry.RegisterCustomBindingFactory<View>("Background", view => new ViewBackgroundBinding(view));

            // Unlike the custom factories above, these name a binding class and an existing
            // property of the view. The framework constructs that class for the view when a
            // binding targets that property name.
            registry.RegisterPropertyInfoBindingFactory(typeof(MaterialEditTextTargetBinding), typeof(MaterialEditText), "Text");
            registry.RegisterPropertyInfoBindingFactory(typeof(SimpleEditFieldViewTextTargetBinding), typeof(SimpleEditFieldView), "Text");
            registry.RegisterPropertyInfoBindingFactory(typeof(RichEditorViewRichTextChangedTargetBinding), typeof(RichEditorView), "RichText");
            registry.RegisterPropertyInfoBindingFactory(typeof(HorizontalTagsEditViewTagsTargetBinding), typeof(HorizontalTagsEditView), "Tags");
            registry.RegisterPropertyInfoBindingFactory(typeof(MapItemsCarouselViewPositionTargetBinding), typeof(MapItemsCarouselView), "CarouselPosition");
            registry.RegisterPropertyInfoBindingFactory(typeof(DayCustomBusinessHoursEditViewOpeningHourTargetBinding), typeof(DayCustomBusinessHoursEditView), "OpeningHour");
            registry.RegisterPropertyInfoBindingFactory(typeof(DayCustomBusinessHoursEditViewClosingHourTargetBinding), typeof(DayCustomBusinessHoursEditView), "ClosingHour");
        }

        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);

            // AsInterfaces pairs each listed class with every interface it implements.
            // RegisterAsLazySingleton then registers one lazily created instance per class under
            // all of those interfaces, so adding an interface to a listed class also registers it
            // for that interface.
            PlatformSingletons.AsInterfaces().RegisterAsLazySingleton();
            // These two also stand as the current-top-activity service, which they resolve themselves:
            // they are registered only for their own services.
            iocProvider.LazyConstructAndRegisterSingleton<ILoadingService, LoadingService>();
            // Like the line above, this builds the instance on first resolve and fills its
            // constructor from the container at that time.
            iocProvider.LazyConstructAndRegisterSingleton<ISharingPlugin, SharingPlugin>();
            // The post menu is a context menu too; the app's context menu stays PlatformContextMenu.
            iocProvider.LazyConstructAndRegisterSingleton<IPostMenu, PostMenu>();
            // An existing instance is registered as it is, so the container does not construct a
            // password manager itself.
            iocProvider.RegisterSingleton<IPasswordManager>(PlatformPasswordManager.Instance);
            // RegisterType gives a new PlatformCompass on every resolve, unlike the singletons
            // above; the ads loader below is registered the same way.
            iocProvider.RegisterType<ICompass, PlatformCompass>();
            iocProvider.RegisterType<IPlatformAdsLoader, PlatformAdsLoader>();
            // The factory runs on the first resolve of the type that CreateManagedHttpClient
            // returns. IHttpClientFactory is looked up then rather than here, and every later
            // resolve gets that one client.
            iocProvider.RegisterSingleton(() => iocProvider.Resolve<IHttpClientFactory>().CreateManagedHttpClient());

            // Remote configuration answers its in-app defaults until a fetch brings newer values.
            var remoteConfiguration = iocProvider.Resolve<IRemoteConfigurationService>();
            // The Resolve above already constructs the remote configuration service. ContinueWith
            // starts the remote fetch once setting the defaults has ended, whether it succeeded or
            // failed. Nothing awaits either task, so setup carries on while both run.
            remoteConfiguration.SetDefaultValues().ContinueWith(_ => remoteConfiguration.FetchAndApplyRemoteValuesAsync());
        }
    }
}
