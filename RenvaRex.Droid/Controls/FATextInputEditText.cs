/*
 * Edit text for Material text fields that, on devices whose manufacturer string contains "meizu",
 * sets an empty hint when attached to a window. It does so only if the enclosing TextInputLayout
 * is providing the hint and the field's own hint is null. OnAttachedToWindow finds that layout by
 * walking up the parent chain and asks it through reflection whether it shows the hint.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Google.Android.Material.TextField;
using Java.Lang.Reflect;

namespace RenvaRex.Droid.Controls
{
    public class FATextInputEditText : TextInputEditText
    {
        public FATextInputEditText(Context context) : base(context)
        {
        }

        public FATextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FATextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected FATextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (IsMeizuDevice())
            {
                var layout = GetTextInputLayout();
                if (layout != null && IsProvidingHint(layout)
                    && Hint == null)
                {
                    Hint = "";
                }
            }
        }

        public bool IsMeizuDevice()
        {
            return Android.OS.Build.Manufacturer.ToLower().Contains("meizu");
        }

        private bool IsProvidingHint(TextInputLayout layout)
        {
            // isProvidingHint is not public API, so it is looked up as a declared method of
            // TextInputLayout and made accessible before being invoked on the layout instance.
            Method method = global::Java.Lang.Class.FromType(typeof(TextInputLayout))
                .GetDeclaredMethod("isProvidingHint");
            method.Accessible = true;
            return (bool)method.Invoke(layout);
        }

        private TextInputLayout GetTextInputLayout()
        {
            // The nearest enclosing TextInputLayout wins. The walk stops at the first ancestor
            // that is not a View, and the method then returns null.
            for (IViewParent parent = Parent; parent is View; parent = parent.Parent)
            {
                if (parent is TextInputLayout)
                {
                    return (TextInputLayout)parent;
                }
            }
            return null;
        }
    }
}
