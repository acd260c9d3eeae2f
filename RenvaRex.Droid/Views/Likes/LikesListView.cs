/*
 * A fragment that lists likes in an MvxRecyclerView; it is shown in the navigation container
 * activity and added to the back stack. OnCreateView builds an FAListAdapter with circular avatar
 * images and wires an FAListOnScrollListener whose RequestMoreData event goes to the adapter. It
 * then binds item clicks, the paging command, the end-of-data flag and the toolbar title to the
 * view model.
 */
using System.Linq.Expressions;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core;
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Likes;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.AppCompat.Widget;

namespace RenvaRex.Droid.Views.Likes
{
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(NavigationContainerViewModel),
                             AddToBackStack = true)]
    public class LikesListView : BaseFragment<LikesListViewModel>, View.IOnClickListener
    {
        private MvxRecyclerView _list;
        private FAListOnScrollListener _listScrollListener;
        private Toolbar _toolbar;
        private FAListAdapter _adapter;

        /// <summary>
        /// Binding target for the view model's ViewName. It reads and writes the toolbar title
        /// directly, so it works only after OnCreateView has found the toolbar.
        /// </summary>
        public string ViewName
        {
            get
            {
                return _toolbar.Title;
            }
            set
            {
                _toolbar.Title = value;
            }
        }

        protected override int GetViewResourceId()
        {
            return Resource.Layout.LikesListView;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _list = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _adapter = new FAListAdapter(_list, BindingContext, new FAListItemViewHolderStyle()
            { 
                ImageStyle = ImageStyle.Circle,
                NoImagePlaceholderResId = Resource.Drawable.avatar
            });

            _toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            // Sets the title once from the view model right away; the binding below keeps it
            // updated afterwards.
            _toolbar.Title = ViewModel.ViewName;
            _toolbar.SetNavigationOnClickListener(this);

            // Required for OnCreateOptionsMenu to be called on this fragment.
            HasOptionsMenu = true;

            _listScrollListener = new FAListOnScrollListener(_list.GetLayoutManager() as LinearLayoutManager);
            // The paging chain: the scroll listener raises RequestMoreData, the adapter handles
            // it, and the adapter's RequestMoreDataCommand is bound below to the view model.
            _listScrollListener.RequestMoreData += _adapter.OnRequestMoreData;
            _list.Adapter = _adapter;
            _list.AddOnScrollListener(_listScrollListener);
            _list.AddItemDecoration(new FAListDividerItemDecoration(this.Activity));

            var set = this.CreateBindingSet<LikesListView, LikesListViewModel>();
            // Passes the view model's end-of-data flag into the scroll listener.
            set.Bind(_listScrollListener).For(it => it.ReachedDataEnd).To(vm => vm.ReachedDataEnd);
            set.Bind(_adapter).For(it => it.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Bind(_adapter).For(it => it.RequestMoreDataCommand).To(vm => vm.RequestMoreDataCommand);
            set.Bind(this).For(it => it.ViewName).To(vm => vm.ViewName);
            set.Apply();

            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (menu != null)
            {
                // Removes any menu items already present before the base call, so this screen
                // shows none of its own.
                menu.Clear();
            }
            base.OnCreateOptionsMenu(menu, inflater);
        }
    }
}
