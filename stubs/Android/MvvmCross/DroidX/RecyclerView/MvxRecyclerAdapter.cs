// Stand-in for MvvmCross's Android platform (no Android workload here): MvxRecyclerAdapter, a RecyclerView adapter over a bound ItemsSource whose rows take their item as data context.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using AndroidXRecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace MvvmCross.DroidX.RecyclerView;

/// <summary>
/// Changes of an INotifyCollectionChanged ItemsSource become the matching Notify... calls.
/// </summary>
public class MvxRecyclerAdapter : AndroidXRecyclerView.Adapter, IMvxRecyclerAdapter
{
    private IEnumerable _itemsSource;
    private IDisposable _subscription;
    private IMvxTemplateSelector _itemTemplateSelector;

    public MvxRecyclerAdapter()
        : this(null)
    {
    }

    public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
    {
        BindingContext = bindingContext ?? MvxAndroidBindingContextHelpers.Current();
    }

    public MvxRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    protected IMvxAndroidBindingContext BindingContext { get; }

    public bool ReloadOnAllItemsSourceSets { get; set; }

    public ICommand ItemClick { get; set; }

    public ICommand ItemLongClick { get; set; }

    [MvxSetToNullAfterBinding]
    public virtual IEnumerable ItemsSource
    {
        get => _itemsSource;
        set => SetItemsSource(value);
    }

    public virtual IMvxTemplateSelector ItemTemplateSelector
    {
        get => _itemTemplateSelector ??= new MvxDefaultTemplateSelector();
        set
        {
            if (ReferenceEquals(_itemTemplateSelector, value))
            {
                return;
            }

            _itemTemplateSelector = value;
            if (_itemsSource != null)
            {
                NotifyDataSetChanged();
            }
        }
    }

    public override int ItemCount => _itemsSource?.Count() ?? 0;

    public override int GetItemViewType(int position)
        => ItemTemplateSelector.GetItemViewType(GetItem(position));

    public override AndroidXRecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
        return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext)
        {
            Click = ItemClick,
            LongClick = ItemLongClick
        };
    }

    /// <summary>
    /// Inflates the selector's layout for the view type into the row's binding context.
    /// </summary>
    protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
    {
        var layoutId = ItemTemplateSelector.GetItemLayoutId(viewType);
        return bindingContext.BindingInflate(layoutId, parent, false);
    }

    public override void OnBindViewHolder(AndroidXRecyclerView.ViewHolder holder, int position)
    {
        var dataContext = GetItem(position);
        if (holder is IMvxRecyclerViewHolder viewHolder)
        {
            viewHolder.DataContext = dataContext;
            if (viewHolder.Id == -1)
            {
                viewHolder.Id = holder.GetHashCode();
            }
        }
    }

    public override void OnViewAttachedToWindow(Java.Lang.Object holder)
    {
        base.OnViewAttachedToWindow(holder);
        (holder as IMvxRecyclerViewHolder)?.OnAttachedToWindow();
    }

    public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
    {
        (holder as IMvxRecyclerViewHolder)?.OnDetachedFromWindow();
        base.OnViewDetachedFromWindow(holder);
    }

    public override void OnViewRecycled(Java.Lang.Object holder)
    {
        (holder as IMvxRecyclerViewHolder)?.OnViewRecycled();
    }

    public virtual object GetItem(int viewPosition) => _itemsSource.ElementAt(viewPosition);

    /// <summary>
    /// Subscribes to collection changes of the new source and reloads the list.
    /// </summary>
    protected virtual void SetItemsSource(IEnumerable value)
    {
        if (ReferenceEquals(_itemsSource, value) && !ReloadOnAllItemsSourceSets)
        {
            return;
        }

        _subscription?.Dispose();
        _subscription = null;
        _itemsSource = value;
        if (_itemsSource is INotifyCollectionChanged newObservable)
        {
            _subscription = newObservable.WeakSubscribe<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>(
                nameof(INotifyCollectionChanged.CollectionChanged), OnItemsSourceCollectionChanged);
        }

        NotifyDataSetChanged();
    }

    protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        NotifyDataSetChanged(e);
    }

    /// <summary>
    /// The Notify... call that matches a collection change.
    /// </summary>
    public virtual void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
    {
        // An exception from a Notify... call propagates to the caller here, while MvvmCross
        // catches it and logs it as a warning.
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                NotifyItemRangeInserted(e.NewStartingIndex, e.NewItems.Count);
                break;
            case NotifyCollectionChangedAction.Move:
                for (var i = 0; i < e.NewItems.Count; i++)
                {
                    NotifyItemMoved(e.OldStartingIndex + i, e.NewStartingIndex + i);
                }
                break;
            case NotifyCollectionChangedAction.Replace:
                NotifyItemRangeChanged(e.NewStartingIndex, e.NewItems.Count);
                break;
            case NotifyCollectionChangedAction.Remove:
                NotifyItemRangeRemoved(e.OldStartingIndex, e.OldItems.Count);
                break;
            default:
                NotifyDataSetChanged();
                break;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _subscription?.Dispose();
            _subscription = null;
        }

        base.Dispose(disposing);
    }
}
