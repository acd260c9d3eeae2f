/*
 * Builds the map carousel's cards from one layout, each sized to the screen width less 48 dp, and
 * holds the commands set from outside. Each card's view holder gets this adapter, and binding runs
 * MvvmCross's own step before the holder's Bind with the item.
 */
using System.Windows.Input;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.Maps
{
    /// <summary>
    /// The cards of the map items carousel. A card is the screen width less 48 dp, so the next card
    /// shows at the edge; tapping it runs CarouselItemSelectedCommand and its buttons run their
    /// commands with the card's item.
    /// </summary>
    public class MapItemsCarouselAdapter : MvxRecyclerAdapter
    {
        private readonly DisplayMetrics _displayMetrics;

        public bool ShowCommands { get; set; } = true;

        public ICommand CarouselItemSelectedCommand { get; set; }

        public ICommand ShowDirectionsOptionsCommand { get; set; }

        public ICommand ShowForecastCommand { get; set; }

        public ICommand SetFavoriteCommand { get; set; }

        public MapItemsCarouselAdapter(DisplayMetrics displayMetrics, IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
            _displayMetrics = displayMetrics;
            // With one layout every row has the same view type, so InflateViewForHolder always
            // inflates view_map_carousel_item.
            ItemTemplateSelector = new MvxDefaultTemplateSelector(Resource.Layout.view_map_carousel_item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each card gets its own binding context, sharing the adapter's inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var itemView = InflateViewForHolder(parent, viewType, bindingContext);
            // On a 1080 px wide screen where 48.Dp2Pixel() gives 144 px, a card is 936 px wide.
            itemView.LayoutParameters = new RecyclerView.LayoutParams(_displayMetrics.WidthPixels - 48.Dp2Pixel(), ViewGroup.LayoutParams.WrapContent);
            return new MapItemsCarouselViewHolder(itemView, bindingContext, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A holder of any other type gets only the base binding.
            base.OnBindViewHolder(holder, position);
            (holder as MapItemsCarouselViewHolder)?.Bind(GetItem(position));
        }
    }
}
