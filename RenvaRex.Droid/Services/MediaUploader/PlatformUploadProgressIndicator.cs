/*
 * Gives the shared upload progress indicator a view that is held only weakly, so a registered
 * screen view can still be collected. When no view is alive, a no-op view is created and stored in
 * its place.
 */
using System;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using MvvmCross.Base;

namespace RenvaRex.Droid.Services.MediaUploader
{
    public class PlatformUploadProgressIndicator : UploadProgressIndicator
    {
        public WeakReference<IUploadProgressIndicatorView> _storedProgressIndicatorRef = new WeakReference<IUploadProgressIndicatorView>(null);

        public PlatformUploadProgressIndicator(ILog log, IMvxMainThreadAsyncDispatcher mainThreadDispatcher) : base(log,mainThreadDispatcher)
        {
        }

        protected override IUploadProgressIndicatorView GetUploadProgressIndicatorView()
        {
            // A dead or unset reference yields a new placeholder view. Because only the weak
            // reference holds it, a later call may create yet another one.
            if (!_storedProgressIndicatorRef.TryGetTarget(out var uploadProgressIndicatorView) || uploadProgressIndicatorView == null)
            {
                uploadProgressIndicatorView = new UploadProgressIndicatorDummyView();
                _storedProgressIndicatorRef.SetTarget(uploadProgressIndicatorView);
            }

            return uploadProgressIndicatorView;
        }

        internal void SetUploadProgressIndicatorView(IUploadProgressIndicatorView uploadProgressIndicatorView)
        {
            _storedProgressIndicatorRef.SetTarget(uploadProgressIndicatorView);
        }
    }
}
