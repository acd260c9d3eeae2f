/*
 * An MvvmCross recycler adapter contract with a settable command and a method for requesting more
 * data.
 */
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;

namespace RenvaRex.Droid.Utilities.Adapters
{
    public interface IRequestMoreDataAdapter : IMvxRecyclerAdapter
    {
        IMvxCommand RequestMoreDataCommand { get; set; }

        void OnRequestMoreData();
    }
}
