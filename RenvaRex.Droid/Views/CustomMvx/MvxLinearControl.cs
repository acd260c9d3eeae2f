/*
 * A LinearLayout base for MvvmCross controls that inflates a bound template once binding is set
 * up. Its DataContext is live only while the view is attached to a window. On detach, the current
 * context is stored in a cache field and the bindings receive null. On attach, the cached context
 * is restored. Setting DataContext while detached only updates the cache and clears any live
 * context.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;

namespace RenvaRex.Droid.Views.CustomMvx
{
    public abstract class MvxLinearControl<T> : LinearLayout, IMvxBindingContextOwner
        where T : class
    {
        private int _templateId;
        private IMvxAndroidBindingContext _bindingContext;
        private T _cachedDataContext;
        private bool _isAttachedToWindow;


        public MvxLinearControl(int templateId, Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _templateId = templateId;
            // The context must supply a layout inflater holder, because the binding context built
            // below inflates through it.
            if (!(context is IMvxLayoutInflaterHolder))
            {
                throw new Exception("The owning Context for a MvxLinearControl must implement LayoutInflater");
            }

            _bindingContext = new MvxAndroidBindingContext(context, (IMvxLayoutInflaterHolder)context);

            // Inflation waits until binding is ready. With a template id of 0, nothing is inflated
            // and OnInflateCompleted is never called.
            this.DelayBind(() =>
            {
                if (_templateId != 0)
                {
                    _bindingContext.BindingInflate(_templateId, this);
                    OnInflateCompleted();
                }
            });
        }

        protected MvxLinearControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected IMvxAndroidBindingContext AndroidBindingContext => _bindingContext;

        public IMvxBindingContext BindingContext
        {
            get
            {
                return _bindingContext;
            }
            set
            {
                // The binding context is fixed at construction, so this setter always throws.
                throw new NotImplementedException("BindingContext is readonly");
            }
        }

        [MvxSetToNullAfterBinding]
        public T DataContext
        {
            get => _bindingContext.DataContext as T;
            // While detached, the value is only cached, and any live context is nulled so no
            // bindings run off-window.
            set
            {
                if (_isAttachedToWindow)
                {
                    _bindingContext.DataContext = value;
                }
                else
                {
                    _cachedDataContext = value;
                    if (_bindingContext.DataContext is not null)
                    {
                        _bindingContext.DataContext = null;
                    }
                }
            }
        }

        protected virtual void OnInflateCompleted()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared and the cached context is released so neither outlives the
                // view.
                this.ClearAllBindings();
                _cachedDataContext = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            _isAttachedToWindow = true;
            // A context set directly after attaching takes priority over the cached one.
            if (_cachedDataContext is not null && DataContext is null)
            {
                DataContext = _cachedDataContext;
            }
        }

        protected override void OnDetachedFromWindow()
        {
            // The flag is still true here, so setting null goes straight to the binding context.
            // If the flag were cleared first, the setter would overwrite the cache with null.
            _cachedDataContext = DataContext;
            DataContext = null;
            base.OnDetachedFromWindow();
            _isAttachedToWindow = false;
        }
    }
}
