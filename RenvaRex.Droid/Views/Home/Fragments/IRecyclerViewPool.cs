/*
 * Exposes a settable RecyclerView recycled view pool.
 */
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Views.Home.Fragments
{
    public interface IRecyclerViewPool
    {
        RecyclerView.RecycledViewPool Pool { get; set; }
    }
}
