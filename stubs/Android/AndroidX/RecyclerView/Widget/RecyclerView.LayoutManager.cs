// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager, which lays nothing out: it has no children and scrolls nowhere.
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public abstract class LayoutManager : Java.Lang.Object
    {
        protected LayoutManager()
        {
        }

        protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        internal RecyclerView RecyclerView { get; set; }

        /// <summary>
        /// Always 0 in this stub, since nothing is laid out; AndroidX counts the children currently
        /// attached.
        /// </summary>
        public virtual int ChildCount => 0;

        public virtual int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;

        public virtual bool IsAutoMeasureEnabled { get; set; }

        public virtual bool AutoMeasureEnabled
        {
            get => IsAutoMeasureEnabled;
            set => IsAutoMeasureEnabled = value;
        }

        public abstract LayoutParams GenerateDefaultLayoutParams();

        /// <summary>
        /// Null for every index in this stub; AndroidX returns the attached child at that index.
        /// </summary>
        public virtual View GetChildAt(int index) => null;

        public virtual int GetPosition(View view) => ViewHolder.Of(view)?.LayoutPosition ?? NoPosition;

        /// <summary>
        /// Null for every position in this stub; AndroidX returns the laid-out view for that
        /// position.
        /// </summary>
        public virtual View FindViewByPosition(int position) => null;

        public virtual bool CanScrollVertically() => false;

        public virtual bool CanScrollHorizontally() => false;

        public virtual void ScrollToPosition(int position)
        {
        }

        public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position)
        {
        }

        public virtual void OnLayoutChildren(Recycler recycler, State state)
        {
        }

        public virtual void OnLayoutCompleted(State state)
        {
        }

        public virtual int ComputeVerticalScrollOffset(State state) => 0;

        public virtual int ComputeHorizontalScrollOffset(State state) => 0;

        public virtual void OnItemsAdded(RecyclerView recyclerView, int positionStart, int itemCount)
        {
        }

        public virtual void OnItemsRemoved(RecyclerView recyclerView, int positionStart, int itemCount)
        {
        }

        public virtual void OnItemsChanged(RecyclerView recyclerView)
        {
        }
    }
}
