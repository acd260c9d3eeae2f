/*
 * Activity presentation attribute that adds no members; only its type differs from its base.
 */
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class MvxActivityRootPresentationAttribute : MvxActivityPresentationAttribute
    {
        public MvxActivityRootPresentationAttribute() : base()
        {
        }
    }
}
