/*
 * A fragment that shows favorite locations in an MvxRecyclerView through an FAListAdapter, with
 * cover-style images, a heart-backed action button and fixed row sizes. A scroll listener forwards
 * RequestMoreData to the adapter. Only item clicks are bound to the view model, through
 * ItemSelectedCommand.
 */
using System.Linq.Expressions;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Locations;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace RenvaRex.Droid.Views.Locations.Fragments
{
    public class LocationsFavoritesListFragment : BaseFragment<LocationsFavoritesListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The pin placeholder appears for items without an image. The heart background is
            // loaded through AppCompatResources so the drawable also resolves on older API levels.
            var viewHolderStyle = new FAListItemViewHolderStyle()
            {
                ImageStyle = ImageStyle.Cover,
                NoImagePlaceholderResId = Resource.Drawable.pin_photo,
                ImageHeight = 24,
                ImageWidth = 24,
                ActionButtonWidth = 35,
                ActionButtonHeight = 35,
                ActionButtonBackground = AndroidX.AppCompat.Content.Res.AppCompatResources.GetDrawable(this.Context, Resource.Drawable.heart_button_background),
                DataItemHeight = 48
            };

            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            var _adapter = new FAListAdapter(recyclerView, BindingContext, viewHolderStyle);
            var listScrollListener = new FAListOnScrollListener(recyclerView.GetLayoutManager() as LinearLayoutManager);             
            listScrollListener.RequestMoreData += _adapter.OnRequestMoreData;

            // HasFixedSize lets RecyclerView skip measuring the list itself when adapter contents
            // change. Up to 10 off-screen item views are kept for reuse without rebinding.
            recyclerView.HasFixedSize = true;
            recyclerView.SetItemViewCacheSize(10);
            recyclerView.AddOnScrollListener(listScrollListener);
            recyclerView.AddItemDecoration(new FAListDividerItemDecoration(this.Activity));
            // The adapter is attached only after the scroll listener and divider decoration are in
            // place.
            recyclerView.Adapter = _adapter;

            // Unlike the likes list, no paging command or end-of-data flag is bound here.
            var listSet = this.CreateBindingSet<LocationsFavoritesListFragment, LocationsFavoritesListViewModel>();
            listSet.Bind(_adapter).For(it => it.ItemClick).To(vm => vm.ItemSelectedCommand);
            listSet.Apply();

            return view;
        }

        protected override int GetViewResourceId()
        {
            return Resource.Layout.LocationsFavoritesListFragment;
        }
    }
}
