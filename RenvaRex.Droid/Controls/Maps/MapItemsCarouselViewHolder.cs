/*
 * A RecyclerView holder for one carousel card. The constructor wires the click handlers once. Each
 * handler reads its command from the adapter when the click happens and passes it to Execute. Bind
 * swaps in the current item and updates the photo and the command strip. Execute runs a command
 * with that item only if an item is bound and the command accepts it.
 */
using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.Maps
{
    /// <summary>
    /// One card of the map items carousel: the item's photo and, when the adapter shows commands,
    /// the directions, forecast and favourite buttons.
    /// </summary>
    public class MapItemsCarouselViewHolder : MvxRecyclerViewHolder
    {
        private readonly MapItemsCarouselAdapter _adapter;
        private readonly ImageView _photoView;
        private readonly View _commandsView;
        private readonly MediaLoader _photoLoader;
        /// <summary>
        /// Null until the first Bind; until then Execute ignores every click.
        /// </summary>
        private object _item;

        public MapItemsCarouselViewHolder(View itemView, IMvxAndroidBindingContext context, MapItemsCarouselAdapter adapter)
            : base(itemView, context)
        {
            _adapter = adapter;
            _photoView = itemView.FindViewById<ImageView>(Resource.Id.mapCarouselItem_photo);
            _commandsView = itemView.FindViewById<View>(Resource.Id.mapCarouselItem_commands);
            _photoLoader = new MediaLoader.Builder()
                .SetImageView(_photoView)
                .Create();

            // Each command is read from the adapter at click time, so commands set on the adapter
            // after this holder exists still work.
            itemView.Click += (sender, e) => Execute(_adapter.CarouselItemSelectedCommand);
            itemView.FindViewById<View>(Resource.Id.mapCarouselItem_directions).Click += (sender, e) => Execute(_adapter.ShowDirectionsOptionsCommand);
            itemView.FindViewById<View>(Resource.Id.mapCarouselItem_forecast).Click += (sender, e) => Execute(_adapter.ShowForecastCommand);
            itemView.FindViewById<View>(Resource.Id.mapCarouselItem_favorite).Click += (sender, e) => Execute(_adapter.SetFavoriteCommand);
        }

        public void Bind(object item)
        {
            _item = item;
            // Items that are not a CarouselItem get a null photo, which hides the photo view.
            var photo = (item as CarouselItem)?.Photo;
            // The loader is built once per holder and given each new item's photo as the holder is
            // reused.
            _photoLoader.Image = photo;
            _photoView.Visibility = photo != null ? ViewStates.Visible : ViewStates.Gone;
            // ShowCommands is an adapter-wide flag read again on every bind.
            _commandsView.Visibility = _adapter.ShowCommands ? ViewStates.Visible : ViewStates.Gone;
        }

        private void Execute(ICommand command)
        {
            // The comparison with true also fails when the command is null.
            if (_item != null && command?.CanExecute(_item) == true)
            {
                command.Execute(_item);
            }
        }
    }
}
