// Stand-in for Mono.Android (no Android workload here): Android.Content.Res.Resources.Theme; no theme attribute resolves here.
using Android.Util;

namespace Android.Content.Res;

public partial class Resources
{
    public class Theme : Java.Lang.Object
    {
        internal Theme()
        {
        }

        public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs) => false;

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray();
    }
}
