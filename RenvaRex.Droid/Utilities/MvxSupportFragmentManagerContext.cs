using AndroidX.Fragment.App;

namespace RenvaRex.Droid.Utilities
{
    /// <summary>
    /// Holds the fragment manager that sheets and dialogs are shown through; the activity on top sets
    /// it.
    /// </summary>
    public class MvxSupportFragmentManagerContext : IMvxSupportFragmentManagerContext
    {
        public FragmentManager FragmentManager { get; set; }
    }
}
