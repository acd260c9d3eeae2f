/*
 * Binding builder that replaces MvvmCross's default resource-type finder with
 * FAAppResourceTypeFinder, so binding resource lookups use its Find.
 */
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.ResourceHelpers;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class FABindingBuilder : MvxAndroidBindingBuilder
    {
        protected override IMvxAppResourceTypeFinder CreateAppResourceTypeFinder()
        {
            return new FAAppResourceTypeFinder();
        }
    }
}
