/*
 * Image button that, when clicked, stores itself as the Control of a pop-up context resolved from
 * the MvvmCross IoC container. Every constructor calls Init, which resolves the context and
 * subscribes the click handler. Dispose removes the handler and logs any exception instead of
 * rethrowing it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Droid.Utilities;
using Mvx = MvvmCross.Mvx;

namespace RenvaRex.Droid.Controls
{
    public class PostDetailContextMenuButton : ImageButton
    {
        private IMvxPopUpContext _popUpContext;

        public PostDetailContextMenuButton (Context ctx) : base (ctx)
        {
            Init();
        }

        public PostDetailContextMenuButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public PostDetailContextMenuButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public PostDetailContextMenuButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }

        void Init()
        {
            // Every constructor path resolves the context, including the JNI handle one.
            // IMvxPopUpContext must therefore be registered before any button is created or
            // inflated.
            _popUpContext = Mvx.IoCProvider.Resolve<IMvxPopUpContext>();
            Click += PostDetailContextMenuButton_Click;
        }

        void PostDetailContextMenuButton_Click(object sender, EventArgs e)
        {
            _popUpContext.Control = this;
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
                if (disposing)
                {
                    // The handler is detached only on explicit disposal, after the base dispose
                    // has run.
                    Click -= PostDetailContextMenuButton_Click;
                }
            }
            catch(Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
            }
        }
    }
}
