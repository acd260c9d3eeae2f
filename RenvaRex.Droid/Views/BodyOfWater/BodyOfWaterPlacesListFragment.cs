/*
 * Shows a body of water's places list by attaching an FAListAdapter to the MvxRecyclerView in the
 * layout named by GetViewResourceId, and passes the view model's paginate command to the adapter.
 */
using Android.OS;
using Android.Views;
using RenvaRex.Core.ViewModels.Base;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.FAList.Adapters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.BodyOfWater
{
    public class BodyOfWaterPlacesListFragment : BaseFragment<Core.ViewModels.BodyofWater.BodyOfWaterPlacesListViewModel>
    {
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var listView = view.FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.list);
            // The explicit cast of the fragment's binding context throws if it is not an
            // IMvxAndroidBindingContext.
            var adapter = new FAListAdapter(listView, (IMvxAndroidBindingContext)BindingContext);
            listView.Adapter = adapter; 
            adapter.RequestMoreDataCommand = ViewModel.PaginateCommand;
            // The binding set declares no bindings before Apply.
            this.CreateBindingSet<BodyOfWaterPlacesListFragment, Core.ViewModels.BodyofWater.BodyOfWaterPlacesListViewModel>().Apply();
        }

        protected override int GetViewResourceId()
        {
            return Resource.Layout.bodyofwater_places_list_fragment;
        }
    }
}
