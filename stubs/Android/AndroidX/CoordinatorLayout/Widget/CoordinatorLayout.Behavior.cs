// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.CoordinatorLayout.Widget.CoordinatorLayout.Behavior.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.CoordinatorLayout.Widget;

public partial class CoordinatorLayout
{
    public abstract class Behavior : Java.Lang.Object
    {
        protected Behavior()
        {
        }

        protected Behavior(Context context, IAttributeSet attrs)
        {
        }

        protected Behavior(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int axes, int type) => false;

        public virtual bool OnLayoutChild(CoordinatorLayout parent, Java.Lang.Object child, int layoutDirection) => false;
    }
}
