/*
 * Shows a feed card holding a vertical list of memberships. The constructor builds a nested
 * RecyclerView with its own adapter, and each Bind hands the card's Items to that adapter. The
 * selection command lives on the adapter, and this holder only forwards it.
 */
using System;
using System.Windows.Input;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Droid.Views.MyProfile.Adapters;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class MembershipUnlockedListItemViewHolder : FeedItemBaseViewHolder<MembershipUnlockedListItem>
    {
        private RecyclerView _recyclerView;
        private MyMembershipAdapter _adapter;

        /// <summary>
        /// Has no backing field: it reads and writes the adapter's command, so it works only once
        /// the constructor has created _adapter.
        /// </summary>
        public ICommand ItemSelectedCommand { get => _adapter.ItemSelectedCommand; set => _adapter.ItemSelectedCommand = value; }
        public MembershipUnlockedListItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            _recyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // The nested list cannot lay out rows without a layout manager, and
            // LinearLayoutManager defaults to a vertical orientation.
            _recyclerView.SetLayoutManager(new LinearLayoutManager(itemView.Context));
            _adapter = new MyMembershipAdapter(context);
            _recyclerView.SetAdapter(_adapter);
        }

        protected override void Bind()
        {
            if (Item == null)
                return;
            // A null list clears the adapter, so a recycled holder shows no items from another
            // card.
            if (Item.Items != null)
            {
                _adapter.ItemsSource = Item.Items;
            }
            else
            {
                _adapter.ItemsSource = null;
            }
        }

        private void OnItemSelected(object item)
        {
            ItemSelectedCommand?.Execute(item);
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
        }
    }
}
