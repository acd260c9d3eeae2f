/*
 * Base presentation attribute subclass with no members of its own; only its type sets it apart.
 */
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters.Attributes;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class MvxFeedPresentationAttribute : MvxBasePresentationAttribute
    {
        public MvxFeedPresentationAttribute() : base()
        {
        }
    }
}
