/*
 * Shows a header title above an MvvmCross-bound RecyclerView of selected entities. Initialize
 * inflates the layout into this view, finds the list, header and title, and attaches an adapter
 * created from the current binding context. SelectedEntities reads and writes the adapter's
 * ItemsSource, and the adapter gives each row its own binding context so that rows bind on their
 * own.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Models;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Collections.Generic;

namespace RenvaRex.Droid.Controls.SelectedEntities
{
    public class SelectedEntitiesListView : LinearLayout
    {
        MvxRecyclerView _listView;
        TextView _headerTitleView;
        SelectedEntitiesListAdapter _adapter;

        public IList<SelectedEntitiesListModel> SelectedEntities
        {
            // Returns null if ItemsSource holds a collection that is not an IList of
            // SelectedEntitiesListModel.
            get { return _adapter.ItemsSource as IList<SelectedEntitiesListModel>; }
            set { _adapter.ItemsSource = value; }
        }

        public string Title
        {
            get { return _headerTitleView.Text; }
            set { _headerTitleView.Text = value; }
        }

        /// <summary>
        /// Exposed so that callers can change the header layout, for example to hide it.
        /// </summary>
        public LinearLayout HeaderView { get; set; }

        public SelectedEntitiesListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public SelectedEntitiesListView(Context context) : base(context)
        {
            Initialize();
        }

        public SelectedEntitiesListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public SelectedEntitiesListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        private void Initialize(IAttributeSet attrs = null)
        {
            (Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.view_selected_entities_list, this);

            _listView = this.FindViewById<MvxRecyclerView>(Resource.Id.taggedUsersListView);
            _listView.AddItemDecoration(new DividerItemDecoration(Context, LinearLayoutManager.Vertical));
            HeaderView = this.FindViewById<LinearLayout>(Resource.Id.tagPeopleListHeaderLayout);
            _headerTitleView = this.FindViewById<TextView>(Resource.Id.tagPeopleListHeaderTitleView);
            // Current() takes the binding context active while this view is being inflated.
            _adapter = new SelectedEntitiesListAdapter(MvxAndroidBindingContextHelpers.Current());
            _listView.Adapter = _adapter;
        }
    }

    public class SelectedEntitiesListAdapter : MvxRecyclerAdapter
    {
        public SelectedEntitiesListAdapter(MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // A new binding context per holder lets each row's DataContext be set on its own while
            // it shares the parent's inflater.
            var bindingContext = new MvvmCross.Platforms.Android.Binding.BindingContext.MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = this.InflateViewForHolder(parent, viewType, bindingContext);
            return new SelectedEntitiesListViewHolder(view, bindingContext);
        }
    }
}
