/*
 * Holds a settable Android view as the control of a pop-up context.
 */
using Android.Views;

namespace RenvaRex.Droid.Utilities
{
    public interface IMvxPopUpContext
    {
        View Control { get; set; }
    }
}
