// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, a row's view and the position the adapter last bound it to.
using System.Runtime.CompilerServices;
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class ViewHolder : Java.Lang.Object
    {
        static readonly ConditionalWeakTable<View, ViewHolder> _holders = new();

        protected ViewHolder(View itemView)
        {
            ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            _holders.AddOrUpdate(itemView, this);
        }

        protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public View ItemView { get; set; }

        internal int Position { get; set; } = NoPosition;

        /// <summary>
        /// All four positions return one stored value in this stub; in AndroidX, adapter and layout
        /// positions can differ while updates are pending.
        /// </summary>
        public int AdapterPosition => Position;

        public int BindingAdapterPosition => Position;

        public int AbsoluteAdapterPosition => Position;

        public int LayoutPosition => Position;

        public int OldPosition => NoPosition;

        public int ItemViewType { get; internal set; }

        public long ItemId { get; internal set; } = -1;

        public bool IsRecyclable { get; private set; } = true;

        public void SetIsRecyclable(bool recyclable)
        {
            IsRecyclable = recyclable;
        }

        internal static ViewHolder Of(View itemView) => itemView != null && _holders.TryGetValue(itemView, out var holder) ? holder : null;
    }
}
