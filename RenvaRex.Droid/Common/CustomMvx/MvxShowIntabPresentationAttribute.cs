/*
 * Fragment presentation attribute that adds no members beyond its base type.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class MvxShowIntabPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxShowIntabPresentationAttribute() : base()
        {
        }
    }
}
