using System;
using Android.Content;
using Android.Runtime;
using MvvmCross.Platforms.Android.Views;
using RenvaRex.Core;

namespace RenvaRex.Droid
{
    /// <summary>
    /// The main application: registers <see cref="Setup"/> as the MvvmCross setup of <see cref="App"/>
    /// and keeps the application context for the code that reads it as Application.AppContext.
    /// </summary>
    [Application]
    public class Application : MvxAndroidApplication<Setup, App>
    {
        public static Context AppContext { get; private set; }

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            AppContext = ApplicationContext;
        }
    }
}
