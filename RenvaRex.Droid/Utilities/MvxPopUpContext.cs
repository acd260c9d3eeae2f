using Android.Views;

namespace RenvaRex.Droid.Utilities
{
    /// <summary>
    /// Holds the view that a pop-up menu is shown over; the click that opens the menu sets it.
    /// </summary>
    public class MvxPopUpContext : IMvxPopUpContext
    {
        public View Control { get; set; }
    }
}
