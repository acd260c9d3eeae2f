/*
 * Shows a feed card for a trial membership: a circular progress view filled from the remaining
 * percentage, and a label with the time left. Both views are looked up once in the constructor and
 * may be absent from the layout, so every use checks them for null. Bind copies the item's values
 * in, and a tap on the card runs the details command.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Widget;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Droid.Controls;
using RenvaRex.Droid.Utilities.Outlines;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using static Android.Content.Res.Resources;

namespace RenvaRex.Droid.Views.Home.ViewHolders
{
    public class TrialMembershipPreviewListItemViewHolder : FeedItemBaseViewHolder<TrialMembershipPreviewListItem>
    {
        private CircularProgressView _circularProgressView;
        private TextView _timeLeftText;

        public ICommand ShowDetailsCommand { get; set; }

        public TrialMembershipPreviewListItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(
            itemView, context)
        {
            _circularProgressView = itemView.FindViewById<CircularProgressView>(Resource.Id.circularProgressView);
            _timeLeftText = itemView.FindViewById<TextView>(Resource.Id.timeLeft);

            if (_timeLeftText != null)
            {
                // GetDimension returns the corner_radius resource already converted to pixels, as
                // a float.
                float cornerRadius = itemView.Resources.GetDimension(Resource.Dimension.corner_radius);
                _timeLeftText.OutlineProvider = new RoundedOutlineProvider(cornerRadius);
                // Without ClipToOutline the outline only shapes the shadow; enabling it clips the
                // label's background and text to the rounded corners.
                _timeLeftText.ClipToOutline = true;
            }
        }

        protected override void Bind()
        {
            if (Item == null)
                return;

            if (_circularProgressView != null)
            {
                _circularProgressView.Progress = Item.TrialPercentageRemaining;
            }

            if (_timeLeftText != null)
            {
                _timeLeftText.Text = Item.TrialTimeLeftText;
            }
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            // The command gets a null parameter, and nothing happens if ShowDetailsCommand was
            // never assigned.
            ShowDetailsCommand?.ExecuteIfPossible(null);
        }
    }
}
