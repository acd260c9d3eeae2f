/*
 * Shows a paged list in a fragment through a list adapter with avatar-style images. A scroll
 * listener raises requests for more data, which the adapter handles. The listener's end-of-data
 * flag and the adapter's item taps are bound to the view model. The view model is initialized when
 * it is set, and activity results are passed on to the Facebook service's callback manager.
 */
using Android.OS;
using Android.Views;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.Services.Facebook;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Services.Facebook;
using Google.Android.Material.FloatingActionButton;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using System;

namespace RenvaRex.Droid.Views.Anglers
{
    [MvxFragmentPresentation]
    public class FacebookAnglersView : BaseFragment<FacebookAnglersViewModel>
    {
        private MvxRecyclerView _list;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Avatar image style; items without an image show the unknown drawable as a
            // placeholder.
            var adapter = new FAListAdapter(this.BindingContext, new FAListItemViewHolderStyle
            {
                ImageStyle = Core.ViewModels.FAList.ImageStyle.Avatar,
                NoImagePlaceholderResId = Resource.Drawable.unknown
            });

            _list = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            // The listener gets the list's layout manager cast to LinearLayoutManager; a layout
            // manager of any other type would reach it as null.
            var scrollListener = new FAListOnScrollListener(_list.GetLayoutManager() as AndroidX.RecyclerView.Widget.LinearLayoutManager);
            scrollListener.RequestMoreData += adapter.OnRequestMoreData;
            _list.Adapter = adapter;
            _list.AddOnScrollListener(scrollListener);
            _list.AddItemDecoration(new FAListDividerItemDecoration(this.Activity));

            var set = this.CreateBindingSet<FacebookAnglersView, FacebookAnglersViewModel>();
            // Keeps the listener's ReachedDataEnd in step with the view model's value of the same
            // name.
            set.Bind(scrollListener).For(a => a.ReachedDataEnd).To(m => m.ReachedDataEnd);
            set.Bind(adapter).For(a => a.ItemClick).To(m => m.ItemSelectedCommand);
            set.Apply();

            return view;
        }


        /// <summary>
        /// Awaits the view model's Initialize before the base handling runs; because the method is
        /// async void, exceptions from Initialize are not returned to the caller.
        /// </summary>
        public override async void OnViewModelSet()
        {
            if (ViewModel != null)
                await ViewModel.Initialize();

            base.OnViewModelSet();
        }


        protected override int GetViewResourceId() => Resource.Layout.view_facebook_angler;


        public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            // After the base handling, the result goes to the CallbackManager of the resolved
            // IFacebookService, which is cast to FacebookService, so the registered implementation
            // must be that concrete type.
            base.OnActivityResult(requestCode, resultCode, data);

            (Mvx.IoCProvider.Resolve<IFacebookService>() as FacebookService).CallbackManager.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
