/*
 * A TextInputLayout that, before its state is saved, finds the first CheckableImageButton in its
 * view tree and clicks it if it is checked, then saves state as usual. Any exception from that
 * search or click is logged, and the state is still saved. The constructors only forward to the
 * base.
 */
using System;
using System.Runtime;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Google.Android.Material.Internal;
using Google.Android.Material.TextField;
using RenvaRex.Core;
using Java.Lang;
using Android.Graphics;

namespace RenvaRex.Droid.Controls
{
    /*
     * this is a bug fix for https://stackoverflow.com/questions/55187820/password-toggle-crashes-on-android-with-custom-font
     */
    public class FATextInputLayout : TextInputLayout
    {
        public FATextInputLayout(Context context) : base(context) {}

        public FATextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) {}

        public FATextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {}
        protected FATextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override IParcelable OnSaveInstanceState() 
        {
            try
            {
                CheckableImageButton toggleButton = GetCheckableImageButton(this);
                // Null means no such button exists in the subtree, and the save then goes ahead
                // unchanged.
                if ((toggleButton != null) && (toggleButton.Checked))
                {
                    // PerformClick goes through the button's click listener, so the layout reacts
                    // as it would to a tap rather than just seeing the check flag change.
                    toggleButton.PerformClick();
                }
            }
            catch (System.Exception setCheckableImageButtonException)
            {
                RenvaRexLogger.Instance.Exception(setCheckableImageButtonException);
            }

            // Runs after the toggle has been unchecked, so the saved state reflects the unchecked
            // toggle.
            return base.OnSaveInstanceState();
        }

        /// <summary>
        /// Depth-first search for the first CheckableImageButton, which is taken as the reveal
        /// toggle. Child ViewGroups are searched in turn until a button is found.
        /// </summary>
        private CheckableImageButton GetCheckableImageButton(ViewGroup viewGroup)
        {
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                View view = viewGroup.GetChildAt(i);
                if (view is CheckableImageButton)
                    return (CheckableImageButton) view;
                if (view is ViewGroup)
                {
                    // A null result from a subtree means scanning continues with later siblings,
                    // so a button in an earlier child wins over one in a later child.
                    CheckableImageButton found = GetCheckableImageButton((ViewGroup) view);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }
}
