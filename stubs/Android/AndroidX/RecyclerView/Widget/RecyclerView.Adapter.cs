// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.Adapter, whose Notify... calls reach the registered data observers.
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class Adapter : Java.Lang.Object
    {
        readonly List<AdapterDataObserver> _observers = new();

        protected Adapter()
        {
        }

        protected Adapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract int ItemCount { get; }

        /// <summary>
        /// Settable at any time in this stub; AndroidX throws when stable ids are changed while
        /// observers are registered.
        /// </summary>
        public bool HasStableIds { get; set; }

        public bool HasObservers => _observers.Count > 0;

        public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

        public abstract void OnBindViewHolder(ViewHolder holder, int position);

        public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            OnBindViewHolder(holder, position);
        }

        /// <summary>What the list does to make a row: OnCreateViewHolder, remembering the view type.</summary>
        public ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = OnCreateViewHolder(parent, viewType);
            holder.ItemViewType = viewType;
            return holder;
        }

        /// <summary>What the list does to show an item in a row: sets the holder's positions and id, then OnBindViewHolder.</summary>
        public void BindViewHolder(ViewHolder holder, int position)
        {
            holder.Position = position;
            holder.ItemId = HasStableIds ? GetItemId(position) : NoId;
            OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
        }

        public virtual int GetItemViewType(int position) => 0;

        public virtual long GetItemId(int position) => NoId;

        public virtual void OnViewAttachedToWindow(Java.Lang.Object holder)
        {
        }

        public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
        }

        public virtual void OnViewRecycled(Java.Lang.Object holder)
        {
        }

        public virtual bool OnFailedToRecycleView(Java.Lang.Object holder) => false;

        public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
        }

        public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
        {
        }

        /// <summary>
        /// Takes duplicates and null without complaint; AndroidX throws for either, and its
        /// unregister throws for an observer that was never registered.
        /// </summary>
        public virtual void RegisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Add(observer);

        public virtual void UnregisterAdapterDataObserver(AdapterDataObserver observer) => _observers.Remove(observer);

        public void NotifyDataSetChanged() => Each(o => o.OnChanged());

        /// <summary>
        /// Calls the two-argument OnItemRangeChanged; AndroidX calls the payload overload with a
        /// null payload, so an observer that overrides only that overload is not reached here.
        /// </summary>
        public void NotifyItemChanged(int position) => Each(o => o.OnItemRangeChanged(position, 1));

        public void NotifyItemChanged(int position, Java.Lang.Object payload) => Each(o => o.OnItemRangeChanged(position, 1, payload));

        public void NotifyItemRangeChanged(int positionStart, int itemCount) => Each(o => o.OnItemRangeChanged(positionStart, itemCount));

        public void NotifyItemRangeChanged(int positionStart, int itemCount, Java.Lang.Object payload) => Each(o => o.OnItemRangeChanged(positionStart, itemCount, payload));

        public void NotifyItemInserted(int position) => Each(o => o.OnItemRangeInserted(position, 1));

        public void NotifyItemRangeInserted(int positionStart, int itemCount) => Each(o => o.OnItemRangeInserted(positionStart, itemCount));

        public void NotifyItemRemoved(int position) => Each(o => o.OnItemRangeRemoved(position, 1));

        public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Each(o => o.OnItemRangeRemoved(positionStart, itemCount));

        public void NotifyItemMoved(int fromPosition, int toPosition) => Each(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));

        void Each(Action<AdapterDataObserver> notify)
        {
            foreach (var observer in _observers.ToList())
                notify(observer);
        }

        const long NoId = -1;
    }
}
