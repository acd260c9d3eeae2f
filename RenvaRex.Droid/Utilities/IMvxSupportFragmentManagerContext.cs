/*
 * Holds a settable AndroidX FragmentManager for code that needs one.
 */
using AndroidX.Fragment.App;

namespace RenvaRex.Droid.Utilities
{
    public interface IMvxSupportFragmentManagerContext
    {
        FragmentManager FragmentManager { get; set; }
    }
}
