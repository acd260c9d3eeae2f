using Android.Content;
using Android.Views.InputMethods;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Lists.Utilities
{
    /// <summary>
    /// Hides the soft keyboard as soon as the user starts dragging the list, so results under the
    /// keyboard can be seen.
    /// </summary>
    public class HideKeyboardOnScrollListener : RecyclerView.OnScrollListener
    {
        private readonly Context _context;

        public HideKeyboardOnScrollListener(Context context)
        {
            _context = context;
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);

            if (newState == RecyclerView.ScrollStateDragging)
            {
                var inputMethodManager = (InputMethodManager)_context.GetSystemService(Context.InputMethodService);
                inputMethodManager?.HideSoftInputFromWindow(recyclerView.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
