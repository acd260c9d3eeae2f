// Stand-in for MvvmCross's Android platform (no Android workload here): MvxRecyclerView, a RecyclerView with a bindable adapter (ItemsSource, ItemClick, ItemLongClick, ItemTemplateId).
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.Attributes;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.DroidX.RecyclerView;

/// <summary>
/// Made from code or by a view lookup it gets an MvxRecyclerAdapter and an
/// MvxGuardedLinearLayoutManager (no layout attributes are read here).
/// </summary>
public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
{
    public MvxRecyclerView(Context context, IAttributeSet attrs)
        : this(context, attrs, 0, new MvxRecyclerAdapter(DefaultBindingContext(context)))
    {
    }

    public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle)
        : this(context, attrs, defStyle, new MvxRecyclerAdapter(DefaultBindingContext(context)))
    {
    }

    public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
        : base(context, attrs, defStyle)
    {
        if (adapter == null)
        {
            return;
        }

        if (GetLayoutManager() == null)
        {
            SetLayoutManager(new MvxGuardedLinearLayoutManager(context));
        }

        adapter.ItemTemplateSelector = new MvxDefaultTemplateSelector();
        Adapter = adapter;
    }

    protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// The binding context of the inflation in progress, or else one that inflates with the
    /// context's inflater (an MvvmCross activity's).
    /// </summary>
    private static IMvxAndroidBindingContext DefaultBindingContext(Context context)
        => MvxAndroidBindingContextHelpers.Current()
           ?? new MvxAndroidBindingContext(context, context as IMvxLayoutInflaterHolder ?? new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context)));

    /// <summary>
    /// A new adapter takes over the item template selector, click commands and items of the old one.
    /// </summary>
    public new IMvxRecyclerAdapter Adapter
    {
        get => GetAdapter() as IMvxRecyclerAdapter;
        set
        {
            var existing = Adapter;
            if (ReferenceEquals(existing, value))
            {
                return;
            }

            if (value != null && existing != null)
            {
                value.ItemsSource ??= existing.ItemsSource;
                value.ItemClick ??= existing.ItemClick;
                value.ItemLongClick ??= existing.ItemLongClick;
                if (value.ItemTemplateSelector is MvxDefaultTemplateSelector { ItemTemplateId: 0 })
                {
                    value.ItemTemplateSelector = existing.ItemTemplateSelector;
                }
            }

            SetAdapter(value as AndroidX.RecyclerView.Widget.RecyclerView.Adapter);
            if (existing != null)
            {
                existing.ItemsSource = null;
            }
        }
    }

    [MvxSetToNullAfterBinding]
    public IEnumerable ItemsSource
    {
        get => Adapter?.ItemsSource;
        set
        {
            var adapter = Adapter;
            if (adapter != null)
            {
                adapter.ItemsSource = value;
            }
        }
    }

    /// <summary>
    /// This stub passes ItemTemplateId to whatever selector the adapter has and reads 0 when there
    /// is none, unlike MvvmCross, which throws unless the selector is an
    /// MvxDefaultTemplateSelector.
    /// </summary>
    public int ItemTemplateId
    {
        get => ItemTemplateSelector?.ItemTemplateId ?? 0;
        set
        {
            if (ItemTemplateSelector != null)
            {
                ItemTemplateSelector.ItemTemplateId = value;
            }
        }
    }

    public IMvxTemplateSelector ItemTemplateSelector
    {
        get => Adapter?.ItemTemplateSelector;
        set
        {
            var adapter = Adapter;
            if (adapter != null)
            {
                adapter.ItemTemplateSelector = value;
            }
        }
    }

    public ICommand ItemClick
    {
        get => Adapter?.ItemClick;
        set
        {
            var adapter = Adapter;
            if (adapter != null)
            {
                adapter.ItemClick = value;
            }
        }
    }

    public ICommand ItemLongClick
    {
        get => Adapter?.ItemLongClick;
        set
        {
            var adapter = Adapter;
            if (adapter != null)
            {
                adapter.ItemLongClick = value;
            }
        }
    }
}
