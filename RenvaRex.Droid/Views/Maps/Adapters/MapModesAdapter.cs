/*
 * Adapts MapModeItemViewModel items for a RecyclerView, giving each row a stable id and its own
 * binding context, and forwards a drag move as a (from, to) tuple to a bindable command.
 */
using Android.Views;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Data;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Views.Maps.Adapters
{
    public class MapModesAdapter : MvxRecyclerAdapter
    {
        public IMvxCommand<(int, int)> MoveItemCommand { get; set; }

        public MapModesAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
            // Stable ids let RecyclerView match rows across data changes, so GetItemId must follow
            // the item rather than its position.
            HasStableIds = true;
        }

        public override long GetItemId(int position)
        {
            var item = ItemsSource.ElementAt(position) as MapModeItemViewModel;
            // The id comes from the item's Id, so a moved item keeps its id.
            return item.Id.GetHashCode();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder binds through its own context but shares the adapter's inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext);
        }

        public void MoveItem(int fromPosition, int toPosition)
        {
            // Does nothing when no command is set or it cannot execute.
            MoveItemCommand?.ExecuteIfPossible((fromPosition, toPosition));
        }
    }
}
