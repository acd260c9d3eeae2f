/*
 * Runs code on Android's main thread by posting it to a Handler bound to the main looper.
 * IsOnMainThread asks the main looper directly on API 23 and later, and compares the current
 * thread's looper with it on older versions.
 */
using System;
using Android.OS;
using RenvaRex.Core.CustomMvx;
using MvvmCross.Platforms.Android.Presenters;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class FAMvxMainThreadAsyncDispatcher : BaseFAMvxMainThreadAsyncDispatcher
    {
        public override bool IsOnMainThread
        {
            get
            {
                return (int)Android.OS.Build.VERSION.SdkInt >= 23 ? Looper.MainLooper.IsCurrentThread : (Looper.MyLooper() == Looper.MainLooper);
            }
        }

        Handler _handler = new Handler(Android.OS.Looper.MainLooper);

        public FAMvxMainThreadAsyncDispatcher(IMvxAndroidViewPresenter presenter) : base(presenter)
        {
        }

        public override void PostToMainThread(Action action)
        {
            _handler.Post(action);
        }
    }
}
