using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Common.UI;
using RenvaRex.Droid.Controls.FAList.Adapters;
using RenvaRex.Droid.Controls.FAList.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.WeakSubscription;

namespace RenvaRex.Droid.Views.FAList
{
    /// <summary>
    /// Base fragment of the FA lists: the layout's list (Resource.Id.recyclerView) with an FA list
    /// adapter that runs the view model's item selection, asks for more rows as the list reaches
    /// its end and redraws its rows when the view model toggles a selection.
    /// </summary>
    public abstract class FAListFragment<TFragment, TViewModel> : BaseFragment<TViewModel>
        where TFragment : class, IMvxBindingContextOwner
        where TViewModel : FAListViewModel
    {
        protected MvxRecyclerView _list;
        protected FAListAdapter _adapter;
        protected FAListOnScrollListener _listScrollListener;

        private IDisposable _toggleSelectedSubscription;
        private ITMvxInteraction _toggleSelectedInteraction;

        /// <summary>
        /// Raised by the view model when an item's selection toggled.
        /// </summary>
        public ITMvxInteraction ToggleSelectedInteraction
        {
            get => _toggleSelectedInteraction;
            set
            {
                _toggleSelectedSubscription?.Dispose();
                _toggleSelectedInteraction = value;
                _toggleSelectedSubscription = _toggleSelectedInteraction?.WeakSubscribe(OnToggleSelected);
            }
        }

        /// <summary>
        /// The binding set of the subclass, with the bindings it adds of its own.
        /// </summary>
        protected abstract MvxFluentBindingDescriptionSet<TFragment, TViewModel> CreateBindingSet();

        protected override void PopulateChildViews(View view)
        {
            base.PopulateChildViews(view);

            _list = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);
            _adapter = CreateAdapter();
            _listScrollListener = new FAListOnScrollListener(_list.GetLayoutManager() as LinearLayoutManager);
            _listScrollListener.RequestMoreData += _adapter.OnRequestMoreData;
            _list.Adapter = _adapter;
            _list.AddOnScrollListener(_listScrollListener);
            _list.AddItemDecoration(new FAListDividerItemDecoration(Activity));

            ApplyBindings();
        }

        protected virtual FAListAdapter CreateAdapter()
        {
            return new FAListAdapter(BindingContext, new FAListItemViewHolderStyle());
        }

        /// <summary>
        /// Binds the list to the view model and applies the subclass's bindings with it.
        /// </summary>
        protected virtual void ApplyBindings()
        {
            var set = CreateBindingSet();
            set.Bind(_listScrollListener).For(l => l.ReachedDataEnd).To(vm => vm.ReachedDataEnd);
            set.Bind(_adapter).For(a => a.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Bind(_adapter).For(a => a.RequestMoreDataCommand).To(vm => vm.RequestMoreDataCommand);
            set.Bind(this).For(v => v.ToggleSelectedInteraction).To(vm => vm.ToggleSelectedInteraction);
            set.Apply();
        }

        /// <summary>
        /// Redraws the rows, so they show the selection.
        /// </summary>
        protected virtual void OnToggleSelected(object sender, EventArgs e)
        {
            _adapter?.NotifyDataSetChanged();
        }
    }
}
