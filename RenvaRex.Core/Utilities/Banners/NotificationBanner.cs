/*
 * Provides a base banner that fills a view with a title, description, photo, type, two optional
 * actions and a data dictionary, shows it on the main thread and announces each show or hide
 * through the messenger. Show does not display the banner directly: it stores a deferred show
 * routine and calls the subclass's ShowBanner, which decides when that routine runs. The shown
 * view is held only weakly, so Hide can find it later but does not keep it alive. Each new show
 * first hides any banner still held.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Messages;
using MvvmCross.Base;

namespace RenvaRex.Core.Utilities.Banners
{
    public abstract class NotificationBanner : INotificationBanner
    {
        public enum Type
        {
            Information,
            Error
        }
        
        IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;
        protected ILog _log;
        protected IFAMvxMessenger _messenger;

        /// <summary>
        /// Holds the banner currently on screen; Hide clears it by setting the target to null, and
        /// TryGetTarget then reports nothing to hide.
        /// </summary>
        public WeakReference<INotificationBannerView> _storedNotificationBannerViewRef = new WeakReference<INotificationBannerView>(null);
        protected Func<Task> _showBannerFunc;
        protected bool _needsShowBanner;

        protected NotificationBanner(IMvxMainThreadAsyncDispatcher mainThreadDispatcher, ILog log, IFAMvxMessenger messenger)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
            _log = log;
            _messenger = messenger;
        }

        public async Task Show(
            Type type,
            string title, 
            string description, 
            Media photo, 
            string positiveActionText, 
            Action positiveAction,
            string negativeActionText,
            Action negativeAction,
            Dictionary<string, string> data
        )
        {
            // Captures all the arguments in a closure that later runs on the main thread; a later
            // call to Show replaces it, so only the most recent banner's content is kept.
            _showBannerFunc = () => _mainThreadDispatcher.ExecuteOnMainThreadAsync(async () =>
            {
                try
                {
                    // Hide the existing notification banner first.
                    await Hide(false);

                    var bannerView = GetNotificationBannerView();

                    bannerView.Title = title;
                    bannerView.DescriptionText = description;

                    bannerView.Photo = photo;

                    bannerView.Type = type;

                    bannerView.PositiveAction = positiveAction;
                    bannerView.PositiveActionText = positiveActionText;

                    bannerView.NegativeAction = negativeAction;
                    bannerView.NegativeActionText = negativeActionText;  

                    // A dismiss from the view hides with animation and clears the stored
                    // reference.
                    bannerView.DismissAction = () => Hide(true);

                    bannerView.Data = data;

                    bannerView.Show();

                    // The reference is stored only after the view was shown, so a failure earlier
                    // in the block leaves no stale banner to hide.
                    _storedNotificationBannerViewRef.SetTarget(bannerView);
                    _messenger.Publish(new NotificationBannerMessage(this, true, type, bannerView.Data));
                }
                catch (Exception e)
                {
                    _log.Exception(e);
                }
            });

            // Tells the subclass that a show routine is pending; nothing in this class resets it,
            // so the subclass owns clearing it.
            _needsShowBanner = true;

            await ShowBanner();
        }

        public async Task Hide(bool animated)
        {
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                try
                {
                    // TryGetTarget fails once the reference was cleared or the view was collected,
                    // so repeated hides publish nothing.
                    if (_storedNotificationBannerViewRef.TryGetTarget(out var target))
                    {
                        target?.Hide(animated);
                        _storedNotificationBannerViewRef.SetTarget(null);
                        // Announces the hide with the type and data of the banner that was
                        // removed, matching the message published when it was shown.
                        _messenger.Publish(new NotificationBannerMessage(this, false, (Type)target!.Type, target.Data));
                    }
                }
                catch (Exception e)
                {
                    _log.Exception(e);
                }
            });
        }

        /// <summary>
        /// Supplies the view that the show routine fills in; it is called on the main thread.
        /// </summary>
        protected abstract INotificationBannerView GetNotificationBannerView();

        /// <summary>
        /// Decides when to run _showBannerFunc, for example at once or after the view becomes
        /// available.
        /// </summary>
        protected abstract Task ShowBanner();
    }
}
