// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAdapter, a list adapter over a bound ItemsSource whose rows (MvxListItemView) take their item as data context.
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Platforms.Android.Binding.Views;

/// <summary>
/// A change of an INotifyCollectionChanged ItemsSource reloads the list (NotifyDataSetChanged).
/// </summary>
public class MvxAdapter : BaseAdapter, IMvxAdapter
{
    private IEnumerable _itemsSource;
    private IDisposable _subscription;

    public MvxAdapter(Context context)
        : this(context, MvxAndroidBindingContextHelpers.Current())
    {
    }

    public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
        Context = context;
        BindingContext = bindingContext;
    }

    protected MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    protected Context Context { get; }

    protected IMvxAndroidBindingContext BindingContext { get; }

    public bool ReloadOnAllItemsSourceSets { get; set; }

    public virtual int ItemTemplateId { get; set; }

    [MvxSetToNullAfterBinding]
    public virtual IEnumerable ItemsSource
    {
        get => _itemsSource;
        set => SetItemsSource(value);
    }

    public override int Count => _itemsSource?.Count() ?? 0;

    /// <summary>
    /// Nothing is drawn here, so there is no list to reload.
    /// </summary>
    public virtual void NotifyDataSetChanged()
    {
    }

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

        // NotifyDataSetChanged has an empty body in this stub, unlike Android's BaseAdapter, which
        // tells the adapter's registered data set observers to refresh. So here a new ItemsSource
        // or a collection change reaches no observer, and only Count and GetView show the change.
        NotifyDataSetChanged();
    }

    protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        NotifyDataSetChanged();
    }

    public virtual int GetPosition(object value)
    {
        var index = 0;
        foreach (var item in _itemsSource ?? Array.Empty<object>())
        {
            if (Equals(item, value))
            {
                return index;
            }

            index++;
        }

        return -1;
    }

    public virtual object GetRawItem(int position) => _itemsSource.ElementAt(position);

    public override Java.Lang.Object GetItem(int position) => new MvxJavaContainer<object>(GetRawItem(position));

    public override long GetItemId(int position) => position;

    public override View GetView(int position, View convertView, ViewGroup parent)
        => GetView(position, convertView, parent, ItemTemplateId);

    protected virtual View GetView(int position, View convertView, ViewGroup parent, int templateId)
    {
        if (_itemsSource == null || position < 0 || position >= Count)
        {
            return null;
        }

        return GetBindableView(convertView, GetRawItem(position), parent, templateId);
    }

    /// <summary>
    /// Reuses the old row when it was made from the same template (binding it to the item), or makes a new one.
    /// </summary>
    protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
    {
        var viewToUse = convertView as IMvxListItemView;
        if (viewToUse != null && viewToUse.TemplateId != templateId)
        {
            viewToUse = null;
        }

        if (viewToUse == null)
        {
            viewToUse = CreateBindableView(dataContext, parent, templateId);
        }
        else
        {
            BindBindableView(dataContext, viewToUse);
        }

        return viewToUse as View;
    }

    protected virtual void BindBindableView(object source, IMvxListItemView viewToUse)
    {
        if (viewToUse is IMvxBindingContextOwner owner)
        {
            owner.BindingContext.DataContext = source;
        }
    }

    protected virtual IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        => new MvxListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);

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
