using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Lists.Utilities
{
    /// <summary>
    /// Vertical layout manager of a list nested in a scrolling parent: the list does not scroll by
    /// itself, so the parent scrolls it with the rest of the screen.
    /// </summary>
    public class NestedRecyclerViewLinearLayoutManager : LinearLayoutManager
    {
        public NestedRecyclerViewLinearLayoutManager(Context context) : base(context)
        {
        }

        public override bool CanScrollVertically() => false;
    }
}
