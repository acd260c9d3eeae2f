using System;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace RenvaRex.Droid.Common.UI
{
    /// <summary>
    /// Base of a list item view: a FrameLayout with its own binding context whose data context is
    /// the item. Its bindings are cleared when it is disposed.
    /// </summary>
    public abstract class CustomMvxBaseListItemView : FrameLayout, IMvxBindingContextOwner
    {
        private readonly IMvxAndroidBindingContext _bindingContext;

        protected CustomMvxBaseListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext)
            : base(context)
        {
            _bindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
        }

        /// <summary>
        /// A view rewrapped from a Java handle has no binding context.
        /// </summary>
        protected CustomMvxBaseListItemView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected IMvxAndroidBindingContext AndroidBindingContext => _bindingContext;

        public IMvxBindingContext BindingContext
        {
            get => _bindingContext;
            set => throw new NotImplementedException("BindingContext is readonly in the list item");
        }

        public object DataContext
        {
            get => _bindingContext?.DataContext;
            set
            {
                if (_bindingContext != null)
                {
                    _bindingContext.DataContext = value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ClearAllBindings();
            }

            base.Dispose(disposing);
        }
    }
}
